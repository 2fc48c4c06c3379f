using System.Collections.Generic;
using System.Linq;
using MarksAssets.FullscreenWebGL;
using TMPro;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// The host's part of a scene file: builds each scene of a build with the objects and the fields
/// that the editor would set, and hands it to the engine stand-in. "fase1": scene 0 the tutorial,
/// 1 to 8 levels, six-sided dice; "fase2": levels 0 to 8, dice up to 10.
/// </summary>
public static class Escenas
{
    public const int CantidadEscenas = 9;
    public const float ObjetivosY = 2;
    public static readonly float[] ObjetivosX = { -8, 2, 12 };
    public static readonly Vector3 SumaSpot1 = new Vector3(3, -6), SumaSpot2 = new Vector3(5, -6);
    public static readonly Vector3 DivideSpot = new Vector3(10, -6);
    public static readonly Vector3 MultiplicaSpot1 = new Vector3(15, -6), MultiplicaSpot2 = new Vector3(17, -6);

    // Blank placeholder sprites, named as Dado and Nube ask for them.
    static readonly SpriteAtlas AtlasDados = new SpriteAtlas(Enumerable.Range(1, 10).Select(i => new Sprite(i.ToString())));
    static readonly SpriteAtlas AtlasNubes = new SpriteAtlas(Enumerable.Range(1, 11).Select(i => new Sprite("nuvol-" + i)));

    public static string Build { get; private set; }

    // Loads the scene and runs its first frame (Awake, Start) before any input, as in Unity.
    public static void Carga(string build, int indice, bool pantallaCompletaSoportada = true)
    {
        Build = build;
        FullscreenWebGL.supported = pantallaCompletaSoportada;
        Engine.Build(CantidadEscenas, Construye, indice);
        Engine.Frame();
    }

    // The tray: two rows of six slot positions.
    public static Vector3 PosicionBandeja(int i) => new Vector3(-14 + 2.5f * (i % 6), i < 6 ? -7 : -9.5f);

    static GameObject Objeto(string nombre, Vector3 posicion, Transform padre = null)
    {
        GameObject objeto = new GameObject(nombre);
        objeto.transform.position = posicion;
        objeto.transform.parent = padre;
        return objeto;
    }

    static T Componente<T>(string nombre, Vector3 posicion, Transform padre = null) where T : Component, new()
    {
        return Objeto(nombre, posicion, padre).AddComponent<T>();
    }

    static ColocaDados Casilla(string nombre, Vector3 posicion, Transform padre)
    {
        GameObject objeto = Objeto(nombre, posicion, padre);
        objeto.tag = "Rellenable";
        objeto.AddComponent<BoxCollider2D>().isTrigger = true;
        return objeto.AddComponent<ColocaDados>();
    }

    static Dado NuevoDado(string nombre, bool d6, Transform padre = null)
    {
        Dado dado = Componente<Dado>(nombre, Vector3.zero, padre);
        dado.isD6 = d6;
        dado.Atlas = AtlasDados;
        dado.gameObject.AddComponent<SpriteRenderer>();
        return dado;
    }

    static Dado PrefabDado(bool d6)
    {
        Dado dado = NuevoDado(d6 ? "Dado6" : "Dado10", d6);
        dado.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        dado.gameObject.AddComponent<Rigidbody2D>();
        dado.gameObject.AddComponent<StayInside>();
        Engine.MakePrefab(dado.gameObject);
        return dado;
    }

    // Ghost dice show a value and take no input; they start hidden.
    static Dado Fantasma(string nombre, int valor, bool d6 = true, Transform padre = null)
    {
        Dado dado = NuevoDado(nombre, d6, padre);
        dado.valorDado = valor;
        dado.haveGravity = true;
        dado.gameObject.SetActive(false);
        return dado;
    }

    static TextMeshProUGUI Texto(string nombre, string texto = "", bool visible = true, Transform padre = null)
    {
        TextMeshProUGUI componente = Componente<TextMeshProUGUI>(nombre, Vector3.zero, padre);
        componente.text = texto;
        componente.gameObject.SetActive(visible);
        return componente;
    }

