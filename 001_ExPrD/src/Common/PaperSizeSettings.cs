/*
 * Describes a sheet of paper by name, width, height, orientation and PaperKind. Static factories
 * build A4 and A5 in portrait and rotated form, and GetPaperSizeSettings picks one of them by
 * name. GetOriginalPaperSize turns the settings into a PaperSize whose RawKind is the stored kind.
 * Setting Landscape switches A4 and A5 between their plain and rotated kinds and rewrites the
 * name, but leaves width and height unchanged.
 */
using System.Drawing.Printing;

namespace ExPrD.Common
{
    class PaperSizeSettings
    {
        private string _paperName = string.Empty;
        private bool _landscape;
        private PaperKind _paperKind = PaperKind.A4;
        private int _paperWidth;
        private int _paperHeight;

        /// <summary>
        /// Sizes in hundredths of an inch, the unit PaperSize uses; 827 × 1169 is 8.27 × 11.69
        /// inches, A4 at 210 × 297 mm.
        /// </summary>
        private const int A4_WIDTH = 827;
        private const int A4_HEIGHT = 1169;
        private const int A5_WIDTH = 583;
        private const int A5_HEIGHT = 827;

        internal bool Landscape
        {
            get { return _landscape; }
            // For kinds other than A4, A5 and their rotated forms, such as Custom, only the flag
            // changes, yet the name is still overwritten with the kind's enum name, e.g. "Custom".
            set
            {
                _landscape = value;
                switch (_paperKind)
                {
                    case PaperKind.A4:
                    case PaperKind.A4Rotated:
                        {
                            if (_landscape)
                            {
                                _paperKind = PaperKind.A4Rotated;
                            }
                            else
                            {
                                _paperKind = PaperKind.A4;
                            }
                        }
                        break;
                    case PaperKind.A5:
                    case PaperKind.A5Rotated:
                        {
                            if (_landscape)
                            {
                                _paperKind = PaperKind.A5Rotated;
                            }
                            else
                            {
                                _paperKind = PaperKind.A5;
                            }
                        }
                        break;
                }
                // The name follows the kind; for example, setting true on A4 gives "A4Rotated".
                _paperName = _paperKind.ToString();
            }
        }
        internal string PaperName
        {
            get { return _paperName; }
            set { _paperName = value; }
        }
        internal int PaperWidth
        {
            get { return _paperWidth; }
            set { _paperWidth = value; }
        }
        internal int PaperHeight
        {
            get { return _paperHeight; }
            set { _paperHeight = value; }
        }  

        /// <summary>
        /// The kind defaults to Custom; nothing checks that landscape agrees with the kind or how
        /// width compares with height.
        /// </summary>
        internal PaperSizeSettings(string paperName, int width, int height, bool landscape, PaperKind kind = PaperKind.Custom)
        {
            _paperName = paperName;
            _landscape = landscape;
            _paperWidth = width;
            _paperHeight = height;    
            _paperKind = kind;

        }
        internal static PaperSizeSettings PaperA4
        {
            get                 
            {
                // Each factory read returns a new instance, so a caller can change one without
                // affecting others.
                return new PaperSizeSettings(PaperKind.A4.ToString(), A4_WIDTH, A4_HEIGHT, false, PaperKind.A4);
            }
        }
        internal static PaperSizeSettings PaperA4Rotated
        {
            get                 
            {
                // Rotated factories keep the portrait width and height; only the kind and the
                // landscape flag differ.
                return new PaperSizeSettings(PaperKind.A4Rotated.ToString(), A4_WIDTH, A4_HEIGHT, true, PaperKind.A4Rotated);
            }
        }
        internal static PaperSizeSettings PaperA5
        {
            get                 
            {
                return new PaperSizeSettings(PaperKind.A5.ToString(), A5_WIDTH, A5_HEIGHT, false, PaperKind.A5);
            }
        }
        internal static PaperSizeSettings PaperA5Rotated
        {
            get                 
            {
                return new PaperSizeSettings(PaperKind.A5Rotated.ToString(), A5_WIDTH, A5_HEIGHT, true, PaperKind.A5Rotated);
            }
        }
        /// <summary>
        /// Matches case-insensitively against the names "A5", "A5Rotated" and "A4Rotated"; anything
        /// else, including "A4" and unknown names, yields A4 portrait. A null argument throws from
        /// ToUpper.
        /// </summary>
        internal static PaperSizeSettings GetPaperSizeSettings(string paperTypeName)
        {
            string ptn = paperTypeName.ToUpper();
            if (ptn.Equals(PaperKind.A5.ToString().ToUpper()))
            {
                return PaperSizeSettings.PaperA5;
            }
            else if (ptn.Equals(PaperKind.A5Rotated.ToString().ToUpper()))
            {
                return PaperSizeSettings.PaperA5Rotated;
            }
            else if (ptn.Equals(PaperKind.A4Rotated.ToString().ToUpper()))
            {
                return PaperSizeSettings.PaperA4Rotated;
            }
            else 
            {
                return PaperSizeSettings.PaperA4;
            }
        }
        internal PaperKind PaperKind
        {
            get { return _paperKind; }
        }
        internal PaperSize GetOriginalPaperSize()
        {
            PaperSize ps = new PaperSize(PaperName, PaperWidth, PaperHeight);
            // The name/width/height constructor yields a custom size; setting RawKind afterwards
            // makes the result report the stored kind.
            ps.RawKind = (int)_paperKind;
            return ps;
        }
    }
}
