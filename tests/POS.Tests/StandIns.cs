// 测试辅助：在空闲端口上启动编好的 SQL Server 代替程序（stubs/SqlServer），带一个由 db/POS.sql 新建的 POS 库，
// 把程序的本机连接（SysVar.sLocalCon）指向它，结束时停掉它。
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// 程序的会话状态（SysVar）是全局的：测试逐个运行。
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace POS.Tests
{
    /// <summary>
    /// Created once for the "LocalDb" collection, so every test class in it works on the same
    /// database and server process.
    /// </summary>
    public class LocalDb : IDisposable
    {
        public static readonly string Root = FindRoot();
        /// <summary>
        /// A new temporary folder for each fixture, deleted in Dispose.
        /// </summary>
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "pos-test-" + Guid.NewGuid().ToString("N"));
        readonly Process server;
        public readonly string ConnectionString;

        public LocalDb()
        {
            Directory.CreateDirectory(dataDir);
            // The --load run builds the POS database from db/POS.sql into dataDir and then exits.
            // Its error stream is redirected so a failure can report it.
            Process load = Start("SqlServer", "--load \"" + dataDir + "\" POS \"" + Path.Combine(Root, "db", "POS.sql") + "\"", true);
            string error = load.StandardError.ReadToEnd();
            load.WaitForExit();
            if (load.ExitCode != 0) throw new Exception("db/POS.sql: " + error);

            // The port is only known to be free when checked. The server binds it afterwards.
            int port = FreePort();
            server = Start("SqlServer", port + " \"" + dataDir + "\"", false);
            // Blocks until the server reports that it is listening, so the first connection does
            // not race its startup.
            WaitListening(server);
            ConnectionString = "Data Source=127.0.0.1," + port + ";Initial Catalog=POS;User ID=sa;Password=sa";
            // Also points the program's global connection at this database.
            SysVar.sLocalCon = ConnectionString;
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused port, which is read back and released.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // 以这些参数启动编好的代替程序 stubs/<name>
        public static Process Start(string name, string args, bool errors)
        {
            string dll = Path.Combine(Root, "stubs", name, "bin", "Release", "net10.0", name + ".dll");
            var psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = errors
            };
            return Process.Start(psi);
        }

        // 等代替程序输出 "listening on <地址>" 一行，给出该地址
        public static string WaitListening(Process process)
        {
            string line;
            // Skips earlier output lines. If output ends first, the process stopped before it
            // listened.
            while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on ")) { }
            if (line == null) throw new Exception("the stand-in did not start");
            return line.Substring("listening on ".Length);
        }

        static string FindRoot()
        {
            string dir = Path.GetDirectoryName(typeof(LocalDb).Assembly.Location);
            // Climbs from the test assembly's folder to the first ancestor that has both db and
            // subfolders named stubs. The loop has no other exit.
            while (!(Directory.Exists(Path.Combine(dir, "db")) && Directory.Exists(Path.Combine(dir, "stubs"))))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public void Dispose()
        {
            // Drops pooled connections before the server is killed and its data folder deleted.
            SqlConnection.ClearAllPools();
            if (!server.HasExited) server.Kill();
            server.WaitForExit();
            Directory.Delete(dataDir, true);
        }
    }

    [CollectionDefinition("LocalDb")]
    public class LocalDbCollection : ICollectionFixture<LocalDb> { }
}
