/*
 * Sends one line of text to a printer port by opening the port name as a file through kernel32
 * CreateFile, applying serial settings with GetCommState and SetCommState on a DCB, then writing
 * through a FileStream wrapped around the raw handle. The port defaults to LPT1 and can be set per
 * instance. PrintLine returns an empty string on success, or a message naming the port when the
 * handle cannot be opened.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace POS.Class
{
    public class Print
    {

        /// <summary>
        /// Mirrors the Win32 DCB layout so it can be passed by ref to GetCommState and
        /// SetCommState; field order and sizes must stay as they are.
        /// </summary>
        private struct DCB
        {
            //taken from c struct in platform sdk
            public int DCBlength;
            public int BaudRate;
            //fBinary、fParity、fOutxCtsFlow、fOutxDsrFlow、fDtrControl、fDsrSensitivity、fTXContinueOnXoff、
            //fOutX、fInX、fErrorChar、fNull、fRtsControl、fAbortOnError、fDummy2 是同一个 DWORD 中的位域
            public uint fFlags;
            public ushort wReserved;
            public ushort XonLim;
            public ushort XoffLim;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
            public char XonChar;
            public char XoffChar;
            public char ErrorChar;
            public char EofChar;
            public char EvtChar;
            public ushort wReserved1;
        }


        private const int OPEN_EXISTING = 3;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr CreateFile(string lpFileName, int dwDesiredAccess, int dwShareMode, int lpSecurityAttributes, int dwCreationDisposition
            , int dwFlagsAndAttributes, int hTemplateFile);

        [DllImport("kernel32.dll")]
        private static extern bool GetCommState(int hFile, ref DCB lpDCB);

        [DllImport("kernel32.dll")]
        private static extern bool SetCommState(int hFile, ref DCB lpDCB);

        private string prnPort = "LPT1";

        public Print()
        {
        }
        public Print(string prnPort)
        {
            this.prnPort = prnPort;
        }
        public string PrintLine(string str)
        {
            // 0x40000000 requests write access (GENERIC_WRITE) with no sharing, and OPEN_EXISTING
            // makes the call fail instead of creating a file when the port is absent.
            IntPtr h = CreateFile(prnPort, unchecked((int)0x40000000), 0, 0, OPEN_EXISTING, 0, 0);

            // CreateFile reports failure as INVALID_HANDLE_VALUE, which is -1.
            if (h.ToInt32() == -1)
            {
                return "没有连接打印机或者打印机端口不是" + this.prnPort;
            }

            DCB PortDCB;

            // Initialize the DCBlength member. 
            PortDCB = new DCB();
            // DCBlength must hold the marshalled size before GetCommState fills in the current
            // settings, so SetCommState then gets those settings with only the fields below
            // changed.
            PortDCB.DCBlength = Marshal.SizeOf(PortDCB);
            // Get the default port setting information.
            GetCommState(h.ToInt32(), ref PortDCB);

            PortDCB.BaudRate = 2400;
            PortDCB.Parity = 1;
            PortDCB.ByteSize = 8;
            PortDCB.StopBits = 1;
            SetCommState(h.ToInt32(), ref PortDCB);


            FileStream wprinter = new FileStream(h, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(wprinter, Encoding.Default);

            try
            {
                sw.WriteLine(str);
            }
            finally
            {
                sw.Close();
                wprinter.Close();
            }

            return "";
        }
    }
}
