// Stand-in game server's command line: Server [port] starts it on 127.0.0.1 (port 0 or none = a free port) and waits.
using System;
using System.Threading;

namespace Server
{
    public class Program
    {
        public static void Main(string[] args)
        {
            GameServer server = new GameServer();
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine("game server at " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
