/*
 * Waits for a server answer on a member recharge by polling a stored procedure from a timer while
 * the calling thread blocks. CheckRechargeStatus copies the bill number and IDs from the first
 * row, starts the timer, and sleeps in 100 ms steps until ResultDs is set or about 30 seconds
 * pass. The timer thread either stops once a non-empty result arrives or lengthens its interval
 * and retries.
 */
using System;
using System.Data;
using POS.CardInteface;
using System.Timers;

namespace POS
{
    public class Member
    {
        #region Member

        /// <summary>
        /// 查询充值卡的充值状态
        /// </summary>
        /// <param name="ds"></param>
        public void CheckRechargeStatus(DataSet ds)
        {
            // Throws if the DataSet has no table or the table has no rows.
            DataTable dt = ds.Tables[0];
            FBillNo = CommFunc.ConvertDBNullToString(dt.Rows[0]["FBillNo"]);
            FUserID = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FUserID"]);
            FMemberID = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FMemberID"]);
            FDataType = CommFunc.ConvertDBNullToInt32(dt.Rows[0]["FDataType"]);
            time = new System.Timers.Timer(100.0);
            time.Elapsed += new System.Timers.ElapsedEventHandler(Time_Elapsed);
            time.Start();
            // QueryCount and ResultDs are never reset, so a second call on the same instance
            // starts where the first one left off.
            while (ResultDs == null && QueryCount < 300)
            {
                System.Threading.Thread.Sleep(100);
                QueryCount++;
            }
            System.Timers.Timer t = time;     //计时线程可能同时把 time 置空
            time = null;
            if (t != null)
            {
                t.Stop();
                t.Dispose();
            }
        }
        private void GetMemberDpOrderState()
        {
            try
            {
                string sSql = @"Exec pr_POS_GetMemberDepositState '{0}',{1},{2},{3}";
                // Quotes in the bill number are doubled so it stays inside the SQL string literal.
                sSql = string.Format(sSql, (FBillNo ?? "").Replace("'", "''"), FMemberID, FUserID, FDataType);
                var ds = RmoWebService.GetPosDataSetBySql(sSql);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    ResultDs = ds;
                }
            }
            catch
            { }
        }

        private int QueryCount = 0;
        private void Time_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                time.Enabled = false;
                GetMemberDpOrderState();
                if (ResultDs != null)
                {
                    if (time != null) time.Stop();
                    time = null;
                }

                if (time != null)
                {
                    // Each miss adds 2000 ms, giving waits of 100, 2100, 4100 ms and so on, so
                    // only about five queries fit in the 30-second wait.
                    time.Interval += 2000;
                    time.Enabled = true;
                }
            }
            catch (Exception)
            {
            }
        }
        private System.Timers.Timer time = null;

        private string FBillNo = "";
        private int FMemberID = 0;
        private int FUserID = 0;
        private int FDataType = 0;
        public DataSet ResultDs = null;

        #endregion
    }
}
