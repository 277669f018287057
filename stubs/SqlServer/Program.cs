// 代替 Microsoft SQL Server：在 127.0.0.1 上提供 TDS 服务（`SqlServer <端口> <数据目录>`），或按 T-SQL 脚本新建数据库
// （`SqlServer --load <数据目录> <库名> <脚本.sql>`）；每个数据库是 <数据目录>/<库名>.db。
// 只接受登录 sa/sa（pos.sh 写入 Set.Ini 的登录），别的登录同 SQL Server 一样以 18456 错误拒绝。
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 4 && args[0] == "--load")
                return Load(args[1], args[2], args[3]);
            if (args.Length != 2)
            {
                Console.Error.WriteLine("用法: SqlServer <端口> <数据目录> | SqlServer --load <数据目录> <库名> <脚本.sql>");
                return 2;
            }
            Directory.CreateDirectory(args[1]);
            new TdsServer(new Engine(args[1]), args[1], int.Parse(args[0])).Run();
            return 0;
        }

        static int Load(string dataDir, string database, string script)
        {
            Directory.CreateDirectory(dataDir);
            string file = Path.Combine(dataDir, database + ".db");
            foreach (string f in new[] { file, file + "-journal", file + "-wal", file + "-shm" })
                File.Delete(f);
            using (Session session = new Engine(dataDir).OpenSession(database))
            {
                // Batches are split on lines holding only GO, as in sqlcmd, but a GO with a repeat
                // count such as GO 5 is not matched and stays inside the batch text.
                foreach (string batch in Regex.Split(File.ReadAllText(script), @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim() == "") continue;
                    try
                    {
                        session.Execute(batch);
                    }
                    catch (SqlErrorException e)
                    {
                        Console.Error.WriteLine(batch.Trim());
                        Console.Error.WriteLine("错误 " + e.Number + "，第 " + e.LineNumber + " 行：" + e.Message);
                        return 1;
                    }
                }
            }
            return 0;
        }
    }
}
