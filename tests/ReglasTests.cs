/*
 * Checks the game rules by loading scenes of the two builds with Carga, moving dice with the same
 * drag a player uses, and then letting engine time pass with Espera so that moves, checks and new
 * dice finish before the assertions run. The tests read goals, slots and dice through the Juego
 * helpers and compare what the scene shows with values worked out from those goals.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Juego;

/// <summary>
/// The rules that the jobs rest on: goal chains, slot counts, sums, divisions, goal checks,
/// dimming, scene ends and the dice a level starts with.
/// </summary>
public class ReglasTests
{
    /// <summary>
    /// A subtraction goal gives previous minus target, a multiply goal gives its target itself, and
    /// any other goal adds; with previous 20 and target 4 that is 16, 4 or 24.
    /// </summary>
    static int Resultado(Objetivo o) => o.isResta ? o.valorPrevio - o.valorObjetivo : o.isMulti ? o.valorObjetivo : o.valorPrevio + o.valorObjetivo;

    [Theory]
    [InlineData("fase1", 1, "+++", 3, 10)]
    [InlineData("fase1", 4, "---", 18, 29)]
    [InlineData("fase2", 5, "xx+", 2, 10)]
    public void CadaObjetivoEmpiezaDelResultadoAnterior(string build, int escena, string operaciones, int minimo, int maximo)
    {
        Carga(build, escena);
        List<Objetivo> objetivos = Objetivos;
        // One character per goal, so "xx+" means two multiply goals and then an addition.
        Assert.Equal(operaciones, string.Concat(objetivos.Select(o => o.isMulti ? "x" : o.isResta ? "-" : "+")));
        Assert.InRange(objetivos[0].valorPrevio, minimo, maximo);
        Assert.Equal(objetivos[0].valorPrevio.ToString(), Uno<ControladorObjetivos>().valorInicial.text);
        // Each goal's text must show its result, and each goal after the first must start from the
        // result of the one before it.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(Resultado(objetivos[i]).ToString(), objetivos[i].texto.text);
            if (i > 0)
                Assert.Equal(Resultado(objetivos[i - 1]), objetivos[i].valorPrevio);
        }
    }

    [Fact]
    public void CasillasDeUnObjetivoEnLosBordes()
    {
        foreach ((string build, int valor, bool multi, int casillas) in new[]
        {
            ("fase1", 6, false, 1), ("fase1", 7, false, 2), ("fase1", 12, false, 2), ("fase1", 13, false, 3),
            ("fase2", 10, false, 1), ("fase2", 11, false, 2), ("fase2", 20, false, 2), ("fase2", 21, false, 3), ("fase2", 30, true, 1)
        })
        {
            Carga(build, 1);
            Objetivo objetivo = Objetivos[2];
            // The slot count before the call is subtracted, so only the slots that AwakeObjetivo
            // adds are measured: one per six of value in fase1 and per ten in fase2, rounded up
            // (13 needs 3, 21 needs 3), and one for a multiply goal.
            int antes = Casillas(objetivo).Count;
            objetivo.valorObjetivo = valor;
            objetivo.isMulti = multi;
            objetivo.AwakeObjetivo();
            Assert.Equal(casillas, Casillas(objetivo).Count - antes);
        }
    }

    [Fact]
    public void DadosErroneosEnUnObjetivoDeDosCasillas()
    {
        Carga("fase1", 2);
        Espera(4);
        List<ColocaDados> casillas = Casillas(Objetivos[0]);
        Dado uno = Nuevo(1), dos = Nuevo(2);
        Transform bandejaUno = uno.transform.parent, bandejaDos = dos.transform.parent;
        Suelta(uno, casillas[0].transform.position);
        Assert.True(uno.GetComponent<BoxCollider2D>().enabled);
        Assert.False(casillas[0].disponible);
        Suelta(dos, casillas[1].transform.position);
        // After the second drop, both slots are free again and neither die keeps an enabled
        // collider.
        Assert.True(casillas[0].disponible && casillas[1].disponible);
        Assert.False(uno.GetComponent<BoxCollider2D>().enabled || dos.GetComponent<BoxCollider2D>().enabled);
        Espera(2.6f);
        // The destroyed dice compare equal to null through Object's operator, and new dice of the
        // same values then sit in the tray slots the originals came from.
        Assert.True(uno == null && dos == null);
        Assert.Equal(1, Dados().Single(d => d.transform.parent == bandejaUno).valorDado);
        Assert.Equal(2, Dados().Single(d => d.transform.parent == bandejaDos).valorDado);
    }

    [Theory]
    [InlineData("fase1", 3, 3, new[] { 6 })]
    [InlineData("fase1", 4, 3, new[] { 1, 6 })]
    [InlineData("fase2", 5, 5, new[] { 10 })]
    [InlineData("fase2", 6, 5, new[] { 1, 10 })]
    public void SumaEnElBordeDelReparto(string build, int a, int b, int[] resultado)
    {
        // fase1 plays with six-sided dice and fase2 with tens, so a sum of 7 splits into 1 and 6,
        // and 11 splits into 1 and 10.
        bool d6 = build == "fase1";
        Carga(build, 1);
        Espera(4);
        SumaDados suma = Uno<SumaDados>();
        Dado primero = Nuevo(a, d6), segundo = Nuevo(b, d6);
        List<Dado> antes = Dados();
        Suelta(primero, suma.spot1.transform.position);
        Suelta(segundo, suma.spot2.transform.position);
        Espera(3);
        // The dice made by the sum are taken as those that were not there before the drops.
        List<Dado> nuevos = Dados().Except(antes).ToList();
        Assert.Equal(resultado, Valores(nuevos));
        Assert.All(nuevos, d => Assert.Equal(d6, d.isD6));
    }

    [Fact]
    public void DividirImparUnoYBandejaLlena()
    {
        Carga("fase1", 1);
        Espera(4);
        DivideDados divide = Uno<DivideDados>();
        Vector3 caja = divide.spot.transform.position;

        // Odd: the larger half goes right.
        Dado cinco = Nuevo(5);
        List<Dado> antes = Dados();
        Suelta(cinco, caja);
        Espera(1);
        // Sorted by x, so a 5 gives a 2 on the left and a 3 on the right.
        List<Dado> mitades = Dados().Except(antes).OrderBy(d => d.transform.position.x).ToList();
        Assert.Equal(new[] { 2, 3 }, mitades.Select(d => d.valorDado));
        Espera(1.5f);

        // A 1 is sent back to its tray slot, and so is a die when no tray slot is free.
        void SeDevuelve(Dado dado)
        {
            List<Dado> dados = Dados();
            Suelta(dado, caja);
            Espera(1.5f);
            Assert.True(divide.spot.disponible);
            Assert.Equal(dado.transform.parent.position, dado.transform.position);
            // The list of dice is unchanged, so the drop made no new dice.
            Assert.Equal(dados, Dados());
        }
        SeDevuelve(Nuevo(1));
        // The tray is filled first, so the 6 is refused only because no tray slot is free.
        LlenaBandeja();
        SeDevuelve(EnBandeja(6));
    }

    [Fact]
    public void ObjetivoDeMultiplicar()
    {
        Carga("fase2", 5);
        Espera(3);
        Objetivo objetivo = Objetivos[0];
        Assert.True(objetivo.isMulti);
        ColocaDados casilla = Casillas(objetivo).Single();
        // Integer division: with previous 3 and target 12 the right die is a 4, and the 5 made
        // from factor + 1 is refused.
        int factor = objetivo.valorObjetivo / objetivo.valorPrevio;

        Dado malo = Nuevo(factor + 1, false);
        Suelta(malo, casilla.transform.position);
        Assert.True(casilla.disponible);
        Assert.False(malo.GetComponent<BoxCollider2D>().enabled);

        Dado bueno = Nuevo(factor, false);
        Suelta(bueno, casilla.transform.position);
        Assert.False(casilla.disponible);
        // An accepted die becomes a child of the goal.
        Assert.Same(objetivo.transform, bueno.transform.parent);
        Espera(3);
        Assert.True(Objetivos[1].gameObject.activeInHierarchy);
        Assert.Equal("x", Uno<ControladorObjetivos>().operadores[1].text);
    }

    [Fact]
    public void AtenuarLoHechoYVictoriaEnLaUltimaEscena()
    {
        Carga("fase1", 8);
        ControladorObjetivos controlador = Uno<ControladorObjetivos>();
        // Dimmed text has a face alpha of 145.
        bool Atenuado(TMPro.TextMeshProUGUI t) => t.faceColor.a == 145;
        Assert.False(Atenuado(controlador.valorInicial));
        // After each press, the finished part of the equation is dimmed and the next operator and
        // equals sign are shown.
        Partida.Pulsa("trucos");
        Espera(3);
        Assert.True(Atenuado(controlador.valorInicial) && Atenuado(controlador.operadores[0]) && Atenuado(controlador.igual[0]));
        Assert.False(Atenuado(Objetivos[0].texto) || Atenuado(controlador.operadores[1]));
        Assert.True(controlador.operadores[1].gameObject.activeSelf && controlador.igual[1].gameObject.activeSelf);
        Partida.Pulsa("trucos");
        Espera(3);
        Assert.True(Atenuado(Objetivos[0].texto) && Atenuado(controlador.operadores[1]) && Atenuado(controlador.igual[1]));
        Assert.True(controlador.operadores[2].gameObject.activeSelf && controlador.igual[2].gameObject.activeSelf);

        Partida.Pulsa("trucos");
        Espera(8);
        // The third press finishes scene 8, yet the scene index stays 8, and the penguin must move
        // up and down by more than half a unit over 40 frames.
        Assert.Equal(8, Escena);
        Chara pinguino = Uno<Chara>();
        List<float> alturas = new List<float>();
        for (int i = 0; i < 40; i++)
        {
            Engine.Frame();
            alturas.Add(pinguino.transform.position.y);
        }
        Assert.True(alturas.Max() - alturas.Min() > .5f);
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(2, 9)]
    public void DadosDeDiezAlEmpezar(int escena, int cantidad)
    {
        Carga("fase2", escena);
        Espera(4);
        // fase2 starts scene 0 with five 10s and scene 2 with nine, and none of them are
        // six-sided.
        Assert.Equal(Enumerable.Repeat(10, cantidad), Valores(Dados()));
        Assert.All(Dados(), d => Assert.False(d.isD6));
    }

    [Fact]
    public void ElPinguinoNoEntraEnEscenasMultiplosDeTres()
    {
        Carga("fase2", 3);
        // Right after loading scene 3, the penguin must still be at (-14, 3.5); the Vector3
        // comparison allows a tiny difference.
        Assert.Equal(new Vector3(-14, 3.5f), Uno<Chara>().transform.position);
    }
}
