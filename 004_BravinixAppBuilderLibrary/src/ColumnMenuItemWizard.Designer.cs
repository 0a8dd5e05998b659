namespace Bravinix.AppBuilder.Library
{
    partial class ColumnMenuItemWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnMenuItemWizard));
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.chkSort = new System.Windows.Forms.RadioButton();
            this.chkFilter = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnOk.Appearance = appearance1;
            this.btnOk.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnOk.Location = new System.Drawing.Point(268, 85);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(66, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "Cancel";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkSort
            // 
            this.chkSort.AutoSize = true;
            this.chkSort.Location = new System.Drawing.Point(26, 30);
            this.chkSort.Name = "chkSort";
            this.chkSort.Size = new System.Drawing.Size(74, 17);
            this.chkSort.TabIndex = 7;
            this.chkSort.Text = "Sort Menu";
            this.chkSort.UseVisualStyleBackColor = true;
            this.chkSort.CheckedChanged += new System.EventHandler(this.chkSort_CheckedChanged);
            // 
            // chkFilter
            // 
            this.chkFilter.AutoSize = true;
            this.chkFilter.Location = new System.Drawing.Point(26, 53);
            this.chkFilter.Name = "chkFilter";
            this.chkFilter.Size = new System.Drawing.Size(77, 17);
            this.chkFilter.TabIndex = 8;
            this.chkFilter.Text = "Filter Menu";
            this.chkFilter.UseVisualStyleBackColor = true;
            this.chkFilter.CheckedChanged += new System.EventHandler(this.chkFilter_CheckedChanged);
            // 
            // ColumnMenuItemWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(358, 129);
            this.ControlBox = false;
            this.Controls.Add(this.chkFilter);
            this.Controls.Add(this.chkSort);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ColumnMenuItemWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Grid Column Header Menu Item Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btnOk;
        private System.Windows.Forms.RadioButton chkFilter;
        private System.Windows.Forms.RadioButton chkSort;
    }
}
