// Stand-in for Microsoft SQL Server's query engine: a client connection's session (its SQLite connection,
// transaction, variables and temporary tables).
using System;
using System.Collections.Generic;

namespace SqlServerStandIn
{
    public partial class Session
    {
        readonly Engine engine;
        int TranCount;

        internal Session(Engine engine, string database)
        {
            this.engine = engine;
            Database = database;
        }

        // A SQL batch or sp_executesql body.
        public List<StatementResult> Execute(string batch, IList<SqlParam> parameters = null)
        {
            throw new SqlErrorException("Not implemented.");
        }

        // RPC by name; output parameters get their Value set.
        public List<StatementResult> ExecuteProcedure(string name, IList<SqlParam> parameters, out int returnValue)
        {
            throw new SqlErrorException("Not implemented.");
        }

        public void BeginTransaction() { TranCount++; }
        public void CommitTransaction() { if (TranCount > 0) TranCount--; }
        public void RollbackTransaction() { TranCount = 0; }

        public void Dispose() { }
    }
}
