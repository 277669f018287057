/*
 * Wraps the reader library mwrf32.dll through P/Invoke and uses it to keep a member's card number,
 * discount, points and balance as text on a card. LoadReadCarder opens the reader once, stores the
 * handle in the static icdev, and loads a six-byte key from the INI file for sectors 0 to 15.
 * Every other method relies on that handle and that key. Each card operation detects the card with
 * rf_card, authenticates a sector with key mode 0, and reads or writes 16-byte blocks. It then
 * halts the card and beeps: long on error, short on success. Values are null-padded text in the
 * default encoding: number, discount and points go in blocks 8 to 10 of sector 2, and the balance
 * in block 12 of sector 3.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace POS.CardInteface
{
    /// <summary>
    /// All members are static, so there is one reader handle, one status and one serial buffer per
    /// process, shared by every caller and thread.
    /// </summary>
    class mwrf32
    {
        /// <summary>
        /// Returns the device handle that later calls take as icdev; LoadReadCarder treats a value
        /// above zero as success and opens port 0 at 9600 baud.
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_init", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int rf_init(short port, Int32 baud);
        [DllImport("mwrf32.dll", EntryPoint = "rf_exit", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_exit(Int32 icdev);
        [DllImport("mwrf32.dll", EntryPoint = "rf_beep", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_beep(Int32 icdev, Int32 msec);
        [DllImport("mwrf32.dll", EntryPoint = "rf_get_status", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_get_status(Int32 icdev, [MarshalAs(UnmanagedType.LPArray)]byte[] state);

        /// <summary>
        /// Stores a six-byte key in the reader for one sector under a key mode; rf_authentication
        /// takes no key bytes, so the card methods depend on keys loaded here under mode 0.
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_load_key", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern short rf_load_key(Int32 icdev, Int32 mode, Int32 secnr, [MarshalAs(UnmanagedType.LPArray)]byte[] keybuff);
        [DllImport("mwrf32.dll", EntryPoint = "rf_load_key_hex", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_load_key_hex(Int32 icdev, Int32 mode, Int32 secnr, [MarshalAs(UnmanagedType.LPArray)]byte[] keybuff);
        [DllImport("mwrf32.dll", EntryPoint = "a_hex", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short a_hex([MarshalAs(UnmanagedType.LPArray)]byte[] asc, [MarshalAs(UnmanagedType.LPArray)]byte[] hex, Int32 len);
        [DllImport("mwrf32.dll", EntryPoint = "hex_a", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short hex_a([MarshalAs(UnmanagedType.LPArray)]byte[] hex, [MarshalAs(UnmanagedType.LPArray)]byte[] asc, Int32 len);
        [DllImport("mwrf32.dll", EntryPoint = "rf_reset", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_reset(Int32 icdev, Int32 msec);
        [DllImport("mwrf32.dll", EntryPoint = "rf_request", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_request(Int32 icdev, Int32 mode, out UInt16 tagtype);
        [DllImport("mwrf32.dll", EntryPoint = "rf_anticoll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_anticoll(Int32 icdev, Int32 bcnt, out UInt32 snr);
        [DllImport("mwrf32.dll", EntryPoint = "rf_select", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_select(Int32 icdev, UInt32 snr, out byte size);
        /// <summary>
        /// Detects a card and fills the snr buffer; every card method calls it first with mode 1
        /// before authenticating.
        /// </summary>
        [DllImport("mwrf32.dll", EntryPoint = "rf_card", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_card(Int32 icdev, Int32 mode, [MarshalAs(UnmanagedType.LPArray)]byte[] snr);
        //密钥校验
        [DllImport("mwrf32.dll", EntryPoint = "rf_authentication", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_authentication(Int32 icdev, Int32 mode, Int32 secnr);
        //密钥校验2
        [DllImport("mwrf32.dll", EntryPoint = "rf_authentication_2", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_authentication_2(Int32 icdev, Int32 mode, Int32 keynr, Int32 blocknr);
        //读数据
        [DllImport("mwrf32.dll", EntryPoint = "rf_read", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_read(Int32 icdev, Int32 blocknr, [MarshalAs(UnmanagedType.LPArray)]byte[] databuff);
        [DllImport("mwrf32.dll", EntryPoint = "rf_read_hex", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_read_hex(Int32 icdev, Int32 blocknr, [MarshalAs(UnmanagedType.LPArray)]byte[] databuff);
        //写数据
        [DllImport("mwrf32.dll", EntryPoint = "rf_write_hex", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_write_hex(Int32 icdev, Int32 blocknr, [MarshalAs(UnmanagedType.LPArray)]byte[] databuff);
        [DllImport("mwrf32.dll", EntryPoint = "rf_write", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_write(Int32 icdev, Int32 blocknr, [MarshalAs(UnmanagedType.LPArray)]byte[] databuff);
        [DllImport("mwrf32.dll", EntryPoint = "rf_halt", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_halt(Int32 icdev);
        [DllImport("mwrf32.dll", EntryPoint = "rf_changeb3", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]

        public static extern short rf_changeb3(Int32 icdev, Int32 sector, [MarshalAs(UnmanagedType.LPArray)]byte[] keya, Int32 B0,
   Int32 B1, Int32 B2, Int32 B3, Int32 Bk, [MarshalAs(UnmanagedType.LPArray)]byte[] keyb);//修改密钥

        /// <summary>
        /// Reader handle from rf_init; LoadReadCarder only initializes while it is zero or below,
        /// so once it is positive the reader is not opened again.
        /// </summary>
        public static Int32 icdev;
        /// <summary>
        /// Status of the most recent library call; each method overwrites it and treats zero as
        /// success.
        /// </summary>
        public static Int32 st;
        /// <summary>
        /// Five-byte serial buffer that rf_card fills on each card detection, shared by all card
        /// methods.
        /// </summary>
        public static byte[] snr = new byte[5];


        /// <summary>
        /// 初始化IC卡读写器
        /// </summary>
        /// <returns></returns>
        public static string LoadReadCarder()
        {
            // Stays empty when the reader is disabled (SysVar.iCardReaderID not above zero) or
            // already open, so callers see no error in those cases.
            string strRet = "";
            if (SysVar.iCardReaderID > 0 && icdev <= 0)
            {
                // A zero or negative result is stored as is, so the condition above lets the next
                // call try to initialize again.
                icdev = rf_init(0, 9600);
                if (icdev > 0)
                {
                    byte[] state = new byte[30];
                    st = rf_get_status(icdev, state);

                    //扇区密码：Set.Ini [CardReader] Key（12 位十六进制），没有设置时是 000000000000
                    string sKey = API.IniReadValue("CardReader", "Key", API.sIniFile).Trim().PadLeft(12, '0');
                    // Parses the padded text two hex digits at a time, e.g. "A1B2C3" becomes
                    // "000000A1B2C3" and gives bytes 00 00 00 A1 B2 C3. Only the first 12
                    // characters are used when the value is longer, and a non-hex character makes
                    // Convert.ToByte throw a FormatException.
                    byte[] key = new byte[6];
                    for (int k = 0; k < 6; k++)
                        key[k] = Convert.ToByte(sKey.Substring(k * 2, 2), 16);

                    Int32 mode = 0;
                    Int32 sector = 0;
                    // Loads the same key under mode 0 into sectors 0 through 15, which covers
                    // sectors 2 and 3 used by the card methods.
                    for (Int32 i = 0; i < 16; i++)
                    {
                        st = rf_load_key(icdev, mode, sector, key);
                        if (st != 0)
                        {
                            // The message is assigned rather than appended, so any number of
                            // failing sectors yields one message, and the loop still tries the
                            // remaining sectors.
                            strRet = "错误：IC卡读写器初始化密码失败！";
                        }
                        sector++;
                    }
                }
                else
                {
                    strRet = "错误：IC卡读写器初始化失败！";
                }
            }
            return strRet;
        }
        /// <summary>
        /// 发送会员卡信息，发卡器端初始化，卡号，折扣，积分，余额
        /// </summary>
        /// <param name="sCardNo">会员卡卡号</param>
        /// <param name="dDiscount">会员卡折扣率</param>
        /// <param name="dIntegral">会员卡积分</param>
        /// <param name="dAmount">会员卡余额</param>
        /// <returns>返回错误信息</returns>
        public static string SendMemberCard(string sCardNo, decimal dDiscount, decimal dIntegral, decimal dAmount)
        {
            // Collects one message per failed step instead of stopping, so later steps still run
            // after an earlier failure; an empty result means every write was read back and
            // matched.
            string strRet = "";
            string strTemp = "";
            //写卡号
            Int32 blocknr = 2;
            st = rf_card(icdev, 1, snr);
            if (st != 0)
                strRet += "IC卡读写器加载失败;";
            // Authenticates sector 2 with the mode-0 key from LoadReadCarder; block numbers below
            // are sector*4 plus an offset, here blocks 8, 9 and 10.
            st = rf_authentication(icdev, 0, blocknr);
            if (st != 0)
                strRet += "IC卡读写器验证密码失败;";
            byte[] cardno = new byte[16];
            // Pads with nulls to 16 characters before encoding with the platform default encoding;
            // a longer card number is not cut, and multibyte characters can make the array longer
            // than 16 bytes.
            cardno = System.Text.Encoding.Default.GetBytes(sCardNo.PadRight(16, '\0'));
            st = rf_write(icdev, blocknr * 4, cardno);
            if (st != 0)
                strRet += "IC卡读写器写卡失败;";
            byte[] cardnop = new byte[32];
            // Reads the block back into a 32-byte buffer so the written text can be checked.
            st = rf_read(icdev, blocknr * 4, cardnop);
            if (st != 0)
                strRet += "IC卡读写器读卡失败;";
            // Trim removes whitespace but not nulls, so TrimEnd strips the padding next; e.g.
            // "12345" written with 11 nulls reads back as "12345" and matches.
            strTemp = System.Text.Encoding.Default.GetString(cardnop).Trim();
            strTemp = CommFunc.ConvertDBNullToString(strTemp.TrimEnd(new Char[] { '\0' }));
            if (sCardNo != strTemp)
                strRet += "IC卡读写器读卡错误;";
            //写折扣
            byte[] discount = new byte[16];
            // ToString uses the current culture and keeps the decimal's scale, so 0.90m is written
            // as "0.90"; the check below compares strings, so the read text must match exactly.
            string sdiscount = dDiscount.ToString();
            discount = System.Text.Encoding.Default.GetBytes(sdiscount.PadRight(16, '\0'));
            // Offset 1 in sector 2 is block 9; points use offset 2, block 10.
            st = rf_write(icdev, blocknr * 4 + 1, discount);
            if (st != 0)
                strRet += "IC卡读写器写折扣失败;";
            byte[] discountp = new byte[32];
            st = rf_read(icdev, blocknr * 4 + 1, discountp);
            if (st != 0)
                strRet += "IC卡读写器读折扣失败;";
            strTemp = System.Text.Encoding.Default.GetString(discountp).Trim();
            strTemp = CommFunc.ConvertDBNullToString(strTemp.TrimEnd(new Char[] { '\0' }));
            if (sdiscount != strTemp)
                strRet += "IC卡读写器读折扣错误;";
            //写积分
            byte[] integral = new byte[16];
            string sintegral = dIntegral.ToString();
            integral = System.Text.Encoding.Default.GetBytes(sintegral.PadRight(16, '\0'));
            st = rf_write(icdev, blocknr * 4 + 2, integral);
            if (st != 0)
                strRet += "写会员卡积分失败;";
            byte[] integralp = new byte[32];
            st = rf_read(icdev, blocknr * 4 + 2, integralp);
            if (st != 0)
                strRet += "读会员卡积分失败;";
            strTemp = System.Text.Encoding.Default.GetString(integralp).Trim();
            strTemp = CommFunc.ConvertDBNullToString(strTemp.TrimEnd(new Char[] { '\0' }));
            if (sintegral != strTemp)
                strRet += "IC卡读写器读积分错误;";
            //写余额
            blocknr = 3;
            //密钥校验
            st = rf_authentication(icdev, 0, blocknr);
            if (st != 0)
                strRet += "验证会员卡密码1失败;";
            // The balance is in sector 3, so the authentication just above is needed before block
            // 12 (3*4) can be written.
            byte[] amount = new byte[16];
            string samount = dAmount.ToString();
            amount = System.Text.Encoding.Default.GetBytes(samount.PadRight(16, '\0'));
            st = rf_write(icdev, blocknr * 4, amount);
            if (st != 0)
                strRet += "验证会员卡写余额失败;";
            byte[] amountp = new byte[32];
            st = rf_read(icdev, blocknr * 4, amountp);
            if (st != 0)
                strRet += "验证会员卡读余额失败;";
            strTemp = System.Text.Encoding.Default.GetString(amountp).Trim();
            strTemp = CommFunc.ConvertDBNullToString(strTemp.TrimEnd(new Char[] { '\0' }));
            // Unlike the other fields, the balance is compared as decimals, so "100.00" written
            // and "100" read still match.
            if (CommFunc.ConvertDBNullToDecimal(samount) != CommFunc.ConvertDBNullToDecimal(strTemp))
                strRet += "IC卡读写器读余额错误;";

            // Halts the card before the beep; a 50 ms beep signals that at least one step failed,
            // and a 5 ms beep that all passed.
            rf_halt(icdev);
            if (strRet != "")
                rf_beep(icdev, 50);
            else
                rf_beep(icdev, 5);
            return strRet;
        }
        /// <summary>
        /// 读取会员卡信息
        /// </summary>
        /// <param name="sCardNo">返回的会员卡卡号</param>
        /// <param name="dDiscount">返回的会员卡折扣</param>
        /// <param name="dIntegral">返回的会员卡积分</param>
        /// <param name="dAmount">返回的会员卡余额</param>
        /// <param name="sRet">返回的错误信息</param>
        /// <returns>如果有错误返回假，否则返回真</returns>
        public static bool ReadMemberCard(ref string sCardNo, ref decimal dDiscount, ref decimal dIntegral, ref decimal dAmount, ref string sRet)
        {
            //读卡号
            Int32 blocknr = 2;
            // Errors are appended to the caller's sRet, so a non-empty sRet passed in makes the
            // method return false even when every read succeeds.
            st = rf_card(icdev, 1, snr);
            if (st != 0)
                sRet += "IC卡读写器加载失败;";
            st = rf_authentication(icdev, 0, blocknr);
            if (st != 0)
                sRet += "IC卡读写器验证密码失败;";

            byte[] cardnop = new byte[32];
            st = rf_read(icdev, blocknr * 4, cardnop);
            if (st != 0)
                sRet += "IC卡读写器读卡失败;";
            // Outputs are assigned even after a failed read, from whatever the buffer holds; only
            // the return value tells whether they came from good reads.
            sCardNo = CommFunc.ConvertDBNullToString(System.Text.Encoding.Default.GetString(cardnop).Trim().TrimEnd(new Char[] { '\0' }));
            //读折扣
            byte[] discountp = new byte[32];
            st = rf_read(icdev, blocknr * 4 + 1, discountp);
            if (st != 0)
                sRet += "IC卡读写器读折扣失败;";
            // Parses the null-trimmed text in the same form that SendMemberCard and
            // WriteMemberCard store.
            dDiscount = CommFunc.ConvertDBNullToDecimal(System.Text.Encoding.Default.GetString(discountp).Trim().TrimEnd(new Char[] { '\0' }));
            //读积分
            byte[] integralp = new byte[32];
            st = rf_read(icdev, blocknr * 4 + 2, integralp);
            if (st != 0)
                sRet += "读会员卡积分失败;";
            dIntegral = CommFunc.ConvertDBNullToDecimal(System.Text.Encoding.Default.GetString(integralp).Trim().TrimEnd(new Char[] { '\0' }));
            //读余额
            blocknr = 3;
            //密钥校验
            st = rf_authentication(icdev, 0, blocknr);
            if (st != 0)
                sRet += "验证会员卡密码1失败;";

            byte[] amountp = new byte[32];
            st = rf_read(icdev, blocknr * 4, amountp);
            if (st != 0)
                sRet += "验证会员卡读余额失败;";
            dAmount = CommFunc.ConvertDBNullToDecimal(System.Text.Encoding.Default.GetString(amountp).Trim().TrimEnd(new Char[] { '\0' }));
            rf_halt(icdev);

            // Uses the same beep convention as SendMemberCard and reports the result as a boolean.
            if (sRet != "")
            {
                rf_beep(icdev, 50);
                return false;
            }
            rf_beep(icdev, 5);
            return true;
        }
        /// <summary>
        /// 写会员卡信息
        /// </summary>
        /// <param name="sCardNo">会员卡卡号</param>
        /// <param name="dIntegral">会员积分，加上该积分后写入会员卡中</param>
        /// <param name="dAmount">写入会员卡中的会员余额</param>
        /// <param name="sRet">返回的错误散列</param>
        /// <param name="iWriteType">0 积分和余额都写入；1 只写积分；2 只写余额</param>
        /// <returns></returns>
        public static bool WriteMemberCard(string sCardNo, ref decimal dIntegral, ref decimal dAmount, ref string sRet, int iWriteType)
        {
            // Stops at the first failure and returns false without a beep; the finally block halts
            // the card on every path, including exceptions from parsing or the library.
            try
            {
                decimal dIntegral1 = 0;
                decimal dAmount1 = 0;
                string strTemp = "";
                //读卡号
                Int32 blocknr = 2;
                //密钥校验
                st = rf_card(icdev, 1, snr);
                if (st != 0)
                {
                    sRet = sRet + "IC卡读写器加载失败;";
                    return false;
                }

                st = rf_authentication(icdev, 0, blocknr);
                if (st != 0)
                {
                    sRet = sRet + "IC卡读写器验证密码失败;";
                    return false;
                }

                byte[] cardnop = new byte[32];
                st = rf_read(icdev, blocknr * 4, cardnop);
                if (st != 0)
                {
                    sRet = sRet + "IC卡读写器读卡失败;";
                    return false;
                }
                strTemp = CommFunc.ConvertDBNullToString(System.Text.Encoding.Default.GetString(cardnop).Trim().TrimEnd(new Char[] { '\0' }));
                // The card must already hold the given card number before anything is written, so
                // a different card on the reader is rejected.
                if (sCardNo != strTemp)
                {
                    sRet = sRet + "IC卡读写器读卡错误;";
                    return false;
                }
                // Types 0 or 1 update the points and types 0 or 2 update the balance; any other
                // value writes nothing, but the card number is still checked and the method
                // returns true.
                if (iWriteType == 0 || iWriteType == 1)
                {
                    //积分
                    byte[] integralp = new byte[32];
                    st = rf_read(icdev, blocknr * 4 + 2, integralp);
                    if (st != 0)
                    {
                        sRet = sRet + "读会员卡积分失败;";
                        return false;
                    }
                    dIntegral1 = CommFunc.ConvertDBNullToDecimal(System.Text.Encoding.Default.GetString(integralp).Trim().TrimEnd(new Char[] { '\0' }));
                    byte[] integral = new byte[16];
                    // Adds the given points to the stored points, e.g. 120 stored plus 30 writes
                    // 150; dIntegral itself is left unchanged even though it is passed by ref.
                    string sintegral = (dIntegral1 + dIntegral).ToString();
                    integral = System.Text.Encoding.Default.GetBytes(sintegral.PadRight(16, '\0'));
                    st = rf_write(icdev, blocknr * 4 + 2, integral);
                    if (st != 0)
                    {
                        sRet = sRet + "写会员卡积分失败;";
                        return false;
                    }
                }
                // When both fields are written, the points are stored before the balance step
                // starts, so a later balance failure leaves the new points on the card.
                if (iWriteType == 0 || iWriteType == 2)
                {
                    //写余额
                    blocknr = 3;

                    //密钥校验
                    st = rf_authentication(icdev, 0, blocknr);
                    if (st != 0)
                    {
                        sRet = sRet + "验证会员卡密码1失败;";
                        return false;
                    }
                    byte[] amountp = new byte[32];
                    st = rf_read(icdev, blocknr * 4, amountp);
                    if (st != 0)
                    {
                        sRet = sRet + "验证会员卡读余额失败;";
                        return false;
                    }
                    dAmount1 = CommFunc.ConvertDBNullToDecimal(System.Text.Encoding.Default.GetString(amountp).Trim().TrimEnd(new Char[] { '\0' }));
                    // A negative dAmount is a deduction: 100 stored with -30 writes 70, while -120
                    // gives -20 and is rejected before writing.
                    if (dAmount1 + dAmount < 0)
                    {
                        sRet = sRet + "余额不能为负数;";
                        return false;
                    }
                    byte[] amount = new byte[16];
                    string samount = (dAmount1 + dAmount).ToString();
                    amount = System.Text.Encoding.Default.GetBytes(samount.PadRight(16, '\0'));
                    st = rf_write(icdev, blocknr * 4, amount);
                    if (st != 0)
                    {
                        sRet = sRet + "验证会员卡写余额失败;";
                        return false;
                    }
                }
                // sRet may carry text from the caller, which then gives the long beep even though
                // this method succeeded and returns true.
                if (sRet != "")
                    rf_beep(icdev, 50);
                if (sRet == "")
                    rf_beep(icdev, 5);
                return true;
            }
            finally
            {
                // Runs after every return above, so the card is halted whether the write
                // succeeded, failed or threw.
                rf_halt(icdev);
            }
        }
    }
}
