using System;
using System.Globalization;
using System.Threading;

// Starts a build at a scene and reads commands from standard input until it ends:
//   dotnet run --project example -- fase1|fase2 [BUILD_INDEX] [nofullscreen]
public static class Program
{
    public static int Main(string[] args)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length < 1 || (args[0] != "fase1" && args[0] != "fase2"))
        {
            Console.Error.WriteLine("usage: example fase1|fase2 [BUILD_INDEX 0-8] [nofullscreen]");
            return 2;
        }
        int indice = 0;
        if (args.Length > 1 && (!int.TryParse(args[1], out indice) || indice < 0 || indice >= Escenas.CantidadEscenas))
        {
            Console.Error.WriteLine("the build index goes from 0 to 8");
            return 2;
        }
        Escenas.Carga(args[0], indice, Array.IndexOf(args, "nofullscreen") < 0);
        string linea;
        while ((linea = Console.ReadLine()) != null)
            Partida.Ejecuta(linea, Console.Out);
        return 0;
    }
}
