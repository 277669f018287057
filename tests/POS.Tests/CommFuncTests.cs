/*
 * xUnit facts pin down the static CommFunc helpers, the SysClass grid export to Excel and the
 * Encry cipher, so they fix the defaults and edge cases that any change to these helpers must
 * keep. Each fact builds its own input, calls the code directly and asserts exact results. Only
 * the export fact touches the file system, and it uses a uniquely named temp file that it deletes
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using POS;
using Xunit;

namespace POS.Tests
{
    public class CommFuncTests
    {
        [Fact]
        public void ConversionsTurnDbNullEmptyAndBadTextIntoDefaults()
        {
            // Every converter must turn DBNull, null, empty, blank and non-numeric text into its
            // zero or false value rather than throw.
            foreach (object bad in new object[] { DBNull.Value, null, "", "  ", "abc" })
            {
                Assert.Equal(0, CommFunc.ConvertDBNullToInt32(bad));
                Assert.Equal(0L, CommFunc.ConvertDBNullToInt64(bad));
                Assert.Equal(0m, CommFunc.ConvertDBNullToDecimal(bad));
                Assert.Equal(0.0, CommFunc.ConvertDBNullToDouble(bad));
                Assert.False(CommFunc.ConvertDBNullToBool(bad));
            }
            // Strings are trimmed at both ends. DBNull and blank text both give the date
            // 1900-01-01.
            Assert.Equal("", CommFunc.ConvertDBNullToString(DBNull.Value));
            Assert.Equal("a b", CommFunc.ConvertDBNullToString(" a b "));
            Assert.Equal(new DateTime(1900, 1, 1), CommFunc.ConvertDBNullToDateTime(DBNull.Value));
            Assert.Equal(new DateTime(1900, 1, 1), CommFunc.ConvertDBNullToDateTime(" "));
            Assert.Equal(new DateTime(2026, 3, 5), CommFunc.ConvertDBNullToDateTime("2026-03-05"));

            Assert.Equal(42, CommFunc.ConvertDBNullToInt32(" 42 "));
            // A fractional string counts as bad input for the Int32 converter and gives 0, not a
            // rounded 4 or 5.
            Assert.Equal(0, CommFunc.ConvertDBNullToInt32("4.5"));
            Assert.Equal(12.35m, CommFunc.ConvertDBNullToDecimal(12.35m));
            Assert.True(CommFunc.ConvertDBNullToBool("True"));
            Assert.True(CommFunc.ConvertDBNullToBool(1));
        }

        [Fact]
        public void DateTimeAndNumberChecks()
        {
            // IsDate takes a four-digit year and a two-digit month and day, separated by - or /.
            // It rejects an impossible day (2023 has no February 29), short parts, a 1899 date and
            // text without separators.
            Assert.True(CommFunc.IsDate("2024-02-29"));
            Assert.True(CommFunc.IsDate("2024/12/31"));
            Assert.False(CommFunc.IsDate("2023-02-29"));
            Assert.False(CommFunc.IsDate("24-02-01"));
            Assert.False(CommFunc.IsDate("2024-2-01"));
            Assert.False(CommFunc.IsDate("1899-01-01"));
            Assert.False(CommFunc.IsDate("20240101"));
            Assert.False(CommFunc.IsDate("2024-02"));

            // IsTime wants HH:mm from 00:00 to 23:59. A bare hour and null are both false.
            Assert.True(CommFunc.IsTime("23:59"));
            Assert.False(CommFunc.IsTime("24:00"));
            Assert.False(CommFunc.IsTime("12:60"));
            Assert.False(CommFunc.IsTime("12"));
            Assert.False(CommFunc.IsTime(null));

            // IsNum allows leading zeros but not letters or a blank. IsNo below rejects an
            // apostrophe.
            Assert.True(CommFunc.IsNum("0123"));
            Assert.False(CommFunc.IsNum("12a"));
            Assert.False(CommFunc.IsNum(" "));
            Assert.True(CommFunc.isDecimal("12.5"));
            Assert.False(CommFunc.isDecimal("abc"));

            Assert.True(CommFunc.IsNo("A001"));
            Assert.False(CommFunc.IsNo("A'01"));
        }

        [Fact]
        public void CopyColumnsTableKeepsOnlyTheNamedColumns()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("FName");
            dt.Columns.Add("FNameEx");
            dt.Columns.Add("FQty");
            // Columns keep the source table's order, not the order in the list: "FQty,FName" gives
            // FName then FQty. FNameEx is not picked up by a prefix match on FName.
            Assert.Equal(new[] { "FName" }, CommFunc.CopyColumnsTable(dt, "FName").Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "FName", "FQty" }, CommFunc.CopyColumnsTable(dt, "FQty,FName").Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void GridExportWritesDatesAndLeavesEmptyDateCellsEmpty()
        {
            DataGridView grid = new DataGridView();
            grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "FDate", HeaderText = "日期", ValueType = typeof(DateTime) });
            grid.Rows.Add(new DateTime(2026, 3, 5));
            grid.Rows.Add();   // 空日期；表格末尾还有新行占位行
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            // The dictionary key becomes the sheet name that is opened below.
            Assert.True(new SysClass().NPOIExportForDataGridview(new Dictionary<string, DataGridView> { { "明细", grid } }, file));
            using (FileStream fs = File.OpenRead(file))
            {
                NPOI.SS.UserModel.ISheet sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(fs).GetSheet("明细");
                Assert.Equal("日期", sheet.GetRow(0).GetCell(0).StringCellValue);
                // The date is stored as text made by DateTime.ToString() in the current culture.
                // The empty row must give an empty string cell, not a missing cell.
                Assert.Equal(new DateTime(2026, 3, 5).ToString(), sheet.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal("", sheet.GetRow(2).GetCell(0).StringCellValue);
            }
            File.Delete(file);
        }

        [Fact]
        public void BillNumbersCountUpWithCarry()
        {
            // Worked carries: 00099 becomes 00100 and keeps its width. In A0Z the Z rolls over to
            // 0 and carries into the middle character. Empty input stays empty. Fill_strL pads on
            // the left up to the given length.
            Assert.Equal("00002", CommFunc.IncString("00001"));
            Assert.Equal("00100", CommFunc.IncString("00099"));
            Assert.Equal("A10", CommFunc.IncString("A0Z"));
            Assert.Equal("", CommFunc.IncString(""));
            Assert.Equal("0007", CommFunc.Fill_strL("7", 4, "0"));
        }

        [Fact]
        public void RoundingGivesUpperAndLowerAmounts()
        {
            decimal up, down;
            // Round gives the values rounded up and rounded down at the given number of decimals.
            // For 12.34 that is 13 and 12 at 0 decimals, and 12.4 and 12.3 at 1. A value already
            // on the step, such as 12.30, is its own upper value. Mode 3 works in half units: 12.7
            // lies between 12.5 and 13, and 12.2 between 12 and 12.5.
            CommFunc.Round(12.34m, 0, out up, out down);
            Assert.Equal(13m, up);
            Assert.Equal(12m, down);
            CommFunc.Round(12.34m, 1, out up, out down);
            Assert.Equal(12.4m, up);
            Assert.Equal(12.3m, down);
            CommFunc.Round(12.30m, 1, out up, out down);
            Assert.Equal(12.30m, up);
            CommFunc.Round(12.345m, 2, out up, out down);
            Assert.Equal(12.35m, up);
            Assert.Equal(12.34m, down);
            CommFunc.Round(12.7m, 3, out up, out down);
            Assert.Equal(13m, up);
            Assert.Equal(12.5m, down);
            CommFunc.Round(12.2m, 3, out up, out down);
            Assert.Equal(12.5m, up);
            Assert.Equal(12m, down);
        }

        [Fact]
        public void CiphersGiveBackWhatTheyEncrypt()
        {
            // Encode must change the text and round-trip through Decode. An empty input decodes to
            // the marker *Null*, and text that is not Base64 decodes to null instead of throwing.
            string text = "'mHostname':'POS01','Times':1";
            Assert.Equal(text, Encry.Decode(Encry.Encode(text)));
            Assert.NotEqual(text, Encry.Encode(text));
            Assert.Equal("*Null*", Encry.Decode(Encry.Encode("")));
            Assert.Null(Encry.Decode("not base64!"));
        }
    }
}
