using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tutorial version of the divide box. Every result is spawned as a D6.
/// </summary>
public class TutoDivideDados : MonoBehaviour
{
    public ColocaDados spot;
    public SpawnDados spawnDados;
    public Tutorial tuto;
    bool tutoPrimeraDivi;
    public void DadoInsertado()
    {
        divideDados();
    }

    public void divideDados()
    {
        if (spot.dado == null)
        {
            return;
        }
        spot.dado.DadoOperacion();
        // A 1 comes back as a single 1. An even value splits into equal halves. An odd value gives
        // the larger half first (7 gives 4 and 3).
        if(spot.dado.valorDado == 1)
        {
            StartCoroutine(WaitSpawnDados(1));
            StartCoroutine(WaitForDestroy());
            // The spot is free straight away; WaitForDestroy keeps hold of its die and destroys it
            // 1.05 s later.
            spot.disponible = true;
        }
        else if (spot.dado.valorDado % 2 == 0)
        {
            StartCoroutine(WaitSpawnDados(spot.dado.valorDado / 2));
            StartCoroutine(WaitSpawnDados(spot.dado.valorDado / 2));
            StartCoroutine(WaitForDestroy());
            spot.disponible = true;
        }
        else 
        {
            StartCoroutine(WaitSpawnDados((spot.dado.valorDado + 1)/ 2));
            StartCoroutine(WaitSpawnDados((spot.dado.valorDado - 1) / 2));
            StartCoroutine(WaitForDestroy());
            spot.disponible = true;
        }

        // This check comes before the flag is set, so the first division during step two moves the
        // tutorial forward once, not twice. A division during step three moves it forward again.
        if(tutoPrimeraDivi == true && tuto.tercerPaso)
        {
            tuto.NextStepTutorial();
        }
        if (tuto.primerPaso == false && tuto.segundoPaso == true)
        {
            tutoPrimeraDivi = true;
            tuto.NextStepTutorial();
        }

    }
    IEnumerator WaitSpawnDados(int valor)
    {
        yield return new WaitForSeconds(1.15f);
        spawnDados.SpawnDadoConValor(valor, true);
    }
    IEnumerator WaitForDestroy()
    {
        Dado dado = spot.dado;
        yield return new WaitForSeconds(1.05f);
        Destroy(dado.gameObject);
    }
}
