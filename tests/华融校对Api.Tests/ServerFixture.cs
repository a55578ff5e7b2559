using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 华融校对Api.Tests
{
    /// <summary>
    /// Starts the stand-in server on a free 127.0.0.1 port; each test class of the collection points
    /// the client's service address at it.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public ProofreadServer.Server Server;

        public ServerFixture()
        {
            Server = new ProofreadServer.Server(FreePort());
            Server.Start();
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
