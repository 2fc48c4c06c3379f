/*
 * Drives the game through xUnit facts, one per game job: starting a level, rolling, dragging,
 * summing, dividing and multiplying dice, filling targets, skipping, the tutorial, clouds,
 * fullscreen buttons and keeping dice on the board. Each fact loads a scene with Carga, passes
 * time with Espera, and acts through Suelta, Partida.Pulsa or Engine mouse calls. It then asserts
 * on components reached through Uno, Dados, Objetivos or Casillas. These helpers come statically
 * from Juego, so the facts keep no state of their own, and the order of Espera calls and
 * assertions decides what state each check sees.
 */
using System.Collections.Generic;
using System.Linq;
using MarksAssets.FullscreenWebGL;
using UnityEngine;
using Xunit;
using static Juego;

/// <summary>
/// One test for each job of the game, played through example/'s scenes.
/// </summary>
public class TrabajosTests
{
    [Fact]
    public void EmpezarUnNivel()
    {
        Carga("fase1", 1);
        // Before any wait the penguin is still left of x = -14; after four seconds it stands at
        // (-14, 3.5).
        Assert.True(Uno<Chara>().transform.position.x < -14);
        Espera(4);
        List<Objetivo> objetivos = Objetivos;
        ControladorObjetivos controlador = Uno<ControladorObjetivos>();
        Assert.Equal(objetivos[0].valorPrevio.ToString(), controlador.valorInicial.text);
        Assert.InRange(objetivos[0].valorPrevio, 3, 10);
        Assert.InRange(objetivos[0].valorObjetivo, 1, 6);
        // Targets chain: each start value is the previous start plus its target, e.g. start 5 with
        // targets 3, 2, 4 gives starts 5, 8, 10 and a final text of "14".
        Assert.Equal(objetivos[0].valorPrevio + objetivos[0].valorObjetivo, objetivos[1].valorPrevio);
        Assert.Equal(objetivos[1].valorPrevio + objetivos[1].valorObjetivo, objetivos[2].valorPrevio);
        Assert.Equal((objetivos[2].valorPrevio + objetivos[2].valorObjetivo).ToString(), objetivos[2].texto.text);
        // Only the first target is shown at start, with one slot; the next two have two slots each
        // and stay hidden, as does the second operator.
        Assert.Equal(new[] { 1, 2, 2 }, objetivos.Select(o => Casillas(o).Count));
        Assert.Equal(new[] { true, false, false }, objetivos.Select(o => o.gameObject.activeInHierarchy && o.texto.gameObject.activeInHierarchy));
        Assert.Equal("+", controlador.operadores[0].text);
        Assert.False(controlador.operadores[1].gameObject.activeSelf);
        int total = objetivos.Sum(o => o.valorObjetivo);
        // The tray starts with as many sixes as the target total divided by six, plus one: targets
        // 3, 2, 4 total 9, so 9 / 6 + 1 = 2 sixes.
        Assert.Equal(Enumerable.Repeat(6, total / 6 + 1), Valores(Dados()));
        Assert.Equal(new Vector3(-14, 3.5f), Uno<Chara>().transform.position);
    }

    [Fact]
    public void SacarUnDadoAlAzar()
    {
        Carga("fase1", 1);
        Espera(4);
        // The free slot is read before the press, so the new die must land in that same transform.
        Transform libre = Uno<SpawnDados>().EncuentraFreePosi();
        Assert.True(Partida.Pulsa("dado"));
        Espera(.6f);
        Dado dado = Dados().Last();
        Assert.InRange(dado.valorDado, 1, 6);
        Assert.Same(libre, dado.transform.parent);
        Assert.Equal(libre.position, dado.transform.position);

        // The die is six-sided: every one the button gives shows 1 to 6.
        LlenaBandeja();
        Assert.All(Dados(), d => Assert.InRange(d.valorDado, 1, 6));
    }

