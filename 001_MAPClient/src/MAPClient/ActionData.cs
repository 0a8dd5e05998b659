/*
 * Holds the context of one action or script run. The constructor fills the grid, data row,
 * application instance, field list and screen, and the rest are set afterwards through setters. A
 * value that is never set reads as null, or false for the flags. getAppData reaches through the
 * application instance instead of keeping its own copy. CloseOccured is a public field read and
 * written directly, unlike the other state, which sits behind get and set methods.
 */
using System;
using System.Text;

namespace MAPClient
{
    /// <summary>
    /// What an action or script runs on: the grid, data row, application, field list and screen it was started
    /// from, the field it is for, and what a synch hands to its new-records script. Scripts read and set the cancel
    /// flag and write their output here.
    /// </summary>
    public class ActionData
    {
        private BravinixGrid grid;
        private BravinixDataRow row;
        private AppInstance appInst;
        private ScreenFieldList fields;
        private ScreenInterface screen;
        private ScreenFieldInterface field;
        /// <summary>
        /// The constructor does not fill this, so it stays null until setDataTable is called.
        /// </summary>
        private BravinixDataTable dataTable;
        private MultilineCellsRowManager gridRow;
        private CallInfo callInfo;
        private SynchResults recsReceived;
        private String ruleName;
        private StringBuilder output;
        /// <summary>
        /// Both flags start false and stay so unless their setters are called.
        /// </summary>
        private bool onload = false;
        private bool cancel = false;

        /// <summary>
        /// Public field with no accessor pair; starts false.
        /// </summary>
        public bool CloseOccured = false;

        /// <summary>
        /// Any argument may be null; the background timer scripts pass only the application
        /// instance and leave the other four null.
        /// </summary>
        public ActionData(BravinixGrid grid, BravinixDataRow row, AppInstance appInst, ScreenFieldList fields, ScreenInterface screen)
        {
            this.grid = grid;
            this.row = row;
            this.appInst = appInst;
            this.fields = fields;
            this.screen = screen;
        }

        public BravinixGrid getGrid()
        {
            return grid;
        }

        public void setGrid(BravinixGrid grid)
        {
            this.grid = grid;
        }

        public BravinixDataRow getRow()
        {
            return row;
        }

        /// <summary>
        /// The setter is named setDataRow, though the getter is getRow.
        /// </summary>
        public void setDataRow(BravinixDataRow row)
        {
            this.row = row;
        }

        public AppInstance getAppInst()
        {
            return appInst;
        }

        public AppData getAppData()
        {
            // Gives null when no application instance was given, instead of throwing.
            return appInst == null ? null : appInst.getAppData();
        }

        public ScreenFieldList getFields()
        {
            return fields;
        }

        public ScreenInterface getScreen()
        {
            return screen;
        }

        public ScreenFieldInterface getField()
        {
            return field;
        }

        public void setField(ScreenFieldInterface field)
        {
            this.field = field;
        }

        public BravinixDataTable getDataTable()
        {
            return dataTable;
        }

        public void setDataTable(BravinixDataTable dataTable)
        {
            this.dataTable = dataTable;
        }

        /// <summary>
        /// Nothing sets the grid row or the call info yet; scripts read them as nil.
        /// </summary>
        public MultilineCellsRowManager getGridRow()
        {
            return gridRow;
        }

        public CallInfo getCallInfo()
        {
            return callInfo;
        }

        public SynchResults getRecsReceived()
        {
            return recsReceived;
        }

        public void setRecsReceived(SynchResults recsReceived)
        {
            this.recsReceived = recsReceived;
        }

        public String getRuleName()
        {
            return ruleName;
        }

        public void setRuleName(String ruleName)
        {
            this.ruleName = ruleName;
        }

        public StringBuilder getOutput()
        {
            return output;
        }

        /// <summary>
        /// The builder is kept by reference, so text a script appends is seen by anyone holding the
        /// same StringBuilder.
        /// </summary>
        public void setOutput(StringBuilder output)
        {
            this.output = output;
        }

        public bool getOnload()
        {
            return onload;
        }

        public void setOnload(bool onload)
        {
            this.onload = onload;
        }

        public bool getCancel()
        {
            return cancel;
        }

        public void setCancel(bool cancel)
        {
            this.cancel = cancel;
        }
    }
}
