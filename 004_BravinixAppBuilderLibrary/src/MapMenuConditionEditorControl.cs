/*
 * A one-row editor bound to a mapMenuCondition. init fills the combo boxes from the rule's option
 * fields, from the grid's or the application's tables and from the operator list, then each change
 * handler writes the chosen value straight back into the condition. The loading flag mutes those
 * handlers while the control sets the selections itself. Delete raises ItemDeleted so the owner
 * can remove the condition and this control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Edits one condition of a menu rule. The tested value is a screen field, or else a column
    /// (table and field) of the data record; it is compared with the operator and value.
    /// Conditions after the first are joined with "Or".
    /// </summary>
    public class MapMenuConditionEditorControl : UserControl
    {
        public delegate void DeleteHandler(mapMenuCondition item, MapMenuConditionEditorControl ctl);
        public event DeleteHandler ItemDeleted;

        private System.ComponentModel.IContainer components = null;
        private Label lblOr;
        private ComboBox cmbField;
        private ComboBox cmbTable;
        private ComboBox cmbColumn;
        private ComboBox cmbOperator;
        private TextBox txtValue;
        private Button btnDelete;

        private mapMenuCondition condition;
        private mapMenuRule rule;
        /// <summary>
        /// True while init or a table change fills the boxes; setting SelectedIndex fires the
        /// change handlers, which would otherwise write the loaded values, or the empty entry, back
        /// into the condition.
        /// </summary>
        private bool loading;

        public MapMenuConditionEditorControl()
        {
            InitializeComponent();
        }

        public void init(mapMenuCondition condition, mapMenuRule rule, bool first)
        {
            loading = true;
            this.condition = condition;
            this.rule = rule;
            lblOr.Text = first ? "If" : "Or";

            // The empty entry clears the choice.
            cmbField.Items.Add("");
            mapOption option = rule.getOption();
            if (option != null)
                cmbField.Items.AddRange(option.FieldNames);
            // A null field maps to the empty entry at index 0; a name not in the list gives -1,
            // which leaves no selection.
            cmbField.SelectedIndex = cmbField.FindStringExact(condition.field == null ? "" : condition.field);

            List<string> tables = new List<string>();
            mapGrid grid = rule.getGrid();
            // A rule under a grid offers the grid's tables; any other rule offers the
            // application's main and secondary tables.
            if (grid != null)
                grid.getTableNames(tables);
            else
                rule.getApplication().metadata.getMainSecondaryTableNames(tables);
            cmbTable.Items.Add("");
            cmbTable.Items.AddRange(tables.ToArray());
            cmbTable.SelectedIndex = cmbTable.FindStringExact(condition.datatable == null ? "" : condition.datatable);
            loadColumns();

            // Starting at 1 leaves out the operator whose value is 0; because each i is cast to
            // mapOperators, this lists values 1 to count - 1 when the values run from 0 without
            // gaps.
            for (int i = 1; i < Enum.GetNames(typeof(mapOperators)).Length; i++)
                cmbOperator.Items.Add(mapHelpers.GetMapOperatorNameShort((mapOperators)i));
            cmbOperator.SelectedIndex = cmbOperator.FindStringExact(mapHelpers.GetMapOperatorNameShort(condition.@operator));
            txtValue.Text = condition.value;
            loading = false;
        }

        private void loadColumns()
        {
            cmbColumn.Items.Clear();
            cmbColumn.Items.Add("");
            mapTable table = mapObject.IsEmpty(condition.datatable) ? null : rule.getApplication().metadata.findTable(condition.datatable);
            if (table != null && table.FieldNames != null)
                cmbColumn.Items.AddRange(table.FieldNames);
            cmbColumn.SelectedIndex = cmbColumn.FindStringExact(condition.datasource == null ? "" : condition.datasource);
        }

        /// <summary>
        /// Turns the empty entry back into null, the reverse of init mapping a null to the empty
        /// entry.
        /// </summary>
        private static string nullIfEmpty(string s)
        {
            return s == "" ? null : s;
        }

        private void cmbField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading) return;
            condition.field = nullIfEmpty(cmbField.Text);
        }

        private void cmbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading) return;
            try
            {
                condition.datatable = nullIfEmpty(cmbTable.Text);
                // The stored column belonged to the old table, so it is cleared and loadColumns
                // then selects the empty entry; loading is raised so that selection does not go
                // through cmbColumn's handler.
                condition.datasource = null;
                loading = true;
                loadColumns();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
            finally
            {
                // Reset in finally so that a failing loadColumns does not leave every handler
                // muted.
                loading = false;
            }
        }

        private void cmbColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading) return;
            condition.datasource = nullIfEmpty(cmbColumn.Text);
        }

        private void cmbOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loading) return;
            condition.@operator = mapHelpers.stringToMapOperator(cmbOperator.Text);
        }

        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            if (loading) return;
            // Unlike the combo boxes, an empty value is stored as an empty string, not null.
            condition.value = txtValue.Text;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (ItemDeleted != null) ItemDeleted(condition, this);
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
            this.cmbTable = new System.Windows.Forms.ComboBox();
            this.cmbColumn = new System.Windows.Forms.ComboBox();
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
            this.cmbField.Size = new System.Drawing.Size(140, 21);
            this.cmbField.TabIndex = 1;
            this.cmbField.SelectedIndexChanged += new System.EventHandler(this.cmbField_SelectedIndexChanged);
            // 
            // cmbTable
            // 
            this.cmbTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTable.Location = new System.Drawing.Point(182, 3);
            this.cmbTable.Name = "cmbTable";
            this.cmbTable.Size = new System.Drawing.Size(120, 21);
            this.cmbTable.TabIndex = 2;
            this.cmbTable.SelectedIndexChanged += new System.EventHandler(this.cmbTable_SelectedIndexChanged);
            // 
            // cmbColumn
            // 
            this.cmbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumn.Location = new System.Drawing.Point(308, 3);
            this.cmbColumn.Name = "cmbColumn";
            this.cmbColumn.Size = new System.Drawing.Size(120, 21);
            this.cmbColumn.TabIndex = 3;
            this.cmbColumn.SelectedIndexChanged += new System.EventHandler(this.cmbColumn_SelectedIndexChanged);
            // 
            // cmbOperator
            // 
            this.cmbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOperator.Location = new System.Drawing.Point(434, 3);
            this.cmbOperator.Name = "cmbOperator";
            this.cmbOperator.Size = new System.Drawing.Size(90, 21);
            this.cmbOperator.TabIndex = 4;
            this.cmbOperator.SelectedIndexChanged += new System.EventHandler(this.cmbOperator_SelectedIndexChanged);
            // 
            // txtValue
            // 
            this.txtValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtValue.Location = new System.Drawing.Point(530, 3);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(150, 20);
            this.txtValue.TabIndex = 5;
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(686, 2);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(56, 23);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // MapMenuConditionEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.cmbOperator);
            this.Controls.Add(this.cmbColumn);
            this.Controls.Add(this.cmbTable);
            this.Controls.Add(this.cmbField);
            this.Controls.Add(this.lblOr);
            this.Name = "MapMenuConditionEditorControl";
            this.Size = new System.Drawing.Size(745, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
