using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MAPClient
{
	/// <summary>
	/// Panel holding the column header cells. fieldList keeps every added cell in add order, but
	/// only cells added with showInHeader become child controls, so index lookups and layout can
	/// see different sets.
	/// </summary>
	public class HeaderRowManager : Panel
	{
		private List<HeaderCell> fieldList = new List<HeaderCell>();
		private HeaderCell focussedHeader;
		private bool modified;
		/// <summary>
		/// Creates a HeaderRowManager
		/// </summary>
		/// <param name="height">the height of the header in pixels</param>
		public HeaderRowManager(int height)
			: base()
		{
			this.Height = height;
			this.AutoScroll = false;		//we can't have the scrollbar clutter the display!        
		}

		/// <summary>
		/// Gets the number of cells in the header
		/// </summary>
		/// <returns></returns> the number of cells in the header
		public int getFieldCount()
		{
			return fieldList.Count;
		}

		public void add(HeaderCell f) { 
		
		}
		
		
		
		/// <summary>
		/// Adds a HeaderCell to the header
		/// </summary>
		/// <param name="f">the HeaderCell to add</param>
		public void add(HeaderCell f, bool showInHeader)
		{
			// Every cell goes into fieldList so getHeaderCell and getCell can find it by index or
			// name, even when it is not shown.
			fieldList.Add(f);
			if (showInHeader) {
                this.Controls.Add(f);
			}
		} //end add

		/// <summary>
		/// Used to layout the header cells
		/// </summary>
		public void layout()
		{
			int thisLeft = 0;
			int index = 0;
			
			// Walks the child controls, not fieldList, so hidden-from-header cells never take up
			// width. Every child is cast to HeaderCell, so adding any other control type here
			// throws.
			foreach (HeaderCell h in this.Controls) {
				if (h.setVisible)
				{
					
					// Cells are packed left to right with no gap. For example, widths 40, 60 and
					// 50 give Left values 0, 40 and 100.
					int width = h.Width;
					h.Left = thisLeft;
					thisLeft += width;
					h.Height = this.Height;
					// isFirstHeadercell goes to the first visible cell, which may not be
					// Controls[0] when earlier cells are not visible.
					if (index == 0) {
						h.isFirstHeadercell = true;
					}
					else {
						h.isFirstHeadercell = false;
					}
					index++;
				}
			}
		}  //end layout

		/// <summary>
		/// Used to simulate scrolling of the Header, sets the Left property of the header panel
		/// This needs to be set to -(the desired scroll x position of the Detail panel)
		/// </summary>
		/// <param name="xpos">starting x position in pixels</param>
		public void setDisplayedXPos(int xpos)
		{
			
			//shift up or left
			this.Left = -xpos;	
			// Moving Left by the negative scroll offset keeps the captions lined up with the
			// scrolled detail area. A value of 0 resets it.
			this.Invalidate();
		} //end setDisplayedXPos

		/// <summary>
		/// Returns the HeaderCell at the column index specified
		/// </summary>
		/// <param name="i">column index to look for</param>
		/// <returns>HeaderCell at the column index</returns>
		public HeaderCell getHeaderCell(int i)
		{
			return fieldList[i];
		}

		/// <summary>
		/// Returns the HeaderCell for a specific column or null if there isn't one
		/// </summary>
		/// <param name="colname">column name to look for</param>
		/// <returns>HeaderCell at the column name</returns>
		public HeaderCell getHeaderCell(string colname)
		{
			
			// Linear search by field name. The first match wins, so with duplicate names the later
			// cells are never returned.
			for (int i = 0; i < fieldList.Count; i++) {
				HeaderCell h = fieldList[i];
				if (h.getField() == colname) {
					return h;
				}
			}
			return null;
		}
		public HeaderCell focusHeaderCell
		{
			get { return focussedHeader; }
			set
			{
				focussedHeader = value;
				Invalidate();
			} //end set
			
		} //end focusHeaderCell

		/// <summary>
		/// Returns the HeaderCell at the column index specified
		/// </summary>
		/// <param name="i">column index to look for</param>
		/// <returns>HeaderCell at the column index</returns>
		public HeaderCell getCell(int i)
		{
			return fieldList[i];
		} //end getCell

		/// <summary>
		/// Used to ask if we have a cell with focus
		/// </summary>
		/// <returns>true if there is a cell with focus, false otherwise</returns>
		public bool hasFocus()
		{
			return (focussedHeader != null);
		} //end hasFocus

		public bool nextFocus(bool forward)
		{
			// Moves focus among the child controls starting from the focused header. With no
			// focused header the search starts from null.
			bool b = SelectNextControl(focussedHeader,forward,false,true,false);
			
			return b;
		}

		public bool lastFocus()
		{
			// Throws when the panel has no child controls. If Focus fails, the search goes
			// backward from the last control to find one that can take focus.
			bool b = Controls[Controls.Count-1].Focus();
			if (!b) {
				
				b = SelectNextControl(Controls[Controls.Count-1],false,false,true,false);
				return b;
			}
			else
			{
				// focussedHeader is only set here when Focus succeeded. In the fallback path it is
				// left to the GotFocus handler.
				focussedHeader = (HeaderCell) (object) Controls[Controls.Count-1];
				return b;
			}
			
		}
		public bool firstFocus()
		{
			
			// Throws on an empty panel. The fallback searches forward from the first control to
			// find the next one that can take focus.
			bool b = Controls[0].Focus();
			if (!b) {
				
				b = SelectNextControl(Controls[0],true,false,true,false);
				return b;
			}
			else
			{
				focussedHeader = (HeaderCell) (object) Controls[0];
				return b;
			}

		}

		public void headerCell_GotFocus(Object sender, EventArgs e)
		{
			// These handlers keep focussedHeader in step with real focus. Losing focus clears it,
			// so hasFocus turns false until another cell gains focus.
			focussedHeader = (HeaderCell)sender;
		}

		public void headerCell_LostFocus(Object sender, EventArgs e)
		{
			focussedHeader = (HeaderCell)null;
		}


		public bool isModified
		{
			get { return modified; }
			set { modified = value; }
		}
	} //end HeaderRowManager
} //end namespace