    [Fact]
    public void ArrastrarYSoltarUnDado()
    {
        Carga("fase1", 1);
        Espera(4);
        SumaDados suma = Uno<SumaDados>();
        Dado dado = Nuevo(3);
        // Dropping on spot1 claims it: the spot holds the die and turns unavailable, and the die
        // snaps to the spot.
        Suelta(dado, suma.spot1.transform.position);
        Assert.Same(dado, suma.spot1.dado);
        Assert.False(suma.spot1.disponible);
        Assert.Equal(suma.spot1.transform.position, dado.transform.position);

        // Dropping elsewhere frees the spot and leaves the die where it was released.
        Suelta(dado, new Vector3(0, -2));
        Assert.True(suma.spot1.disponible);
        Assert.Null(suma.spot1.dado);
        Assert.Equal(new Vector3(0, -2), dado.transform.position);

        // The sum of two dice comes back in flight, its collider off: it can't be taken.
        Suelta(dado, suma.spot1.transform.position);
        Suelta(Nuevo(2), suma.spot2.transform.position);
        Espera(1.9f);
        Dado enVuelo = Dados().Last();
        Assert.False(enVuelo.GetComponent<BoxCollider2D>().enabled);
        // A click at the in-flight die must not mark it clicked while its collider is off.
        Engine.PressMouse(enVuelo.transform.position.x, enVuelo.transform.position.y);
        Engine.Frame();
        Assert.False(enVuelo.clicked);
        // Releasing the mouse and running a frame leaves no button held when the fact ends.
        Engine.ReleaseMouse();
        Engine.Frame();
    }

    [Fact]
    public void SumarDosDados()
    {
        Carga("fase1", 1);
        Espera(4);
        SumaDados suma = Uno<SumaDados>();
        Dado tres = Nuevo(3), dos = Nuevo(2);
        List<Dado> antes = Dados();
        Suelta(tres, suma.spot1.transform.position);
        Espera(1);
        // With one spot filled nothing new exists yet; Except against the snapshot shows any new
        // die.
        Assert.Empty(Dados().Except(antes));
        Suelta(dos, suma.spot2.transform.position);
        Espera(3);
        // Unity's overloaded == reports destroyed objects as null, so both input dice are gone
        // after the sum.
        Assert.True(tres == null && dos == null);
        // Assert.Single checks that exactly one die is new and returns it; 3 + 2 gives 5.
        Dado resultado = Assert.Single(Dados().Except(antes));
        Assert.Equal(5, resultado.valorDado);
        Assert.True(resultado.isD6);
        Assert.Equal(resultado.transform.parent.position, resultado.transform.position);
        Assert.True(suma.spot1.disponible && suma.spot2.disponible);
    }

    [Fact]
    public void DividirUnDado()
    {
        Carga("fase1", 1);
        Espera(4);
        List<Dado> antes = Dados();
        Dado seis = antes.First();
        // The first tray die at level start is a six, as the opening fact requires, and splitting
        // it yields two threes.
        Suelta(seis, Uno<DivideDados>().spot.transform.position);
        Espera(2.5f);
        Assert.True(seis == null);
        List<Dado> nuevos = Dados().Except(antes).ToList();
        Assert.Equal(new[] { 3, 3 }, Valores(nuevos));
        Assert.All(nuevos, d => Assert.Equal(d.transform.parent.position, d.transform.position));
        Assert.All(nuevos, d => Assert.True(d.isD6 && d.GetComponent<BoxCollider2D>().enabled));
    }

    [Fact]
    public void MultiplicarDosDados()
    {
        Carga("fase1", 1);
        Espera(4);
        MultiplicaDados multiplica = Uno<MultiplicaDados>();
        Dado cinco = Nuevo(5), cuatro = Nuevo(4);
        Suelta(cinco, multiplica.spot1.transform.position);
        // The snapshot is taken with only spot1 filled, so pressing the button now must change
        // nothing.
        List<Dado> antes = Dados();
        Partida.Pulsa("multiplica");
        Espera(1);
        Assert.Equal(antes, Dados());

        Suelta(cuatro, multiplica.spot2.transform.position);
        Partida.Pulsa("multiplica");
        Espera(1);
        Assert.True(cinco == null && cuatro == null);
        List<Dado> nuevos = Dados().Except(antes).ToList();
        // 5 × 4 = 20 comes back as dice 6, 6, 6 and 2, all six-sided and under slots whose names
        // start with Posicion.
        Assert.Equal(new[] { 2, 6, 6, 6 }, Valores(nuevos));
        Assert.All(nuevos, d => Assert.True(d.isD6 && d.transform.parent.name.StartsWith("Posicion")));
    }

