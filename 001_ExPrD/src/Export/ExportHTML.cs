/*
 * Writes the parsed pages as a framed HTML site in an output folder. index.html holds a frameset
 * with header.html on top, list.html on the left and a page frame that starts on page1.html.
 * export clears earlier output, writes the index, then one pageN.html per page, and writes the
 * header and list last because both report which pages were exported or skipped. Each page's
 * graphic objects become absolutely positioned elements measured from the page's custom area, and
 * images and barcodes are stored in an img subfolder. The page lists, image name map, barcode
 * counter and currentPage are instance state that each export resets or refreshes.
 */
using System;
using System.Collections.Generic;
using ExPrD.Parsing;
using System.Windows.Forms;
using System.IO;
using ExPrD.GObjects;
using System.Drawing;
using MessagingToolkit.QRCode.Codec;
using System.Text;
using System.Drawing.Imaging;
using System.Globalization;

namespace ExPrD.Export
{
    class ExportHTML : ExportBase
    {

        /// <summary>
        /// Resolution the output is sized for: page sizes are scaled by DPI_HTML/100, and border
        /// widths are scaled from ParseFileClass.currentDPI to this value.
        /// </summary>
        private const float DPI_HTML = 96f;
        /// <summary>
        /// Name of the frame that list links open in, and the prefix of every page file name, which
        /// cleanOutputDir uses to find old page files.
        /// </summary>
        private const string FRAME_NAME_TO_OPEN_PAGE = "page";

        private string _outputDir = String.Empty;
        /// <summary>
        /// Page total copied from ParseSettings at the start of export; page titles use it for
        /// their "[n/N]" suffix.
        /// </summary>
        private int _pagesCount;
        /// <summary>
        /// Pages whose export threw while ExportSettings.ignoreMinorErrors was on. They are listed
        /// in list.html and counted in header.html, and the list is cleared at the start of each
        /// export.
        /// </summary>
        private List<int> _skippedPages;
        /// <summary>
        /// Pages written successfully, in ascending order; list.html links only to these.
        /// </summary>
        private List<int> _exportedPages;
        /// <summary>
        /// Page being written. createHtmlPageFile sets it before exporting objects, because
        /// getCssPosition and barcode image creation read it.
        /// </summary>
        private PageClass currentPage;
        /// <summary>
        /// Running number for barcode image files. It is reset per export and rises for every
        /// barcode object, including ones that produce no image, so file numbers can have gaps.
        /// </summary>
        private int _barcodesCount;
        /// <summary>
        /// The name in the img folder of each image file copied there in this export.
        /// </summary>
        private Dictionary<String, String> _imageFiles = new Dictionary<String, String>();
        /// <summary>
        /// Format of saved barcode images; getBarcodeDiv picks the file extension and encoder from
        /// it.
        /// </summary>
        private static ImageFormat BARCODE_IMG_FORMAT = ImageFormat.Bmp;

