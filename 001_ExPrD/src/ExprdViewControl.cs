/*
 * Preview control of the main window. It wraps one ExprdClass, which loads and parses the input,
 * keeps the pages, the text search and the print documents, and paints the current page through
 * PageClass.PaintAllItems on a white sheet at the chosen zoom. The sheet sits PAGE_INSET pixels
 * from the scrolled origin, the same inset PageClass.EditObject takes off a mouse position.
 * Opening a file adds it to the recent-files list. Page and zoom changes are reported through the
 * CurrentPageChanged and ZoomChanged events, which frmMain uses to update its toolbar boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using ExPrD.Export;
using ExPrD.GObjects;
using ExPrD.Parsing;
using ExPrD.RecentFiles;

namespace ExPrD
{
    public class ExprdViewControl : UserControl
    {
        #region constants
        /// <summary>
        /// Gap in pixels between the scrolled origin and the sheet; PageClass.EditObject takes the
        /// same 9 pixels off a mouse position.
        /// </summary>
        private const int PAGE_INSET = 9;
        private const int SHADOW_SIZE = 4;
        private const int SCROLL_STEP = 40;
        private const double ZOOM_STEP = 0.1;
        private const double ZOOM_MIN = 0.1;
        private const double ZOOM_MAX = 5.0;
        #endregion

        #region events
        public delegate void ZoomChangedEventHandler(object sender, EventArgs e);
        public delegate void CurrentPageChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised whenever the zoom takes a new value, by any of the zoom methods or by a fit.
        /// </summary>
        public event ZoomChangedEventHandler ZoomChanged;
        /// <summary>
        /// Raised when another page becomes the current one, also after a load or a close.
        /// </summary>
        public event CurrentPageChangedEventHandler CurrentPageChanged;
        #endregion

        private ExprdClass _exprd;
        private double _zoom = 1;
        /// <summary>
        /// The fit asked for with keepFitting set; it is applied again after each resize, load and
        /// rotation until a manual zoom replaces it.
        /// </summary>
        private ZoomActionOption _zoomAction = ZoomActionOption.None;
        private bool _screenVisible;

        /// <summary>
        /// When false, opened files are not added to the recent-files list, and the recent-files
        /// menu never offers to remove a missing file.
        /// </summary>
        internal static bool SaveRecentFiles = true;

        public ExprdViewControl()
        {
            _exprd = new ExprdClass();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.AutoScroll = true;
            this.BackColor = SystemColors.AppWorkspace;
        }

        #region properties
        /// <summary>
        /// 1-based number of the shown page; 0 while no document is loaded. A value outside
        /// 0..PagesCount throws (ExprdClass). A new page is shown from its top.
        /// </summary>
        [DefaultValue(0)]
        public int CurrentPage
        {
            get { return _exprd.CurrentPage; }
            set
            {
                if (_exprd.CurrentPage != value)
                {
                    _exprd.CurrentPage = value;
                    this.AutoScrollPosition = new Point(0, 0);
                    this.refreshView();
                    OnCurrentPageChanged();
                }
            }
        }

        public int PagesCount
        {
            get { return _exprd.PagesCount; }
        }

        /// <summary>
        /// Setting a path loads and parses it; an empty string closes the document. Setting the
        /// path already shown (compared without case, as frmMain does) asks whether to load it
        /// again, unless Settings.DisableQuestionReloadFile is set; that flag covers one reload
        /// only and is cleared here. FileReloaded tells whether the file was loaded again.
        /// </summary>
        [DefaultValue("")]
        public string FileName
        {
            get { return _exprd.FileName; }
            set
            {
                FileReloaded = false;
                if (value == null || value.Equals(string.Empty))
                {
                    if (!_exprd.FileName.Equals(string.Empty))
                    {
                        _exprd.clearSearching();
                        _exprd.FileName = string.Empty;
                        this.ScreenVisible = false;
                        this.setPageAfterLoad(0);
                    }
                    return;
                }

                if (string.Equals(_exprd.FileName, value, StringComparison.OrdinalIgnoreCase))
                {
                    bool reload = Settings.DisableQuestionReloadFile || Procedures.ShowQuestion(Questions.reloadFile, MessageBoxButtons.YesNoCancel) == DialogResult.Yes;
                    Settings.DisableQuestionReloadFile = false;
                    if (!reload)
                    {
                        return;
                    }
                    // ExprdClass ignores the name it already holds, so the document is closed
                    // first to have it parsed again; the search goes while its pages are there.
                    _exprd.clearSearching();
                    _exprd.FileName = string.Empty;
                    FileReloaded = true;
                }

                _exprd.clearSearching();
                _exprd.FileName = value;
                if (SaveRecentFiles && !HideFileName)
                {
                    RecentFilesClass.GetInstance().AddFile(value);
                }
                this.setPageAfterLoad(this.PagesCount > 0 ? 1 : 0);
            }
        }

        /// <summary>
        /// True when the last FileName assignment loaded the already shown file again.
        /// </summary>
        [Browsable(false)]
        public bool FileReloaded { get; private set; }

        /// <summary>
        /// The page is painted only while this is set; frmMain sets it after a successful load and
        /// closing the document clears it.
        /// </summary>
        [Browsable(false)]
        public bool ScreenVisible
        {
            get { return _screenVisible; }
            set
            {
                _screenVisible = value;
                this.refreshView();
            }
        }

        [DefaultValue(false)]
        public bool ShowMargins
        {
            get { return _exprd.ShowMargins; }
            set
            {
                _exprd.ShowMargins = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Raw mode: printing sends the input text itself instead of the painted pages.
        /// </summary>
        [DefaultValue(false)]
        public bool UseDotPrinter
        {
            get { return _exprd.UseDotPrinter; }
            set { _exprd.UseDotPrinter = value; }
        }

        /// <summary>
        /// Word wrapping of the parser; it takes effect on the next parse.
        /// </summary>
        [Browsable(false)]
        public bool WordWrap
        {
            get { return ParseFileClass.useWordWrap; }
            set { ParseFileClass.useWordWrap = value; }
        }

        /// <summary>
        /// Colour of the search highlights, kept in Settings.colorFocus.
        /// </summary>
        [Browsable(false)]
        public Color FocusColor
        {
            get { return Settings.colorFocus; }
            set
            {
                Settings.colorFocus = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Set from the command line when the file name must not be shown; such files are kept out
        /// of the recent-files list.
        /// </summary>
        [Browsable(false)]
        public bool HideFileName { get; set; }

        /// <summary>
        /// Zoom factor, 1 = 100 %. Values are kept between ZOOM_MIN and ZOOM_MAX.
        /// </summary>
        [DefaultValue(1D)]
        public double Zoom
        {
            get { return _zoom; }
            set
            {
                double zoom = Math.Max(ZOOM_MIN, Math.Min(ZOOM_MAX, value));
                if (zoom != _zoom)
                {
                    _zoom = zoom;
                    this.refreshView();
                    if (ZoomChanged != null)
                    {
                        ZoomChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        #endregion

        #region loading
        /// <summary>
        /// Parses lines given by the caller (the editor's text). The shown page is kept when the
        /// new document still has it.
        /// </summary>
        internal void LoadLines(ref string[] lines)
        {
            int page = _exprd.CurrentPage;
            _exprd.clearSearching();
            _exprd.LoadLines(ref lines);
            this.setPageAfterLoad(Math.Min(Math.Max(page, 1), this.PagesCount));
        }

        /// <summary>
        /// Parses lines made by the data binding, a new document that is shown from its first page.
        /// </summary>
        internal void LoadLinesDB(ref string[] lines)
        {
            _exprd.clearSearching();
            _exprd.LoadLines(ref lines);
            this.setPageAfterLoad(this.PagesCount > 0 ? 1 : 0);
        }

        /// <summary>
        /// ExprdClass may have reset its page while loading, so the page is set directly and the
        /// event is raised whether or not the number changed.
        /// </summary>
        private void setPageAfterLoad(int page)
        {
            _exprd.CurrentPage = Math.Max(page, 0);
            this.AutoScrollPosition = new Point(0, 0);
            this.refreshView();
            OnCurrentPageChanged();
        }
        #endregion

        #region pages
        internal void firstPage()
        {
            if (this.PagesCount > 0)
            {
                this.CurrentPage = 1;
            }
        }

        internal void previousPage()
        {
            if (this.CurrentPage > 1)
            {
                this.CurrentPage = this.CurrentPage - 1;
            }
        }

        internal void nextPage()
        {
            if (this.CurrentPage < this.PagesCount)
            {
                this.CurrentPage = this.CurrentPage + 1;
            }
        }

        internal void lastPage()
        {
            if (this.PagesCount > 0)
            {
                this.CurrentPage = this.PagesCount;
            }
        }

        /// <summary>
        /// The caller checks the range; a page outside 1..PagesCount throws.
        /// </summary>
        internal void goToPage(int page)
        {
            this.CurrentPage = page;
        }

        /// <summary>
        /// Turns every page between portrait and landscape.
        /// </summary>
        internal void rotate()
        {
            _exprd.rotate();
            this.refreshView();
        }

        private void OnCurrentPageChanged()
        {
            if (CurrentPageChanged != null)
            {
                CurrentPageChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region scrolling
        internal void moveUp()
        {
            this.scrollBy(0, -SCROLL_STEP);
        }

        internal void moveDown()
        {
            this.scrollBy(0, SCROLL_STEP);
        }

        internal void moveLeft()
        {
            this.scrollBy(-SCROLL_STEP, 0);
        }

        internal void moveRight()
        {
            this.scrollBy(SCROLL_STEP, 0);
        }

        /// <summary>
        /// The wheel scrolls the page up and down, by the system's lines per notch times
        /// SCROLL_STEP / 3.
        /// </summary>
        internal void ApplyMouseWheel(MouseEventArgs e)
        {
            int lines = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
            this.scrollBy(0, -lines * SCROLL_STEP / 3);
        }

        /// <summary>
        /// AutoScrollPosition reads negative and is set with positive values.
        /// </summary>
        private void scrollBy(int dx, int dy)
        {
            Point p = this.AutoScrollPosition;
            this.AutoScrollPosition = new Point(-p.X + dx, -p.Y + dy);
            this.Invalidate();
        }
        #endregion

        #region zoom
        internal void zoomIn()
        {
            _zoomAction = ZoomActionOption.Manually;
            this.Zoom = Math.Round(_zoom + ZOOM_STEP, 2);
        }

        internal void zoomOut()
        {
            _zoomAction = ZoomActionOption.Manually;
            this.Zoom = Math.Round(_zoom - ZOOM_STEP, 2);
        }

        internal void setZoomManually(double zoom)
        {
            _zoomAction = ZoomActionOption.Manually;
            this.Zoom = zoom;
        }

        /// <summary>
        /// Zooms so the sheet's width fills the control. With keepFitting the fit is repeated after
        /// each resize, load and rotation until another zoom is chosen; without a page it then
        /// waits for the first one.
        /// </summary>
        internal void zoomFitWidth(bool keepFitting)
        {
            _zoomAction = keepFitting ? ZoomActionOption.ZoomToWidth : ZoomActionOption.Manually;
            this.applyFit(ZoomActionOption.ZoomToWidth);
        }

        /// <summary>
        /// Zooms so the whole sheet's height fits the control; keepFitting as in zoomFitWidth.
        /// </summary>
        internal void zoomFitHeight(bool keepFitting)
        {
            _zoomAction = keepFitting ? ZoomActionOption.ZoomToHeight : ZoomActionOption.Manually;
            this.applyFit(ZoomActionOption.ZoomToHeight);
        }

        /// <summary>
        /// The zoom in whole percent with a percent sign, "150%" for 1.5; frmMain parses it back by
        /// dropping the sign and dividing by 100.
        /// </summary>
        internal string getZoomString()
        {
            return Math.Round(_zoom * 100).ToString() + "%";
        }

        private void applyFit(ZoomActionOption fit)
        {
            SizeF sheet = this.getSheetSizeAtZoom1();
            if (sheet.IsEmpty)
            {
                return;
            }
            // The whole area of the control is measured (it has no border), as scroll bars take
            // from ClientSize on Windows but not under Mono. A fitted width leaves room for the
            // vertical scroll bar that the rest of the sheet needs; a fitted height needs none.
            if (fit == ZoomActionOption.ZoomToWidth)
            {
                int width = this.Width - SystemInformation.VerticalScrollBarWidth;
                this.Zoom = (width - 2 * PAGE_INSET - SHADOW_SIZE - 1) / sheet.Width;
            }
            else
            {
                this.Zoom = (this.Height - 2 * PAGE_INSET - SHADOW_SIZE - 1) / sheet.Height;
            }
        }

        private void applyKeptFit()
        {
            if (_zoomAction == ZoomActionOption.ZoomToWidth || _zoomAction == ZoomActionOption.ZoomToHeight)
            {
                this.applyFit(_zoomAction);
            }
        }
        #endregion

        #region painting
        /// <summary>
        /// Size of the current page's paper in hundredths of an inch, turned for landscape; empty
        /// when no page is shown.
        /// </summary>
        private Size getPaperSize(PageClass page)
        {
            PageSettings settings = page.PageSettings;
            if (settings.Landscape)
            {
                return new Size(settings.PaperSize.Height, settings.PaperSize.Width);
            }
            return new Size(settings.PaperSize.Width, settings.PaperSize.Height);
        }

        private PageClass getShownPage()
        {
            if (!_screenVisible || this.CurrentPage < 1 || this.CurrentPage > this.PagesCount)
            {
                return null;
            }
            return _exprd.GetCurrentPageClass();
        }

        /// <summary>
        /// The sheet's size in screen pixels at zoom 1.
        /// </summary>
        private SizeF getSheetSizeAtZoom1()
        {
            PageClass page = this.getShownPage();
            if (page == null)
            {
                return SizeF.Empty;
            }
            Size paper = this.getPaperSize(page);
            using (Graphics g = this.CreateGraphics())
            {
                return new SizeF(paper.Width * g.DpiX / 100, paper.Height * g.DpiY / 100);
            }
        }

        /// <summary>
        /// Re-applies a kept fit, sets the scroll area to the sheet at the current zoom and
        /// repaints.
        /// </summary>
        private void refreshView()
        {
            this.applyKeptFit();
            SizeF sheet = this.getSheetSizeAtZoom1();
            if (sheet.IsEmpty)
            {
                this.AutoScrollMinSize = Size.Empty;
            }
            else
            {
                this.AutoScrollMinSize = new Size((int)(sheet.Width * _zoom) + 2 * PAGE_INSET + SHADOW_SIZE, (int)(sheet.Height * _zoom) + 2 * PAGE_INSET + SHADOW_SIZE);
            }
            this.Invalidate();
        }

        /// <summary>
        /// Where the sheet's origin lies, less PAGE_INSET: the scroll position, plus the centring
        /// when the sheet is narrower than the control.
        /// </summary>
        private Point getPageOffset(SizeF sheet)
        {
            Point offset = this.AutoScrollPosition;
            int free = this.ClientSize.Width - (int)(sheet.Width * _zoom) - 2 * PAGE_INSET - SHADOW_SIZE;
            if (free > 0)
            {
                offset.X += free / 2;
            }
            return offset;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PageClass page = this.getShownPage();
            if (page == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            Size paper = this.getPaperSize(page);
            SizeF sheet = new SizeF(paper.Width * g.DpiX / 100, paper.Height * g.DpiY / 100);
            Point offset = this.getPageOffset(sheet);
            RectangleF sheetRect = new RectangleF(offset.X + PAGE_INSET, offset.Y + PAGE_INSET, sheet.Width * (float)_zoom, sheet.Height * (float)_zoom);

            g.FillRectangle(Brushes.DimGray, sheetRect.X + SHADOW_SIZE, sheetRect.Y + SHADOW_SIZE, sheetRect.Width, sheetRect.Height);
            g.FillRectangle(Brushes.White, sheetRect);
            g.DrawRectangle(Pens.Black, sheetRect.X, sheetRect.Y, sheetRect.Width, sheetRect.Height);

            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            try
            {
                g.SetClip(sheetRect);
                g.TranslateTransform(sheetRect.X, sheetRect.Y);
                g.ScaleTransform((float)_zoom, (float)_zoom);
                Rectangle bounds = new Rectangle(0, 0, paper.Width, paper.Height);
                Margins m = page.PageSettings.Margins;
                Rectangle marginBounds = new Rectangle(m.Left, m.Top, paper.Width - m.Left - m.Right, paper.Height - m.Top - m.Bottom);
                // Items are placed in hundredths of an inch and scaled by the graphics' DPI, the
                // same path the print jobs take.
                page.PaintAllItems(new PrintPageEventArgs(g, marginBounds, bounds, page.PageSettings));

                // drawMargins works in hundredths of an inch.
                g.PageUnit = GraphicsUnit.Pixel;
                g.ScaleTransform(g.DpiX / 100, g.DpiY / 100);
                _exprd.drawMargins(page.PageSettings, g);
            }
            finally
            {
                g.Restore(state);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.refreshView();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            this.Invalidate();
        }

        /// <summary>
        /// Arrow and page keys reach KeyDown (frmMain's page and scroll shortcuts) instead of
        /// moving the focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
        }

        /// <summary>
        /// In developer mode a double click edits the object under the mouse; PageClass.EditObject
        /// undoes the offset, the inset and the zoom, here the zoom in screen pixels per hundredth
        /// of an inch.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            PageClass page = this.getShownPage();
            if (page != null && Settings.DeveloperMode)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    SizeF sheet = new SizeF(this.getPaperSize(page).Width * g.DpiX / 100, 0);
                    page.EditObject(e.Location, this.getPageOffset(sheet), _zoom * g.DpiX / 100);
                }
            }
        }

        /// <summary>
        /// An object was edited elsewhere; the page is painted again to show it.
        /// </summary>
        internal void UpdateObjectReference(BaseGO obj2edit)
        {
            this.Invalidate();
        }
        #endregion

        #region search
        /// <summary>
        /// A new text is searched on all pages from the current one on and the first page holding
        /// it is shown with the hits highlighted. Searching the same text again shows the next page
        /// that holds it; after the last one the user is asked whether to start again. A text that
        /// is not found is reported by ExprdClass and gives false.
        /// </summary>
        internal bool FindText(string text)
        {
            int page;
            if (_exprd.FoundText && text.Equals(_exprd.TextToSearch))
            {
                page = _exprd.getTextFoundNextPage();
                if (page == -1)
                {
                    if (Procedures.ShowQuestion(Questions.findTextAgain, MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                    {
                        return true;
                    }
                    _exprd.searchAgain();
                    page = _exprd.getTextFoundNextPage();
                }
            }
            else
            {
                _exprd.clearSearching();
                if (!_exprd.findText(text))
                {
                    this.Invalidate();
                    return false;
                }
                page = _exprd.getTextFoundNextPage();
            }
            this.CurrentPage = page;
            this.Invalidate();
            return true;
        }

        internal void ClearSearching()
        {
            _exprd.clearSearching();
            this.Invalidate();
        }
        #endregion

        #region printing
        internal PrintDocument getPrintDocumentAllPages()
        {
            return _exprd.getPrintDocument();
        }

        internal PrintDocument getPrintDocumentCurrentPage()
        {
            return _exprd.getPrintDocumentCurrentPage();
        }

        /// <summary>
        /// Sends the loaded input text (Constants.inputFileText, one line per line) to the chosen
        /// printer as it is, without painting it: on Windows as a RAW spooler job in the input's
        /// encoding, elsewhere as a CUPS job in UTF-8. Returns false when the job was not accepted.
        /// </summary>
        internal bool PrintRawInput(PrinterSettings printerSettings)
        {
            if (Constants.inputFileText == null)
            {
                return false;
            }
            try
            {
                string encoding = Settings.UserSettingsFromFile.Encoding;
                if (encoding == null || encoding.Equals(string.Empty))
                {
                    encoding = Settings.DefaultEncoding;
                }
                StringBuilder text = new StringBuilder();
                foreach (string line in Constants.inputFileText)
                {
                    text.Append(line).Append("\r\n");
                }
                string content = text.ToString();
                if (Settings.ReplaceDiacritic)
                {
                    // Accented letters go as their plain letters: the decomposed text without its marks.
                    content = new string(content.Normalize(NormalizationForm.FormD)
                        .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
                }
                // CUPS's text filter reads UTF-8; the Windows spooler gets the input's encoding.
                bool cups = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;
                byte[] data = (cups ? Encoding.UTF8 : Encoding.GetEncoding(encoding)).GetBytes(content);
                string title = "[" + Settings.ProgramName + "] " + (HideFileName ? string.Empty : Path.GetFileName(this.FileName));
                DebugClass.debugMessage("Print RAW input: " + data.Length.ToString() + " bytes to " + printerSettings.PrinterName);

                if (cups)
                {
                    return RawPrinterCups.Print(printerSettings.PrinterName, title, data);
                }
                return RawPrinterWindows.Print(printerSettings.PrinterName, title, data);
            }
            catch (Exception ex)
            {
                DebugClass.debugError("Print RAW input", ex);
                return false;
            }
        }

        /// <summary>
        /// Raw jobs through the Windows spooler (winspool.drv), data type RAW.
        /// </summary>
        private static class RawPrinterWindows
        {
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            private class DOCINFO
            {
                [MarshalAs(UnmanagedType.LPWStr)] public string pDocName;
                [MarshalAs(UnmanagedType.LPWStr)] public string pOutputFile;
                [MarshalAs(UnmanagedType.LPWStr)] public string pDataType;
            }

            [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
            private static extern bool OpenPrinter(string printerName, out IntPtr hPrinter, IntPtr pDefault);
            [DllImport("winspool.drv", SetLastError = true)]
            private static extern bool ClosePrinter(IntPtr hPrinter);
            [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
            private static extern int StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFO di);
            [DllImport("winspool.drv", SetLastError = true)]
            private static extern bool EndDocPrinter(IntPtr hPrinter);
            [DllImport("winspool.drv", SetLastError = true)]
            private static extern bool StartPagePrinter(IntPtr hPrinter);
            [DllImport("winspool.drv", SetLastError = true)]
            private static extern bool EndPagePrinter(IntPtr hPrinter);
            [DllImport("winspool.drv", SetLastError = true)]
            private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int count, out int written);

            internal static bool Print(string printerName, string title, byte[] data)
            {
                IntPtr hPrinter;
                if (!OpenPrinter(printerName, out hPrinter, IntPtr.Zero))
                {
                    return false;
                }
                bool ok = false;
                try
                {
                    DOCINFO di = new DOCINFO();
                    di.pDocName = title;
                    di.pDataType = "RAW";
                    if (StartDocPrinter(hPrinter, 1, di) != 0)
                    {
                        if (StartPagePrinter(hPrinter))
                        {
                            int written;
                            ok = WritePrinter(hPrinter, data, data.Length, out written) && written == data.Length;
                            EndPagePrinter(hPrinter);
                        }
                        EndDocPrinter(hPrinter);
                    }
                }
                finally
                {
                    ClosePrinter(hPrinter);
                }
                return ok;
            }
        }

        /// <summary>
        /// Jobs through CUPS (libcups, as Mono's own printing uses). The data go in a temporary file
        /// that cupsPrintFile copies to the spool; CUPS picks the filters from the data's type.
        /// </summary>
        private static class RawPrinterCups
        {
            [DllImport("libcups", CharSet = CharSet.Ansi)]
            private static extern int cupsPrintFile(string printer, string filename, string title, int num_options, IntPtr options);

            internal static bool Print(string printerName, string title, byte[] data)
            {
                string file = Path.GetTempFileName();
                try
                {
                    File.WriteAllBytes(file, data);
                    int job = cupsPrintFile(printerName, file, title, 0, IntPtr.Zero);
                    DebugClass.debugMessage("CUPS job: " + job.ToString());
                    return job > 0;
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
        #endregion

        #region export
        internal ExportResult SaveHtml(string folder)
        {
            string error;
            ExportResult result;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                result = Procedures.saveHtmlFile(folder, out error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            showExportError(error);
            return result;
        }

        internal ExportResult SavePdf(string file)
        {
            string error;
            ExportResult result;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                result = Procedures.savePdfFile(file, out error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            showExportError(error);
            return result;
        }

        /// <summary>
        /// The spreadsheet export opens its result itself, so no output file is named.
        /// </summary>
        internal void ExportToExcel()
        {
            string error;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                Procedures.ExportExcel(string.Empty, out error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            showExportError(error);
        }

        private void showExportError(string error)
        {
            if (error != null && !error.Equals(string.Empty))
            {
                Procedures.ShowError(error, MessageBoxButtons.OK);
            }
        }
        #endregion

        /// <summary>
        /// Shows the collected debug messages (modal).
        /// </summary>
        internal void showDebugMessages()
        {
            DebugClass.showDebugMessages();
        }
    }
}
