namespace ExPrD
{
    /// <summary>
    /// Describes the Footer object class
    /// </summary>
    internal class FooterClass : HeaderFooterBaseClass
    {
        /// <summary>
        /// Object constructor
        /// </summary>
        public FooterClass()
        {
            // The counter is static and shared by every footer, so IDs run 1, 2, 3 in order of
            // creation. They keep counting up until LastFooterId is reset elsewhere.
            ID = ++HeaderFooterBaseClass.LastFooterId;
        }

        /// <summary>
        /// Returns the XML node name
        /// </summary>
        /// <returns>Node name</returns>
        protected override string getXmlNodeName()
        {
            // Element name that GetXmlNode writes for footers.
            return "footer";
        }
    }
}
