/*
 * Creates six-sided or ten-sided dice with a random or given value at scale 0.6, and gives each a
 * name from a running counter. Most spawns parent the die to a free slot in posicionesDados and
 * tween it up into place from 12 units below. The Suma and Divi variants first animate the die
 * from a world position with its collider off. A coroutine then moves the die into a free slot,
 * and its collider turns back on when it arrives.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnDados : MonoBehaviour
{
    public Dado dado6;
    public Dado dado10;
    /// <summary>
    /// Used only to number die names, so each die gets a distinct name.
    /// </summary>
    int totalDados;
    public GameObject Dados;
    /// <summary>
    /// Slot transforms. A slot counts as free while it has no children.
    /// </summary>
    public List<Transform> posicionesDados;

    public void SpawnRandomDado()
    {
        Dado nuevoObjeto = Instantiate(dado6);
        // The upper bound is exclusive, giving 1 to 6 for the dado6 prefab.
        nuevoObjeto.valorDado = Random.Range(1, 7);
        nuevoObjeto.transform.localScale = new Vector2(.6f, .6f);
        nuevoObjeto.name = string.Format("Dado{0}", totalDados++);
        // A free slot must exist here, because EncuentraFreePosi returns null when every slot has
        // a child. CheckDadosFull reports whether one exists.
        nuevoObjeto.transform.parent = EncuentraFreePosi();
        // The die starts 12 units below its slot and the tween raises it into place.
        nuevoObjeto.transform.position = nuevoObjeto.transform.parent.position - new Vector3(0, 12);
        float myVelocity = .5f;
        DOTween.To(()=>.5f, x=> myVelocity = 2f, 3f, 2f);
        nuevoObjeto.transform.DOMove(nuevoObjeto.transform.parent.position, myVelocity);
    }

    /// <summary>
    /// Same as SpawnRandomDado but with a caller-chosen value. d6 selects the six-sided prefab,
    /// otherwise the ten-sided one.
    /// </summary>
    public void SpawnDadoConValor(int valor,bool d6)
    {
        Dado nuevoObjeto;
        if (d6)
        {
            nuevoObjeto = Instantiate(dado6);
        }
        else
        {
            nuevoObjeto = Instantiate(dado10);
        }
        nuevoObjeto.valorDado = valor;
        nuevoObjeto.transform.localScale = new Vector2(.6f, .6f);
        nuevoObjeto.name = string.Format("Dado{0}", totalDados++);
        nuevoObjeto.transform.parent = EncuentraFreePosi();
        nuevoObjeto.transform.position = nuevoObjeto.transform.parent.position - new Vector3(0, 12);
        
        float myVelocity = .5f;
        DOTween.To(() => .5f, x => myVelocity = 2f, 3f, 2f);
        nuevoObjeto.transform.DOMove(nuevoObjeto.transform.parent.position, myVelocity);
    }

    /// <summary>
    /// Instead of looking for a free slot, this puts the die under transformer's parent, so a
    /// replacement takes the place of the die it stands in for.
    /// </summary>
    public void SpawnDadoConValor(int valor, Transform transformer, bool d6)
    {
        Dado nuevoObjeto;
        if (d6)
        {
            nuevoObjeto = Instantiate(dado6);

            nuevoObjeto.valorDado = valor;
            nuevoObjeto.transform.localScale = new Vector2(.6f, .6f);
            nuevoObjeto.name = string.Format("Dado{0}", totalDados++);
            nuevoObjeto.transform.parent = transformer.parent;
            nuevoObjeto.transform.position = nuevoObjeto.transform.parent.position - new Vector3(0, 12);

            float myVelocity = .5f;
            DOTween.To(() => .5f, x => myVelocity = 2f, 3f, 2f);
            nuevoObjeto.transform.DOMove(nuevoObjeto.transform.parent.position, myVelocity);
        }
        else
        {
            nuevoObjeto = Instantiate(dado10);

            nuevoObjeto.valorDado = valor;
            nuevoObjeto.transform.localScale = new Vector2(.6f, .6f);
            nuevoObjeto.name = string.Format("Dado{0}", totalDados++);
            nuevoObjeto.transform.parent = transformer.parent;
            nuevoObjeto.transform.position = nuevoObjeto.transform.parent.position - new Vector3(0, 12);

            float myVelocity = .5f;
            DOTween.To(() => .5f, x => myVelocity = 2f, 3f, 2f);
            nuevoObjeto.transform.DOMove(nuevoObjeto.transform.parent.position, myVelocity);
        }
    }

    /// <summary>
    /// Spawns the die at posi and drops it 6 units over 0.6 seconds, then hands it to
    /// MueveDadoAFreePosiSuma.
    /// </summary>
    public void SpawnDadoConValorSuma(int valor, bool d6, Vector3 posi)
    {
        float destroyTime = .6f;
        Dado nuevoObjeto;
        if (d6)
        {
            nuevoObjeto = Instantiate(dado6);
            nuevoObjeto.transform.position = posi;
            nuevoObjeto.valorDado = valor;
            nuevoObjeto.transform.localScale = new Vector2(.6f, .6f);
            nuevoObjeto.name = string.Format("Dado{0}", totalDados++);
            nuevoObjeto.transform.DOMove(new Vector3(nuevoObjeto.transform.position.x, nuevoObjeto.transform.position.y - 6, nuevoObjeto.transform.position.z), destroyTime);
        }
        else
        {
            nuevoObjeto = Instantiate(dado10);
            nuevoObjeto.transform.position = posi;
            nuevoObjeto.valorDado = valor;
            nuevoObjeto.transform.localScale = new Vector2(.6f, .6f);
            nuevoObjeto.name = string.Format("Dado{0}", totalDados++);
            nuevoObjeto.transform.DOMove(new Vector3(nuevoObjeto.transform.position.x, nuevoObjeto.transform.position.y - 6, nuevoObjeto.transform.position.z), destroyTime);
        }
        // The collider stays off while the die is in flight and is turned back on only when the
        // die reaches its slot.
        nuevoObjeto.GetComponent<BoxCollider2D>().enabled = false;
        (nuevoObjeto.GetComponentInParent(typeof(StayInside)) as StayInside).Respawn();

        StartCoroutine(MueveDadoAFreePosiSuma(nuevoObjeto));
    }

    /// <summary>
    /// Spawns the die at posi and runs a two-step tween. With Izqui it first slides 1.5 right,
    /// otherwise 1.5 left.
    /// </summary>
    public void SpawnDadoConValorDivi(int valor, bool d6, Vector3 posi, bool Izqui)
    {

        Dado nuevoObjeto;
        Sequence mySequence = DOTween.Sequence();
        if (d6)
        {
            nuevoObjeto = Instantiate(dado6);
        }
        else
        {
            nuevoObjeto = Instantiate(dado10);
        }
        nuevoObjeto.GetComponent<BoxCollider2D>().enabled = false;
        nuevoObjeto.transform.position = posi;
        nuevoObjeto.valorDado = valor;
        nuevoObjeto.transform.localScale = new Vector2(.6f, .6f);
        nuevoObjeto.name = string.Format("Dado{0}", totalDados++);
        if (Izqui)
        {

            // The second target is computed now from posi, so it shares the first step's x and
            // lies 5 lower, giving a slide followed by a straight drop.
            mySequence.Append(nuevoObjeto.transform.DOMove(posi + new Vector3(1.5f, 0), .4f))
            .Append(nuevoObjeto.transform.DOMove(new Vector3(nuevoObjeto.transform.position.x + 1.5f, nuevoObjeto.transform.position.y - 5, nuevoObjeto.transform.position.z), .7f));

        }
        else
        {
            mySequence.Append(nuevoObjeto.transform.DOMove(posi + new Vector3(-1.5f, 0), .4f))
              .Append(nuevoObjeto.transform.DOMove(new Vector3(nuevoObjeto.transform.position.x - 1.5f, nuevoObjeto.transform.position.y - 5, nuevoObjeto.transform.position.z), .7f));

        }
        (nuevoObjeto.GetComponentInParent(typeof(StayInside)) as StayInside).Respawn();

        StartCoroutine(MueveDadoAFreePosiDivi(nuevoObjeto));
    }

    IEnumerator MueveDadoAFreePosiSuma(Dado newDado)
    {
        // Waits 0.63 seconds, just past the 0.6-second drop, before the die is moved to a slot.
        yield return new WaitForSeconds(.63f);
        newDado.transform.parent = EncuentraFreePosi();
        newDado.transform.position = newDado.transform.parent.position - new Vector3(0, 12);
        float myVelocity = .4f;
        DOTween.To(() => .4f, x => myVelocity = 2f, 3f, 2f);
        // The die reappears 12 units below a free slot and rises into it. Only when the move
        // completes is it clickable again.
        newDado.transform.DOMove(newDado.transform.parent.position, myVelocity).OnComplete(() => newDado.GetComponent<BoxCollider2D>().enabled = true);

    }

    IEnumerator MueveDadoAFreePosiDivi(Dado newDado)
    {
        // 1.1 seconds covers the 0.4-second slide plus the 0.7-second drop.
        yield return new WaitForSeconds(1.1f);
        newDado.transform.parent = EncuentraFreePosi();
        newDado.transform.position = newDado.transform.parent.position - new Vector3(0, 12);
        float myVelocity = .4f;
        DOTween.To(() => .4f, x => myVelocity = 2f, 3f, 2f);
        newDado.transform.DOMove(newDado.transform.parent.position, myVelocity).OnComplete(() => newDado.GetComponent<BoxCollider2D>().enabled = true);
    }

    /// <summary>
    /// Scans every slot and keeps the last childless one, so with slots full, empty, empty it
    /// returns the third. It returns null when none is free.
    /// </summary>
    public Transform EncuentraFreePosi()
    {
        Transform freePosi = null;

        foreach (var item in posicionesDados)
        {
            if (item.childCount == 0)
            {
                freePosi = item;
            }
        }


        return freePosi;
    }

    /// <summary>
    /// Returns true when at least one slot is free, since a null Transform tests false.
    /// </summary>
    public bool CheckDadosFull()
    {
        if (EncuentraFreePosi())
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
