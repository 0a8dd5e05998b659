/*
 * Edits an array of map menu conditions by stacking one MapMenuConditionEditorControl per
 * condition in a scrolling panel, with the add-button panel kept as the last child. The static
 * edit method builds the dialog, calls init and returns the edited array only on Ok; otherwise the
 * array passed in comes back. Adding and deleting reassign conditions through mapArrays helpers,
 * then LayoutPanel repositions the controls and resizes the panel and the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapMenuConditionEditorDialog : Form
    {

        Bravinix.ProjectObjectModel.mapMenuRule parent;
        /// <summary>
        /// Current condition list; it is reassigned on add and delete, and the value property
        /// returns it.
        /// </summary>
        Bravinix.ProjectObjectModel.mapMenuCondition[] conditions;
        public MapMenuConditionEditorDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the first condition's control is created as selected. pnlNewAction is added after
        /// all condition controls because LayoutPanel and the add handler rely on it being the last
        /// child.
        /// </summary>
        public void init(Bravinix.ProjectObjectModel.mapMenuCondition[] conditions, Bravinix.ProjectObjectModel.mapMenuRule parent)
        {
            this.conditions = conditions;
            this.parent = parent;

            this.SuspendLayout();

            bool selected = true;
            // Clearing also removes pnlNewAction, which is why it is added back afterwards.
            pnlActions.Controls.Clear();
            
            if (conditions != null)
            {
                foreach (Bravinix.ProjectObjectModel.mapMenuCondition act in conditions)
                {
                    MapMenuConditionEditorControl ctl = new MapMenuConditionEditorControl();
                    ctl.init(act, parent,selected);
                    ctl.Width = Width - 20;
                    ctl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    pnlActions.Controls.Add(ctl);
                    selected = false;
                    ctl.ItemDeleted += new MapMenuConditionEditorControl.DeleteHandler(ctl_ItemDeleted);
                }
            }
            pnlActions.Controls.Add(pnlNewAction);

            lblNoActions.Visible = conditions == null || conditions.Length==0;

            
           
            this.ResumeLayout();
            this.PerformLayout();
            // Changing the height resizes the fully anchored pnlActions, which raises its
            // SizeChanged handler and so runs LayoutPanel.
            this.Height += 1;
        }

        public Bravinix.ProjectObjectModel.mapMenuCondition[] value
        {
            get { return conditions; }
        }

        public static Bravinix.ProjectObjectModel.mapMenuCondition[] edit(Bravinix.ProjectObjectModel.mapMenuCondition[] value ,Bravinix.ProjectObjectModel.mapMenuRule parent)
        {
            MapMenuConditionEditorDialog dlg = new MapMenuConditionEditorDialog();
            dlg.init(value,parent);
            if (dlg.ShowDialog()==DialogResult.OK) return dlg.value;
            else return value;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        void ctl_ItemDeleted(Bravinix.ProjectObjectModel.mapMenuCondition item,MapMenuConditionEditorControl ctl)
        {
            conditions = Bravinix.ProjectObjectModel.mapArrays.RemoveItem(conditions, item);
            pnlActions.Controls.Remove(ctl);
            pnlActions.AutoScroll = false;
            // This reads Length on the array returned by RemoveItem.
            lblNoActions.Visible = conditions.Length == 0;
            this.PerformLayout();
            ultraFlowLayoutManager1.PerformLayout();
            LayoutPanel();
            pnlActions.AutoScroll = true;
        }     

        private void MapPanelActionEditorDialog_Load(object sender, EventArgs e)
        {
            try
            {                
                this.Height += 1;
            }
            catch (Exception ex)
            {
                Utils.ErrorHandler.handleError(ex);
            }
        }

        #region Sliding

        /// <summary>
        /// Stacks every child except the last at x 0 with 4-pixel gaps, then puts pnlNewAction
        /// below them. For example, two 100-pixel controls end at y 208, so with pnlActions.Top 2
        /// the panel height is 280 and the form height is 282 + 90 = 372.
        /// </summary>
        void LayoutPanel()
        {
            int x = 0;
            int y = 0;

            // The panel is 40 pixels wider than its children. With Width 806 and Left 1, children
            // get 785 and the panel gets 825.
            int w = Width - pnlActions.Left - 20;
            pnlActions.Width = Width - pnlActions.Left + 20;

            for (int index = 0; index < pnlActions.Controls.Count - 1; index++)
            {
                Control ctl = pnlActions.Controls[index];
                ctl.Location = new Point(x, y);
                y += (ctl.Height + 4);
                ctl.Width = w;
            }

            
            pnlNewAction.Location = new Point(x, y);
            pnlActions.Height = y + pnlActions.Top + 20 + 50;
            Height = pnlActions.Bottom + 30 + 60;
            PerformLayout();
        }        

        private void pnlActions_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                LayoutPanel();
            }
            catch (Exception ex)
            {
                Utils.ErrorHandler.handleError(ex);
            }
        }
        #endregion

        private void btnNewTrigger_Click_1(object sender, EventArgs e)
        {
            try
            {
                Bravinix.ProjectObjectModel.mapMenuCondition act = new Bravinix.ProjectObjectModel.mapMenuCondition();

                // This dereferences parent, so a null parent throws here and the exception goes to
                // the handler below.
                act.setParentReferences(parent, parent.project);
                conditions = Bravinix.ProjectObjectModel.mapArrays.InsertAtEnd(conditions, act);

                MapMenuConditionEditorControl ctl = new MapMenuConditionEditorControl();
                // The new control is created as selected only when it is the sole condition.
                ctl.init(act, parent, conditions.Length == 1);
                ctl.ItemDeleted += new MapMenuConditionEditorControl.DeleteHandler(ctl_ItemDeleted);
                pnlActions.Controls.Add(ctl);
                // Moves the new control in front of pnlNewAction, so the button panel stays last
                // and below all conditions.
                pnlActions.Controls.SetChildIndex(ctl, pnlActions.Controls.Count - 2);
                LayoutPanel();
                Refresh();
            }
            catch (Exception ex)
            {
                Utils.ErrorHandler.handleError(ex);
            }
        }
    }
}