        internal ExportHTML() : base() { }
        /// <summary>
        /// Loads pages from filename only when none are parsed yet.
        /// </summary>
        internal ExportHTML(String filename) : this()
        {
            this.parseFileForExport(filename);
        }
        internal override void export(String outputDir)
        {
            try
            {
                // Per-export state is reset first so a reused exporter carries no barcode numbers
                // or image names over from an earlier run.
                this._barcodesCount = 0;
                this._imageFiles.Clear();
                this._outputDir = outputDir;
                this._pagesCount = ParseSettings.PagesCount;
                // A failed cleanup is only logged; the export goes on and overwrites the files it
                // writes.
                try
                {
                    this.cleanOutputDir();
                }
                catch (Exception e)
                {
                    DebugClass.debugError("HTML clean ouput dir: ", e);
                }
                // Existing lists are cleared rather than replaced; a new list's capacity is the
                // page count.
                if (this._skippedPages == null)
                {
                    this._skippedPages = new List<int>(this._pagesCount);
                }
                else
                {
                    this._skippedPages.Clear();
                }
                if (this._exportedPages == null)
                {
                    this._exportedPages = new List<int>(this._pagesCount);
                }
                else
                {
                    this._exportedPages.Clear();
                }

                // index.html does not depend on page results, so it is written first, and it
                // always points the page frame at page1.html.
                this.createHtmlIndexFile();

                // Pages are numbered from 1 here; createHtmlPageFile converts to the zero-based
                // index that ParseSettings.getPage takes.
                for (int pageNumber = 1; pageNumber <= this._pagesCount; pageNumber++)
                {
                    try
                    {
                        this.createHtmlPageFile(pageNumber);
                        this._exportedPages.Add(pageNumber);
                    }
                    catch (Exception e)
                    {
                        // With ignoreMinorErrors the failing page is recorded and the loop goes
                        // on; otherwise the exception reaches the outer catch. For example, 5
                        // pages with page 3 failing give exported [1,2,4,5], skipped [3] and
                        // RESULT_MISTAKES.
                        DebugClass.debugError("HTML export page " + pageNumber.ToString() + ": ", e);
                        if (ExportSettings.ignoreMinorErrors)
                            this._skippedPages.Add(pageNumber);
                        else
                            throw e;
                    }
                }
                // Header and list come after the loop because both read the exported and skipped
                // lists.
                this.createHtmlHeaderFile();
                this.createHtmlListFile();

                if (this._skippedPages.Count > 0)
                    this.exportStatus = ExportResult.RESULT_MISTAKES;
                else
                    this.exportStatus = ExportResult.RESULT_OK;
            }
            catch (Exception e)
            {
                DebugClass.debugError("HTML export error: ", e);
                // Any error reaching here, including a rethrown page error, ends the export as
                // RESULT_FAILED with the exception text as ExportMessage.
                this.exportStatus = ExportResult.RESULT_FAILED;
                this.ExportMessage = e.Message;
            }
        }
        private void createHtmlIndexFile()
        {
            using (FileStream fs = new FileStream(this._outputDir + "\\" + "index.html", FileMode.Create, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(Settings.DefaultEncoding)))
            {
                // The frameset doctype is written here, so createHtmlHeader is told not to add the
                // transitional one.
                this.insertFramesetDoctype(sw);
                this.createHtmlHeader(sw, false, false, 0);
                // Layout: a 150-pixel header row on top, then a 150-pixel list column beside the
                // page frame.
                sw.WriteLine("<frameset rows=\"150,*\">");
                sw.WriteLine("<frame src=\"header.html\" name=\"header\" />");
                sw.WriteLine("<frameset cols=\"150,*\" >");
                sw.WriteLine("<frame src=\"list.html\" name=\"list\" />");
                sw.WriteLine("<frame src=\"page1.html\" name=\"" + FRAME_NAME_TO_OPEN_PAGE + "\" />");
                sw.WriteLine("</frameset>");
                sw.WriteLine("<noframes><body><p>This page uses frames, but your browser doesn't support them.</p></body></noframes>");
                sw.WriteLine("</frameset>");
                sw.WriteLine("</html>");
            }
        }
        private void createHtmlListFile()
        {
            using (FileStream fs = new FileStream(this._outputDir + "\\" + "list.html", FileMode.Create, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(Settings.DefaultEncoding)))
            {
                this.createHtmlHeader(sw, true, true, 0);
                sw.WriteLine("<body>");
                // The skipped-pages section appears only when at least one page failed.
                if (this._skippedPages.Count > 0)
                {
                    sw.WriteLine("<h3 style=\"margin: 0px\">Vynechané strany</h3>");
                    sw.WriteLine("<ul>");
                    for (int i = 0; i < this._skippedPages.Count; i++)
                    {
                        sw.WriteLine("<li>Strana " + this._skippedPages[i].ToString() + "</li>");
                    }
                    sw.WriteLine("</ul>");
                }
                sw.WriteLine("<h3 style=\"margin: 0px\">Exportované strany</h3>");
                sw.WriteLine("<ul>");
                for (int i = 0; i < this._exportedPages.Count; i++)
                {
                    // The link matches the file name createHtmlPageFile writes; for example, page
                    // 4 links to page4.html in the page frame.
                    String pageFileName = FRAME_NAME_TO_OPEN_PAGE + this._exportedPages[i].ToString() + ".html";
                    sw.WriteLine("<li><a href=\"" + pageFileName + "\" target=\"" + FRAME_NAME_TO_OPEN_PAGE + "\">Strana " + this._exportedPages[i].ToString() + "</a></li>");
                }
                sw.WriteLine("</ul>");
                sw.WriteLine("</body></html>");
            }
        }

