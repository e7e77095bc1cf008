namespace SolleNix
{
    /// <summary>
    /// Determines how the controls are distributed within a column.
    /// </summary>
    public enum MultiColumnPanelLayoutStyle
    {
        /// <summary>
        /// Default value. First column is filled with elements before starting the second (left to right).  
        /// </summary>
        FillFirstColumn = 0,

        /// <summary>
        /// In this style, the controls are spread evenly over the columns, each column using
        /// the same row positions as the first one and the rows being spaced out over the height
        /// of the panel.  (This assumes all of the controls have the same size.)
        /// </summary>
        BalanceColumns = 1
    }
}
