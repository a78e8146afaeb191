/*
 * Stand-in for ExPrStD.Procedures of the maker's report-template library ExPrStD: loadFromXml
 * reads a template XML file into its items, and parseXMLListLite lays the items out on the pages
 * of Paging.DocumentPages, which ParseControl then writes as print-file lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ExPrStD.Objects.Xml;
using ExPrStD.Paging;

namespace ExPrStD
{
    public static class Procedures
    {
        /// <summary>
        /// Reads the template into xmlFile and returns its items in file order. The children of
        /// the root element are the items: ESTB, ETB (text in the element) and ET (Column and Row
        /// elements, each Row holding Cell elements). An unknown element or a bad number throws.
        /// </summary>
        public static List<XmlItem> loadFromXml(string fileName, XmlFile xmlFile)
        {
            XDocument doc;
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                doc = XDocument.Load(reader);
            }
            xmlFile.FileName = fileName;
            xmlFile.Items = new List<XmlItem>();
            foreach (XElement element in doc.Root.Elements())
            {
                XmlItem item;
                switch (element.Name.LocalName)
                {
                    case "ESTB":
                        item = new XmlItemESTB { text = element.Value };
                        break;
                    case "ETB":
                        item = new XmlItemETB { text = element.Value };
                        break;
                    case "ET":
                        XmlItemET table = new XmlItemET();
                        foreach (XElement column in element.Elements("Column"))
                        {
                            table.tabulka.columnWidths.Add(getInt(column, "width", 0));
                        }
                        foreach (XElement row in element.Elements("Row"))
                        {
                            table.tabulka.body.Add(row.Elements("Cell").Select(c => new XmlTableCell { columnValue = c.Value }).ToList());
                        }
                        item = table;
                        break;
                    default:
                        throw new XmlException("Unknown template item <" + element.Name.LocalName + "> in " + fileName);
                }
                item.ItemName = (string)element.Attribute("name") ?? "";
                item.Page = getInt(element, "page", 1);
                item.X = getInt(element, "x", 0);
                item.Y = getInt(element, "y", 0);
                item.Width = getInt(element, "width", 0);
                item.Height = getInt(element, "height", 0);
                xmlFile.Items.Add(item);
            }
            return xmlFile.Items;
        }

        /// <summary>
        /// Replaces DocumentPages.Pages with pages 1 to the highest page number any item names,
        /// each holding its items in list order; pages no item names stay empty. Items are not
        /// moved between pages.
        /// </summary>
        public static void parseXMLListLite(List<XmlItem> items)
        {
            List<DocumentPage> pages = new List<DocumentPage>();
            int lastPage = items.Count == 0 ? 0 : items.Max(i => i.Page);
            for (int number = 1; number <= lastPage; number++)
            {
                pages.Add(new DocumentPage(number, items.Where(i => i.Page == number).ToList()));
            }
            DocumentPages.Pages = pages;
        }

        private static int getInt(XElement element, string attribute, int defaultValue)
        {
            XAttribute value = element.Attribute(attribute);
            return value == null ? defaultValue : int.Parse(value.Value, CultureInfo.InvariantCulture);
        }
    }
}