    [Fact]
    public void CompletarUnObjetivo()
    {
        Carga("fase1", 1);
        Espera(4);
        Objetivo objetivo = Objetivos[0];
        ColocaDados casilla = Casillas(objetivo).Single();
        Chara pinguino = Uno<Chara>();

        // A wrong die drops, and the same value comes back to its tray slot two seconds later.
        Dado malo = Nuevo(objetivo.valorObjetivo % 6 + 1);
        Transform bandeja = malo.transform.parent;
        Suelta(malo, casilla.transform.position);
        Espera(.1f);
        // A tenth of a second after the wrong drop the penguin has left (-14, 3.5); it is back
        // there by 2.7 s.
        Assert.NotEqual(new Vector3(-14, 3.5f), pinguino.transform.position);
        Assert.False(malo.GetComponent<BoxCollider2D>().enabled);
        Assert.True(casilla.disponible);
        Assert.Null(casilla.dado);
        Espera(2.6f);
        Assert.True(malo == null);
        // The returned die is found by its parent, the same tray slot the wrong die came from.
        Dado devuelto = Dados().Single(d => d.transform.parent == bandeja);
        Assert.Equal(objetivo.valorObjetivo % 6 + 1, devuelto.valorDado);
        Assert.Equal(new Vector3(-14, 3.5f), pinguino.transform.position);

        Dado bueno = Nuevo(objetivo.valorObjetivo);
        Suelta(bueno, casilla.transform.position);
        // The right die claims the slot at once, loses clicking and is reparented under the target
        // itself.
        Assert.False(casilla.disponible);
        Assert.False(bueno.clickEnabled);
        Assert.Same(objetivo.transform, bueno.transform.parent);
        Espera(1);
        // A second later the target's first ghost die shows the target value at soloPosi.
        Dado fantasma = objetivo.dadosFantasma[0];
        Assert.True(fantasma.gameObject.activeInHierarchy);
        Assert.Equal(objetivo.valorObjetivo, fantasma.valorDado);
        Assert.Equal(objetivo.soloPosi.position, fantasma.transform.position);
        Espera(2);
        Assert.True(pinguino.transform.position.x > -14);
    }

    [Fact]
    public void SiguienteObjetivoYSiguienteEscena()
    {
        Carga("fase1", 1);
        Espera(4);
        Chara pinguino = Uno<Chara>();
        float x = pinguino.transform.position.x;
        // x is read before completing, so the check below proves the penguin moved right.
        Completa(Objetivos[0]);
        Espera(3);
        Assert.True(pinguino.transform.position.x > x);
        Assert.True(Objetivos[1].gameObject.activeInHierarchy);
        Assert.True(Objetivos[1].texto.gameObject.activeInHierarchy);
        Assert.Equal("+", Uno<ControladorObjetivos>().operadores[1].text);
        Completa(Objetivos[1]);
        Espera(4);
        Completa(Objetivos[2]);
        Espera(4);
        // Escena is still 1 four seconds after the last target and 2 after four more, where a
        // fresh first target shows.
        Assert.Equal(1, Escena);
        Espera(4);
        Assert.Equal(2, Escena);
        Assert.True(Objetivos[0].gameObject.activeInHierarchy);
    }

    [Fact]
    public void SaltarUnObjetivo()
    {
        Carga("fase2", 0);
        Espera(3);
        Chara pinguino = Uno<Chara>();
        Assert.True(Partida.Pulsa("trucos"));
        Espera(3);
        // The third argument of Assert.Equal is decimal precision, so x must round to -12.500.
        Assert.Equal(-12.5f, pinguino.transform.position.x, 3);
        Assert.True(Objetivos[1].gameObject.activeInHierarchy);
        Assert.False(Objetivos[2].gameObject.activeInHierarchy);
    }

