/*
 * Drives an Excel workbook through COM interop: text goes into cells of one worksheet, a current
 * range is chosen and then formatted, columns are fitted, and a copy of the workbook can be saved
 * before Excel is shown or closed. The public methods forward to private ones that share the COM
 * object fields. m_objRange is the selection that SetFontBold, ApplyFont and ApplyHAlignment act
 * on, so a SelectRange call, or AutoFit, which replaces it, must come first. addText records the
 * largest row and column it is asked for, and autoFit reads those maxima to pick the columns to
 * fit. closeExcel quits the application, releases each COM reference and clears every field, after
 * which the writing, formatting, showing and saving calls do nothing or return false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Excel
{
    public class Export2
    {
        public const int TotalFlagBits = 8;
        /// <summary>
        /// Row and column limits: addText skips cells beyond them, autoFit clamps to them, and
        /// getExcelLocation returns "A1" for anything outside them, so its largest address is
        /// "IV65536".
        /// </summary>
        public const int MAX_EXCEL_ROWS = 65536;
        public const int MAX_EXCEL_COLUMNS = 256;

        /// <summary>
        /// The 26 letters used as base-26 digits in getExcelLocation and getColumnNumber; index 0
        /// is "A", which stands for the digit value 1.
        /// </summary>
        private static readonly char[] _alphabet = new char[] { 
            'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'
         };
        /// <summary>
        /// COM objects for the application, its workbooks, sheet and cell objects; closeExcel
        /// releases each one that is non-null and then sets it to null.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application m_objExcel;
        private Microsoft.Office.Interop.Excel.Workbooks m_objBooks;
        private Microsoft.Office.Interop.Excel._Workbook m_objBook;
        private Microsoft.Office.Interop.Excel.Sheets m_objSheets;
        private Microsoft.Office.Interop.Excel._Worksheet m_objSheet;
        /// <summary>
        /// The current selection that the font, bold and alignment methods apply to; SelectRange
        /// sets it and autoFit overwrites it.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range m_objRange;
        private Microsoft.Office.Interop.Excel.Range m_objCells;
        /// <summary>
        /// Passed as the second corner argument when SelectRange receives a single address string
        /// such as "A1:C5".
        /// </summary>
        private object m_objOpt;
        /// <summary>
        /// Largest column and row numbers passed to addText, starting at 0; they can exceed the
        /// sheet limits, which autoFit clamps, and closeExcel does not reset them.
        /// </summary>
        private int colMax;
        private int rowMax;

        public void AddText(int row, int column, string text)
        {
            this.addText(row, column, text);
        }

        public void CloseExcel()
        {
            this.closeExcel();
        }

        public void AutoFit()
        {
            this.autoFit();
        }

        public void ShowExcel()
        {
            this.showExcel();
        }
        public void ApplyFont(Font font)
        {
            this.applyFont(font);
        }

        public void ApplyFont(int flags, int size)
        {
            this.applyFont(flags, size);
        }
        /// <summary>
        /// Sets the current range from two corner addresses such as "A1" and "C5"; the formatting
        /// calls that follow act on it.
        /// </summary>
        public void SelectRange(string start, string end) {
            this.m_objRange = this.m_objSheet.Range[start, end];
        }


        public void SelectRange(string range) {
            this.m_objRange = this.m_objSheet.Range[range, this.m_objOpt];
        }

        /// <summary>
        /// Does nothing when no range has been selected.
        /// </summary>
        public void SetFontBold(bool bold) {
            if (this.m_objRange != null) {
                this.m_objRange.Font.Bold = bold;
            }
        }

        public void SelectRange(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            this.selectRange(rowStart, columnStart, rowEnd, columnEnd);
        }

        public void ApplyHAlignment(Alignment align)
        {
            this.applyHAlignment(align);
        }

        /// <summary>
        /// These static helpers need no Excel instance; they only convert between numbers and
        /// letter addresses.
        /// </summary>
        public static string GetExcelLocation(int row, int column)
        {
            return getExcelLocation(row, column);
        }

        public static int GetColumnNumber(string column)
        {
            return getColumnNumber(column);
        }

        /// <summary>
        /// Returns false rather than throwing when the copy cannot be written.
        /// </summary>
        public bool SaveAs(string output)
        {
            return this.saveAs(output);
        }

        /// <summary>
        /// Fits every column from A1 to the furthest cell passed to addText, cut at the sheet's
        /// last row and column. If nothing was added, rowMax and colMax are 0 and the address falls
        /// back to "A1", so only column A is fitted.
        /// </summary>
        private void autoFit()
        {
            string start = getExcelLocation(1, 1);
            // For example, after writes up to row 10 and column 3 the range is "A1" to "C10".
            string end = getExcelLocation(Math.Min(this.rowMax, MAX_EXCEL_ROWS), Math.Min(this.colMax, MAX_EXCEL_COLUMNS));
            // This replaces any selection made earlier, so formatting calls after AutoFit act on
            // the fitted block.
            this.m_objRange = this.m_objSheet.Range[start, end];
            if (this.m_objRange != null)
            {
                this.m_objRange.EntireColumn.AutoFit();
            }
        }

        /// <summary>
        /// A shown application is hidden and its active window closed without saving. Alerts are
        /// turned off first so no save prompt blocks the close. A workbook that was never shown is
        /// closed without saving instead. The application then quits either way.
        /// </summary>
        private void closeExcel()
        {
            // Any exception is swallowed so a failing COM call cannot escape; the finally block
            // still clears every field.
            try
            {
                if (this.m_objExcel != null)
                {
                    if (this.m_objExcel.Visible && (this.m_objExcel.ActiveWindow != null))
                    {
                        this.m_objExcel.Visible = false;
                        this.m_objExcel.UserControl = false;
                        this.m_objExcel.DisplayAlerts = false;
                        this.m_objExcel.ActiveWindow.Close(false, null, null);
                    }
                    else if (this.m_objBook != null)
                    {
                        this.m_objBook.Close(false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    }
                    // Quit runs before the references are released, innermost objects first
                    // (cells, range, sheet, sheets, workbook, workbooks) and the application last.
                    this.m_objExcel.Quit();
                    if (this.m_objCells != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_objCells);
                    }
                    if (this.m_objRange != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_objRange);
                    }
                    if (this.m_objSheet != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_objSheet);
                    }
                    if (this.m_objSheets != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_objSheets);
                    }
                    if (this.m_objBook != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_objBook);
                    }
                    if (this.m_objBooks != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_objBooks);
                    }
                    if (this.m_objExcel != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_objExcel);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Cleared even after an exception, so a second closeExcel call finds m_objExcel
                // null and does nothing.
                this.m_objCells = null;
                this.m_objRange = null;
                this.m_objSheet = null;
                this.m_objSheets = null;
                this.m_objBook = null;
                this.m_objBooks = null;
                this.m_objExcel = null;
            }
        }

        /// <summary>
        /// Makes the application visible, then activates its window; a failure there, such as no
        /// active window, is caught and ignored, so visibility may already be set.
        /// </summary>
        private void showExcel()
        {
            try
            {
                if (this.m_objExcel != null)
                {
                    this.m_objExcel.Visible = true;
                    this.m_objExcel.ActiveWindow.Activate();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reached through AddText; the row and column maxima it keeps are what autoFit later uses
        /// as the lower-right corner.
        /// </summary>
        private void addText(int row, int column, string text)
        {
            // The highest row and column are tracked before the bounds check, so autoFit covers
            // every requested cell within the sheet even when the write below is skipped.
            if (row > this.rowMax)
            {
                this.rowMax = row;
            }
            if (column > this.colMax)
            {
                this.colMax = column;
            }
            // Text is written only when row <= MAX_EXCEL_ROWS and column <= MAX_EXCEL_COLUMNS. Any
            // other cell is skipped without an error.
            if (this.m_objSheet != null && this.m_objSheet.Cells != null && row <= MAX_EXCEL_ROWS && column <= MAX_EXCEL_COLUMNS)
            {
                this.m_objSheet.Cells[row, column] = text;
            }
        }

        /// <summary>
        /// For example, (2, 1, 5, 3) selects "A2" to "C5". A corner outside the sheet limits
        /// becomes "A1", so (1, 1, 70000, 3) selects just A1.
        /// </summary>
        private void selectRange(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            string start = getExcelLocation(rowStart, columnStart);
            string end = getExcelLocation(rowEnd, columnEnd);
            this.m_objRange = this.m_objSheet.Range[start, end];
        }

        /// <summary>
        /// Copies bold, italic, size, strikeout and underline from a GDI+ Font onto the current
        /// range; the font name is not copied, and any underline becomes the single style. Nothing
        /// happens without a selected range.
        /// </summary>
        private void applyFont(Font font)
        {
            if (this.m_objRange != null)
            {
                this.m_objRange.Font.Bold = font.Bold;
                this.m_objRange.Font.Italic = font.Italic;
                this.m_objRange.Font.Size = font.Size;
                this.m_objRange.Font.Strikethrough = font.Strikeout;
                this.m_objRange.Font.Underline = font.Underline ? Microsoft.Office.Interop.Excel.XlUnderlineStyle.xlUnderlineStyleSingle : Microsoft.Office.Interop.Excel.XlUnderlineStyle.xlUnderlineStyleNone;
            }
        }

        /// <summary>
        /// flags follows FontFlags: 1 bold, 2 italic, 4 underline, 8 strikethrough. The masked int
        /// is assigned as is rather than as 0 or 1; flags 3 sets Bold to 1 and Italic to 2. The
        /// underline bit gives the single underline style, its absence no underline.
        /// </summary>
        private void applyFont(int flags, int size)
        {
            if (this.m_objRange != null)
            {
                this.m_objRange.Font.Bold = flags & (int)FontFlags.Bold;
                this.m_objRange.Font.Italic = flags & (int)FontFlags.Italic;
                this.m_objRange.Font.Size = size;
                this.m_objRange.Font.Strikethrough = flags & (int)FontFlags.StrikeThrough;
                this.m_objRange.Font.Underline = (flags & (int)FontFlags.Underline) != 0 ? Microsoft.Office.Interop.Excel.XlUnderlineStyle.xlUnderlineStyleSingle : Microsoft.Office.Interop.Excel.XlUnderlineStyle.xlUnderlineStyleNone;
            }
        }

        /// <summary>
        /// Maps each Alignment member to the Excel horizontal alignment by case, not by numeric
        /// value; a value matching no case, such as a cast int, leaves the range unchanged, as does
        /// having no range.
        /// </summary>
        private void applyHAlignment(Alignment align)
        {
            if (this.m_objRange != null)
            {
                switch (align)
                {
                    case Alignment.Left:
                        this.m_objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        return;

                    case Alignment.Right:
                        this.m_objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                        return;

                    case Alignment.Center:
                        this.m_objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        return;

                    case Alignment.Justify:
                        this.m_objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignJustify;
                        return;

                    case Alignment.Fill:
                        this.m_objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignFill;
                        return;

                    case Alignment.General:
                        this.m_objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignGeneral;
                        return;
                }
            }
        }

        /// <summary>
        /// SaveCopyAs writes the workbook to output without changing the workbook's own file name;
        /// the result is false when there is no workbook or the save throws, and the exception is
        /// discarded.
        /// </summary>
        private bool saveAs(string output)
        {
            bool success = false;
            if (this.m_objBook != null)
            {
                try
                {
                    this.m_objBook.SaveCopyAs(output);
                    success = true;
                }
                catch (Exception)
                {
                }
            }
            return success;
        }

        /// <summary>
        /// Converts a 1-based row and column into a cell address such as "B7". Any row or column
        /// outside 1..65536 and 1..256 yields "A1" rather than an error. Column 27 gives lastLetter
        /// 0 and firstLetter 1, so "AA"; column 256 gives lastLetter 21 and firstLetter 9, so "IV".
        /// </summary>
        private static string getExcelLocation(int row, int column)
        {
            string location = "A1";
            if (row > 0 && column > 0 && row <= MAX_EXCEL_ROWS && column <= MAX_EXCEL_COLUMNS)
            {
                if (column <= _alphabet.Length)
                {
                    // Columns 1 to 26 are single letters; column 3 with row 7 gives "C7".
                    location = _alphabet[column - 1].ToString() + row.ToString();
                }
                else
                {
                    // Only the two-letter form is built here; column 52 gives lastLetter 25 and
                    // firstLetter 1, so "AZ".
                    int lastLetter = (column - 1) % _alphabet.Length;
                    int firstLetter = (column - 1) / _alphabet.Length;
                    if (firstLetter > _alphabet.Length)
                    {
                        return location;
                    }
                    location = _alphabet[firstLetter - 1].ToString() + _alphabet[lastLetter].ToString() + row.ToString();
                }
            }
            return location;
        }

        /// <summary>
        /// Reads one or two letters as base-26 digits after upper-casing, so "ab" gives 1 and then
        /// 1*26+2 = 28. Empty input, more than two characters or any non-letter returns -1.
        /// </summary>
        private static int getColumnNumber(string column)
        {
            int colNumber = 0;
            column = column.ToUpper();
            if ((column.Length > 2) || (column.Length == 0))
            {
                return -1;
            }
            foreach (char ch in column)
            {
                if (char.IsLetter(ch))
                {
                    colNumber *= _alphabet.Length;
                    // 'A' adds 1 and 'Z' adds 26, so there is no zero digit; "Z" gives 26 and "IV"
                    // gives 9*26+22 = 256.
                    colNumber += (ch - 'A') + 1;
                    continue;
                }
                return -1;
            }
            return colNumber;
        }

        /// <summary>
        /// Sets both alignments on the whole column containing location from a DataGridView cell
        /// style: Top, Middle and Bottom map to top, center and bottom, and Left, Center and Right
        /// to left, center and right. An alignment not listed, such as NotSet, changes nothing, as
        /// does a null worksheet.
        /// </summary>
        private static void alignExcelColumn(Microsoft.Office.Interop.Excel.Worksheet worksheet, string location, DataGridViewCellStyle style)
        {
            if (worksheet != null)
            {
                Microsoft.Office.Interop.Excel.Range range = worksheet.Range[location, location];
                switch (style.Alignment)
                {
                    case DataGridViewContentAlignment.BottomCenter:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom;
                        return;

                    case DataGridViewContentAlignment.BottomLeft:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom;
                        return;

                    case DataGridViewContentAlignment.BottomRight:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom;
                        return;

                    case DataGridViewContentAlignment.MiddleCenter:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        return;

                    case DataGridViewContentAlignment.MiddleLeft:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        return;

                    case DataGridViewContentAlignment.MiddleRight:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        return;

                    case DataGridViewContentAlignment.TopCenter:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignTop;
                        return;

                    case DataGridViewContentAlignment.TopLeft:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignTop;
                        return;

                    case DataGridViewContentAlignment.TopRight:
                        range.EntireColumn.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                        range.EntireColumn.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignTop;
                        return;
                }
            }
        }

        /// <summary>
        /// These values are only matched by applyHAlignment's switch; they need not equal Excel's
        /// own alignment constants.
        /// </summary>
        public enum Alignment
        {
            Left = 1,
            Right = 2,
            Center = 3,
            Justify = 4,
            Fill = 5,
            General = 10
        }
        /// <summary>
        /// Bit values combined with | in the flags argument of ApplyFont(int, int); 5 means bold
        /// and underline.
        /// </summary>
        public enum FontFlags
        {
            Bold = 1,
            Italic = 2,
            Underline = 4,
            StrikeThrough = 8
        }
    }
}
