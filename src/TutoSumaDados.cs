/*
 * Tutorial version of the addition spots. When both spots hold a die it sums them, destroys both
 * and frees the spots after 1.15 s, and at the same moment spawns the result as D6 dice. A sum of
 * 7 or more becomes two dice. During step five of the tutorial, a sum below 7 advances it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutoSumaDados : MonoBehaviour
{
    public ColocaDados spot1;
    public ColocaDados spot2;
    public SpawnDados spawnDados;
    public Tutorial tuto;
    public void DadoInsertado()
    {
        sumaDados();
    }

    public void sumaDados()
    {
        if (spot1.dado == null)
        {
            return;
        }
        if (spot2.dado == null)
        {
            return;
        }
        // DadoOperacion runs on both dice before their values are read.
        spot1.dado.DadoOperacion();
        spot2.dado.DadoOperacion();
        int dadosSuma = spot1.dado.valorDado + spot2.dado.valorDado;
        StartCoroutine(DadoDestroyer());
        // Only a sum below 7 moves the tutorial forward, and only during step five. A sum of 7
        // or more splits into 6 plus the rest (6+6=12 gives 6 and 6).
        if (dadosSuma < 7)
        {
            StartCoroutine(WaitSpawn1Dado(dadosSuma));
            if (tuto.quintoPaso)
            {
                tuto.NextStepTutorial();
            }
        }
        if (dadosSuma >= 7)
        {
            StartCoroutine(WaitSpawn2Dados(dadosSuma));
        }

    }

    IEnumerator WaitSpawn1Dado(int valor)
    {
        yield return new WaitForSeconds(1.15f);
        spawnDados.SpawnDadoConValor(valor, true);
    }
    IEnumerator WaitSpawn2Dados(int valor)
    {
        yield return new WaitForSeconds(1.15f);
        spawnDados.SpawnDadoConValor(6, true);
        spawnDados.SpawnDadoConValor(valor - 6, true);
    }
    IEnumerator DadoDestroyer()
    {
        // Runs with the same 1.15 s delay as the spawn coroutines, so the old pair and the new
        // dice swap together.
        yield return new WaitForSeconds(1.15f);
        Destroy(spot1.dado.gameObject);
        Destroy(spot2.dado.gameObject);
        spot1.disponible = true;
        spot2.disponible = true;
    }
}
