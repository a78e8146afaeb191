using System.Drawing;


namespace ExPrD
{
    /// <summary>
    /// This class responds for storing the information about a header of the type table
    /// </summary>
    internal class TableHeaderClass : HeaderFooterBaseClass
    {

        /// <summary>
        /// Returns the node name of the object
        /// </summary>
        /// <returns>Node name</returns>
        protected override string getXmlNodeName()
        {
            // Element name that GetXmlNode writes for table headers. This constructor does not
            // touch either static counter, so ID stays 0.
            return "table_header";
        }
    
        public TableHeaderClass() { }


        /// <summary>
        /// Stores the original start point (TOP-LEFT) of the table header before the page processing
        /// </summary>
        public PointF OriginalStartPoint;


        /// <summary>
        /// This field will store the the very TOP_LEFT point of the table area, including the header.
        /// </summary>
        public PointF LastLeftTop;

        /// <summary>
        /// This field holds the last point of the header used to calculate the header
        /// </summary>
        public PointF LastRightBottom { get; private set; }

        /// <summary>
        /// Saves the last Left-Top point to be used after page wrap processing.
        /// </summary>
        /// <param name="xOffset">X initial axis.</param>
        /// <param name="yOffset">Y initial axis.</param>
        internal void SetLastLeftTop(float xOffset, double yOffset)
        {
            // Starting a new header area clears the previous bottom-right point, so a stale value
            // from before a page wrap is never reused.
            LastLeftTop = new PointF(xOffset, (float)yOffset);
            // A default PointF is (0,0) until SetLastRightBottom is called.
            LastRightBottom = new PointF();
        }

        /// <summary>
        /// After known all values and computation during the print of the
        /// header, this method is used to define the Height and Width values.
        /// </summary>
        /// <param name="xVal">Width</param>
        /// <param name="yVal">Height</param>
        internal void SetLastRightBottom(float xVal, float yVal)
        {
            // Size is measured from the saved top-left. With LastLeftTop (20,100) and a call of
            // (220,160), Width=200 and Height=60. SetLastLeftTop must run first, or the sizes are
            // measured from (0,0).
            Width = xVal - LastLeftTop.X;
            Height = yVal - LastLeftTop.Y;
            LastRightBottom = new PointF(xVal, yVal);
        }
    }
}
