using System.Data.SqlClient;

namespace POS
{
    /// <summary>
    /// 事务中一条命令的执行条件
    /// </summary>
    public enum EffentNextType
    {
        /// <summary>直接执行</summary>
        None,
        /// <summary>执行后影响行数为0时回滚</summary>
        WhenHaveContine,
        /// <summary>count(...)结果为0时回滚</summary>
        ExcuteEffectRows,
        /// <summary>count(...)结果大于0时回滚</summary>
        ExcuteExist
    }

    /// <summary>
    /// 事务中的一条命令
    /// </summary>
    public class CommandInfo
    {
        public string CommandText;
        public SqlParameter[] Parameters;
        public EffentNextType EffentNextType = EffentNextType.None;

        public CommandInfo(string sqlText, SqlParameter[] para)
        {
            CommandText = sqlText;
            Parameters = para;
        }
    }
}
