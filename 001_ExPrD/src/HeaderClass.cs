using System;


namespace ExPrD
{
    /// <summary>
    /// Describes the Header object class
    /// </summary>
    internal class HeaderClass : HeaderFooterBaseClass
    {
        /// <summary>
        /// Object constructor
        /// </summary>
        public HeaderClass()
        {
            // The counter is shared by every header and kept apart from the footer counter. A
            // header and a footer can therefore both have ID 1.
            ID = ++HeaderFooterBaseClass.LastHeaderId;
        }

        /// <summary>
        /// Returns the XML node name
        /// </summary>
        /// <returns>Node name</returns>
        protected override string getXmlNodeName()
        {
            // Element name that GetXmlNode writes for headers.
            return "header";
        }
    }
}
