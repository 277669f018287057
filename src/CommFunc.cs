/*
 * Static helpers for a Windows Forms client: input checks for codes, dates, times and numbers;
 * conversions that turn null, DBNull or unparseable values into fixed defaults; text and number
 * formatting (padding, fractions, incrementing codes, rounding); SQL text assembly; KeyPress
 * filters for numeric text boxes and grid cells; DataTable joining and column projection;
 * DataGridView column building; and file and process helpers. The class keeps no state of its own.
 * IsDate leans on ConvertDBNullToInt32 and checkDatePart, Round leans on ConvertDBNullToDecimal,
 * and the three fraction methods share MaxCommonDivisor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web.Services.Protocols;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace POS
{
    public class CommFunc
    {
        /// <summary>
        /// 判断编码是否合法
        /// </summary>
        static public bool IsNo(string str_no)
        {
            // Null or empty input counts as acceptable.
            if (string.IsNullOrEmpty(str_no))
                return true;
            //不可以包含的符号
            string sBadChars = "'\"";
            string str_lin = str_no.Trim();
            char ch;
            for (int i = 0; i < str_lin.Length; i++)
            {
                ch = str_lin[i];
                // A single or double quote anywhere rejects the code; trimming first does not
                // change the outcome, since only these two characters are checked.
                if (sBadChars.Contains(ch))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 指定字符替换字符串中的指定下标字符，并进行判断
        /// </summary>
        /// <param name="c">指定要替换的字符</param>
        /// <param name="text">需要被替换的字符串</param>
        /// <param name="index">index既是设定字符也是被替换字符的下标</param>
        /// <param name="dateString">替换后的字符串</param>
        /// <returns>替换成功返回值为true，不成功返回值为false</returns>
        static public bool GetDateString(char c, string text, int index, out string dateString)
        {
            dateString = String.Empty;
            if (index == 0)
            {
                // For index 0 the prefix is empty, so this gives the same result as the general
                // branch below.
                dateString = c.ToString() + text.Substring(index + 1, text.Length - index - 1);
            }
            else if (index < text.Length)
            {
                // Example: text "2023-05-17", index 3, c '4' gives "2024-05-17", which matches. An
                // index at or past the end returns false with an empty result; a negative index
                // makes Substring throw.
                dateString = text.Substring(0, index) + c.ToString() + text.Substring(index + 1, text.Length - index - 1);
            }
            else
                return false;
            // Checks only the shape yyyy-MM-dd and the leading digit of each part, so "2023-19-39"
            // also matches; full calendar checking is left to IsDate.
            Regex rx = new Regex(@"^[12]\d{3}-[0-1]\d-[0-3]\d$");
            return rx.IsMatch(dateString);
        }

        /// <summary>
        /// 判断是否为日期格式
        /// </summary>
        /// <param name="strInput">日期字符串</param>
        /// <returns>说明是否符合格式</returns>
        static public bool IsDate(string strInput)
        {
            string strDate = strInput;
            string strYear, strMonth, strDay;
            string[] Separators = new string[3] { "/", "-", "." };
            string Separator = "";
            //判段传递的字符串可以用那种分隔符分割
            for (int i = 0; i < Separators.Length; i++)
            {
                // A separator is taken only at a position greater than 0, and the first of "/",
                // "-", "." found wins; null input throws here.
                if (strDate.IndexOf(Separators[i]) > 0)
                {
                    Separator = Separators[i];
                    break;
                }
            }
            //如果可以分隔则分割然后检查否则直接返回false
            if (Separator != "")
            {
                //判断年
                strYear = strDate.Substring(0, strDate.IndexOf(Separator));
                // Splitting on the chosen separator must give exactly three parts, so mixed
                // separators such as "2024-02/30" give two parts and fail.
                if (strYear.Length != 4 || strDate.Split(Separator[0]).Length != 3)
                    return false;//如果长度不是4位或不是年月日三段就返回错误否则进行下面的判断
                else
                {
                    strDate = strDate.Substring(strDate.IndexOf(Separator) + 1);
                    //判断月
                    strMonth = strDate.Substring(0, strDate.IndexOf(Separator));
                    // A non-numeric month becomes 0 through ConvertDBNullToInt32 and passes this
                    // test, but checkDatePart then rejects it because the month is below 1.
                    if (strMonth.Length != 2 || ConvertDBNullToInt32(strMonth) > 12)
                        return false;
                    else
                    {
                        strDate = strDate.Substring(strDate.IndexOf(Separator) + 1);
                        //判断日
                        strDay = strDate;
                        // Example: "2024-02-30" passes this length and ≤31 test, then
                        // checkDatePart rejects it because February 2024 has 29 days.
                        if (strDay.Length != 2 || ConvertDBNullToInt32(strDay) > 31)
                            return false;
                        else
                            return checkDatePart(strYear, strMonth, strDay);
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 进一步判断输入的日期各部分的合法性
        /// </summary>
        /// <param name="year">年份里面的每一项</param>
        /// <param name="month">月份里面的每一项</param>
        /// <param name="day">日份里面的每一项</param>
        /// <returns>是否符合，说明</returns>
        static private bool checkDatePart(string year, string month, string day)
        {
            int y = ConvertDBNullToInt32(year);
            int m = ConvertDBNullToInt32(month);
            int d = ConvertDBNullToInt32(day);
            // Accepted years are 1900 to 2099.
            if (y > 2099 || y < 1900)
            {
                return false;
            }
            else if (m > 12 || m < 1)
            {
                return false;
            }
            else if (d > System.DateTime.DaysInMonth(y, m) || d < 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 指定字符替换字符串中的指定下标字符，并进行判断
        /// </summary>
        /// <param name="c">指定要替换的字符</param>
        /// <param name="text">需要被替换的字符串</param>
        /// <param name="index">index既是设定字符也是被替换字符的下标</param>
        /// <param name="timeString">替换后的字符串</param>
        /// <returns>替换成功返回值为true，不成功返回值为false</returns>
        static private bool GetTimeString(char c, string text, int index, out string timeString)
        {
            timeString = String.Empty;
            if (index == 0)
            {
                timeString = c.ToString() + text.Substring(index + 1, text.Length - index - 1);
            }
            else if (index < text.Length)
            {
                timeString = text.Substring(0, index) + c.ToString() + text.Substring(index + 1, text.Length - index - 1);
            }
            else
                return false;
            // Checks the HH:mm shape with the first hour digit 0–2 and the first minute digit 0–5,
            // so "29:59" matches; hour range is not fully tested here.
            Regex rx = new Regex(@"^[0-2][\d+]:[0-5][\d+]$");
            return rx.IsMatch(timeString); 
        }

        /// <summary>
        /// 判断是否是合法的时间格式
        /// </summary>
        static public bool IsTime(string strInput)
        {
            if (string.IsNullOrEmpty(strInput))
                return false;
            // Exactly one colon is required, so "12:30:00" fails.
            string[] arr = strInput.Split(':');
            if (arr.Length != 2)
                return false;
            int hour = 0;
            int minute = 0;
            // int.TryParse accepts surrounding spaces and a sign, and there is no width rule, so
            // "7:5" is accepted as 07:05 while "24:00" fails the range test below.
            if (!int.TryParse(arr[0], out hour))
                return false;
            if (!int.TryParse(arr[1], out minute))
                return false;
            if (minute >= 0 && minute < 60 && hour >= 0 && hour < 24)
                return true;
            return false;
        }

        /// <summary>
        /// 判断是否是数
        /// </summary>
        static public bool IsNum(string str)
        {
            // Null throws here; whitespace-only input returns false.
            if (str.Trim().Equals(""))
                return false;
            for (int i = 0; i < str.Length; i++)
            {
                // The untrimmed string is scanned, so "12 " fails on its space and "1.5" fails on
                // the point; Char.IsNumber also accepts non-ASCII numeric characters such as other
                // scripts' digits.
                if (!Char.IsNumber(str, i))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 在字符串左侧补齐到指定长度
        /// </summary>
        /// <param name="str">原始字符</param>
        /// <param name="len">补齐后的字符长度</param>
        /// <param name="rpl">补处的字符</param>
        static public string Fill_strL(string str, int len, string rpl)
        {
            String sFill;
            int i = str.Trim().Length;
            sFill = "";
            // The pad string is added once per missing character, so a longer pad overshoots: str
            // "1", len 3, rpl "ab" gives "abab1". Input already at or above len gets no padding.
            for (int j = i + 1; j <= len; j++)
            {
                sFill = sFill.Trim() + rpl.Trim();
            }
            // The result always uses the trimmed str, so " 5" with len 2 and rpl "0" gives "05".
            return sFill.Trim() + str.Trim();
        }

        static public string GetFirstDay()
        {
            String year = DateTime.Now.Year.ToString();
            String month = DateTime.Now.Month.ToString();
            // A one-digit month such as 3 becomes "03", giving the first day of the current month
            // as yyyy-MM-01.
            month = Fill_strL(month, 2, "0");
            return year + "-" + month + "-01";
        }

        /// <summary>
        /// 判断是否是时间格式
        /// </summary>
        /// <param name="str">需要确认的字符串</param>
        /// <returns>是/false</returns>
        static public bool isDateTime(string str)
        {
            try
            {
                // Parsing follows the current culture, so the same text may pass on one machine
                // and fail on another.
                Convert.ToDateTime(str);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 判断是否是数字类型
        /// </summary>
        /// <param name="str">需要确认的字符串</param>
        /// <returns>是/false</returns>
        static public bool isDecimal(string str)
        {
            try
            {
                // Parsing follows the current culture's decimal and group separators.
                Convert.ToDecimal(str);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 把字符串转换为可用字符串
        /// 如果字符串本身为空，或者为null,那么返回""
        /// 否则，
        /// 返回去前后空格后的str
        /// </summary>
        static public string ConvertNullString(string str)
        {
            if (str == null) return "";
            return str.Trim();
        }

        static public string ConvertDBNullToString(object obj)
        {
            // DBNull and null both map to an empty string; any other value is converted with
            // ToString and trimmed.
            if (Convert.IsDBNull(obj) || obj == null)
            {
                return "";
            }
            else
            {
                return obj.ToString().Trim();
            }
        }

        static public int ConvertDBNullToInt32(object obj)
        {
            int result = 0;
            try
            {
                // Null, DBNull and blank text give 0.
                if (Convert.IsDBNull(obj) || obj == null)
                {
                    result = 0;
                }
                else
                {
                    if (obj.ToString().Trim().Length > 0)
                    {
                        // On failure TryParse sets result to 0, so "12.5", "abc" and values beyond
                        // the int range all give 0.
                        int.TryParse(obj.ToString(), out result);
                    }
                }
                return result;
            }
            catch
            {
                return result;
            }
        }

        static public Int64 ConvertDBNullToInt64(object obj)
        {
            Int64 result = 0;
            try
            {
                if (Convert.IsDBNull(obj) || obj == null)
                {
                    result = 0;
                }
                else
                {
                    if (obj.ToString().Trim().Length > 0)
                    {
                        // Same rules as ConvertDBNullToInt32, but values up to the Int64 range
                        // parse, so "9999999999" gives 9999999999 instead of 0.
                        Int64.TryParse(obj.ToString(), out result);
                    }
                }
                return result;
            }
            catch
            {
                return result;
            }
        }

        static public decimal ConvertDBNullToDecimal(object obj)
        {
            decimal result = 0;
            if (Convert.IsDBNull(obj) || obj == null)
            {
                result = 0;
            }
            else
            {
                if (obj.ToString().Trim().Length > 0)
                {
                    // Unparseable text leaves 0, because TryParse writes 0 to result on failure.
                    decimal.TryParse(obj.ToString(),out result);
                }
            }
            return result;
        }

        static public bool ConvertDBNullToBool(object obj)
        {
            bool result = false;

            try
            {
                // Convert.ToBoolean accepts true/false text in any case and treats non-zero
                // numbers as true; text such as "1" or "yes" and DBNull throw and are caught,
                // leaving false.
                result = Convert.ToBoolean(obj);
            }
            catch
            {

            }
            return result;
        }

        static public double ConvertDBNullToDouble(object obj)
        {
            double result = 0.0;
            if (Convert.IsDBNull(obj) || obj == null)
            {
                result = 0.0;
            }
            else
            {
                if (obj.ToString().Trim().Length > 0)
                {
                    // Unparseable text leaves 0.0, because TryParse writes 0 on failure.
                    double.TryParse(obj.ToString(),out result);
                }
            }
            return result;
        }

        static public float ConvertDBNullToFloat(object obj)
        {
            float result = 0;
            if (Convert.IsDBNull(obj) || obj == null)
            {
                result = 0;
            }
            else
            {
                if (obj.ToString().Trim().Length > 0)
                {
                    // Unparseable text leaves 0, because TryParse writes 0 on failure.
                    float.TryParse(obj.ToString(),out result);
                }
            }
            return result;
        }

        static public DateTime ConvertDBNullToDateTime(object obj)
        {
            DateTime result = new DateTime();
            // Missing or blank values map to 1900-01-01.
            if (Convert.IsDBNull(obj) || obj == null || CommFunc.ConvertDBNullToString(obj) == "")
            {
                result = new DateTime(1900, 1, 1);
            }
            else
            {
                if (obj.ToString().Trim().Length > 0)
                {
                    // Non-blank text that does not parse leaves DateTime.MinValue instead, so
                    // callers see two different fallback values.
                    DateTime.TryParse(obj.ToString(),out result);
                }
            }
            return result;
        }

        /// <summary>
        /// 小数转分数的父数
        /// </summary>
        /// <param name="fNum">要转的小数</param>
        /// <returns>分母</returns>
        static public int ConvertToFractionParent(float fNum)
        {
            // 将小数转为整数
            int iIncrease = 1;
            // Multiplies by 10 until the value is whole and counts the factor; 0.75 becomes 7.5
            // then 75, with iIncrease 100.
            while (Convert.ToInt32(fNum) != fNum)
            {
                fNum *= 10;
                iIncrease *= 10;
            }
            int iNumer = Convert.ToInt32(fNum);
            int iGCD;
            iGCD = MaxCommonDivisor(iNumer, iIncrease);
            // Dividing by the GCD reduces the fraction: 75/100 has GCD 25, giving denominator 4.
            int iParent = iIncrease / iGCD;
            return iParent;
        }

        /// <summary>
        /// 小数转分数的子数
        /// </summary>
        /// <param name="fNum">要转的小数</param>
        /// <returns>分子</returns>
        static public int ConvertToFractionSon(float fNum)
        {
            // 将小数转为整数
            int iIncrease = 1;
            while (Convert.ToInt32(fNum) != fNum)
            {
                fNum *= 10;
                iIncrease *= 10;
            }
            int iNumer = Convert.ToInt32(fNum);
            int iGCD;
            iGCD = MaxCommonDivisor(iNumer, iIncrease);
            // For 0.75 this gives 75 / 25 = 3; 0 gives numerator 0 with denominator 1.
            int iSon = iNumer / iGCD;
            return iSon;
        }

        /// <summary>
        /// 将小数转化为分数
        /// </summary>
        /// <param name="fNum">传入的小数</param>
        /// <returns>一个以''/''分割各个部分的字符串</returns>
        static public string ConvertToFraction(float fNum)
        {
            // 将小数转为整数
            int iIncrease = 1;
            // An input that is already whole skips the loop, so 2 becomes "2/1".
            while (Convert.ToInt32(fNum) != fNum)
            {
                fNum *= 10;
                iIncrease *= 10;
            }
            // 求最大公约数
            int iNumer = Convert.ToInt32(fNum);
            int iGCD;
            iGCD = MaxCommonDivisor(iNumer, iIncrease);
            string strFrac = "";
            string sSon = Convert.ToString(iNumer / iGCD);
            string sParent = Convert.ToString(iIncrease / iGCD);
            // For 0.75 the result is "3/4"; for 0.5 it is "1/2".
            strFrac = sSon + "/" + sParent;
            return strFrac;

        }

        /// <summary>
        /// 求两数的最大公约数
        /// </summary>
        /// <param name="iNum1">数字1</param>
        /// <param name="iNum2">数字2</param>
        /// <returns>最大公约数</returns>
        private static int MaxCommonDivisor(int iNum1, int iNum2)
        {
            // 设置临时变量
            int iTemp1 = iNum1;
            int iTemp2 = iNum2;
            int iTemp3;
            // 求余数
            while (iTemp2 != 0)
            {
                iTemp3 = iTemp1 % iTemp2;
                iTemp1 = iTemp2;
                iTemp2 = iTemp3;
            }
            return iTemp1;
        }

        /// <summary>
        /// 根据数字字符串增加一个号码
        /// </summary>
        /// <param name="NumberStr">要增加的数字字符串例如：00001代表下1位数字是1</param>
        /// <returns>增加后的字符串例如：00002</returns>
        static public string IncString(string NumberStr)
        {
            // Null is not caught here and throws when Length is read below.
            if (NumberStr == "")
                return "";
            bool IncAndBack = true;
            int ChPosition;
            string ReturnValue = "";
            // Works from the last character leftward, carrying while a character wraps.
            ChPosition = NumberStr.Length - 1;
            while (ChPosition >= 0)
            {
                if (IncAndBack == true)
                {
                    IncAndBack = false;
                    // '9', 'Z' and 'z' all wrap to '0' and pass a carry left, so "00019" becomes
                    // "00020" and "AZ" becomes "B0".
                    if (NumberStr[ChPosition] == '9' || NumberStr[ChPosition] == 'Z' || NumberStr[ChPosition] == 'z')
                    {
                        ReturnValue = "0" + ReturnValue;
                        IncAndBack = true;
                    }
                    else
                    {
                        // Any other character becomes the next code point, so 'A' becomes 'B' and
                        // '-' becomes '.'.
                        int k = NumberStr[ChPosition] + 1;
                        char c = (char)k;
                        ReturnValue = new string(c, 1) + ReturnValue;
                    }
                }
                else
                {
                    // Once the carry is used up, the remaining characters are copied unchanged.
                    ReturnValue = new string(NumberStr[ChPosition], 1) + ReturnValue;
                }

                ChPosition = ChPosition - 1;
            }
            // A carry past the first character is dropped without adding a digit, so "999" becomes
            // "000".
            return ReturnValue;
        }

        /// <summary>
        /// 拼接sql语句
        /// </summary>
        /// <param name="columns_Dict">被选择的字段Dictionary，key表示别名，value表示表名</param>
        /// <param name="List_Join_Dict">要连接表的Dictionary，key表示别名，value表示表名</param>
        /// <param name="Where_Dict">Where条件,key表示别名，value表示值</param>
        /// <param name="Order_str">Order by语句，不需要order by</param>
        /// <returns>返回sql语句</returns>
        static public string get_DataTable_Join_String(Dictionary<string, string> columns_Dict, List<Dictionary<string, string>> List_Join_Dict, Dictionary<string, string> Where_Dict, string Order_str)
        {
            string Select_str = "";
            string t1 = "";
            string t2 = "";
            string Where_str = "";
            string t2_str = "";
            string join_str = "";
            string str = "";
            string joinType = "";
            int join_count = 0;
            // Within each join dictionary the first entry enumerated names the table and carries
            // the whole join clause as its value; every later entry adds a condition key=value.
            foreach (Dictionary<string, string> dict in List_Join_Dict)
            {
                t2 = "";
                t2_str = "";
                join_str = "";
                join_count = 0;
                foreach (KeyValuePair<string, string> kvp in dict)
                {
                    if (t1 == "")
                    {
                        // Only the very first entry of the first dictionary sets t1, since t1 is
                        // never cleared, so it becomes the FROM table and its value is the first
                        // join clause.
                        t1 = kvp.Key;
                        t2 = kvp.Key;
                        joinType = kvp.Value.Trim();
                        // The last word of the join clause, with its leading space, is used as the
                        // right-hand alias; a clause with no space makes Substring throw.
                        t2_str = joinType.Substring(joinType.LastIndexOf(" "));
                        str = string.Format("\r\nfrom {0}\r\n{1} ", t1, joinType);
                        continue;
                    }
                    if (t2 == "")
                    {
                        t2 = kvp.Key;
                        joinType = kvp.Value.Trim();
                        t2_str = joinType.Substring(joinType.LastIndexOf(" "));
                        str += string.Format("\r\n{0} ", joinType); 
                        continue;
                    }
                    // Every five conditions a line break is added so long ON clauses stay readable
                    // in logged SQL.
                    if (join_count == 5)
                    {
                        join_count = 0;
                        join_str += "\r\n";
                    }
                    // Example: dictionary {"s": "inner join Goods g", "GoodsID": "ID"} first gives
                    // "from s" and "inner join Goods g", then this condition "s.GoodsID= g.ID".
                    join_str += string.Format("{0}{1}.{2}={3}.{4}"
                        , join_str == "" ? "" : " And "
                        , t2
                        , kvp.Key
                        , t2_str
                        , kvp.Value);
                    join_count++;
                }
                // Each dictionary's conditions follow its join clause after "on".
                str = str + "on\r\n" + join_str;
            }
            join_count = 0;
            foreach (KeyValuePair<string, string> kvp in columns_Dict)
            {
                if (join_count == 5)
                {
                    join_count = 0;
                    Select_str += "\r\n";
                }
                // An empty value means the key is emitted as is, otherwise as "value as key"; both
                // text parts are inserted verbatim, so any quoting or aliasing must already be in
                // them.
                if (kvp.Value == "")
                {
                    Select_str += string.Format("{0}{1}"
                        , Select_str == "" ? "" : ", "
                        , kvp.Key);
                }
                else
                {
                    Select_str += string.Format("{0}{1} as {2}"
                        , Select_str == "" ? "" : ", "
                        , kvp.Value
                        , kvp.Key);
                }
                join_count++;
            }
            join_count = 0;
            foreach (KeyValuePair<string, string> kvp in Where_Dict)
            {
                if (join_count == 5)
                {
                    join_count = 0;
                    Select_str += "\r\n";
                }
                // An empty value adds the key as a whole condition; otherwise "key=value" is added
                // with the value inserted verbatim, so string literals must carry their own
                // quotes.
                if (kvp.Value == "")
                {
                    Where_str += string.Format("{0}{1}"
                           , Where_str == "" ? "" : " And "
                           , kvp.Key);
                }
                else
                {
                    Where_str += string.Format("{0}{1}={2}"
                        , Where_str == "" ? "" : " And "
                        , kvp.Key
                        , kvp.Value);
                }
                join_count++;
            }
            // Order_str is appended verbatim after the WHERE conditions.
            str = string.Format("Select {0} {1} \r\nWhere {2} {3}"
                    , Select_str
                    , str
                    , Where_str
                    , Order_str);
            return str;
        }

        #region textbox设置数字和小数

        static public void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key outside '0'–'9' is suppressed first; the next tests then let backspace (8)
            // and the decimal point (46) through.
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                e.Handled = true;
            }
            if (e.KeyChar == 8 || Convert.ToInt32(e.KeyChar) == 46)
            {
                e.Handled = false;
            }
            // A second point is suppressed when the text already holds one; the minus sign is
            // never allowed, so only non-negative values can be typed.
            if (Convert.ToInt32(e.KeyChar) == 46 && ((TextBox)sender).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filtering as textBox_KeyPress: digits, backspace and one decimal point.
        /// </summary>
        static public void decimalBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                e.Handled = true;
            }
            if (e.KeyChar == 8 || Convert.ToInt32(e.KeyChar) == 46)
            {
                e.Handled = false;
            }
            if (Convert.ToInt32(e.KeyChar) == 46 && ((TextBox)sender).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Digits and backspace only, so neither a point nor a sign can be typed.
        /// </summary>
        static public void intBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                e.Handled = true;
            }
            if (e.KeyChar == 8)
            {
                e.Handled = false;
            }
        }


        /// <summary>
        /// The sender must be the grid's text-box editing control, for example when the handler is
        /// attached while a cell is being edited; any other sender type makes the cast throw.
        /// </summary>
        static public void decimalCell_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                e.Handled = true;
            }
            if (e.KeyChar == 8 || Convert.ToInt32(e.KeyChar) == 46)
            {
                e.Handled = false;
            }
            if (Convert.ToInt32(e.KeyChar) == 46 && ((DataGridViewTextBoxEditingControl)sender).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Digits and backspace only, with no cast on the sender, so it can be attached to any
        /// control that raises KeyPress.
        /// </summary>
        static public void intCell_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                e.Handled = true;
            }
            if (e.KeyChar == 8)
            {
                e.Handled = false;
            }
        }
        #endregion

        #region DataTable Join
        /// <summary>
        /// 联接DataTable
        /// </summary>
        /// <param name="First">第一个DataTable</param>
        /// <param name="Second">第二个DataTable</param>
        /// <param name="FJC">第一个用于联接的DataColumn[]</param>
        /// <param name="SJC">第二个用于联接的DataColumn[]</param>
        /// <returns>返回一个联接后的DataTable</returns>
        static public DataTable JoinDataTable(DataTable First, DataTable Second, DataColumn[] FJC, DataColumn[] SJC)
        {
            DataTable table = new DataTable("Join");
            // Use a DataSet to leverage DataRelation
            using (DataSet ds = new DataSet())
            {
                // Copies are added because a DataTable can belong to only one DataSet; the
                // callers' tables stay untouched.
                ds.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });

                //得到联接的表的各自的用于联接的DataColum
                DataColumn[] pColumn = new DataColumn[FJC.Length];
                for (int pCount = 0; pCount < pColumn.Length; pCount++)
                {
                    // The join columns are looked up by name in the copies, since the relation
                    // must use columns of tables inside this DataSet.
                    pColumn[pCount] = ds.Tables[0].Columns[FJC[pCount].ColumnName];
                }
                DataColumn[] cColumn = new DataColumn[SJC.Length];
                for (int cCount = 0; cCount < cColumn.Length; cCount++)
                {
                    cColumn[cCount] = ds.Tables[1].Columns[SJC[cCount].ColumnName];
                }
                // Create DataRelation
                DataRelation r = new DataRelation(string.Empty, pColumn, cColumn, false);
                ds.Relations.Add(r);
                for (int i = 0; i < First.Columns.Count; i++)
                {
                    table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }
                // Second's columns follow First's; a name clash gets "_Second" appended, keeping
                // the column order equal to the concatenated row arrays below.
                for (int i = 0; i < Second.Columns.Count; i++)
                {
                    if (!table.Columns.Contains(Second.Columns[i].ColumnName))
                        table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
                    else
                        table.Columns.Add(Second.Columns[i].ColumnName + "_Second", Second.Columns[i].DataType);
                }
                // BeginLoadData suspends notifications and index upkeep while rows are loaded;
                // EndLoadData restores them.
                table.BeginLoadData();
                foreach (DataRow firstRow in ds.Tables[0].Rows)
                {
                    DataRow[] childRows = firstRow.GetChildRows(r);
                    // Rows of First without a match are skipped, and rows of Second without a
                    // parent never appear, so the result behaves as an inner join with one output
                    // row per matching pair.
                    if (childRows != null && childRows.Length > 0)//如果有联接
                    {
                        object[] parentArray = firstRow.ItemArray;
                        foreach (DataRow childRow in childRows)
                        {
                            object[] childArray = childRow.ItemArray;
                            object[] joinArray = new object[parentArray.Length + childArray.Length];
                            Array.Copy(parentArray, 0, joinArray, 0, parentArray.Length);
                            Array.Copy(childArray, 0, joinArray, parentArray.Length, childArray.Length);
                            // acceptChanges true loads each row as Unchanged.
                            table.LoadDataRow(joinArray, true);
                        }
                    }
                }
                table.EndLoadData();
            }
            return table;
        }

        /// <summary>
        /// 根据f复制s里面的字来进行复制返回一个DataTable
        /// </summary>
        /// <param name="sDataTable">要被复制的DataTable</param>
        /// <param name="fDataTable">要用来对比的DataTable</param>
        static public DataTable CopyColumnsTable(DataTable sDataTable, DataTable fDataTable)
        {
            DataTable dt = sDataTable.Copy();
            //剔除不符合的列
            bool removed = true;
            // The scan restarts after each removal because changing Columns during foreach throws.
            while (removed)
            {
                removed = false;
                foreach (DataColumn dc in dt.Columns)
                    if (!fDataTable.Columns.Contains(dc.ColumnName))
                    { dt.Columns.Remove(dc); removed = true; break; }
            }
            return dt;
        }

        /// <summary>
        /// 根据columns来进行复制返回一个DataTable
        /// </summary>
        /// <param name="sDataTable">要被复制的DataTable</param>
        /// <param name="columns">用逗号隔开的列的字符串,例如："userno,username,age"</param>
        static public DataTable CopyColumnsTable(DataTable sDataTable, string columns)
        {
            DataTable dt = sDataTable.Copy();
            bool removed = true;
            while (removed)
            {
                removed = false;
                foreach (DataColumn dc in dt.Columns)
                    if (Array.IndexOf(columns.Split(','), dc.ColumnName) == -1)
                    { dt.Columns.Remove(dc); removed = true; break; }
            }
            return dt;
        }
        #endregion

        /// <summary>
        /// 按指定格式（保留精度）舍入浮点数。
        /// </summary>
        /// <param name="target">需要处理的数值</param>
        /// <param name="deci_ind">0:取小数点整数部份;1:保留一位小数;2:保留两位小数;3:保留半位整数</param>
        /// <param name="roundUp">上取后的数值</param>
        /// <param name="roundDown">下取后的数值</param>
        static public void Round(decimal target, int deci_ind, out decimal roundUp, out decimal roundDown)
        {
            // Any deci_ind other than 0–3 returns target as both bounds.
            roundUp = target;
            roundDown = target;
            decimal tempDec = 0;
            decimal remainingDec = 0;
            switch (deci_ind)
            {
                case 0://保留整数
                    roundUp = Math.Ceiling(target);
                    roundDown = Math.Floor(target);
                    break;
                case 1://保留1位小数
                    // The fraction is measured from Floor, so it lies between 0 and 1 even for
                    // negatives: -1.25 has floor -2 and fraction 0.75.
                    tempDec = target - Math.Floor(target);
                    // "f8" yields text like "0.34000000"; taking three characters keeps one
                    // decimal, so 12.34 gives 0.3, then roundUp 12.4 and roundDown 12.3. A value
                    // already at one decimal, such as 12.3, keeps both bounds at 12.3.
                    remainingDec = CommFunc.ConvertDBNullToDecimal(tempDec.ToString("f8").Substring(0, 3));
                    if (tempDec != remainingDec)
                    {
                        roundUp = Math.Floor(target) + remainingDec + CommFunc.ConvertDBNullToDecimal("0.1");
                        roundDown = Math.Floor(target) + remainingDec;
                    }
                    break;
                case 2://保留2位小数
                    tempDec = target - Math.Floor(target);
                    // Keeps two decimals the same way: 5.678 gives 0.67, so roundUp 5.68 and
                    // roundDown 5.67.
                    remainingDec = CommFunc.ConvertDBNullToDecimal(tempDec.ToString("f8").Substring(0, 4));
                    if (tempDec != remainingDec)
                    {
                        roundUp = Math.Floor(target) + remainingDec + CommFunc.ConvertDBNullToDecimal("0.01");
                        roundDown = Math.Floor(target) + remainingDec;
                    }
                    break;
                case 3://保留半位
                    tempDec = target - Math.Floor(target);
                    remainingDec = tempDec;
                    // Whole and half values keep both bounds at target; otherwise 7.2 gives
                    // roundUp 7.5 and roundDown 7, while 7.8 gives roundUp 8 and roundDown 7.5.
                    if (tempDec != 0 && tempDec != CommFunc.ConvertDBNullToDecimal("0.5"))
                    {
                        if (remainingDec >= CommFunc.ConvertDBNullToDecimal("0.5"))
                        {
                            roundUp = Math.Floor(target) + 1;
                            roundDown = Math.Floor(target) + CommFunc.ConvertDBNullToDecimal("0.5");
                        }
                        else
                        {
                            roundUp = Math.Floor(target) + CommFunc.ConvertDBNullToDecimal("0.5");
                            roundDown = Math.Floor(target);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 把二进制流保存到磁盘
        /// </summary>
        static public bool SaveExcelFile(string path, byte[] bytes)
        {
            // Any failure, including a null byte array or a locked path, returns false.
            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    // The bytes are written unchanged, so any content type can be saved this way.
                    file.Write(bytes, 0, bytes.Length);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取出指定的DataTable的DataColumn
        /// </summary>
        /// <param name="dt">指定的DataTable</param>
        /// <param name="col_names">以逗号分隔的集合，如：“columnA,columnB</param>
        static public DataColumn[] Get_Columns(DataTable dt, string col_names)
        {
            List<DataColumn> ldc = new List<DataColumn>();
            foreach (string col in col_names.Split(','))
            {
                // The DataColumnCollection indexer returns null for an unknown name, so the array
                // can hold nulls; names are not trimmed.
                ldc.Add(dt.Columns[col]);
            }
            return ldc.ToArray();
        }

        public enum DataGridViewColumnEnum
        {
            DataGridViewTextBoxColumn,
            DataGridViewCheckBoxColumn
        }

        /// <summary>
        /// Every column name must already be a key in all four dictionaries, as filled by
        /// SetDataGridViewColumn, or the lookup throws KeyNotFoundException.
        /// </summary>
        static public DataGridViewColumn DataColumnToGridViewColumn(DataColumn item, Dictionary<string, DataGridViewColumnEnum> ct, Dictionary<string, string> cn, Dictionary<string, int> cw, Dictionary<string, bool> cr)
        {
            DataGridViewColumn dgvColumn;
            switch (ct[item.ColumnName])
            {
                case DataGridViewColumnEnum.DataGridViewTextBoxColumn:
                    dgvColumn = new DataGridViewTextBoxColumn();
                    break;
                case DataGridViewColumnEnum.DataGridViewCheckBoxColumn:
                    dgvColumn = new DataGridViewCheckBoxColumn();
                    break;
                // Reached only for enum values cast from other numbers, which then get a text box
                // column.
                default:
                    dgvColumn = new DataGridViewTextBoxColumn();
                    break;
            }
            dgvColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;//设置列头居中显示
            dgvColumn.HeaderText = cn[item.ColumnName];
            dgvColumn.Name = item.ColumnName;
            dgvColumn.DataPropertyName = item.ColumnName;
            dgvColumn.Width = cw[item.ColumnName];
            dgvColumn.ReadOnly = cr[item.ColumnName];
            return dgvColumn;
        }

        /// <summary>
        /// Registers one column's settings in the four dictionaries that DataColumnToGridViewColumn
        /// reads; registering the same name twice throws. Note that the dictionaries are passed in
        /// a different order here than to DataColumnToGridViewColumn.
        /// </summary>
        static public void SetDataGridViewColumn(string name, int width, DataGridViewColumnEnum dataGridViewColumnEnum, string headerText, bool isReadOnly, Dictionary<string, int> cw, Dictionary<string, DataGridViewColumnEnum> ct, Dictionary<string, string> cn, Dictionary<string, bool> cr)
        {
            cw.Add(name, width);
            ct.Add(name, dataGridViewColumnEnum);
            cn.Add(name, headerText);
            cr.Add(name, isReadOnly);
        }



        static public void write_datetime()
        {
            // Appends to a fixed log file, creating it first if absent; each line holds the
            // current culture's timestamp followed by the milliseconds.
            string path = @"C:\DateTime.txt";
            if (!System.IO.File.Exists(path))
            {
                FileInfo fi = new FileInfo(path);
                FileStream fstream = fi.Create();
                fstream.Close();
            }
            StreamWriter srr = System.IO.File.AppendText(@path);
            srr.WriteLine(DateTime.Now.ToString() + " " + DateTime.Now.Millisecond.ToString());
            //清空缓冲区
            srr.Flush();
            //关闭流

            srr.Close();
        }

        static public void write_datetime(string writeStr)
        {
            string path = @"C:\DateTime.txt";
            if (!System.IO.File.Exists(path))
            {
                FileInfo fi = new FileInfo(path);
                FileStream fstream = fi.Create();
                fstream.Close();
            }
            StreamWriter srr = System.IO.File.AppendText(@path);
            // Same as the parameterless overload, with writeStr added after two spaces.
            srr.WriteLine(DateTime.Now.ToString() + " " + DateTime.Now.Millisecond.ToString() + "  " + writeStr);
            //清空缓冲区
            srr.Flush();
            //关闭流

            srr.Close();
        }

        public static string ConvertDBNullToDateString(DateTime? dateTime, string style)
        {
            // A null value gives an empty string; otherwise style is a DateTime format string such
            // as "yyyy-MM-dd".
            if (dateTime == null)
            {
                return "";
            }
            else
            {
                return dateTime.Value.ToString(style);
            }
        }

        /// <summary>
        /// 启动带参数的应用程序
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="args">参数</param>
        public static bool StartProcess(string filename, string[] args)
        {
            try
            {
                string Arguments = "";
                foreach (string _item in args)
                {
                    // Arguments are joined with single spaces without quoting, so an argument
                    // containing spaces reaches the program as several arguments.
                    Arguments = Arguments + _item + " ";
                }
                Arguments = Arguments.Trim();
                System.Diagnostics.Process Proc = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(filename, Arguments);
                Proc.StartInfo = startInfo;
                // With shell execution off, filename must name an executable, not a document
                // opened by association.
                Proc.StartInfo.UseShellExecute = false;
                Proc.Start();
                return true;
            }
            catch (Exception ex)
            {
                // Failures, including a null args array, are reported to the user in a message box
                // and return false.
                MessageBox.Show("启动应用程序时出错！原因：" + ex.Message);
                return false;
            }
        }
    }
}
