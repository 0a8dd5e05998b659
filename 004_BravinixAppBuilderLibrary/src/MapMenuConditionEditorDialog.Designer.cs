namespace Bravinix.AppBuilder.Library
{
    partial class MapMenuConditionEditorDialog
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapMenuConditionEditorDialog));
            this.ultraFlowLayoutManager1 = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.pnlActions = new System.Windows.Forms.Panel();
            this.pnlNewAction = new System.Windows.Forms.Panel();
            this.btnNewTrigger = new Infragistics.Win.Misc.UltraButton();
            this.lblNoActions = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).BeginInit();
            this.pnlActions.SuspendLayout();
            this.pnlNewAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraFlowLayoutManager1
            // 
            this.ultraFlowLayoutManager1.Alignment = (Infragistics.Win.Layout.FlowLayoutAlignment)0;
            this.ultraFlowLayoutManager1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.ultraFlowLayoutManager1.WrapItems = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnCancel.Appearance = appearance1;
            this.btnCancel.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnCancel.Location = new System.Drawing.Point(526, 448);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(66, 19);
            this.btnCancel.TabIndex = 111;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnOk.Appearance = appearance2;
            this.btnOk.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnOk.Location = new System.Drawing.Point(598, 448);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(66, 19);
            this.btnOk.TabIndex = 110;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // pnlActions
            // 
            this.pnlActions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlActions.AutoScroll = true;
            this.pnlActions.Controls.Add(this.pnlNewAction);
            this.pnlActions.Location = new System.Drawing.Point(1, 2);
            this.pnlActions.Name = "pnlActions";
            this.pnlActions.Size = new System.Drawing.Size(786, 440);
            this.pnlActions.TabIndex = 112;
            this.pnlActions.SizeChanged += new System.EventHandler(this.pnlActions_SizeChanged);
            // 
            // pnlNewAction
            // 
            this.pnlNewAction.Controls.Add(this.btnNewTrigger);
            this.pnlNewAction.Controls.Add(this.lblNoActions);
            this.pnlNewAction.Location = new System.Drawing.Point(5, 5);
            this.pnlNewAction.Name = "pnlNewAction";
            this.pnlNewAction.Size = new System.Drawing.Size(363, 31);
            this.pnlNewAction.TabIndex = 2;
            // 
            // btnNewTrigger
            // 
            this.btnNewTrigger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.BackColor = System.Drawing.Color.LightGray;
            appearance3.BorderColor = System.Drawing.Color.DarkGray;
            appearance3.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnNewTrigger.Appearance = appearance3;
            this.btnNewTrigger.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnNewTrigger.Location = new System.Drawing.Point(235, 6);
            this.btnNewTrigger.Name = "btnNewTrigger";
            this.btnNewTrigger.Size = new System.Drawing.Size(96, 23);
            this.btnNewTrigger.TabIndex = 95;
            this.btnNewTrigger.Text = "Add Condition";
            this.btnNewTrigger.Click += new System.EventHandler(this.btnNewTrigger_Click_1);
            // 
            // lblNoActions
            // 
            this.lblNoActions.AutoSize = true;
            this.lblNoActions.Location = new System.Drawing.Point(26, 11);
            this.lblNoActions.Name = "lblNoActions";
            this.lblNoActions.Size = new System.Drawing.Size(57, 13);
            this.lblNoActions.TabIndex = 0;
            this.lblNoActions.Text = "No Events";
            // 
            // MapMenuConditionEditorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(790, 479);
            this.Controls.Add(this.pnlActions);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MapMenuConditionEditorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Conditions";
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).EndInit();
            this.pnlActions.ResumeLayout(false);
            this.pnlNewAction.ResumeLayout(false);
            this.pnlNewAction.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraFlowLayoutManager ultraFlowLayoutManager1;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOk;
        private System.Windows.Forms.Panel pnlActions;
        private System.Windows.Forms.Panel pnlNewAction;
        private Infragistics.Win.Misc.UltraButton btnNewTrigger;
        private System.Windows.Forms.Label lblNoActions;
    }
}
