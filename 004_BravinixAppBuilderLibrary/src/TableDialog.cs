/*
 * Fills a list with table names: the detail tables of the parent grid's table when there is a
 * parent grid, otherwise the application's main and secondary tables. getTable shows the dialog
 * modally and returns the chosen name. OK, or a double-click on an item, confirms the choice.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Bravinix.ProjectObjectModel;

    /// <summary>
    /// Picks the table of a new grid, chart or map field from the application's tables: the
    /// detail tables of the parent grid's table for a detail grid, otherwise the main tables.
    /// </summary>
    public class TableDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lstTables;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        public TableDialog(mapGrid parentGrid, mapApplication app)
        {
            InitializeComponent();
            // The metadata calls add their names to this list rather than returning one.
            List<string> names = new List<string>();
            // The parent grid's table is found by name in the metadata, and its detail tables are
            // added.
            if (parentGrid != null)
                app.metadata.findTable(parentGrid.table).getDetailTableNames(names);
            else
                app.metadata.getMainSecondaryTableNames(names);
            lstTables.Items.AddRange(names.ToArray());
            // The first table is preselected, so pressing OK or Enter straight away returns it. An
            // empty list leaves nothing selected.
            if (lstTables.Items.Count > 0)
                lstTables.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the dialog; the chosen table name, or null when it is cancelled or nothing is
        /// chosen.
        /// </summary>
        public string getTable()
        {
            // Cancel, the close box, or OK with no selection all give null, so callers need only
            // one check.
            if (ShowDialog() == DialogResult.OK && lstTables.SelectedItem != null)
                return (string)lstTables.SelectedItem;
            return null;
        }

        private void lstTables_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so a double-click on a table works
            // like OK. A double-click on empty space does nothing.
            if (lstTables.SelectedItem != null)
                DialogResult = DialogResult.OK;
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
            this.label1 = new System.Windows.Forms.Label();
            this.lstTables = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select the table";
            // 
            // lstTables
            // 
            this.lstTables.Location = new System.Drawing.Point(12, 27);
            this.lstTables.Name = "lstTables";
            this.lstTables.Size = new System.Drawing.Size(260, 186);
            this.lstTables.TabIndex = 1;
            this.lstTables.DoubleClick += new System.EventHandler(this.lstTables_DoubleClick);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(116, 222);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(197, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // TableDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 254);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lstTables);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Table";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