    [Fact]
    public void Tutorial()
    {
        Carga("fase1", 0);
        Tutorial tuto = Uno<Tutorial>();
        List<Objetivo> objetivos = Objetivos;
        // The tutorial's fixed targets 6, 8 and 16 build on the start value: 6, 6 + 8 = 14, 14 +
        // 16 = 30.
        Assert.Equal(new[] { 6, 8, 16 }, objetivos.Select(o => o.valorObjetivo));
        int inicio = int.Parse(Uno<ControladorObjetivos>().valorInicial.text);
        Assert.Equal(new[] { inicio + 6, inicio + 14, inicio + 30 }.Select(v => v.ToString()), objetivos.Select(o => o.texto.text));
        Espera(1.5f);
        Assert.StartsWith("Ayuda al pinguino", tuto.textoTutorial.text);
        Assert.True(tuto.caja.activeInHierarchy && tuto.dadoFantasma6.gameObject.activeInHierarchy);
        // The tutorial hands out exactly one die, the six that fills the first target's only slot.
        Dado seis = Assert.Single(Dados());
        Suelta(seis, Casillas(objetivos[0])[0].transform.position);
        Espera(6);
        Assert.True(tuto.segundoPaso);
        Assert.StartsWith("Puedes dividir", tuto.textoTutorial.text);

        TutoDivideDados divide = Uno<TutoDivideDados>();
        // Dividing a six and then a three from the tray moves the tutorial through steps three and
        // four.
        Suelta(EnBandeja(6), divide.spot.transform.position);
        Espera(2.5f);
        Assert.True(tuto.tercerPaso);
        Assert.StartsWith("Vuelve a dividir", tuto.textoTutorial.text);
        Suelta(EnBandeja(3), divide.spot.transform.position);
        Espera(2.5f);
        Assert.True(tuto.cuartoPaso);
        Assert.StartsWith("Completa la operacion usando", tuto.textoTutorial.text);

        // A later division doesn't move the tutorial on; a die laid on the box at once, while the
        // first goes, is divided and goes too.
        Dado dos = Nuevo(2), otroDos = Nuevo(2);
        Suelta(dos, divide.spot.transform.position);
        Suelta(otroDos, divide.spot.transform.position);
        Espera(2.5f);
        Assert.True(dos == null && otroDos == null);
        Assert.True(tuto.cuartoPaso);

        List<ColocaDados> casillas = Casillas(objetivos[1]);
        // Target two takes 6 + 2 = 8 over its two slots.
        Suelta(EnBandeja(6), casillas[0].transform.position);
        Suelta(EnBandeja(2), casillas[1].transform.position);
        Espera(4.5f);
        Assert.True(tuto.quintoPaso);
        Assert.StartsWith("Utiliza las casillas de suma", tuto.textoTutorial.text);

        // A sum of 7 or more comes back as 6 and the rest, and doesn't move step five on.
        TutoSumaDados suma = Uno<TutoSumaDados>();
        Suelta(Nuevo(6), suma.spot1.transform.position);
        Suelta(Nuevo(3), suma.spot2.transform.position);
        // The snapshot falls after the drops but before the sum returns, so the new dice are 6 + 3
        // = 9 split as 6 and 3.
        List<Dado> antes = Dados();
        Espera(2);
        Assert.Equal(new[] { 3, 6 }, Valores(Dados().Except(antes)));
        Assert.True(tuto.quintoPaso);
        // 1 + 3 = 4 is below 7, so it comes back as one die and moves step five on.
        Suelta(EnBandeja(1), suma.spot1.transform.position);
        Suelta(EnBandeja(3), suma.spot2.transform.position);
        Espera(3.5f);
        Assert.True(tuto.sextoPaso);
        Assert.StartsWith("Completa la operacion y haz", tuto.textoTutorial.text);

        casillas = Casillas(objetivos[2]);
        // 6 + 6 + 4 = 16 fills target three; the tutorial box hides, then the scene moves to 1.
        Suelta(EnBandeja(6), casillas[0].transform.position);
        Suelta(EnBandeja(6), casillas[1].transform.position);
        Suelta(EnBandeja(4), casillas[2].transform.position);
        Espera(4);
        Assert.False(tuto.caja.activeInHierarchy);
        Espera(5);
        Assert.Equal(1, Escena);
    }

