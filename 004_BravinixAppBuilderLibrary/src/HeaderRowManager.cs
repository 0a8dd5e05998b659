/*
 * Lays out a row of header cells side by side inside a panel of fixed height. Every cell passed to
 * the two-argument add is kept in a list for lookup by index, but only cells marked to show become
 * child controls. Layout then places only the visible child cells from left to right.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
	public class HeaderRowManager : Panel
	{
		private int x = 0;

	    private List<HeaderCell> fieldList = new List<HeaderCell>();

        public HeaderRowManager(int height)
		{
            this.Height = height;
		}

        public void add(HeaderCell f)
        {
        }

        public void add(HeaderCell f, bool showInHeader)
		{
            fieldList.Add(f);

            if (showInHeader)
            {
                this.Controls.Add(f);
            }
		}

        public void positionField(HeaderCell f)
		{
			f.Left = x;
			// The offset is kept between calls, so cells positioned one after another sit edge to
			// edge.
			x = x + f.Width;
		}

        public void layout()
        {
            int left = 0;
            int cellWidth = 0;

            // Every child control is cast to HeaderCell, so only header cells may be added to this
            // panel.
            foreach (HeaderCell f in Controls)
            {
                if (f.isVisible)
                {
                    cellWidth = f.Width;

                    // Hidden cells take no space: visible cells 40 and 60 wide on either side of a
                    // hidden one get lefts 0 and 40.
                    f.Left = left;
                    left = left + cellWidth;

                    f.Height = this.Height;
                    f.Top = 0;

                    f.Visible = true;
                    f.BorderStyle = BorderStyle.FixedSingle;
                }
            }
        }

        public HeaderCell getHeaderCell(int i)
        {
            // Indexes follow the order cells were added and include cells that are not shown in
            // the header.
            return fieldList[i];
        }

        public HeaderCell getCell(int i)
        {
            return fieldList[i];
        }


	}
}
