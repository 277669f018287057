using System;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace POS
{
    /// <summary>
    /// 客显（LED 顾客显示屏）上亮的指示灯：单价、总计、收款、找零（值即 ESC s 指令的灯号）
    /// </summary>
    public enum CustomerDispiayType
    {
        Price = 1,
        Total = 2,
        Recive = 3,
        Change = 4,
    }

    /// <summary>
    /// 串口 LED 客显：清屏，ESC Q A 送显示的数字，ESC s 点亮对应的指示灯。
    /// 端口名（COM1…）经 Set.Ini 的 [Port] 指到本机的设备或文件（见 SysPrint.GetPortPath）
    /// </summary>
    public class CustomerDisplay
    {
        private readonly string portName;
        private readonly int baudRate;
        private readonly StopBits stopBits;
        private readonly int dataBits;

        public CustomerDispiayType DispiayType = CustomerDispiayType.Price;

        public CustomerDisplay(string portName, int baudRate, string stopBits, int dataBits)
        {
            this.portName = portName;
            this.baudRate = baudRate;
            this.stopBits = (StopBits)Enum.Parse(typeof(StopBits), stopBits, true);
            this.dataBits = dataBits;
        }

        /// <summary>
        /// 显示金额（数字、小数点、负号）并点亮当前类型的指示灯
        /// </summary>
        public void DisplayData(string sData)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in sData ?? "")
            {
                if (char.IsDigit(c) || c == '.' || c == '-') sb.Append(c);
            }
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0x0C);                                  // CLR 清屏
            ms.Write(new byte[] { 0x1B, 0x51, 0x41 }, 0, 3);     // ESC Q A 送显示数据
            byte[] data = Encoding.ASCII.GetBytes(sb.ToString());
            ms.Write(data, 0, data.Length);
            ms.WriteByte(0x0D);
            ms.Write(new byte[] { 0x1B, 0x73, (byte)('0' + (int)DispiayType) }, 0, 3);   // ESC s n 指示灯
            Send(ms.ToArray());
        }

        private void Send(byte[] bytes)
        {
            string sPath = SysPrint.GetPortPath(portName);
            if (sPath.StartsWith("/dev/tty"))      // 串口设备按波特率等设置打开，其它(文件、伪终端)直接写
            {
                using (SerialPort sp = new SerialPort(sPath, baudRate, Parity.None, dataBits, stopBits))
                {
                    sp.Open();
                    sp.Write(bytes, 0, bytes.Length);
                }
                return;
            }
            SysPrint.WritePort(portName, bytes);
        }
    }
}
