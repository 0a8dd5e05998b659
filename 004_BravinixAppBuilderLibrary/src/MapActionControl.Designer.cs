namespace Bravinix.AppBuilder.Library
{
    partial class MapActionControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlConfirm = new System.Windows.Forms.Panel();
            this.txtConfirm = new Bravinix.AppBuilder.Library.ResourceEditControl();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlScriptThreading = new System.Windows.Forms.Panel();
            this.txtScriptName = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cmtalroVikThreading = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbDataBindType = new System.Windows.Forms.ComboBox();
            this.btnEditScript = new System.Windows.Forms.Button();
            this.pnlSynch = new System.Windows.Forms.Panel();
            this.cmbSynch = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbQualifier = new System.Windows.Forms.ComboBox();
            this.cmbFormActionTypes = new System.Windows.Forms.ComboBox();
            this.lblQualifier = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtQualifier = new Bravinix.AppBuilder.Library.ResourceEditControl();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cmbGridFieldList = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblShowDateInfo = new System.Windows.Forms.Label();
            this.gridPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.label7 = new System.Windows.Forms.Label();
            this.propertyGrid2 = new System.Windows.Forms.PropertyGrid();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbScreenFieldList = new System.Windows.Forms.ComboBox();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.pnlSelectForm = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.ultraTabPageControl1.SuspendLayout();
            this.pnlConfirm.SuspendLayout();
            this.pnlSynch.SuspendLayout();
            this.pnlScriptThreading.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.pnlSelectForm.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.pnlSelectForm);
            this.ultraTabPageControl1.Controls.Add(this.pnlConfirm);
            this.ultraTabPageControl1.Controls.Add(this.pnlScriptThreading);
            this.ultraTabPageControl1.Controls.Add(this.btnEditScript);
            this.ultraTabPageControl1.Controls.Add(this.pnlSynch);
            this.ultraTabPageControl1.Controls.Add(this.cmbFormActionTypes);
            this.ultraTabPageControl1.Controls.Add(this.lblQualifier);
            this.ultraTabPageControl1.Controls.Add(this.label2);
            this.ultraTabPageControl1.Controls.Add(this.txtQualifier);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(680, 90);
            // 
            // pnlConfirm
            // 
            this.pnlConfirm.Controls.Add(this.txtConfirm);
            this.pnlConfirm.Controls.Add(this.label3);
            this.pnlConfirm.Location = new System.Drawing.Point(147, 22);
            this.pnlConfirm.Name = "pnlConfirm";
            this.pnlConfirm.Size = new System.Drawing.Size(412, 31);
            this.pnlConfirm.TabIndex = 18;
            // 
            // txtConfirm
            // 
            this.txtConfirm.Location = new System.Drawing.Point(75, 5);
            this.txtConfirm.Multiline = true;
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.Size = new System.Drawing.Size(330, 23);
            this.txtConfirm.TabIndex = 13;
            this.txtConfirm.TextChanged += new System.EventHandler(this.txtConfirm_TextChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(14, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Confirm";
            // 
            // pnlScriptThreading
            // 
            this.pnlScriptThreading.Controls.Add(this.txtScriptName);
            this.pnlScriptThreading.Controls.Add(this.label9);
            this.pnlScriptThreading.Controls.Add(this.label8);
            this.pnlScriptThreading.Controls.Add(this.cmtalroVikThreading);
            this.pnlScriptThreading.Location = new System.Drawing.Point(576, 66);
            this.pnlScriptThreading.Name = "pnlScriptThreading";
            this.pnlScriptThreading.Size = new System.Drawing.Size(388, 67);
            this.pnlScriptThreading.TabIndex = 17;
            this.pnlScriptThreading.Visible = false;
            // 
            // txtScriptName
            // 
            this.txtScriptName.Location = new System.Drawing.Point(79, 37);
            this.txtScriptName.Name = "txtScriptName";
            this.txtScriptName.Size = new System.Drawing.Size(259, 20);
            this.txtScriptName.TabIndex = 19;
            this.toolTip1.SetToolTip(this.txtScriptName, "The script name appear on the wait dialog (if enabled)");
            this.txtScriptName.TextChanged += new System.EventHandler(this.txtScriptName_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 40);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "Script Name";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Enabled = false;
            this.label8.Location = new System.Drawing.Point(3, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Threading";
            // 
            // cmtalroVikThreading
            // 
            this.cmtalroVikThreading.DropDownHeight = 150;
            this.cmtalroVikThreading.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmtalroVikThreading.Enabled = false;
            this.cmtalroVikThreading.FormattingEnabled = true;
            this.cmtalroVikThreading.IntegralHeight = false;
            this.cmtalroVikThreading.Location = new System.Drawing.Point(64, 2);
            this.cmtalroVikThreading.Name = "cmtalroVikThreading";
            this.cmtalroVikThreading.Size = new System.Drawing.Size(153, 21);
            this.cmtalroVikThreading.TabIndex = 14;
            this.cmtalroVikThreading.SelectedIndexChanged += new System.EventHandler(this.cmtalroVikThreading_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Data Bind Type";
            // 
            // cmbDataBindType
            // 
            this.cmbDataBindType.DropDownHeight = 150;
            this.cmbDataBindType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataBindType.FormattingEnabled = true;
            this.cmbDataBindType.IntegralHeight = false;
            this.cmbDataBindType.Location = new System.Drawing.Point(125, 30);
            this.cmbDataBindType.Name = "cmbDataBindType";
            this.cmbDataBindType.Size = new System.Drawing.Size(109, 21);
            this.cmbDataBindType.TabIndex = 14;
            this.cmbDataBindType.SelectedIndexChanged += new System.EventHandler(this.cmbDataBindType_SelectedIndexChanged);
            // 
            // btnEditScript
            // 
            this.btnEditScript.Location = new System.Drawing.Point(562, 32);
            this.btnEditScript.Name = "btnEditScript";
            this.btnEditScript.Size = new System.Drawing.Size(77, 28);
            this.btnEditScript.TabIndex = 10;
            this.btnEditScript.Text = "Edit Script";
            this.btnEditScript.UseVisualStyleBackColor = true;
            this.btnEditScript.Visible = false;
            this.btnEditScript.Click += new System.EventHandler(this.btnEditScript_Click);
            // 
            // pnlSynch
            // 
            this.pnlSynch.Controls.Add(this.cmbSynch);
            this.pnlSynch.Controls.Add(this.label11);
            this.pnlSynch.Location = new System.Drawing.Point(147, 57);
            this.pnlSynch.Name = "pnlSynch";
            this.pnlSynch.Size = new System.Drawing.Size(412, 31);
            this.pnlSynch.TabIndex = 19;
            // 
            // cmbSynch
            // 
            this.cmbSynch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSynch.FormattingEnabled = true;
            this.cmbSynch.Location = new System.Drawing.Point(102, 4);
            this.cmbSynch.Name = "cmbSynch";
            this.cmbSynch.Size = new System.Drawing.Size(129, 21);
            this.cmbSynch.TabIndex = 9;
            this.cmbSynch.Visible = false;
            this.cmbSynch.SelectedIndexChanged += new System.EventHandler(this.cmbSynch_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 8);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(62, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "Synch Rule";
            // 
            // cmbQualifier
            // 
            this.cmbQualifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQualifier.FormattingEnabled = true;
            this.cmbQualifier.Location = new System.Drawing.Point(80, 3);
            this.cmbQualifier.Name = "cmbQualifier";
            this.cmbQualifier.Size = new System.Drawing.Size(388, 21);
            this.cmbQualifier.TabIndex = 7;
            this.cmbQualifier.SelectedIndexChanged += new System.EventHandler(this.cmbQualifier_SelectedIndexChanged);
            // 
            // cmbFormActionTypes
            // 
            this.cmbFormActionTypes.DropDownHeight = 150;
            this.cmbFormActionTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormActionTypes.FormattingEnabled = true;
            this.cmbFormActionTypes.IntegralHeight = false;
            this.cmbFormActionTypes.Location = new System.Drawing.Point(25, 32);
            this.cmbFormActionTypes.Name = "cmbFormActionTypes";
            this.cmbFormActionTypes.Size = new System.Drawing.Size(109, 21);
            this.cmbFormActionTypes.TabIndex = 6;
            this.cmbFormActionTypes.SelectedIndexChanged += new System.EventHandler(this.cmbFormActionTypes_SelectedIndexChanged);
            // 
            // lblQualifier
            // 
            this.lblQualifier.Location = new System.Drawing.Point(144, 39);
            this.lblQualifier.Name = "lblQualifier";
            this.lblQualifier.Size = new System.Drawing.Size(75, 41);
            this.lblQualifier.TabIndex = 4;
            this.lblQualifier.Text = "Qualifier";
            this.lblQualifier.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Actions";
            // 
            // txtQualifier
            // 
            this.txtQualifier.Location = new System.Drawing.Point(225, 36);
            this.txtQualifier.Multiline = true;
            this.txtQualifier.Name = "txtQualifier";
            this.txtQualifier.Size = new System.Drawing.Size(315, 35);
            this.txtQualifier.TabIndex = 8;
            this.txtQualifier.Visible = false;
            this.txtQualifier.TextChanged += new System.EventHandler(this.txtQualifier_TextChanged);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.cmbGridFieldList);
            this.ultraTabPageControl2.Controls.Add(this.label1);
            this.ultraTabPageControl2.Controls.Add(this.label6);
            this.ultraTabPageControl2.Controls.Add(this.lblShowDateInfo);
            this.ultraTabPageControl2.Controls.Add(this.gridPropertyGrid);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(680, 90);
            // 
            // cmbGridFieldList
            // 
            this.cmbGridFieldList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGridFieldList.FormattingEnabled = true;
            this.cmbGridFieldList.Location = new System.Drawing.Point(21, 45);
            this.cmbGridFieldList.Name = "cmbGridFieldList";
            this.cmbGridFieldList.Size = new System.Drawing.Size(205, 21);
            this.cmbGridFieldList.TabIndex = 88;
            this.cmbGridFieldList.SelectedIndexChanged += new System.EventHandler(this.cmbGridList_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(241, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 95;
            this.label1.Text = "Actions";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 19);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 13);
            this.label6.TabIndex = 91;
            this.label6.Text = "Row/Column";
            // 
            // lblShowDateInfo
            // 
            this.lblShowDateInfo.Location = new System.Drawing.Point(47, 93);
            this.lblShowDateInfo.Name = "lblShowDateInfo";
            this.lblShowDateInfo.Size = new System.Drawing.Size(179, 35);
            this.lblShowDateInfo.TabIndex = 96;
            this.lblShowDateInfo.Text = "To set a date field to the current date/time, use the value \'NOW\'";
            // 
            // gridPropertyGrid
            // 
            this.gridPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPropertyGrid.HelpVisible = false;
            this.gridPropertyGrid.Location = new System.Drawing.Point(244, 19);
            this.gridPropertyGrid.Name = "gridPropertyGrid";
            this.gridPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.gridPropertyGrid.Size = new System.Drawing.Size(433, 68);
            this.gridPropertyGrid.TabIndex = 94;
            this.gridPropertyGrid.ToolbarVisible = false;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.label7);
            this.ultraTabPageControl3.Controls.Add(this.propertyGrid2);
            this.ultraTabPageControl3.Controls.Add(this.label5);
            this.ultraTabPageControl3.Controls.Add(this.cmbScreenFieldList);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(680, 90);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(241, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 13);
            this.label7.TabIndex = 97;
            this.label7.Text = "Actions";
            // 
            // propertyGrid2
            // 
            this.propertyGrid2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid2.Enabled = false;
            this.propertyGrid2.HelpVisible = false;
            this.propertyGrid2.Location = new System.Drawing.Point(244, 19);
            this.propertyGrid2.Name = "propertyGrid2";
            this.propertyGrid2.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid2.Size = new System.Drawing.Size(433, 68);
            this.propertyGrid2.TabIndex = 96;
            this.propertyGrid2.ToolbarVisible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 13);
            this.label5.TabIndex = 92;
            this.label5.Text = "Field to change";
            // 
            // cmbScreenFieldList
            // 
            this.cmbScreenFieldList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScreenFieldList.FormattingEnabled = true;
            this.cmbScreenFieldList.Location = new System.Drawing.Point(21, 45);
            this.cmbScreenFieldList.Name = "cmbScreenFieldList";
            this.cmbScreenFieldList.Size = new System.Drawing.Size(205, 21);
            this.cmbScreenFieldList.TabIndex = 89;
            this.cmbScreenFieldList.SelectedIndexChanged += new System.EventHandler(this.cmbScreenFieldList_SelectedIndexChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnDelete.Appearance = appearance2;
            this.btnDelete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this.btnDelete.Location = new System.Drawing.Point(596, 6);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(88, 23);
            this.btnDelete.TabIndex = 93;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Location = new System.Drawing.Point(3, 6);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(684, 116);
            this.ultraTabControl1.TabIndex = 97;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Form Actions";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Grid Properties and Actions";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Field Properties and Actions";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.ultraTabControl1.ActiveTabChanging += new Infragistics.Win.UltraWinTabControl.ActiveTabChangingEventHandler(this.ultraTabControl1_ActiveTabChanging);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(680, 90);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(536, 6);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(51, 23);
            this.btnDown.TabIndex = 105;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(501, 6);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(29, 23);
            this.btnUp.TabIndex = 104;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // pnlSelectForm
            // 
            this.pnlSelectForm.Controls.Add(this.cmbDataBindType);
            this.pnlSelectForm.Controls.Add(this.label4);
            this.pnlSelectForm.Controls.Add(this.label10);
            this.pnlSelectForm.Controls.Add(this.cmbQualifier);
            this.pnlSelectForm.Location = new System.Drawing.Point(31, 65);
            this.pnlSelectForm.Name = "pnlSelectForm";
            this.pnlSelectForm.Size = new System.Drawing.Size(509, 58);
            this.pnlSelectForm.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(22, 5);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 18);
            this.label10.TabIndex = 5;
            this.label10.Text = "Form";
            // 
            // MapActionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "MapActionControl";
            this.Size = new System.Drawing.Size(690, 125);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.pnlConfirm.ResumeLayout(false);
            this.pnlConfirm.PerformLayout();
            this.pnlSynch.ResumeLayout(false);
            this.pnlSynch.PerformLayout();
            this.pnlScriptThreading.ResumeLayout(false);
            this.pnlScriptThreading.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.pnlSelectForm.ResumeLayout(false);
            this.pnlSelectForm.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btnDelete;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbGridFieldList;
        private System.Windows.Forms.PropertyGrid gridPropertyGrid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblShowDateInfo;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.Label lblQualifier;
        private System.Windows.Forms.ComboBox cmbFormActionTypes;
        private System.Windows.Forms.ComboBox cmbQualifier;
        private ResourceEditControl txtQualifier;
        private System.Windows.Forms.ComboBox cmbSynch;
        private System.Windows.Forms.Button btnEditScript;
        private ResourceEditControl txtConfirm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbDataBindType;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PropertyGrid propertyGrid2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbScreenFieldList;
        private System.Windows.Forms.Panel pnlScriptThreading;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmtalroVikThreading;
        private System.Windows.Forms.TextBox txtScriptName;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlConfirm;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Panel pnlSelectForm;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel pnlSynch;
        private System.Windows.Forms.Label label11;
    }
}
