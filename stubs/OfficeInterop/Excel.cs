/*
 * Stand-in for Microsoft.Office.Interop.Excel, the spreadsheet application driven over COM on
 * Windows. No registry serves it and there is no COM here, so this keeps the workbook in memory:
 * cells written through Range.Value2 and Cells[row, column] are held per sheet. SaveAs and
 * SaveCopyAs write the active sheet to the named file as tab-separated text; making the
 * application visible writes it the same way to a file in the temp folder and prints that path,
 * so a run shows what the spreadsheet would have shown. Fonts and alignments set on a range are
 * held per sheet too; a cell's is the one last set on a range that holds it. Only the members
 * 002_Excel calls exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignFill = 5, xlHAlignGeneral = 1, xlHAlignJustify = -4130, xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlVAlign { xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignDistributed = -4117, xlVAlignJustify = -4130, xlVAlignTop = -4160 }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2 }
    public enum XlFileFormat { xlWorkbookNormal = -4143 }
    public enum XlSaveAsAccessMode { xlExclusive = 3 }

    public class Application
    {
        private bool _visible;
        public Workbooks Workbooks { get; }
        public bool UserControl { get; set; }
        public bool DisplayAlerts { get; set; } = true;
        public Window ActiveWindow { get; }

        public Application()
        {
            Workbooks = new Workbooks();
            ActiveWindow = new Window();
        }

        /// <summary>
        /// Showing the application writes the active sheet to a temp file and prints its path.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (value && !_visible && Workbooks.Count > 0)
                {
                    string file = Path.Combine(Path.GetTempPath(), "excel-" + Guid.NewGuid().ToString("N") + ".tsv");
                    Workbooks[Workbooks.Count - 1].SaveCopyAs(file);
                    Console.WriteLine(file);
                }
                _visible = value;
            }
        }

        public void Quit()
        {
            _visible = false;
        }
    }

    public class Window
    {
        public void Activate() { }
        public void Close(object saveChanges, object fileName, object routeWorkbook) { }
    }

    public class Workbooks : List<Workbook>
    {
        public Workbook Add(object template)
        {
            Workbook book = new Workbook();
            base.Add(book);
            return book;
        }
    }

    public class _Workbook
    {
        public Sheets Sheets { get; } = new Sheets();
        public Sheets Worksheets { get { return Sheets; } }

        public _Workbook()
        {
            Sheets.Add(null, null, 1, null);
        }

        public object ActiveSheet { get { return Sheets.Active; } }

        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword, object readOnlyRecommended,
            object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage,
            object textVisualLayout, object local)
        {
            SaveCopyAs(filename);
        }

        public void SaveCopyAs(object filename)
        {
            File.WriteAllText((string)filename, Sheets.Active == null ? "" : Sheets.Active.ToText(), Encoding.UTF8);
        }

        public void Close(object saveChanges, object filename, object routeWorkbook) { }
    }

    public class Workbook : _Workbook { }

    public class Sheets : List<Worksheet>
    {
        public Worksheet Active { get; private set; }

        /// <summary>Adds count new sheets after the last one; the last added becomes active.</summary>
        public object Add(object before, object after, object count, object type)
        {
            int n = count is int ? (int)count : 1;
            for (int i = 0; i < n; i++)
            {
                Active = new Worksheet { Name = "Sheet" + (Count + 1) };
                Add(Active);
            }
            return Active;
        }
    }

    public class _Worksheet
    {
        internal readonly Dictionary<long, object> values = new Dictionary<long, object>();
        /// <summary>Formats in the order they were set: the range, the format's name and its value.</summary>
        internal readonly List<Tuple<Range, string, object>> formats = new List<Tuple<Range, string, object>>();

        public string Name { get; set; }
        public RangeIndexer Range { get { return new RangeIndexer(this); } }
        public Range Cells { get { return new Range(this, 1, 1, Export.MaxRows, Export.MaxColumns); } }

        public Range get_Range(object cell1, object cell2)
        {
            Range a = Export.Parse(this, (string)cell1);
            if (cell2 is string)
            {
                Range b = Export.Parse(this, (string)cell2);
                return new Range(this, Math.Min(a.Row, b.Row), Math.Min(a.Column, b.Column), Math.Max(a.RowLast, b.RowLast), Math.Max(a.ColumnLast, b.ColumnLast));
            }
            return a;
        }

        /// <summary>The used cells as rows of tab-separated values.</summary>
        internal string ToText()
        {
            StringBuilder sb = new StringBuilder();
            if (values.Count > 0)
            {
                int rows = (int)(values.Keys.Max() / Export.MaxColumns) + 1;
                int cols = values.Keys.Max(k => (int)(k % Export.MaxColumns)) + 1;
                for (int r = 1; r <= rows; r++)
                {
                    string[] cells = new string[cols];
                    for (int c = 1; c <= cols; c++)
                    {
                        object v;
                        values.TryGetValue(Export.Key(r, c), out v);
                        cells[c - 1] = v == null ? "" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    sb.Append(string.Join("\t", cells)).Append('\n');
                }
            }
            return sb.ToString();
        }
    }

    public class Worksheet : _Worksheet { }

    public class RangeIndexer
    {
        private readonly _Worksheet sheet;
        internal RangeIndexer(_Worksheet sheet) { this.sheet = sheet; }
        public Range this[object cell1, object cell2] { get { return sheet.get_Range(cell1, cell2); } }
    }

    /// <summary>The font of a range: setting a member sets it on every cell of the range.</summary>
    public class Font
    {
        private readonly Range range;
        internal Font(Range range) { this.range = range; }

        public object Name { get { return range.GetFormat("Name"); } set { range.SetFormat("Name", value); } }
        public object Bold { get { return range.GetFormat("Bold"); } set { range.SetFormat("Bold", value); } }
        public object Italic { get { return range.GetFormat("Italic"); } set { range.SetFormat("Italic", value); } }
        public object Size { get { return range.GetFormat("Size"); } set { range.SetFormat("Size", value); } }
        public object Strikethrough { get { return range.GetFormat("Strikethrough"); } set { range.SetFormat("Strikethrough", value); } }
        public object Underline { get { return range.GetFormat("Underline"); } set { range.SetFormat("Underline", value); } }
    }

    public class Range
    {
        private readonly _Worksheet sheet;
        internal int Row, Column, RowLast, ColumnLast;

        internal Range(_Worksheet sheet, int row, int column, int rowLast, int columnLast)
        {
            this.sheet = sheet;
            Row = row; Column = column; RowLast = rowLast; ColumnLast = columnLast;
        }

        public Font Font { get { return new Font(this); } }
        public object HorizontalAlignment { get { return GetFormat("HorizontalAlignment"); } set { SetFormat("HorizontalAlignment", value); } }
        public object VerticalAlignment { get { return GetFormat("VerticalAlignment"); } set { SetFormat("VerticalAlignment", value); } }
        public Range EntireColumn { get { return new Range(sheet, 1, Column, Export.MaxRows, ColumnLast); } }
        public Range Columns { get { return this; } }
        public object AutoFit() { return true; }

        /// <summary>A cell relative to the range's top left corner, 1-based.</summary>
        public object this[object row, object column]
        {
            get { object v; sheet.values.TryGetValue(Export.Key(Row + Convert.ToInt32(row) - 1, Column + Convert.ToInt32(column) - 1), out v); return v; }
            set { Set(Row + Convert.ToInt32(row) - 1, Column + Convert.ToInt32(column) - 1, value); }
        }

        /// <summary>
        /// A 2D array fills the range from its top left corner; a single value fills every cell.
        /// Read, a single cell gives its value and a larger range a 2D array from [1, 1].
        /// </summary>
        public object Value2
        {
            get
            {
                if (Row == RowLast && Column == ColumnLast)
                    return this[1, 1];
                object[,] data = (object[,])Array.CreateInstance(typeof(object), new[] { RowLast - Row + 1, ColumnLast - Column + 1 }, new[] { 1, 1 });
                foreach (KeyValuePair<long, object> v in sheet.values)
                {
                    int r = (int)(v.Key / Export.MaxColumns) + 1, c = (int)(v.Key % Export.MaxColumns) + 1;
                    if (r >= Row && r <= RowLast && c >= Column && c <= ColumnLast)
                        data[r - Row + 1, c - Column + 1] = v.Value;
                }
                return data;
            }
            set
            {
                object[,] data = value as object[,];
                for (int r = Row; r <= RowLast; r++)
                    for (int c = Column; c <= ColumnLast; c++)
                        Set(r, c, data == null ? value : data[data.GetLowerBound(0) + r - Row, data.GetLowerBound(1) + c - Column]);
            }
        }

        /// <summary>The format last set on a range that holds the top left cell, or null.</summary>
        internal object GetFormat(string name)
        {
            Tuple<Range, string, object> f = sheet.formats.LastOrDefault(t => t.Item2 == name && t.Item1.Row <= Row && Row <= t.Item1.RowLast
                && t.Item1.Column <= Column && Column <= t.Item1.ColumnLast);
            return f == null ? null : f.Item3;
        }

        internal void SetFormat(string name, object value) { sheet.formats.Add(Tuple.Create(this, name, value)); }

        private void Set(int row, int column, object value)
        {
            if (value == null || (value is string && ((string)value).Length == 0))
                sheet.values.Remove(Export.Key(row, column));
            else
                sheet.values[Export.Key(row, column)] = value;
        }
    }

    /// <summary>Cell addresses of the stand-in: "B7", "A1:C5".</summary>
    internal static class Export
    {
        internal const int MaxRows = 65536, MaxColumns = 256;

        /// <summary>Cells from 0, row by row, so a key tells its 1-based row and column back.</summary>
        internal static long Key(int row, int column) { return (long)(row - 1) * MaxColumns + column - 1; }

        internal static Range Parse(_Worksheet sheet, string address)
        {
            string[] parts = address.Split(',')[0].Trim().Split(':');
            int r1, c1, r2, c2;
            Cell(parts[0], out r1, out c1);
            if (parts.Length > 1) Cell(parts[1], out r2, out c2); else { r2 = r1; c2 = c1; }
            return new Range(sheet, r1, c1, r2, c2);
        }

        private static void Cell(string cell, out int row, out int column)
        {
            column = 0;
            int i = 0;
            cell = cell.Trim().Replace("$", "").ToUpperInvariant();
            for (; i < cell.Length && char.IsLetter(cell[i]); i++)
                column = column * 26 + (cell[i] - 'A' + 1);
            row = int.Parse(cell.Substring(i));
        }
    }
}
