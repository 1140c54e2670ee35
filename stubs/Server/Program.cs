// Console start of the game server stand-in: dotnet run --project stubs/Server [-- PORT]
using System;
using System.Threading;

namespace GameServerStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            using (GameServer server = new GameServer(port))
            {
                Console.WriteLine("Game server stand-in listening on " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
