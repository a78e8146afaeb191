using System;
using System.Collections;
using System.Threading;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace Excel
{
    internal class ExcelUILanguageHelper : IDisposable
    {
        // store current culture
        private CultureInfo m_CurrentCulture;

        /// <summary>
        /// Constructor: save current culture and replace with en-US
        /// </summary>
        public ExcelUILanguageHelper()
        {
            // Kept before the switch so Dispose can put the caller's own culture back on this
            // thread.
            this.m_CurrentCulture = Thread.CurrentThread.CurrentCulture;
            // Excel calls from this class run under en-US and get the saved culture back on
            // Dispose, so number and date text follows en-US rules whatever the user's locale is.
            // Each use is a using block, so the culture comes back even when an Excel call throws.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        /// <summary>
        /// IDispose
        /// </summary>
        public void Dispose()
        {
            // restore culture on Dispose
            Thread.CurrentThread.CurrentCulture = this.m_CurrentCulture;
        }
    }

    /// <summary>
    /// Export text to Microsoft Excel. Uses Excel Interop and enables
    /// saving the workbook to a file.
    /// 
    /// Data added with AddText is kept in memory until FlushToExcel is called,
    /// which writes it to the worksheet. The most memory efficient way to flush
    /// data is to call SetBounds once and then call AddText to add entries.
    /// 
    /// Ability to add text with alignment.
    /// </summary>
    public partial class Export
    {
        #region Enumerators
        /// <summary>
        /// Total Flag Bits
        /// </summary>
        public const Int32 TotalFlagBits = 8;
        /// <summary>
        /// Font Flags used for styling
        /// </summary>
        public enum FontFlags
        {
            /// <summary>
            /// Each flag is its own bit, so the flags can be combined with bitwise OR.
            /// </summary>
            Bold = 1,
            Italic = 2,
            Underline = 4,
            StrikeThrough = 8
        }

        /// <summary>
        /// Horizontal Alignments
        /// </summary>
        public enum HAlignment
        {
            /// <summary>
            /// None means "leave as is", and saveAlignment never stores it.
            /// </summary>
            None = 0x0,
            Left = 0x1,
            Right = 0x2,
            Center = 0x3,
            Justify = 0x4,
            Fill = 0x5,
            General = 0xA
        }

        /// <summary>
        /// Vertical Alignments
        /// </summary>
        public enum VAlignment
        {
            None = 0x0,
            Top = 0x1,
            Center = 0x2,
            Bottom = 0x3,
            Justify = 0x4,
            Distributed = 0x5
        }
        #endregion

        #region Variables
        private const int MAX_ALIGNMENTS = 10;
        private const int MAX_FONTS = 20;

        /// <summary>
        /// Limits of a classic .xls sheet: 65536 rows and 256 columns, the last column being IV.
        /// </summary>
        public const int MAX_EXCEL_ROWS = 65536;
        public const int MAX_EXCEL_COLUMNS = 256;
       
        private Application _excelApp = null;
        private Workbook _workBook = null;
        private Worksheet _workSheet = null;
        private Range _range = null;
        private int sheetIndex = 0;

        private bool _saveOnClose = false;
        private object[,] _data;
        private Hashtable _vAlignments;
        private Hashtable _hAlignments;
        private Hashtable _fonts;

        /// <summary>
        /// Column letters. Its length of 26 is the base used for two-letter columns.
        /// </summary>
        private static readonly char[] _alphabet = new char[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

        /// <summary>
        /// Get/Set default Horizontal Alignment
        /// </summary>
        public HAlignment DefaultHAlignment
        {
            get { return this._defaultHAlignment; }
            set { _defaultHAlignment = value; }
        }

        /// <summary>
        /// Get/Set default Vertical Alignment
        /// </summary>
        public VAlignment DefaultVAlignment
        {
            get { return this._defaultVAlignment; }
            set { _defaultVAlignment = value; }
        }

        /// <summary>
        /// Get/Set Save On Close
        /// </summary>
        public bool SaveOnClose
        {
            get { return this._saveOnClose; }
            set { _saveOnClose = value; }
        }

        /// <summary>
        /// Get/Set Continue Next Worksheet
        /// </summary>
        public bool ContinueNextWorkSheet
        {
            get { return _continueNextSheet; }
            set { _continueNextSheet = value; }
        }
        #endregion

        #region Init Class

        /// <summary>
        /// After initializing the class, you may want to call SetBounds to optimize
        /// inserting data into Excel.
        /// </summary>
        private void initClass(int maxRows, int maxColumns)
        {
            using (new ExcelUILanguageHelper())
            {
            // Starts a new Excel process that stays hidden until ShowExcel. It is only closed by
            // CloseExcel.
            _excelApp = new Application();
            _workBook = _excelApp.Workbooks.Add(Type.Missing);
            sheetIndex = 0;

            if (_workBook != null)
            {
                // if no worksheets, add one, else use default one
                if (_workBook.ActiveSheet != null)
                    _workSheet = ((Worksheet)_workBook.ActiveSheet);
                else
                    addSheets(1);
            }
            // A size outside the limits leaves no buffer, and AddText then stores nothing until
            // SetBounds is called with valid values.
            setBounds(maxRows, maxColumns);

            // These starting capacities only size the tables; more entries can still be added.
            _hAlignments = new Hashtable(MAX_ALIGNMENTS);
            _vAlignments = new Hashtable(MAX_ALIGNMENTS);
            _fonts = new Hashtable(MAX_FONTS);
        }
        }

        private HAlignment _defaultHAlignment = HAlignment.Left;
        private VAlignment _defaultVAlignment = VAlignment.Bottom;
        private int colMax = 1, rowMax = 1;
        private bool _continueNextSheet = true;

        public Export()
        {
            initClass(MAX_EXCEL_ROWS, MAX_EXCEL_COLUMNS);
        }

        public Export(int maxRows, int maxColumns)
        {
            initClass(maxRows, maxColumns);
        }
        #endregion

        #region Public Members
        #region AddText
        /// <summary>
        /// Add text to specific column and row in worksheet.
        /// </summary>
        /// <param name="row">The row in range</param>
        /// <param name="column">The column in range</param>
        /// <param name="text">Text to add</param>
        public void AddText(int row, int column, string text)
        {
            // The cell goes only into the memory buffer. Nothing reaches Excel until FlushToExcel.
            addText(row, column, text);
        }

        /// <summary>
        /// Add text to specific column and row in the worksheet given the formatting.
        /// </summary>
        /// <param name="row">The row in range</param>
        /// <param name="column">The column in range</param>
        /// <param name="text">Text to add</param>
        /// <param name="hAlignment">The Horizontal Alignment of the text string</param>
        /// <param name="vAlignment">The Vertical Alignment of the text string</param>
        public void AddText(int row, int column, string text, HAlignment hAlignment, VAlignment vAlignment)
        {
            addText(row, column, text);
            string location = getExcelLocation(row, column);
            // The style is stored under the cell's address, for example row 2, column 3 gives
            // "C2".
            saveAlignment(location, hAlignment, vAlignment);
        }

        /// <summary>
        /// Add text to specific column and row in the worksheet given the formatting.
        /// </summary>
        /// <param name="row">The row in range</param>
        /// <param name="column">The column in range</param>
        /// <param name="text">Text to add</param>
        /// <param name="font">The Font to use</param>
        public void AddText(int row, int column, string text, ref System.Drawing.Font font)
        {
            addText(row, column, text);
            string location = getExcelLocation(row, column);
            saveFont(location, ref font);
        }

        /// <summary>
        /// Add text to specific column and row in the worksheet given the formatting.
        /// </summary>
        /// <param name="row">The row in range</param>
        /// <param name="column">The column in range</param>
        /// <param name="text">Text to add</param>
        /// <param name="font">The Font to use</param>
        /// <param name="hAlignment">The Horizontal Alignment of the text string</param>
        /// <param name="vAlignment">The Vertical Alignment of the text string</param>
        public void AddText(int row, int column, string text, ref System.Drawing.Font font, HAlignment hAlignment, VAlignment vAlignment)
        {
            addText(row, column, text);
            string location = getExcelLocation(row, column);
            saveAlignment(location, hAlignment, vAlignment);
            saveFont(location, ref font);
        }
        #endregion

        #region Misc Stylings
        #region Fonts
        /// <summary>
        /// Set Font of current cell range.
        /// </summary>
        /// <param name="range">The Excel address range. For example A1:A2 or A1</param>
        /// <param name="font">The Font to use. If null, no Font is saved</param>
        public void SetFont(String range, ref System.Drawing.Font font)
        {
            saveFont(range, ref font);
        }

        /// <summary>
        /// Set Font given the range
        /// </summary>
        /// <param name="rowStart">Start range row</param>
        /// <param name="colStart">Start range column</param>
        /// <param name="rowEnd">End of range row</param>
        /// <param name="colEnd">End of range column</param>
        /// <param name="font">The Font to use</param>
        public void SetFont(int rowStart, int colStart, int rowEnd, int colEnd, ref System.Drawing.Font font)
        {
            // Reversed ranges are ignored and nothing is stored.
            if ((rowStart <= rowEnd) && (colStart <= colEnd))
            {
                string range = getExcelRange(rowStart, colStart, rowEnd, colEnd);
                saveFont(range, ref font);
            }
        }
        #endregion
        #region Alignment
        /// <summary>
        /// Set Alignment of current cell range.
        /// </summary>
        /// <param name="range">The Excel address range. For example A1:A2 or A1</param>
        /// <param name="hAlignment">The Horizontal Alignment</param>
        /// <param name="vAlignment">The Vertical Alignment</param>
        public void SetAlignment(String range, HAlignment hAlignment, VAlignment vAlignment)
        {
            saveAlignment(range, hAlignment, vAlignment);
        }

        /// <summary>
        /// Set Alignment given the range
        /// </summary>
        /// <param name="rowStart">Start range row</param>
        /// <param name="colStart">Start range column</param>
        /// <param name="rowEnd">End of range row</param>
        /// <param name="colEnd">End of range column</param>
        /// <param name="hAlignment">The Horizontal Alignment</param>
        /// <param name="vAlignment">The Vertical Alignment</param>
        public void SetAlignment(int rowStart, int colStart, int rowEnd, int colEnd, HAlignment hAlignment, VAlignment vAlignment)
        {
            // Reversed ranges are ignored and nothing is stored.
            if ((rowStart <= rowEnd) && (colStart <= colEnd))
            {
                string range = getExcelRange(rowStart, colStart, rowEnd, colEnd);
                saveAlignment(range, hAlignment, vAlignment);
            }
        }
        #endregion
        #endregion

        #region Sheet Functionality
        /// <summary>
        /// Closes the Excel Instance, saving the workbook only if SaveOnClose is set,
        /// and releases all memory. Call this after the last access to the Excel
        /// instance, since the instance will not close otherwise.
        /// </summary>
        public void CloseExcel()
        {
            closeExcel();
        }

        /// <summary>
        /// Auto-fit Columns to its contents.
        /// </summary>
        public void AutoFit()
        {
            autoFit();
        }

        /// <summary>
        /// Shows Excel Instance and activates its window
        /// </summary>
        public void ShowExcel()
        {
            showExcel();
        }

        /// <summary>
        /// Get Excel Location given a row and column in a worksheet.
        /// </summary>
        /// <param name="row">The row</param>
        /// <param name="column">The column</param>
        /// <returns></returns>
        public static string GetExcelLocation(int row, int column)
        {
            return getExcelLocation(row, column);
        }

        /// <summary>
        /// Get Column Number from excel specific A,B,C,... to the appropriate number.
        /// It support the excel AA, AB, ... as well and up to two characters as such.
        /// </summary>
        /// <param name="column">The excel specific A,...,AA,...,IV characters</param>
        /// <returns></returns>
        public static int GetColumnNumber(string column)
        {
            return getColumnNumber(column);
        }

        /// <summary>
        /// Saves the Excel Workbook under a specific directory and filename. Returns true if 
        /// successful; otherwise false. CloseExcel does not save the file unless SaveOnClose
        /// is set, so be sure you have saved the file prior to CloseExcel using this function.
        /// </summary>
        /// <param name="output">The directory and filename</param>
        /// <returns></returns>
        public bool SaveAs(string output)
        {
            return saveAs(output);
        }
        #endregion

        #region Manipulate Worksheet Memory
        /// <summary>
        /// Saves all data or text to excel and releases all memory. This is useful because data and text are
        /// stored in memory prior to inserting into Excel. If lots of data added ala millions of entries
        /// it could cause memory overflow unless saved periodically. This flushes the memory up to Excel.
        /// </summary>
        public void FlushToExcel()
        {
            flushToExcel();
        }

        /// <summary>
        /// Sets maximum working bounds for instance of class. Useful to optimize inserting data
        /// into Excel. Data is stored in array until inserted into Excel.
        /// </summary>
        /// <param name="maxRows">The max number of rows</param>
        /// <param name="maxColumns">The max number of columns</param>
        private void setBounds(int maxRows, int maxColumns)
        {
            // Bounds must be 1..65536 rows and 1..256 columns, which are the limits of the classic
            // .xls sheet saved by saveAs. Anything else leaves no buffer, and every later AddText
            // is ignored.
            if ((maxRows > 0) && (maxRows <= MAX_EXCEL_ROWS) &&
                (maxColumns > 0) && (maxColumns <= MAX_EXCEL_COLUMNS))
            {
                // A new array replaces the old one, so anything buffered and not yet flushed is
                // lost.
                _data = new object[maxRows, maxColumns];
            }
            else
            {
                _data = null;
            }
        }

        /// <summary>
        /// Sets maximum working bounds for instance of class. Useful to optimize inserting data
        /// into Excel. Data is stored in array until inserted into Excel.
        /// </summary>
        /// <param name="maxRows">The max number of rows</param>
        /// <param name="maxColumns">The max number of columns</param>
        public void SetBounds(int maxRows, int maxColumns)
        {
            setBounds(maxRows, maxColumns);
        }
        #endregion
        #endregion

        #region Private Members
        #region Core Functionality
        /// <summary>
        /// Flush Data to Worksheet
        /// </summary>
        private void flushToExcel()
        {
            // With no worksheet, or when the last bounds were out of range and left no buffer,
            // nothing is written and the buffered styles are kept.
            if ((_workSheet != null) && (_data != null))
            {
                rowMax = _data.GetLength(0);
                colMax = _data.GetLength(1);
                string range = getExcelRange(1, 1, rowMax, colMax);

                using (new ExcelUILanguageHelper())
                {
                    // One Value2 assignment of the whole 2D array writes every buffered cell in a
                    // single cross-process call instead of one per cell. The range always starts
                    // at A1 and has the array's exact size, so row 1, column 1 of the buffer lands
                    // in A1. Cells the buffer leaves empty first take what an earlier flush wrote
                    // there, so that the block written again keeps them.
                    Range block = _workSheet.get_Range(range, System.Reflection.Missing.Value);
                    object written = block.Value2;
                    object[,] cells = written as object[,] ?? new object[,] { { written } };
                    for (int row = 0; row < rowMax; row++)
                        for (int column = 0; column < colMax; column++)
                            if (_data[row, column] == null)
                                _data[row, column] = cells[cells.GetLowerBound(0) + row, cells.GetLowerBound(1) + column];
                    block.Value2 = _data;
                    // Puts a new empty array of the same size in place of the written one. Cells
                    // added after this start from blank and the next flush keeps the ones written.
                    setBounds(rowMax, colMax);

                    // The stored fonts and alignments are set on their cells, address by address;
                    // the alignments are looked up by their enum value (None is never stored).
                    XlHAlign[] hAligns = { XlHAlign.xlHAlignGeneral, XlHAlign.xlHAlignLeft, XlHAlign.xlHAlignRight, XlHAlign.xlHAlignCenter, XlHAlign.xlHAlignJustify, XlHAlign.xlHAlignFill };
                    XlVAlign[] vAligns = { XlVAlign.xlVAlignBottom, XlVAlign.xlVAlignTop, XlVAlign.xlVAlignCenter, XlVAlign.xlVAlignBottom, XlVAlign.xlVAlignJustify, XlVAlign.xlVAlignDistributed };
                    foreach (DictionaryEntry entry in _fonts)
                    {
                        System.Drawing.Font font = (System.Drawing.Font)entry.Key;
                        foreach (string address in entry.Value.ToString().Split(','))
                        {
                            Font excelFont = _workSheet.get_Range(address.Trim(), System.Reflection.Missing.Value).Font;
                            excelFont.Name = font.Name;
                            excelFont.Size = font.Size;
                            excelFont.Bold = font.Bold;
                            excelFont.Italic = font.Italic;
                            excelFont.Strikethrough = font.Strikeout;
                            excelFont.Underline = font.Underline ? XlUnderlineStyle.xlUnderlineStyleSingle : XlUnderlineStyle.xlUnderlineStyleNone;
                        }
                    }
                    foreach (DictionaryEntry entry in _hAlignments)
                        foreach (string address in entry.Value.ToString().Split(','))
                            _workSheet.get_Range(address.Trim(), System.Reflection.Missing.Value).HorizontalAlignment = hAligns[(int)entry.Key];
                    foreach (DictionaryEntry entry in _vAlignments)
                        foreach (string address in entry.Value.ToString().Split(','))
                            _workSheet.get_Range(address.Trim(), System.Reflection.Missing.Value).VerticalAlignment = vAligns[(int)entry.Key];

                    // clear all font/alignment configurations
                    _fonts.Clear();
                    // Stored alignments and fonts name addresses of the buffer just written, so
                    // they are dropped along with it.
                    _hAlignments.Clear();
                    _vAlignments.Clear();
                }
            }
        }

        /// <summary>
        /// Auto-Fit Worksheet
        /// </summary>
        private void autoFit()
        {
            if (_workSheet != null)
            {
                // Uses the bounds from the last flush. Before any flush they cover only A1, so
                // only the first column is fitted.
                string range = getExcelRange(1, 1, rowMax, colMax);
                using (new ExcelUILanguageHelper())
                {
                    _workSheet.get_Range(range, System.Reflection.Missing.Value).Columns.AutoFit();
                }
            }
        }

        /// <summary>
        /// Close Excel Instance
        /// </summary>
        private void closeExcel()
        {
            // Errors from closing the workbook are swallowed so that Quit and the COM release
            // below still run. If they were skipped, an Excel process could be left running.
            try
            {
                // save data
                if (_excelApp != null)
                {
                    using (new ExcelUILanguageHelper())
                    {
                        if (_workBook != null)
                        {
                            // Passes SaveOnClose through so the workbook closes without a prompt.
                            // When it is false, unsaved changes are thrown away.
                            _workBook.Close(SaveOnClose, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                try
                {
                    using (new ExcelUILanguageHelper())
                    {
                        // close & release
                        if (_excelApp != null)
                        {
                            _excelApp.Visible = false;
                            _excelApp.Quit();
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    // Every COM reference is released and every field set to null, so a later call
                    // on this instance finds nulls and does nothing.
                    releaseObject(_excelApp);
                    releaseObject(_workBook);
                    releaseObject(_workSheet);
                    _range = null;
                    _workSheet = null;
                    _workBook = null;
                    _excelApp = null;
                    _data = null;

                    // Collecting and then waiting for finalizers lets any leftover
                    // runtime-callable wrappers let go of Excel, so the Excel process can end.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
        }

        /// <summary>
        /// Release Excel Instance
        /// </summary>
        /// <param name="obj"></param>
        private void releaseObject(object obj)
        {
            try
            {
                // Any failure here is ignored, so releasing a null or already released object does
                // not stop the other releases.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                obj = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Show Excel Instance
        /// </summary>
        private void showExcel()
        {
            // A failure to show or activate the window is swallowed, so the caller keeps running.
            try
            {
                using (new ExcelUILanguageHelper())
                {
                    // Only acts while Excel is hidden, so calling it again does not bring the
                    // window back to the front.
                    if (_excelApp != null && !_excelApp.Visible)
                    {
                        _excelApp.Visible = true;

                        if (_excelApp.ActiveWindow != null)
                            _excelApp.ActiveWindow.Activate();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region Data Manipulation
        /// <summary>
        /// Add Text to unmanaged column and row
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="text"></param>
        private void addText(int row, int column, string text)
        {
            // Public row and column numbers start at 1, and the buffer starts at 0. A row or
            // column of 0 or below is dropped without notice.
            row--;
            column--;
            if (row < 0 || column < 0)
            {
                return;
            }
            else
            {
                // rowMax and colMax take the largest zero-based index added. flushToExcel replaces
                // them with the buffer size before they are used for AutoFit.
                if (row > rowMax)
                {
                    rowMax = row;
                }
                if (column > colMax)
                {
                    colMax = column;
                }
            }

            // Cells outside the buffer, or any cell when there is no buffer, are dropped without
            // error. Calling SetBounds first sets how much can be kept.
            if (_data != null && row < _data.GetLength(0) && 
                column < _data.GetLength(1))
            {
                _data[row, column] = text;
            }
        }
        #endregion

        #region Cell Manipulation
        /// <summary>
        /// The result is kept in _range until CloseExcel sets it to null.
        /// </summary>
        private void selectRange(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            string start = getExcelLocation(rowStart, columnStart);
            string end = getExcelLocation(rowEnd, columnEnd);

            if (_workSheet != null)
            {
                using (new ExcelUILanguageHelper())
                {
                    _range = _workSheet.get_Range(start, end);
                }
            }
        }

        /// <summary>
        /// Save Alignment for worksheet
        /// </summary>
        /// <param name="range"></param>
        /// <param name="hAlignment"></param>
        /// <param name="vAlignment"></param>
        private void saveAlignment(string range, HAlignment hAlignment, VAlignment vAlignment)
        {
            // None and General are never stored, and neither is the current default. Only
            // alignments that differ from the default are kept.
            switch (hAlignment)
            {
                case HAlignment.None:
                    break;
                case HAlignment.General:
                    break;
                default:
                    // The default is compared at the time the alignment is saved. Changing
                    // DefaultHAlignment later does not go back and change what has already been
                    // stored.
                    if (hAlignment != DefaultHAlignment)
                    {
                        if (_hAlignments.ContainsKey(hAlignment))
                        {
                            // Each alignment keeps a single comma-separated list of addresses,
                            // such as "A1, B2:C3", so all cells with the same alignment can be
                            // handled as one multi-area range.
                            _hAlignments[hAlignment] = _hAlignments[hAlignment].ToString() + ", " + range;
                        }
                        else
                        {
                            _hAlignments.Add(hAlignment, range);
                        }
                    }
                    break;
            }

            // The same rule applies vertically: None and the current default are never stored.
            if (vAlignment != VAlignment.None && vAlignment != DefaultVAlignment)
            {
                if (_vAlignments.ContainsKey(vAlignment))
                {
                    _vAlignments[vAlignment] = _vAlignments[vAlignment].ToString() + ", " + range;
                }
                else
                {
                    _vAlignments.Add(vAlignment, range);
                }
            }
        }

        private void saveFont(string range, ref System.Drawing.Font font)
        {
            // A null font stores nothing.
            if (font != null)
            {
                // Fonts are Hashtable keys, so entries are merged only when the Font objects count
                // as equal. Addresses here are joined with "," and no space.
                if (_fonts.ContainsKey(font))
                {
                    _fonts[font] = _fonts[font].ToString() + "," + range;
                }
                else
                {
                    _fonts.Add(font, range);
                }
            }
        }

        /// <summary>
        /// Saves to excel file
        /// </summary>
        /// <param name="output">The output path and filename</param>
        private bool saveAs(string output)
        {
            bool success = false;

            // Returns false with no workbook. Any error from Excel, such as a bad path or a
            // refused overwrite, also returns false instead of throwing.
            if (_workBook != null)
            {
                try
                {
                    using (new ExcelUILanguageHelper())
                    {
                        // Saves in the classic workbook format with exclusive access. That
                        // format's sheet size is where the row and column limits above come from.
                        _workBook.SaveAs(
                            output,
                            XlFileFormat.xlWorkbookNormal,
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value, XlSaveAsAccessMode.xlExclusive, System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value);
                        success = true;
                    }
                }
                catch (Exception ex)
                {
                    success = false;
                }
            }
            return success;
        }
        #endregion

        #region Column and Row Management Functions
        private static string getExcelLocation(int row, int column)
        {
            // Any row or column out of range returns "A1" and not an error, so callers should pass
            // numbers they have already checked.
            string location = "A1";

            if ((row > 0) && (column > 0) && (row <= MAX_EXCEL_ROWS) && (column <= MAX_EXCEL_COLUMNS))
            {
                if (column <= _alphabet.Length)
                {
                    location = _alphabet[column - 1].ToString() + row.ToString();
                }
                else
                {
                    // Two-letter columns: for column 28, lastLetter = 27 % 26 + 1 = 2 (B) and
                    // firstLetter = 27 / 26 = 1 (A), giving "AB". Column 256 gives 255 % 26 + 1 =
                    // 22 (V) and 255 / 26 = 9 (I), giving "IV".
                    int lastLetter = (column - 1) % _alphabet.Length + 1;
                    int firstLetter = (column - 1) / _alphabet.Length;

                    // Cannot happen under the 256-column limit above; kept as a guard for the
                    // two-letter limit.
                    if (firstLetter > _alphabet.Length) // up to second digit only
                        return location;

                    location = _alphabet[firstLetter - 1].ToString() + _alphabet[lastLetter - 1].ToString() + row.ToString();
                }
            }
            return location;
        }

        public static string GetExcelRange(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            return getExcelRange(rowStart, columnStart, rowEnd, columnEnd);
        }

        private static string getExcelRange(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            // Invalid or reversed ranges also fall back to "A1".
            string range = "A1";

            if ((rowStart > 0) && (columnStart > 0) && (rowEnd <= MAX_EXCEL_ROWS) && (columnEnd <= MAX_EXCEL_COLUMNS) && (rowStart <= rowEnd) && (columnStart <= columnEnd))
            {
                // A single cell is written as "C3" and not "C3:C3".
                if (rowStart == rowEnd && columnStart == columnEnd)
                {
                    range = getExcelLocation(rowStart, columnStart);
                }
                else
                {
                    range = getExcelLocation(rowStart, columnStart) + ":" + getExcelLocation(rowEnd, columnEnd);
                }
            }
            return range;
        }

        /// <summary>
        /// 
        /// Supports one and two digits of excel columns. Column IV is equal
        /// to 256;
        /// 
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private static int getColumnNumber(string column)
        {
            int colNumber = 0;
            // A null string throws here. Lower-case input is accepted because it is upper-cased
            // first.
            column = column.ToUpper();

            // Only one or two letters are accepted. Anything empty, longer, or with a non-letter
            // returns -1.
            if (column.Length > 2 || column.Length == 0)
                return -1;

            foreach (char c in column)
            {
                if (Char.IsLetter(c))
                {
                    // Base 26 with A = 1: "AB" gives 1 * 26 + 2 = 28, and "IV" gives 9 * 26 + 22 =
                    // 256. The result is not checked against 256, so "ZZ" gives 702.
                    colNumber *= _alphabet.Length;
                    colNumber += c - 'A' + 1;
                }
                else
                    return -1;
            }
            return colNumber;
        }
        #endregion

        #region Cell Functions
        /// <summary>
        /// alignExcelColumn to style options
        /// </summary>
        private static void alignExcelColumn(ref Worksheet worksheet, string range, System.Windows.Forms.DataGridViewCellStyle style)
        {
            if (worksheet != null)
            {
                using (new ExcelUILanguageHelper())
                {
                    Range location = worksheet.get_Range(range, System.Reflection.Missing.Value);
                    System.Windows.Forms.DataGridViewContentAlignment contentAlignment = style.Alignment;

                    switch (contentAlignment)
                    {
                        case System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            break;
                        case System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            break;
                        case System.Windows.Forms.DataGridViewContentAlignment.TopCenter:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignTop;
                            break;
                        case System.Windows.Forms.DataGridViewContentAlignment.TopLeft:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignTop;
                            break;
                        case System.Windows.Forms.DataGridViewContentAlignment.TopRight:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignRight;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignTop;
                            break;
                        case System.Windows.Forms.DataGridViewContentAlignment.BottomCenter:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignBottom;
                            break;
                        case System.Windows.Forms.DataGridViewContentAlignment.BottomLeft:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignBottom;
                            break;
                        case System.Windows.Forms.DataGridViewContentAlignment.BottomRight:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignRight;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignBottom;
                            break;
                        case System.Windows.Forms.DataGridViewContentAlignment.MiddleRight:
                            location.EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignRight;
                            location.EntireColumn.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            break;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
