using System.Collections;
using System.Drawing;


namespace ExPrD
{
    /// <summary>
    /// Represents the overall table class of expressr12 language
    /// This class grants to store all table info such as:
    /// 
    /// 1. Margins
    /// 2. Table cells information such as
    ///     
    ///     A) RowHeight: TableRowHeights - list of distinct properties for the table rows
    ///     B) ColumnWidth: Hashtable list to hold the definitions of X axis for each cells 
    ///     C) Border Settings: Borders class definition
    ///     
    /// 3. Inner black
    /// 4. Border settings and colors.
    /// </summary>
    internal class TableClass
    {
        /// <summary>
        /// Sets the default border color of the table to black
        /// </summary>
        public TableClass(){ BorderColor = Color.Black; }
        
        /// <summary>
        /// Only EndColumnX is set in this class, by ComputeTotalWidth.
        /// </summary>
        internal float StartColumnX;
        internal float EndColumnX;

        /// <summary>
        /// This property holds the last printed point of the TABLE class object
        /// </summary>
        internal PointF LastRightBottom { get; set; }

        /// <summary>
        /// This property holds the start point of the TABLE after the HEADER was printed, if applicable
        /// </summary>
        internal PointF LastLeftTop { get { return TableHeader.LastLeftTop; } }

        /// <summary>
        /// This property defines the border width for all cells in the table
        /// </summary>
        internal float BorderWidthInner { get; set; }

        /// <summary>
        /// This property defines the border width for the table header
        /// </summary>
        internal float BorderWidthHeader { get; set; }


        /// <summary>
        /// This property defines the border color for the left side of the table. Usually this controls the
        /// left border of any rectangle or square.
        /// </summary>
        internal Color BorderColorLeft { get; set; }


        /// <summary>
        /// This property defines the border color for the right side of the table. Usually this controls the
        /// right border of any rectangle or square.
        /// </summary>
        internal Color BorderColorRight { get; set; }


        /// <summary>
        /// This property defines the border color for the top side of the table. Usually this controls the
        /// top border of any rectangle or square.
        /// </summary>
        internal Color BorderColorTop { get; set; }


        /// <summary>
        /// This property defines the border color for the bottom side of the table. Usually this controls the
        /// bottom border of any rectangle or square.
        /// </summary>
        internal Color BorderColorBottom { get; set; }

        /// <summary>
        /// This property defines the border color for the table header
        /// </summary>
        internal Color BorderColorHeader { get; set; }


        /// <summary>
        /// This property defines the border color for the inner part of the table, excluding all side borders
        /// </summary>
        internal Color BorderColorInner { get; set; }

        /// <summary>
        /// This property defines the border color for the whole table
        /// All four sides received the same value at once.
        /// </summary>
        internal Color BorderColor {
            // Only the left colour is returned. After the individual colours are set differently,
            // this value no longer stands for all sides.
            get { return BorderColorLeft; }
            set
            {
                // The setter writes all six colours, including the header and inner ones. The
                // constructor uses it so that every border starts black.
                BorderColorLeft = BorderColorRight = BorderColorTop = BorderColorBottom = BorderColorHeader = BorderColorInner = value;
            }
        }

        /// <summary>
        /// TableHeaderClass referece object to grant access to the header if exists
        /// </summary>
        public TableHeaderClass TableHeader { get; set; }

        /// <summary>
        /// List of table cell, kept in memory during the table processing.
        /// </summary>
        internal Hashtable CellSettings = new Hashtable();

        /// <summary>
        /// Gets or sets the Borders of the TableClass
        /// </summary>
        internal BordersClass Borders { get; set; } = new BordersClass(0, 0, 0, 0, false);

        #region Methods


        /// <summary>
        /// The table cell list must keep information like Cell X and the entire width
        /// Default method signature to store the width of a particular cell.
        /// </summary>
        /// <param name="iCurrentCellIndex">Current cell index of the table</param>
        /// <param name="tcc">Table cell meta data</param>
        internal void SaveDataItem(int iCurrentCellIndex, TableCellClass tcc)
        {
            // Saving the same index again replaces the earlier entry instead of throwing on a
            // duplicate key.
            if (!CellSettings.ContainsKey(iCurrentCellIndex))
                CellSettings.Add(iCurrentCellIndex, tcc);
            else
                CellSettings[iCurrentCellIndex] = tcc;

            // Index 0 has no left neighbour. Each later cell closes the previous one: if cell 0
            // starts at X=10 and cell 1 starts at X=60, cell 0 gets EndColumnX=60.
            if (iCurrentCellIndex > 0)
            {
                // Cell index - 1 must already be saved. Otherwise the lookup returns null and the
                // next line throws.
                TableCellClass oldTableCellInfo = GetTableCellSettings(iCurrentCellIndex - 1);
                oldTableCellInfo.EndColumnX = tcc.StartColumnX; 
                oldTableCellInfo.EndColumnValue = tcc.StartColumnValue;
            }
        }

        /// <summary>
        /// Get Table cell settings based on a current index position
        /// </summary>
        /// <param name="iCurrentCellIndex">Current index position of the cell to be found</param>
        /// <returns>Table cell settings information</returns>
        internal TableCellClass GetTableCellSettings(int iCurrentCellIndex)
        {
            // Hashtable returns null for a missing key, so an unknown index gives null here
            // instead of an exception.
            return (TableCellClass)CellSettings[iCurrentCellIndex];
        }

        /// <summary>
        /// Compute the total width of the table based on the column size defined
        /// </summary>
        internal void ComputeTotalWidth(int iCurrentTableCell)
        {
            // Takes the end X of the given cell. A cell's end is filled only once the next cell
            // has been saved.
            EndColumnX = GetTableCellSettings(iCurrentTableCell).EndColumnX;
        }
        #endregion
    }
}
