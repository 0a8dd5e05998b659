/*
 * Modal dialog that collects a calculated column: a trimmed name, a type from the lower-case
 * members of mapFieldDefType, and raw SQL text. The caller passes the server type only to label
 * the SQL box, shows the dialog, and reads ColName, ColType and QuerySql once it returns OK. OK
 * keeps the dialog open until both name and SQL are non-blank; Cancel closes it through the
 * CancelButton wiring.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.Windows.Forms;
    using Bravinix.ProjectObjectModel;

    /// <summary>
    /// Asks for a calculated column of a table: its name, its type, and the SQL expression (in
    /// the dialect of the project's database server) that gives its value.
    /// </summary>
    public class frmAddSqlField : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblSql;
        private System.Windows.Forms.TextBox txtColName;
        private System.Windows.Forms.ComboBox cmbColType;
        private System.Windows.Forms.TextBox txtQuerySql;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        public frmAddSqlField(mapServerType dbservertype)
        {
            InitializeComponent();
            lblSql.Text = "SQL expression (" + dbservertype.ToString() + ")";
            foreach (mapFieldDefType type in Enum.GetValues(typeof(mapFieldDefType)))
            {
                // The lower-case names are the column types; the capitalised ones repeat them.
                if (type != mapFieldDefType.none && Char.IsLower(type.ToString()[0]))
                    cmbColType.Items.Add(type);
            }
            // With the DropDownList style the user cannot clear the choice, so ColType always has
            // a selected item to cast.
            cmbColType.SelectedItem = mapFieldDefType.text;
        }

        public string ColName
        {
            get { return txtColName.Text.Trim(); }
        }

        public mapFieldDefType ColType
        {
            get { return (mapFieldDefType)cmbColType.SelectedItem; }
        }

        public string QuerySql
        {
            // Returned as typed, with its line breaks and surrounding spaces; only the check in
            // btnOk_Click trims it.
            get { return txtQuerySql.Text; }
        }

        /// <summary>
        /// The dialog closes with OK only once a name and an expression are given.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk has no DialogResult of its own, so both a click and Enter (AcceptButton) come
            // here, and a blank field leaves the dialog open.
            if (ColName == "" || QuerySql.Trim() == "")
            {
                MessageBox.Show("Please enter a column name and its SQL");
                return;
            }
            // Setting DialogResult on a modal form closes it, and ShowDialog returns OK.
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
            this.label2 = new System.Windows.Forms.Label();
            this.lblSql = new System.Windows.Forms.Label();
            this.txtColName = new System.Windows.Forms.TextBox();
            this.cmbColType = new System.Windows.Forms.ComboBox();
            this.txtQuerySql = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Column name";
            // 
            // txtColName
            // 
            this.txtColName.Location = new System.Drawing.Point(108, 12);
            this.txtColName.Name = "txtColName";
            this.txtColName.Size = new System.Drawing.Size(200, 20);
            this.txtColName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Column type";
            // 
            // cmbColType
            // 
            this.cmbColType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColType.Location = new System.Drawing.Point(108, 39);
            this.cmbColType.Name = "cmbColType";
            this.cmbColType.Size = new System.Drawing.Size(200, 21);
            this.cmbColType.TabIndex = 3;
            // 
            // lblSql
            // 
            this.lblSql.Location = new System.Drawing.Point(12, 70);
            this.lblSql.Name = "lblSql";
            this.lblSql.Size = new System.Drawing.Size(380, 13);
            this.lblSql.TabIndex = 4;
            this.lblSql.Text = "SQL expression";
            // 
            // txtQuerySql
            // 
            this.txtQuerySql.Location = new System.Drawing.Point(12, 88);
            this.txtQuerySql.Multiline = true;
            this.txtQuerySql.Name = "txtQuerySql";
            this.txtQuerySql.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtQuerySql.Size = new System.Drawing.Size(380, 90);
            this.txtQuerySql.TabIndex = 5;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(236, 188);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(317, 188);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmAddSqlField
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(404, 222);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtQuerySql);
            this.Controls.Add(this.lblSql);
            this.Controls.Add(this.cmbColType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtColName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddSqlField";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add SQL Field";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
