/*
 * Splits a die dropped into its slot into two dice whose values add up to the original. The die
 * shakes and particles play; the original is destroyed after 0.5 seconds, and two halves are
 * spawned just beside it after 0.53 seconds. A die of value 1 is instead sent back to its parent's
 * position and the slot is freed. The same happens when CheckDadosFull returns false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DivideDados : MonoBehaviour
{
    public ColocaDados spot;
    public SpawnDados spawnDados;
    bool d6;

    public ParticleSystem particleHit;
    
    // Start is called before the first frame update
    void Start()
    {
        spawnDados = (SpawnDados)FindObjectOfType(typeof(SpawnDados));
    }

    public void DadoInsertado()
    {
        divideDados();
    }

    public void divideDados()
    {
        if (spot.dado == null)
            return;
        // A value of 1 cannot be halved, so the die is returned instead of split.
        if(spot.dado.valorDado == 1)
        {
            spot.disponible = true;
            MueveDadoAPosiOriginal();
            return;
        }
        if(spawnDados.CheckDadosFull())
        {
            spot.dado.DadoOperacion();
            d6 = spot.dado.isD6;
            // Disabling the collider stops the die from being dragged or firing triggers while it
            // is being removed.
            spot.dado.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(ShakeAndParticles());
            // Even values split equally, so 8 becomes 4 and 4. Odd values give the larger half to
            // the die at +0.2 on x, so 7 becomes 4 there and 3 at -0.2.
            if (spot.dado.valorDado % 2 == 0)
            {
                StartCoroutine(WaitSpawnDados(spot.dado.valorDado / 2, d6, new Vector3(spot.dado.transform.position.x + 0.2f, spot.dado.transform.position.y, spot.dado.transform.position.z), true));
                StartCoroutine(WaitSpawnDados(spot.dado.valorDado / 2, d6, new Vector3(spot.dado.transform.position.x - 0.2f, spot.dado.transform.position.y, spot.dado.transform.position.z), false));
                StartCoroutine(WaitForDestroy());
                spot.disponible = true;
            }
            else
            {
                StartCoroutine(WaitSpawnDados((spot.dado.valorDado + 1) / 2, d6, new Vector3(spot.dado.transform.position.x + 0.2f, spot.dado.transform.position.y, spot.dado.transform.position.z), true));
                StartCoroutine(WaitSpawnDados((spot.dado.valorDado - 1) / 2, d6, new Vector3(spot.dado.transform.position.x - 0.2f, spot.dado.transform.position.y, spot.dado.transform.position.z), false));
                StartCoroutine(WaitForDestroy());
                spot.disponible = true;
            }
        }
        else
        {
            spot.disponible = true;
            MueveDadoAPosiOriginal();
        }
    }

    void MueveDadoAPosiOriginal()
    {
        // Tweens over 1.2 seconds to the die's parent position, not to Dado._initialPosition.
        spot.dado.transform.DOMove(spot.dado.transform.parent.transform.position, 1.2f);
    }

    IEnumerator WaitSpawnDados(int valor, bool d6, Vector3 posi,bool Izqui)
    {
        yield return new WaitForSeconds(0.53f);
        spawnDados.SpawnDadoConValorDivi(valor, d6, posi,Izqui);
    }

    IEnumerator ShakeAndParticles()
    {
        spot.dado.transform.DOShakePosition(0.5f, 0.5f, 40, 90f).SetAutoKill(false);
        yield return new WaitForSeconds(0.5f);
        particleHit.Play();
        yield return new WaitForSeconds(0.25f);
    }

    IEnumerator WaitForDestroy()
    {
        // The die is captured before waiting, so the object destroyed is the one being split even
        // if spot.dado changes meanwhile. The spawn positions were computed up front, so
        // destroying it 0.03 seconds before the halves appear does not affect them.
        Dado dado = spot.dado;
        yield return new WaitForSeconds(0.5f);
        Destroy(dado.gameObject);
    }
}
