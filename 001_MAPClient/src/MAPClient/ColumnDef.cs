/*
 * Wraps one configured map column (a mapColumn) with the per-table state worked out at run time:
 * the measured width, the table column type, visibility and an optional label override. Width and
 * label each prefer a value set at run time and otherwise fall back to the configuration.
 */
namespace MAPClient
{
    public class ColumnDef
    {
        public string colname;
        public Bravinix.ProjectObjectModel.mapColumn mapColumn;
        /// <summary>
        /// Stays false until set from outside; nothing in this class changes it.
        /// </summary>
        public bool hasdata = false;
        bool visible;
        int calcwidth;
        Bravinix.ProjectObjectModel.mapFieldDefType tableColType;
        bool wordWrap;
        System.Drawing.Font cellFont;
        string dataLabel;
        /// <summary>
        /// The mapColumn must not be null, since its field is read at once. The cell font is built
        /// only when the column has a cellfont, so getCellFont returns null otherwise.
        /// </summary>
        public ColumnDef(Bravinix.ProjectObjectModel.mapColumn mapColumn)
        {
            this.colname = mapColumn.field;
            this.mapColumn = mapColumn;
            wordWrap = mapColumn.wordwrap;
            if (mapColumn.cellfont != null)
                cellFont = mapColumn.cellfont.getFont();
        }

        public System.Drawing.Font getCellFont()
        {
            return cellFont;
        }
        public void setCalcWidth(int value)
        {
            calcwidth = value;
        }

        /// <summary>
        /// Zero counts as unset, so setCalcWidth(0) brings back the configured width_int. For
        /// example, a width set to 120 returns 120, and set to 0 returns mapColumn.width_int.
        /// </summary>
        public int getCalcWidth()
        {
            if (calcwidth != 0)
                return calcwidth;
            return mapColumn.width_int;
        }
        public Bravinix.ProjectObjectModel.mapFieldDefType getTableColumnType()
        {
            return tableColType;
        }

        public void setTableColumnType(Bravinix.ProjectObjectModel.mapFieldDefType value)
        {
            tableColType = value;
        }

        public bool getVisible()
        {
            return visible;
        }

        public void setVisible(bool value)
        {
            visible = value;
        }
        /// <summary>
        /// Only null falls back to mapColumn.label; an empty string set as an override is returned
        /// as it is.
        /// </summary>
        public string getDataLabel()
        {
            if (dataLabel != null)
                return dataLabel;
            return mapColumn.label;
        }
        public void setDataLabel(string value)
        {
            dataLabel = value;
        }
        public Bravinix.ProjectObjectModel.mapColorsCType getCellColors()
        {
            return mapColumn.cellcolor;
        }
    }
}