        private void createHtmlHeaderFile()
        {
            using (FileStream fs = new FileStream(this._outputDir + "\\" + "header.html", FileMode.Create, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(Settings.DefaultEncoding)))
            {
                // header.html is not among the names cleanOutputDir removes, so an older copy is
                // replaced here through FileMode.Create.
                this.createHtmlHeader(sw, true, true, 0);
                sw.WriteLine("<body>");
                sw.WriteLine("<table border=\"1px\" cellpadding=\"2\" cellspacing=\"0\" class=\"summary\" width=\"100%\">");
                sw.WriteLine("<tr><td class=\"td1\">Informácia</td><td align=\"center\"><b>" + Settings.Title + "</b></td></tr>");
                // The input file link is a file URL built from the full path, with backslashes
                // turned into slashes and spaces into %20; other characters are left as they are.
                sw.WriteLine("<tr><td class=\"td1\">Vstupný súbor:</td><td align=\"center\"><a href=\"file:///" + Path.GetFullPath(Settings.InputFileName).Replace("\\", "/").Replace(" ", "%20") + "\" target=\"" + FRAME_NAME_TO_OPEN_PAGE + "\">" + Settings.InputFileName + "</a></td></tr>");
                sw.WriteLine("<tr><td class=\"td1\">Dátum exportu:</td><td align=\"center\"><b>" + DateTime.Now.ToString() + "</b></td></tr>");
                // Shows exported pages against the total, for example 4 of 5, and adds the skipped
                // count when any page failed.
                sw.Write("<tr><td class=\"td1\">Počet vygenerovaných strán:</td><td align=\"center\"><b>" + this._exportedPages.Count.ToString() + "</b>&nbsp;z&nbsp;" + this._pagesCount.ToString());
                if (this._skippedPages.Count > 0)
                    sw.Write("&nbsp;(Počet vynechaných strán:&nbsp;<b>" + this._skippedPages.Count.ToString() + "</b>)");
                sw.WriteLine("</td></tr>");
                sw.WriteLine("<tr><td class=\"td1\">Vytvorené programom:</td><td align=\"center\"><a href=\"mailto:author@vendor.example?subject=" + Settings.ProgramName + "\" target=\"_blank\"><b>" + Settings.ProgramName + "</b></a></td></tr></table>");
                sw.WriteLine("</body></html>");
            }
        }

