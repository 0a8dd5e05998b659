/*
 * Edits the synch rules of one mapTable. A top tab strip shows one tab per rule, plus a trailing
 * "Add New Synch Rule" tab, and an inner tab control shows the selected rule's SQL, upload
 * conditions, notification and scheduling settings. init builds the working list `policies` and
 * the tabs, and loadPolicy copies one rule, and the application-level mapSynchPolicySettings of
 * the same name, into the controls. Each change handler writes its control back to
 * policies[curPolicyIndex] or to those shared settings and usually raises Changed. The loading and
 * loadingPolicy flags decide which handlers stay quiet while controls are filled in bulk.
 * getChangedPolicies returns the edited list to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public partial class SynchRulesControl : UserControl
    {
        /// <summary>
        /// Has no arguments, so listeners learn only that something changed, not what changed or in
        /// which rule.
        /// </summary>
        public delegate void ChangedHandler();
        /// <summary>
        /// Raised after most edits to a rule or its shared settings. The synch-type, include,
        /// priority, repeat, popup-text and remove-before-download handlers change the rule without
        /// raising it.
        /// </summary>
        public event ChangedHandler Changed;
        /// <summary>
        /// Kept in the same order as the navigator tabs, so a rule tab's Index is the rule's index
        /// here. The trailing add tab has Index == policies.Count, which is how the tab handler
        /// recognises it.
        /// </summary>
        private List<mapSynchPolicy> policies;
        /// <summary>
        /// While true, most change handlers return at once and the tab-change handler does not load
        /// a rule. loadPolicy sets it only around the two poll checkboxes, so other handlers run
        /// during a normal load.
        /// </summary>
        bool loading;
        /// <summary>
        /// True only inside loadPolicy. It blocks the synch-type and include-table handlers, so
        /// loading a rule does not write those two values back or recolour the tab.
        /// </summary>
        bool loadingPolicy;
        /// <summary>
        /// Taken from table.@readonly in init and replaced by reLoadPolicy. When it is set,
        /// loadPolicy disables the insert and update SQL boxes and shows them blank.
        /// </summary>
        bool readOnly;
        tableTypes tableType;
        /// <summary>
        /// Index of the rule being edited. It is set to -1 after a delete, and it equals
        /// policies.Count while the add tab is selected. Handlers that index policies without a
        /// guard rely on a rule tab being selected.
        /// </summary>
        int curPolicyIndex;
        mapTable table;
        EditDbFieldsControl parent;
        /// <summary>
        /// Last value accepted by showingSql. The wizard button passes it back into init so the
        /// rebuilt editor keeps the same mode.
        /// </summary>
        bool m_showingSql;
        public bool showingSql
        {
            set {
                // The value is stored only for advanced, change-tracker and subtable tables; for
                // any other type the old value is kept. The setter reads table, so it works only
                // after init has assigned it.
                if (table.type == tableTypes.advanced || table.type == tableTypes.change_tracker  || table.type == tableTypes.subtable)
                {
                    m_showingSql = value;
                    setPanelsVis();
                }
            }
        }

        public SynchRulesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds everything for a table and loads rule 0. The order matters: table must be
        /// assigned before setPanelsVis and showingSql read table.type. loading also stays true
        /// while tabs are added, so the tab-change handler cannot try to load a rule before
        /// policies exists.
        /// </summary>
        public void init(mapTable table, tableTypes tableType, bool advanced, EditDbFieldsControl parent)
        {
            this.txtNotificationMessage.setProject(table.project);
            this.txtNotificationTitle.setProject(table.project);
            this.curPolicyIndex = 0;
            this.parent = parent;
            this.SuspendLayout();
            // Items are the boxed mapSynchTypes values. loadPolicy finds a rule's synchtype with
            // Items.IndexOf, and the combo handler casts SelectedItem straight back.
            dataSynchType.Items.Clear();
            foreach (var dd in Enum.GetValues(typeof(mapSynchTypes)))
            {
                dataSynchType.Items.Add(dd);
            }
            this.table = table;
            // Clearing first lets init run again, as the wizard button does, without the strip
            // collecting duplicate tabs.
            utsc_NavigatorTab.Tabs.Clear();
            loading = true;
            this.readOnly = table.@readonly;
            // Download-only tables hide the whole panel of select, update, insert and remove SQL.
            pnlNotDetailFields.Visible = table.type != tableTypes.download_only;
            this.tableType = tableType;
            setPanelsVis();
            // Turns a null array into an empty one so the name lookups and the array insert
            // helpers below have an array to work on.
            if (table.synchPolicies == null) table.synchPolicies = new mapSynchPolicy[0];
            // Every rule defined at application level gets a rule on this table if none of that
            // name exists yet. New rules start excluded, except "Get All", which is put first and
            // included. For example, settings "Get All" and "Hourly" on a table with no rules give
            // ["Get All" included, "Hourly" excluded].
            foreach (mapSynchPolicySettings def in table.getMetaData().synchsettingslist)
            {
                var ss = table.findPolicyByName(def.name);
                if (ss == null)
                {
                    ss = new mapSynchPolicy();
                    ss.included = false;
                    ss.name = def.name;
                    ss.setParentReferences(table, table.project);
                    if (ss.name == "Get All")
                    {
                        ss.included = true;
                        table.synchPolicies = mapArrays.InsertAt(table.synchPolicies, ss, 0);
                    }
                    else
                        table.synchPolicies = mapArrays.InsertAtEnd(table.synchPolicies, ss);
                }
            }
            
            // One strip tab per rule, in array order: green text for rules that include this
            // table, dark gray for the rest.
            foreach (mapSynchPolicy i in table.synchPolicies)
            {
                Infragistics.Win.UltraWinTabControl.UltraTab p = utsc_NavigatorTab.Tabs.Add();
                p.Text = i.name;
                if (i.included)
                    p.Appearance.ForeColor = Color.Green;
                else
                    p.Appearance.ForeColor = Color.DarkGray;
            }
            // The list holds the same rule objects as table.synchPolicies, so field edits reach
            // the table at once. Adding or deleting rules changes only this list until the caller
            // takes getChangedPolicies.
            policies = new List<mapSynchPolicy> (table.synchPolicies);
            if (table.type == tableTypes.download_only || table.type == tableTypes.advanced)
                tabsType.Tabs["Alerts"].Enabled = false;

            txtName.Enabled = false;
            tabsType.Tabs["Upload"].Enabled = true;

            // Overrides the line above, so after this only download-only tables have the Alerts
            // tab disabled.
            tabsType.Tabs["Alerts"].Enabled = table.type != tableTypes.download_only;
            // Goes through the setter, which drops the value unless the table is advanced,
            // change-tracker or subtable.
            showingSql = advanced;
            chkIncludeTable.Checked = policies[0].included;
            
            loading = false;
            
            // loading is already false here, so the handlers fired while rule 0 is copied into the
            // controls run and store the same values back into rule 0.
            loadPolicy(0);
            btnSynchwiz.Visible = (tableType == tableTypes.change_tracker || tableType == tableTypes.advanced || table.type == tableTypes.subtable);
            // The add tab is added after all rule tabs, so its Index equals policies.Count.
            Infragistics.Win.UltraWinTabControl.UltraTab t = utsc_NavigatorTab.Tabs.Add();
            t.Text = "Add New Synch Rule";

            // Subtables hide the remove, removed and deleted-record SQL boxes and their labels;
            // their stored SQL is not touched.
            bool vis = table.type != tableTypes.subtable;
            txtDeleteRecord.Visible = vis;
            this.txtRemove.Visible = vis;
            this.txtRemovedSql.Visible = vis;
            lblRemove1.Visible = vis;
            lblRemove2.Visible = vis;
            lblRemoved1.Visible = vis;
            lblRemoved2.Visible = vis;
            lblRemoved3.Visible = vis;
            lblDeleted1.Visible = vis;
            lblDeleted2.Visible = vis;

            this.ResumeLayout();
            return;
         
        }

        private void setPanelsVis()
        {
            // Delete is offered only for change-tracker, advanced and subtable tables, and never
            // for the first rule or the add tab. With three rules there are four tabs: indexes 1
            // and 2 show Delete, 0 and 3 do not.
            btnDelete.Visible = (tableType == tableTypes.change_tracker || tableType == tableTypes.advanced || table.type == tableTypes.subtable)
                && (curPolicyIndex > 0 && curPolicyIndex != utsc_NavigatorTab.Tabs.Count - 1);
        }


        /// <summary>
        /// Copies rule cur into every control. The value handlers run during the copy (loading is
        /// false) and store the values back into the same rule.
        /// </summary>
        private void loadPolicy(int cur)
        {
            mapSynchPolicy policy = policies[cur];
            this.curPolicyIndex = cur;
            loadingPolicy = true;
            if (policy.whereclause == null)
            {
                // Change-tracker rules get an empty where clause on first load, so their SQL boxes
                // have a clause to write into.
                if (table.type == tableTypes.change_tracker)
                {
                    policy.whereclause = new mapWhereclause();
                }
            }
           
                // IndexOf compares the boxed enum values, so the rule's synchtype selects its own
                // item. loadingPolicy stops the combo handler from writing it back.
                dataSynchType.SelectedIndex = dataSynchType.Items.IndexOf(policy.synchtype);
            
            chkDeleteAfter.Checked = policy.deleteAfter;
            chkAlertSound.Checked = policy.ring;
            chkVibrate.Checked = policy.vibrate;
            chkPopup.Checked = policy.popup;
            chkFgAlertSound.Checked = policy.fg_ring;
            chkFgVibrate.Checked = policy.fg_vibrate;
            chkFgPopup.Checked = policy.fg_popup;
            chkNotification.Checked = policy.notification;
            // Sets the enabled state of the repeat box and popup text from the alert checkboxes
            // just set above. Each alert handler calls it again after an edit.
            updateRepeatAndPopup();
            pnlNotification.Enabled = policy.notification;
            txtNotificationTitle.Text = policy.notificationTitle;
            txtNotificationMessage.Text = policy.notificationMessage;
            chkNotificationClearOnForeground.Checked = policy.notificationClearOnForeground;
            chkNotificationAuto.Checked = policy.notificationAutoRun;
            chkNew.Checked = policy.notifyOnNew;
            chkUpdate.Checked = policy.notifyOnUpdate;
            updateNotificationVisibility();
            // Shared settings found by rule name. Scheduling values (foreground/background poll,
            // cradle, poll period, poll type) live here, so they are the same for every table that
            // has a rule with this name.
            mapSynchPolicySettings def = policy.getApplication().metadata.findSynchSettings(policy.name);

            // Stops chkBgSynch_CheckedChanged, which both poll boxes use, from writing while only
            // one of them has been loaded.
            loading = true;
            chkFgSynch.Checked = def.fg_poll;
            chkBgSynch.Checked = def.bg_poll;
            loading = false;
            // A stored 0 is shown blank. txtRepeatSecs_TextChanged turns a blank back into 0, so
            // the value survives the round trip.
            this.txtRepeatSecs.Text = policy.repeatsecs == 0 ? "" : policy.repeatsecs.ToString();
            txtPopupString.Text = policy.popupstring;
            chkRunOnCradle.Checked = def.runoncradle;

            txtSynchTime.Text = def.synchsecs;
            
            // Called once, after every alert, poll and delete-after box has been set, because it
            // reads all of them and stores them together.
            chkBgSynch_CheckedChanged(null, null);
            
            this.chkRemoveBeforeDownload.Checked = policy.deleteall;

            // Clearing also removes pnlNewCondition. It is added again further down, after the
            // condition controls, so the add button always comes last.
            this.pnlConditions.Controls.Clear();

            if (policy.synchConditions == null || policy.synchConditions.Length == 0)
            {
                lblOr.Text = "Always";
            }
            else
            {
                lblOr.Text = "Always";
                bool first = true;
                int idx = 0;
                // One control per condition, in array order. Only the first is told it is first,
                // and SetChildIndex keeps the children in the same order as the array.
                foreach (mapSynchCondition sync in policy.synchConditions)
                {
                    SynchConditionControl syncnew = new SynchConditionControl();
                    syncnew.Width = pnlConditions.Width-20;
                    syncnew.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    syncnew.init(sync, table, first);
                    pnlConditions.Controls.Add(syncnew);
                    pnlConditions.Controls.SetChildIndex(syncnew, idx);
                    syncnew.ItemDeleted += new SynchConditionControl.DeleteHandler(synch_ctl_SynchDeleted);
                    syncnew.Changed += new SynchConditionControl.ChangedHandler(synch_ctl_Changed);
                    first = false;
                    idx++;

                }
            }
            // With a where clause, a null select, insert or update SQL is shown as its placeholder
            // token (<%TABLESELECT%>, <%TABLEINSERT%>, <%TABLEUPDATE%>). The other SQL is shown as
            // stored, and read-only tables get blank, disabled insert and update boxes.
            if (policy.whereclause != null)
            {
                txtExportedSql.Text = policy.whereclause.recordsreceived;
                txtSelectSql.Text = policy.whereclause.sendrecords == null ? "<%TABLESELECT%>" : policy.whereclause.sendrecords;
                txtRemovedSql.Text = policy.whereclause.recordsremoved;
                txtRemove.Text = policy.whereclause.removerecords;
                txtDeleteRecord.Text = policy.whereclause.deleterecord;
                txtNewRecordsSql.Text = policy.whereclause.devicesnewrecords;
                if (readOnly)
                {
                    btnEditInsert.Enabled = false;
                    txtInsertSql.Enabled = false;
                    txtInsertSql.Text = "";
                    btnEditUpdate.Enabled = false;
                    txtUpdateSql.Enabled = false;
                    txtUpdateSql.Text = "";
                }
                else
                {
                    btnEditInsert.Enabled = true;
                    txtInsertSql.Enabled = true;
                    txtInsertSql.Text = policy.whereclause.insertrecords == null ? "<%TABLEINSERT%>" : policy.whereclause.insertrecords;
                    btnEditUpdate.Enabled = true;
                    txtUpdateSql.Enabled = true;
                    txtUpdateSql.Text = policy.whereclause.updaterecords == null ? "<%TABLEUPDATE%>" : policy.whereclause.updaterecords;
                }
            }
            else
            {
                txtExportedSql.Text = "";
                // The select handler runs here with text that is not blank, so it calls
                // setWhereClause and stores the placeholder in the rule.
                txtSelectSql.Text = "<%TABLESELECT%>";
                txtRemovedSql.Text = "";
                txtRemove.Text = "";
                txtDeleteRecord.Text = "";
                txtNewRecordsSql.Text = "";
                txtNewRecordsSql.Text = "";
                if (readOnly)
                {
                    btnEditInsert.Enabled = false;
                    txtInsertSql.Enabled = false;
                    txtInsertSql.Text = "";
                    btnEditUpdate.Enabled = false;
                    txtUpdateSql.Enabled = false;
                    txtUpdateSql.Text = "";
                }
                else
                {
                    btnEditInsert.Enabled = true;
                    txtInsertSql.Enabled = true;
                    txtInsertSql.Text = "<%TABLEINSERT%>";
                    btnEditUpdate.Enabled = true;
                    txtUpdateSql.Enabled = true;
                    txtUpdateSql.Text = "<%TABLEUPDATE%>";
                }
            }

            // Poll type maps to the radios: Down selects Device Polling, Up selects the hidden
            // Server Polling, and anything else selects None. Each radio whose state changes fires
            // rdoDeviceServerPolling_CheckedChanged, which writes the poll type back. For None,
            // that handler also clears the poll period and both poll boxes.
            if (policy.getApplication().metadata.findSynchSettings(policy.name).polltype == mapPollTypes.Down)
            {
                rdoDevicePolling.Checked = true;
                rdoServerPolling.Checked = false;
                rdoNoPoll.Checked = false;
            }
            else if (policy.getApplication().metadata.findSynchSettings(policy.name).polltype == mapPollTypes.Up)
            {
                rdoDevicePolling.Checked = false;
                rdoServerPolling.Checked = true;
                rdoNoPoll.Checked = false;                
            }
            else
            {
                rdoDevicePolling.Checked = false;
                rdoServerPolling.Checked = false;
                rdoNoPoll.Checked = true;
            }


            // The name of the first rule cannot be edited here.
            txtName.Enabled = cur != 0;
            pnlConditions.Controls.Add(pnlNewCondition);

            // loadingPolicy is still true, so the include handler only shows or hides the priority
            // box.
            chkIncludeTable.Checked =policy.included;
            // Assigning an equal string raises no TextChanged, so the handler is called directly.
            // That way the name check and tab caption update run whether or not the name differs.
            if (this.txtName.Text == policy.name)
                txtName_TextChanged(null, null);
            else
                this.txtName.Text = policy.name;

            txtNewRecordScript.Text = policy.newrecords == null ? "" : policy.newrecords.script;

            // The priority handler has no loading guard, so setting this text stores the parsed
            // value straight back into the rule.
            this.txtSynchPriority.Text = policy.priority.ToString();
            loadingPolicy = false;
        }

        /// <summary>
        /// Writes into every rule's where clause, not only the shown one. In read-only mode each
        /// rule's insert and update SQL becomes empty; otherwise a null or empty value is replaced
        /// by its placeholder token.
        /// </summary>
        public void reLoadPolicy(bool readOnly)
        {



            foreach (mapSynchPolicy policy in policies)
            {
                mapWhereclause whereclause = policy.whereclause;
                if (whereclause != null)
                {

                    txtExportedSql.Text = policy.whereclause.recordsreceived;
                    txtSelectSql.Text = policy.whereclause.sendrecords;
                    txtRemovedSql.Text = policy.whereclause.recordsremoved;
                    txtRemove.Text = policy.whereclause.removerecords;
                    txtDeleteRecord.Text = policy.whereclause.deleterecord;
                    txtNewRecordsSql.Text = policy.whereclause.devicesnewrecords;
                    if (readOnly)
                    {
                        txtInsertSql.Enabled = false;

                        txtInsertSql.Text = policy.whereclause.insertrecords = "";
                        txtUpdateSql.Enabled = false;
                        txtUpdateSql.Text = policy.whereclause.updaterecords = "";
                    }
                    else
                    {
                        if (policy.whereclause.insertrecords == null || policy.whereclause.insertrecords == "")
                            txtInsertSql.Text = policy.whereclause.insertrecords = "<%TABLEINSERT%>";
                        else
                            txtInsertSql.Text = policy.whereclause.insertrecords;
                        if (policy.whereclause.updaterecords == null || policy.whereclause.updaterecords == "")
                            txtUpdateSql.Text = policy.whereclause.updaterecords = "<%TABLEUPDATE%>";
                        else
                            txtUpdateSql.Text = policy.whereclause.updaterecords ;
                        txtInsertSql.Enabled = true;
                        txtUpdateSql.Enabled = true;
                    }
                }
            }
            // Stored after the loop, so later loadPolicy calls use the new read-only state.
            this.readOnly = readOnly;
        }

        /// <summary>
        /// Forwards a change reported by a condition control to this control's own listeners.
        /// </summary>
        private void synch_ctl_Changed()
        {
            Changed();
        }

        /// <summary>
        /// Returns a new array in tab order. Before init has run it returns an empty array.
        /// </summary>
        public mapSynchPolicy[] getChangedPolicies()
        {
            if (policies == null) return new mapSynchPolicy[0];
            return policies.ToArray();
        }

        /// <summary>
        /// Checks the name typed, then renames the current rule. policy stays null on the add tab
        /// (index == Count) and after a delete (-1).
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            mapSynchPolicy policy = null;
            if (curPolicyIndex != -1)
            {
                if (curPolicyIndex < policies.Count)
                    policy = policies[curPolicyIndex];
            }


            bool ok = true;
            if (txtName.Text == "")
            {
                errorProvider1.SetError(txtName, "Please enter a name");
                ok = false;
            }
            // ReferenceEquals skips the rule being edited, so its own name is not counted as a
            // duplicate. With "Get All" and "Hourly", typing "Hourly" on the add tab shows
            // "Duplicate name" and returns before anything is renamed.
            foreach (mapSynchPolicy i in policies)
            {
                if (!ReferenceEquals(i, policy) && this.txtName.Text == i.name)
                {
                    errorProvider1.SetError(txtName, "Duplicate name");
                    ok = false;
                    return;
                }
            }
            if (ok)
                errorProvider1.Clear();
            // While loading, or while the add tab shows its Add Rule button, the text is only
            // checked. Otherwise the tab caption, rule name and shared settings name follow the
            // text.
            if (loading || this.btnAddRule.Visible) return;
            utsc_NavigatorTab.SelectedTab.Text = txtName.Text;
            // The old name is kept because the shared settings entry can only be found by the name
            // it had before.
            string oldname = policy.name;
            policy.name = txtName.Text;
            updateSynchPolicyName(table, oldname, txtName.Text);
            if (Changed != null) Changed();

        }

        private void updateSynchPolicyName(mapTable table, string oldname, string newname)
        {

            if (table.getApplication().metadata.synchsettingslist != null)
            {
                
                
                    // Only the first entry with the old name is renamed; the duplicate-name checks
                    // keep rule names unique.
                    foreach (mapSynchPolicySettings j in table.getApplication().metadata.synchsettingslist)
                    {
                        if (j.name == oldname)
                        {
                            j.name = newname;
                            break;
                        }
                    }

                    if (table.getApplication().metadata.secondarytables != null)
                    {
                        foreach (mapTable j in table.getApplication().metadata.secondarytables)
                        {
                            if (table.joinedtables != null)
                            {
                                if (table.joinedtables != null)
                                    foreach (mapTable x in table.joinedtables)
                                        updateSynchPolicyName(x, oldname, txtName.Text);

                                if (table.detailtables != null)
                                    foreach (mapTable x in table.detailtables)
                                        updateSynchPolicyName(x, oldname, txtName.Text);

                            }
                        }
                    }
            }
 

        }

        /// <summary>
        /// Deletes the selected rule from this editor and its settings from the application
        /// metadata, after confirmation. Tab 0 is never deleted.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (utsc_NavigatorTab.SelectedTab.Index == 0)
                    return;
                DialogResult r = MessageBox.Show("Deleting this rule will remove it from all tables.To remove it from this table only, uncheck the \"Include this table in this rule\" checkbox", "MapDataServer", MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                if (r == DialogResult.Cancel)
                    return;
                // The settings are looked up by name before the rule is taken out of the list,
                // while curPolicyIndex still points at it.
                mapSynchPolicySettings settings = table.getMetaData().findSynchSettings(policies[curPolicyIndex].name);
                policies.RemoveAt(utsc_NavigatorTab.SelectedTab.Index);
                table.getMetaData().synchsettingslist = mapArrays.RemoveItem(table.getMetaData().synchsettingslist, settings);
                // -1 means no rule is current. The handlers that check curPolicyIndex < 0 then
                // skip until another tab is selected.
                curPolicyIndex = -1;

                if (utsc_NavigatorTab.SelectedTab.Index == utsc_NavigatorTab.Tabs.Count - 1)
                {
                    Infragistics.Win.UltraWinTabControl.UltraTab tb = utsc_NavigatorTab.SelectedTab;
                    tb.Text = "Add New Synch Rule";
                    setPanelsVis();
                }
                else
                    utsc_NavigatorTab.Tabs.RemoveAt(utsc_NavigatorTab.SelectedTab.Index);
                // Marks the table as modified in addition to raising Changed.
                table.dirty = true;
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
                
            }
        }

        /// <summary>
        /// Runs on every selection in the strip unless init is building it. For the add tab it
        /// blanks the form; for a rule tab it loads that rule and enables the editing controls
        /// again.
        /// </summary>
        private void utsc_NavigatorTab_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            try
            {
                if (loading || utsc_NavigatorTab.SelectedTab == null) return;
                curPolicyIndex = utsc_NavigatorTab.SelectedTab.Index;
                errorProvider1.Clear();
                // Index == policies.Count means the add tab. The boxes are blanked under loading
                // so no rule is written, and the inner tabs, wizard and include box stay disabled
                // until Add Rule is pressed.
                if (curPolicyIndex == policies.Count)
                {
                    loading = true;
                    btnAddRule.Visible = true;
                    this.tabsType.Enabled = false;
                    txtName.Enabled = true;
                    txtName.Text = "";
                    this.btnSynchwiz.Enabled = false;
                    txtDeleteRecord.Text = "";
                    txtExportedSql.Text = "";
                    txtRemovedSql.Text = "";
                    txtSelectSql.Text = "";
                    txtRemove.Text = "";
                    loading = false;
                    chkIncludeTable.Enabled = false;
                    // This is set after loading is cleared. The popup handler writes only when
                    // curPolicyIndex < policies.Count, which is false on the add tab, so nothing
                    // is stored.
                    txtPopupString.Text = "";
                }
                else
                {
                    this.btnSynchwiz.Enabled = true;
                    chkIncludeTable.Enabled = true;
                    // The add tab is always last, so this hides the Add Rule button when moving
                    // from the add tab to a rule.
                    btnAddRule.Visible = utsc_NavigatorTab.SelectedTab.Index == utsc_NavigatorTab.Tabs.Count - 1;
                    curPolicyIndex = this.utsc_NavigatorTab.SelectedTab.Index;
                    setPanelsVis();
                    loadPolicy(curPolicyIndex);

                    btnNewCondition.Enabled = true;
                    this.txtSynchTime.Enabled = true;
                    this.chkDeleteAfter.Visible = true;
                    this.chkAlertSound.Visible = true;
                    this.pnlConditions.Enabled = true;
                    tabsType.Enabled = true;
                    // Reapplies the include state after the load. The inner tabs are enabled only
                    // when the table is included, and the flag and tab colour are written back
                    // (loadingPolicy is false now).
                    chkIncludeTable_CheckedChanged(null, null);

                }

                }

            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        private void txtSynchTime_Validating(object sender, CancelEventArgs e)
        {
            if (this.txtSynchTime.Text == "")
                return;
            int val = 0;
          
            if (!int.TryParse(txtSynchTime.Text, out val))
            {
                e.Cancel = true;
                errorProvider1.SetError(txtSynchTime, "Not a valid number");
                return;
            }
            
            errorProvider1.Clear();


        }

        private void txtName_Validating(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Appends a new condition, starting with the ge operator, to the current rule and adds its
        /// control.
        /// </summary>
        private void btnNewCondition_Click(object sender, EventArgs e)
        {
            try
            {
                mapSynchPolicy policy = policies[curPolicyIndex];
                mapSynchCondition sync = new mapSynchCondition();
                sync.setParentReferences(table.mParent,table.project);
                sync.@operator = mapOperators.ge;
                policy.synchConditions = mapArrays.InsertAtEnd(policy.synchConditions, sync);
                SynchConditionControl syncnew = new SynchConditionControl();
                syncnew.Width = pnlConditions.Width - 20;
                syncnew.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                syncnew.ItemDeleted += new SynchConditionControl.DeleteHandler(synch_ctl_SynchDeleted);
                syncnew.Changed += new SynchConditionControl.ChangedHandler(synch_ctl_Changed);
                // The control is told it is first only when this is the rule's only condition.
                syncnew.init(sync, table, policy.synchConditions.Length == 1);
                this.pnlConditions.Controls.Add(syncnew);
                // pnlNewCondition is the last child, so Count-2 puts the new control just before
                // it. With two conditions plus the panel, Add makes four children and the new
                // control moves to index 2.
                this.pnlConditions.Controls.SetChildIndex(syncnew, this.pnlConditions.Controls.Count - 2);
                // The flow layout manager stacks pnlConditions' children vertically in child
                // order, so it has to lay them out again after the move.
                this.ultraFlowLayoutManager1.PerformLayout();
                lblOr.Text = "Or";
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Removes a condition from the current rule and takes its control off the panel. The label
        /// reads "Always" once no conditions are left.
        /// </summary>
        private void synch_ctl_SynchDeleted(mapSynchCondition synch, SynchConditionControl ctl)
        {
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.synchConditions = mapArrays.RemoveItem(policy.synchConditions, synch);
            ctl.ItemDeleted -= synch_ctl_SynchDeleted;
            this.pnlConditions.Controls.Remove(ctl);
            lblOr.Text = (policy.synchConditions.Length == 0) ? "Always" : " Or";
            if (Changed != null) Changed();
        }

        /// <summary>
        /// Stores the poll period as text in the shared settings only when it parses to a positive
        /// integer. "30" is stored as "30"; "0", "-5" and "abc" store null and show an error; a
        /// blank stores null with no error.
        /// </summary>
        private void txtSynchTime_TextChanged(object sender, EventArgs e)
        {
            try
            {
                errorProvider1.Clear();
                mapSynchPolicy policy = policies[curPolicyIndex];
                if (txtSynchTime.Text != "")
                {
                    try
                    {
                        int tst = int.Parse(txtSynchTime.Text);
                        if (tst <= 0)
                        {
                            policy.getApplication().metadata.findSynchSettings(policy.name).synchsecs = null;
                            errorProvider1.SetError(txtSynchTime, "Invalid number!");
                        }
                        else
                        {
                            policy.getApplication().metadata.findSynchSettings(policy.name).synchsecs = txtSynchTime.Text; 
                        }
                    }
                    catch (Exception)
                    {
                        policy.getApplication().metadata.findSynchSettings(policy.name).synchsecs = null;
                        errorProvider1.SetError(txtSynchTime, "Invalid number!");
                    }
                }
                else
                {
                    policy.getApplication().metadata.findSynchSettings(policy.name).synchsecs= null; 
                }
                if (!loading && Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Changes only the per-rule flag; it does not touch the shared settings.
        /// </summary>
        private void chkDeleteAfter_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                policy.deleteAfter = chkDeleteAfter.Checked;
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void txtSenderSql_TextChanged(object sender, EventArgs e)
        {

            try
            {

                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];

                // A blank box with no where clause does not create one. Otherwise setWhereClause
                // is expected to provide a clause to store into. The other SQL boxes follow the
                // same pattern.
                if (policy.whereclause == null && this.txtSelectSql.Text == "") return;
                policy.setWhereClause();
                policy.whereclause.sendrecords = this.txtSelectSql.Text;


                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void txtExportedSql_TextChanged(object sender, EventArgs e)
        {

            try
            {

                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                if (policy.whereclause == null && this.txtExportedSql.Text == "") return;
                policy.setWhereClause();
                policy.whereclause.recordsreceived = this.txtExportedSql.Text;

                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }



        void splitTableField(string isn,ref string synchtbl, ref string synchfield)
        {
            int p = isn.IndexOf('.');
            if (p != -1)
            {
                synchtbl = isn.Substring(0, p);
                synchfield = isn.Substring(p + 1);
            }
        }

        string addBracketsNone(string isn, ref string synchtbl, ref string synchfield)
        {
            int p = isn.IndexOf('.');              
            if (p == -1)
                return isn;
            synchtbl = isn.Substring(0, p);
            synchfield = isn.Substring(p + 1);
            return isn;
        }

        private void dataSynchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loadingPolicy) return;
            if (curPolicyIndex < 0) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            // The cast works because the combo items are boxed mapSynchTypes values added in init.
            policy.synchtype = (mapSynchTypes)(sender as ComboBox).SelectedItem;
   
        }

        private void chkIncludeTable_CheckedChanged(object sender, EventArgs e)
        {
            // The priority box follows the include box even while a rule is loading. The flag, the
            // tab colour and the inner tabs change only outside loadPolicy.
            txtSynchPriority.Visible = chkIncludeTable.Checked;

            if (loadingPolicy) return;
            if (curPolicyIndex < 0) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.included = chkIncludeTable.Checked ? true : false;
            if (chkIncludeTable.Checked)
            {
                tabsType.Enabled = true;
                utsc_NavigatorTab.SelectedTab.Appearance.ForeColor = Color.Green;
            }
            else
            {
                tabsType.Enabled = false;
                utsc_NavigatorTab.SelectedTab.Appearance.ForeColor = Color.DarkGray;
            }
            
        }


        private void btnSynchwiz_Click(object sender, EventArgs e)
        {
            mapSynchPolicy policy = policies[curPolicyIndex];
            // init resets curPolicyIndex to 0 and rebuilds the tabs, so the index is kept here to
            // select the same rule again afterwards.
            int cur = curPolicyIndex;
            // The wizard's pages and its review page work on the table's rules, so rules added
            // here are handed to the table first.
            table.synchPolicies = getChangedPolicies();
            new SynchRuleWizard(table, policy).ShowDialog(this);
            // Reloaded whatever the result: the chosen page has set the rule's sql before Finish.
            init(table, tableType, m_showingSql, parent);
            utsc_NavigatorTab.SelectedTab = utsc_NavigatorTab.Tabs[cur];
        }

        private void txtRecordsRemovedSql_TextChanged(object sender, EventArgs e)
        {
            try
            {

                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                // Same rule as the select box: no where clause is created for a blank entry.
                if (policy.whereclause == null && this.txtRemovedSql.Text == "") return;
                policy.setWhereClause();
                policy.whereclause.recordsremoved = this.txtRemovedSql.Text;
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void txtRemoveRecords_TextChanged(object sender, EventArgs e)
        {
            try
            {

                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                // Same pattern, for the SQL that lists primary keys to keep on the device.
                if (policy.whereclause == null && this.txtRemove.Text == "") return;
                policy.setWhereClause();
                policy.whereclause.removerecords = this.txtRemove.Text;
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void chkRemoveBeforeDownload_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                // Stores the flag without raising Changed.
                policy.deleteall = this.chkRemoveBeforeDownload.Checked;

            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void txtDeleteRecord_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                // Same pattern, for the SQL run on each record the device user deleted.
                if (policy.whereclause == null && this.txtDeleteRecord.Text == "") return;
                policy.setWhereClause();
                policy.whereclause.deleterecord = this.txtDeleteRecord.Text;

                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Used by both poll boxes and called directly by loadPolicy. It copies delete-after and
        /// the six alert flags into the rule, and both poll flags into the shared settings, in one
        /// pass.
        /// </summary>
        private void chkBgSynch_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                policy.deleteAfter = chkDeleteAfter.Checked;
                mapSynchPolicySettings def = policy.getApplication().metadata.findSynchSettings(policy.name);

                def.bg_poll = chkBgSynch.Checked;
                policy.ring = this.chkAlertSound.Checked;
                policy.vibrate = this.chkVibrate.Checked;
                policy.popup = this.chkPopup.Checked;
                def.fg_poll = chkFgSynch.Checked;
                policy.fg_ring = this.chkFgAlertSound.Checked;
                policy.fg_vibrate = this.chkFgVibrate.Checked;
                policy.fg_popup = this.chkFgPopup.Checked;
                
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        private void chkFgAlertSound_CheckedChanged(object sender, EventArgs e)
        {

            // Each alert box stores its own flag and then recomputes which repeat and popup
            // controls are usable; the five handlers below do the same.
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.fg_ring = this.chkFgAlertSound.Checked;
            updateRepeatAndPopup();
            if (Changed != null) Changed();
        }

        private void chkFgVibrate_CheckedChanged(object sender, EventArgs e)
        {

            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.fg_vibrate = this.chkFgVibrate.Checked;
            updateRepeatAndPopup();
            if (Changed != null) Changed();
        }

        private void chkFgPopup_CheckedChanged(object sender, EventArgs e)
        {

            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.fg_popup = this.chkFgPopup.Checked;
            updateRepeatAndPopup();
            if (Changed != null) Changed();
        }

        private void chkAlertSound_CheckedChanged(object sender, EventArgs e)
        {

            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.ring = this.chkAlertSound.Checked;
            updateRepeatAndPopup();
            if (Changed != null) Changed();
        }

        private void chkVibrate_CheckedChanged(object sender, EventArgs e)
        {

            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.vibrate = this.chkVibrate.Checked;
            updateRepeatAndPopup();
            if (Changed != null) Changed();
        }

        private void chkPopup_CheckedChanged(object sender, EventArgs e)
        {
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.popup = this.chkPopup.Checked;
            updateRepeatAndPopup();
            if (Changed != null) Changed();
        }

        /// <summary>
        /// Repeat needs a popup together with ring or vibrate in the same mode; popup text needs
        /// any popup. Background ring with foreground popup only leaves repeat disabled, but
        /// enables the popup text.
        /// </summary>
        private void updateRepeatAndPopup()
        {
            bool enabled = false;
            if (((chkAlertSound.Checked || chkVibrate.Checked) && chkPopup.Checked) || ((chkFgAlertSound.Checked || chkFgVibrate.Checked) && chkFgPopup.Checked))
                enabled = true;

            this.txtRepeatSecs.Enabled = enabled;
            enabled = false;
            if (chkFgPopup.Checked || chkPopup.Checked)
                enabled = true;
            this.txtPopupString.Enabled = enabled;
        }

        /// <summary>
        /// Turns the add tab into a new, included rule, with a fresh add tab appended after it. An
        /// existing rule name is refused with a message.
        /// </summary>
        private void btnAddRule_Click(object sender, EventArgs e)
        {
            foreach (mapSynchPolicy j in policies)
            {
                if (this.txtName.Text == j.name)
                {
                    System.Windows.Forms.MessageBox.Show("A rule with this name already exists");
                    return;
                }
            }
            btnAddRule.Visible = false;
            Infragistics.Win.UltraWinTabControl.UltraTab t = this.utsc_NavigatorTab.Tabs.Add();
            t.Text = "Add New Synch Rule";
            mapSynchPolicy policy = new mapSynchPolicy();
            policy.setParentReferences(table);
            policy.name = txtName.Text;
            policy.included = true;
            // The current tab, once the add tab, now has Index == policies.Count - 1, so it maps
            // to this rule.
            policies.Add(policy);
            setPanelsVis();

            mapMetaData def = table.getMetaData();
                mapSynchPolicy settings= new mapSynchPolicy();
                settings.name = txtName.Text;
                settings.setParentReferences(def);
                settings.included = false;
                def.synchsettingslist = mapArrays.InsertAtEnd(def.synchsettingslist, new mapSynchPolicySettings());
                mapSynchPolicySettings def2 = new mapSynchPolicySettings();
                def2.setParentReferences(table.getMetaData(), table.project);
                table.getMetaData().synchsettingslist = mapArrays.InsertAtEnd(table.getMetaData().synchsettingslist, def2);
            
            // Called directly because the selected tab has not changed. With the index now inside
            // policies, the handler takes the load branch for the new rule.
            utsc_NavigatorTab_SelectedTabChanged(null, null);
            if (Changed != null) Changed();
        }

        /// <summary>
        /// Shared by the three radios, so switching fires it once for the radio losing its check
        /// and once for the one gaining it. Panel and SQL visibility are updated even while
        /// loading.
        /// </summary>
        private void rdoDeviceServerPolling_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoServerPolling.Checked || rdoDevicePolling.Checked)
                {
                    pnlPolling.Enabled = true;
                }
                else
                {
                    pnlPolling.Enabled = false;
                    txtSynchTime.Text = "";
                    chkBgSynch.Checked = false;
                    chkFgSynch.Checked = false;
                }
                bool tmp = rdoServerPolling.Checked;
                lblNewRecordsSql.Visible = tmp;
                txtNewRecordsSql.Visible = tmp;
                
                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                // Both poll boxes become usable again only for device polling.
                chkFgSynch.Enabled = false;
                chkBgSynch.Enabled = false;
                if (rdoDevicePolling.Checked)
                {
                    // Clearing this box runs its handler, which stores an empty string into an
                    // existing where clause.
                    txtNewRecordsSql.Text = "";
                    policy.getApplication().metadata.findSynchSettings(policy.name).polltype = mapPollTypes.Down;
                    chkFgSynch.Enabled = true;
                    chkBgSynch.Enabled = true;
                }
                else if (rdoServerPolling.Checked)
                {
              
                    policy.getApplication().metadata.findSynchSettings(policy.name).polltype = mapPollTypes.Up;
                    pnl_bgsynch.Enabled = true;
                    pnl_fgsynch.Enabled = true;
                    
                }
                else
                {
                    policy.getApplication().metadata.findSynchSettings(policy.name).polltype = mapPollTypes.None;
                }
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void txtNewRecordsSql_TextChanged(object sender, EventArgs e)
        {

            try
            {

                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                // Same pattern, for the SQL used with server polling.
                if (policy.whereclause == null && this.txtNewRecordsSql.Text == "") return;
                policy.setWhereClause();
                policy.whereclause.devicesnewrecords = this.txtNewRecordsSql.Text;
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Creates the rule's new-records script on first use, titled "&lt;rule name&gt; New
        /// Records Script", opens it in the script editor, then refreshes the read-only preview
        /// box.
        /// </summary>
        private void btnEditNewRecordScript_Click(object sender, EventArgs e)
        {
            policies[curPolicyIndex].setParentReferences(policies[curPolicyIndex].mParent);
            if (policies[curPolicyIndex].newrecords == null)
            {
                policies[curPolicyIndex].newrecords = new mapScript();
                policies[curPolicyIndex].newrecords.ScriptTitle = policies[curPolicyIndex].name + " New Records Script";
                policies[curPolicyIndex].newrecords.setParentReferences(policies[curPolicyIndex]);
            }
            ScriptEditorMdiContainer.editScript(policies[curPolicyIndex].newrecords,this.table.getApplication());
            if (policies[curPolicyIndex].newrecords != null)
                txtNewRecordScript.Text = policies[curPolicyIndex].newrecordscript == null ? "" : policies[curPolicyIndex].newrecords.script;


        }


        /// <summary>
        /// Blank stores 0 and an integer stores its value. Anything else shows a message and keeps
        /// the old priority: "3" gives 3, "" gives 0, "x" keeps the previous value.
        /// </summary>
        private void txtSynchPriority_TextChanged(object sender, EventArgs e)
        {
            mapSynchPolicy policy = policies[curPolicyIndex];
            int n = 0;
            if (txtSynchPriority.Text != "" && !int.TryParse(txtSynchPriority.Text, out n))
            {
                System.Windows.Forms.MessageBox.Show("priority must be blank or an integer");
                return;
            }
            policy.priority = n; 

        }

        private void chkRunOnCradle_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                mapSynchPolicySettings def = policy.getApplication().metadata.findSynchSettings(policy.name);
                // Stored in the shared settings, so it applies to every table with this rule name.
                def.runoncradle = chkRunOnCradle.Checked;
                

                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        /// <summary>
        /// editText returns true when the dialog's text is accepted. Assigning it runs the box's
        /// TextChanged handler, which stores it in the rule; the other edit buttons work the same
        /// way.
        /// </summary>
        private void btnEditSelect_Click(object sender, EventArgs e)
        {
            string text = txtSelectSql.Text;
            if (EditSqlDialog.editText(ref text, this.txtSelectSql, 0, 0))
                txtSelectSql.Text = text;

        }

        private void btnEditRemove_Click(object sender, EventArgs e)
        {

            string text = txtRemove.Text;
            if (EditSqlDialog.editText(ref text, this.txtRemove, 0, 0))
                txtRemove.Text = text;
        }

        private void btnRecieved_Click(object sender, EventArgs e)
        {

            string text = txtNewRecordsSql.Text;
            if (EditSqlDialog.editText(ref text, this.txtNewRecordsSql, 0, 0))
                txtNewRecordsSql.Text = text;

        }

        private void btnRemoved_Click(object sender, EventArgs e)
        {
            string text = txtRemovedSql.Text;
            if (EditSqlDialog.editText(ref text, this.txtRemovedSql, 0, 0))
                txtRemovedSql.Text = text;

        }

        /// <summary>
        /// Blank stores 0. Anything that is not an integer shows a message and keeps the previous
        /// interval; Changed is not raised.
        /// </summary>
        private void txtRepeatSecs_TextChanged(object sender, EventArgs e)
        {
            mapSynchPolicy policy = policies[curPolicyIndex];
            if (this.txtRepeatSecs.Text == "")
            {
                policy.repeatsecs = 0;
                return;
            }
            int n = 0;
            if (int.TryParse(txtRepeatSecs.Text, out n))
                policy.repeatsecs = n; 
            else
                System.Windows.Forms.MessageBox.Show("Invalid number in Repeat (secs)");

        }

        private void btnEditUpdate_Click(object sender, EventArgs e)
        {
            string text = txtUpdateSql.Text;
            // Same pattern as the select edit button, for the update SQL.
            if (EditSqlDialog.editText(ref text, this.txtUpdateSql, 0, 0))
                txtUpdateSql.Text = text;

        }

        private void btnEditInsert_Click(object sender, EventArgs e)
        {
            string text = txtInsertSql.Text;
            if (EditSqlDialog.editText(ref text, this.txtInsertSql, 0, 0))
                txtInsertSql.Text = text;
        }

        private void txtUpdateSql_TextChanged(object sender, EventArgs e)
        {
            try
            {

                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                // Placeholder tokens such as <%TABLEUPDATE%> are stored as literal text.
                if (policy.whereclause == null && this.txtUpdateSql.Text == "") return;
                policy.setWhereClause();
                policy.whereclause.updaterecords = this.txtUpdateSql.Text;
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        private void txtInsertSql_TextChanged(object sender, EventArgs e)
        {
            try
            {

                if (loading) return;
                mapSynchPolicy policy = policies[curPolicyIndex];
                // Same as the update box, for the insert SQL and its <%TABLEINSERT%> token.
                if (policy.whereclause == null && this.txtInsertSql.Text == "") return;
                policy.setWhereClause();
                policy.whereclause.insertrecords = this.txtInsertSql.Text;
                if (Changed != null) Changed();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }


        private void btnSpecialFields_Click(object sender, EventArgs e)
        {
            // Shows the token list just below the button for 5000 ms; the same text is also set as
            // its hover tooltip.
            toolTip1.Show(":PIN: for the device pin number\r\n" +
                ":USER: for the username\r\n" +
                ":PASS: for the user password\r\n" +
                ":tablename.fieldname: for device table/field data",
            this.btnSpecialFields, new System.Drawing.Point(0, 20), 5000);
           

        }

        private void txtPopupString_TextChanged(object sender, EventArgs e)
        {

            // Skips the add tab, where curPolicyIndex equals policies.Count.
            if (curPolicyIndex < policies.Count)
            {

                mapSynchPolicy policy = policies[curPolicyIndex];

                policy.popupstring = txtPopupString.Text;
            }
        }

        private void Notification_CheckedChanged(object sender, EventArgs e)
        {
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.notification = chkNotification.Checked;
            updateRepeatAndPopup();
            if (Changed != null) Changed();
            // The title, message and auto options are editable only while notification is on;
            // their stored values are kept when it is off.
            pnlNotification.Enabled = chkNotification.Checked;
            
        }

        private void notificationTitle_TextChanged(object sender, EventArgs e)
        {
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.notificationTitle = txtNotificationTitle.Text;

            if (Changed != null) Changed();
        }

        private void notificationMessage_TextChanged(object sender, EventArgs e)
        {
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.notificationMessage = txtNotificationMessage.Text;
            if (Changed != null) Changed();
        }

        private void chkNotificationClearOnForeground_CheckedChanged(object sender, EventArgs e)
        {
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.notificationClearOnForeground = chkNotificationClearOnForeground.Checked;
            if (Changed != null) Changed();
        }

        private void chkNotificationAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.notificationAutoRun = chkNotificationAuto.Checked;
            if (Changed != null) Changed();
        }

        private void chkNew_CheckedChanged(object sender, EventArgs e)
        {
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            // Changing either New or Update recomputes whether the alert settings panel is usable.
            policy.notifyOnNew = chkNew.Checked;
            updateNotificationVisibility();
            if (Changed != null) Changed();
        }

        private void chkUpdate_CheckedChanged(object sender, EventArgs e)
        {
            if (loading) return;
            mapSynchPolicy policy = policies[curPolicyIndex];
            policy.notifyOnUpdate = chkUpdate.Checked;
            updateNotificationVisibility();
            if (Changed != null) Changed();
        }

        private void updateNotificationVisibility()
        {
            // With both New and Update unchecked, the whole alert settings panel is disabled, but
            // the rule's stored alert flags are left unchanged.
            pnlBackgroundSynch.Enabled = chkUpdate.Checked || chkNew.Checked;
        }
    }
}
