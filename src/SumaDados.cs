/*
 * Fuses the dice in two addition spots into one or two new dice holding their sum. DadoInsertado
 * runs the sum, which does nothing until both spots hold a die. Once both are filled, it starts
 * three timers: particles at 0.9 s, destruction of the originals and freeing of both spots at 1.05
 * s, and spawning of the result at 1.15 s. A result above the die type's maximum is split into
 * that maximum plus the rest. The maximum is 10 for ordinary dice and 6 for D6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SumaDados : MonoBehaviour
{
    public ColocaDados spot1;
    public ColocaDados spot2;
    public ParticleSystem particleHit;
    public GameObject transformParticles;
    public SpawnDados spawnDados;
    // Start is called before the first frame update
    void Start()
    {
        // Start replaces any SpawnDados assigned in the inspector with the first one found in the
        // scene.
        spawnDados = (SpawnDados)FindObjectOfType(typeof(SpawnDados));
        DOTween.Init();
    }

    /// <summary>
    /// Called on every insertion, so the first die of a pair only reaches the null checks below and
    /// returns.
    /// </summary>
    public void DadoInsertado()
    {
        sumaDados();
    }

    public void sumaDados()
    {
        if(spot1.dado == null)
        {
            return;
        }
        if (spot2.dado == null)
        {
            return;
        }
        int dadosSuma = spot1.dado.valorDado + spot2.dado.valorDado;
        // Switching off both colliders keeps the pair out of collider-based input and collisions
        // while they fuse.
        spot1.dado.GetComponent<BoxCollider2D>().enabled = false;
        spot2.dado.GetComponent<BoxCollider2D>().enabled = false;
        DadoFusion();
        StartCoroutine(DadoDestroyer());
        // Only spot1's die decides the limits, and the two spots are not compared. For example,
        // 7+8=15 with ordinary dice gives 10 and 5, and 4+5=9 with D6 gives 6 and 3.
        if (!spot1.dado.isD6)
        {
            if(dadosSuma < 11)
            {
                StartCoroutine(WaitSpawn1Dado(dadosSuma, false));
            }
            if(dadosSuma >= 11)
            {
                StartCoroutine(WaitSpawn2Dados(dadosSuma, false));
            }
        }
        else
        {
            if (dadosSuma < 7)
            {
                StartCoroutine(WaitSpawn1Dado(dadosSuma, true));
            }
            if (dadosSuma >= 7)
            {
                StartCoroutine(WaitSpawn2Dados(dadosSuma, true));
            }
        }



 
    }

    void DadoFusion()
    {
        spot1.dado.DadoOperacion();
        spot2.dado.DadoOperacion();
        spot1.dado.DadoOperacion();
        spot2.dado.DadoOperacion();

        // Each target is computed from the start position when the sequence is built. Spot1 first
        // pulls 1.4 left over 0.9 s, then lunges to 2.5 right of where it began over 0.6 s. Spot2
        // mirrors it, and Join runs the two dice in parallel.
        DOTween.Sequence().Append(spot1.dado.transform.DOMove(spot1.dado.transform.position - new Vector3(1.4f, 0f), 0.9f)).Join(spot2.dado.transform.DOMove(spot2.dado.transform.position - new Vector3(-1.4f, 0f), 0.9f)).Append(spot1.dado.transform.DOMove(spot1.dado.transform.position - new Vector3(-2.5f, 0f), 0.6f)).Join(spot2.dado.transform.DOMove(spot2.dado.transform.position - new Vector3(2.5f, 0f), 0.6f));
        // The 0.9 s delay matches the end of the outward pull, so the burst plays as the dice
        // swing together.
        StartCoroutine(WaitPlayParticles());
        spot1.dado.transform.DOMove(spot1.dado.transform.position - new Vector3(1.4f, 0f), 0.9f);
        spot2.dado.transform.DOMove(spot2.dado.transform.position - new Vector3(-1.4f, 0f), 0.9f);
    }

    IEnumerator WaitSpawn1Dado(int valor, bool d6)
    {
        yield return new WaitForSeconds(1.15f);
        spawnDados.SpawnDadoConValorSuma(valor, d6, transformParticles.transform.position);
    }
    IEnumerator WaitPlayParticles()
    {
        yield return new WaitForSeconds(0.9f);
        particleHit.Play();
    }
    /// <summary>
    /// The two dice appear one unit left and one unit right of the particle point.
    /// </summary>
    IEnumerator WaitSpawn2Dados(int valor, bool d6)
    {
        
        yield return new WaitForSeconds(1.15f);
        if (!spot1.dado.isD6)
        {
            spawnDados.SpawnDadoConValorSuma(10, d6, new Vector3(transformParticles.transform.position.x - 1, transformParticles.transform.position.y, transformParticles.transform.position.z));
            spawnDados.SpawnDadoConValorSuma(valor - 10, d6, new Vector3(transformParticles.transform.position.x + 1, transformParticles.transform.position.y, transformParticles.transform.position.z));
        }
        else
        {
            spawnDados.SpawnDadoConValorSuma(6, d6, new Vector3(transformParticles.transform.position.x - 1, transformParticles.transform.position.y, transformParticles.transform.position.z));
            spawnDados.SpawnDadoConValorSuma(valor - 6, d6, new Vector3(transformParticles.transform.position.x + 1, transformParticles.transform.position.y, transformParticles.transform.position.z));
        }

    }
    /// <summary>
    /// At 1.05 s this runs before both spawn timers fire at 1.15 s.
    /// </summary>
    IEnumerator DadoDestroyer()
    {
        yield return new WaitForSeconds(1.05f);
        Destroy(spot1.dado.gameObject);
        Destroy(spot2.dado.gameObject);
        spot1.disponible = true;
        spot2.disponible = true;
    }
}
