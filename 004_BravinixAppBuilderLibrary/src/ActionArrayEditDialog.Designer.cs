namespace Bravinix.AppBuilder.Library
{
    partial class ActionArrayEditDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionArrayEditDialog));
            this.pnlNewCondition = new System.Windows.Forms.Panel();
            this.btnNewCondition = new Infragistics.Win.Misc.UltraButton();
            this.pnlConditions = new System.Windows.Forms.Panel();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.pnlNewCondition.SuspendLayout();
            this.pnlConditions.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlNewCondition
            // 
            this.pnlNewCondition.Controls.Add(this.btnNewCondition);
            this.pnlNewCondition.Location = new System.Drawing.Point(4, 4);
            this.pnlNewCondition.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlNewCondition.Name = "pnlNewCondition";
            this.pnlNewCondition.Size = new System.Drawing.Size(708, 37);
            this.pnlNewCondition.TabIndex = 85;
            // 
            // btnNewCondition
            // 
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnNewCondition.Appearance = appearance1;
            this.btnNewCondition.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnNewCondition.Location = new System.Drawing.Point(161, 4);
            this.btnNewCondition.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnNewCondition.Name = "btnNewCondition";
            this.btnNewCondition.Size = new System.Drawing.Size(143, 28);
            this.btnNewCondition.TabIndex = 81;
            this.btnNewCondition.Text = "Add Action";
            this.btnNewCondition.Click += new System.EventHandler(this.btnNewCondition_Click);
            // 
            // pnlConditions
            // 
            this.pnlConditions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlConditions.Controls.Add(this.pnlNewCondition);
            this.pnlConditions.Location = new System.Drawing.Point(4, 4);
            this.pnlConditions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlConditions.Name = "pnlConditions";
            this.pnlConditions.Size = new System.Drawing.Size(964, 197);
            this.pnlConditions.TabIndex = 94;
            this.pnlConditions.Resize += new System.EventHandler(this.pnlConditions_Resize);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnOk.Appearance = appearance2;
            this.btnOk.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.btnOk.Location = new System.Drawing.Point(853, 230);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(96, 28);
            this.btnOk.TabIndex = 95;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ActionArrayEditDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(984, 297);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pnlConditions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActionArrayEditDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Resize += new System.EventHandler(this.FieldActionTriggerControl_Resize);
            this.pnlNewCondition.ResumeLayout(false);
            this.pnlConditions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlNewCondition;
        private Infragistics.Win.Misc.UltraButton btnNewCondition;
        private System.Windows.Forms.Panel pnlConditions;
        private Infragistics.Win.Misc.UltraButton btnOk;
    }
}
