/*
 * Multiplies the values of the dice in two slots, destroys both dice and frees the slots. It then
 * spawns six-sided dice whose values add up to the product, each after a quarter-second delay.
 */
using System.Collections;
using UnityEngine;

public class MultiplicaDados : MonoBehaviour
{
    public ColocaDados spot1, spot2;
    public SpawnDados spawnDados;
    public void multiplicaDados()
    {
        if (spot1.dado == null)
            return;
        if (spot2.dado == null)
            return;

        int resMult = spot1.dado.valorDado * spot2.dado.valorDado;
        DadoDestroyer();

        // Splits the product into sixes and a remainder. For 4 times 5 = 20 it spawns 6, 6, 6 and
        // then 2, while a product of exactly 6 skips the loop and spawns a single 6.
        while (resMult >= 7)
        {
            StartCoroutine(WaitSpawn1Dado(6));

            resMult -= 6;
        }
        if (resMult != 0)
            StartCoroutine(WaitSpawn1Dado(resMult));
    }

    IEnumerator WaitSpawn1Dado(int valor)
    {
        yield return new WaitForSeconds(.25f);
        spawnDados.SpawnDadoConValor(valor, true);
    }

    IEnumerator WaitSpawn2Dados(int valor)
    {
        yield return new WaitForSeconds(.25f);
    }

    public void DadoDestroyer()
    {
        Destroy(spot1.dado.gameObject);
        Destroy(spot2.dado.gameObject);
        spot1.disponible = true;
        spot2.disponible = true;
    }
}
