/*
 * Contract for a grid's row manager. It holds MultilineCellsRowManager rows and tracks the focused
 * row by index or primary-key value. It can step to the next or previous row, scroll its container
 * and remove its listeners.
 */
using System;
using System.Windows.Forms;

namespace MAPClient
{
	public interface GridMainManager
	{
		void add(MultilineCellsRowManager field);
		String getFocusRowPKValue();
		int getFocusRowIndex();
		MultilineCellsRowManager getFocusRowManager();

		int getNumRows();

		void setFocusRow(int row, bool down);
		void setFocusRow(String pkValue);
        bool doScroll(int dx, int dy);
		int getHeight();

		ScrollableControl getContainer();
		bool hasNextRow();
		bool hasPrevRow();
		String moveNextRow();
		String movePrevRow();

		MultilineCellsRowManager getGridRow(int index);
	    MultilineCellsRowManager getGridRow(string pkvalue);

	    int getRowCount();

		BravinixGrid getGrid();
		void removeListeners();

	}
}
