/*
 * Builds and runs a chain of arithmetic goals for a dice level. On start it fills each goal with a
 * value chosen from the current phase and scene index, links each goal's starting number to the
 * previous goal's result, and then spawns the dice the player will drag. SetObjetivo and
 * ActiveObjetivo share the cursor _indice. Start walks it through every goal while generating
 * values, then resets it to 0. Each ActiveObjetivo call then reveals the next goal, sets its
 * operator symbol and dims the finished row. Once the cursor has passed the last goal, a character
 * animation plays before the next scene loads or the final victory runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class ControladorObjetivos : MonoBehaviour
{

    /// <summary>
    /// Goals in play order, indexed by _indice. The end-of-level code addresses entries 1 and 2
    /// directly, and operadores and igual at index 2, so three goal rows are expected.
    /// </summary>
    public List<Objetivo> objetivos;
    /// <summary>
    /// Running sum of every goal's valorObjetivo, added once per goal by SetObjetivo. For a
    /// multiplication goal the value added is the stored product, not a single die.
    /// </summary>
    public int totalObjetivo;

    /// <summary>
    /// Shows the starting number of the chain. SetValores writes it when it generates goal 0, and
    /// some scene branches overwrite it with their own start.
    /// </summary>
    public TextMeshProUGUI valorInicial;
    /// <summary>
    /// Operator and equals signs per goal row, indexed like objetivos. ActiveObjetivo writes the
    /// operator symbol, shows the signs for the current row and dims the earlier ones.
    /// </summary>
    public List<TextMeshProUGUI> operadores;
    public List<TextMeshProUGUI> igual;

    public Tutorial tuto;

    /// <summary>
    /// Cursor shared by SetObjetivo and ActiveObjetivo. During Start it counts goals already
    /// generated. After the reset to 0 it counts goals already revealed, so after n ActiveObjetivo
    /// calls it equals n until every goal is shown.
    /// </summary>
    public int _indice;


    /// <summary>
    /// Number of goals, counted in Start. ActiveObjetivo compares _indice with it to detect that
    /// the level is finished.
    /// </summary>
    private int _cantidadObjetivos;
    /// <summary>
    /// Total of all valorObjetivo values. It is used only to decide how many six-sided dice to
    /// spawn, and Start consumes it until it drops below zero.
    /// </summary>
    private int _sumaValoresDados;

    private Chara _character;
    private SpawnDados _spawn;
    /// <summary>
    /// Accumulated spawn delay in seconds. Each SpawnDadosConTiempo call adds 0.3 and nothing here
    /// resets it, so every spawn in the scene is staggered after the previous one.
    /// </summary>
    private float _wait;

    public ControladorEscenas _sceneManager;
    /// <summary>
    /// Selected through _sceneManager.fase to pick the table of ranges in SetValores: fase1 uses
    /// additions and subtractions, fase2 also uses multiplication.
    /// </summary>
    public enum Fase
    {
        fase1,
        fase2
    };

    private void Start()
    {
        // Looks up the character, the dice spawner and the scene controller once. None of them is
        // checked for null afterwards, so all three must exist in the scene.
        _character = (Chara)FindObjectOfType(typeof(Chara));
        _spawn = (SpawnDados)FindObjectOfType(typeof(SpawnDados));
        _sceneManager = (ControladorEscenas)FindObjectOfType(typeof(ControladorEscenas));

        // Decides whether the character plays its scene-start animation. With exactly four scenes
        // in the build it plays for every scene index except 0 and 1. Otherwise it plays whenever
        // the index is not a multiple of 3, for example 1, 2, 4 and 5 but not 0, 3 or 6.
        if (SceneManager.sceneCountInBuildSettings == 4)
        {
            if (_sceneManager.indexScenes != 0 && _sceneManager.indexScenes != 1)
            {
                if (_sceneManager.indexScenes == 2)
                {
                    _character.PlayInicioNuevaEscena();
                }
                else
                {
                    _character.PlayInicioNuevaEscena();
                }
            }
        }

        else if (_sceneManager.indexScenes % 3 != 0)
        {
            _character.PlayInicioNuevaEscena();
        }



        // SetObjetivo reads objetivos[_indice] rather than the loop variable. Both advance
        // together as long as _indice is 0 on entry, because SetObjetivo increments it once per
        // call. The sum below therefore already sees the freshly chosen valorObjetivo.
        foreach (Objetivo objetivo in objetivos) //Quitamos visibilidad de operadores operaciones
        {
            objetivo.gameObject.SetActive(false);
            objetivo.texto.gameObject.SetActive(false);
            SetObjetivo();
            _sumaValoresDados = _sumaValoresDados + objetivo.valorObjetivo;
            _cantidadObjetivos = _cantidadObjetivos + 1;
        }

        // Rewinds the shared cursor so ActiveObjetivo reveals from the first goal. Without this,
        // _indice would already equal _cantidadObjetivos and the first call would end the level.
        _indice = 0;
        ActiveObjetivo();

        // Six-sided mode spawns one d6 per pass while the remaining total is not negative. A total
        // of 14 runs with 14, 8 and 2, spawning three dice, and a total of 12 runs with 12, 6 and
        // 0, also three. A total of 0 still spawns one die, and the tutorial stops after a single
        // die.
        if(_sceneManager.isD6)
        {
            while(_sumaValoresDados >= 0)
            {
                int aux = 6;
                StartCoroutine(SpawnDadosConTiempo(aux, true));
                _sumaValoresDados = _sumaValoresDados - aux;
                if (_sceneManager.isTutorial)
                    break;
            }

        }
        else
        {
            // Every other mode starts with five dice of value 10, each queued 0.3 seconds after
            // the previous spawn.
            StartCoroutine(SpawnDadosConTiempo(10, false));
            StartCoroutine(SpawnDadosConTiempo(10, false));
            StartCoroutine(SpawnDadosConTiempo(10, false));
            StartCoroutine(SpawnDadosConTiempo(10, false));
            StartCoroutine(SpawnDadosConTiempo(10, false));

        }

    }

    /// <summary>
    /// Reveals the next goal, or finishes the level when every goal is already shown. In the
    /// tutorial, each call first advances the tutorial step.
    /// </summary>
    public void ActiveObjetivo()
    {
        if(_sceneManager.isTutorial)
           tuto.NextStepTutorial();
        // _indice is the next goal to reveal. The operator symbol follows the goal's flags, with
        // isMulti checked before isResta.
        if (_indice != _cantidadObjetivos)
        {
            objetivos[_indice].gameObject.SetActive(true);
            objetivos[_indice].texto.gameObject.SetActive(true);
            if(objetivos[_indice].isMulti)
            {
                operadores[_indice].text = "x";
            }
            else if(objetivos[_indice].isResta)
            {
                operadores[_indice].text = "-";
            }
            else
            {
                operadores[_indice].text = "+";
            }
            _indice++;
        }
        else //si superas el nivel
        {

            // Every goal is shown at this point. Outside the tutorial the last equals sign is
            // dimmed. In the tutorial the last two goal texts are hidden and the last operator and
            // equals are blanked. _indice is not advanced in this branch.
            if (!_sceneManager.isTutorial)
               igual[2].faceColor = new Color32(0, 0, 0, 145); // cambio de color a igual 
            else
            {
               objetivos[1].texto.gameObject.SetActive(false);
               objetivos[2].texto.gameObject.SetActive(false);
               operadores[2].text = " ";
               igual[2].text = " ";
            }
                
            // Every scene except the last one in the build schedules the scene change and the
            // next-level animation on the same frame. The last scene plays the victory animation
            // and loads nothing.
            if (_sceneManager.indexScenes != SceneManager.sceneCountInBuildSettings - 1)
            {
                StartCoroutine(WaitChangeScene()); // Cambio de escena
                StartCoroutine(_character.PlayNextLevel()); //envia animación cuando pasas nivel
            }

            else
            {
                StartCoroutine(_character.PlayVicory());
            }

        }

        //Color de Operaciones

        if (_indice == 2) //pasa a 3
        {
            // Finished rows are tinted semi-transparent black (alpha 145 of 255). Once the second
            // goal is revealed, the first row (starting number, first operator and first equals)
            // is dimmed, or hidden in the tutorial, and the second row's signs appear.
            valorInicial.faceColor = new Color32(0, 0, 0, 145);
            operadores[0].faceColor = new Color32(0, 0, 0, 145);
            igual[0].faceColor = new Color32(0, 0, 0, 145);

            if (_sceneManager.isTutorial)
            {
                valorInicial.gameObject.SetActive(false);
                operadores[0].gameObject.SetActive(false);
                igual[0].gameObject.SetActive(false);
            }
               

            igual[1].gameObject.SetActive(true);
            operadores[1].gameObject.SetActive(true);
        }
        // After the third goal is revealed, the second row, whose left side is goal 0's result
        // text, is dimmed the same way and the third row's signs appear. With exactly three goals
        // the completing call leaves _indice at 3, so this block runs again on that call.
        if (_indice == 3) //pasa a 4
        {
            objetivos[0].texto.faceColor = new Color32(0, 0, 0, 145);
            operadores[1].faceColor = new Color32(0, 0, 0, 145);
            igual[1].faceColor = new Color32(0, 0, 0, 145);

            if (_sceneManager.isTutorial)
            {
                objetivos[0].texto.gameObject.SetActive(false);
                operadores[1].gameObject.SetActive(false);
                igual[1].gameObject.SetActive(false);
            }
                
            igual[2].gameObject.SetActive(true);
            operadores[2].gameObject.SetActive(true);

        }

    }

    /// <summary>
    /// Generates the goal at _indice and advances the cursor. Goal 0 starts from the random initial
    /// number drawn in SetValores, and every later goal starts from the previous goal's result, so
    /// the goals form one running calculation.
    /// </summary>
    public void SetObjetivo()
    {

        if (_indice == 0) //es el primero --> Objetivo 1
        {

            SetValores(objetivos[_indice], 0, _indice);

        }
        else
        {
            // The previous result depends on that goal's type. Subtraction gives valorPrevio minus
            // valorObjetivo, and addition gives their sum. Multiplication gives valorObjetivo
            // alone, because SetValores already stored the product there. For example, a previous
            // goal of 9 - 4 passes 5 on, and a previous multiplication storing 28 passes 28.
            SetValores(objetivos[_indice], 
                objetivos[_indice-1].isResta
                ?
                    objetivos[_indice - 1].valorPrevio - objetivos[_indice - 1].valorObjetivo
                :
                    objetivos[_indice - 1].isMulti ?
                        objetivos[_indice - 1].valorObjetivo
                        :
                        objetivos[_indice - 1].valorObjetivo + objetivos[_indice - 1].valorPrevio
                ,
                _indice);
        }

        totalObjetivo = totalObjetivo + objetivos[_indice].valorObjetivo; //El valorObjetivo es el valor de los dados
        // AwakeObjetivo is called only after SetValores has filled in the goal's values and flags.
        objetivos[_indice].AwakeObjetivo();

        // The displayed text uses the same formula as the chaining above, so the number the player
        // sees is exactly where the next goal starts. For example, start 5 plus valorObjetivo 4
        // shows 9.
        if (objetivos[_indice].isResta)
        {
            objetivos[_indice].texto.text = (objetivos[_indice].valorPrevio - objetivos[_indice].valorObjetivo).ToString();
        }
        else if (objetivos[_indice].isMulti)
        {
            objetivos[_indice].texto.text = (objetivos[_indice].valorObjetivo).ToString();
        }
        else
        {
            objetivos[_indice].texto.text = (objetivos[_indice].valorPrevio + objetivos[_indice].valorObjetivo).ToString();
        }
        // This increment is what lets Start's loop walk the list. Calling this method with _indice
        // at or past the end of objetivos throws on the list access.
        _indice++;
    }

    /// <summary>
    /// Picks the dice value for goal number indice, based on fase and the scene index. If no branch
    /// matches, ob.valorObjetivo keeps its current value. The first goal (indice 0) gets a random
    /// start from 3 to 10 shown on screen.
    /// </summary>
    public void SetValores(Objetivo ob, int _valorPrevio, int indice) // indice es el indice de cada objetivo
    {
        // For goal 0 the passed _valorPrevio is ignored and a fresh start from 3 to 10 is drawn,
        // since Unity's integer Random.Range excludes its upper bound. Several scene branches
        // below then draw their own start and overwrite both the text and ob.valorPrevio.
        if (indice == 0) //valor Initial
        {
            _valorPrevio = Random.Range(3, 11);
            valorInicial.text = _valorPrevio.ToString();
        }

        if (!_sceneManager.isTutorial)
        {
            // No branch below clears isResta or isMulti; they only set them to true, so a goal
            // keeps any flag it already had. Scene indices without a branch leave valorObjetivo
            // unchanged.
            ob.valorPrevio = _valorPrevio;
            switch (_sceneManager.fase)
            {
                case Fase.fase1:
                    #region Fase 1
                    // Phase 1, scenes 0 to 3, are additions whose dice totals grow from 1-6 up to
                    // 13-18 as the scene index rises.
                    if (_sceneManager.indexScenes == 0)
                    {
                        if (indice == 0)
                        {
                            ob.valorObjetivo = Random.Range(1, 7);
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(1, 7);
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(1, 7);
                        }
                    }
                    if (_sceneManager.indexScenes == 1)
                    {
                        if (indice == 0)
                        {
                            ob.valorObjetivo = Random.Range(1, 7);
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 13);
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(7, 13);
                        }
                    }

                    if (_sceneManager.indexScenes == 2)
                    {
                        if (indice == 0)
                        {
                            ob.valorObjetivo = Random.Range(7, 13);
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 13);
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(13, 19);
                        }
                    }
                    if (_sceneManager.indexScenes == 3)
                    {
                        if (indice == 0)
                        {
                            ob.valorObjetivo = Random.Range(13, 19);
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(13, 19);
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo =Random.Range(13, 19);
                        }
                    }

                    // Scenes 4 to 8 switch to subtraction chains with a larger start so the number
                    // can go down. In scene 4, for example, a start of 18 minus three dice of at
                    // most 6 each still leaves 0.
                    if (_sceneManager.indexScenes == 4)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(18, 30);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorObjetivo = Random.Range(1,7) ;
                            ob.valorPrevio = _valorPrevio;
                            ob.isResta = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(1, 7);
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(1, 7);
                            ob.isResta = true;
                        }
                    }


                    if(_sceneManager.indexScenes == 5)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(26, 50);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(1, 7) ;
                            ob.isResta = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 13) ;
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(7, 13) ;
                            ob.isResta = true;
                        }
                    }

                    if(_sceneManager.indexScenes == 6)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(36, 60);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(7, 13) ;
                            ob.isResta = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 13) ;
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(7, 13) ;
                            ob.isResta = true;
                        }
                    }

                    if(_sceneManager.indexScenes == 7)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(42, 60);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorObjetivo = Random.Range(7, 13) ;
                            ob.valorPrevio = _valorPrevio;
                            ob.isResta = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 13);
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo =Random.Range(13, 19) ;
                            ob.isResta = true;
                        }
                    }

                    if(_sceneManager.indexScenes == 8)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(48, 70);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorObjetivo = Random.Range(13, 19) ;
                            ob.valorPrevio = _valorPrevio;
                            ob.isResta = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(13, 19) ;
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(13, 19) ;
                            ob.isResta = true;
                        }

                    }
                    #endregion
                    break;
                case Fase.fase2:
                    #region Fase 2 { MULTI }
                    // Phase 2 mixes operations. Scenes 1 and 2 start high and queue extra value-10
                    // dice while goal 0 is built. Scenes 3 and 4 add and then multiply, and scenes
                    // 5 to 8 open with a multiplication.
                    if (_sceneManager.indexScenes == 0)
                    {
                        if (indice == 0)
                        {
                            ob.valorObjetivo = Random.Range(1, 11);
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(1, 11);
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(1, 11);
                        }
                    }

                    if (_sceneManager.indexScenes == 1)
                    {
                        if (indice == 0)
                        {

                            // This die joins the same 0.3-second stagger as the dice spawned later
                            // in Start and, being queued first, appears first. Goal 0 sets no flag
                            // here, so it adds 17 to 20 to a start of 17 to 35.
                            StartCoroutine(SpawnDadosConTiempo(10, false));
                            _valorPrevio = Random.Range(17, 36);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(17, 21);
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(13, 18);
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(13, 18);
                            ob.isResta = true;
                        }
                    }
                    if (_sceneManager.indexScenes == 2)
                    {
                        if (indice == 0)
                        {
                            // Four extra dice are queued. The chain then subtracts twice from a
                            // start of 60 to 90 and adds at goal 2, which sets no flag.
                            StartCoroutine(SpawnDadosConTiempo(10, false));
                            StartCoroutine(SpawnDadosConTiempo(10, false));
                            StartCoroutine(SpawnDadosConTiempo(10, false));
                            StartCoroutine(SpawnDadosConTiempo(10, false));
                            _valorPrevio = Random.Range(60, 91);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(22, 31) ;
                            ob.isResta = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(23, 31) ;
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(23, 31) ;
                        }

                    }
                    if (_sceneManager.indexScenes == 3)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(1, 4);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(1, 7) ;
                        }
                        if (indice == 1)
                        {
                            // Here _valorPrevio is goal 0's result passed in by SetObjetivo, and
                            // valorObjetivo stores the whole product. For example, start 2 plus 5
                            // gives 7, a factor of 4 stores 28, and goal 2 then adds 2 to 10 to
                            // 28.
                            ob.valorObjetivo = Random.Range(2,9) * _valorPrevio;
                            ob.isMulti = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(2, 11);
                        }
                    }

                    if (_sceneManager.indexScenes == 4)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(1, 4);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(1, 7) ;
                        }
                        if (indice == 1)
                        {
                            Debug.Log(_valorPrevio.ToString() + "eeeeeeeeeee");
                            ob.valorObjetivo = Random.Range(2, 9) * _valorPrevio;
                            ob.isMulti = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(2, 11);
                            ob.isResta = true;
                        }
                    }

                    if (_sceneManager.indexScenes == 5)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(2, 11);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            // Goal 0 multiplies the start itself: start 4 with factor 6 stores 24.
                            // SetObjetivo shows 24 and passes it on, so goal 1 multiplies 24 by 7
                            // to 10.
                            ob.valorObjetivo = Random.Range(3, 9) * _valorPrevio;
                            ob.isMulti = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 11) * _valorPrevio;
                            ob.isMulti = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo = Random.Range(2, 11) ;
                        }
                    }

                    // Scenes 6 to 8 share one pattern: multiply, subtract 7 to 10, then multiply
                    // the result left after the subtraction by 2 to 10.
                    if (_sceneManager.indexScenes == 6)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(2, 11);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(3, 9) * _valorPrevio;
                            ob.isMulti = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 11) ;
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo =  Random.Range(2, 11) * _valorPrevio;
                            ob.isMulti = true;
                        }
                    }

                    if (_sceneManager.indexScenes == 7)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(1, 11);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(3, 9) * _valorPrevio;
                            ob.isMulti = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 11) ;
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo =  Random.Range(2, 11) * _valorPrevio;
                            ob.isMulti = true;
                        }
                    }
                    if (_sceneManager.indexScenes == 8)
                    {
                        if (indice == 0)
                        {
                            _valorPrevio = Random.Range(2, 11);
                            valorInicial.text = _valorPrevio.ToString();
                            ob.valorPrevio = _valorPrevio;
                            ob.valorObjetivo = Random.Range(3, 9) * _valorPrevio;
                            ob.isMulti = true;
                        }
                        if (indice == 1)
                        {
                            ob.valorObjetivo = Random.Range(7, 11) ;
                            ob.isResta = true;
                        }
                        if (indice == 2)
                        {
                            ob.valorObjetivo =  Random.Range(2, 11) * _valorPrevio;
                            ob.isMulti = true;
                        }
                    }
                    #endregion
                    break;
                default:
                    break;
            }

        }
        else
        {
            // The tutorial uses fixed dice totals of 6, 8 and 16. Goals without flags add these,
            // and goal 0 still starts from the random number drawn above.
            ob.valorPrevio = _valorPrevio;
            if (indice == 0)
            {
                ob.valorObjetivo = 6;
            }
            if (indice == 1)
            {
                ob.valorObjetivo = 8;
            }
            if (indice == 2)
            {
               ob.valorObjetivo = 16;
            }
        }
    }

    /// <summary>
    /// Waits one 0.3-second step longer than the previous call, then spawns one die of the given
    /// value. The delay grows before the first yield, so calls made in the same frame get 0.3, 0.6,
    /// 0.9 seconds and so on.
    /// </summary>
    private IEnumerator SpawnDadosConTiempo(int valor, bool d6)
    {
        _wait = 0.3f + _wait;
        yield return new WaitForSeconds(_wait);
        _spawn.SpawnDadoConValor(valor, d6);
    }
    private IEnumerator WaitChangeScene()
    {
        // This wait runs alongside PlayNextLevel, which ActiveObjetivo starts on the same frame.
        // Afterwards scene 0 goes through PrimerNivel and every other scene through NivelSuperado.
        yield return new WaitForSeconds(4.75f);
        if (_sceneManager.indexScenes != 0)
        {
            _sceneManager.NivelSuperado();

        }
        else
        {
            _sceneManager.PrimerNivel();
        }
    }

    /// <summary>
    /// Steps _indice back to the last revealed goal and starts its WaitMoveCharacter(1) coroutine;
    /// the post-increment restores the cursor, so it ends unchanged. At least one goal must be
    /// revealed, otherwise the index becomes -1.
    /// </summary>
    public void trucos()
    {
        Debug.Log(_indice);
        _indice -= 1;
        StartCoroutine(objetivos[_indice++].WaitMoveCharacter(1));
    }

    
}
