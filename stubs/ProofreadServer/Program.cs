// Starts the stand-in proofreading and update server: ProofreadServer.exe PORT
using System;
using System.Threading;

namespace ProofreadServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            var server = new Server(int.Parse(args[0]));
            server.Start();
            Console.WriteLine("ProofreadServer listening on " + server.UrlBase);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
