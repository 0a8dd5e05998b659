/*
 * Binds one mapSynchCondition to a row of controls. init fills the field and operator lists from
 * the table and the operator helpers, then shows the condition's current values while the loading
 * flag is set. After that, each edit writes straight into the condition and raises Changed. The
 * Delete button hands the condition and this control to the ItemDeleted handler, which can remove
 * both.
 */
using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Edits one condition of a synchronization rule: a field of the table, an operator and a
    /// value. Conditions after the first are joined with "Or".
    /// </summary>
    public class SynchConditionControl : UserControl
    {
        /// <summary>
        /// The handler gets both the condition and this control, so it can drop the condition from
        /// the rule and remove the row from its panel.
        /// </summary>
        public delegate void DeleteHandler(mapSynchCondition synch, SynchConditionControl ctl);
        public event DeleteHandler ItemDeleted;
        /// <summary>
        /// Raised after every user edit that has been written into the condition, but never during
        /// init.
        /// </summary>
        public delegate void ChangedHandler();
        public event ChangedHandler Changed;

        private System.ComponentModel.IContainer components = null;
        private Label lblOr;
        private ComboBox cmbField;
        private ComboBox cmbOperator;
        private TextBox txtValue;
        private Button btnDelete;

        /// <summary>
        /// The condition being edited; the handlers below change it in place, so edits take effect
        /// without a save step.
        /// </summary>
        private mapSynchCondition sync;
        /// <summary>
        /// True only while init runs. Setting SelectedIndex and Text there fires the change
        /// handlers, which would otherwise write the values back and raise Changed.
        /// </summary>
        private bool loading;

        public SynchConditionControl()
        {
            InitializeComponent();
        }

        public void init(mapSynchCondition sync, mapTable table, bool first)
        {
            loading = true;
            this.sync = sync;
            lblOr.Text = first ? "If" : "Or";

            // With no field names the list stays empty, so FindStringExact returns -1 and no field
            // is selected.
            if (table.FieldNames != null)
                cmbField.Items.AddRange(table.FieldNames);
            // When the saved field is not among the table's fields, the index is -1 and the list
            // shows no selection.
            cmbField.SelectedIndex = cmbField.FindStringExact(sync.field);

            // Operator 0 (none) and "always" are left out, as in the field triggers.
            for (int i = 1; i < Enum.GetNames(typeof(mapOperators)).Length; i++)
            {
                string op = mapHelpers.GetMapOperatorNameShort((mapOperators)i);
                // The short name is compared with the enum member's name, so "always" is dropped
                // only when the helper returns that exact text for it.
                if (op != mapOperators.always.ToString())
                    cmbOperator.Items.Add(op);
            }
            // The saved operator is matched through the same short name used to fill the list; if
            // nothing matches, no operator is shown.
            cmbOperator.SelectedIndex = cmbOperator.FindStringExact(mapHelpers.GetMapOperatorNameShort(sync.@operator));
            txtValue.Text = sync.value;
            loading = false;
        }

        private void cmbField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading) return;
            sync.field = cmbField.Text;
            if (Changed != null) Changed();
        }

        private void cmbOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading) return;
            // The shown short name is turned back into the enum value, the reverse of the
            // conversion done in init.
            sync.@operator = mapHelpers.stringToMapOperator(cmbOperator.Text);
            if (Changed != null) Changed();
        }

        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            if (loading) return;
            sync.value = txtValue.Text;
            if (Changed != null) Changed();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // An exception from the handler is passed to ErrorHandler instead of escaping the
                // click event.
                if (ItemDeleted != null) ItemDeleted(sync, this);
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.lblOr = new System.Windows.Forms.Label();
            this.cmbField = new System.Windows.Forms.ComboBox();
            this.cmbOperator = new System.Windows.Forms.ComboBox();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblOr
            // 
            this.lblOr.Location = new System.Drawing.Point(3, 6);
            this.lblOr.Name = "lblOr";
            this.lblOr.Size = new System.Drawing.Size(30, 13);
            this.lblOr.TabIndex = 0;
            this.lblOr.Text = "Or";
            // 
            // cmbField
            // 
            this.cmbField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbField.Location = new System.Drawing.Point(36, 3);
            this.cmbField.Name = "cmbField";
            this.cmbField.Size = new System.Drawing.Size(160, 21);
            this.cmbField.TabIndex = 1;
            this.cmbField.SelectedIndexChanged += new System.EventHandler(this.cmbField_SelectedIndexChanged);
            // 
            // cmbOperator
            // 
            this.cmbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOperator.Location = new System.Drawing.Point(202, 3);
            this.cmbOperator.Name = "cmbOperator";
            this.cmbOperator.Size = new System.Drawing.Size(90, 21);
            this.cmbOperator.TabIndex = 2;
            this.cmbOperator.SelectedIndexChanged += new System.EventHandler(this.cmbOperator_SelectedIndexChanged);
            // 
            // txtValue
            // 
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValue.Location = new System.Drawing.Point(298, 3);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(117, 20);
            this.txtValue.TabIndex = 3;
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(421, 2);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(56, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // SynchConditionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.cmbOperator);
            this.Controls.Add(this.cmbField);
            this.Controls.Add(this.lblOr);
            this.Name = "SynchConditionControl";
            this.Size = new System.Drawing.Size(480, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
