/*
 * Two nested enums: finance interface numbers (only value 1) and running states (only None).
 */
namespace POS
{
    public static class sysEnum
    {
        /// <summary>
        /// 财务接口(参数设置中的财务接口序号)
        /// </summary>
        public enum enumFinance
        {
            NC5 = 1
        }

        /// <summary>
        /// 运行状态
        /// </summary>
        public enum enumRunning
        {
            None
        }
    }
}
