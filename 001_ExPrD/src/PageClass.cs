/*
 * Models one printed page: it holds the page's graphic objects, its header and footer, and a copy
 * of the printable area taken from page settings shared by all pages. SetPageSettings must run
 * before any page is built, because the constructor copies the static template area and margins
 * that it fills. During printing, PaintAllItems draws the header, the objects shared by all pages,
 * the page's own objects and then the footer, switching the Graphics unit to pixels and restoring
 * it afterwards. The class also serialises the page to XML and maps mouse positions or object ids
 * to an object to edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using System.Drawing.Printing;

using System.Xml;

using System.Windows.Forms;

using ExPrD.Common;
using ExPrD.GObjects;
using ExPrD.Parsing;

using ExPrStD;

using log4net;
using System.Reflection;

namespace ExPrD {
    class PageClass {

        /// <summary>
        /// Logger named after the declaring type; it is used for the template-area debug output.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Application Properties and Variables

        /// <summary>
        /// Objects painted on every page. They are the same instances on each page, so
        /// PaintAllItems sets their page number only for the duration of each paint.
        /// </summary>
        internal static List<BaseGO> ObjectsAllPages = new List<BaseGO>();

        private List<BaseGO> _objects = null;
        /// <summary>
        /// Returns 0 rather than failing when the list has not been created yet.
        /// </summary>
        internal int GObjectsCount {
            get {
                if (_objects != null)
                    return _objects.Count;
                else
                    return 0;
            }
        }

        public int PageNumber { get; private set; } = -1;
        private static PageSettings _pageSettings = null;
        /// <summary>
        /// Every page returns the same static settings object, so a change made through one page is
        /// seen by all of them.
        /// </summary>
        internal PageSettings PageSettings { get { return _pageSettings; } }

        public static void SetPageSettings(PageSettings ps) {
            _pageSettings = ps;
            updatePageCustomAreaTemplate();
        }

        /// <summary>
        /// Template for the custom area. Its location is the top-left margin and its size is the
        /// full page bounds. The margins are subtracted later by GetRealPageWidth and
        /// GetRealPageHeight.
        /// </summary>
        private static RectangleF templatePageCustomArea;
        private static Margins templatePageCustomAreaMargins;

        private static float templateHardMarginX = 10;
        private static float templateHardMarginY = 0;

        /// <summary>
        /// Per-page hard margins. They are subtracted twice in the real width and height, once for
        /// each side.
        /// </summary>
        private float HardMarginX = 10;
        private float HardMarginY = 10;

        /// <summary>
        /// Set only when a header or footer is found. If none is found, the value stays at its
        /// previous value, which is 0 on a new page.
        /// </summary>
        internal double HeaderHeight { get; private set; }
        internal double FooterHeight { get; private set; }

        internal HeaderClass header { get; private set; } = null;
        internal bool HasHeader() {
            return (header != null);
        }
        /// <summary>
        /// Supplies the header_id attribute in GetXmlNode: the header's ID, or an empty string when
        /// the page has no header.
        /// </summary>
        private string getHeaderList() {
            if (HasHeader())
                return header.ID.ToString();
            else
                return string.Empty;
        }

        internal FooterClass footer { get; private set; } = null;
        internal bool HasFooter() {
            return (footer != null);
        }
        private string getFooterList() {
            if (HasFooter())
                return footer.ID.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// NaN signals that there is no footer. GetXmlNode writes this value as text.
        /// </summary>
        internal float GetFooterEntryPointY() {
            if (HasFooter())
                return footer.EntryPoint.Y;
            return Single.NaN;
        }

        /// <summary>
        /// Holds the caller's PageUnit between beforePaint and AfterPaint so that the unit can be
        /// restored.
        /// </summary>
        private GraphicsUnit _screenPageUnit = GraphicsUnit.Display;

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// The header and footer are looked up by page number before the area is copied. The area
        /// copy reads the static template and the margins clone, so SetPageSettings must already
        /// have run.
        /// </summary>
        internal PageClass(int pageNumber) {
            PageNumber = pageNumber;

            UpdateHeader();
            UpdateFooter();

            setPrintableArea();

            _objects = new List<BaseGO>();

            var tsPageCreation = DateTime.Now;
            if (ParseFileClass.EnableTimeAnalysis) {
                DebugClass.debugMessage("ctor PageSettings: " + (DateTime.Now - tsPageCreation).TotalMilliseconds.ToString());
                tsPageCreation = DateTime.Now;
            }

            //     DEBUG AREA
            if (ParseFileClass.EnableTimeAnalysis) {
                // Reads the static settings, so this line also requires SetPageSettings to have
                // been called first.
                DebugClass.debugMessage("Printer name: " + PageSettings.PrinterSettings.PrinterName);
                DebugClass.debugMessage("Page settings: " + PageSettings.ToString());
            }
        }

        /// <summary>
        /// Page-number placeholders in the object are resolved to this page's number when it is
        /// added. The object also gets this page as its parent before it is stored.
        /// </summary>
        internal void addObject(BaseGO obj) {
            if (obj.ContainsPageNumber())
                obj.ReplacePageNumber(PageNumber);

            obj.SetParentPage(this);
            _objects.Add(obj);
        }

        /// <summary>
        /// FindLast returns null when the page has no text object, so callers can receive null.
        /// </summary>
        internal TextGO getLastTextObject() {
            return (TextGO)_objects.FindLast(BaseGO.IsTextGO);
        }

        /// <summary>
        /// Empties the list if it exists, or creates a new one, so the page is always left with a
        /// usable empty list.
        /// </summary>
        internal void clearPage() {
            if (_objects != null)
                _objects.Clear();
            else
                _objects = new List<BaseGO>();
        }

        internal List<BaseGO> getGObjects() { return _objects; }

        #endregion

        #region PAINTING

        /// <summary>
        /// Positions are in hundredths of an inch. Multiplying by Dpi/100 converts them to pixels,
        /// which matches the Pixel unit set in beforePaint. For example, X=50 at DpiX 600 gives 300
        /// px.
        /// </summary>
        private void drawBorderRectangle(RectangleF rectF, Graphics screen, Pen pen) {
            var tl = new PointF(rectF.X * screen.DpiX / 100, rectF.Y * screen.DpiY / 100);
            float x = (rectF.X + rectF.Width) * screen.DpiX / 100;
            float y = (rectF.Y + rectF.Height) * screen.DpiY / 100;
            screen.DrawRectangle(pen, tl.X, tl.Y, x - tl.X, y - tl.Y);
        }

        /// <summary>
        /// The drawing order is header, shared objects, page objects, footer, and then the debug
        /// borders. Any exception is logged instead of thrown, and the finally block always
        /// restores the Graphics unit.
        /// </summary>
        internal void PaintAllItems(PrintPageEventArgs e) {
            try {
                beforePaint(e.Graphics);

                if (header != null) {
                    // A header that does not apply to this page number is looked up again. The
                    // lookup may return null, which is why the value is checked a second time
                    // below.
                    if (!header.IsApplicable(PageNumber))
                        UpdateHeader(); // update with a second header if you don't the first assigned one

                    if (header != null) {
                        header.PaintRectangle(e.Graphics, this);
                        foreach (var obj in header.Objects) {
                            // Header objects are shared by the pages that use the header. The page
                            // number is therefore pinned for this paint and then reset to the
                            // not-set marker.
                            obj.ExplicitPageNumber = this.PageNumber;
                            obj.Paint(e.Graphics, this);
                            obj.ExplicitPageNumber = BaseGO.PAGE_NUMBER_NOT_SET;
                        }
                    }
                }

                foreach (var obj in ObjectsAllPages) {
                    obj.ExplicitPageNumber = this.PageNumber;
                    obj.Paint(e.Graphics, this);
                    obj.ExplicitPageNumber = BaseGO.PAGE_NUMBER_NOT_SET;
                }
                // Objects that belong to the page already had their page number replaced in
                // addObject, so no explicit number is set for them.
                foreach (var obj in _objects) {
                    obj.Paint(e.Graphics, this);
                }

                if (footer != null) {
                    if (!footer.IsApplicable(PageNumber))
                        UpdateFooter(); // update with a second footer if you don't the first assigned one

                    if (footer != null) { // Recheck because new footer can be assigned
                        footer.PaintRectangle(e.Graphics, this);
                        foreach (var obj in footer.Objects) {
                            obj.ExplicitPageNumber = this.PageNumber;
                            obj.Paint(e.Graphics, this);
                            obj.ExplicitPageNumber = BaseGO.PAGE_NUMBER_NOT_SET;
                        }
                    }
                }

                // Optional outlines: the computed custom area, and the printer's printable area
                // taken from the shared settings.
                if (Settings.DrawBorders(GObjectType.PageCustomArea)) {
                    var pen = Settings.DrawBordersPen;

                    RectangleF rectF = getPageCustomAreaRectangle();
                    drawBorderRectangle(rectF, e.Graphics, pen);
                }
                if (Settings.DrawBorders(GObjectType.PagePrintableArea)) {
                    var pen = Settings.DrawBordersPen;

                    drawBorderRectangle(PageSettings.PrintableArea, e.Graphics, pen);
                }
            } catch (Exception ex) {
                DebugClass.debugError("Paint error:", ex);
            } finally {
                AfterPaint(e.Graphics);
            }
        }

        /// <summary>
        /// Starts at the margin corner and uses the real width and height, so the result is the
        /// area left after the margins and the hard margins are removed.
        /// </summary>
        private RectangleF getPageCustomAreaRectangle() {
            return new RectangleF(PageCustomArea.Location, new SizeF(GetRealPageWidth(), GetRealPageHeight()));
        }


        /// <summary>
        /// Saves the caller's unit first. AfterPaint puts it back, and without that step the
        /// caller's Graphics would be left in pixels.
        /// </summary>
        private void beforePaint(Graphics screen) {
            _screenPageUnit = screen.PageUnit; // e.Graphics.PageUnit
            screen.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            screen.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            screen.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            screen.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
        }

        internal virtual void AfterPaint(Graphics screen) {
            screen.PageUnit = _screenPageUnit;
        }
        #endregion

        /// <summary>
        /// Rebuilds the static template from the shared settings. Bounds reflects the current
        /// orientation, which is why SetLandscape and UpdateHeight call this method.
        /// </summary>
        private static void updatePageCustomAreaTemplate() {
            templatePageCustomAreaMargins = _pageSettings.Margins;
            var bounds = _pageSettings.Bounds;
            templatePageCustomArea = new RectangleF(new PointF(templatePageCustomAreaMargins.Left, templatePageCustomAreaMargins.Top), new SizeF(bounds.Width, bounds.Height));
            _log.Debug($"updatePageCustomAreaTemplate [PageSettings.Margins={templatePageCustomAreaMargins}" +
                $", PageSettings.BoundsRectangle={bounds}" +
                $", pageCustomAreaTemplate={templatePageCustomArea}");

            // These template hard-margin values come from the printer settings.
            templateHardMarginX = _pageSettings.HardMarginX;
            templateHardMarginY = _pageSettings.HardMarginY;
        }

        /// <summary>
        /// Adds up the matches found in every text object on this page. Header and footer objects
        /// are not searched. Returns true when at least one match is found.
        /// </summary>
        internal bool findText(string text) {
            int numTextsFound = 0;
            for (int i = 0; i < _objects.Count; i++) {
                if (_objects[i].ObjectType == GObjectType.Text) {
                    numTextsFound += ((TextGO)_objects[i]).findText(text);
                }
            }
            return numTextsFound > 0;
        }

        internal void clearFocusedText() {
            for (int i = 0; i < _objects.Count; i++) {
                if (_objects[i].ObjectType == GObjectType.Text) {
                    ((TextGO)_objects[i]).clearFocusedItems();
                }
            }
        }

        /// <summary>
        /// A page counts as A4 or A5 if the paper name matches or its width and height equal the
        /// configured size. Landscape then selects the variant. Paper that matches neither size
        /// falls back to A4 portrait.
        /// </summary>
        internal PageTypeOption PageType {
            get {
                DebugClass.debugMessage("get PageType");

                if (PageSettings.PaperSize.PaperName.Equals(PaperKind.A4.ToString()) ||
                    (PageSettings.PaperSize.Width == PaperSizeSettings.PaperA4.PaperWidth &&
                    PageSettings.PaperSize.Height == PaperSizeSettings.PaperA4.PaperHeight)) {
                    if (!PageSettings.Landscape)
                        return PageTypeOption.A4_Portrait;
                    return PageTypeOption.A4_Landscape;
                } else if (PageSettings.PaperSize.PaperName.Equals(PaperKind.A4Rotated.ToString()) ||
                    (PageSettings.PaperSize.Width == PaperSizeSettings.PaperA4.PaperWidth &&
                    PageSettings.PaperSize.Height == PaperSizeSettings.PaperA4.PaperHeight)) {
                    if (!PageSettings.Landscape)
                        return PageTypeOption.A4_Portrait;
                    return PageTypeOption.A4_Landscape;
                } else if (PageSettings.PaperSize.PaperName.Equals(PaperKind.A5.ToString()) ||
                    (PageSettings.PaperSize.Width == PaperSizeSettings.PaperA5.PaperWidth &&
                    PageSettings.PaperSize.Height == PaperSizeSettings.PaperA5.PaperHeight)) {
                    if (!PageSettings.Landscape)
                        return PageTypeOption.A5_Portrait;
                    return PageTypeOption.A5_Landscape;
                } else if (PageSettings.PaperSize.PaperName.Equals(PaperKind.A5Rotated.ToString()) ||
                    (PageSettings.PaperSize.Width == PaperSizeSettings.PaperA5.PaperWidth &&
                    PageSettings.PaperSize.Height == PaperSizeSettings.PaperA5.PaperHeight)) {
                    if (!PageSettings.Landscape)
                        return PageTypeOption.A5_Portrait;
                    return PageTypeOption.A5_Landscape;
                }
                return PageTypeOption.A4_Portrait;
            }
        }

        /// <summary>
        /// The per-page copy of the template, filled by setPrintableArea. The layout helpers below
        /// measure from this copy.
        /// </summary>
        public RectangleF PageCustomArea { get; internal set; }
        public Margins PageCustomAreaMargins { get; internal set; }

        /// <summary>
        /// Fetches the header for this page number and registers this page with it. The header
        /// height is updated only when a header is found.
        /// </summary>
        internal void UpdateHeader() {
            header = ParseSettings.GetHeader(PageNumber);

            if (header != null) {
                HeaderHeight = header.Height;
                header.AppendPage(this);
            }
        }

        /// <summary>
        /// Converts hundredths of an inch to device pixels. For example, X=100 at 300 DPI gives
        /// 300.
        /// </summary>
        internal PointF GetScreenPosition(PointF pos, Graphics screen) {
            float x = pos.X * screen.DpiX / 100;
            float y = pos.Y * screen.DpiY / 100;
            return new PointF(x, y);
        }

        internal void UpdateFooter() {
            footer = ParseSettings.GetFooter(PageNumber);
            if (footer != null) {
                FooterHeight = footer.Height;
                footer.AppendPage(this);
            }
        }

        #region XML METHODS

        /// <summary>
        /// Produces a page element with its size and margin attributes, then a settings child, then
        /// the serialised object list, in that order.
        /// </summary>
        internal XmlNode GetXmlNode(XmlDocument xml) {
            // Page node
            XmlNode page = xml.CreateElement("page");

            XmlAttribute xmlAttNumber = xml.CreateAttribute("PageNumber");
            xmlAttNumber.Value = PageNumber.ToString();
            page.Attributes.Append(xmlAttNumber);

            XmlAttribute xmlAttWidth = xml.CreateAttribute("Width");
            xmlAttWidth.Value = PageCustomArea.Width.ToString();
            page.Attributes.Append(xmlAttWidth);

            XmlAttribute xmlAttHeight = xml.CreateAttribute("Height");
            xmlAttHeight.Value = PageCustomArea.Height.ToString();
            page.Attributes.Append(xmlAttHeight);

            XmlAttribute xmlAttMarginLeft = xml.CreateAttribute("MarginLeft");
            xmlAttMarginLeft.Value = PageCustomAreaMargins.Left.ToString();
            page.Attributes.Append(xmlAttMarginLeft);

            XmlAttribute xmlAttMarginRight = xml.CreateAttribute("MarginRight");
            xmlAttMarginRight.Value = PageCustomAreaMargins.Right.ToString();
            page.Attributes.Append(xmlAttMarginRight);

            XmlAttribute xmlAttMarginTop = xml.CreateAttribute("MarginTop");
            xmlAttMarginTop.Value = PageCustomAreaMargins.Top.ToString();
            page.Attributes.Append(xmlAttMarginTop);

            XmlAttribute xmlAttMarginBottom = xml.CreateAttribute("MarginBottom");
            xmlAttMarginBottom.Value = PageCustomAreaMargins.Bottom.ToString();
            page.Attributes.Append(xmlAttMarginBottom);

            // Page setting group node
            XmlNode settings = xml.CreateElement("settings");

            XmlNode xmlPrintableArea = xml.CreateElement("PrintableArea");
            xmlPrintableArea.InnerText = PageSettings.PrintableArea.ToString();
            settings.AppendChild(xmlPrintableArea);

            XmlNode xmlCustomPrintableArea = xml.CreateElement("PageCustomArea");
            xmlCustomPrintableArea.InnerText = PageCustomArea.ToString();
            settings.AppendChild(xmlCustomPrintableArea);

            XmlNode xmlHeaderHeight = xml.CreateElement("HeaderHeight");
            xmlHeaderHeight.InnerText = HeaderHeight.ToString();
            settings.AppendChild(xmlHeaderHeight);

            XmlNode xmlFooterHeight = xml.CreateElement("FooterHeight");
            xmlFooterHeight.InnerText = FooterHeight.ToString();
            settings.AppendChild(xmlFooterHeight);

            // HasHeader and HasFooter are stored as text ("True"/"False"), with the header or
            // footer ID as an attribute that is empty when absent.
            XmlNode xmlHasHeader = xml.CreateElement("HasHeader");
            xmlHasHeader.InnerText = HasHeader().ToString();
            var xmlAttHeader = xml.CreateAttribute("header_id");
            xmlAttHeader.Value = getHeaderList();
            xmlHasHeader.Attributes.Append(xmlAttHeader);
            settings.AppendChild(xmlHasHeader);

            XmlNode xmlHasFooter = xml.CreateElement("HasFooter");
            xmlHasFooter.InnerText = HasFooter().ToString();
            var xmlAttFooter = xml.CreateAttribute("footer_id");
            xmlAttFooter.Value = getFooterList();
            xmlHasFooter.Attributes.Append(xmlAttFooter);
            settings.AppendChild(xmlHasFooter);

            XmlNode xmlFooterEntryPointY = xml.CreateElement("FooterEntryPointY");
            xmlFooterEntryPointY.InnerText = GetFooterEntryPointY().ToString();
            settings.AppendChild(xmlFooterEntryPointY);

            page.AppendChild(settings);
            page.AppendChild(BaseGO.getXmlNodeObjectList(xml, _objects));

            return page;
        }
        #endregion

        #region PAGE setup
        /// <summary>
        /// For example, with the area at X=100 and a real width of 607, the right edge is 707.
        /// </summary>
        internal float GetMaxX() {
            return PageCustomArea.Location.X + GetRealPageWidth();
        }

        internal float GetMaxY() {
            return PageCustomArea.Location.Y + GetRealPageHeight();
        }

        /// <summary>
        /// Example: height 1169 minus top and bottom margins of 100 each and the hard margin of 10
        /// taken twice gives 949.
        /// </summary>
        internal float GetRealPageHeight() {
            return this.PageCustomArea.Height - this.PageCustomAreaMargins.Top - this.PageCustomAreaMargins.Bottom - this.HardMarginY - this.HardMarginY;
        }

        internal float GetRealPageWidth() {
            return this.PageCustomArea.Width - this.PageCustomAreaMargins.Left - this.PageCustomAreaMargins.Right - this.HardMarginX - HardMarginX;
        }

        /// <summary>
        /// The bottom limit for content, raised by the footer's height when a footer exists.
        /// </summary>
        internal float GetMaxYCustomArea() {
            float footerHeight = 0;
            if (HasFooter())
                footerHeight = Convert.ToSingle(footer.Height);
            return GetMaxY() - footerHeight;
        }

        /// <summary>
        /// Writes into the shared static margins, which affects every page, then rebuilds the
        /// template. Pass false to delay copying the template into this page.
        /// </summary>
        internal void UpdateHeight(Margins margins, bool flagSetPrintableArea = true) {
            _pageSettings.Margins.Top = margins.Top;
            _pageSettings.Margins.Bottom = margins.Bottom;
            updatePageCustomAreaTemplate();
            if (flagSetPrintableArea)
                setPrintableArea();
        }

        /// <summary>
        /// Writes the left and right values into the shared margins. Unlike UpdateHeight, this
        /// method does not rebuild the template before the copy.
        /// </summary>
        internal void UpdateWidth(Margins margins, bool flagSetPrintableArea = true) {
            _pageSettings.Margins.Left = margins.Left;
            _pageSettings.Margins.Right = margins.Right;
            if (flagSetPrintableArea)
                setPrintableArea();
        }

        /// <summary>
        /// The margins are cloned so that later changes to the shared template margins do not
        /// change this page's copy.
        /// </summary>
        private void setPrintableArea() {
            this.PageCustomArea = new RectangleF(templatePageCustomArea.Location, templatePageCustomArea.Size); // Only one page (for the now)
            this.PageCustomAreaMargins = (Margins)templatePageCustomAreaMargins.Clone();
        }
        #endregion

        #region Browsing UTILITIES
        /// <summary>
        /// Scales both points to pixels and swaps them when the start lies below the end. Only the
        /// vertical order is changed, so an end point to the left of the start produces a negative
        /// width.
        /// </summary>
        internal RectangleF getRectangleFromPoints(PointF beginPoint, PointF endPoint, float dpiX, float dpiY) {
            var firstPoint = new PointF(beginPoint.X * dpiX / 100, beginPoint.Y * dpiY / 100);
            var lastPoint = new PointF(endPoint.X * dpiX / 100, endPoint.Y * dpiY / 100);

            if (firstPoint.Y > lastPoint.Y) {
                var pointAux = firstPoint;
                firstPoint = lastPoint;
                lastPoint = pointAux;
            }
            return new RectangleF(firstPoint.X, firstPoint.Y, lastPoint.X - firstPoint.X, lastPoint.Y - firstPoint.Y);
        }

        /// <summary>
        /// Columns are spaced 100/CPI hundredths of an inch apart, starting at the area's left
        /// edge. For example, column 11 at 10 CPI lies 100 units, or one inch, to the right.
        /// </summary>
        internal PointF getPositionFromColumn(float currentY, double columnNumber, double CPI) {
            return new PointF(PageCustomArea.X + (Single)((columnNumber - 1) * 100 / CPI), currentY);
        }

        /// <summary>
        /// Rows are spaced 100/LPI apart below yOffset. For example, row 4 at 6 LPI gives yOffset +
        /// 50.
        /// </summary>
        internal PointF getPositionFromRow(float x, double yOffset, double value, double LPI) {
            return new PointF(x, Convert.ToSingle(yOffset + (value - 1) * 100 / LPI));
        }

        internal PointF getPositionStartPageX(float currentY) {
            return new PointF(PageCustomArea.Location.X, currentY);
        }

        /// <summary>
        /// Returns the point one unit inside the right edge given by GetMaxX.
        /// </summary>
        internal PointF getPositionEndPageX(float currentY) {
            return new PointF(GetMaxX() - 1, currentY);
        }

        /// <summary>
        /// Changes orientation for all pages through the shared settings, then rebuilds the
        /// template and this page's copy.
        /// </summary>
        internal void SetLandscape(bool value) {
            _pageSettings.Landscape = value;
            updatePageCustomAreaTemplate();
            setPrintableArea();
        }

        #endregion

        #region Edit UTILITIES
        /// <summary>
        /// Collects every object whose bounding box contains the point, edges included. Overlapping
        /// objects all become candidates.
        /// </summary>
        private void InitCandidates(List<BaseGO> candidates, PointF p, List<BaseGO> objects) {
            foreach (var obj in objects) {
                if (obj.PositionStart.X <= p.X && obj.PositionEnd.X >= p.X && obj.PositionStart.Y <= p.Y && obj.PositionEnd.Y >= p.Y) {
                    candidates.Add(obj);
                }
            }
        }

        /// <summary>
        /// Undoes the scroll offset, a fixed shift of 9 and the zoom. For example, location X 209
        /// with offset 0 at zoom 2 gives 100. Page, header and footer objects are tested, and
        /// BaseGO chooses among the candidates.
        /// </summary>
        internal bool EditObject(Point location, Point lastOffset, double zoomFactor) {
            var candidates = new List<BaseGO>();
            var mouseAbsolutePoint = new PointF(Convert.ToSingle((location.X - lastOffset.X - 9) / zoomFactor), Convert.ToSingle((location.Y - lastOffset.Y - 9) / zoomFactor));
            InitCandidates(candidates, mouseAbsolutePoint, _objects);
            if (HasHeader())
                InitCandidates(candidates, mouseAbsolutePoint, this.header.Objects);
            if (HasFooter())
                InitCandidates(candidates, mouseAbsolutePoint, this.footer.Objects);
            return BaseGO.ResolveCandidates2edit(candidates);
        }

        /// <summary>
        /// Searches page objects first, then the header, then the footer, and stops at the first id
        /// match. Object references are updated only when the edit reports a change.
        /// </summary>
        internal bool EditObject(int objectId) {
            BaseGO selectedObject = null;
            foreach (var obj in _objects) {
                if (obj.ObjectId == objectId) {
                    selectedObject = obj;
                    break;
                }
            }

            if (selectedObject == null && HasHeader()) {
                foreach (var obj in header.Objects) {
                    if (obj.ObjectId == objectId) {
                        selectedObject = obj;
                        break;
                    }
                }
            }

            if (selectedObject == null && HasFooter()) {
                foreach (var obj in footer.Objects) {
                    if (obj.ObjectId == objectId) {
                        selectedObject = obj;
                        break;
                    }
                }
            }

            if (selectedObject != null) {
                var isEdited = selectedObject.EditObject();
                if (isEdited)
                    BaseGO.UpdateObjectReferences(selectedObject);
                return isEdited;
            }

            return false;
        }
        #endregion

        #region TEST AREA
        /// <summary>
        /// Outlines a fixed 200x200 box in red at the corner of the shifted margin bounds.
        /// </summary>
        private void drawRealPageMargins(PrintPageEventArgs e) {
            var rect = getPrinterBoundsRectangle(e);
            e.Graphics.DrawRectangle(Pens.Red, rect.Left, rect.Top, 200, 200);
        }
        /// <summary>
        /// Shifts MarginBounds left and up by the hard margins scaled by 100/Dpi and truncated to
        /// whole numbers. For example, HardMarginX 25 at DpiX 100 shifts the bounds by 25.
        /// </summary>
        public Rectangle getPrinterBoundsRectangle(PrintPageEventArgs e) {
            int offsetX = (int)(e.PageSettings.HardMarginX * 100.0 / e.Graphics.DpiX);
            int offsetY = (int)(e.PageSettings.HardMarginY * 100.0 / e.Graphics.DpiY);

            var bounds = e.MarginBounds;
            bounds.Offset(-offsetX, -offsetY);

            return bounds;
        }
        #endregion
    }
}
