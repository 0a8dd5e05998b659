/*
 * Defines a grid column whose cells are TreeGridCell instances and which holds a default node
 * image that is carried over when the column is cloned.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        internal Image _defaultNodeImage = null;

        public TreeGridColumn()
        {
            this.CellTemplate = new TreeGridCell();
        }

        public override object Clone()
        {
            TreeGridColumn col = (TreeGridColumn)base.Clone();
            // The base Clone copies only the base column's settings, so the image field has to be
            // copied here.
            col._defaultNodeImage = this._defaultNodeImage;
            return col;
        }

        public System.Drawing.Image DefaultNodeImage
        {
            get { return _defaultNodeImage; }
            set { _defaultNodeImage = value; }
        }

    }
}
