using System.Drawing;

using ExPrD.GObjects;


namespace ExPrD
{
    /// <summary>
    /// This class holds information about the Cell settings (PositionX and Width)
    /// The footprint will be resonsible to keep a proper position for each row.
    /// </summary>
    internal class TableCellClass
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        internal TableCellClass() { }


        
        /// <summary>
        /// This field is used to store the X value property of resulted cell
        /// It is necessary during the XY process calculations to keep a proper
        /// content alling according the specifications
        /// </summary>
        internal PointF EndPositionAlign { get; set; }



        /// <summary>
        /// Gets or sets the text align property of the current table cell
        /// </summary>
        internal TextAlign TextAlign { get; set; } = TextAlign.Left;

        /// <summary>
        /// StartColumnValue and StartColumnX are given by the caller. TableClass.SaveDataItem fills
        /// EndColumnValue and EndColumnX from the start of the next cell.
        /// </summary>
        internal double StartColumnValue;
        internal float StartColumnX;
        internal double EndColumnValue;
        internal float EndColumnX;
    }
}
