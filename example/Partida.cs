using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MarksAssets.FullscreenWebGL;
using TMPro;
using UnityEngine;

/// <summary>
/// The player's side of the host: commands for frames, the mouse and the scene's buttons, and a
/// listing of what the scene shows.
/// </summary>
public static class Partida
{
    public static void Arrastra(float x1, float y1, float x2, float y2)
    {
        Engine.PressMouse(x1, y1);
        Engine.Frame();
        for (int i = 1; i <= 10; i++)
        {
            Engine.MoveMouse(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
            Engine.Frame();
        }
        Engine.Run(.1f);
        Engine.ReleaseMouse();
        Engine.Frame();
    }

    // Presses a scene button; false when the scene has no such button.
    public static bool Pulsa(string boton)
    {
        switch (boton)
        {
            case "dado":
                return Llama<SpawnDados>(s => s.SpawnRandomDado());
            case "multiplica":
                return Llama<MultiplicaDados>(m => m.multiplicaDados());
            case "trucos":
                return Llama<ControladorObjetivos>(c => c.trucos());
            case "pantallaCompleta":
                return Llama<FullScreen>(f => f.enterfullscreen());
            case "salirPantallaCompleta":
                return Llama<FullScreen>(f => f.exitfullscreen());
        }
        return false;
    }

    static bool Llama<T>(System.Action<T> accion) where T : Component
    {
        T componente = Engine.Find<T>().FirstOrDefault();
        if (componente == null)
            return false;
        // A button's handler that throws is logged and the game goes on, as in Unity.
        try
        {
            accion(componente);
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
        return true;
    }

    public static void Ejecuta(string linea, TextWriter salida)
    {
        string[] partes = linea.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (partes.Length == 0)
            return;
        float[] numeros = partes.Skip(1).Select(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool validos = numeros.All(n => !float.IsNaN(n));
        if (partes[0] == "wait" && numeros.Length == 1 && validos)
            Engine.Run(numeros[0]);
        else if (partes[0] == "drag" && numeros.Length == 4 && validos)
            Arrastra(numeros[0], numeros[1], numeros[2], numeros[3]);
        else if (partes[0] == "click" && partes.Length == 2)
        {
            if (!Pulsa(partes[1]))
                salida.WriteLine($"no button '{partes[1]}' in this scene");
        }
        else if (partes[0] == "esc" && partes.Length == 1)
            FullscreenWebGL.PulsaEscape();
        else if (partes[0] == "show" && partes.Length == 1)
            salida.Write(Muestra());
        else
            salida.WriteLine($"not a command: {linea.Trim()} (wait S, drag X1 Y1 X2 Y2, click NAME, esc, show)");
    }

    public static string Muestra()
    {
        StringBuilder texto = new StringBuilder();
        texto.AppendLine($"{Escenas.Build} scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex} time {Engine.time.ToString("0.00", CultureInfo.InvariantCulture)}");
        // Position markers are left out; the fullscreen buttons are plain objects too, and shown.
        foreach (GameObject objeto in Engine.ActiveObjects.Where(o => o.GetComponents<Component>().Length > 1 || o.GetComponentInParent<FullScreen>() != null))
        {
            texto.Append($"  {objeto.name} {objeto.transform.position}");
            foreach (Component c in objeto.GetComponents<Component>())
                texto.Append(Describe(c));
            texto.AppendLine();
        }
        return texto.ToString();
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case Dado d:
                return $" die {d.valorDado} {(d.isD6 ? "d6" : "d10")}" + (d.GetComponent<BoxCollider2D>() is BoxCollider2D caja ? (caja.enabled ? " collider on" : " collider off") : "");
            case ColocaDados s:
                return $" slot {(s.disponible ? "free" : "taken")}" + (s.dado != null ? " holds " + s.dado.name : "");
            case Objetivo o:
                return $" goal {(o.isMulti ? "x" : o.isResta ? "-" : "+")}{o.valorObjetivo} from {o.valorPrevio}";
            case TextMeshProUGUI t:
                return $" text \"{t.text.Replace("\n", "\\n")}\"" + (t.faceColor.a < 255 ? " dimmed" : "");
            case ParticleSystem p:
                return p.isPlaying ? " particles playing" : "";
            case FullScreen _:
                return $" fullscreen {FullscreenWebGL.isFullscreen()}";
        }
        return "";
    }
}
