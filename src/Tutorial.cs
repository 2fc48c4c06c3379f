/*
 * Runs a six-step guided tutorial. An index counter chooses the step on each call to
 * NextStepTutorial. Start's own call finds no case for index 0 and only moves the index to 1, so
 * step one begins on the next call. Each step sets its flag and clears the one before, which the
 * division and addition scripts read to decide when to advance. It then rewrites the hint text and
 * starts an animation coroutine. That coroutine moves semi-transparent ghost dice between
 * posisTuto points and restarts itself while its flag stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Tutorial : MonoBehaviour
{
    public TMPro.TextMeshProUGUI textoTutorial;
    public GameObject caja;
    /// <summary>
    /// Counts calls to NextStepTutorial. Its value at the moment of a call selects the step to
    /// start.
    /// </summary>
    int _index;
    /// <summary>
    /// Start and end points for the ghost animations. Indices 0 to 12 are read, so the array needs
    /// at least 13 entries.
    /// </summary>
    public Transform[] posisTuto;
    public Dado dadoFantasma6;
    public Dado dadoFantasma6_2;
    public Dado dadoFantasma4;
    public Dado dadoFantasma3;
    public Dado dadoFantasma2;
    public Dado dadoFantasma1;
    public SpawnDados spawn;

    /// <summary>
    /// Only one of these flags is true during steps one to six. Each step's coroutine sets its own
    /// flag and clears the previous one.
    /// </summary>
    public bool primerPaso;
    public bool segundoPaso;
    public bool tercerPaso;
    public bool cuartoPaso;
    public bool quintoPaso;
    public bool sextoPaso;


    // Start is called before the first frame update
    void Start()
    {
        // Hides every ghost die so none shows before step one starts.
        desactivaDadoFantasma();

        // The hint box starts at the right of the canvas. Step five moves it to the mirrored
        // position on the left.
        caja.transform.localPosition = new Vector3(275, 200, 0);
        caja.gameObject.SetActive(false);
        NextStepTutorial();
    }

    /// <summary>
    /// Steps two to seven hide the previous ghosts before starting. Each step's flag is set inside
    /// its coroutine, so it becomes true at once, before the coroutine's first wait.
    /// </summary>
    public void NextStepTutorial()
    {
        switch (_index)
        {
            case 1:

                StartCoroutine(PrimerPaso());
                break;
            case 2:
                desactivaDadoFantasma();

                StartCoroutine(SegundoPaso());
                break;
            case 3:
                desactivaDadoFantasma();

                StartCoroutine(TercerPaso());
                break;
            case 4:
                desactivaDadoFantasma();

                StartCoroutine(CuartoPaso());
                break;
            case 5:
                desactivaDadoFantasma();

                StartCoroutine(QuintoPaso());
                break;
            case 6:
                desactivaDadoFantasma();

                StartCoroutine(SextoPaso());
                break;
            // Ends the tutorial. After this call _index is 8, and any later call matches no case
            // and only increments it.
            case 7:
                desactivaDadoFantasma();
                sextoPaso = false;
                caja.gameObject.SetActive(false);
                break;
        }
        _index++;
    }


    /// <summary>
    /// The ghost 6 appears 1.25 s after the hint text, then starts looping.
    /// </summary>
    IEnumerator PrimerPaso()
    {
        primerPaso = true;
        textoTutorial.text = "Ayuda al pinguino a llegar a la orilla! \nColoca un dado de 6 para completar la operacion";
        caja.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.25f);
        dadoFantasma6.gameObject.SetActive(true);
        StartCoroutine(PrimeraAnimacion());

    }

    /// <summary>
    /// One pass lasts about 2.55 s: 0.35 s at the start point, then a 2 s move plus waits. The flag
    /// is checked at each wait. If it has been cleared, the ghosts are hidden, but the pass still
    /// finishes its remaining waits before it ends instead of restarting.
    /// </summary>
    IEnumerator PrimeraAnimacion()
    {


        if (primerPaso)
        {
            dadoFantasma6.transform.position = posisTuto[0].transform.position;
            
            yield return new WaitForSeconds(0.35f);
            if (!primerPaso)
            {
                desactivaDadoFantasma();
            }
            dadoFantasma6.transform.DOMove(posisTuto[1].position, 2).SetEase(Ease.InOutSine);
            yield return new WaitForSeconds(1f);
            if (!primerPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(1f);
            if (!primerPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(0.2f);
            // Restarts by starting a fresh coroutine rather than looping inside this one.
            if (primerPaso)
            {
                StartCoroutine(PrimeraAnimacion());
            }
            else
            {
                desactivaDadoFantasma();
            }
        }
    }

    /// <summary>
    /// Two 6 dice arrive 2.1 s after this starts: 0.25 s plus the 1.85 s spawn delay. The ghost
    /// loop follows at 2.5 s.
    /// </summary>
    IEnumerator SegundoPaso()
    {
        segundoPaso = true;
        primerPaso = false;
        yield return new WaitForSeconds(0.25f);
        textoTutorial.text = "Puedes dividir dados en 2 colocando 1 dado en la caja de dividir.";
        StartCoroutine(SpawnDadosConTiempo(6));
        StartCoroutine(SpawnDadosConTiempo(6));
        yield return new WaitForSeconds(2.25f);
        StartCoroutine(SegundaAnimacion());
    }

    IEnumerator SegundaAnimacion()
    {
        if (segundoPaso)
        {
            dadoFantasma6_2.transform.position = posisTuto[2].transform.position;
            dadoFantasma6_2.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.45f);
            if (!segundoPaso)
            {
                desactivaDadoFantasma();
            }
            dadoFantasma6_2.transform.DOMove(posisTuto[3].position, 2).SetEase(Ease.InOutSine);
            yield return new WaitForSeconds(1f);
            if (!segundoPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(1f);
            if (!segundoPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(0.35f);
            if (segundoPaso)
            {
                StartCoroutine(SegundaAnimacion());
            }
            else
            {
                desactivaDadoFantasma();
            }
        }
    }

    /// <summary>
    /// The hint and the ghost 3 come 2 s and 2.35 s after the step starts.
    /// </summary>
    IEnumerator TercerPaso()
    {
        tercerPaso = true;
        segundoPaso = false;
        yield return new WaitForSeconds(2f);
        textoTutorial.text = "Vuelve a dividir uno los dados de 3 para poder completar la operacion";
        yield return new WaitForSeconds(0.35f);
        StartCoroutine(TerceraAnimacion());
    }

    IEnumerator TerceraAnimacion()
    {
        if (tercerPaso)
        {
            dadoFantasma3.transform.position = posisTuto[2].transform.position;
            if (tercerPaso)
            {
                dadoFantasma3.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.45f);
            if (!tercerPaso)
            {
                desactivaDadoFantasma();
            }
            dadoFantasma3.transform.DOMove(posisTuto[3].position, 2).SetEase(Ease.InOutSine).SetLoops(1);
            yield return new WaitForSeconds(1f);
            if (!tercerPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(1f);
            if (!tercerPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(0.2f);
            if (tercerPaso)
            {
                StartCoroutine(TerceraAnimacion());
            }
            else
            {
                desactivaDadoFantasma();
            }
        }
    }

    IEnumerator CuartoPaso()
    {
        cuartoPaso = true;
        tercerPaso = false;
        yield return new WaitForSeconds(2f);
        textoTutorial.text = "Completa la operacion usando el dado que has dividido";
        StartCoroutine(CuartaAnimacion());
    }

    /// <summary>
    /// Two ghosts move together, the 2 from point 2 to point 5 and the 6 from point 0 to point 4.
    /// Both are re-enabled on each pass after a 0.45 s pause.
    /// </summary>
    IEnumerator CuartaAnimacion()
    {
        if (cuartoPaso)
        {
            dadoFantasma2.transform.position = posisTuto[2].transform.position;
            dadoFantasma6.transform.position = posisTuto[0].transform.position;
            yield return new WaitForSeconds(0.45f);
            dadoFantasma2.gameObject.SetActive(true);
            dadoFantasma6.gameObject.SetActive(true);
            if (!cuartoPaso)
            {
                desactivaDadoFantasma();
            }

            dadoFantasma2.transform.DOMove(posisTuto[5].position, 2.15f).SetEase(Ease.InOutSine).SetLoops(1);
            dadoFantasma6.transform.DOMove(posisTuto[4].position, 2.15f).SetEase(Ease.InOutSine).SetLoops(1);

            yield return new WaitForSeconds(1f);
            if (!cuartoPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(1f);
            if (!cuartoPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(0.35f);
            if (cuartoPaso)
            {
                StartCoroutine(CuartaAnimacion());
            }
            else
            {
                desactivaDadoFantasma();
            }
        }

    }

    /// <summary>
    /// Moves the hint box to the left side before the addition ghosts begin. The loop starts 2.15 s
    /// after the step does.
    /// </summary>
    IEnumerator QuintoPaso()
    {
        quintoPaso = true;
        cuartoPaso = false;
        yield return new WaitForSeconds(1f);
        textoTutorial.text = "Utiliza las casillas de suma para sumar 2 dados";
        // Mirrors the x position set in Start, from 275 to -275.
        caja.transform.localPosition = new Vector3(-275, 200, 0);
        yield return new WaitForSeconds(1.15f);
        StartCoroutine(QuintaAnimacion());
    }

    IEnumerator QuintaAnimacion()
    {
        if (quintoPaso)
        {
            dadoFantasma1.transform.position = posisTuto[11].transform.position;
            dadoFantasma3.transform.position = posisTuto[12].transform.position;
            yield return new WaitForSeconds(0.45f);
            dadoFantasma1.gameObject.SetActive(true);
            dadoFantasma3.gameObject.SetActive(true);
            if (!quintoPaso)
            {
                desactivaDadoFantasma();
            }

            dadoFantasma1.transform.DOMove(posisTuto[7].position, 2.55f).SetEase(Ease.InOutSine).SetLoops(1);
            dadoFantasma3.transform.DOMove(posisTuto[6].position, 2.55f).SetEase(Ease.InOutSine).SetLoops(1);

            yield return new WaitForSeconds(1f);
            if (!quintoPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(1f);
            if (!quintoPaso)
            {
                desactivaDadoFantasma();
            }
            yield return new WaitForSeconds(0.55f);
            if (quintoPaso)
            {
                StartCoroutine(QuintaAnimacion());
            }
            else
            {
                desactivaDadoFantasma();
            }
        }

    }

    /// <summary>
    /// Like step two, this spawns two 6 dice 1.85 s after the text appears, here at 2.4 s in total.
    /// The ghosts follow at 2.65 s.
    /// </summary>
    IEnumerator SextoPaso()
    {
        sextoPaso = true;
        quintoPaso = false;
        yield return new WaitForSeconds(0.55f);
        textoTutorial.text = "Completa la operacion y haz que el pinguino llegue a la orilla!";
        StartCoroutine(SpawnDadosConTiempo(6));
        StartCoroutine(SpawnDadosConTiempo(6));
        yield return new WaitForSeconds(2.1f);

        StartCoroutine(SextaAnimacion());
    }

    /// <summary>
    /// Three ghosts move at once: 4 from point 0 to 8, 6 from 2 to 9, and the second 6 from 12 to
    /// 10. This pass checks the flag only after its single long wait.
    /// </summary>
    IEnumerator SextaAnimacion()
    {
        if (sextoPaso)
        {
            dadoFantasma4.transform.position = posisTuto[0].transform.position;
            dadoFantasma6.transform.position = posisTuto[2].transform.position;
            dadoFantasma6_2.transform.position = posisTuto[12].transform.position;
            yield return new WaitForSeconds(0.55f);
            dadoFantasma4.gameObject.SetActive(true);
            dadoFantasma6.gameObject.SetActive(true);
            dadoFantasma6_2.gameObject.SetActive(true);
            if (!sextoPaso)
            {
                desactivaDadoFantasma();
            }

            dadoFantasma4.transform.DOMove(posisTuto[8].position, 2.85f).SetEase(Ease.InOutSine).SetLoops(1);
            dadoFantasma6.transform.DOMove(posisTuto[9].position, 2.85f).SetEase(Ease.InOutSine).SetLoops(1);
            dadoFantasma6_2.transform.DOMove(posisTuto[10].position, 2.85f).SetEase(Ease.InOutSine).SetLoops(1);


            // 3.25 s leaves 0.4 s after the 2.85 s moves finish before the next pass resets the
            // positions.
            yield return new WaitForSeconds(3.25f);

            if (sextoPaso)
            {
                StartCoroutine(SextaAnimacion());
            }
            else
            {
                desactivaDadoFantasma();
            }
        }

    }

    /// <summary>
    /// Each call spawns one D6 die after a fixed 1.85 s, so two calls started together spawn their
    /// dice on the same frame.
    /// </summary>
    IEnumerator SpawnDadosConTiempo(int valor)
    {
        float tiempoComienzaAnimacion = 1.85f;
        yield return new WaitForSeconds(tiempoComienzaAnimacion);
        spawn.SpawnDadoConValor(valor, true);
    }

    /// <summary>
    /// Public so other code can clear the ghosts. It hides all six regardless of which step showed
    /// them.
    /// </summary>
    public void desactivaDadoFantasma()
    {
        dadoFantasma6.gameObject.SetActive(false);
        dadoFantasma6_2.gameObject.SetActive(false);
        dadoFantasma4.gameObject.SetActive(false);
        dadoFantasma3.gameObject.SetActive(false);
        dadoFantasma2.gameObject.SetActive(false);
        dadoFantasma1.gameObject.SetActive(false);
    }

}
