// Stand-in for the game's web server: runs Server on a loopback port until standard input closes or Ctrl+C.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 5080;
            if (args.Length > 0 && !int.TryParse(args[0], out port)) { Console.Error.WriteLine("usage: GameServer [port]"); return 2; }
            using var server = new Server(port);
            server.Start();
            Console.WriteLine("GameServer listening on " + server.Address);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
            stop.Wait();
            return 0;
        }
    }
}
