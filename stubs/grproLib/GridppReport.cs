// 代替 Grid++Report 报表组件（grproLib，COM 报表打印）：程序用到的 GridppReport 对象和它的接口。
// 不解析 .grf 报表模板，只记下模板文件、明细网格的记录集（程序逐条加入的记录，或者按 ConnectionString 与 QuerySQL
// 从数据库查出的记录）和按名取得的子报表。Print 把这些记录按字段写成文本，写到模板旁边同名的 .txt 文件里
// （这台机器上报表打印到文件）；PrintPreview 在窗口里显示同样的文本。
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace grproLib
{
    public interface IGRField
    {
        string AsString { get; set; }
        float AsFloat { get; set; }
        DateTime AsDateTime { get; set; }
    }

    public interface IGRRecordset
    {
        string ConnectionString { get; set; }
        string QuerySQL { get; set; }
        void Append();
        void Post();
        void Empty();
    }

    public interface IGRDetailGrid
    {
        IGRRecordset Recordset { get; }
    }

    public interface IGRSubReport
    {
        GridppReport Report { get; }
    }

    public interface IGRControl
    {
        IGRSubReport AsSubReport { get; }
    }

    public class GridppReport : IGRDetailGrid, IGRSubReport, IGRControl
    {
        private readonly Recordset recordset = new Recordset();
        private readonly Dictionary<string, GridppReport> subReports = new Dictionary<string, GridppReport>();
        private string sFileName = "";

        public IGRDetailGrid DetailGrid { get { return this; } }
        IGRRecordset IGRDetailGrid.Recordset { get { return recordset; } }
        GridppReport IGRSubReport.Report { get { return this; } }
        IGRSubReport IGRControl.AsSubReport { get { return this; } }

        /// <summary>载入报表模板：记下文件名，模板存在时为真</summary>
        public bool LoadFromFile(string sFile)
        {
            sFileName = sFile ?? "";
            return File.Exists(LocalPath(sFileName));
        }

        /// <summary>当前记录（Append 之后）的字段</summary>
        public IGRField FieldByName(string name)
        {
            return recordset.Field(name);
        }

        /// <summary>按名取报表部件：这里的部件都是子报表</summary>
        public IGRControl ControlByName(string name)
        {
            GridppReport sub;
            if (!subReports.TryGetValue(name, out sub))
            {
                sub = new GridppReport();
                subReports.Add(name, sub);
            }
            return sub;
        }

        /// <summary>打印：报表文本写到模板旁边的 .txt 文件</summary>
        public void Print(bool showPrintDialog)
        {
            // The showPrintDialog argument is ignored here, so no dialog appears and the text
            // always goes to the .txt file; Grid++Report shows a print dialog when it is true and
            // sends the report to a printer.
            string sFile = LocalPath(sFileName == "" ? "GridppReport.grf" : sFileName);
            sFile = Path.ChangeExtension(sFile, ".txt");
            string sDir = Path.GetDirectoryName(Path.GetFullPath(sFile));
            Directory.CreateDirectory(sDir);
            File.WriteAllText(sFile, GetText(), Encoding.UTF8);
        }

        /// <summary>打印预览：在窗口里显示报表文本</summary>
        public void PrintPreview(bool showModal)
        {
            Form frm = new Form { Text = "打印预览 " + Path.GetFileName(LocalPath(sFileName)), Width = 640, Height = 720 };
            TextBox txt = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = GetText().Replace("\n", "\r\n") };
            frm.Controls.Add(txt);
            if (showModal) { frm.ShowDialog(); frm.Dispose(); }
            else frm.Show();
        }

        private string GetText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Path.GetFileNameWithoutExtension(LocalPath(sFileName))).Append('\n');
            recordset.AppendText(sb);
            foreach (KeyValuePair<string, GridppReport> sub in subReports)
            {
                sb.Append('\n').Append('[').Append(sub.Key).Append("]\n");
                sub.Value.recordset.AppendText(sb);
            }
            return sb.ToString();
        }

        private static string LocalPath(string sFile)
        {
            return Path.DirectorySeparatorChar == '/' ? sFile.Replace('\\', '/') : sFile;
        }

        private class Recordset : IGRRecordset
        {
            private readonly List<string> fields = new List<string>();
            private readonly List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();
            private Dictionary<string, object> current;

            public string ConnectionString { get; set; } = "";
            public string QuerySQL { get; set; } = "";

            public void Append()
            {
                current = new Dictionary<string, object>();
            }

            public void Post()
            {
                if (current != null) records.Add(current);
                current = null;
            }

            public void Empty()
            {
                records.Clear();
                current = null;
            }

            public IGRField Field(string name)
            {
                if (current == null) Append();
                if (!fields.Contains(name)) fields.Add(name);
                return new Field(current, name);
            }

            // 有查询语句时按连接串查出记录，否则用程序加入的记录
            public void AppendText(StringBuilder sb)
            {
                List<string> cols = fields;
                List<Dictionary<string, object>> rows = records;
                if (!string.IsNullOrEmpty(QuerySQL))
                {
                    DataTable dt = Query();
                    cols = new List<string>();
                    foreach (DataColumn dc in dt.Columns) cols.Add(dc.ColumnName);
                    rows = new List<Dictionary<string, object>>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        Dictionary<string, object> r = new Dictionary<string, object>();
                        foreach (DataColumn dc in dt.Columns) r[dc.ColumnName] = dr[dc];
                        rows.Add(r);
                    }
                }
                sb.Append(string.Join("\t", cols)).Append('\n');
                foreach (Dictionary<string, object> r in rows)
                {
                    List<string> vals = new List<string>();
                    foreach (string c in cols)
                    {
                        object v;
                        r.TryGetValue(c, out v);
                        vals.Add(v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v));
                    }
                    sb.Append(string.Join("\t", vals)).Append('\n');
                }
            }

            // 程序给的是 OLE DB 连接串（Provider=SQLOLEDB），取出服务器、库、用户和密码用 SqlClient 连接
            private DataTable Query()
            {
                DbConnectionStringBuilder ole = new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? "" };
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
                object v;
                if (ole.TryGetValue("Data Source", out v) || ole.TryGetValue("Server", out v)) csb.DataSource = v.ToString();
                if (ole.TryGetValue("Initial Catalog", out v) || ole.TryGetValue("Database", out v)) csb.InitialCatalog = v.ToString();
                if (ole.TryGetValue("User ID", out v) || ole.TryGetValue("UID", out v)) csb.UserID = v.ToString();
                if (ole.TryGetValue("Password", out v) || ole.TryGetValue("PWD", out v)) csb.Password = v.ToString();
                // Windows 登录(Integrated Security=SSPI)在这台机器上没有：改用本机 SQL Server 代替程序服务的登录 sa/sa
                if (ole.ContainsKey("Integrated Security")) { csb.UserID = "sa"; csb.Password = "sa"; }
                DataTable dt = new DataTable();
                using (SqlConnection conn = new SqlConnection(csb.ConnectionString))
                using (SqlDataAdapter da = new SqlDataAdapter(QuerySQL, conn))
                {
                    da.Fill(dt);
                }
                return dt;
            }
        }

        private class Field : IGRField
        {
            private readonly Dictionary<string, object> record;
            private readonly string name;

            public Field(Dictionary<string, object> record, string name)
            {
                this.record = record;
                this.name = name;
            }

            private object Value
            {
                get { object v; record.TryGetValue(name, out v); return v; }
            }

            public string AsString
            {
                get { return Convert.ToString(Value); }
                set { record[name] = value; }
            }

            public float AsFloat
            {
                get { return Value == null ? 0 : Convert.ToSingle(Value); }
                set { record[name] = value; }
            }

            public DateTime AsDateTime
            {
                get { return Value == null ? DateTime.MinValue : Convert.ToDateTime(Value); }
                set { record[name] = value; }
            }
        }
    }
}
