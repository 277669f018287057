// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;

namespace grproLib {
public partial class GridppReport {
    public grproLib.IGRControl ControlByName(string p0) { throw new System.NotImplementedException(); }
    public grproLib.IGRDetailGrid DetailGrid;
    public grproLib.IGRField FieldByName(string name) { throw new System.NotImplementedException(); }
    public void LoadFromFile(string p0) { }
    public void Print(bool p0) { }
    public void PrintPreview(bool p0) { }
}
public interface IGRControl {
    grproLib.IGRSubReport AsSubReport { get; set; }
}
public interface IGRDetailGrid {
    grproLib.IGRRecordset Recordset { get; set; }
}
public interface IGRField {
    DateTime AsDateTime { get; set; }
    float AsFloat { get; set; }
    string AsString { get; set; }
}
public interface IGRRecordset {
    void Append();
    string ConnectionString { get; set; }
    void Empty();
    void Post();
    string QuerySQL { get; set; }
}
public interface IGRSubReport {
    grproLib.GridppReport Report { get; set; }
}
}
