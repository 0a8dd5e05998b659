/*
 * A WinForms user control that edits one mapFieldAction in place: its trigger (on any change, or
 * an operator test on a chosen field against a value), its list of actions and its list of else
 * actions. init fills the field and operator combos, sets the radio buttons, then loadActions and
 * loadElseActions build one MapActionControl per action, and LayoutPanel stacks them vertically
 * and sizes this control to fit. The loading flag stays true through init so that change handlers
 * fired by setting control values don't write back to the model. Delete and move events from child
 * controls are handled here by rebuilding the model arrays, while this control's own delete and
 * move are raised to its owner through ItemDeleted and ItemMoved.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Wizard.UI;
using Bravinix.ProjectObjectModel;
using Bravinix.AppBuilder;
using Bravinix.Utils;
using Bravinix.DBMetadata;

#endregion

namespace Bravinix.AppBuilder.Library
{
    public partial class FieldActionTriggerControl : UserControl
    {
        #region parameters
        /// <summary>
        /// The model object being edited; every handler writes straight into it, so there is no
        /// separate save step.
        /// </summary>
        private Bravinix.ProjectObjectModel.mapFieldAction fieldAction;
        /// <summary>
        /// Set during init so that setting Text, SelectedIndex or Checked, which raises the change
        /// events, does not overwrite the model values being loaded.
        /// </summary>
        private bool loading;

        public delegate void DeleteHandler(mapFieldAction synch, FieldActionTriggerControl ctl);
        private DeleteHandler itemDeleted;

        public delegate void MoveItemHandler(mapFieldAction action, bool up);
        private MoveItemHandler itemMoved;

        /// <summary>
        /// Kept to pass on to each child MapActionControl when actions are rebuilt.
        /// </summary>
        private mapObject mapParent;
        private bool forGridRow;
        #endregion
        #region constructor
        public event DeleteHandler ItemDeleted

        {
            add { itemDeleted += value; }
            remove { itemDeleted -= value; }
        }
        public FieldActionTriggerControl()
        {
            InitializeComponent();
        }
        #endregion
        #region public
        public event MoveItemHandler ItemMoved

        {
            add { itemMoved += value; }
            remove { itemMoved -= value; }
        }

        /// <summary>
        /// Call once per instance, because the combos are added to without being cleared first.
        /// parent must be non-null, since its project is read on the first line.
        /// </summary>
        public void init(mapFieldAction item, bool isFirst, string parentFieldName, mapObject parent, bool forGridRow, int pos, int arraysize)
        {
            txtConditionValue.setProject(parent.project);
            loading = true;
            mapParent = parent;
            this.forGridRow = forGridRow;
            if(mapParent is mapGrid && forGridRow)
            {
                mapGrid g = (mapGrid)parent;
                if (g.columns != null)
                {
                    // i tracks the item's position so the entry equal to item.field gets selected;
                    // if none matches, SelectedIndex stays -1.
                    int i = 0;
                    foreach (mapColumn c in g.columns)
                    {
                        cmbGridFields.Items.Add(c.field);
                        if (c.field == item.field)
                            cmbGridFields.SelectedIndex = i;
                        i++;
                    }
                }
            }
            else if(mapParent is mapField)
            {
                mapOption o = mapParent.getOption();
                int i = 0;
                foreach (string s in o.FieldNames)
                {
                    cmbGridFields.Items.Add(s);
                    if (s == item.field)
                        cmbGridFields.SelectedIndex = i;
                    i++;
                }
            }
            this.fieldAction = item;
            txtConditionValue.Text = item.value;

            

            // The loop starts at 1, so the operator whose numeric value is 0 is never offered, and
            // always is also filtered out by its name. For example, with five names, only values 1
            // to 4 are tried.
            for (var i = 1;i < Enum.GetNames(typeof(mapOperators)).Length; i++)
            {
                string op = mapHelpers.GetMapOperatorNameShort((mapOperators)i);
                if (op != mapOperators.always.ToString())
                    cmbOperators.Items.Add(op);
            }
            if(item.@operator == mapOperators.always)
            {
                rdoAlways.Checked = true;
                cmbGridFields.Visible = false;
            }
            else
            {
                rdoFieldSelect.Checked = true;
                // Setting SelectedIndex here raises cmbOperators_SelectedIndexChanged, which
                // leaves the model alone while loading but still shows or hides the value box.
                // FindStringExact gives -1 if the short name is not listed, leaving nothing
                // selected.
                cmbOperators.SelectedIndex = cmbOperators.FindStringExact(mapHelpers.GetMapOperatorNameShort(item.@operator));
                cmbGridFields.Visible = true;
            }
            // The "Or ..." label is shown only when this is not the first trigger in the owner's
            // list.
            lblOr.Visible = !isFirst;

            
            this.SuspendLayout();
            pnlConditions.Controls.Clear();
            // A trigger with no actions gets one empty action linked to it, so the panel never
            // starts empty.
            if (item.action == null)
            {
                item.action = new mapAction[] { new mapAction() };
                item.action[0].setParentReferences(item, item.project);
            }
            loadActions();

            loadElseActions();                

            // With pos 0 and arraysize 1, both Up and Down end up disabled.
            setPositionInArray(pos, arraysize);
            if (pos == 0)
                btnUp.Enabled = false;
            if (pos == (arraysize - 1))
                btnDown.Enabled = false;
            this.ResumeLayout();
            // Runs after ResumeLayout so that positions are worked out from the children's final
            // sizes.
            LayoutPanel();
            loading = false;
        }

        
        /// <summary>
        /// Rebuilds every action control from scratch. pnlNewCondition is added last because
        /// LayoutPanel treats the panel's last control as the add-button row.
        /// </summary>
        private void loadActions()
        {
            pnlConditions.Controls.Clear();
            bool first = true;
            int i = 0;
            foreach (mapAction a in fieldAction.action)
            {
                var ctrl = new MapActionControl();
                pnlConditions.Controls.Add(ctrl);
                // Each child gets its index and the array length so it can set up its own Up/Down
                // buttons, and first tells it whether it is the first entry.
                ctrl.init(a, first, mapParent, i, fieldAction.action.Length, forGridRow);
                ctrl.ItemDeleted += new MapActionControl.DeleteHandler(ctl_ItemDeleted);
                // Only an initial width; LayoutPanel later sets the final width.
                ctrl.Width = Width - 200;
                ctrl.Left = 0;
                ctrl.ItemMoved += new MapActionControl.MoveItemHandler(ctl_ItemMoved);
                first = false;
                i++;
            }
               
            pnlConditions.Controls.Add(pnlNewCondition);
        }
        /// <summary>
        /// The model array is reordered first and then every child is rebuilt, so each child's
        /// index and Up/Down state matches the new order.
        /// </summary>
        private void ctl_ItemMoved(mapAction action, bool up)
        {
            fieldAction.action = mapArrays.Move<mapAction>(fieldAction.action, action, up);
            loadActions();
            LayoutPanel();
        }

        private void ctl_ElseItemMoved(mapAction action, bool up)
        {
            fieldAction.elseaction = mapArrays.Move<mapAction>(fieldAction.elseaction, action, up);
            loadElseActions();
            LayoutPanel();
        }
        /// <summary>
        /// elseaction may be null; in that case only the add-button row is placed in the panel.
        /// </summary>
        private void loadElseActions()
        {
            pnlElseCondition.Controls.Clear();
            bool first = true;
            int i = 0;
            if (fieldAction.elseaction != null)
            {
                foreach (mapAction a in fieldAction.elseaction)
                {
                    var ctrl = new MapActionControl();
                    pnlElseCondition.Controls.Add(ctrl);
                    ctrl.init(a, first, mapParent, i, fieldAction.elseaction.Length, forGridRow);
                    ctrl.ItemDeleted += new MapActionControl.DeleteHandler(ctl_ElseItemDeleted);
                    ctrl.Width = Width - 200;
                    ctrl.Left = 0;
                    ctrl.ItemMoved += new MapActionControl.MoveItemHandler(ctl_ElseItemMoved);
                    first = false;
                    i++;
                }
            }

            pnlElseCondition.Controls.Add(pnlElseNewCondition);
        }

        /// <summary>
        /// Only the one child is removed, so the remaining children keep the index and length they
        /// were given when they were built.
        /// </summary>
        private void ctl_ItemDeleted(mapAction item, MapActionControl ctl)
        {
            fieldAction.action = mapArrays.RemoveItem<Bravinix.ProjectObjectModel.mapAction>(fieldAction.action, item);
            pnlConditions.Controls.Remove(ctl);
            LayoutPanel();
        }

        private void ctl_ElseItemDeleted(mapAction item, MapActionControl ctl)
        {
            fieldAction.elseaction = mapArrays.RemoveItem<Bravinix.ProjectObjectModel.mapAction>(fieldAction.elseaction, item);
            pnlElseCondition.Controls.Remove(ctl);
            LayoutPanel();
        }

        /// <summary>
        /// Only ever disables the buttons and never re-enables them.
        /// </summary>
        public void setPositionInArray(int pos, int arraysize)
        {
            if (pos == 0)
                btnUp.Enabled = false;
            if (pos == (arraysize - 1))
                btnDown.Enabled = false;
        }
        #endregion

        #region events
        /// <summary>
        /// While loading, the model is left unchanged but the value box is still shown or hidden.
        /// equals, notEquals and always hide the value box. If nothing is selected,
        /// SelectedItem.ToString() throws, and ErrorHandler receives the exception.
        /// </summary>
        private void cmbOperators_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!loading)
                    fieldAction.@operator = mapHelpers.stringToMapOperator(cmbOperators.SelectedItem.ToString());
                if (fieldAction.@operator == mapOperators.equals || fieldAction.@operator == mapOperators.notEquals || fieldAction.@operator == mapOperators.always)
                {
                    txtConditionValue.Visible = false;
                }
                else
                    txtConditionValue.Visible = true;
            }
            catch (Exception ex) { ErrorHandler.handleError(ex); }
        }
        private void txtConditionValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!loading)
                    fieldAction.value = txtConditionValue.Text;
            }
            catch (Exception ex) { ErrorHandler.handleError(ex); }
        }
        /// <summary>
        /// Hands this control and its action to the owner, which is left to remove both.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                itemDeleted(fieldAction, this);
                LayoutPanel();
            }
            catch (Exception ex) { ErrorHandler.handleError(ex); }
        }
        /// <summary>
        /// The new action is linked to this trigger and its project, appended, and then the whole
        /// list is rebuilt.
        /// </summary>
        private void btnNewCondition_Click(object sender, EventArgs e)
        {
            try
            {
                mapAction condition = new mapAction();
                condition.setParentReferences(fieldAction, fieldAction.project);
                fieldAction.action = mapArrays.InsertAtEnd<Bravinix.ProjectObjectModel.mapAction>(fieldAction.action, condition);
                loadActions();
                LayoutPanel();
                Refresh();
            }
            catch (Exception ex) { ErrorHandler.handleError(ex); }
        }

        /// <summary>
        /// Stacks the children from y = 0 with a 4 px gap, then puts the add row below them. With
        /// Width 603 and pnlConditions.Left 63, ctlWidth is 520. Two 30 px children sit at 0 and
        /// 34, the add row at 68, and pnlConditions.Height is 68 + 30 + 50 = 148. In always mode
        /// the control's height becomes 57 + 148 + 30 = 235. Setting these sizes raises Resize,
        /// which calls this method again until the sizes stop changing.
        /// </summary>
        private void LayoutPanel()
        {
            int x = 0;
            int y = 0;
            int ctlWidth = Width - pnlConditions.Left - 20;
            pnlConditions.Width = Width - pnlConditions.Left + 20;
            // Count - 1 leaves out the last control, the add-button row.
            for (int i = 0; i < pnlConditions.Controls.Count-1; i++)
            {
                Control ctl = pnlConditions.Controls[i];
                ctl.Location = new System.Drawing.Point(x, y);
                y = y + ctl.Height + 4;
                ctl.Width = ctlWidth;
            }
            pnlNewCondition.Location = new System.Drawing.Point(x, y);
            pnlConditions.Height = pnlNewCondition.Bottom + 50;
            // In "on any change" mode the else section is hidden and the control ends below the
            // action list.
            if (rdoAlways.Checked)
            {

                pnlConditions.Height = pnlNewCondition.Bottom + 50;
                this.Height = pnlConditions.Bottom + 30;
                
                pnlElseCondition.Visible = false;
                lblElse.Visible = false;
            }
            else
            {
                pnlElseCondition.Visible = true;
                
                lblElse.Visible = true;
                // Placed 50 px below the bottom of the add row, using that row's coordinates
                // inside pnlConditions.
                lblElse.Top = pnlNewCondition.Bottom + 50;
                
                pnlElseCondition.Top = lblElse.Bottom + 6;
                pnlElseCondition.Width = Width - pnlConditions.Left + 20;
                y = 0;
                for (int i = 0; i < pnlElseCondition.Controls.Count - 1; i++)
                {
                    Control ctl = pnlElseCondition.Controls[i];
                    ctl.Location = new System.Drawing.Point(x, y);
                    y = y + ctl.Height + 4;
                    ctl.Width = ctlWidth;
                }
                pnlElseNewCondition.Location = new System.Drawing.Point(x, y);
                pnlElseCondition.Height = pnlElseNewCondition.Bottom + 20;
                this.Height = pnlElseCondition.Bottom + 20;
            }
            PerformLayout();
        }

        /// <summary>
        /// Relayout whenever the action panel changes size.
        /// </summary>
        private void pnlConditions_Resize(object sender, EventArgs e)
        {
            try
            {
                LayoutPanel();
            }
            catch (Exception ex) { ErrorHandler.handleError(ex); }
        }

        

        /// <summary>
        /// Relayout whenever this control changes size, since child widths come from Width.
        /// </summary>
        private void FieldActionTriggerControl_Resize(object sender, EventArgs e)
        {
            try
            {
                LayoutPanel();
            }
            catch (Exception ex) { ErrorHandler.handleError(ex); }
        }

        /// <summary>
        /// Shared by both radio buttons. Switching to "on any change" sets the operator to always,
        /// drops every else action from the model and removes their controls, keeping the add row.
        /// Switching back selects the first listed operator.
        /// </summary>
        private void rdoAlways_CheckedChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                try
                {
                    if (rdoAlways.Checked)
                    {
                        cmbOperators.Visible = false;
                        txtConditionValue.Visible = false;
                        fieldAction.@operator = mapOperators.always;
                        cmbGridFields.Visible = false;
                        fieldAction.elseaction = null;
                        foreach (Control c in pnlElseCondition.Controls.Cast<Control>().ToList())
                        {
                            if (c is MapActionControl)
                                pnlElseCondition.Controls.Remove(c);
                        }
                    }
                    else
                    {
                        // Setting SelectedIndex here raises cmbOperators_SelectedIndexChanged,
                        // which already writes the operator because loading is false; the
                        // assignment below writes the same value again.
                        cmbOperators.SelectedIndex = 0;
                        cmbOperators.Visible = true;
                        txtConditionValue.Visible = true;
                        fieldAction.@operator = mapHelpers.stringToMapOperator(cmbOperators.SelectedItem.ToString());
                        cmbGridFields.Visible = true;
                    }
                    LayoutPanel();
                }
                catch (Exception ex) { ErrorHandler.handleError(ex); }
            }
        }

        /// <summary>
        /// Stores the selected combo text as the field the condition tests.
        /// </summary>
        private void cmbGridFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading)
            {
                try
                {
                    fieldAction.field = cmbGridFields.Text;
                }
                catch (Exception ex) { ErrorHandler.handleError(ex); }
            }
        }

        /// <summary>
        /// Same steps as btnNewCondition_Click, but applied to the else list.
        /// </summary>
        private void btnNewElseCondition_Click(object sender, EventArgs e)
        {
            try
            {
                mapAction condition = new mapAction();
                condition.setParentReferences(fieldAction, fieldAction.project);
                fieldAction.elseaction = mapArrays.InsertAtEnd<Bravinix.ProjectObjectModel.mapAction>(fieldAction.elseaction, condition);
                loadElseActions();
                LayoutPanel();
                Refresh();
            }
            catch (Exception ex) { ErrorHandler.handleError(ex); }
        }

        private void FieldActionTriggerControl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Raises ItemMoved with up = false only when an owner has subscribed; the owner does the
        /// reordering.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if(itemMoved != null)
                itemMoved(fieldAction, false);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            if (itemMoved != null)
                itemMoved(fieldAction, true);
        }

        #endregion
    }
}
