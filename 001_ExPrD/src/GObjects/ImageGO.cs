using System;
using System.Drawing;
using System.IO;
using System.Xml;

namespace ExPrD.GObjects
{
    /// <summary>
    /// An image placed in the box between its two points. It comes from a file (IMAGE tag), from
    /// base64 data (IMAGEBINARY tag) or from a ready bitmap (barcodes, QR codes). A stretched image
    /// fills the box; otherwise it keeps its aspect ratio, is drawn at its own resolution and is
    /// only ever shrunk to fit, anchored at the top-left corner as the PDF export places it.
    /// </summary>
    class ImageGO : BaseGO
    {
        private Image _image;
        private bool _stretch;
        /// <summary>
        /// Set once a late load was tried, so a missing file is looked for only once.
        /// </summary>
        private bool _loadTried;

        /// <summary>
        /// Empty for images that did not come from a file.
        /// </summary>
        internal string FileName { get; private set; } = string.Empty;

        internal ImageGO(PointF positionStart, PointF positionEnd, Image img, float angle)
            : base(GObjectType.Image, positionStart, positionEnd, Color.White, angle)
        {
            _image = img;
            _loadTried = true;
        }

        /// <summary>
        /// With Settings.imageLateLoad the file is read when the image is first needed, not while
        /// parsing. A file that cannot be read is logged and leaves the object without an image.
        /// </summary>
        internal ImageGO(PointF positionStart, PointF positionEnd, string fileName, bool stretch, float angle)
            : base(GObjectType.Image, positionStart, positionEnd, Color.White, angle)
        {
            FileName = fileName;
            _stretch = stretch;
            if (!Settings.imageLateLoad)
            {
                loadImage();
            }
        }

        /// <summary>
        /// Image data decoded from base64; text that is not base64 or not an image throws
        /// BadTagException.
        /// </summary>
        internal ImageGO(PointF positionStart, PointF positionEnd, string base64Data, float angle, bool stretch)
            : base(GObjectType.Image, positionStart, positionEnd, Color.White, angle)
        {
            _stretch = stretch;
            _loadTried = true;
            try
            {
                byte[] data = Convert.FromBase64String(base64Data.Trim());
                using (MemoryStream ms = new MemoryStream(data))
                using (Image img = Image.FromStream(ms))
                {
                    // A copy, because an image read from a stream needs the stream for its whole life.
                    _image = new Bitmap(img);
                }
            }
            catch (Exception ex)
            {
                DebugClass.debugError("ImageGO: base64 image data cannot be read", ex);
                throw new BadTagException();
            }
        }

        private void loadImage()
        {
            _loadTried = true;
            try
            {
                using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                using (Image img = Image.FromStream(fs))
                {
                    _image = new Bitmap(img);
                }
            }
            catch (Exception ex)
            {
                DebugClass.debugError("ImageGO: image \"" + FileName + "\" cannot be loaded", ex);
                _image = null;
            }
        }

        internal bool Stretch => _stretch;

        internal bool hasImage => getImage() != null;

        internal Image getImage()
        {
            if (_image == null && !_loadTried && !string.IsNullOrEmpty(FileName))
            {
                loadImage();
            }
            return _image;
        }

        /// <summary>
        /// Pixel size of the image, 0 without one.
        /// </summary>
        internal float ImageWidth => getImage() != null ? _image.Width : 0;
        internal float ImageHeight => getImage() != null ? _image.Height : 0;

        internal override BaseGO Clone()
        {
            return new ImageGO(new PointF(PositionStart.X, PositionStart.Y), new PointF(PositionEnd.X, PositionEnd.Y),
                _image != null ? (Image)_image.Clone() : null, Angle)
            {
                FileName = FileName,
                _stretch = _stretch,
                _loadTried = _loadTried,
                OffsetX = OffsetX,
                OffsetY = OffsetY,
                ExplicitPageNumber = ExplicitPageNumber,
                Hidden = Hidden
            };
        }

        internal override void Paint(Graphics screen, PageClass oPage)
        {
            base.Paint(screen, oPage);
            BeforePaint(screen);

            RectangleF box = oPage.getRectangleFromPoints(PositionStart, PositionEnd, screen.DpiX, screen.DpiY);
            Image img = getImage();
            if (img != null)
            {
                if (_stretch)
                {
                    screen.DrawImage(img, box);
                }
                else
                {
                    // Own size at the target DPI (96 where the bitmap has none, as libgdiplus
                    // gives copies), shrunk by one factor so both sides fit.
                    float width = img.Width * screen.DpiX / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96f);
                    float height = img.Height * screen.DpiY / (img.VerticalResolution > 0 ? img.VerticalResolution : 96f);
                    float d = Math.Max(1f, Math.Max(width / Math.Max(box.Width, 1f), height / Math.Max(box.Height, 1f)));
                    screen.DrawImage(img, box.X, box.Y, width / d, height / d);
                }
            }

            if (Settings.DrawBorders(ObjectType))
            {
                screen.DrawRectangle(Settings.DrawBordersPen, box.X, box.Y, box.Width, box.Height);
            }

            AfterPaint(screen);
        }

        protected override void UpdateBaseXmlNode(XmlDocument xml, ref XmlNode node)
        {
            XmlNode fileNode = xml.CreateElement("FileName");
            fileNode.InnerText = FileName;
            node.AppendChild(fileNode);

            XmlNode stretchNode = xml.CreateElement("Stretch");
            stretchNode.InnerText = _stretch.ToString();
            node.AppendChild(stretchNode);
        }
    }
}
