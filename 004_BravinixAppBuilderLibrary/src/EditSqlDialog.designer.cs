using Bravinix.CodeTextBox;


namespace Bravinix.AppBuilder.Library
{
    partial class EditSqlDialog
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSqlDialog));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.textBox1 = new Bravinix.CodeTextBox.CodeTextBox();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(687, 235);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(63, 29);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(618, 235);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(63, 29);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.AcceptsTab = true;
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.textBox1.AutoWordSelection = true;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.CodeColor_Comment = System.Drawing.Color.Green;
            this.textBox1.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.textBox1.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.textBox1.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.textBox1.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.textBox1.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Class")));
            this.textBox1.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Event")));
            this.textBox1.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Interface")));
            this.textBox1.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Method")));
            this.textBox1.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Namespace")));
            this.textBox1.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Property")));
            this.textBox1.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_Comments")));
            this.textBox1.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_Functions")));
            this.textBox1.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_Keywords")));
            this.textBox1.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_ScopeOperators")));
            this.textBox1.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_Types")));
            this.textBox1.DetectUrls = false;
            this.textBox1.Font = new System.Drawing.Font("Courier New", 8F);
            this.textBox1.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.textBox1.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.textBox1.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.textBox1.IntellisenseTree.Name = "";
            this.textBox1.IntellisenseTree.TabIndex = 0;
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(738, 208);
            this.textBox1.StringSeparator = "\'[^\']+\'|:[^:]+:";
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "";
            // 
            // EditSqlDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(762, 269);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "EditSqlDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Edit Sql";
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Bravinix.CodeTextBox.CodeTextBox textBox1;
    }
}
