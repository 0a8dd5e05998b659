/*
 * A WinForms user control that edits one mapAction belonging to a map object, split across three
 * tabs: form actions, grid row or column actions, and field property actions. init fills the combo
 * boxes from the parent object, the action's current values and the application metadata, then
 * picks the tab to open on. The loading flag is set during init so that data-bind selections made
 * there are not written back. After setup, the event handlers write each user edit straight into
 * the shared action object (field, actionstring, confirm, script, databindtype). Deleting and
 * reordering are not done here; they are raised through ItemDeleted and ItemMoved for the owner to
 * handle.
 */
using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.Collections.Generic;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapActionControl : System.Windows.Forms.UserControl 
	{
        /// <summary>
        /// Backing delegate for ItemDeleted, combined and removed through the explicit add/remove
        /// accessors below.
        /// </summary>
        private DeleteHandler itemDeletedHandler;
        public event DeleteHandler ItemDeleted {add {itemDeletedHandler += value;}remove {itemDeletedHandler -= value;}}
        /// <summary>
        /// Passes the action being deleted together with the control that shows it.
        /// </summary>
        public delegate void DeleteHandler(mapAction item, MapActionControl ctl);

        /// <summary>
        /// Backing delegate for ItemMoved; btnUp_Click and btnDown_Click invoke it only when it has
        /// subscribers.
        /// </summary>
        private MoveItemHandler itemMovedHandler;
        public event MoveItemHandler ItemMoved { add { itemMovedHandler += value; } remove { itemMovedHandler -= value; } }
        /// <summary>
        /// up is true for the Up button and false for the Down button.
        /// </summary>
        public delegate void MoveItemHandler(mapAction action, bool up);

        /// <summary>
        /// These values fill cmbDataBindType, and init and cmbQualifier_SelectedIndexChanged refill
        /// it from them. The selection is matched by name against action.databindtype through
        /// FindString.
        /// </summary>
        private enum databindfriendlynames { none = 0, newrecord = 1, copyselected = 2, updateselected = 3 };

        /// <summary>
        /// The action being edited. Every handler changes it in place, so init must run before any
        /// control event can fire.
        /// </summary>
        private mapAction action;
        /// <summary>
        /// Owning map object. It supplies the project, the option's screen fields, the grid lookup
        /// and the parent chain that decides which tabs apply.
        /// </summary>
        private mapObject mapParent;
        /// <summary>
        /// True only while init runs. cmbDataBindType_SelectedIndexChanged ignores selection
        /// changes while it is set.
        /// </summary>
        private bool loading;
        public MapActionControl() :base()
		{
            // Only creates the designer controls; nothing is bound until init is called.
            InitializeComponent();
        }
       
        /// <summary>
        /// Binds the control to an action. pos and arraysize control the move buttons, and
        /// forGridRow lets the grid tab be used when a grid is found. For example, with arraysize 3
        /// and pos 2, Up is enabled and Down is disabled.
        /// </summary>
        public void init(mapAction action, bool isFirst, mapObject mapParent, int pos, int arraysize, bool forGridRow)
        {
            txtConfirm.setProject(mapParent.project);
            txtQualifier.setProject(mapParent.project);
            // The three alternative panels are stacked at one point 20 px above lblQualifier, so
            // each one appears in the same place. hideAllControls then leaves only one of them
            // visible.
            System.Drawing.Point startpoint = new System.Drawing.Point(lblQualifier.Left, lblQualifier.Top - 20);
            pnlSelectForm.Location = startpoint;
            pnlConfirm.Location = startpoint;
            pnlScriptThreading.Location = startpoint;

            // Set before any combo box selection below raises a change event.
            loading = true;
            // The grid property grid stays disabled until a row or column is chosen in
            // cmbGridFieldList.
            gridPropertyGrid.Enabled = false;
            this.mapParent = mapParent;

            // Counts as grid-related when the parent is the grid itself, a child of a grid, or a
            // menu item under a column.
            if (mapParent is mapGrid || mapParent.mParent is mapGrid
                || (mapParent is mapMenuItem && mapParent.mParent is mapColumn))
            {
                gridPropertyGrid.SelectedObject = new MapActionPropertyForGrid(action);
            }

            this.action = action;
            
            foreach (object o in Enum.GetValues(typeof(databindfriendlynames)))
            {
                cmbDataBindType.Items.Add(o);
            }

            // FindString does a case-insensitive prefix match and returns -1 when nothing matches,
            // which leaves no selection.
            cmbDataBindType.SelectedIndex = cmbDataBindType.FindString(action.databindtype.ToString());

            List<string> actionsonabovefields = null;
 
            // Resolves the grid through the same three cases tested above.
            mapGrid grid = null;
            if (mapParent is mapGrid)
            {
                grid = (mapGrid)mapParent;
            }
            else if (mapParent.mParent is mapGrid)
            {
                grid = (mapGrid)mapParent.mParent;
            }
            else if (mapParent is mapMenuItem && mapParent.mParent is mapColumn)
            {
                grid = mapParent.mParent.getGrid();
            }

            bool buttons = false;

            // The list holds two fixed entries followed by one entry per column field. For
            // example, columns Name and Qty give: All columns, Top row only, Name, Qty.
            if (grid != null && forGridRow == true)
            {
                actionsonabovefields = new List<string>();
                actionsonabovefields.Add("All columns");
                actionsonabovefields.Add("Top row only");

                if (grid.columns != null)
                {
                    foreach (mapColumn column in grid.columns)
                    {
                        actionsonabovefields.Add(column.field);
                    }
                }

                foreach (string s in actionsonabovefields)
                {
                    cmbGridFieldList.Items.Add(s);
                }

                // A grid target is stored as "grid:" plus the entry text. Substring(5) strips the
                // five-character prefix, so "grid:Qty" selects "Qty". If the column is no longer
                // present, FindStringExact gives -1.
                if (action.field != null && action.field.StartsWith("grid:"))
                {
                    buttons = true;
                    cmbGridFieldList.SelectedIndex = cmbGridFieldList.FindStringExact(action.field.Substring(5));
                }
            }
            else
            {
                // Without a grid, or when not editing for a grid row, the grid tab cannot be
                // selected.
                ultraTabControl1.Tabs[1].Enabled = false;
            }

            mapField _buttonsonmap = null;

            // The field list is filled only when the parent lies under an option that exposes
            // screen fields.
            mapOption option = mapParent.getOption();
            if (option != null)
            {
                List<mapField> activescreenfields = new List<mapField>(option.getScreenFields());

                foreach (mapField field in activescreenfields)
                {
                    cmbScreenFieldList.Items.Add(field);
                }
            }

            bool formActions = false;

            // A field target is either "form:<id>" or "this". "this" stands for the parent's own
            // field, and Substring(5) strips the "form:" prefix.
            if (action.field != null && (action.field.StartsWith("form:") || action.field == "this"))
            {
                string fname = null;
                if (action.field == "this")
                    fname = mapParent.getField().id;
                else
                    fname = action.field.Substring(5);
                // The first listed field whose id matches becomes the selected field.
                foreach (object o in cmbScreenFieldList.Items)
                {
                    if (o is mapField)
                    {
                        mapField f = (mapField)o;
                        if (f.id == fname)
                        {
                            _buttonsonmap = f;
                            break;
                        }
                    }
                }

                if (_buttonsonmap != null)
                    cmbScreenFieldList.SelectedItem = _buttonsonmap;
            }
            else if (buttons == false)
            {
                // A form action is assumed only when the action targets neither a form field nor a
                // grid entry.
                formActions = true;
            }

            // The field-action property grid receives the action and the matched field, which may
            // be null.
            propertyGrid2.SelectedObject = new MapActionProperty(action, _buttonsonmap);
            lblShowDateInfo.Visible = false;

            btnDelete.Visible = true;
            // With Sorted on, the wrapper texts added below are listed alphabetically.
            cmbFormActionTypes.Sorted = true;

            mapField _field = null;

            // The field context for the click-menu lookup is the parent itself, or its parent,
            // whichever is a mapField.
            if (mapParent is mapField)
                _field = (mapField)mapParent;
            else if (mapParent.mParent is mapField)
                _field = (mapField)mapParent.mParent;

            List<mapActionTypes> actions = new List<mapActionTypes>();
            // Collects the action types available for the context, then the filter below keeps
            // only those shown on the form tab.
            mapField.getClickMenuItems(actions, true, _field, mapParent.mParent);

            // Drops types whose names start with GridColumn, GPS, Email, Phone, Image, video or
            // ReadRFID, as well as ReadBarcode and OpenInBrowser exactly.
            foreach (mapActionTypes type in actions)
                if (!type.ToString().StartsWith("GridColumn") &&
                    !type.ToString().StartsWith("GPS") &&
                    !type.ToString().StartsWith("Email") &&
                    !type.ToString().StartsWith("Phone") &&
                    !type.ToString().StartsWith("Image") &&
                    type.ToString() != "ReadBarcode" &&
                    !type.ToString().StartsWith("video") &&
                    !type.ToString().StartsWith("ReadRFID") &&
                    type.ToString() != "OpenInBrowser")
                        cmbFormActionTypes.Items.Add(new ActionTypeWrapper(type));

            if (mapObject.IsEmpty(action.actionstring) == false)
            {
                cmbQualifier.SelectedIndex = cmbQualifier.FindString(action.actionstring);
            }

            // The item order must match the integer values of script.bg, because selection and
            // storage convert between them by casting the index.
            cmtalroVikThreading.Items.Add("Foreground");
            cmtalroVikThreading.Items.Add("Background");
            cmtalroVikThreading.Items.Add("Background + WaitScreen");
            // A runScript action with a script restores its threading and title; every other case
            // shows Foreground.
            if (action.action == mapActionTypes.runScript &&
                action.script != null )
            {
                cmtalroVikThreading.SelectedIndex = (int)action.script.bg;
                txtScriptName.Text = action.script.ScriptTitle;
            }
            else
                cmtalroVikThreading.SelectedIndex = 0;

            // Selecting here raises cmbFormActionTypes_SelectedIndexChanged, which lays out the
            // panels for the action type and resets cmbDataBindType to no selection.
            if (formActions)
            {
                cmbFormActionTypes.SelectedIndex = cmbFormActionTypes.FindStringExact(new ActionTypeWrapper(action.action).ToString());
            }

            // && binds tighter than ||, so this is true for any GridColumn type, and for GPS or
            // ReadBarcode only when the field starts with "grid".
            bool columnaction = action.action.ToString().StartsWith("GridColumn") || action.action.ToString().StartsWith("GPS") && action.field.StartsWith("grid") 
                || action.action.ToString() == "ReadBarcode" && action.field.StartsWith("grid");
            
            // Opening tab: the grid tab for a column action; otherwise the form tab when a form
            // action is set; otherwise the grid tab when a grid target exists; otherwise the field
            // tab.
            if (columnaction)
            {
                ultraTabControl1.Tabs[1].Selected = true;
            }
            else if ((action.action != mapActionTypes.none || !mapObject.IsEmpty(action.actionstring)) &&
                formActions)
            {
                ultraTabControl1.Tabs[0].Selected = true;
            }
            else if (buttons)
            {
                ultraTabControl1.Tabs[1].Selected = true;
            }
            else
            {
                ultraTabControl1.Tabs[2].Selected = true;
            }

            // Selected again because the form action handler raised above may have cleared this
            // selection.
            cmbDataBindType.SelectedIndex = cmbDataBindType.FindString(action.databindtype.ToString());
            txtConfirm.Text = action.getResourceString(action.confirm);

            txtQualifier.Text = action.actionstring;

            // The synch policy list comes from the application metadata. It is selected only for
            // search and synctable, whose actionstring holds the policy name.
            cmbSynch.Items.AddRange(this.action.getApplication().metadata.getSynchPolicyNames());
            if (action.action == mapActionTypes.search || action.action == mapActionTypes.synctable)
            {
                cmbSynch.SelectedIndex = cmbSynch.FindString(action.actionstring);     
            }

            // Up is disabled for the first entry and Down for the last.
            btnUp.Enabled = pos != 0;
            btnDown.Enabled = pos != arraysize - 1;

            // From here on, data-bind changes are written to the action.
            loading = false;
        }

        /// <summary>
        /// Raises ItemDeleted. Any exception thrown by a subscriber is passed to ErrorHandler.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {

            try
            {
                itemDeletedHandler(action, this);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// Choosing a row or column stores "grid:&lt;entry&gt;" in action.field and rebuilds the
        /// grid property object. Deselecting clears both field and newvalue.
        /// </summary>
        private void cmbGridList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cmbGridFieldList.SelectedIndex == -1)
                {
                    gridPropertyGrid.Enabled = true;
                    action.field = null;
                    action.newvalue = null;
                }
                else
                {
                    // Clearing the field tab raises its handler, which nulls action.field. The
                    // grid target must therefore be assigned after this line, not before it.
                    cmbScreenFieldList.SelectedIndex = -1;

                    try
                    {
                        gridPropertyGrid.Enabled = true;
                        action.field = "grid:" + cmbGridFieldList.SelectedItem.ToString();
                        gridPropertyGrid.SelectedObject = new MapActionPropertyForGrid(action);
                    }
                    catch (Exception)
                    {
                        // A failure while building the grid property object only hides the date
                        // hint; the field may already have been set.
                        lblShowDateInfo.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void cmbFormActionTypes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Deselection (-1), for example from cmbScreenFieldList_SelectedIndexChanged,
                // changes nothing in the action.
                if (cmbFormActionTypes.SelectedIndex != -1 )
                {
                    mapActionTypes atype = mapActionTypes.none;
                    if (cmbFormActionTypes.SelectedItem != null)
                        atype = ((ActionTypeWrapper)cmbFormActionTypes.SelectedItem).getActionType();

                    // In a parent form whose title starts with OnLoad, only none, search,
                    // removeRow, runScript, playvideo, playaudio and assign are accepted.
                    if (ParentForm != null && ParentForm.Text.StartsWith("OnLoad"))
                    {
                        bool success = false;
                        switch (atype)
                        {
                            case mapActionTypes.none:
                            case mapActionTypes.search:
                            case mapActionTypes.removeRow:
                            case mapActionTypes.runScript:
                            case mapActionTypes.playvideo:
                            case mapActionTypes.playaudio:
                            case mapActionTypes.assign:
                                success = true;
                                break;
                            default: break;
                        }
                        if (success == false)
                        {

                            MessageBox.Show("This form action is not supported in the OnLoad event");
                            // Resetting to none raises this handler again with an allowed type.
                            // The return then stops further processing of the rejected selection.
                            cmbFormActionTypes.SelectedIndex = cmbFormActionTypes.SelectedIndex = cmbFormActionTypes.FindStringExact(new ActionTypeWrapper(mapActionTypes.none).ToString());
                            return;
                        }
                    }



                    // Clearing these boxes raises their TextChanged handlers, which write empty
                    // strings into action.actionstring and action.confirm.
                    txtQualifier.Text = "";
                    txtConfirm.Text = "";

                    cmbDataBindType.SelectedIndex = -1;

                    mapActionTypes old = action.action;

                    // Unless the current action is a GridColumn type, any grid or form target is
                    // dropped, so the action keeps only one kind of target.
                    if (!action.action.ToString().StartsWith("GridColumn") && action.field != null)
                    {
                        action.field = null;
                    }

                    if (cmbFormActionTypes.SelectedItem != null && action.action != atype)
                    {
                        action.action = atype;
                    }

                    // When the type really changes, the qualifier and script belonging to the
                    // previous type are discarded.
                    if (action.action != old)
                    {
                        action.actionstring = null;
                        action.script = null;
                    }

                    txtQualifier.Enabled = true;
                    // Starts from all optional inputs hidden; each case below shows only what its
                    // action type needs.
                    hideAllControls();
                    txtQualifier.disableLocalization = false;
                    switch (action.action)
                    {
                        // For openform, the screen ids are loaded into cmbQualifier, the current
                        // one is selected, and the form panel is shown.
                        case mapActionTypes.openform: 
                            {
                                lblQualifier.Visible = false;
                                loadScreens();
                                cmbQualifier.SelectedIndex = cmbQualifier.FindString(action.actionstring);      

                                pnlSelectForm.Visible = true;
                                break;
                            }
                        // For search and synctable, actionstring holds the synch policy name,
                        // which is chosen in cmbSynch.
                        case mapActionTypes.search:
                        case mapActionTypes.synctable:
                            {
                                lblQualifier.Visible = false;

                                cmbSynch.Visible = true;
                                cmbSynch.Text = action.actionstring;                                  
                                pnlConfirm.Visible = true;                                
                                pnlSynch.Visible = true;
                            }
                            break;

                        // For runScript, the qualifier box is locked. A missing script is created
                        // with the parent's text plus " script" as its title, and is linked to the
                        // parent.
                        case mapActionTypes.runScript:
                            {
                                lblQualifier.Text = "Script";
                                setBtnEditScriptText();
                                txtQualifier.Enabled = false;
                                pnlScriptThreading.Visible = true;
                                txtConfirm.Text = ""; // don't allow both

                                if (action.script == null)
                                {
                                    action.script = new mapScript();
                                    action.script.ScriptTitle = mapParent.ToString() + " script";
                                    action.setParentReferences(mapParent);
                                }
                                txtScriptName.Text = action.script.ScriptTitle;
                                break;
                            }

                        // For media actions, the qualifier text is used as the wait screen title.
                        case mapActionTypes.playvideo:
                        case mapActionTypes.playaudio:
                            {
                                lblQualifier.Visible = true;
                                lblQualifier.Text = "Wait Screen Title";
                                txtQualifier.Visible = true;
                                txtQualifier.Text = action.actionstring;
                                break;
                            }

                        // Tab actions take a tab index typed into the qualifier box, with 0 for
                        // the first tab.
                        case mapActionTypes.showtab:
                        case mapActionTypes.enabletab:
                        case mapActionTypes.disabletab:
                            {
                                txtQualifier.Visible = true;
                                lblQualifier.Visible = true;
                                lblQualifier.Text = "Tab Index \n(0 = first)";
                                break;
                            }

                        case mapActionTypes.gotonext:        
                            {
                                txtQualifier.Visible = true;
                                lblQualifier.Visible = true;
                                lblQualifier.Text = "Tab Index \n(0 = first)";
                                break;
                            }
                        case mapActionTypes.gotoprevious:
                            {
                                txtQualifier.Visible = true;
                                lblQualifier.Visible = true;
                                lblQualifier.Text = "Tab Index \n(0 = first)";
                                break;
                            }
                        case mapActionTypes.close:
                        case mapActionTypes.save:
                        case mapActionTypes.saveonly:
                        case mapActionTypes.removeRow:
                        case mapActionTypes.newRow:
                        case mapActionTypes.resetform:
                        case mapActionTypes.mergeTable:
                        case mapActionTypes.sync_schema:
                            {
                                pnlConfirm.Visible = true;
                                break;
                            }

                        case mapActionTypes.none:
                        case mapActionTypes.assign: 
                            {
                                pnlConfirm.Visible = true;
                                break;
                            }

                        // The qualifier text is used as the notification text.
                        case mapActionTypes.showToast:
                            {
                                txtQualifier.Visible = true;
                                lblQualifier.Visible = true;
                                lblQualifier.Text = "Notify Text";
                                break;
                            }
                        // The qualifier is a repeat interval in seconds, so localization is turned
                        // off for this value.
                        case mapActionTypes.broadCastDetailsShort:
                        case mapActionTypes.broadCastDetailsLong:
                            {
                                txtQualifier.disableLocalization = true;
                                txtQualifier.Visible = true;
                                lblQualifier.Visible = true;
                                lblQualifier.Text = "Repeat (secs)";
                                break;
                            }
                    }

                    // Kept outside hideAllControls; the script button follows the action type
                    // directly.
                    btnEditScript.Visible = action.action == mapActionTypes.runScript;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
       
        /// <summary>
        /// Gives each action type a display text. FindStringExact calls throughout the class match
        /// against this ToString result.
        /// </summary>
        public class ActionTypeWrapper
        {
            private mapActionTypes atype;

            public ActionTypeWrapper(mapActionTypes atype)
            {
                this.atype = atype;
            }

            /// <summary>
            /// removeRow gets a fixed label; every other type uses mapHelpers.FirstName.
            /// </summary>
            public override string ToString()
            {
                switch (atype)
                {
                    case mapActionTypes.removeRow:
                        return "Remove Record";
                            
                    default:
                        return mapHelpers.FirstName(atype);
                }
            }

            public mapActionTypes getActionType()
            {
                return atype;
            }
        }

        /// <summary>
        /// Hides every input that the form action handler may have shown, except btnEditScript.
        /// </summary>
        private void hideAllControls()
        {
            pnlScriptThreading.Visible = false;
            cmbSynch.Visible = false;
            txtQualifier.Visible = false;
            lblQualifier.Visible = false;
            pnlConfirm.Visible = false;
            pnlSynch.Visible = false;
            pnlSelectForm.Visible = false;
          
        }
        /// <summary>
        /// Shows "New Script" when there is no script or its body is empty, and "Edit Script"
        /// otherwise.
        /// </summary>
        void setBtnEditScriptText()
        {
             btnEditScript.Text =  action.script == null || mapObject.IsEmpty(action.script.script) ?
             "New Script" : "Edit Script";

        }
        /// <summary>
        /// Clears the list first, so repeated calls do not add duplicates. StartScreen is offered
        /// only when the parent's grandparent is the application.
        /// </summary>
        void loadScreens()
        {
            cmbQualifier.Items.Clear();
            List<string> screenids = MapOptionListConverter.getOptionIds(action);

            if (screenids != null)
            {
                foreach (string id in screenids)
                {
                    cmbQualifier.Items.Add(id);
                }
            }

            if (mapParent.mParent.mParent is mapApplication)
            {
                cmbQualifier.Items.Add("StartScreen");
            }
        }

        /// <summary>
        /// Stores the chosen screen only while the combo is visible, then rebuilds the bind type
        /// list. Toplevel screens get only none; every other screen gets the full list.
        /// </summary>
        private void cmbQualifier_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbQualifier.Visible)
                    action.actionstring = cmbQualifier.Text;

                if (cmbQualifier.Text.StartsWith("Form") && mapParent.mParent is mapGrid ||
                    cmbQualifier.Text.StartsWith("GridForm"))
                {
                    cmbDataBindType.Items.Clear();
                    foreach (object o in Enum.GetValues(typeof(databindfriendlynames)))
                    {
                        cmbDataBindType.Items.Add(o);
                    }
                }
                else
                    if (cmbQualifier.Text.StartsWith("Toplevel"))
                    {
                        cmbDataBindType.Items.Clear();
                        cmbDataBindType.Items.Add(mapDataBindType.none);
                    }
                    else
                        if (cmbQualifier.Text.StartsWith("Form"))
                        {
                            cmbDataBindType.Items.Clear();
                            foreach (object o in Enum.GetValues(typeof(databindfriendlynames)))
                            {
                                cmbDataBindType.Items.Add(o);
                            }

                        }
                        else
                        {
                            cmbDataBindType.Items.Clear();
                            foreach (object o in Enum.GetValues(typeof(databindfriendlynames)))
                            {
                                cmbDataBindType.Items.Add(o);
                            }
                        }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// The chosen synch policy name becomes the action's qualifier.
        /// </summary>
        private void cmbSynch_SelectedIndexChanged(object sender, EventArgs e)
        {
            action.actionstring = cmbSynch.Text;
        }
        
        /// <summary>
        /// Creates the script on demand the same way runScript setup does, opens it in the editor,
        /// and then refreshes the qualifier, title and button text.
        /// </summary>
        private void btnEditScript_Click(object sender, EventArgs e)
        {
            try
            {
                if (action.script == null)
                {
                    action.script = new mapScript();
                    action.script.ScriptTitle = mapParent.ToString() + " script";
                    action.setParentReferences(mapParent);
                }

                ScriptEditorMdiContainer.editScript(action.script, mapParent.getApplication());
                txtQualifier.Text = action.actionstring;

                if (action.script != null)
                {
                    txtScriptName.Text = action.script.ScriptTitle;
                }

                setBtnEditScriptText();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Stores the raw text; init shows it through getResourceString.
        /// </summary>
        private void txtConfirm_TextChanged(object sender, EventArgs e)
        {
            action.confirm = txtConfirm.Text;
        }

        /// <summary>
        /// Writes only after init, and only when the action belongs to a menu item or its
        /// grandparent is a field. Setting the index to 0 re-enters this handler, and that second
        /// call stores the first item.
        /// </summary>
        private void cmbDataBindType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!loading)
                    if (((mapObject)action).mParent is mapMenuItem ||
                         ((mapObject)action).mParent.mParent is mapField )
                    {
                        if (cmbDataBindType.SelectedIndex == -1)
                        {
                            cmbDataBindType.SelectedIndex = 0;
                        }

                        action.databindtype = (mapDataBindType)cmbDataBindType.SelectedItem;
                    }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Picking a field stores "form:&lt;id&gt;", or "this" when it is the parent's own field.
        /// The grid and form-action selections are cleared first.
        /// </summary>
        private void cmbScreenFieldList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cmbScreenFieldList.SelectedIndex == -1 || !(cmbScreenFieldList.SelectedItem is mapField))
                {
                    propertyGrid2.Enabled = false;
                    action.field = null;
                    action.newvalue = null;
                }
                else
                {
                    // Both clears raise handlers; the grid one nulls action.field, which is why
                    // the target is assigned below.
                    cmbGridFieldList.SelectedIndex = -1;
                    cmbFormActionTypes.SelectedIndex = -1;

                    try
                    {
                        propertyGrid2.Enabled = true;
                        mapField field = (mapField)cmbScreenFieldList.SelectedItem;
                        if (mapParent.getField() != field)
                            action.field = "form:" + ((mapField)cmbScreenFieldList.SelectedItem).id;
                        else
                            action.field = "this";

                        if (!(mapParent is mapGrid))
                        {
                            // Other fields are looked up by id through the action's tabs; for
                            // "this", the selected field is used directly.
                            mapTabs activetabpages = action.getTabs();
                            try
                            {
                                mapField _buttonsonmap = null;
                                if (action.field == "this")
                                {
                                    _buttonsonmap = field;
                                }
                                else
                                {
                                    _buttonsonmap = activetabpages.findFieldId(action.field.Substring(5));
                                    
                                }

                                // The NOW hint appears only for INTEGER or DATE fields.
                                lblShowDateInfo.Visible = _buttonsonmap != null && (_buttonsonmap.type == mapFieldType.INTEGER || _buttonsonmap.type == mapFieldType.DATE);
                                propertyGrid2.SelectedObject = new MapActionProperty(action, _buttonsonmap);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                        lblShowDateInfo.Visible = false;
                        
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Leaving a tab that has a selection asks for confirmation. Cancel keeps the current tab;
        /// OK clears all three selections.
        /// </summary>
        private void ultraTabControl1_ActiveTabChanging(object sender, Infragistics.Win.UltraWinTabControl.ActiveTabChangingEventArgs e)
        {

            try
            {
                // -1 when no tab is selected, in which case no warning is shown.
                int oldindex = ultraTabControl1.SelectedTab == null ? - 1 : ultraTabControl1.SelectedTab.Index;
                if ((oldindex == 0 && 
                    cmbFormActionTypes.SelectedItem != null && 
                    ((ActionTypeWrapper)cmbFormActionTypes.SelectedItem).getActionType() != mapActionTypes.none)
                    || (oldindex == 1 &&  cmbGridFieldList.SelectedIndex != -1 )
                    || (oldindex == 2 && cmbScreenFieldList.SelectedIndex != -1) )
                {
                    DialogResult result = MessageBox.Show("An action can only use of of form, grid or field actions: Do you want to continue and lose current settings? An alternative is to add another action", "",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.None,
                        MessageBoxDefaultButton.Button1);

                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        
                        cmbGridFieldList.SelectedIndex = -1;
                        cmbScreenFieldList.SelectedIndex = -1;
                        // Resets the form tab to none, which raises the form action handler.
                        cmbFormActionTypes.SelectedIndex = cmbFormActionTypes.FindStringExact(new ActionTypeWrapper(mapActionTypes.none).ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// The selected index is cast to mapScriptThreading. Nothing is stored when there is no
        /// script.
        /// </summary>
        private void cmtalroVikThreading_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (action.script == null)
                return;
            if ((int)action.script.bg != cmtalroVikThreading.SelectedIndex)
                action.script.bg = (mapScriptThreading)cmtalroVikThreading.SelectedIndex;
        }

        /// <summary>
        /// An empty title is stored as null; the comparison avoids rewriting an unchanged title.
        /// </summary>
        private void txtScriptName_TextChanged(object sender, EventArgs e)
        {
            if (action.script == null) return;
            if (action.script.ScriptTitle != txtScriptName.Text)
                action.script.ScriptTitle = txtScriptName.Text == "" ? null : txtScriptName.Text;

        }

        /// <summary>
        /// Any text change updates actionstring directly, including changes made from code, such as
        /// the clears in the form action handler.
        /// </summary>
        private void txtQualifier_TextChanged(object sender, EventArgs e)
        {
            action.actionstring = txtQualifier.Text;
        }

       
        /// <summary>
        /// Requests a move down; the owner performs the reordering.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (itemMovedHandler != null)
                itemMovedHandler(action, false);
        }

        /// <summary>
        /// Requests a move up; the owner performs the reordering.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (itemMovedHandler != null)
                itemMovedHandler(action, true);
        }

    }
}
