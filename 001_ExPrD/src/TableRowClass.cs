using System.Drawing;

using ExPrD.GObjects;


namespace ExPrD
{
    /// <summary>
    /// Table row container class, which it will be used to store the features 
    /// about the table row definitions only. For each row we must know the 
    /// PositionStart, PositionOffsetTop and PositionOffsetBottom. These three values 
    /// will hold the y information needed to calculate the positions in PDF file.
    /// </summary>
    internal class TableRowClass
    {
        /// <summary>
        /// Default contructor method of this class.
        /// </summary>
        /// <param name="positionStart">PointF positionStart</param>
        internal TableRowClass(PointF positionStart)
        {
            // A PointF is a struct, so the row keeps its own copy of the start point.
            PositionStart = positionStart;
        }




        internal PointF PositionStart;
        internal float PositionOffsetTop;
        internal float PositionOffsetBottom;
        /// <summary>
        /// Each row gets its own new container, so rows never share drawn objects.
        /// </summary>
        internal ContainerGO Container = new ContainerGO();
    }
}
