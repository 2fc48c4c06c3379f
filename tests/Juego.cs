using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene as a player would, through example/'s scene builder and commands.
/// </summary>
static class Juego
{
    public static void Carga(string build, int indice, bool pantallaCompleta = true) => Escenas.Carga(build, indice, pantallaCompleta);

    public static void Espera(float segundos) => Engine.Run(segundos);

    public static T Uno<T>() where T : Component => Engine.Find<T>().First();

    public static int Escena => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

    public static List<Objetivo> Objetivos => Uno<ControladorObjetivos>().objetivos;

    // The dice a player can take (not the ghosts).
    public static List<Dado> Dados() => Engine.Find<Dado>().Where(d => !d.haveGravity).ToList();

    // The newest die of that value sitting in its tray slot.
    public static Dado EnBandeja(int valor) => Dados().Last(d => d.valorDado == valor && d.clickEnabled && d.transform.position == d.transform.parent.position);

    public static int[] Valores(IEnumerable<Dado> dados) => dados.Select(d => d.valorDado).OrderBy(v => v).ToArray();

    // A die of that value, slid into the tray by the game's own spawner.
    public static Dado Nuevo(int valor, bool d6 = true)
    {
        Uno<SpawnDados>().SpawnDadoConValor(valor, d6);
        Espera(.6f);
        return Dados().Last();
    }

    // Presses the die button until no tray slot is free, and lets the last die arrive.
    public static void LlenaBandeja()
    {
        while (Uno<SpawnDados>().CheckDadosFull())
            Partida.Pulsa("dado");
        Espera(.6f);
    }

    public static void Suelta(Dado dado, Vector3 destino) => Partida.Arrastra(dado.transform.position.x, dado.transform.position.y, destino.x, destino.y);

    public static List<ColocaDados> Casillas(Component dueno) => Enumerable.Range(0, dueno.transform.childCount)
        .Select(i => dueno.transform.GetChild(i).GetComponent<ColocaDados>()).Where(c => c != null).ToList();

    // Drops new dice of the right values on the goal's slots.
    public static void Completa(Objetivo objetivo, bool d6 = true)
    {
        List<ColocaDados> casillas = Casillas(objetivo);
        int n = casillas.Count;
        for (int i = 0; i < n; i++)
        {
            int valor = objetivo.isMulti ? objetivo.valorObjetivo / objetivo.valorPrevio : objetivo.valorObjetivo / n + (i < objetivo.valorObjetivo % n ? 1 : 0);
            Suelta(Nuevo(valor, d6), casillas[i].transform.position);
        }
    }
}
