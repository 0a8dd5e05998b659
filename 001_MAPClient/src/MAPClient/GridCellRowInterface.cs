using System.Windows.Forms;

namespace MAPClient
{
    /// <summary>
    /// Contract for a grid row: it exposes the owning multiline row and whether it holds data.
    /// </summary>
    public abstract class GridCellRowInterface : GridControl
    {
        public abstract MultilineCellsRowManager parentRow { get; }

        /**
         * When this row is manually reset, false is returned,
         * It also means that all the children rows are manually reseted
         * True means that this widget has data, also called by GridLayouManager
         * to reset column widths
         */
        public abstract bool hasData { get; }
    }
}
