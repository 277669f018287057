// Stand-in for Microsoft SQL Server: serves TDS on 127.0.0.1 (`SqlServer <port> <dataDir>`), or creates a database
// from a T-SQL script (`SqlServer --load <dataDir> <database> <script.sql>`); each database is <dataDir>/<name>.db.
// It serves the login sa/sa alone (as pos.sh writes to Set.Ini) and refuses any other with error 18456.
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
                Console.Error.WriteLine("usage: SqlServer <port> <dataDir> | SqlServer --load <dataDir> <database> <script.sql>");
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
                        Console.Error.WriteLine("Msg " + e.Number + ", line " + e.LineNumber + ": " + e.Message);
                        return 1;
                    }
                }
            }
            return 0;
        }
    }
}
