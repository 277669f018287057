// 临时脚手架: 仅为编译, 逐步由正式代码取代后删除
using System; using System.Data; using System.Data.SqlClient; using System.Collections.Generic;

namespace POS {
public partial class SoftKeyPWD {
    public int FindPort(int p0, ref string p1) { throw new System.NotImplementedException(); }
    public void GetID(ref int p0, ref int p1, string p2) { }
    public int YReadString(ref string p0, int p1, short p2, string p3, string p4, string p5) { throw new System.NotImplementedException(); }
}
}
