/*
 * Collects typed SqlParameter objects one at a time, so a caller can pass them as an array to a
 * query method such as DataHelperLocal.GetDataTable.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace POS
{
    /// <summary>
    /// SQL 参数列表
    /// </summary>
    public class SqlParameterList
    {
        private List<SqlParameter> mList = new List<SqlParameter>();

        public void Add(string name, SqlDbType type, object value)
        {
            SqlParameter parameter = new SqlParameter(name, type);
            parameter.Value = value;
            mList.Add(parameter);
        }

        public void Add(string name, SqlDbType type, int size, object value)
        {
            SqlParameter parameter = new SqlParameter(name, type, size);
            parameter.Value = value;
            mList.Add(parameter);
        }

        /// <summary>
        /// Each call returns a new array, but the parameter objects in it are the same ones held by
        /// the list.
        /// </summary>
        public SqlParameter[] Get_List()
        {
            return mList.ToArray();
        }
    }
}