        private void createHtmlPageFile(int pageNumber)
        {
            using (FileStream fs = new FileStream(this._outputDir + "\\" + "page" + pageNumber.ToString() + ".html", FileMode.Create, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(Settings.DefaultEncoding)))
            {
                // Page files get the doctype but not the shared style, and their title carries the
                // page number.
                this.createHtmlHeader(sw, false, true, pageNumber);
                sw.Write("<body style=\"border: 0px solid black; width: ");
                // currentPage must be set before any object is exported, since every position is
                // computed against its custom area.
                this.currentPage = ParseSettings.getPage(pageNumber - 1);
                // Landscape swaps the two sides, and each side is scaled by 96/100; for example, a
                // width of 850 becomes 816 px.
                if (ParseFileClass.orientationLandscape == true)
                    sw.WriteLine(getFloatString(this.currentPage.PageCustomArea.Height * DPI_HTML / 100f) + "px" + ";height: " + getFloatString(this.currentPage.PageCustomArea.Width * DPI_HTML / 100f) + "px;\">");
                else
                    sw.WriteLine(getFloatString(this.currentPage.PageCustomArea.Width * DPI_HTML / 100f) + "px" + ";height: " + getFloatString(this.currentPage.PageCustomArea.Height * DPI_HTML / 100f) + "px;\">");

                // Objects are written in the order getGObjects returns them, so where absolutely
                // positioned elements overlap, later ones are drawn on top.
                foreach (var item in this.currentPage.getGObjects())
                {
                    exportGObjectToHtml(item, sw);
                }

                sw.WriteLine("</body></html>");
            }
        }
        private void insertFramesetDoctype(StreamWriter writer)
        {
            if (writer == null)
                return;
            writer.WriteLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Frameset//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-frameset.dtd\">");
        }
        /// <summary>
        /// Writes the opening html and head with charset, generator and author meta tags.
        /// insertStyle adds the table and colour rules used by the header and list, and
        /// insertDoctype adds the transitional doctype.
        /// </summary>
        private void createHtmlHeader(StreamWriter writer, bool insertStyle, bool insertDoctype, int page)
        {
            if (writer == null)
                return;
            if (insertDoctype)
                writer.WriteLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            writer.WriteLine("<html>\n<head>\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + Settings.DefaultEncoding + "\"/>");
            writer.WriteLine("<meta name=\"generator\" content=\"ExPrint 1.0\"/>");
            writer.WriteLine("<meta name=\"author\" content=\"" + Environment.UserName + "\"/>");

            if (insertStyle)
                writer.WriteLine("<style type=\"text/css\"><!-- .td1 { width: 200px }\n body {background-color:#CCCCFF;}\nth {background-color:#333399; color: #CCCCFF;}--></style>");

            // Page 0 gives the plain title, and a page from 1 to _pagesCount adds a suffix such as
            // "[2/5]"; any other value writes no title line.
            if (page == 0)
                writer.WriteLine("<title>" + escapeTags(Settings.Title) + "</title>\n</head>");
            else if ((page > 0) && (page <= this._pagesCount))
                writer.WriteLine("<title>" + escapeTags(Settings.Title) + " [" + page.ToString() + "/" + this._pagesCount.ToString() + "]</title>\n</head>");
            writer.WriteLine("<!--\n\tCreated by ExPrint 1.0\n\t" + DateTime.Today.ToShortDateString() + "\n-->\n");
        }


