/*
 * Looks up the label row for a grid data row, using table and column names copied from a mapGrid,
 * and reads a label column from that row. getLabel calls getLookupRow and then reads the labelRow
 * field it set, so the two methods share that state.
 */
using System;
using System.Windows.Forms;

using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class DynamicGuiData
    {
        private String labeltable;
        private String labelselectrowfield;
        private String labelparentvaluefield;

        /// <summary>
        /// labelRow survives between calls. When a lookup is skipped, the previous row is returned.
        /// </summary>
        private BravinixDataRow labelRow;

        public DynamicGuiData(mapGrid mapgrid)
        {
            labeltable = mapgrid.labeltable;
            labelselectrowfield = mapgrid.labelselectrowfield;
            labelparentvaluefield = mapgrid.labelparentvaluefield;
        }

        public BravinixDataRow getLookupRow(AppInstance appinst, BravinixDataRow dataRow)
        {
            // labelparentvaluefield is not checked here. A null value is passed straight to
            // getCellData.
            if (labeltable != null && labelselectrowfield != null && dataRow!=null)
            {
                BravinixDataTable dataTable = appinst.getAppData().getDataTable(labeltable);
                // Tables whose descriptor type is 5 are read with getDataRow(""), which ignores
                // dataRow's values.
                if (dataTable.getDescriptor().getTableType() == 5)
                {
                    labelRow = dataTable.getDataRow("");
                }
                else
                {
                    Object pkValue = dataRow.getCellData(labelparentvaluefield);
                    // The row is cleared before the keyed lookup, so a null parent value yields
                    // null rather than the previous row.
                    labelRow = null;
                    if (pkValue != null)
                    {
                        // The parent value is converted with ToString and matched against
                        // labelselectrowfield in labeltable.
                        labelRow = appinst.getAppData().findTableRow(labeltable, labelselectrowfield, pkValue.ToString());
                    }
                }
            }
            return labelRow;
        }

        public String getLabel(AppInstance appinst, BravinixDataRow dataRow, String labelDataField)
        {
            // The returned row is not used directly; the labelRow field it sets is read below.
            getLookupRow(appinst, dataRow);
            if (labelRow != null)
            {
                Object val = labelRow.getCellData(labelDataField);
                if (val != null)
                {
                    return val.ToString();
                }
                // Reached when a row exists but its label cell is null. The method then returns
                // null.
                Logger.error("lookup row not found");
            }
            return null;
        }
    }
}
