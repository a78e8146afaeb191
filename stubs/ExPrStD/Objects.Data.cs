/*
 * Stand-in for the data objects (namespace ExPrStD.Objects.Data) of the maker's report-template
 * library ExPrStD. DataBinding/DBinding.cs reads the data file with XmlSerializer into DataXml:
 * regular items give the text of the template item of the same name, table items give single
 * cells of a template table by 0-based row and column.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ExPrStD.Objects.Data
{
    /// <summary>
    /// Root of a data file: &lt;DataXml&gt;&lt;DataItems&gt; holding DataItemRegular and
    /// DataItemTable elements.
    /// </summary>
    public class DataXml
    {
        [XmlArrayItem(typeof(DataItemRegular))]
        [XmlArrayItem(typeof(DataItemTable))]
        public List<DataItem> DataItems = new List<DataItem>();
    }

    /// <summary>
    /// Names the template item that receives the value.
    /// </summary>
    public abstract class DataItem
    {
        [XmlAttribute]
        public string name = "";
    }

    /// <summary>
    /// The element's text replaces the text of a text item.
    /// </summary>
    public class DataItemRegular : DataItem
    {
        [XmlText]
        public string value = "";
    }

    public class DataItemTable : DataItem
    {
        public List<DataItemTableCell> cells = new List<DataItemTableCell>();
    }

    /// <summary>
    /// The element's text replaces one cell of a template table; row and col are 0-based.
    /// </summary>
    public class DataItemTableCell
    {
        [XmlAttribute]
        public int row;
        [XmlAttribute]
        public int col;
        [XmlText]
        public string value = "";
    }
}