        private void exportGObjectToHtml(BaseGO obj, StreamWriter writer)
        {
            // Object types not listed here produce no output.
            switch (obj.ObjectType)
            {
                case GObjectType.Text:
                    TextGO textValue = ((TextGO)obj);
                    // Text has < and > escaped and spaces turned into &nbsp; so runs of spaces
                    // keep their width. The closing tag matches the a or div that getTextDiv
                    // opened.
                    if (textValue.IsLink)
                        writer.WriteLine(getTextDiv(ref textValue) + textValue.Text.Replace("<", "&lt;").Replace(">", "&gt;").Replace(" ", "&nbsp;") + "</a>");
                    else
                        writer.WriteLine(getTextDiv(ref textValue) + textValue.Text.Replace("<", "&lt;").Replace(">", "&gt;").Replace(" ", "&nbsp;") + "</div>");
                    break;
                case GObjectType.Image:
                    ImageGO imageGO = ((ImageGO)obj);
                    exportImageGO(imageGO, writer, true);
                    break;
                case GObjectType.Rectangle:
                    RectangleGO rectGO = ((RectangleGO)obj);
                    writer.WriteLine(getRectangleDiv(ref rectGO));
                    break;
                case GObjectType.FillRectangle:
                    FillRectangleGO rectFillGO = ((FillRectangleGO)obj);
                    writer.WriteLine(getFilledRectangleDiv(ref rectFillGO));
                    break;
                case GObjectType.Line:
                    LineGO lineGO = ((LineGO)obj);
                    
                    // Only horizontal lines, with equal start and end Y, are written; vertical and
                    // sloped lines produce nothing.
                    if (lineGO.PositionEnd.Y == lineGO.PositionStart.Y)
                    {
                        writer.WriteLine(this.getLineDiv(ref lineGO));
                    }
                    break;
                case GObjectType.Barcode:
                    BarcodeGO barcodeGO = ((BarcodeGO)obj);
                    // The counter rises before getBarcodeDiv runs, so the first barcode file is
                    // barcode1.
                    this._barcodesCount++;
                    String currentDiv = getBarcodeDiv(ref barcodeGO);
                    // An empty result means the barcode had no value or no image, and nothing is
                    // written.
                    if (currentDiv != String.Empty)
                        writer.WriteLine(currentDiv);
                    break;
            }
        }
        private String getBarcodeDiv(ref BarcodeGO barcodeGO)
        {
            Image img = null;

            // A barcode with no first value, or one for which no image object can be built on the
            // current page, produces no element.
            if (barcodeGO.BarcodeFirstValue.Equals(String.Empty))
                return String.Empty;
            ImageGO imageGO = barcodeGO.GetImageGO(this.currentPage);
            if (imageGO == null)
                return String.Empty;
            img = imageGO.getImage();

            if (img != null)
            {
                // CreateDirectory returns the existing img folder when it is already there, so
                // calling it for each barcode is harmless.
                DirectoryInfo dirInfo = Directory.CreateDirectory(this._outputDir + "\\" + "img");
                string barcodeFileName = "barcode" + this._barcodesCount.ToString();
                string fileToSave = this._outputDir + "/" + "img" + "/";

                ImageCodecInfo encodeInfoForFile = null;
                // The extension follows BARCODE_IMG_FORMAT. Only JPEG and PNG look up an explicit
                // encoder, which is then asked for 24-bit colour depth.
                if (BARCODE_IMG_FORMAT == ImageFormat.Bmp)
                    barcodeFileName += ".bmp";
                else if (BARCODE_IMG_FORMAT == ImageFormat.Jpeg)
                {
                    barcodeFileName += ".jpg";
                    encodeInfoForFile = GetEncoderInfo("image/jpeg");
                }
                else if (BARCODE_IMG_FORMAT == ImageFormat.Png)
                {
                    barcodeFileName += ".png";
                    encodeInfoForFile = GetEncoderInfo("image/png");
                }
                // Without an encoder, whether the format is Bmp or no codec matched, the image
                // goes through the plain Image.Save overload.
                if (encodeInfoForFile != null)
                {
                    System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.ColorDepth;
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);
                    EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 24L);
                    myEncoderParameters.Param[0] = myEncoderParameter;
                    img.Save(fileToSave + barcodeFileName, encodeInfoForFile, myEncoderParameters);
                }
                else
                {
                    img.Save(fileToSave + barcodeFileName);
                }

                string barcodeCssPosition = getCssPosition(barcodeGO.PositionStart);
                // Pixel sizes go through Procedures.GetSizeForDPI with 300 as the source
                // resolution and DPI_HTML as the target.
                float width = Procedures.GetSizeForDPI(img.Width, 300f, DPI_HTML);
                float height = Procedures.GetSizeForDPI(img.Height, 300f, DPI_HTML);

