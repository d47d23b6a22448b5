// Stand-in for the game's server: the program. dotnet run --project stubs/Server [-- --port N] [--discount FROM,TO] [--bank-bonus FROM,TO], each period in days from now (both -1,3 unless given); prints the UNITY_HOST_MAP to give the game.
using System;
using System.Globalization;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            double[] discount = { -1, 3 }, bankBonus = { -1, 3 };
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--discount") discount = Days(args[i + 1]);
                if (args[i] == "--bank-bonus") bankBonus = Days(args[i + 1]);
            }
            using var server = new GameServer(discount, bankBonus);
            server.Start(port);
            Console.WriteLine("Game server on http://127.0.0.1:" + server.Port + "/ - start the game with");
            Console.WriteLine("UNITY_HOST_MAP=" + server.HostMap);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            return 0;
        }

        static double[] Days(string period) => Array.ConvertAll(period.Split(','), d => double.Parse(d, CultureInfo.InvariantCulture));
    }
}