    static void Construye(int indice)
    {
        bool d6 = Build == "fase1";
        bool tutorial = d6 && indice == 0;
        Componente<Camera>("Main Camera", new Vector3(0, 0, -10));
        ControladorEscenas escena = Componente<ControladorEscenas>("ControladorEscenas", Vector3.zero);
        escena.fase = d6 ? ControladorObjetivos.Fase.fase1 : ControladorObjetivos.Fase.fase2;
        escena.isD6 = d6;
        escena.isTutorial = tutorial;
        Componente<InitController>("InitController", Vector3.zero);
        Componente<Chara>("Chara", new Vector3(-14, 3.5f));

        SpawnDados spawn = Componente<SpawnDados>("SpawnDados", Vector3.zero);
        spawn.dado6 = PrefabDado(true);
        spawn.dado10 = PrefabDado(false);
        spawn.Dados = Objeto("Bandeja", new Vector3(-7.75f, -8.25f));
        spawn.posicionesDados = Enumerable.Range(0, 12).Select(i => Objeto("Posicion" + i, PosicionBandeja(i), spawn.Dados.transform).transform).ToList();

        // The tutorial starts before ControladorObjetivos, whose Start moves it to its first step.
        Tutorial tuto = null;
        Vector3 objetivo1 = new Vector3(ObjetivosX[0], ObjetivosY), objetivo2 = new Vector3(ObjetivosX[1], ObjetivosY), objetivo3 = new Vector3(ObjetivosX[2], ObjetivosY);
        if (tutorial)
        {
            tuto = Componente<Tutorial>("Tutorial", Vector3.zero);
            tuto.caja = Objeto("Caja", Vector3.zero, tuto.transform);
            tuto.textoTutorial = Texto("TextoTutorial", "", true, tuto.caja.transform);
            Vector3[] posis =
            {
                PosicionBandeja(11), objetivo1, PosicionBandeja(10), DivideSpot, objetivo2 - new Vector3(.8f, 0), objetivo2 + new Vector3(.8f, 0),
                SumaSpot1, SumaSpot2, objetivo3 - new Vector3(1.6f, 0), objetivo3, objetivo3 + new Vector3(1.6f, 0), PosicionBandeja(9), PosicionBandeja(8)
            };
            tuto.posisTuto = posis.Select((p, i) => Objeto("PosiTuto" + i, p, tuto.transform).transform).ToArray();
            tuto.dadoFantasma6 = Fantasma("Fantasma6", 6);
            tuto.dadoFantasma6_2 = Fantasma("Fantasma6_2", 6);
            tuto.dadoFantasma4 = Fantasma("Fantasma4", 4);
            tuto.dadoFantasma3 = Fantasma("Fantasma3", 3);
            tuto.dadoFantasma2 = Fantasma("Fantasma2", 2);
            tuto.dadoFantasma1 = Fantasma("Fantasma1", 1);
            tuto.spawn = spawn;
        }

        ControladorObjetivos controlador = Componente<ControladorObjetivos>("ControladorObjetivos", Vector3.zero);
        controlador.tuto = tuto;
        controlador.valorInicial = Texto("ValorInicial");
        controlador.operadores = Enumerable.Range(1, 3).Select(i => Texto("Operador" + i, "", i == 1)).ToList();
        controlador.igual = Enumerable.Range(1, 3).Select(i => Texto("Igual" + i, "=", i == 1)).ToList();
        ColocaDados casillaObjetivo = Casilla("CasillaObjetivo", Vector3.zero, null);
        Engine.MakePrefab(casillaObjetivo.gameObject);
        controlador.objetivos = new List<Objetivo>();
        foreach (Vector3 posicion in new[] { objetivo1, objetivo2, objetivo3 })
        {
            int n = controlador.objetivos.Count + 1;
            Objetivo objetivo = Componente<Objetivo>("Objetivo" + n, posicion);
            Transform Posi(string nombre, float x) => Objeto(nombre, posicion + new Vector3(x, 0), objetivo.transform).transform;
            objetivo.soloPosi = Posi("soloPosi", 0);
            objetivo.izquiPosi = Posi("izquiPosi", -.8f);
            objetivo.derePosi = Posi("derePosi", .8f);
            objetivo.tripleIzquiPosi = Posi("tripleIzquiPosi", -1.6f);
            objetivo.tripleCentroPosi = Posi("tripleCentroPosi", 0);
            objetivo.tripleDerePosi = Posi("tripleDerePosi", 1.6f);
            objetivo.texto = Texto("Resultado" + n);
            objetivo.dadosFantasma = Enumerable.Range(1, 3).Select(i => Fantasma("Fantasma" + n + "_" + i, 0, d6, objetivo.transform)).ToList();
            objetivo.prefab = casillaObjetivo;
            controlador.objetivos.Add(objetivo);
        }

        if (tutorial)
        {
            TutoSumaDados suma = Componente<TutoSumaDados>("SumaDados", (SumaSpot1 + SumaSpot2) * .5f);
            suma.spot1 = Casilla("Casilla1", SumaSpot1, suma.transform);
            suma.spot2 = Casilla("Casilla2", SumaSpot2, suma.transform);
            suma.spawnDados = spawn;
            suma.tuto = tuto;
            TutoDivideDados divide = Componente<TutoDivideDados>("DivideDados", DivideSpot);
            divide.spot = Casilla("Casilla", DivideSpot, divide.transform);
            divide.spawnDados = spawn;
            divide.tuto = tuto;
        }
        else
        {
            SumaDados suma = Componente<SumaDados>("SumaDados", (SumaSpot1 + SumaSpot2) * .5f);
            suma.spot1 = Casilla("Casilla1", SumaSpot1, suma.transform);
            suma.spot2 = Casilla("Casilla2", SumaSpot2, suma.transform);
            suma.particleHit = Componente<ParticleSystem>("Particulas", suma.transform.position, suma.transform);
            suma.transformParticles = Objeto("PosicionParticulas", suma.transform.position + new Vector3(0, 2.5f), suma.transform);
            DivideDados divide = Componente<DivideDados>("DivideDados", DivideSpot);
            divide.spot = Casilla("Casilla", DivideSpot, divide.transform);
            divide.particleHit = Componente<ParticleSystem>("Particulas", DivideSpot, divide.transform);
            MultiplicaDados multiplica = Componente<MultiplicaDados>("MultiplicaDados", (MultiplicaSpot1 + MultiplicaSpot2) * .5f);
            multiplica.spot1 = Casilla("Casilla1", MultiplicaSpot1, multiplica.transform);
            multiplica.spot2 = Casilla("Casilla2", MultiplicaSpot2, multiplica.transform);
            multiplica.spawnDados = spawn;
        }

        NubesControler nubes = Componente<NubesControler>("Nubes", Vector3.zero);
        nubes.Spawn = Objeto("SpawnNubes", new Vector3(26, 7), nubes.transform);
        nubes.NubePrefab = Componente<Nube>("Nube", Vector3.zero);
        nubes.NubePrefab.Atlas = AtlasNubes;
        nubes.NubePrefab.gameObject.AddComponent<SpriteRenderer>();
        Engine.MakePrefab(nubes.NubePrefab.gameObject);

        FullScreen pantalla = Componente<FullScreen>("FullScreen", Vector3.zero);
        pantalla.enterFullscreenBtn = Objeto("pantallaCompleta", Vector3.zero, pantalla.transform);
        pantalla.exitFullscreenBtn = Objeto("salirPantallaCompleta", Vector3.zero, pantalla.transform);
        pantalla.fullscreenNotSupportedText = Texto("textoNoSoportado", "Pantalla completa no soportada", false, pantalla.transform).gameObject;
    }
}