                return "<img src=\"img/" + barcodeFileName + "\" width=\"" + getFloatString(width) + "\" height=\"" + getFloatString(height) + "\" style=\"" + barcodeCssPosition + "\" alt=\"" + barcodeFileName + "\"/>";
            }
            return String.Empty;
        }

        /// <summary>
        /// Searches the installed encoders for the given MIME type and returns null when none
        /// matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (int j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        private String getImageDiv(ref ImageGO imageGO)
        {
            String imageCssPosition = getCssPosition(imageGO.PositionStart);
            float width = Math.Abs(imageGO.PositionEnd.X - imageGO.PositionStart.X);
            float height = Math.Abs(imageGO.PositionEnd.Y - imageGO.PositionStart.Y);
            Image img = imageGO.getImage();
            /* when size of image expanded (for preview) is set, 
             * image could be larger than defined,
             * we need to resize */
            float widthRatio = Math.Max(1f, img.Width / width);
            float heightRatio = Math.Max(1f, img.Height / height);
            // The larger ratio shrinks both sides alike and is never below 1, so small images are
            // not enlarged. A 400×200 image in a 200×200 box gives ratios 2 and 1 and is written
            // as 200×100.
            float ratio = Math.Max(widthRatio, heightRatio);

            String localName;
            // Paths copied earlier are looked up for their possibly renamed local name; otherwise
            // the bare file name is used.
            if (!this._imageFiles.TryGetValue(imageGO.FileName, out localName))
                localName = Path.GetFileName(imageGO.FileName);

            return "<img src=\"img/" + localName + "\" width=\"" + getFloatString(img.Width / ratio) + "\" height=\"" + getFloatString(img.Height / ratio) + "\" style=\"" + imageCssPosition + "\" alt=\"" + localName + "\"/>";
        }
        private void copyImageLocally(String path)
        {
            // Errors are only logged, so a failed copy still leaves the img tag to be written by
            // getImageDiv.
            try
            {
                DirectoryInfo dirInfo = Directory.CreateDirectory(this._outputDir + "\\" + "img");

                // An image of the same name from another folder gets a name of its own.
                String localName;
                if (!this._imageFiles.TryGetValue(path, out localName))
                {
                    localName = Path.GetFileName(path);
                    // Different folders with the same file name get numbered names: C:\a\logo.png
                    // becomes logo.png, then C:\b\logo.png becomes logo_1.png. The same path used
                    // again reuses its name.
                    for (int i = 1; this._imageFiles.ContainsValue(localName); i++)
                        localName = Path.GetFileNameWithoutExtension(path) + "_" + i.ToString() + Path.GetExtension(path);
                    this._imageFiles.Add(path, localName);
                }
                string localFile = this._outputDir + "\\" + "img" + "\\" + localName;
                // A file already in img is not copied again, so an image used on several pages is
                // copied once.
                if (!File.Exists(localFile))
                    File.Copy(path, localFile);
            }
            catch (Exception e)
            {
                DebugClass.debugError("Export HTML - copy image locally: ", e);
            }
        }
        private void createImageLocally(ImageGO image)
        {
            try
            {
                DirectoryInfo dirInfo = Directory.CreateDirectory(this._outputDir + "\\" + "img");

                string localFileName = Path.GetTempFileName();
                string localFilePath = this._outputDir + "\\" + "img" + "\\" + localFileName;
                if (!File.Exists(localFilePath))
                {
                    System.Drawing.Image img = image.getImage();
                    img.Save(localFilePath);
                }
            }
            catch (Exception e)
            {
                DebugClass.debugError("Export HTML - create image locally: ", e);
            }
        }
        private String getLineDiv(ref LineGO lineGO)
        {
            String lineCssPosition;
            // Positioning starts from the end point with the smaller X, so the rule begins at the
            // line's left end.
            if (lineGO.PositionEnd.X < lineGO.PositionStart.X)
                lineCssPosition = getCssPosition(lineGO.PositionEnd);
            else
                lineCssPosition = getCssPosition(lineGO.PositionStart);
            // Width is the absolute X distance between the ends; size is the Y distance, which is
            // 0 for the horizontal lines exported here.
            String lineWidth = "width=\"" + getFloatString(Math.Abs(lineGO.PositionEnd.X - lineGO.PositionStart.X)) + "\" ";
            String lineHeight = "size=\"" + getFloatString(Math.Abs(lineGO.PositionEnd.Y - lineGO.PositionStart.Y)) + "\" ";
            return "<hr style=\"margin:0px; padding:0px;" + lineCssPosition + "\" " + lineWidth + lineHeight + "/>";
        }
        private String getRectangleDiv(ref RectangleGO rectGO)
        {
            String rectPosCss = getCssPosition(rectGO.PositionStart);
            // Sizes are end minus start without Abs, so PositionStart is expected to be the
            // top-left corner.
            String rectWidthCss = "width: " + getFloatString(rectGO.PositionEnd.X - rectGO.PositionStart.X) + "px; ";
            String rectHeightCss = "height: " + getFloatString(rectGO.PositionEnd.Y - rectGO.PositionStart.Y) + "px; ";
            // Border width is scaled from currentDPI to 96 and rounded; for example, 3 at 300 dpi
            // gives 0.96, written as 1px.
            String borderColorCss = "border: " + getFloatString(rectGO.BorderWidth * DPI_HTML / ParseFileClass.currentDPI) + "px solid " + getRgbColor(rectGO.Color) + "; ";
            return "<div style=\"" + rectPosCss + rectWidthCss + rectHeightCss + borderColorCss + "\">&nbsp;</div>";
        }

        private String getFilledRectangleDiv(ref FillRectangleGO rectGO)
        {
            String rectPosCss = getCssPosition(rectGO.PositionStart);
            String rectWidthCss = "width: " + getFloatString(rectGO.PositionEnd.X - rectGO.PositionStart.X) + "px; ";
            String rectHeightCss = "height: " + getFloatString(rectGO.PositionEnd.Y - rectGO.PositionStart.Y) + "px; ";

            String borderColorCss = getRgbColor(rectGO.BorderColor);
            String borderWidthCss;
            // Each side takes its own width from Borders, and all four sides share one colour.
            borderWidthCss = "border-bottom: " + getFloatString(rectGO.Borders.Bottom * DPI_HTML / ParseFileClass.currentDPI) + "px solid " + borderColorCss + "; ";
            borderWidthCss += "border-top: " + getFloatString(rectGO.Borders.Top * DPI_HTML / ParseFileClass.currentDPI) + "px solid " + borderColorCss + "; ";
            borderWidthCss += "border-left: " + getFloatString(rectGO.Borders.Left * DPI_HTML / ParseFileClass.currentDPI) + "px solid " + borderColorCss + "; ";
            borderWidthCss += "border-right: " + getFloatString(rectGO.Borders.Right * DPI_HTML / ParseFileClass.currentDPI) + "px solid " + borderColorCss + "; ";

            String backgroundColorCss = "background-color: " + getRgbColor(rectGO.Color) + "; ";
            return "<div style=\"" + rectPosCss + rectWidthCss + rectHeightCss + borderWidthCss + backgroundColorCss + "\">&nbsp;</div>";
        }
        private String getCssPosition(System.Drawing.PointF position)
        {
            // Coordinates are shifted to the custom area's origin but not rescaled. For example,
            // point (120, 80) with the area at (20, 30) gives top 50px and left 100px.
            return "position: absolute; top: " + getFloatString(position.Y - this.currentPage.PageCustomArea.Y) + "px; left: " + getFloatString(position.X - this.currentPage.PageCustomArea.X) + "px; ";
        }
        private String getRgbColor(Color color)
        {
            // The alpha channel is dropped.
            return "rgb(" + color.R.ToString() + "," + color.G.ToString() + "," + color.B.ToString() + ")";
        }
        private static String getFloatString(float number)
        {
            // Rounds to a whole number and uses '.' wherever the culture has another decimal
            // separator, so CSS values do not depend on locale; for example, 12.6 becomes "13".
            if (NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != '.')
                return Math.Round(number, 0).ToString().Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0], '.');
            else
                return Math.Round(number, 0).ToString();
        }
        private String getTextDiv(ref TextGO textGO)
        {
            String positionDef = "text-align:left; ";
            String widthDef = String.Empty;
            String positionPointDef = getCssPosition(textGO.PositionStart);
            String fontColorDef = String.Empty;
            String fontDef = ("font-family: " + textGO.TextFont.FontFamily.Name + "; font-size:" + getFloatString(textGO.TextFont.SizeInPoints) + "pt; ");
            String backgroundColorDef = String.Empty;
            String textStyleDef = String.Empty;

            // Black text gets no colour rule and keeps the default.
            if (textGO.Color != Color.Black)
                fontColorDef = "color: " + getRgbColor(textGO.Color) + "; ";

            // Right-aligned and centred text get a width equal to the object's span so the
            // alignment has a box to work in; left-aligned text has no width.
            if (textGO.TextAlign == TextAlign.Right)
            {
                positionDef = "text-align:right; ";
                widthDef = "width: " + getFloatString(textGO.PositionEnd.X - textGO.PositionStart.X) + "px; ";
            }
            else if (textGO.TextAlign == TextAlign.Center)
            {
                positionDef = "text-align:center; ";
                widthDef = "width: " + getFloatString(textGO.PositionEnd.X - textGO.PositionStart.X) + "px; ";
            }

            if (textGO.TextFont.Underline)
                textStyleDef = "text-decoration: underline; ";
            // Strikeout replaces the rule with a combined one, because a second text-decoration
            // would override the underline.
            if (textGO.TextFont.Strikeout)
                textStyleDef = textGO.TextFont.Underline ? "text-decoration: underline line-through; " : "text-decoration: line-through; ";
            if (textGO.TextFont.Bold)
                textStyleDef += "font-weight: bold; ";

            String textRes;
            if (textGO.IsLink)
                textRes = "<a style=\"" + positionDef + widthDef + positionPointDef + fontColorDef + fontDef + backgroundColorDef + textStyleDef + "\" href=\"" + getLinkHref(textGO.Text) + "\">";
            else
                textRes = "<div style=\"" + positionDef + widthDef + positionPointDef + fontColorDef + fontDef + backgroundColorDef + textStyleDef + "\">";
            return textRes;
        }

        /// <summary>
        /// Creates the output folder if it is missing. It then removes the top-level main.html,
        /// index.html and list.html, any .html starting with the page prefix, and the img folder.
        /// </summary>
        private void cleanOutputDir()
        {
            List<String> fileNamesToCompare = new List<string>();
            fileNamesToCompare.Add("main.html");
            fileNamesToCompare.Add("index.html");
            fileNamesToCompare.Add("list.html");

            DirectoryInfo dirInfo = Directory.CreateDirectory(this._outputDir);
  
            foreach (FileInfo file in dirInfo.GetFiles("*.html", SearchOption.TopDirectoryOnly))
            {
                // The prefix match also removes any other .html file in the folder whose name
                // begins with "page".
                if (fileNamesToCompare.Contains(file.Name) || file.Name.StartsWith(FRAME_NAME_TO_OPEN_PAGE))
                    file.Delete();
            }
            // Only the folder of the images and barcodes this export writes; the user's other
            // folders stay.
            foreach (DirectoryInfo dir in dirInfo.GetDirectories("img"))
            {
                Directory.Delete(dir.FullName, true);
            }
        }
        private String escapeTags(String input)
        {
            // Only angle brackets are escaped; page titles use this.
            return input.Replace("<", "&lt;").Replace(">", "&gt;");
        }

        private static String getLinkHref(String link)
        {
            // The scheme is the text before the first colon with whitespace and control characters
            // removed, compared without case. "java script:x" is therefore still seen as
            // javascript and replaced by "#".
            int colon = link.IndexOf(':');
            if (colon >= 0)
            {
                StringBuilder scheme = new StringBuilder();
                for (int i = 0; i < colon; i++)
                {
                    if (!Char.IsWhiteSpace(link[i]) && !Char.IsControl(link[i]))
                        scheme.Append(link[i]);
                }
                String schemeName = scheme.ToString();
                if (schemeName.Equals("javascript", StringComparison.OrdinalIgnoreCase) || schemeName.Equals("vbscript", StringComparison.OrdinalIgnoreCase))
                    return "#";
            }
            // Every other value, including one without a colon, is HTML-encoded so that quotes and
            // ampersands cannot end the href attribute.
            return System.Net.WebUtility.HtmlEncode(link);
        }

        private void exportImageGO(ImageGO image, StreamWriter writer, bool copy)
        {
            // Images without data are skipped; copy chooses between copying the source file and
            // saving the loaded image.
            if ((image != null) && (image.hasImage))
            {
                if (copy)
                    copyImageLocally(image.FileName);
                else
                    createImageLocally(image);
                writer.WriteLine(getImageDiv(ref image));
            }
        }
    }
}