    [Fact]
    public void Nubes()
    {
        Carga("fase1", 2);
        Espera(.1f);
        List<Nube> nubes = Engine.Find<Nube>().ToList();
        Assert.InRange(nubes.Count, 16, 21);
        // Sprite names must be nuvol-1 through nuvol-11; the alternation covers 1 to 9 and 10 to
        // 11.
        Assert.All(nubes, n => Assert.Matches("^nuvol-([1-9]|1[01])$", n.GetComponent<SpriteRenderer>().sprite.name));
        float[] antes = nubes.Select(n => n.transform.position.x).ToArray();
        Espera(10);
        // This overload of Assert.All runs Assert.True on each boolean, so every cloud must have
        // moved right.
        Assert.All(nubes.Select((n, i) => n.transform.position.x > antes[i]), Assert.True);
        // The first cloud crosses in 95 to 144 s, then starts again from the left.
        Espera(80);
        Assert.True(nubes[0].transform.position.x > 25);
        Espera(60);
        // After 60 s more, the first cloud is back on the left, between -25 and 0.
        Assert.InRange(nubes[0].transform.position.x, -25, 0);
    }

    [Fact]
    public void BotonesDePantallaCompleta()
    {
        Carga("fase1", 1);
        FullScreen pantalla = Uno<FullScreen>();
        Assert.True(pantalla.enterFullscreenBtn.activeSelf);
        Assert.False(pantalla.exitFullscreenBtn.activeSelf);
        Partida.Pulsa("pantallaCompleta");
        Assert.True(FullscreenWebGL.isFullscreen());
        Assert.False(pantalla.enterFullscreenBtn.activeSelf);
        Assert.True(pantalla.exitFullscreenBtn.activeSelf);
        Partida.Pulsa("salirPantallaCompleta");
        Assert.True(pantalla.enterFullscreenBtn.activeSelf);
        Assert.False(pantalla.exitFullscreenBtn.activeSelf);

        // Left with the browser's own key after a scene load, the buttons follow, and the next
        // scene starts with the enter button.
        Partida.Pulsa("pantallaCompleta");
        // Fullscreen is still on across this load, so the exit button shows at once.
        Carga("fase1", 2);
        pantalla = Uno<FullScreen>();
        Assert.True(pantalla.exitFullscreenBtn.activeSelf);
        // PulsaEscape leaves fullscreen without the game's button, and the buttons still swap
        // back.
        FullscreenWebGL.PulsaEscape();
        Assert.True(pantalla.enterFullscreenBtn.activeSelf);
        Assert.False(pantalla.exitFullscreenBtn.activeSelf);
        Carga("fase1", 3);
        Assert.True(Uno<FullScreen>().enterFullscreenBtn.activeSelf);

        // With the third argument false, fullscreen is unavailable: the enter button is hidden and
        // the not-supported text shown.
        Carga("fase1", 1, false);
        pantalla = Uno<FullScreen>();
        Assert.False(pantalla.enterFullscreenBtn.activeSelf);
        Assert.True(pantalla.fullscreenNotSupportedText.activeSelf);
    }

    [Fact]
    public void ReiniciarLaPantallaCompletaGuardada()
    {
        // A stored fullscreen flag of 1 reads 0 once the scene has loaded.
        PlayerPrefs.SetInt("fullScreen", 1);
        Carga("fase2", 3);
        Assert.Equal(0, PlayerPrefs.GetInt("fullScreen"));
    }

    [Fact]
    public void MantenerLosDadosEnLaZonaDeJuego()
    {
        Carga("fase1", 1);
        Espera(4);
        // Dragged out within its first second, the die is left there; then it is brought back.
        Dado dado = Nuevo(2);
        Suelta(dado, new Vector3(30, 20));
        Assert.Equal(new Vector3(30, 20), dado.transform.position);
        Espera(.2f);
        // Two tenths of a second later the die is pulled in to (22, 9.5).
        Assert.Equal(new Vector3(22, 9.5f), dado.transform.position);
        Suelta(dado, new Vector3(-20, -20));
        // Dropped past the opposite limits after its first second, it is moved at once to (-15.7,
        // -11.8) with no wait.
        Assert.Equal(new Vector3(-15.7f, -11.8f), dado.transform.position);
    }
}
