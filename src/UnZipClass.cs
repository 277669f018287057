/*
 * Packs a DataSet, schema included, into GZip-compressed XML bytes, and unpacks such a buffer back
 * into a DataSet or its first table.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;

namespace POS
{
    /// <summary>
    /// 与总部交换的数据包：DataSet 连同架构写成 XML 后 GZip 压缩，及其还原
    /// </summary>
    public static class UnZipClass
    {
        public static byte[] ConvertDataSetToZipBuffer(DataSet ds)
        {
            if (ds == null) return null;
            using (MemoryStream ms = new MemoryStream())
            {
                // Disposing the GZip stream flushes the compressed tail and also closes ms, but
                // ToArray still works on a closed MemoryStream.
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                {
                    ds.WriteXml(zip, XmlWriteMode.WriteSchema);
                }
                return ms.ToArray();
            }
        }

        public static DataSet ConvertZipBufferToDataSet(byte[] data)
        {
            // Null or empty input gives null, not an empty DataSet.
            if (data == null || data.Length == 0) return null;
            DataSet ds = new DataSet();
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                ds.ReadXml(zip, XmlReadMode.ReadSchema);
            }
            return ds;
        }

        public static DataTable ConvertZipBufferToDataTable(byte[] data)
        {
            DataSet ds = ConvertZipBufferToDataSet(data);
            // Null also comes back when the buffer held no tables, and any tables after the first
            // are dropped.
            if (ds == null || ds.Tables.Count == 0) return null;
            return ds.Tables[0];
        }
    }
}
