/*
 * Renders parsed pages into a PDF with iTextSharp, drawing visible objects straight onto the
 * writer's direct content. The constructor parses the input file into ParseSettings. Export then
 * takes the page size and margins from the first page and opens the writer, encrypting it when
 * ExportSettings holds a password. After registering fonts it draws each page's header, body and
 * footer objects in that order, with a page break after each page. Coordinates pass through
 * getPositionX and getPositionY, which scale by factors from setCompression, so _pageRectangle
 * must be set before either runs. Outcomes go to exportStatus and ExportMessage instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using iTextSharp.text;
using iTextSharp.text.pdf;

using ExPrD.GObjects;
using ExPrD.Parsing;


namespace ExPrD.Export
{
    internal class ExportPDF : ExportBase
    {
        private Document _doc;
        /// <summary>
        /// PDF user-space units per inch. It turns hundredths of an inch into points, and
        /// source-DPI widths into points.
        /// </summary>
        private const float DPI_PDF = 72;
        private iTextSharp.text.Rectangle _pageRectangle;

        /// <summary>
        /// Multipliers from source coordinates to points, set by setCompression; the default of 1
        /// holds until export runs.
        /// </summary>
        private float _widthCompression = 1;
        private float _heightCompression = 1;

        /// <summary>
        /// Set once the Special-alignment text has been drawn on the current page and cleared after
        /// each page break, so it appears at most once per page.
        /// </summary>
        private bool _fakeItemsAdded = false;

        /// <summary>
        /// Page being drawn. BarcodeGO.GetImageGO also receives it, so it must be kept in step with
        /// the objects being exported.
        /// </summary>
        private PageClass currentPage;

        /// <summary>
        /// Added to the caption box's source Y. Source Y grows downward (see getPositionY), so this
        /// moves the caption down.
        /// </summary>
        private const int BARCODE_TEXT_VERTICAL_OFFSET = 3;

        internal ExportPDF()
        {
        }

        /// <summary>
        /// Parsing here fills ParseSettings, which export reads later.
        /// </summary>
        internal ExportPDF( string filename )
        {
            this.parseFileForExport( filename );
        }

        private void exportObjects( PdfContentByte cb, PageClass page, List<BaseGO> objects )
        {
            // Objects are drawn in list order, so later ones paint over earlier ones; hidden
            // objects are skipped.
            foreach( BaseGO gObject in objects )
            {
                if( !gObject.Hidden )
                {
                    this.exportGObjectToPdf( cb, page, gObject );
                }
            }
        }

        internal override void export( string outputFile )
        {
            // With no parsed pages the method returns without setting exportStatus or
            // ExportMessage; a null first page below has the same effect.
            if( ParseSettings.Pages == null )
            {
                return;
            }

            try
            {
                currentPage = ParseSettings.getPage( 0 );

                if( currentPage != null )
                {

                    DebugClass.debugMessage( currentPage.PageType.ToString() );

                    // Only the first page picks the size for the whole document. The choice also
                    // replaces the global Settings.DefaultPaperSizeSettings, and unknown types
                    // fall back to A4 portrait.
                    switch(currentPage.PageType)
                    {
                    case PageTypeOption.A5_Portrait:
                        this._pageRectangle = new iTextSharp.text.Rectangle(iTextSharp.text.PageSize.A5);
                        Settings.DefaultPaperSizeSettings = Common.PaperSizeSettings.PaperA5;
                    break;
                    case PageTypeOption.A5_Landscape:
                        this._pageRectangle = new iTextSharp.text.Rectangle(iTextSharp.text.PageSize.A5.Rotate());
                        Settings.DefaultPaperSizeSettings = Common.PaperSizeSettings.PaperA5Rotated;
                    break;
                    case PageTypeOption.A4_Landscape:
                        this._pageRectangle = new iTextSharp.text.Rectangle(iTextSharp.text.PageSize.A4.Rotate());
                        Settings.DefaultPaperSizeSettings = Common.PaperSizeSettings.PaperA4Rotated;
                    break;
                    case PageTypeOption.A4_Portrait:
                    default:
                        this._pageRectangle = new iTextSharp.text.Rectangle(iTextSharp.text.PageSize.A4);
                        Settings.DefaultPaperSizeSettings = Common.PaperSizeSettings.PaperA4;
                    break;
                    }

                    Margins m = currentPage.PageSettings.Margins;
                    _doc = new Document( _pageRectangle );
                    
                    // Depends on _pageRectangle from the switch above.
                    this.setCompression(Settings.DefaultPaperSizeSettings);
                    // Margins are in hundredths of an inch and become points: a margin of 100
                    // gives 100 × 72 / 100 = 72 points, one inch.
                    _doc.SetMargins( m.Left * DPI_PDF / 100.0f, m.Right * DPI_PDF / 100.0f, m.Top * DPI_PDF / 100.0f, m.Bottom * DPI_PDF / 100.0f );

                    FileStream fs = null;
                    try
                    {
                        fs = new FileStream( outputFile, FileMode.Create );
                        PdfWriter w = PdfWriter.GetInstance( _doc, fs );
                        // Encryption must be set before _doc.Open, because iText fixes it when the
                        // document opens. When either password is set, the file is encrypted with
                        // the two UTF-8 passwords and only printing is permitted.
                        if( ExportSettings.PdfPasswordIsSet )
                        {
                            byte[] userPwd = System.Text.Encoding.UTF8.GetBytes( ExportSettings.PdfUserPassword );
                            byte[] ownerPwd = System.Text.Encoding.UTF8.GetBytes( ExportSettings.PdfOwnerPassword );
                            w.SetEncryption( userPwd, ownerPwd, PdfWriter.ALLOW_PRINTING, true );
                        }
                        _doc.Open();

                        // A false result records RESULT_INIT_FAILED and draws no page.
                        if( initDocument() )
                        {
                            PdfContentByte cb = w.DirectContent;

                            for( int pageIndex = 0; pageIndex < ParseSettings.PagesCount; pageIndex++ )
                            {
                                currentPage = ParseSettings.getPage( pageIndex );
                                
                                if( currentPage != null )
                                {
                                    // Header first, body next, footer last, so footer objects
                                    // paint over body content where they overlap.
                                    if (currentPage.HasHeader())
                                    {
                                        this.exportObjects(cb, currentPage, currentPage.header.Objects);
                                    }

                                    this.exportObjects( cb, currentPage, currentPage.getGObjects() );

                                    if (currentPage.HasFooter())
                                    {
                                        this.exportObjects(cb, currentPage, currentPage.footer.Objects);
                                    }
                                }

                                // iText ignores a page break on an empty page, so a null page adds
                                // no blank page.
                                _doc.NewPage();
                                _fakeItemsAdded = false;
                            }

                            // Export successful
                            exportStatus = ExportResult.RESULT_OK;
                            DebugClass.debugMessage("PDF export successful");
                            DebugClass.debugTimeRunning(String.Empty);
                        }
                        else
                        {
                            // init pdf file failed
                            exportStatus = ExportResult.RESULT_INIT_FAILED;
                            ExportMessage = Errors.pdfInitFailed;
                        }
                    }
                    catch (DocumentException de) 
                    {
                        DebugClass.debugError("PDF document exception: ", de );
                        exportStatus = ExportResult.RESULT_FAILED;
                        ExportMessage = de.Message;
                    }
                    
                    catch (Exception ex) 
                    {
                        DebugClass.debugError("PDF general exception: ", ex );
                        exportStatus = ExportResult.RESULT_FAILED;
                        ExportMessage = ex.Message;
                    }
                    finally
                    {
                        // Closing the document also flushes it to outputFile; it runs after either
                        // failure catch as well. A document without pages throws here, so the
                        // file is closed on its own.
                        try
                        {
                            _doc.Close();
                        }
                        finally
                        {
                            if( fs != null )
                            {
                                fs.Close();
                            }
                        }
                    }
                }
            }
            catch( Exception e )
            {
                // Catches failures in page lookup, page-size setup and Document creation, and
                // exceptions thrown by Close in the finally block above. In that last case its
                // RESULT_FAILED and message replace whatever status was set inside.
                DebugClass.debugError( "PDF error: ", e );
                exportStatus = ExportResult.RESULT_FAILED;
                ExportMessage = e.Message;
            }
        }

        private void exportGObjectToPdf( PdfContentByte cb, PageClass page, BaseGO obj )
        {
            // Object types not listed here draw nothing.
            switch( obj.ObjectType )
            {
                case GObjectType.Text:
                    TextGO textGO = (TextGO) obj;

                    String text = textGO.Text;

                    // Every occurrence of <#PAGENUM> is replaced with the page's own number.
                    if (obj.ContainsPageNumber())
                    {
                        text = textGO.Text.Replace("<#PAGENUM>", page.PageNumber.ToString());
                    }

                    printText(text, textGO.TextAlign, textGO.TextFont, textGO.Color, textGO.Angle, textGO.PositionStart, textGO.PositionEnd, cb);
                    break;

                case GObjectType.Barcode:

                    BarcodeGO bgo = (BarcodeGO) obj;

                    // An empty first value draws neither the barcode image nor its caption.
                    if( !bgo.BarcodeFirstValue.Equals( String.Empty ) )
                    {
                        ImageGO barcodeImage;

                        switch (bgo.BarcodeType)
                        {
                            default:
                            // GetImageGO receives currentPage. A null image draws nothing, and the
                            // caption then keeps the barcode's own box.
                            barcodeImage = bgo.GetImageGO(this.currentPage);
                            this.exportImageGO(barcodeImage, cb);

                            if(bgo.ShowMode == BarcodeShowMode.BarcodeWithText)
                            {
                                // The caption box starts as the barcode's box and is narrowed
                                // below to the width the image actually takes.
                                PointF tps = bgo.PositionStart,
                                       tpe = bgo.PositionEnd;

                                if (barcodeImage != null)
                                {
                                    tps = bgo.TextPositionStart;

                                    float x = Math.Abs(this.getPositionX(bgo.PositionEnd) - this.getPositionX(bgo.PositionStart));
                                    float y = Math.Abs(this.getPositionY(bgo.PositionEnd) - this.getPositionY(bgo.PositionStart));

                                    // Uses the same shrink factor as exportImageGO, so the caption
                                    // ends where the drawn image ends.
                                    float dx = Math.Max(1, barcodeImage.ImageWidth / x);
                                    float dy = Math.Max(1, barcodeImage.ImageHeight / y);
                                    float d = Math.Max(dx, dy);

                                    // Turns the drawn width from points back into coordinate units
                                    // by dividing by 72 and multiplying by 100. For example, a
                                    // 400×50 image in a 200×100 box gives dx = 2, dy = 1, d = 2,
                                    // xz = 200 points, then about 277.8, so the caption ends 277.8
                                    // right of TextPositionStart.X.
                                    float xz = barcodeImage.ImageWidth / d;
                                    xz /= DPI_PDF;
                                    xz *= 100;
                                    tpe.X = tps.X + xz;
                                }

                                tps.Y += BARCODE_TEXT_VERTICAL_OFFSET;
                                tpe.Y += BARCODE_TEXT_VERTICAL_OFFSET;

                                printText(bgo.BarcodeText, bgo.TextAlign, bgo.TextFont, bgo.TextColor, bgo.Angle, tps, tpe, cb);
                            }
                            break;
                        }
                    }
                    break;

                case GObjectType.Rectangle:
                    RectangleGO rectangle = (RectangleGO) obj;
                    // Border width scales from the source DPI to points: width 3 at a currentDPI
                    // of 300 gives 3 × 72 / 300 = 0.72 points.
                    float rsize = rectangle.BorderWidth * ( DPI_PDF / ParseFileClass.currentDPI );
                    cb.SetLineWidth( rsize );
                    cb.SetColorStroke( this.getColor( rectangle.Color ) );

                    float rwidth = Math.Abs( this.getPositionX( rectangle.PositionEnd ) - this.getPositionX( rectangle.PositionStart ) );
                    float rheight = Math.Abs( this.getPositionY( rectangle.PositionEnd ) - this.getPositionY( rectangle.PositionStart ) );

                    // iText's Rectangle takes the lower-left corner. The flipped Y of PositionEnd
                    // is that corner's Y when the end lies below the start.
                    cb.Rectangle( this.getPositionX( rectangle.PositionStart ), this.getPositionY( rectangle.PositionEnd ), rwidth, rheight );
                    cb.Stroke();
                    break;

                case GObjectType.FillRectangle:
                    FillRectangleGO fillRectangle = (FillRectangleGO) obj;
                    // Only the left border width is used. The stroke colour is not set here, so
                    // the outline uses whatever stroke colour the content byte holds.
                    float frSize = fillRectangle.Borders.Left * ( DPI_PDF / ParseFileClass.currentDPI );
                    float frwidth = Math.Abs( this.getPositionX( fillRectangle.PositionEnd ) - this.getPositionX( fillRectangle.PositionStart ) );
                    float frheight = Math.Abs( this.getPositionY( fillRectangle.PositionEnd ) - this.getPositionY( fillRectangle.PositionStart ) );

                    cb.SetLineWidth( frSize );

                    cb.SetColorFill( this.getColor( fillRectangle.Color ) );
                    cb.Rectangle( this.getPositionX( fillRectangle.PositionStart ), this.getPositionY( fillRectangle.PositionEnd ), frwidth, frheight );
                    cb.FillStroke();

                    DebugClass.debugMessage( "GObjectFillRectangleL: " + fillRectangle.PositionStart.ToString() + " " + fillRectangle.PositionEnd.ToString() );
                    // Resets the fill colour so later drawing that sets no fill of its own starts
                    // from black.
                    cb.SetColorFill( BaseColor.Black );
                    break;

                case GObjectType.Line:
                    LineGO lineGO = (LineGO) obj;
                    float lineWidth = lineGO.Width * ( DPI_PDF / ParseFileClass.currentDPI );
                    cb.SetLineWidth( lineWidth );
                    cb.SetColorStroke( this.getColor( lineGO.Color ) );
                    cb.MoveTo( this.getPositionX( lineGO.PositionStart ), this.getPositionY( lineGO.PositionStart ) );
                    cb.LineTo( this.getPositionX( lineGO.PositionEnd ), this.getPositionY( lineGO.PositionEnd ) );
                    cb.Stroke();
                    break;
                                        
                case GObjectType.Image:
                    ImageGO igo = (ImageGO) obj;

                    this.exportImageGO(igo, cb);
                    break;
            }
        }

        private bool initDocument()
        {
            // The && chain stops at the first metadata call that returns false, leaving the rest
            // unadded.
            bool allOK = _doc.AddAuthor( Settings.CompanyNameFromDB )
                && _doc.AddTitle( Settings.Title )
                && _doc.AddCreationDate()
                && _doc.AddCreator( Settings.ProgramName );

            try
            {
                // Registers the system font folders so that FontFactory.GetFont in printText can
                // find fonts by name; a failure here makes the whole export an init failure.
                FontFactory.RegisterDirectories();
            }
            catch( Exception e )
            {
                DebugClass.debugError( "PDF Init exception: ", e );
                allOK = false;
            }
            return allOK;
        }

        private void setCompression(Common.PaperSizeSettings pss)
        {
            // For landscape paper the rotated page width is matched against PaperHeight, so the
            // paper dimensions are taken in portrait order. Portrait A4 is 595 points wide, so a
            // PaperWidth of 827 would give about 0.72.
            if (pss.Landscape)
            {
                _widthCompression = this._pageRectangle.Width / pss.PaperHeight;
                _heightCompression = this._pageRectangle.Height / pss.PaperWidth;
            }
            else
            {
                _widthCompression = this._pageRectangle.Width / pss.PaperWidth;
                _heightCompression = this._pageRectangle.Height / pss.PaperHeight;
            }
        }

        private float getPositionY( PointF position )
        {
            // PDF's origin is at the bottom left, so source Y, which grows downward, is scaled and
            // then subtracted from the page height.
            return this._pageRectangle.Height - (position.Y * _heightCompression);
        }
        private float getPositionX( PointF position )
        {
            return (position.X)*_widthCompression;
        }

        private BaseColor getColor( System.Drawing.Color color )
        {
            return new BaseColor( color );
        }

        private void exportImageGO(ImageGO image, PdfContentByte cb)
        {
            // A null object or one without an image draws nothing.
            if (image != null && image.hasImage)
            {
                float x = Math.Abs(this.getPositionX(image.PositionEnd) - this.getPositionX(image.PositionStart));
                float y = Math.Abs(this.getPositionY(image.PositionEnd) - this.getPositionY(image.PositionStart));

                // Transparent pixels get the object's colour, as GetInstance(Image, BaseColor) gave
                // them; this package reads only the image's bytes.
                iTextSharp.text.Image pdfImage;
                System.Drawing.Image source = image.getImage();
                // Transparent areas come out in image.Color, because the source is drawn onto a
                // bitmap first cleared to that colour.
                using (Bitmap flat = new Bitmap(source.Width, source.Height))
                {
                    using (Graphics g = Graphics.FromImage(flat))
                    {
                        g.Clear(image.Color);
                        g.DrawImage(source, 0, 0, flat.Width, flat.Height);
                    }
                    pdfImage = iTextSharp.text.Image.GetInstance((byte[])new ImageConverter().ConvertTo(flat, typeof(byte[])));
                }

                    // The image is only ever shrunk, never enlarged, and keeps its aspect ratio. A
                    // 600×300 image in a 200×200 box gives dx = 3, dy = 1.5, d = 3, so it is drawn
                    // 200×100.
                    float dx = Math.Max(1, pdfImage.Width / x);
                    float dy = Math.Max(1, pdfImage.Height / y);
                    float d = Math.Max(dx, dy);

                    pdfImage.ScaleAbsolute(pdfImage.Width / d, pdfImage.Height / d);

                    // The start point is the image's top-left corner, so the lower-left corner
                    // sits one scaled height below it.
                    pdfImage.SetAbsolutePosition(getPositionX(image.PositionStart), getPositionY(image.PositionStart) - pdfImage.ScaledHeight);

                    cb.AddImage(pdfImage, true);
                    cb.Stroke();
            }
        }

        private void printText( string text, TextAlign align, System.Drawing.Font textFont, System.Drawing.Color textColor, float angleRotation, PointF start, PointF end, PdfContentByte cb )
        {
            cb.SaveState();
            // These flags reach only the iText Font. ShowText uses the BaseFont alone, which is
            // why underlines are drawn by hand below; only the Justify path renders through the
            // styled font.
            int fontStyle = 0;
            if( textFont.Underline )
            {
                fontStyle |= iTextSharp.text.Font.UNDERLINE;
            }

            if( textFont.Strikeout )
            {
                fontStyle |= iTextSharp.text.Font.STRIKETHRU;
            }

            if( textFont.Bold )
            {
                if( textFont.Italic )
                {
                    fontStyle |= iTextSharp.text.Font.BOLDITALIC;
                }
                else
                {
                    fontStyle |= iTextSharp.text.Font.BOLD;
                }
            }

            if( textFont.Italic )
            {
                fontStyle |= iTextSharp.text.Font.ITALIC;
            }

            iTextSharp.text.Font itextFont;
            BaseFont baseFont = null;

            float tfSize = Procedures.GetFontSizeForDPI( textFont.Size, DPI_PDF );
            // Encoding is CP1250, and the size is converted for 72 DPI by
            // Procedures.GetFontSizeForDPI.
            itextFont = FontFactory.GetFont( textFont.Name, BaseFont.CP1250, tfSize, fontStyle, this.getColor( textColor ) );
            baseFont = itextFont.BaseFont;

            // fall back to Courier when the font cannot be resolved
            if( baseFont == null )
            {
                // Used when the requested font name was not found among the registered fonts.
                baseFont = BaseFont.CreateFont( "Courier", BaseFont.CP1250, false );
            }

            // textWidth is the rendered width of the text, used to draw the underline by
            // hand. textStart stays -1 for alignments that draw no underline.
            float textWidth = 0, lineYOffset = 0, textStart = -1;

            if (textFont.Underline)
            {
                // Text width in points at the drawn size. The underline's length depends on it.
                textWidth = baseFont.GetWidthPoint( text, tfSize );
                if( textFont.Bold )
                {
                    // Used both as the line thickness and as the gap below the baseline. A
                    // 12-point font gives 12 / 2.2 × 72 / 600 ≈ 0.65 points, or about 1.03 when
                    // bold.
                    lineYOffset = textFont.SizeInPoints / 1.4f * DPI_PDF / 600;
                }
                else
                {
                    lineYOffset = textFont.SizeInPoints / 2.2f * DPI_PDF / 600;
                }
            }

            cb.SetColorFill( this.getColor( textColor ) );
            cb.SetFontAndSize( baseFont, tfSize );
            cb.BeginText();

            switch( align )
            {
                case TextAlign.Center:
                    // Text is centred on the box's horizontal midpoint. In every case the baseline
                    // sits one font size below the box top.
                    float center = getPositionX( end ) - getPositionX( start );
                    center = getPositionX( start ) + center / 2;
                    textStart = center - (textWidth / 2);
                    cb.ShowTextAligned( PdfContentByte.ALIGN_CENTER, text, center, -tfSize + getPositionY( start ), angleRotation );
                    break;

                case TextAlign.Right:
                    cb.ShowTextAligned( PdfContentByte.ALIGN_RIGHT, text, getPositionX( end ), -tfSize + getPositionY( start ), angleRotation );
                    textStart = getPositionX( end ) - textWidth;
                    break;

                case TextAlign.Special:
                    // Instead of its own text, it draws Settings.programNameDemo five times at 45
                    // degrees, 80 points apart from x = 100, 200 points below the page top, in the
                    // font set above.
                    if( !_fakeItemsAdded )
                    {
                        cb.ShowTextAligned( PdfContentByte.ALIGN_LEFT, Settings.programNameDemo, 100, _pageRectangle.Height - 200, 45 );
                        cb.ShowTextAligned( PdfContentByte.ALIGN_LEFT, Settings.programNameDemo, 180, _pageRectangle.Height - 200, 45 );
                        cb.ShowTextAligned( PdfContentByte.ALIGN_LEFT, Settings.programNameDemo, 260, _pageRectangle.Height - 200, 45 );
                        cb.ShowTextAligned( PdfContentByte.ALIGN_LEFT, Settings.programNameDemo, 340, _pageRectangle.Height - 200, 45 );
                        cb.ShowTextAligned( PdfContentByte.ALIGN_LEFT, Settings.programNameDemo, 420, _pageRectangle.Height - 200, 45 );
                        _fakeItemsAdded = true;
                    }
                    break;

                case TextAlign.Justify:
                    // ColumnText writes outside a text object, so the open text block and saved
                    // state are closed first. The shared EndText after the switch is skipped for
                    // this case.
                    cb.EndText();
                    cb.RestoreState();

                    cb.SetColorFill( this.getColor( textColor ) );
                    ColumnText ct = new ColumnText( cb );
                    Phrase phrase = new Phrase( text, itextFont );
                    // The column reaches from the top of the box to the page bottom with a leading
                    // of one font size, so the first baseline sits one font size below the top as
                    // in the other cases and text wider than the box goes on below it.
                    ct.SetSimpleColumn( phrase, getPositionX( start ), 0, getPositionX( end ), getPositionY( start ), tfSize, Element.ALIGN_JUSTIFIED_ALL );
                    // ALIGN_JUSTIFIED_ALL also stretches the last line. Underlines here come from
                    // the phrase's font, so textStart stays -1 and no line is drawn by hand.
                    ct.Go();
                    cb.Stroke();

                    break;

                case TextAlign.Left:
                default:
                    if (textFont.Underline) {
                        textStart = getPositionX(start);
                    }

                    // Left text ignores angleRotation.
                    cb.SetTextMatrix( getPositionX( start ), getPositionY( start ) - tfSize );
                    cb.ShowText( text );
                    break;
            }

            if( align != TextAlign.Justify )
            {
                cb.EndText();
                cb.RestoreState();
            }

            // The underline is drawn after the text object is closed, because path operators are
            // not allowed inside one. Special and Justify leave textStart at -1 and get no line.
            if (textFont.Underline && textStart != -1)
            {
                cb.SetLineWidth(lineYOffset);

                cb.SetColorStroke(this.getColor(textColor));
                cb.MoveTo(textStart, getPositionY(start) - tfSize - 0.2f - lineYOffset);
                cb.LineTo(textStart + textWidth, getPositionY(start) - tfSize - 0.2f - lineYOffset);

                cb.Stroke();
            }
        }
    }
}
