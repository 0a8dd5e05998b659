/*
 * Modal editor for an array of field triggers. edit builds the dialog, init stores the array, the
 * owning object and the row flag, and loadTriggers turns each trigger into a control. Deleting,
 * moving or adding a trigger replaces the actions field with the array the mapArrays helper
 * returns and rebuilds every control; after OK, edit hands that field back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Edits the triggers of a field (or of a grid row): one FieldActionTriggerControl per
    /// mapFieldAction, stacked above an "Add Trigger" panel.
    /// </summary>
    public class MapFieldActionEditorDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Panel pnlTriggers;
        private Panel pnlNewTrigger;
        private Button btnNewTrigger;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// The working array, reassigned on each delete, move or add and returned by edit after OK;
        /// it may be null when there are no triggers.
        /// </summary>
        private mapFieldAction[] actions;
        private mapObject field;
        private bool isRowAction;

        public MapFieldActionEditorDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK returns the edited triggers; Cancel returns the array passed in. The triggers and
        /// their actions are edited in place, as the controls change them.
        /// </summary>
        public static mapFieldAction[] edit(mapFieldAction[] actions, mapObject field, bool isRowAction)
        {
            MapFieldActionEditorDialog dlg = new MapFieldActionEditorDialog();
            dlg.init(actions, field, isRowAction);
            if (dlg.ShowDialog() == DialogResult.OK)
                return dlg.actions;
            return actions;
        }

        private void init(mapFieldAction[] actions, mapObject field, bool isRowAction)
        {
            this.actions = actions;
            this.field = field;
            this.isRowAction = isRowAction;
            // field must not be null here: its ToString gives both the title and the name passed
            // to each trigger control.
            Text = (isRowAction ? "Row Triggers: " : "Field Triggers: ") + field.ToString();
            loadTriggers();
        }

        /// <summary>
        /// Rebuilds every trigger control, so each gets its current position for Up and Down. The
        /// add panel goes last; LayoutPanel relies on that.
        /// </summary>
        private void loadTriggers()
        {
            SuspendLayout();
            // Clear also takes out pnlNewTrigger, which is why it is added again after the trigger
            // controls.
            pnlTriggers.Controls.Clear();
            if (actions != null)
            {
                for (int i = 0; i < actions.Length; i++)
                {
                    FieldActionTriggerControl ctl = new FieldActionTriggerControl();
                    pnlTriggers.Controls.Add(ctl);
                    ctl.Width = pnlTriggers.Width - 20;
                    // The control is added and widened before init runs; i == 0 flags the first
                    // trigger, and i with actions.Length passes its position and the count.
                    ctl.init(actions[i], i == 0, field.ToString(), field, isRowAction, i, actions.Length);
                    ctl.ItemDeleted += new FieldActionTriggerControl.DeleteHandler(ctl_ItemDeleted);
                    ctl.ItemMoved += new FieldActionTriggerControl.MoveItemHandler(ctl_ItemMoved);
                }
            }
            pnlTriggers.Controls.Add(pnlNewTrigger);
            ResumeLayout();
            LayoutPanel();
        }

        private void LayoutPanel()
        {
            int y = 0;
            // Count - 1 skips the add panel, which loadTriggers always adds last. With triggers
            // 100 and 80 pixels high they land at y 0 and 104 and the add panel at 188; with no
            // triggers the loop does nothing and the add panel sits at 0.
            for (int i = 0; i < pnlTriggers.Controls.Count - 1; i++)
            {
                Control ctl = pnlTriggers.Controls[i];
                ctl.Location = new Point(0, y);
                ctl.Width = pnlTriggers.Width - 20;
                y += ctl.Height + 4;
            }
            pnlNewTrigger.Location = new Point(0, y);
        }

        void ctl_ItemDeleted(mapFieldAction item, FieldActionTriggerControl ctl)
        {
            actions = mapArrays.RemoveItem<mapFieldAction>(actions, item);
            loadTriggers();
        }

        void ctl_ItemMoved(mapFieldAction item, bool up)
        {
            actions = mapArrays.Move<mapFieldAction>(actions, item, up);
            loadTriggers();
        }

        /// <summary>
        /// A new trigger fires on any change and starts with one empty action.
        /// </summary>
        private void btnNewTrigger_Click(object sender, EventArgs e)
        {
            try
            {
                mapFieldAction trigger = new mapFieldAction();
                trigger.@operator = mapOperators.always;
                // setParentReferences links the trigger to field before its control is built from
                // it.
                trigger.setParentReferences(field);
                actions = mapArrays.InsertAtEnd<mapFieldAction>(actions, trigger);
                loadTriggers();
            }
            catch (Exception ex)
            {
                // A failure while adding is reported here instead of leaving the click handler; if
                // InsertAtEnd throws, actions keeps its old array.
                ErrorHandler.handleError(ex);
            }
        }

        private void pnlTriggers_Resize(object sender, EventArgs e)
        {
            try
            {
                // pnlTriggers is anchored on all four sides, so resizing the dialog resizes it and
                // every trigger control is widened again.
                LayoutPanel();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.pnlTriggers = new System.Windows.Forms.Panel();
            this.pnlNewTrigger = new System.Windows.Forms.Panel();
            this.btnNewTrigger = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlNewTrigger.SuspendLayout();
            this.pnlTriggers.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlNewTrigger
            // 
            this.pnlNewTrigger.Controls.Add(this.btnNewTrigger);
            this.pnlNewTrigger.Location = new System.Drawing.Point(0, 0);
            this.pnlNewTrigger.Name = "pnlNewTrigger";
            this.pnlNewTrigger.Size = new System.Drawing.Size(300, 31);
            this.pnlNewTrigger.TabIndex = 0;
            // 
            // btnNewTrigger
            // 
            this.btnNewTrigger.Location = new System.Drawing.Point(3, 4);
            this.btnNewTrigger.Name = "btnNewTrigger";
            this.btnNewTrigger.Size = new System.Drawing.Size(96, 23);
            this.btnNewTrigger.TabIndex = 0;
            this.btnNewTrigger.Text = "Add Trigger";
            this.btnNewTrigger.UseVisualStyleBackColor = true;
            this.btnNewTrigger.Click += new System.EventHandler(this.btnNewTrigger_Click);
            // 
            // pnlTriggers
            // 
            this.pnlTriggers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTriggers.AutoScroll = true;
            this.pnlTriggers.Controls.Add(this.pnlNewTrigger);
            this.pnlTriggers.Location = new System.Drawing.Point(4, 4);
            this.pnlTriggers.Name = "pnlTriggers";
            this.pnlTriggers.Size = new System.Drawing.Size(776, 515);
            this.pnlTriggers.TabIndex = 0;
            this.pnlTriggers.Resize += new System.EventHandler(this.pnlTriggers_Resize);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(624, 527);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(705, 527);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MapFieldActionEditorDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 556);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pnlTriggers);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapFieldActionEditorDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Triggers";
            this.pnlNewTrigger.ResumeLayout(false);
            this.pnlTriggers.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
