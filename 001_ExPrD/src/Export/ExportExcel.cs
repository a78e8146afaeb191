/*
 * Exports parsed pages to an Excel workbook through one static Excel.Export object shared by every
 * ExportExcel instance. export first checks that pages exist, then calls initDocument, which
 * closes any earlier workbook and opens one sized for the chosen mode. It then walks every page.
 * In plain mode each visible text object with a positive ExcelRow writes itself to its own cell.
 * In heuristic mode heuristicExport first works out rows and columns from the objects' positions.
 * After all pages the content is flushed, the columns are autofitted and the workbook is shown,
 * and the outcome is left in exportStatus and ExportMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using ExPrD.GObjects;
using ExPrD.Parsing;

using Excel;



namespace ExPrD.Export
{
    /// <summary>
    /// Collects, for each font key, one comma-separated string of the cell locations whose text
    /// uses that font.
    /// </summary>
    class ExcelOptim
    {
        private const int MAX_FONTS = 100;
        private const int MAX_ALIGNMENTS = 10;

        /// <summary>
        /// Maps each int font key to its string of locations; MAX_FONTS is only the Hashtable's
        /// starting capacity, and the table grows past it.
        /// </summary>
        private Hashtable _fonts;
        private Hashtable _align;

        internal ExcelOptim()
        {
            _fonts = new Hashtable(MAX_FONTS);
            _align = new Hashtable(MAX_ALIGNMENTS);
        }

        /// <summary>
        /// Files the cell of one text object under a key made from its font's style flags and size;
        /// when the text spans several columns, the whole range is filed instead.
        /// </summary>
        internal void AddItem(ref TextGO textGO)
        {
            // construct key
            int key = 0;

            // Style flags are ORed into the low bits, and the size is shifted above them after
            // MAX_ALIGNMENTS is added; Convert.ToInt32 rounds halves to even, so a 12 pt bold font
            // and an 11.5 pt bold font share the key Bold + (22 << TotalFlagBits).
            if (textGO.TextFont.Bold)
            {
                key |= (int)Export2.FontFlags.Bold;
            }
            if (textGO.TextFont.Italic)
            {
                key |= (int)Export2.FontFlags.Italic;
            }
            if (textGO.TextFont.Strikeout)
            {
                key |= (int)Export2.FontFlags.StrikeThrough;
            }
            if (textGO.TextFont.Underline)
            {
                key |= (int)Export2.FontFlags.Underline;
            }

            // The size goes above the style bits, so it cannot change them.
            key += (MAX_ALIGNMENTS + Convert.ToInt32(textGO.TextFont.Size)) << Export2.TotalFlagBits;

            string location = Export2.GetExcelLocation(textGO.ExcelRow, textGO.ExcelColumn);
            // A text reaching past its first column is written as a range from its first to its
            // last column on the same row.
            if (textGO.ExcelColumnLast > textGO.ExcelColumn)
            {
                location = location + ":" + Export2.GetExcelLocation(textGO.ExcelRow, textGO.ExcelColumnLast);
            }

            // A repeated key gets the new location appended after a comma instead of replacing the
            // old one.
            if (_fonts.ContainsKey(key))
            {
                _fonts[key] = _fonts[key].ToString() + "," + location;
                return;
            }

            // else
            _fonts[key] = location;
        } // AddItem

        internal bool hasItems()
        {
            return true;
        } // hasItems

        internal void ApplyChanges(ref Export2 exportExcel)
        {
            int key;
            string location;

            key = 0;
            key |= (int)Export2.FontFlags.Bold;
            key |= (int)Export2.FontFlags.Underline;
            key += (MAX_ALIGNMENTS + 20) << Export2.TotalFlagBits;

            location = "A1,B2,C3,D1:D5";

            exportExcel.SelectRange(location);
            exportExcel.ApplyFont(key, 20);
        } // ApplyChanges

        private void processAlignment(ref TextGO textGO)
        {
        } // processAlignment

    } // class ExcelOptim

    /// <summary>
    /// Because the workbook object is static, one left open by an earlier export stays reachable
    /// until a new export replaces it.
    /// </summary>
    class ExportExcel : ExportBase
    {
        /// <summary>
        /// Gets or sets density of columns for heuristics.
        /// </summary>
        internal static float DensityColumns
        {
            get
            {
                return _densityColumns;
            }
            set
            {
                // Values at or below 0.2, and at or above 100, are ignored without notice, so
                // setting 0.1 leaves the density unchanged.
                if ((value > 0.2) && (value < 100.0f))
                {
                    _densityColumns = value;
                }
            }
        } // DensityColumns

        /// <summary>
        /// Shared by all instances; a larger value makes the heuristic column buckets wider, so at
        /// 2.0 each bucket spans 20 position units instead of 10.
        /// </summary>
        private static float _densityColumns = 1.0f;
        /// <summary>
        /// A negative value means not yet read; heuristicExport takes the margin from the first
        /// page it handles and keeps it for all later pages.
        /// </summary>
        private int leftMargin = -1;

        internal ExportExcel()
        {
            // Closes the workbook of an earlier export but keeps the reference; initDocument later
            // replaces it.
            if (ExportExcelClass != null)
            {
                ExportExcelClass.CloseExcel();
            }
        } // ExportExcel

        internal static Excel.Export ExportExcelClass = null;
        /// <summary>
        /// Chooses between heuristic placement and the ExcelRow and ExcelColumn values already
        /// stored on each text object.
        /// </summary>
        internal static Boolean UseHeuristics = false;

        /// <summary>
        /// Export to Excel
        /// </summary>
        /// <param name="outputFile">target xls filename</param>
        internal override void export(String outputFile)
        {
            // Without pages the method returns with exportStatus and ExportMessage untouched.
            if (ParseSettings.Pages == null)
            {
                return;
            } // if

            // excel content start row
            Int32 excelRow = 1;

            try
            {
                // optimize only for 1F param - not pagewise!
                PageClass page = ParseSettings.getPage(0);

                // Only page 0 is checked here; if it is null, nothing is exported and no status is
                // set.
                if (page != null)
                {
                    try
                    {
                        // create excel doc
                        if (initDocument())
                        {
                            // page loop
                            for (int i = 0; i < ParseSettings.PagesCount; i++)
                            {
                                // Null pages are skipped without moving the row counter.
                                page = ParseSettings.getPage(i);

                                if (page != null)
                                {
                                    // excelRow is passed by reference, so each page continues
                                    // below the rows used by the previous one.
                                    if (UseHeuristics)
                                    {
                                        heuristicExport(ref page, ref excelRow);
                                    }
                                    else
                                    {
                                        // export all objects
                                        foreach (BaseGO g in page.getGObjects())
                                        {
                                            exportGObjectToExcel(g);
                                        } // foreach
                                    }
                                }
                            } // for i - pages

                            // Flushed once, after every page has been processed; AutoFit and
                            // ShowExcel run only on this success path.
                            ExportExcelClass.FlushToExcel();

                            exportStatus = ExportResult.RESULT_OK;

                            DebugClass.debugMessage("EXCEL export successful");

                            // excel autofit columns width
                            ExportExcelClass.AutoFit();

                            // show Excel file
                            ExportExcelClass.ShowExcel();
                        }
                        else // init failed
                        {
                            exportStatus = ExportResult.RESULT_INIT_FAILED;
                            ExportMessage = Errors.excelInitFailed;
                        } // if
                    } // try
                    catch (Exception e)
                    {
                        // A failure after initialization closes the workbook and clears the static
                        // reference, so the next export creates a new one.
                        DebugClass.debugError("EXCEL general exception: ", e);

                        exportStatus = ExportResult.RESULT_FAILED;
                        ExportMessage = e.Message;

                        // Close Excel and remove reference
                        ExportExcelClass.CloseExcel();
                        ExportExcelClass = null;
                    } // catch
                } // if
            } // try
            catch (Exception e)
            {
                // any general exception
                DebugClass.debugError("EXCEL error: ", e);
                exportStatus = ExportResult.RESULT_FAILED;
                ExportMessage = e.Message;
            } // catch
        } // export

        private bool initDocument()
        {
            bool bRetval = true;

            try
            {
                if (ExportExcelClass != null)
                {
                    ExportExcelClass.CloseExcel();
                }

                if (UseHeuristics)
                {
                    // Heuristic mode sizes the sheet by the heuristic row and column counts; plain
                    // mode uses the parsed counts plus two, so 40 rows and 8 columns give 42 by
                    // 10.
                    ExportExcelClass = new Excel.Export(ParseSettings.excelRowsHeuristics, ParseSettings.excelColumnsHeuristics);
                }
                else
                {
                    ExportExcelClass = new Excel.Export(ParseSettings.excelRows + 2, ParseSettings.excelColumns + 2);
                }

                ExportExcelClass.DefaultHAlignment = Excel.Export.HAlignment.Left;
                ExportExcelClass.DefaultVAlignment = Excel.Export.VAlignment.Top;
            } // try
            catch (Exception e)
            {
                DebugClass.debugError("Excel Init exception: ", e);
                // An exception while closing the old workbook or creating the new one makes export
                // report RESULT_INIT_FAILED.
                bRetval = false;
            } // catch

            return bRetval;
        } // initdocument

        #region FUNCTIONS

        private void exportGObjectToExcel(BaseGO obj)
        {
            TextGO textitem;

            if (!obj.Hidden)
            {
                switch (obj.ObjectType)
                {
                    case GObjectType.Text:
                        textitem = (TextGO)obj;
                        // Only visible text objects with a row above zero are written; all others
                        // are skipped.
                        if (textitem.ExcelRow > 0)
                        {
                            textitem.ToExcel(ref ExportExcelClass);
                        }
                        break;
                    default:
                        break;
                }
            }
        } // exportGObjectToExcel

        private void heuristicExport(ref PageClass page, ref int excelRow)
        {
            // export with recognizing rows and columns
            if (page == null)
            {
                return;
            }

            // constants
            int PointFontWidth = 100;
            // Number of column buckets accepted, 100 at density 1.0 and 50 at 2.0; text whose
            // bucket falls outside this range opens no column.
            int width = Convert.ToInt32(PointFontWidth / _densityColumns);

            // heuristic arrays
            Hashtable rowTable = new Hashtable();
            Hashtable colTable = new Hashtable();
            int column;
            List<float> rowSortArray;
            List<int> colSortArray;
            int x;
            int y;

            if (leftMargin < 0)
            {
                leftMargin = page.PageSettings.Margins.Left;
            }

            // create rows and columns
            foreach (BaseGO g in page.getGObjects())
            {
                if (!g.Hidden)
                {
                    switch (g.ObjectType)
                    {
                        case GObjectType.Text:
                            // Bucket index from the horizontal distance to the left margin: X 255
                            // with a margin of 50 at density 1.0 gives 20.5, which Convert.ToInt32
                            // rounds to 20.
                            column = Convert.ToInt32((g.PositionStart.X - leftMargin) / _densityColumns / 10);

                            if (column >= 0 && column < width)
                            {
                                // Only non-blank text opens a column, and each bucket opens it
                                // once; blank text can still use a column opened by other text.
                                if (!colTable.ContainsKey(column) && ((TextGO)g).Text.Trim().Length > 0)
                                {
                                    colTable.Add(column, 1);
                                }
                            }

                            // Every distinct Y of visible text, blank or not, becomes a row.
                            if (!rowTable.ContainsKey(g.PositionStart.Y))
                            {
                                rowTable.Add(g.PositionStart.Y, 1);
                            }
                            break;
                        default: // not text - ignore everything else
                            break;
                    }
                }
            }

            // inserting
            rowSortArray = new List<float>(rowTable.Count);

            foreach (Object rowKey in rowTable.Keys)
            {
                rowSortArray.Add((float)rowKey);
            }

            // Ascending distinct Y values give the row order, with index 0 as this page's first
            // row.
            rowSortArray.Sort(); // scheme is complete now

            colSortArray = new List<int>();

            foreach (Object colKey in colTable.Keys)
            {
                colSortArray.Add((int)colKey);
            }

            // Sorted buckets are renumbered densely, so buckets 3, 20 and 45 become Excel columns
            // 1, 2 and 3.
            colSortArray.Sort(); // column table is complete, too

            // and output
            x = -1;
            y = -1;

            foreach (BaseGO g in page.getGObjects())
            {
                if (!g.Hidden)
                {
                    switch (g.ObjectType)
                    {
                        case GObjectType.Text:
                            column = Convert.ToInt32((g.PositionStart.X - leftMargin) / _densityColumns / 10);
                            x = colSortArray.IndexOf(column);
                            // The Excel row is this page's starting row plus the Y index, so on a
                            // page starting at row 1 the third distinct Y lands on row 3.
                            y = rowSortArray.IndexOf(g.PositionStart.Y);

                            // Text whose bucket was never opened, because it is blank or out of
                            // range, gets x = -1, is logged and left out.
                            if (x != -1 && y != -1)
                            {
                                ((TextGO)g).ExcelColumn = x + 1;
                                ((TextGO)g).ExcelRow = excelRow + y;

                                g.ToExcel(ref ExportExcelClass);
                            }
                            else
                            {
                                DebugClass.debugError("// X: " + x.ToString() + " | Y: " + y.ToString());
                            }
                            break;
                        default: // not text - ignore everything else
                            break;
                    }
                }
            }

            // shift next page to next line
            excelRow += rowSortArray.Count;
        } // heuristicExport

        #endregion FUNCTIONS

    } // class ExportExcel
} // namespace
