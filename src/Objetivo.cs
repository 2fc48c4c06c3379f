/*
 * Builds one, two or three dice slots for a target value and checks the dice placed in them.
 * Depending on the mode, the check compares valorObjetivo with the dice sum or with one die times
 * valorPrevio. On a match the dice stay locked, the character jumps and ghost copies of the dice
 * appear. On a miss each die is flagged, replaced by a fresh die of the same value and destroyed,
 * and its slot is freed. AwakeObjetivo creates the slots that every check reads, so the target,
 * mode flags and positions must be set before it runs.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Objetivo : MonoBehaviour
{
    public bool triple;
    public bool doble;
    public int valorObjetivo;
    /// <summary>
    /// Only CheckMulti reads this, as the multiplier for the single placed die.
    /// </summary>
    public int valorPrevio;
    public ColocaDados prefab;
    ColocaDados instancia1;
    ColocaDados instancia2;
    ColocaDados instancia3;
    public SpawnDados spawn;
    public bool isMulti;
    public bool isResta;
    public Transform soloPosi, derePosi, izquiPosi, tripleIzquiPosi, tripleCentroPosi, tripleDerePosi;
    /// <summary>
    /// Needs as many entries as the slot layout uses, up to three. Index 0 is placed at the left or
    /// single slot.
    /// </summary>
    public List<Dado> dadosFantasma;
    public TextMeshProUGUI texto;
    public Chara character;
    ControladorEscenas _sceneManager;

    /// <summary>
    /// Looks up the character, spawner and scene controller by type, then picks the slot layout.
    /// Multiplication always uses a single slot. Otherwise the threshold depends on whether the
    /// scene uses six-sided dice.
    /// </summary>
    public void AwakeObjetivo()
    {
        character = (Chara)FindObjectOfType(typeof(Chara));
        spawn = (SpawnDados)FindObjectOfType(typeof(SpawnDados));
        _sceneManager = (ControladorEscenas)FindObjectOfType(typeof(ControladorEscenas));

        if (isMulti)
        {
            doble = false;
            triple = false;
            instancia1 = InstantiateDice(soloPosi.position);
        }
        else
        {
            if (_sceneManager.isD6)
            {
                // Six-sided dice: a target up to 6 gets one slot, 7 to 12 gets two, and 13 or more
                // gets three. A target of 9 gets the left and right slots.
                if (valorObjetivo <= 6)
                {
                    doble = false;
                    instancia1 = InstantiateDice(soloPosi.position);
                }
                else if (valorObjetivo >= 7 && valorObjetivo < 13)
                {
                    doble = true;
                    triple = false;
                    instancia1 = InstantiateDice(izquiPosi.position);
                    instancia2 = InstantiateDice(derePosi.position);
                }
                else
                {
                    triple = true;
                    doble = false;
                    instancia1 = InstantiateDice(tripleIzquiPosi.position);
                    instancia2 = InstantiateDice(tripleCentroPosi.position);
                    instancia3 = InstantiateDice(tripleDerePosi.position);
                }
            }
            else
            {
                // Ten-sided dice: a target below 11 gets one slot, 11 to 20 gets two, and 21 or
                // more gets three.
                if (valorObjetivo < 11)
                {
                    doble = false;
                    triple = false;
                    instancia1 = InstantiateDice(soloPosi.position);
                }
                else if (valorObjetivo >= 11 && valorObjetivo < 21)
                {
                    doble = true;
                    triple = false;
                    instancia1 = InstantiateDice(izquiPosi.position);
                    instancia2 = InstantiateDice(derePosi.position);
                }
                else
                {
                    triple = true;
                    doble = false;
                    instancia1 = InstantiateDice(tripleIzquiPosi.position);
                    instancia2 = InstantiateDice(tripleCentroPosi.position);
                    instancia3 = InstantiateDice(tripleDerePosi.position);
                }

            }
        }
    }

    /// <summary>
    /// Each slot is parented to this object and marked as a target slot, so it belongs to this
    /// objective.
    /// </summary>
    private ColocaDados InstantiateDice(Vector3 position)
    {
        ColocaDados instancia = Instantiate(prefab);
        instancia.transform.position = position;
        instancia.transform.parent = gameObject.transform;
        instancia.isObjetivo = true;
        return instancia;
    }

    /// <summary>
    /// isMulti is tested before isResta, so when both are set the multiplication check wins.
    /// </summary>
    public void CheckDados()
    {
        if (isMulti)
        {
            CheckMulti();
        }
        else if (isResta)
        {
            CheckResta();
        }
        else
        {
            CheckSuma();
        }
    }

    /// <summary>
    /// Waits 1.8 seconds before the character reacts. The checks pass 2 for one slot, 3 for two
    /// slots and 4 for three slots.
    /// </summary>
    public IEnumerator WaitMoveCharacter(int cantidadSaltos)
    {
        yield return new WaitForSeconds(1.8f);
        switch (cantidadSaltos)
        {
            case 1:
                character.PlayJump();
                break;
            case 2:
                character.PlayDobleSalto();
                break;
            case 3:
                yield return new WaitForSeconds(.1f);
                character.PlayTripleSalto();
                break;
            case 4:
                character.PlayCuatroSalto();
                break;
        }
    }

    IEnumerator EliminaDadoFallido(Dado instancia)
    {
        // The value is read before DadoErroneo runs, so the replacement die keeps the failed die's
        // number.
        int valorDado = instancia.valorDado;
        instancia.DadoErroneo();
        yield return new WaitForSeconds(2f);
        // After two seconds a die with the same value and dice type is spawned under the failed
        // die's parent. The old one is destroyed 0.4 seconds later.
        spawn.SpawnDadoConValor(valorDado, instancia.transform, instancia.isD6);
        yield return new WaitForSeconds(.4f);
        Destroy(instancia.gameObject);
    }

    /// <summary>
    /// Copies the placed dice values into the first i ghost dice. Values other than 1, 2 or 3 copy
    /// nothing.
    /// </summary>
    public void SetValoresDadoFantasma(int i)
    {
        switch (i)
        {
            case 1:
                dadosFantasma[0].valorDado = instancia1.dado.valorDado;
                break;
            case 2:
                dadosFantasma[0].valorDado = instancia1.dado.valorDado;
                dadosFantasma[1].valorDado = instancia2.dado.valorDado;
                break;
            case 3:
                dadosFantasma[0].valorDado = instancia1.dado.valorDado;
                dadosFantasma[1].valorDado = instancia2.dado.valorDado;
                dadosFantasma[2].valorDado = instancia3.dado.valorDado;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After 0.75 seconds the ghost dice are shown at the same positions AwakeObjetivo used for the
    /// layout, chosen by the same flags.
    /// </summary>
    IEnumerator ActivaDadosFantasma()
    {
        yield return new WaitForSeconds(.75f);
        if (isMulti || (!doble && !triple))
        {
            dadosFantasma[0].transform.position = soloPosi.position;
            dadosFantasma[0].gameObject.SetActive(true);
        }

        else if (doble)
        {
            dadosFantasma[0].transform.position = izquiPosi.position;
            dadosFantasma[1].transform.position = derePosi.position;
            dadosFantasma[0].gameObject.SetActive(true);
            dadosFantasma[1].gameObject.SetActive(true);
        }

        else if (triple)
        {
            dadosFantasma[0].transform.position = tripleIzquiPosi.position;
            dadosFantasma[1].transform.position = tripleCentroPosi.position;
            dadosFantasma[2].transform.position = tripleDerePosi.position;
            dadosFantasma[0].gameObject.SetActive(true);
            dadosFantasma[1].gameObject.SetActive(true);
            dadosFantasma[2].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Compares the sum of the placed dice with valorObjetivo, the same test CheckSuma applies.
    /// </summary>
    public void CheckResta()
    {
        if (doble)
        {
            // Returns while any slot is still empty, so nothing is judged until every slot holds a
            // die.
            if (instancia1.dado == null || instancia2.dado == null)
            {
                return;
            }

            if (instancia1.dado.valorDado + instancia2.dado.valorDado == valorObjetivo)
            {
                StartCoroutine(WaitMoveCharacter(3));
                WhenDiceCorrect(instancia1);
                WhenDiceCorrect(instancia2);
                SetValoresDadoFantasma(2);
                StartCoroutine(ActivaDadosFantasma());

            }
            else
            {
                // The coroutines are started before WhenDiceIncorrect, because their arguments
                // read instancia.dado, which WhenDiceIncorrect then sets to null.
                StartCoroutine(EliminaDadoFallido(instancia1.dado));
                StartCoroutine(EliminaDadoFallido(instancia2.dado));
                WhenDiceIncorrect(instancia1);
                WhenDiceIncorrect(instancia2);
                character.PlayFail();
            }
        }

        if (triple)
        {
            if (instancia1.dado == null || instancia2.dado == null || instancia3.dado == null)
            {
                return;
            }

            if (instancia1.dado.valorDado + instancia2.dado.valorDado + instancia3.dado.valorDado == valorObjetivo)
            {
                StartCoroutine(WaitMoveCharacter(4));
                WhenDiceCorrect(instancia1);
                WhenDiceCorrect(instancia2);
                WhenDiceCorrect(instancia3);
                SetValoresDadoFantasma(3);
                StartCoroutine(ActivaDadosFantasma());

            }
            else
            {
                StartCoroutine(EliminaDadoFallido(instancia1.dado));
                StartCoroutine(EliminaDadoFallido(instancia2.dado));
                StartCoroutine(EliminaDadoFallido(instancia3.dado));
                WhenDiceIncorrect(instancia1);
                WhenDiceIncorrect(instancia2);
                WhenDiceIncorrect(instancia3);
                character.PlayFail();

            }
        }

        if (!doble && !triple)
        {
            if (instancia1.dado.valorDado == valorObjetivo)
            {
                StartCoroutine(WaitMoveCharacter(2));
                WhenDiceCorrect(instancia1);
                SetValoresDadoFantasma(1);
                StartCoroutine(ActivaDadosFantasma());

            }
            else if (valorObjetivo != instancia1.dado.valorDado)
            {
                StartCoroutine(EliminaDadoFallido(instancia1.dado));
                WhenDiceIncorrect(instancia1);
                character.PlayFail();
            }
        }
    }

    /// <summary>
    /// With two slots, dice showing 4 and 5 pass a target of 9. Any other sum fails both dice at
    /// once.
    /// </summary>
    public void CheckSuma()
    {
        if (doble)
        {
            if (instancia1.dado == null || instancia2.dado == null)
            {
                return;
            }

            if (valorObjetivo == instancia1.dado.valorDado + instancia2.dado.valorDado)
            {
                StartCoroutine(WaitMoveCharacter(3));
                WhenDiceCorrect(instancia1);
                WhenDiceCorrect(instancia2);
                SetValoresDadoFantasma(2);
                StartCoroutine(ActivaDadosFantasma());

            }
            else
            {
                StartCoroutine(EliminaDadoFallido(instancia1.dado));
                StartCoroutine(EliminaDadoFallido(instancia2.dado));
                WhenDiceIncorrect(instancia1);
                WhenDiceIncorrect(instancia2);
                character.PlayFail();

            }
        }
        if (triple)
        {
            // All three slots must be filled. A single wrong total sends back all three dice.
            if (instancia1.dado == null || instancia2.dado == null || instancia3.dado == null)
            {
                return;
            }

            if (valorObjetivo == instancia1.dado.valorDado + instancia2.dado.valorDado + instancia3.dado.valorDado)
            {
                StartCoroutine(WaitMoveCharacter(4));
                WhenDiceCorrect(instancia1);
                WhenDiceCorrect(instancia2);
                WhenDiceCorrect(instancia3);
                SetValoresDadoFantasma(3);
                StartCoroutine(ActivaDadosFantasma());

            }
            else
            {
                StartCoroutine(EliminaDadoFallido(instancia1.dado));
                StartCoroutine(EliminaDadoFallido(instancia2.dado));
                StartCoroutine(EliminaDadoFallido(instancia3.dado));
                WhenDiceIncorrect(instancia1);
                WhenDiceIncorrect(instancia2);
                WhenDiceIncorrect(instancia3);
                character.PlayFail();
            }
        }
        if (!doble && !triple)
        {
            if (valorObjetivo == instancia1.dado.valorDado)
            {
                StartCoroutine(WaitMoveCharacter(2));
                WhenDiceCorrect(instancia1);
                SetValoresDadoFantasma(1);
                StartCoroutine(ActivaDadosFantasma());
            }
            else
            {
                StartCoroutine(EliminaDadoFallido(instancia1.dado));
                WhenDiceIncorrect(instancia1);
                character.PlayFail();

            }
        }
    }

    /// <summary>
    /// Multiplies the single die by valorPrevio. With valorPrevio 3 and a target of 12, only a die
    /// showing 4 passes.
    /// </summary>
    public void CheckMulti()
    {
        if (valorObjetivo == instancia1.dado.valorDado * valorPrevio)
        {
            StartCoroutine(WaitMoveCharacter(2));
            WhenDiceCorrect(instancia1);
            SetValoresDadoFantasma(1);
            StartCoroutine(ActivaDadosFantasma());
        }
        else
        {
            StartCoroutine(EliminaDadoFallido(instancia1.dado));
            WhenDiceIncorrect(instancia1);
            character.PlayFail();

        }
    }

    /// <summary>
    /// Reparents the die to this objective and disables its clicks, so the accepted die stays here
    /// and cannot be picked up again.
    /// </summary>
    void WhenDiceCorrect(ColocaDados dice)
    {
        dice.dado.transform.parent = transform;
        dice.dado.DadoGravedad();
        dice.dado.clickEnabled = false;
        dice.ObjetivoUnable();
    }

    /// <summary>
    /// Unlinks the die from the slot and marks the slot available again. The die object itself is
    /// left to EliminaDadoFallido.
    /// </summary>
    void WhenDiceIncorrect(ColocaDados dice)
    {
        dice.dado.lastRellenable = null;
        dice.dado = null;
        dice.disponible = true;
    }


}
