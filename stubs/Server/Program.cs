// Stand-in for the game's server: the program. dotnet run --project stubs/Server [-- --port N]; prints the UNITY_HOST_MAP to give the game.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
            using var server = new GameServer();
            server.Start(port);
            Console.WriteLine("Game server on http://127.0.0.1:" + server.Port + "/ - start the game with");
            Console.WriteLine("UNITY_HOST_MAP=" + server.HostMap);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            return 0;
        }
    }
}
