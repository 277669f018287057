// 代替 Microsoft SQL Server 的网络层：TDS 包（8 字节的包头；一条消息跨若干个包，直到状态中带消息结束位的那个包）。
using System;
using System.IO;

namespace SqlServerStandIn
{
    class TdsPackets
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16,
                          PreLogin = 18;
        public const byte EndOfMessage = 0x01, ResetConnection = 0x08, ResetConnectionSkipTran = 0x10;

        readonly Stream stream;
        public int PacketSize = 4096;

        public TdsPackets(Stream stream) { this.stream = stream; }

        // 读一整条消息；客户端已关闭连接时为 null。状态取第一个包的。
        public byte[] Read(out byte type, out byte status)
        {
            var body = new MemoryStream();
            var header = new byte[8];
            type = 0; status = 0;
            for (bool first = true; ; first = false)
            {
                if (!Fill(header, 8)) return null;
                if (first) { type = header[0]; status = header[1]; }
                var data = new byte[(header[2] << 8 | header[3]) - 8];
                if (!Fill(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & EndOfMessage) != 0) return body.ToArray();
            }
        }

        bool Fill(byte[] buffer, int count)
        {
            for (int done = 0, n; done < count; done += n)
                if ((n = stream.Read(buffer, done, count - done)) <= 0) return false;
            return true;
        }

        public void Write(byte type, byte[] body)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(PacketSize - 8, body.Length - offset);
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(offset + n >= body.Length ? EndOfMessage : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                // Header bytes 4 and 5 (SPID) and byte 7 (window) stay zero here, whereas SQL
                // Server fills bytes 4 and 5 with the session's SPID.
                packet[6] = id++;
                Buffer.BlockCopy(body, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < body.Length);
            stream.Flush();
        }
    }
}
