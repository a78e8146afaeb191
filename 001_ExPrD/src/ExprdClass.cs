/*
 * Holds the state of one loaded document for preview and printing. A file, stream or array of
 * lines is parsed through Procedures, which fills the static ParseSettings page list. The class
 * then handles page selection, margin drawing, text search and printing over that list. Loading a
 * different file clears ParseSettings and resets the current page, and a waiting form is shown
 * while parsing runs. Printing builds a PrintDocument whose PrintPage handler paints one page per
 * call, either the whole document or only the current page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using ExPrD.Parsing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Drawing;
namespace ExPrD
{
    class ExprdClass
    {
        #region Поля приватные
        /// <summary>
        /// The current page is 1-based and 0 means no page is selected. Callers turn it into a list
        /// index with CurrentPage - 1.
        /// </summary>
        int _currentPage;
        bool _showMargins;
        FileStream _currentFileStream;
        bool _showWaitingForm = true;
        string _fileName;
        bool _previewModified;
        /// <summary>
        /// Holds the 0-based indexes of pages that matched the last search, in search order.
        /// _indexTextSearch points at the entry handed out last, and -1 means none has been handed
        /// out yet.
        /// </summary>
        List<int> _foundTextPages = new List<int>();
        string _textToSearch = string.Empty;
        int _indexTextSearch = -1;
        PrintDocument _document;
        /// <summary>
        /// The 1-based number of the next page the all-pages PrintPage handler paints.
        /// beforePrintAllPages resets it to 1.
        /// </summary>
        int _printPageNumber;
        bool _useDotPrinter;
        #endregion Поля приватные

        #region Конструктор
        internal ExprdClass()
        {
            _currentFileStream = null;
            _fileName = string.Empty;
            _currentPage = 0;
            // The page list is static, so constructing another instance replaces the list that an
            // earlier instance filled.
            ParseSettings.Pages = new List<PageClass>();
        }
        #endregion Конструктор

        #region Свойства
        internal int CurrentPage
        {
            get
            {
                return _currentPage;
            }
            set
            {
                // Zero is accepted as "no page selected", and values above PagesCount are logged
                // and then thrown. With 5 pages, 5 is accepted and 6 throws.
                if (value < 0 || value > this.PagesCount)
                {
                    DebugClass.debugError("Bad current page value - " + value.ToString() + " of " + this.PagesCount.ToString()); 
                    throw new Exception(Errors.pageOutOfRange);
                }
                if (_currentPage != value)
                {
                    _currentPage = value;
                }
            }
        }

        internal bool ShowMargins
        {
            get
            {
                return _showMargins;
            }
            set
            {
                _showMargins = value;
            }
        }


        /// <summary>
        /// When ShowMargins is on, draws a red rectangle along the margins taken from
        /// ParseFileClass.Margins. The page settings supply only the paper size and orientation.
        /// </summary>
        internal void drawMargins(PageSettings settings, Graphics screen)
        {
            if (this.ShowMargins)
            {
                PointF p1, p2;
                Pen pen = AppCache.Instance.GetPen(Brushes.Red, 2);
                int width, height;
                // The paper size is given in portrait, so width and height are swapped for
                // landscape. A 827 x 1169 paper is drawn 1169 wide and 827 tall.
                if (settings.Landscape)
                {
                    width = settings.PaperSize.Height;
                    height = settings.PaperSize.Width;
                }
                else
                {
                    width = settings.PaperSize.Width;
                    height = settings.PaperSize.Height;
                }
                // Paper and margins are both in hundredths of an inch, the unit the graphics is
                // expected in. The four lines form the rectangle inside the margins.
                p1 = new PointF((float)ParseFileClass.Margins.Left, (float)ParseFileClass.Margins.Top);
                p2 = new PointF(width - (float)ParseFileClass.Margins.Right, (float)ParseFileClass.Margins.Top);
                // The four lines run top, left, bottom and then right, reusing p1 and p2 as
                // corners.
                screen.DrawLine(pen, p1, p2);
                p2 = new PointF((float)ParseFileClass.Margins.Left, height - (float)ParseFileClass.Margins.Bottom);
                screen.DrawLine(pen, p1, p2);
                p1 = new PointF(width - (float)ParseFileClass.Margins.Right, height - (float)ParseFileClass.Margins.Bottom);
                screen.DrawLine(pen, p1, p2);
                p2 = new PointF(width - (float)ParseFileClass.Margins.Right, (float)ParseFileClass.Margins.Top);
                screen.DrawLine(pen, p1, p2);
            }
        }


        internal bool PreviewModified
        {
            get
            {
                return _previewModified;
            }
            set
            {
                if (value != _previewModified)
                {
                    _previewModified = value;
                }
            }
        }
        #endregion Свойства

        #region Свойства приватные
        private FileStream CurrentFileStream
        {
            get
            {
                return _currentFileStream;
            }
            set
            {
                _currentFileStream = value;
            }
        }

        /// <summary>
        /// Clears the parsed settings and pages, drops the last print document and deselects the
        /// page. The file name is left as it was.
        /// </summary>
        private void closePreviousDocument()
        {
            ParseSettings.ClearSettings();
            _document = null;
            _currentPage = 0;
        }
        internal bool ShowWaitingForm
        { 
            get
            {
                return _showWaitingForm;
            }
            set
            {
              _showWaitingForm=value;
            }
        }
        internal string FileName
        {
            get
            {
                return _fileName;
            }
            // Setting the name loads and parses the file rather than only storing it. Assigning
            // the name that is already loaded does nothing, because loadFile compares the names
            // first.
            set
            {
                this.loadFile(value, null);
            }
        }

        /// <summary>
        /// A null stream is ignored. Otherwise the stream's own name becomes the file name, so the
        /// same-name check in loadFile applies.
        /// </summary>
        internal void LoadStream(System.IO.FileStream stream)
        {
            if (stream == null)
            {
                return;
            }
            this.loadFile(stream.Name, stream);
        }

   
        /// <summary>
        /// Replaces the document with parsed lines. The previous document is closed only when a
        /// file name is set, and _fileName keeps its old value. Parse errors are logged and
        /// swallowed here, whereas loadFile lets them propagate.
        /// </summary>
        internal void LoadLines(ref string[] lines)
        {
            DebugClass.debugMessage("Load lines");
            if (_fileName != null && !_fileName.Equals(string.Empty))
            {
                closePreviousDocument();
            }
            Procedures.StartWaitingThread(_showWaitingForm);
            try
            {
                _useDotPrinter = false;
                // Marked as modified because this content did not come from the named file.
                _previewModified = true;
                Procedures.parseLines(ref lines);
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Load lines failed", ex); 
            }
            finally
            {
                // The nested try stops a failure in closing the waiting form from escaping the
                // finally block.
                try
                {
                    Procedures.StopWaitingThread();
                }
                catch (Exception ex)
                {
                    DebugClass.debugError("abort waiting form", ex);
                }
            }
        }

        void loadFile(string file, FileStream stream)
        {
            // A name equal to the current one returns without parsing again. A null or empty name
            // still closes the previous document and is stored without parsing.
            if (file != _fileName)
            {
                if (_fileName != null && !_fileName.Equals(string.Empty))
                {
                    closePreviousDocument();
                }
                DebugClass.debugMessage(DateTime.Now.ToString());
                DebugClass.debugMessage("Set fileName - " + file); 
                // The name is also copied into Settings.InputFileName.
                _fileName = Settings.InputFileName = file;
                if (_fileName != null && !_fileName.Equals(string.Empty))
                {
                    Procedures.StartWaitingThread(_showWaitingForm);
                    try
                    {
                        _useDotPrinter = false;
                        _previewModified = false;
                        if (stream == null)
                        {
                            Procedures.parseFile(_fileName);
                            // The return sits inside the try, so the finally block still stops the
                            // waiting thread on this path as well.
                            return;
                        }
                        Procedures.parseStream(stream);
                    }
                    finally
                    {
                        Procedures.StopWaitingThread();
                    }
                }
            }
        }
        #endregion Свойства приватные


        #region Печать всего документа
        /// <summary>
        /// Builds a document for printing every page. Paper, printer and orientation come from the
        /// current page's settings, and margins come from ParseFileClass.Margins. It reads
        /// getPage(CurrentPage - 1), so with no page selected the index passed is -1.
        /// </summary>
        internal PrintDocument getPrintDocument()
        {
            DebugClass.debugMessage("Get PrintDocument for ALL pages");
            _document = new PrintDocument();
            this.beforePrintAllPages();
            _document.DocumentName = "[" + Settings.ProgramName + "] " + this.FileName;
            PageSettings settings = ParseSettings.getPage(this.CurrentPage - 1).PageSettings;
            _document.DefaultPageSettings.PaperSize = settings.PaperSize;
            _document.DefaultPageSettings.Margins = ParseFileClass.Margins;
            // The same PrinterSettings object is given to both the document and its default page
            // settings.
            _document.DefaultPageSettings.PrinterSettings = _document.PrinterSettings = settings.PrinterSettings;
            _document.DefaultPageSettings.Landscape = settings.Landscape;
            _document.PrintPage += new PrintPageEventHandler(this.doc_PrintAllPages);
            // ToPage starts at the page count, and the handler also stops at PagesCount whatever
            // the range is.
            _document.PrinterSettings.ToPage = PagesCount;
            return _document;
        }

        internal void beforePrintAllPages()
        {
            _printPageNumber = 1;
        }

        /// <summary>
        /// Runs once per printed sheet. With FromPage 3 and ToPage 5, the first call moves the
        /// counter from 1 to 3 and paints page 3. Later calls paint 4 and then 5, and the call for
        /// 5 sets HasMorePages false because 5 is not less than ToPage.
        /// </summary>
        private void doc_PrintAllPages(object sender, PrintPageEventArgs e)
        {
            DebugClass.debugMessage("Print ALL pages - page " + _printPageNumber.ToString() + " of " + this.PagesCount.ToString());
            // Stores the printer's horizontal resolution in the shared ParseFileClass field before
            // any painting.
            ParseFileClass.currentDPI = e.Graphics.DpiX;
            while (_printPageNumber < _document.PrinterSettings.FromPage)
            {
                _printPageNumber++;
            }

            this.drawMargins(_document.DefaultPageSettings, e.Graphics);
            paintForPrinter(ParseSettings.getPage(_printPageNumber - 1), e);
            if (_printPageNumber < _document.PrinterSettings.ToPage && _printPageNumber < this.PagesCount)
            {
                e.HasMorePages = true;
                _printPageNumber++;
                return;
            }
            e.HasMorePages = false;
        }
        #endregion Печать всего документа


        #region Печать текущей страницы

        /// <summary>
        /// Returns null only when the current page is above PagesCount. With CurrentPage 0 it still
        /// calls getPage(-1).
        /// </summary>
        internal PageClass GetCurrentPageClass()
        {
            if (this.CurrentPage <= this.PagesCount)
            {
                return ParseSettings.getPage(this.CurrentPage - 1);
            }
            return null;
        }

        /// <summary>
        /// Unlike the all-pages document, margins here come from the page's own settings. The
        /// handler never sets HasMorePages, so a single page is printed.
        /// </summary>
        internal PrintDocument getPrintDocumentCurrentPage()
        {
            DebugClass.debugMessage("Get PrintDocument for CURRENT page: " + _currentPage.ToString());
            _document = new PrintDocument();
            _document.DocumentName = "[" + Settings.ProgramName + "] " + this.FileName;
            PageClass page = ParseSettings.getPage(this.CurrentPage - 1);
            PageSettings settings = page.PageSettings;
            _document.DefaultPageSettings.PaperSize = settings.PaperSize;
            _document.DefaultPageSettings.Margins = page.PageSettings.Margins;
            _document.DefaultPageSettings.PrinterSettings = _document.PrinterSettings = settings.PrinterSettings;
            _document.DefaultPageSettings.Landscape = settings.Landscape;
            _document.PrintPage += new PrintPageEventHandler(this.doc_PrintCurrentPage);
            return _document;
        }

        void doc_PrintCurrentPage(object sender, PrintPageEventArgs e)
        {
            ParseFileClass.currentDPI = e.Graphics.DpiX;
            DebugClass.debugMessage("Print current pages - page " + this.CurrentPage.ToString() + " of " + this.PagesCount.ToString());
            // Indexes the Pages list directly instead of going through getPage.
            paintForPrinter(ParseSettings.Pages[this.CurrentPage - 1], e);
        }

        /// <summary>
        /// Paints a page on the printer's page. Under Mono the printer's graphics place text in
        /// points whatever the page unit is, so text lands away from the lines and boxes; there the
        /// page is painted into an image at the printer's resolution, which is then printed whole.
        /// </summary>
        private static void paintForPrinter(PageClass page, PrintPageEventArgs e)
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                page.PaintAllItems(e);
                return;
            }
            float dpi = e.Graphics.DpiX;
            // PageBounds is in hundredths of an inch, so the bitmap gets the printer's resolution.
            // A bounds width of 850 at 600 dpi gives 850 * 600 / 100 = 5100 pixels.
            using (Bitmap image = new Bitmap((int)(e.PageBounds.Width * dpi / 100), (int)(e.PageBounds.Height * dpi / 100)))
            {
                image.SetResolution(dpi, dpi);
                using (Graphics g = Graphics.FromImage(image))
                {
                    page.PaintAllItems(new PrintPageEventArgs(g, e.MarginBounds, e.PageBounds, e.PageSettings));
                }
                GraphicsUnit unit = e.Graphics.PageUnit;
                // Display units make the rectangle below match PageBounds, so the image covers the
                // whole page. The previous unit is restored afterward.
                e.Graphics.PageUnit = GraphicsUnit.Display;
                e.Graphics.DrawImage(image, new RectangleF(0, 0, e.PageBounds.Width, e.PageBounds.Height));
                e.Graphics.PageUnit = unit;
            }
        }

        /// <summary>
        /// Toggles the orientation of every distinct page setting, so calling it twice restores the
        /// original layout.
        /// </summary>
        internal void rotate()
        {
            // Pages share their PageSettings (PageClass), so each one is flipped only once.
            foreach (PageSettings item in ParseSettings.Pages.Select(p => p.PageSettings).Distinct())
            {
                item.Landscape = !item.Landscape;
            }
        }

        internal int PagesCount
        {
            get
            {
                // The count comes from the static ParseSettings, so it reflects whatever was
                // parsed last.
                return ParseSettings.PagesCount;
            }
        }
        #endregion Печать текущей страницы

        #region Поиск текста
        internal bool FoundText
        {
            get
            {
                // True when the last search matched at least one page.
                return _foundTextPages.Count > 0;
            }
        }
        internal bool findText(string text)
        {
            _textToSearch = text;
            // The upper-cased text is stored in Settings before any page is searched.
            Settings.textToSearchUpcase = text.ToUpper();
            _indexTextSearch = -1;
            _foundTextPages.Clear();
            // Search starts from the current page and wraps to the pages before it, so the found
            // list follows reading order from where the user is. With 5 pages and current page 3
            // the order is indexes 2, 3, 4, 0, 1. With no page selected yet it starts at the first.
            for (int i = Math.Max(this.CurrentPage - 1, 0); i < this.PagesCount; i++)
            {
                this.findTextInPage(text, i);
            }
            // When CurrentPage is 0 or 1, this loop does not run, because the first loop already
            // covered every page.
            for (int i = 0; i < this.CurrentPage - 1; i++)
            {
                this.findTextInPage(text, i);
            }
            if (_foundTextPages.Count>0)
            {
                return true;
            }
            // When no page matches, a warning is shown and the list stays empty.
            Procedures.ShowWarning(string.Format(Errors.textNotFound, text), MessageBoxButtons.OK);           
            return false;
        }

        private void findTextInPage(string text, int pageNumber)
        {
            bool found = ParseSettings.Pages[pageNumber].findText(text);
            if (found)
            {
                _foundTextPages.Add(pageNumber);
            }
        }
        public string TextToSearch
        {
            get
            {
                return _textToSearch;
            }
        }
        /// <summary>
        /// Returns the next matching page as a 1-based number. For found indexes 2, 4 and 0,
        /// successive calls give 3, 5, 1 and then -1. There is no wrap-around; searchAgain restarts
        /// the sequence from the first match.
        /// </summary>
        internal int getTextFoundNextPage()
        {
            if (_foundTextPages != null && _indexTextSearch + 1 < _foundTextPages.Count)
            {
                _indexTextSearch++;
                return _foundTextPages[_indexTextSearch] + 1;
            }
            return -1;
        }

        internal void searchAgain()
        {
            _indexTextSearch = -1;
        }
        /// <summary>
        /// Clears the focused text on each matched page before emptying the list, since those
        /// indexes are needed to reach the pages.
        /// </summary>
        internal void clearSearching()
        {
            _textToSearch = string.Empty;
            _indexTextSearch = -1;
            foreach (int item in _foundTextPages)
            {
                ParseSettings.Pages[item].clearFocusedText();
            }
            _foundTextPages.Clear();
        }
        #endregion Поиск текста    

        #region Точечная печать
        /// <summary>
        /// Each load through loadFile or LoadLines resets this flag to false.
        /// </summary>
        internal bool UseDotPrinter
        {
            get
            {
                return _useDotPrinter;
            }
            set
            {
                _useDotPrinter = value;
            }
        }
        internal void LoadXmlDocument(XmlDocument xmlDoc, bool landscape, PaperKind paperKind)
        {
        }
        #endregion Точечная печать
    }
}
