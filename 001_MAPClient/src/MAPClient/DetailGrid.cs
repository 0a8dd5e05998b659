/*
 * BravinixDataField is a name and value pair fixed at construction. BravinixDetailGrid shows a
 * data table in a grid. The constructor first asks the app instance for the table named by
 * mapgrid.table. If there is none, it creates one from the parent grid's detail descriptor and
 * marks itself as a detail grid. It then configures the grid and listens for changes to that
 * table. TableChanged reloads the current row when the change belongs to it and rebinds the grid.
 * resetField gives detail grids a freshly created table before rebinding.
 */
using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class BravinixDataField
    {
        private string name;
        private object value;

        public BravinixDataField(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public string getName()
        {
            return name;
        }

        public object getValue()
        {
            return value;
        }

    }

    public class BravinixDetailGrid : BravinixGrid, ScreenFieldInterface
    {
        private String detailTableName;
        private String parentTableName;
        /// <summary>
        /// A grid is master when its table came from the app instance and detail when the table was
        /// created from the parent's descriptor.
        /// </summary>
        private enum mapGridType {master, detail};
        private mapGridType gridtype;
        /// <summary>
        /// Guards runTableChangedTriggers against re-entry and is cleared in its finally block.
        /// </summary>
        private bool tableChangedActionsRunning = false;

        public static BravinixDetailGrid buildField (Bravinix.ProjectObjectModel.mapGrid mapgrid, AppInstance appinst, BravinixGrid parentGrid, ScreenInterface parentScreen, int screenspace)
        {
            BravinixDetailGrid dg = new BravinixDetailGrid(mapgrid, appinst, parentGrid, parentScreen, screenspace);
                return dg;
        }

        private BravinixDetailGrid(Bravinix.ProjectObjectModel.mapGrid mapgrid, AppInstance appinst, BravinixGrid parentGrid,
            ScreenInterface parentScreen, int screenspace)
            : base(appinst, parentScreen, mapgrid)
        {
                 this.mapgrid = mapgrid;
            detailTableName = mapgrid.table;
            gridtype = mapGridType.master;
           
            dataTable = appinst.getDataTable(mapgrid.table);
            // A missing table means this is a detail grid. Without a parent grid, the error is
            // logged and the constructor returns before configGrid and listener registration, so
            // the grid stays unconfigured.
            if (dataTable == null)
            {
                if (parentGrid == null )
                { // no master table or no grid row
                    Logger.error("detail table and no parent grid row " + detailTableName);
                    return;
                }
                parentTableName = parentGrid.getTableName();
                BravinixDataTableDescriptor parentDescriptor = parentGrid.getDetailDescriptor(mapgrid.table);

                dataTable = TableFactory.createDataTable(parentDescriptor, detailTableName);
                gridtype = mapGridType.detail;
            }

                try
                {
                                   // The fourth argument is true only for detail grids. A
                                   // SetupException is logged, and listener registration still
                                   // follows.
                                   configGrid(parentScreen, dataTable.getPK(), mapgrid, gridtype != mapGridType.master, dataTable.getDescriptor());
                }
                catch (SetupException ex)
                {
                    Logger.error("config detail grid", ex);
                }
          
                // Registering under mapgrid.table is what makes TableChanged fire for this grid.
                Listeners.addTableChangeListener(this, detailTableName);
        }

        /// <summary>
        /// The focus listener is both attached to GotFocus and stored in FocusListener. Tag lets
        /// handlers find this grid.
        /// </summary>
        public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
        {
            mgr.Add(this);
            associatedManager = mgr;
            Tag = this;
            GotFocus += focusListener;
            FocusListener = focusListener;
            setChangeListener(changelistener);
        }

        public override void setChangeListener(EventHandler listener)
        {
            if (listener != null)
            {
                changeListenerHandler += listener;
            }
        }

        /// <summary>
        /// A grid has no single mapField, so null is returned.
        /// </summary>
        public override Bravinix.ProjectObjectModel.mapField getMapField()
        {
            return null;
        }

        public override BravinixDataTableDescriptor getDetailDescriptor(string tablename)
        {
           return tableDescriptor.getDetailDescriptor(tablename);
        }

        public string getText()
        {
            return "";
        }

        public override void setColors(Bravinix.ProjectObjectModel.mapColorsCType fieldColor, Bravinix.ProjectObjectModel.mapColorsCType labelColor)
        {
        }

        /// <summary>
        /// The value must be a BravinixDataTable, and any other type throws InvalidCastException. A
        /// null value keeps the current table, and the grid rebinds in both cases.
        /// </summary>
        public override void setValue(object value)
        {
            BravinixDataTable dt = null;
            if (value != null)
            {
                dt = (BravinixDataTable)value;
            }
            if (dt != null)
            {
                setDataTable (dt);
            }
            dataBind_grid();
        }

        public override object getValue()
        {
            return dataTable;
        }

        public override string getDataField()
        {
            return detailTableName;
        }

        /// <summary>
        /// parentTableName is set only on the detail path of the constructor, so master grids
        /// return null here.
        /// </summary>
        public override string getDataTableName()
        {
            return parentTableName;
        }

        /// <summary>
        /// Detail grids get a new table built from the grid descriptor and named by getDataField,
        /// while master grids keep theirs. TableChanged with a null parent key then only runs the
        /// triggers and rebinds.
        /// </summary>
        public override void resetField()
        {
            Logger.monitor("resetField");
            if (gridtype == mapGridType.detail)
            {
                BravinixDataTableDescriptor dt = getGridDescriptor ();

                BravinixDataTable newDataTable = TableFactory.createDataTable(dt, getDataField());
                setDataTable(newDataTable);
              
            }
            
            TableChanged(getTableName(), null);
        }

        public bool keyChar(char key, int status, int time)
        {
            bool retval = false;

            return retval;
        }

        #region Event Handling
        /// <summary>
        /// Focus is passed on to the first control of the header when a header exists.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (header != null)
            {
               header.Controls[0].Focus();
            }

        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

        }
        #endregion

        
        /// <summary>
        /// The current row is reloaded only when the changed parent key equals the current row's
        /// key as a string. A null key skips the reload.
        /// </summary>
        public override void TableChanged(String table, string parentPkValue)
        {
                       
            if (currentRow != null && (parentPkValue != null) && (parentPkValue == currentRow.getPKValue()))
            {
                            setValue(currentRow, false);

            }
            runTableChangedTriggers(parentPkValue);
            dataBind_grid();
        }

        private void runTableChangedTriggers(string pkValue)
        {
            try
            {
                if (!tableChangedActionsRunning)
                {
                    tableChangedActionsRunning = true;
                    if (pkValue != null)
                    {
                        BravinixDataRow bravinixDataRow = dataTable.getDataRow(pkValue);
                    }

                }
            }
            finally
            {
                tableChangedActionsRunning = false;
            }
        }

        public override void RowFieldChanging(BravinixDataRow row, string fieldChanged, RowChangeListeners.ListenTypes type)
        {
            setValue(row, false);
        }

        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
        }

        public override void setEditable(bool editable)
        {
        }

    }
}
