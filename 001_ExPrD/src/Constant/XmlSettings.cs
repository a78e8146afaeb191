// XML highlighter settings 

using System.Drawing;

namespace ExPrD.Constant
{
    /// <summary>
    /// Colors used by XML syntax highlight
    /// </summary>
    static class XmlSettings
    {
        internal static Color colorXmlDeclaration = Color.Blue;
        internal static Color colorTagBorders = Color.Blue;
        internal static Color colorTagName = Color.Black;
        internal static Color colorInnerText = Color.Black;
        internal static Color colorComment = Color.Gray;
    }
}
