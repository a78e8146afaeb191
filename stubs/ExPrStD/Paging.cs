/*
 * Stand-in for ExPrStD.Paging of the maker's report-template library ExPrStD: the pages that
 * Procedures.parseXMLListLite lays the template items out on and ParseControl writes out.
 */
using System.Collections.Generic;
using ExPrStD.Objects.Xml;

namespace ExPrStD.Paging
{
    /// <summary>
    /// The pages of the last layout (parseXMLListLite), first page first.
    /// </summary>
    public static class DocumentPages
    {
        public static List<DocumentPage> Pages = new List<DocumentPage>();
    }

    public class DocumentPage
    {
        /// <summary>1-based.</summary>
        public int Number;
        public List<XmlItem> Items;

        public DocumentPage(int number, List<XmlItem> items)
        {
            Number = number;
            Items = items;
        }
    }
}
