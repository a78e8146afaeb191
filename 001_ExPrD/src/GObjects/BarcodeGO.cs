/*
 * Turns a barcode tag into a paintable barcode object. The full constructor reads the tag's values
 * and encodes them into numberBitmap, a list of '1'/'0' module strings, and sets
 * _numberBarsNeeded; for QR codes it builds an ImageGO instead. GS1-128 encodes every value, and
 * the other linear types encode only the first. Paint fills runs of bars into the page rectangle
 * through paintBarcode and, in BarcodeWithText mode, writes BarcodeText beneath them through
 * paintBarcodeText, using the bar width paintBarcode settled on. GetImageGO renders the same bars
 * into a bitmap and keeps it in BarcodeImageGO, which later calls return.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Xml;
using ExPrD.Parsing.Tags;
using ExPrD.Barcodes;
using System;

namespace ExPrD.GObjects
{
    class BarcodeGO : BaseGO
    {
        #region Constants

        /// <summary>
        /// Default gap between bars and text, used when the tag's TextOffset is int.MinValue and
        /// the alignment is not Center.
        /// </summary>
        const int BARCODE_TEXT_VERTICAL_OFFSET = 2;
        /// <summary>
        /// Default gap for centred text in that same case.
        /// </summary>
        const int BARCODE_TEXT_VERTICAL_OFFSET_CENTER = 10;

        /// <summary>
        /// Total module count across numberBitmap, used to split the available width into equal
        /// bars. It stays 0 when encoding fails, for QR codes and for unknown types; then
        /// paintBarcode draws nothing and getBarWidth returns 0.
        /// </summary>
        int _numberBarsNeeded;
        /// <summary>
        /// All values from the tag. GS1-128 encodes every one of them, while EAN-13, Code 39 and
        /// Interleaved 2 of 5 encode only the first.
        /// </summary>
        List<string> _barcodeValues;

        /// <summary>
        /// Encoded modules in drawing order, one string per symbol, guard or pair, where '1' is a
        /// filled bar and '0' a gap. It is null when encoding failed or never ran.
        /// </summary>
        List<string> numberBitmap;
        /// <summary>
        /// Background colour for the gaps. Transparent or White leaves the gaps unpainted.
        /// </summary>
        Color _bgColor;
        /// <summary>
        /// Both brushes come from AppCache, one for the bar colour and one for _bgColor, and this
        /// class does not dispose them.
        /// </summary>
        Brush _brushFilled;
        Brush _brushEmpty;

        BarcodeType _barcodeType;
        const float FIXED_ADDITIONAL_RECTANGLE_WIDTH = 0.3f;

        /// <summary>
        /// Resolution that GetImageGO passes to Procedures.ConvertForDpi when sizing the bitmap.
        /// </summary>
        internal const int DPI_BARCODE_IMAGE = 300;

        #endregion Constants

        #region Properties

        /// <summary>
        /// Holds the QR image built in the constructor, or the bitmap cached by GetImageGO. Once it
        /// is set, GetImageGO returns it unchanged.
        /// </summary>
        internal ImageGO BarcodeImageGO
        {
            get;
            private set;
        }

        /// <summary>
        /// The constructor always overwrites this and a clone copies it, so the initializer only
        /// matters for objects built with the short constructor alone.
        /// </summary>
        internal int TextOffset { get; private set; } = BARCODE_TEXT_VERTICAL_OFFSET;
        internal Color TextColor { get; set; } = Color.Black;
        /// <summary>
        /// Fixed height of the text band below the bars, used by paintBarcodeText and
        /// GetTextPositionEnd.
        /// </summary>
        const float BARCODE_TEXT_HEIGHT = 80F;

        /// <summary>
        /// Base font. Its Size is the starting size from which paintBarcodeText shrinks the text to
        /// fit.
        /// </summary>
        internal System.Drawing.Font TextFont { get; set; }
        #endregion Properties

        #region Constructors

        internal override BaseGO Clone()
        {
            // The clone starts from the short constructor, so every field the full constructor
            // would set must be copied here.
            var objectToOutput = new BarcodeGO(Color, Angle)
            {
                ShowMode = this.ShowMode,
                TextOffset = this.TextOffset,
                BarcodeImageGO = this.BarcodeImageGO != null ? (ImageGO)this.BarcodeImageGO.Clone() : null,
                BarcodeText = this.BarcodeText,
                ExplicitPageNumber = this.ExplicitPageNumber,
                Hidden = this.Hidden,
                _barcodeType = this.BarcodeType,
                OffsetX = this.OffsetX,
                OffsetY = this.OffsetY,
                PositionEnd = new PointF(this.PositionEnd.X, this.PositionEnd.Y),
                PositionStart = new PointF(this.PositionStart.X, this.PositionStart.Y),
                _barcodeTextAlign = this.TextAlign,
                _bgColor = _bgColor,
                _brushEmpty = AppCache.Instance.GetSolidBrush(_bgColor),
                _brushFilled = AppCache.Instance.GetSolidBrush(Color),
                _numberBarsNeeded = this._numberBarsNeeded,
                TextFont = (Font)this.TextFont.Clone(),
                TextColor = Color.FromArgb(this.TextColor.R, this.TextColor.G, this.TextColor.B),
                _barcodeValues = new List<string>(),
                numberBitmap = new List<string>(),
            };

            // Values and module strings are copied into the clone's own new lists, so a later
            // change to one object's list does not reach the other.
            if (this.BarcodeValues != null)
            {
                foreach (var value in this.BarcodeValues)
                {
                    objectToOutput.BarcodeValues.Add(value);
                }
            }
            if (this.numberBitmap != null)
            {
                foreach (var value in this.numberBitmap)
                {
                    objectToOutput.numberBitmap.Add(value);
                }
            }

            return objectToOutput;
        }

        /// <summary>
        /// Leaves every barcode field at its default, so numberBitmap is null and _numberBarsNeeded
        /// is 0 until Clone fills them.
        /// </summary>
        internal BarcodeGO(Color color, float angle) : base(GObjectType.Barcode, color, angle) { }

        /// <summary>
        /// The full constructor fills this only in BarcodeWithText mode; otherwise it stays empty.
        /// </summary>
        public string BarcodeText { get; private set; } = string.Empty;
        /// <summary>
        /// Overwritten from the tag by the full constructor and from the source by Clone.
        /// </summary>
        TextAlign _barcodeTextAlign = ExPrD.TextAlign.Justify;

        /// <summary>
        /// Set color of non-barcode background: null for Transparent and RGB for color
        /// </summary>
        internal BarcodeGO(BarcodeTag barcodeTag, Color color, Color bgColor, float angle, System.Drawing.Font font)
            : base(GObjectType.Barcode, color, angle)
        {
            PositionStart = barcodeTag.GetStartPosition();
            PositionEnd = barcodeTag.GetEndPosition();
            ShowMode = barcodeTag.ShowMode;
            _bgColor = bgColor;
            _brushEmpty = AppCache.Instance.GetSolidBrush(_bgColor);
            _brushFilled = AppCache.Instance.GetSolidBrush(color);
            TextFont = font;
            _barcodeTextAlign = barcodeTag.TextAlign;
            TextColor = barcodeTag.TextColor;
            _barcodeValues = barcodeTag.GetValues();
            _barcodeType = barcodeTag.GetBarcodeType();
            TextOffset = barcodeTag.TextOffset;
            // int.MinValue from the tag means no offset was given. The default then depends on the
            // alignment: Center gets 10, and every other alignment gets 2.
            if (TextOffset == int.MinValue)
            {
                TextOffset = BARCODE_TEXT_VERTICAL_OFFSET;
                if (_barcodeTextAlign == ExPrD.TextAlign.Center)
                {
                    TextOffset = BARCODE_TEXT_VERTICAL_OFFSET_CENTER;
                }
            }

            // This first value is what EAN-13, Code 39 and Interleaved 2 of 5 encode. It is read
            // before the empty check below.
            string barcode = barcodeTag.GetFirstValue();
            // With no values the object keeps empty text and no bars. ShowMode, positions and text
            // settings are already set at this point.
            if (_barcodeValues == null || _barcodeValues.Count == 0)
            {
                return;
            }

            if (barcodeTag.ShowMode == BarcodeShowMode.BarcodeWithText)
            {
                // An empty tag text means the text is built by joining all values. GS1-128 values
                // longer than two characters go through GS1_128.GetTextValue, and shorter ones are
                // appended as they are. For example, Code 39 values "12" and "34" give "1234",
                // even though only "12" is encoded.
                if (barcodeTag.BarcodeText.Equals(string.Empty))
                {
                    foreach (string s in _barcodeValues)
                    {
                        var type = barcodeTag.GetBarcodeType();
                        if (type == BarcodeType.GS1_128 || type == BarcodeType.GS1_128A
                            || type == BarcodeType.GS1_128B || type == BarcodeType.GS1_128C) {
                            if (s.Length >2)
                            {
                                BarcodeText += GS1_128.GetTextValue(s);
                            }
                            else
                            {
                                BarcodeText += s;
                            }
                        }
                        else
                        { 
                            BarcodeText += s;
                        }
                    }
                }
                else
                {
                    BarcodeText = barcodeTag.BarcodeText;
                }
            }

            // Encoding depends on the type. An unknown type returns here with no bars, so Paint
            // can draw at most the text.
            switch (_barcodeType)
            {
                default: return;

                case BarcodeType.EAN13:
                    {
                        // Shorter values are left-padded with zeros to 13 digits; for example,
                        // "123" becomes "0000000000123". Longer values are only logged and leave
                        // no bars.
                        if (barcode.Length <= 13)
                        {
                            int needed = 13 - barcode.Length;
                            while (needed-- > 0)
                            {
                                barcode = "0" + barcode;
                            }

                            // The first digit is not drawn as its own symbol. It is passed to
                            // every left-half encoding call, together with that digit and its
                            // index 0-5.
                            int first = getNumber(barcode, 0);
                            if (first == -1)
                            {
                                break;
                            }
                            numberBitmap = new List<string>();
                            numberBitmap.Add(EAN13.leftGuard);
                            int next = -1;
                            // Digits 1-6 form the left half, and i - 1 gives their index 0-5.
                            for (int i = 1; i < 7; i++)
                            {
                                next = getNumber(barcode, i);
                                if (next != -1)
                                {
                                    numberBitmap.Add(EAN13.getLeftEncoding(first, next, i - 1));
                                }
                                else
                                {
                                    // Any non-digit stops encoding: numberBitmap becomes null and
                                    // _numberBarsNeeded stays 0, so nothing is painted.
                                    numberBitmap = null;
                                    DebugClass.debugError("Barcode item error on position '" + i + "': \"" + barcode[i] + "\"");
                                    break;
                                }
                            }

                            if (numberBitmap == null)
                            {
                                break;
                            }

                            numberBitmap.Add(EAN13.centerGuard);
                            // Digits 7-12 form the right half. Each one is encoded on its own,
                            // after the centre guard.
                            for (int i = 7; i < 13; i++)
                            {
                                next = getNumber(barcode, i);
                                if (next != -1)
                                {
                                    numberBitmap.Add(EAN13.getRightEncoding(next));
                                }
                                else
                                {
                                    numberBitmap = null;
                                    DebugClass.debugError("Barcode item error on position '" + i + "' : \"" + barcode[i] + "\"");
                                    break;
                                }
                            }

                            if (numberBitmap == null)
                            {
                                break;
                            }
                            numberBitmap.Add(EAN13.leftGuard);

                            // This is set only after every digit has encoded, so a failed value
                            // never gets a nonzero bar count.
                            _numberBarsNeeded = 84 + EAN13.leftGuard.Length + EAN13.rightGuard.Length + EAN13.centerGuard.Length;
                        }
                        else
                        {
                            DebugClass.debugError("Barcode EAN 13 is too long (" + barcode.Length + "): \"" + barcode + "\".");
                        }
                    }
                    break;

                case BarcodeType.Code39Extended:
                case BarcodeType.Code39:
                    {
                        // A value that fails validation leaves numberBitmap null and the bar count
                        // at 0. The second argument tells validate whether to accept the extended
                        // character set.
                        if (!Barcode39.validate(barcode, _barcodeType == BarcodeType.Code39Extended))
                        {
                            barcode = string.Empty;
                            numberBitmap = null;
                            break;
                        }
                        numberBitmap = new List<string>();
                        // The start asterisk gets one extra '0' gap module after it; the closing
                        // asterisk added at the end has no such gap.
                        numberBitmap.Add(Barcode39.asterisk + "0");

                        if (_barcodeType == BarcodeType.Code39)
                        {
                            for (int i = 0; i < barcode.Length; i++)
                            {
                                numberBitmap.Add(Barcode39.getEncoding(barcode[i]));
                            }
                            // For example, "AB" gives 12 * (2 + 2) + (2 + 1) = 51 modules, where
                            // the added 2 counts both asterisks.
                            _numberBarsNeeded = 12 * (barcode.Length + 2) + (barcode.Length + 1);
                        }
                        else
                        {
                            // extraCount counts the encodings emitted, not the input characters. A
                            // character mapping to two encodings adds 2, and one mapping to none
                            // is skipped and adds nothing.
                            int extraCount = 0;

                            string[] enc = null;
                            for (int i = 0; i < barcode.Length; i++)
                            {
                                enc = Barcode39.getExtendedEncoding(barcode[i]);
                                if (enc != null)
                                {
                                    numberBitmap.Add(enc[0]);
                                    if (enc.Length > 1)
                                    {
                                        extraCount++;
                                        numberBitmap.Add(enc[1]);
                                    }
                                    extraCount++;
                                }
                            }
                            // For example, one character with a two-part encoding gives extraCount
                            // 2, so 12 * 4 + 3 = 51 modules.
                            _numberBarsNeeded = 12 * (extraCount + 2) + (extraCount + 1);
                        }
                        numberBitmap.Add(Barcode39.asterisk);
                    }
                    break;
                case BarcodeType.GS1_128:
                case BarcodeType.GS1_128A:
                case BarcodeType.GS1_128B:
                case BarcodeType.GS1_128C:
                    {
                        // The GS1_128 class receives all values and supplies both the module
                        // strings and the module count.
                        GS1_128 code128 = new GS1_128(_barcodeValues,  _barcodeType);
                        numberBitmap = code128.GenerateBitmap();
                        _numberBarsNeeded = code128.NumberOfBarsNeeded;
                    }
                    break;
                case BarcodeType.QR_Code:
                    {
                        // QR codes bypass numberBitmap. The image spans the same start and end
                        // positions at angle 0, and Paint draws it directly. If creation returns
                        // null, nothing is drawn.
                        var qr = Barcodes.QR_Codes.CreateQRCode(ref barcodeTag);
                        if (qr != null)
                        {
                            BarcodeImageGO = new ImageGO(PositionStart, PositionEnd, qr, 0F);
                        }

                    }
                    break;
                case BarcodeType.Interleaved2of5:
                    {

                        bool allNumbers = true;
                        // An empty value passes this check, so it gets only the start and stop
                        // patterns.
                        for (int i = 0; i < barcode.Length; i++)
                        {
                            // Only the ASCII digits that getNumber encodes count as numbers.
                            allNumbers &= getNumber(barcode, i) != -1;
                            if (!allNumbers)
                            {
                                break;
                            }
                        }
                        if (allNumbers)
                        {
                            // START to bitmap
                            numberBitmap = new List<string>();
                            // The start pattern comes first, then one entry per digit pair, then
                            // the stop pattern.
                            numberBitmap.Add(Interleaved2of5.START_CODE);

                            // if odd character nifmer add 0 at the first position
                            if ((barcode.Length % 2) == 1)
                            {
                                // Digits are encoded in pairs, so an odd count gets a leading
                                // zero. For example, "12345" becomes "012345", which gives the
                                // pairs 01, 23 and 45.
                                barcode = "0" + barcode;
                            }
                            int first = -1;
                            int next = -1;

                            for (int i = 0; i < barcode.Length; i += 2)
                            {
                                first = getNumber(barcode, i);
                                next = getNumber(barcode, i + 1);
                                if (first != -1 && next != -1)
                                {
                                    numberBitmap.Add(Interleaved2of5.GetEncoding(first, next));
                                }
                                else
                                {
                                    numberBitmap = null;
                                    DebugClass.debugError("Barcode item error on position '" + i + "': \"" + barcode[i] + "\" or on position '" + (i + 1) + "': \"" + barcode[i + 1] + "\"");
                                    break;
                                }
                            }
                            // STOP to bitmap
                            numberBitmap.Add(Interleaved2of5.STOP_CODE3);

                            // The entry count minus start and stop is the pair count. "012345" has
                            // 3 pairs, so 3 * 18 = 54 modules, plus the lengths of the start and
                            // stop patterns.
                            _numberBarsNeeded = Interleaved2of5.START_CODE.Length
                                + Interleaved2of5.STOP_CODE3.Length
                                + ((numberBitmap.Count - 2) * 18);
                        }
                        else
                        {
                            DebugClass.debugError("Barcode Interleaved2of5 does not contain only numbers: \"" + barcode + "\".");
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// From @barcode numbers will get encoding digit on @position
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="position"></param>
        /// <returns>Next number OR (-1) if @barcode is wrong</returns>
        private int getNumber(string barcode, int position)
        {
            // Returns the value of an ASCII digit; for example, '7' gives 7. Any other character,
            // or a position outside the string, gives -1.
            if ((position >= 0) && (position < barcode.Length))
            {
                if ((barcode[position] >= '0') && (barcode[position] <= '9'))
                {
                    return barcode[position] - '0';
                }
            }
            return -1;
        }

        #endregion Constructors

        #region Properties

        internal BarcodeType BarcodeType
        {
            get
            {
                return _barcodeType;
            }
        }
        internal BarcodeShowMode ShowMode { get; private set; }

        /// <summary>
        /// Positions are in hundredths of an inch, so the height in device units is the vertical
        /// span times DPI / 100. For example, a span of 50 at 96 DPI gives 48.
        /// </summary>
        internal float getHeight(float DPI)
        {
            return (Math.Abs(PositionEnd.Y - PositionStart.Y) * DPI) / 100;
        }

        /// <summary>
        /// Gives each module an even share of the horizontal span. For example, a span of 102 at
        /// 100 DPI with 51 modules gives 2. With no modules it returns 0 rather than dividing by
        /// zero.
        /// </summary>
        internal float getBarWidth(float DPI)
        {
            if (_numberBarsNeeded == 0)
            {
                return 0F;
            }
            return (Math.Abs(PositionStart.X - PositionEnd.X) * DPI) / (100 * _numberBarsNeeded);
        }

        internal List<string> BarcodeValues
        {
            get
            {
                return _barcodeValues;
            }
        }

        /// <summary>
        /// Returns the first value, or an empty string when there are none.
        /// </summary>
        internal string BarcodeFirstValue
        {
            get
            {
                if (_barcodeValues != null && _barcodeValues.Count > 0)
                {
                    return _barcodeValues[0];
                }
                return string.Empty;
            }
        }

        private float code39ratio(float width, float low, float high)
        {
            for (; width * 2.0F / width > high; width -= 0.5F) ;
            for (; width * 2.0F / width < low; width += 0.5F) ;
            return width;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// BeforePaint and AfterPaint wrap all drawing. Linear types set barcodeRealWidth through
        /// paintBarcode, and the text below uses that width; for QR codes it stays 0.
        /// </summary>
        internal override void Paint(Graphics screen, PageClass oPage)
        {
            base.Paint(screen, oPage);
            BeforePaint(screen);
            // The box is in the screen's device units; the bars and the text band are both placed
            // from it.
            RectangleF boundingBox = oPage.getRectangleFromPoints(PositionStart, PositionEnd, screen.DpiX, screen.DpiY);
            float barcodeRealWidth = 0F;

            switch (_barcodeType )
            {
                case BarcodeType.Code39:
                case BarcodeType.Code39Extended:
                case BarcodeType.EAN13:
                case BarcodeType.GS1_128:
                case BarcodeType.GS1_128A:
                case BarcodeType.GS1_128B:
                case BarcodeType.GS1_128C:
                case BarcodeType.Interleaved2of5:
                    // calculate and verify if the barcode box will be enough for painting the barcode
                    paintBarcode(screen, boundingBox, ref barcodeRealWidth);
                    break;

                case BarcodeType.QR_Code:
                    if (BarcodeImageGO != null)
                    {
                        BarcodeImageGO.Paint(screen, oPage);
                    }
                    break;
                default:
                    break;
            }

            //Show text with/without barcode
            switch (ShowMode)
            {
                case BarcodeShowMode.Barcode:
                    break;

                // Only BarcodeWithText draws text. Barcode and any other mode draw the bars alone.
                case BarcodeShowMode.BarcodeWithText:
                    paintBarcodeText(screen, boundingBox, barcodeRealWidth);
                    break;
            }

            AfterPaint(screen);
        }

        internal TextAlign TextAlign
        {
            get
            {
                return _barcodeTextAlign;
            }
        }

        #region Bitmap :: methods

        /// <summary>
        /// Get ImageGO of barcode
        /// </summary>
        internal ImageGO GetImageGO(PageClass oPage)
        {
            ImageGO ret = null;
            try
            {

                // A QR image or an earlier rendering is returned as is, so a successful build
                // happens once per object.
                if (BarcodeImageGO != null)
                {
                    return BarcodeImageGO;
                }
                var startPosCopy = PositionStart;
                var endPosCopy = PositionEnd;

                // Spans are rounded up, then passed through Procedures.ConvertForDpi at
                // DPI_BARCODE_IMAGE to get pixel sizes.
                double width = Math.Ceiling(Convert.ToDouble(PositionEnd.X - PositionStart.X));
                width = Procedures.ConvertForDpi(width, DPI_BARCODE_IMAGE);

                double height = Math.Ceiling(Convert.ToDouble(PositionEnd.Y - PositionStart.Y));
                height = Procedures.ConvertForDpi(height, DPI_BARCODE_IMAGE);

                int bitmapHeight = Convert.ToInt32(height);
                int bitmapWidth = Convert.ToInt32(width);
                float dpi = 96;

                // The bitmap size is mapped to a rectangle at 96 DPI. Each bar gets a whole width
                // by flooring, and the bitmap width is cut to exactly that many bars. For example,
                // a bounds width of 200 with 51 modules gives bar width 3 and bitmap width 153.
                var bounds = oPage.getRectangleFromPoints(new PointF(0, 0), new PointF(bitmapWidth, bitmapHeight), dpi, dpi);
                float barcodeBarWidth = (float)Math.Floor(bounds.Width / _numberBarsNeeded);
                bitmapWidth = Convert.ToInt32(Math.Ceiling(barcodeBarWidth * _numberBarsNeeded));
                // Adds room for the debug border pen's width when that border is on.
                if (Settings.DrawBorders(ObjectType))
                {
                    bitmapHeight += Convert.ToInt32(Math.Ceiling(Settings.DrawBordersPen.Width));
                    bitmapWidth += Convert.ToInt32(Math.Ceiling(Settings.DrawBordersPen.Width));
                }
                
                var myBitmap = new Bitmap(bitmapWidth, bitmapHeight);
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(myBitmap))//get this image's graphics surface for drawing upon
                {
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.PageUnit = GraphicsUnit.Pixel;
                    float realBarcodeWidth = 0;
                    // The bars are drawn from the bitmap's origin across its full width, which is
                    // already an exact multiple of the bar width.
                    RectangleF newBarcodeRect = new RectangleF(0, 0, myBitmap.Width, myBitmap.Height);
                    paintBarcode(graphics, newBarcodeRect, ref realBarcodeWidth);
                }

                // The image keeps this object's positions and angle, and it is cached in
                // BarcodeImageGO.
                ret = new ImageGO(startPosCopy, endPosCopy, myBitmap, Angle);
                this.BarcodeImageGO = ret;
            }
            catch (Exception ex)
            {
                // A failure is logged and returns null, leaving BarcodeImageGO unset so that a
                // later call tries again.
                DebugClass.debugError("BarcodeGO.GetImageGO - error!", ex);
                ret = null;
            }
            return ret;
        }

        /// <summary>
        /// Paint barcode graphic
        /// </summary>
        /// <param name="screen">Graphic</param>
        /// <param name="barcodeRect">Bounding box for painting the barcode</param>
        /// <param name="realBarcodeWidth">Paint area width</param>
        private void paintBarcode(Graphics screen, RectangleF barcodeRect, ref float realBarcodeWidth)
        {


            // Without modules nothing is drawn, and realBarcodeWidth keeps its incoming value.
            if (_numberBarsNeeded > 0)
            {
                // Bars are floored to whole units so that every bar has the same width. For
                // example, a 200-wide box with 51 modules gives bar width 3 and a real width of
                // 153, leaving 47 units unused on the right.
                float barcodeBarWidth = (float)Math.Floor(barcodeRect.Width / _numberBarsNeeded);

                realBarcodeWidth = barcodeBarWidth * _numberBarsNeeded;

                PointF currentPosition = barcodeRect.Location;
                PointF emptyPosition = new PointF();
                PointF filledPosition = new PointF();
                PointF finalPosition = new PointF(barcodeRect.Left, barcodeRect.Bottom);

                // Each skip flag is true while no run of that kind is open. The matching position
                // marks where the open run started.
                bool skipEmptyPaint = true, skipFilledPaint = true;

                foreach (string encoding in numberBitmap)
                {
                    // draw columns for numbers' encoding
                    for (int i = 0; i < encoding.Length; i++)
                    {
                        // Adjacent '1' modules merge into one rectangle: the run starts at the
                        // first '1' and is filled only when a '0' ends it or the loop ends.
                        // Starting a bar run closes any open gap run.
                        if (encoding[i] == '1')// draw filled area
                        {
                            if (skipFilledPaint)
                            {
                                filledPosition = currentPosition;
                                skipFilledPaint = false;

                                // repaint empty background if needed [tier0, tier1, tier2]
                                if (!skipEmptyPaint)
                                {
                                    // Gaps are painted only for a background other than
                                    // Transparent or White; otherwise whatever lies beneath shows
                                    // through.
                                    if (_bgColor != Color.Transparent && _bgColor != Color.White)
                                    {
                                        screen.FillRectangle(_brushEmpty, emptyPosition.X, emptyPosition.Y,
                                            currentPosition.X - emptyPosition.X,
                                            barcodeRect.Height);
                                    }
                                    skipEmptyPaint = true;
                                    emptyPosition = new PointF();
                                }
                            }
                        }
                        else if (encoding[i] == '0')// draw empty area
                        {
                            if (skipEmptyPaint)
                            {
                                emptyPosition = currentPosition;
                                skipEmptyPaint = false;

                                // repaint filled background if needed [000808]
                                if (!skipFilledPaint)
                                {
                                    screen.FillRectangle(
                                        _brushFilled, filledPosition.X, filledPosition.Y,
                                        currentPosition.X - filledPosition.X,
                                        barcodeRect.Height);
                                    skipFilledPaint = true;
                                    filledPosition = new PointF();
                                }
                            }
                        }
                        // Every character advances by one bar width, including characters other
                        // than '0' and '1', which leave both runs as they are.
                        currentPosition.X += barcodeBarWidth;
                        finalPosition.X += barcodeBarWidth;
                    }
                }

                // Flushes the run still open when the modules end. Only one kind can be open here,
                // because starting a run closes the other.
                if (!skipEmptyPaint && _bgColor != Color.Transparent && _bgColor != Color.White)
                {
                    screen.FillRectangle(_brushEmpty, emptyPosition.X, emptyPosition.Y,
                        currentPosition.X - emptyPosition.X,
                        barcodeRect.Height);
                }
                else if (!skipFilledPaint)
                {
                    screen.FillRectangle(
                        _brushFilled, filledPosition.X, filledPosition.Y,
                        currentPosition.X - filledPosition.X,
                        barcodeRect.Height);
                }

                // Debug outline of the bars actually drawn, using realBarcodeWidth.
                if (Settings.DrawBorders(ObjectType))
                {
                    screen.DrawRectangle(Settings.DrawBordersPen,
                        barcodeRect.Location.X, barcodeRect.Location.Y,
                        realBarcodeWidth, barcodeRect.Height);
                }

                // Debug outline of the whole available box, which also shows the width left
                // unused.
                if (Settings.DrawBorders(GObjectType.BarcodeArea))
                {
                    screen.DrawRectangle(Settings.DrawBordersPen,
                        barcodeRect.Location.X, barcodeRect.Location.Y,
                        barcodeRect.Width, barcodeRect.Height);
                }
            }
        }

        /// <summary>
        /// Paint barcode text bellow graphic
        /// </summary>
        /// <param name="screen">Graphic</param>
        /// <param name="barcodeRect">Bounding box for painting the barcode</param>
        /// <param name="realBarcodeWidth">Paint area width</param>
        private void paintBarcodeText(Graphics screen, RectangleF barcodeRect, float realBarcodeWidth)
        {
            Font f = null;
            int tries = 5;
            RectangleF textRectangle = new RectangleF();
            StringFormat sf = new StringFormat(StringFormatFlags.FitBlackBox);
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = StringTrimming.None;
            sf.Alignment = StringAlignment.Center;
            bool wrongText = false;
            // This is the starting size; the loop below lowers it one point at a time.
            float fontSize = this.TextFont.Size;
            DebugClass.debugMessage("Barcode[TextOffset=" + TextOffset + ",align=" + _barcodeTextAlign.ToString() + ",text=" + BarcodeText + "]");
            // Create rectangle for text placment.
            textRectangle = new RectangleF(barcodeRect.Location.X, barcodeRect.Bottom + TextOffset,
                realBarcodeWidth, BARCODE_TEXT_HEIGHT + TextOffset);

            SizeF currentSize;
            float delta = 0;
            float oneCharacterLength = 0;

            // Runs up to five tries. It stops when the spare width exceeds one unit per character,
            // and it shrinks the font one point while the text is too wide and the size is above
            // 1; otherwise it stops. For example, a 150-wide rectangle with 13 characters measured
            // at 170 gives delta -20, so one point less. Measured at 130, it gives delta 20, and
            // 20 / 13 > 1, so it stops with 150 / 13 ≈ 11.5 per character.
            while (tries-- > 0)
            {
                // Fonr set
                if (GS1_128.IsGS1_128(_barcodeType))
                {
                    // GS1-128 text uses the font from Settings.GetFontOCRB at the current size.
                    // Other types scale TextFont for the vertical DPI.
                    f = Settings.GetFontOCRB(fontSize, TextFont.Style);
                }
                else
                {
                    f = Procedures.getFontForDPI(TextFont, screen.DpiY, fontSize);
                }

                currentSize = screen.MeasureString(BarcodeText, f);
                delta = textRectangle.Width - currentSize.Width;
                // Justify spreads the characters over the bars, or over the text's own width
                // while it is still wider than them.
                oneCharacterLength = Math.Max(textRectangle.Width, currentSize.Width) / BarcodeText.Length;
                // Check if text can be increased
                if (delta > 0 && (delta/BarcodeText.Length) >1)
                {
                    oneCharacterLength = (textRectangle.Width / BarcodeText.Length);
                    wrongText = false;
                    break;
                }
                //If not check if text can be decreased (a font needs a size above zero)
                if (delta < 0 && fontSize > 1.0F)
                {
                    fontSize -= 1.0F;
                }
                // If no change then is written text in border well just write it an leave
                else
                {
                    break;
                }
            }

            TextAlign ta;
            if (wrongText)
            {
                // Fix showed text
                ta = TextAlign.Left;
            }
            else
            {
                ta = _barcodeTextAlign;
            }

            
            // Center and Right place the text inside textRectangle, centred vertically. Left draws
            // from the top-left corner with no format. Justify draws each character at fixed steps
            // of oneCharacterLength from the left edge.
            switch (ta)
            {
                case TextAlign.Center:
                    sf.Alignment = StringAlignment.Center;
                    screen.DrawString(BarcodeText, f, AppCache.Instance.GetSolidBrush(TextColor), textRectangle, sf);
                    break;
                case TextAlign.Left:
                    screen.DrawString(BarcodeText, f, AppCache.Instance.GetSolidBrush(TextColor), textRectangle.Location);
                    break;
                case TextAlign.Right:
                    sf.Alignment = StringAlignment.Far;
                    screen.DrawString(BarcodeText, f, AppCache.Instance.GetSolidBrush(TextColor), textRectangle, sf);
                    break;
                case TextAlign.Justify:
                    string text;
                    PointF p = textRectangle.Location;
                    var b = AppCache.Instance.GetSolidBrush(TextColor);
                    for (int i = 0; i < BarcodeText.Length; i++)
                    {
                        text = BarcodeText[i].ToString();
                        screen.DrawString(text, f, b, p);
                        p.X += oneCharacterLength;
                    }
                    break;
                default:
                    DebugClass.debugError("TextAlign '" + _barcodeTextAlign.ToString() + "' is not implemented!");
                    break;
            }
            if (Settings.DrawBorders(GObjectType.BarcodeText))
            {
                screen.DrawRectangle(Settings.DrawBordersPen,
                    textRectangle.Location.X, textRectangle.Location.Y,
                    textRectangle.Width, textRectangle.Height);
            }
            // Only the StringFormat is disposed here; the brushes belong to AppCache.
            sf.Dispose();
        }

        /// <summary>
        /// The left edge of the barcode at the bottom of its box, where the text band starts.
        /// </summary>
        internal PointF TextPositionStart
        {
            get
            {
                return new PointF(PositionStart.X, PositionEnd.Y);
            }
        }

        /// <summary>
        /// The end point adds the real bar width (getBarWidth times the module count) and the fixed
        /// BARCODE_TEXT_HEIGHT below the box.
        /// </summary>
        internal PointF GetTextPositionEnd(float dpiX, float dpiY)
        {
            return new PointF(PositionStart.X + GetRealBarcodeWidth(dpiX), PositionEnd.Y + BARCODE_TEXT_HEIGHT);
        }
        #endregion Bitmap :: methods

        private float GetRealBarcodeWidth(float dpiX)
        {
            return getBarWidth(dpiX) * _numberBarsNeeded;
        }
        #endregion Methods

        #region XML
        /// <summary>
        /// Appends TextAlign, BarcodeText and a BarcodeValues element, which holds one Value child
        /// per value in list order.
        /// </summary>
        protected override void UpdateBaseXmlNode(XmlDocument xml, ref XmlNode node)
        {
            // update TextAlign
            XmlNode textAlignNode = xml.CreateElement("TextAlign");
            textAlignNode.InnerText = TextAlign.ToString();
            node.AppendChild(textAlignNode);

            // update BarcodeText
            XmlNode barcodeTextNode = xml.CreateElement("BarcodeText");
            barcodeTextNode.InnerText = BarcodeText;
            node.AppendChild(barcodeTextNode);

            //update BarcodeValues
            XmlNode dataNode = xml.CreateElement("BarcodeValues");
            foreach (var value in BarcodeValues)
            {
                var valueNode = xml.CreateElement("Value");
                valueNode.InnerText = value;
                dataNode.AppendChild(valueNode);
            }
            node.AppendChild(dataNode);
        }
        #endregion XML

        #region Debug
        internal override string GetMoreInfoString()
        {
            // Debug summary of the text and display settings; the bar data itself is reported by
            // GetDataString.
            return "BarcodeType: " + BarcodeType + ", TextAlign: " + TextAlign + ", TextColor: " + TextColor
                + ", TextFont: " + TextFont
                + ", TextOffset: " + TextOffset + ", TextPositionStart: " + TextPositionStart
                + ", BrushFilled: " + _brushFilled.ToString() + ", ShowMode: " + ShowMode + ", ";
        }

        /// <summary>
        /// Joins the values with ", "; for example, "12" and "34" give "12, 34". An empty list
        /// gives an empty string.
        /// </summary>
        internal override string GetDataString()
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;
            foreach (string value in BarcodeValues)
            {
                if (!first)
                {
                    sb.Append(", ");
                }
                sb.Append(value);

                first = false;
            }
            return sb.ToString();
        }
        #endregion Debug
    }
}
