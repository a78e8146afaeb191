/*
 * Stand-in for the template objects (namespace ExPrStD.Objects.Xml) of the maker's report-template
 * library ExPrStD, which the program's data binding (DataBinding/DBinding.cs) fills with values.
 * A template is an XML file of positioned items, read by Procedures.loadFromXml: single-line text
 * (XmlItemESTB), wrapped text boxes (XmlItemETB) and tables of cells (XmlItemET). Positions and
 * sizes are pixels (96 per inch) of the page surface that ParseControl renders; the README section
 * "Data binding template" describes the file.
 */
using System.Collections.Generic;

namespace ExPrStD.Objects.Xml
{
    /// <summary>
    /// One loaded template: the file it came from and its items in file order.
    /// </summary>
    public class XmlFile
    {
        public string FileName = "";
        public List<XmlItem> Items = new List<XmlItem>();
    }

    /// <summary>
    /// An item placed on a template page. A Width or Height of 0 means up to the page's right or
    /// bottom edge.
    /// </summary>
    public abstract class XmlItem
    {
        public string ItemName { get; set; } = "";
        /// <summary>1-based page number.</summary>
        public int Page = 1;
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }

    /// <summary>
    /// Static text on a single line; line breaks in the text become spaces and what does not fit
    /// the width is cut off.
    /// </summary>
    public class XmlItemESTB : XmlItem
    {
        public string text = "";
    }

    /// <summary>
    /// Text box: the text is wrapped at word boundaries to the width, and lines beyond the height
    /// are dropped.
    /// </summary>
    public class XmlItemETB : XmlItem
    {
        public string text = "";
    }

    /// <summary>
    /// Table: each body row takes one text line, and each cell starts where the widths of the
    /// columns before it end; a cell past the last column width is not written.
    /// </summary>
    public class XmlItemET : XmlItem
    {
        public XmlTable tabulka = new XmlTable();
    }

    /// <summary>
    /// Column widths in pixels and the body rows, each a list of cells by column.
    /// </summary>
    public class XmlTable
    {
        public List<int> columnWidths = new List<int>();
        public List<List<XmlTableCell>> body = new List<List<XmlTableCell>>();
    }

    public class XmlTableCell
    {
        public string columnValue = "";
    }
}
