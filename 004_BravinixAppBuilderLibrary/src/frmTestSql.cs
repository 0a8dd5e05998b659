/*
 * Read-only preview of a SQL text with test values put in place of its parameters. The caller
 * creates the form, calls init with a map from parameter name to its already formatted value, and
 * then shows it; Close or Escape dismisses it.
 */
namespace Bravinix.AppBuilder.Library
{
    using System.Collections.Generic;

    /// <summary>
    /// Shows a field's SQL as it would run with the test values of the table fields: each
    /// parameter ":table.field:" is replaced by its value (already quoted where the type needs it).
    /// </summary>
    public class frmTestSql : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtSql;
        private System.Windows.Forms.Button btnClose;

        public frmTestSql()
        {
            InitializeComponent();
        }

        public void init(Dictionary<string, string> fields, string sql)
        {
            foreach (KeyValuePair<string, string> field in fields)
            {
                // With key "orders.id" and value "42", "id = :orders.id:" becomes "id = 42".
                // Entries are applied one after another, so a value that itself contains ":name:"
                // text can be replaced again by a later entry.
                sql = sql.Replace(":" + field.Key + ":", field.Value);
            }
            // A multiline TextBox breaks lines only at "\r\n"; turning every "\r\n" into "\n"
            // first keeps existing pairs from becoming "\r\r\n".
            txtSql.Text = sql.Replace("\r\n", "\n").Replace("\n", "\r\n");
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
            this.txtSql = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtSql
            // 
            this.txtSql.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSql.Location = new System.Drawing.Point(12, 12);
            this.txtSql.Multiline = true;
            this.txtSql.Name = "txtSql";
            this.txtSql.ReadOnly = true;
            this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSql.Size = new System.Drawing.Size(520, 250);
            this.txtSql.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(457, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // frmTestSql
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(544, 302);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtSql);
            this.Name = "frmTestSql";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test SQL";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
