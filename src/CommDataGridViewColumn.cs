/*
 * Builds Windows Forms DataGridView columns and numeric cell styles. Each setDataGridViewColumn
 * overload chains to the five-argument one, which creates the column by type name and fills
 * header, name, width, read-only flag and back color. The longer overloads then add a
 * DataPropertyName and/or replace the default cell style; a style given by name is resolved
 * through CommDataGridViewStyle.GetCellStyle. Both classes declare their own pair of colour fields
 * with equal values: the style getters read CommDataGridViewStyle's, and the column builder reads
 * its own.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace POS
{
    public static class CommDataGridViewStyle
    {
        /// <summary>
        /// Each access builds a new style object, so a caller can change the returned style without
        /// affecting other columns that use it; values are right-aligned, shown with two decimals,
        /// on the non-edit back colour.
        /// </summary>
        public static DataGridViewCellStyle DataGridViewN2
        {
            get
            {
                return new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight,
                    Format = "N2",
                    NullValue = null,
                    BackColor = sys_notEditColor,
                    Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(134)))
                };
            }
        }

        /// <summary>
        /// Same as DataGridViewN2 except for three decimals, so 1234.5 is shown as 1,234.500 under
        /// a culture that groups with commas.
        /// </summary>
        public static DataGridViewCellStyle DataGridViewN3
        {
            get
            {
                return new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight,
                    Format = "N3",
                    NullValue = null,
                    BackColor = sys_notEditColor,
                    Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(134)))
                };
            }
        }

        /// <summary>
        /// Same as DataGridViewN2 except for four decimals, so 2.5 is shown as 2.5000.
        /// </summary>
        public static DataGridViewCellStyle DataGridViewN4
        {
            get
            {
                return new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleRight,
                    Format = "N4",
                    NullValue = null,
                    BackColor = sys_notEditColor,
                    Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(134)))
                };
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive; unknown names and null fall back to the
        /// two-decimal style, so "N5" or "n3" both yield DataGridViewN2.
        /// </summary>
        public static DataGridViewCellStyle GetCellStyle(string Name)
        {
            switch (Name)
            {
                case "N2": return DataGridViewN2;
                case "N3": return DataGridViewN3;
                case "N4": return DataGridViewN4;
                default: return DataGridViewN2;
            }
        }
        /// <summary>
        /// Read by the three style getters when they run, so a change affects only styles created
        /// afterwards.
        /// </summary>
        public static Color sys_notEditColor = Color.Gainsboro;
        public static Color sys_doubleBackColor = Color.CornflowerBlue;//标记重复记录
    }

    public class CommDataGridViewColumn
    {
        /// <summary>
        /// Replacing DefaultCellStyle discards the back colour the five-argument overload set, so
        /// the passed style alone decides the colour.
        /// </summary>
        public static DataGridViewColumn setDataGridViewColumn(string cellType, string Name, string HeaderText, int Width, bool ReadOnly, DataGridViewCellStyle cellStyle)
        {
            DataGridViewColumn dgvcolumn= setDataGridViewColumn(cellType, Name, HeaderText, Width, ReadOnly);
            dgvcolumn.DefaultCellStyle = cellStyle;
            return dgvcolumn;
        }

        /// <summary>
        /// All other overloads call this one. Only "text", "cbox" and "chk", matched exactly,
        /// choose a specific column type; any other value keeps the plain DataGridViewColumn
        /// created first.
        /// </summary>
        public static DataGridViewColumn setDataGridViewColumn(string cellType, string Name, string HeaderText, int Width, bool ReadOnly)
        {
            DataGridViewColumn dgvcolumn = new DataGridViewColumn();
            switch (cellType)
            {
                case "text":
                    dgvcolumn = new DataGridViewTextBoxColumn(); break;
                case "cbox":
                    dgvcolumn = new DataGridViewComboBoxColumn(); break;
                case "chk":
                    dgvcolumn = new DataGridViewCheckBoxColumn(); break;
            }
            dgvcolumn.HeaderText = HeaderText;
            dgvcolumn.Name = Name;
            dgvcolumn.Width = Width;
            dgvcolumn.ReadOnly = ReadOnly;
            // Uses this class's own sys_notEditColor, not CommDataGridViewStyle's; both start as
            // Gainsboro.
            dgvcolumn.DefaultCellStyle.BackColor = sys_notEditColor;
            return dgvcolumn;
        }

        public static DataGridViewColumn setDataGridViewColumn(string cellType, string Name, string HeaderText, int Width, bool ReadOnly, string DataPropertyName)
        {
            DataGridViewColumn dgvcolumn = setDataGridViewColumn(cellType, Name, HeaderText, Width, ReadOnly); 
            dgvcolumn.DataPropertyName = DataPropertyName;
            return dgvcolumn;
        }

        /// <summary>
        /// DataPropertyName is set first through chaining; the style then replaces whatever default
        /// style that chain left.
        /// </summary>
        public static DataGridViewColumn setDataGridViewColumn(string cellType, string Name, string HeaderText, int Width, bool ReadOnly, string DataPropertyName, DataGridViewCellStyle cellStyle)
        {
            DataGridViewColumn dgvcolumn = setDataGridViewColumn(cellType, Name, HeaderText, Width, ReadOnly, DataPropertyName); 
            dgvcolumn.DefaultCellStyle = cellStyle;
            return dgvcolumn;
        }

        /// <summary>
        /// The name goes through GetCellStyle, so an unknown name gives the two-decimal style.
        /// </summary>
        public static DataGridViewColumn setDataGridViewColumn(string cellType, string Name, string HeaderText, int Width, bool ReadOnly, string DataPropertyName, string cellStyle)
        {
            DataGridViewColumn dgvcolumn = setDataGridViewColumn(cellType, Name, HeaderText, Width, ReadOnly, DataPropertyName);
            dgvcolumn.DefaultCellStyle = CommDataGridViewStyle.GetCellStyle(cellStyle);
            return dgvcolumn;
        }

        /// <summary>
        /// Read by the five-argument setDataGridViewColumn for each column it builds.
        /// </summary>
        public static Color sys_notEditColor = Color.Gainsboro;
        public static Color sys_doubleBackColor = Color.CornflowerBlue;//标记重复记录
    }
}
