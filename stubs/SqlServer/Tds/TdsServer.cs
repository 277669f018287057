// 代替 Microsoft SQL Server 的网络层：在 127.0.0.1 上监听，每个客户端在它自己的线程上服务。
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        readonly Engine engine;
        readonly string dataDir;
        readonly TcpListener listener;

        public TdsServer(Engine engine, string dataDir, int port)
        {
            this.engine = engine; this.dataDir = dataDir;
            // Binds to loopback only; SQL Server can also listen on other network interfaces.
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Run()
        {
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new TdsConnection(engine, dataDir, client).Serve) { IsBackground = true }.Start();
            }
        }
    }
}
