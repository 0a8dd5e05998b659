namespace Bravinix.AppBuilder.Library
{
    partial class EditDbFieldsControl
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance("disableRow", 1717329);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance("enableRow", 17368954);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditDbFieldsControl));
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grdDBFields = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lstErrors = new Bravinix.MultilineListBox.MultiLineListBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkTblReadOnly = new System.Windows.Forms.CheckBox();
            this.chkTblHolder = new System.Windows.Forms.CheckBox();
            this.ultraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.tooltipTimer = new System.Windows.Forms.Timer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.synchRulesControl1 = new SynchRulesControl();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDBFields)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl)).BeginInit();
            this.ultraTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.grdDBFields);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 22);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(809, 577);
            // 
            // grdDBFields
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.grdDBFields.DisplayLayout.Appearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.ForeColor = System.Drawing.Color.Gray;
            appearance3.BackColor = System.Drawing.Color.FromArgb(233, 242, 199);
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance3.ForeColor = System.Drawing.Color.Black;
            this.grdDBFields.DisplayLayout.Appearances.Add(appearance2);
            this.grdDBFields.DisplayLayout.Appearances.Add(appearance3);
            this.grdDBFields.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdDBFields.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDBFields.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDBFields.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.grdDBFields.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDBFields.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this.grdDBFields.DisplayLayout.InterBandSpacing = 10;
            this.grdDBFields.DisplayLayout.MaxColScrollRegions = 1;
            this.grdDBFields.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.Color.FromArgb(233, 242, 199);
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.grdDBFields.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.grdDBFields.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.grdDBFields.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grdDBFields.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.grdDBFields.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.grdDBFields.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.grdDBFields.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.grdDBFields.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdDBFields.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.Color.Transparent;
            this.grdDBFields.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdDBFields.DisplayLayout.Override.CellAppearance = appearance9;
            this.grdDBFields.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            this.grdDBFields.DisplayLayout.Override.CellPadding = 0;
            this.grdDBFields.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDBFields.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.BackColor = System.Drawing.Color.FromArgb(233, 242, 199);
            appearance11.BackColor2 = System.Drawing.Color.FromArgb(170, 184, 131);
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance11.ForeColor = System.Drawing.Color.Black;
            appearance11.TextHAlignAsString = "Left";
            appearance11.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.grdDBFields.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdDBFields.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdDBFields.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.ForeColor = System.Drawing.Color.Black;
            this.grdDBFields.DisplayLayout.Override.MergedCellAppearance = appearance12;
            this.grdDBFields.DisplayLayout.Override.MergedCellContentArea = Infragistics.Win.UltraWinGrid.MergedCellContentArea.VisibleRect;
            appearance13.BorderColor = System.Drawing.Color.FromArgb(170, 184, 131);
            this.grdDBFields.DisplayLayout.Override.RowAppearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.White;
            appearance14.BackColor2 = System.Drawing.Color.White;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.ForeColor = System.Drawing.Color.Black;
            this.grdDBFields.DisplayLayout.Override.RowSelectorAppearance = appearance14;
            this.grdDBFields.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdDBFields.DisplayLayout.Override.RowSelectorWidth = 12;
            this.grdDBFields.DisplayLayout.Override.RowSpacingBefore = 2;
            this.grdDBFields.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.grdDBFields.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.grdDBFields.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdDBFields.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            this.grdDBFields.DisplayLayout.RowConnectorColor = System.Drawing.Color.FromArgb(170, 184, 131);
            this.grdDBFields.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
            this.grdDBFields.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdDBFields.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdDBFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDBFields.Font = new System.Drawing.Font("Arial", 8F);
            this.grdDBFields.Location = new System.Drawing.Point(0, 0);
            this.grdDBFields.Name = "grdDBFields";
            this.grdDBFields.Size = new System.Drawing.Size(809, 577);
            this.grdDBFields.TabIndex = 54;
            this.grdDBFields.Text = "ultraGrid1";
            this.grdDBFields.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
            this.grdDBFields.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDbFields_ClickCellButton);
            this.grdDBFields.AfterRowsDeleted += new System.EventHandler(this.grdDBFields_AfterRowsDeleted);
            this.grdDBFields.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdDBFields_BeforeCellUpdate);
            this.grdDBFields.Error += new Infragistics.Win.UltraWinGrid.ErrorEventHandler(this.grdDBFields_Error);
            this.grdDBFields.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.grdDBFields_BeforeEnterEditMode);
            this.grdDBFields.BeforeCellListDropDown += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.grdDBFields_BeforeCellListDropDown);
            this.grdDBFields.InitializeTemplateAddRow += new Infragistics.Win.UltraWinGrid.InitializeTemplateAddRowEventHandler(this.grdDBFields_InitializeTemplateAddRow);
            this.grdDBFields.Click += new System.EventHandler(this.grdDBFields_Click);
            this.grdDBFields.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdDbFields_InitializeLayout);
            this.grdDBFields.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.grdDBFields_MouseLeaveElement);
            this.grdDBFields.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDBFields_AfterCellListCloseUp);
            this.grdDBFields.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grdDBFields_AfterRowInsert);
            this.grdDBFields.BeforeCellDeactivate += new System.ComponentModel.CancelEventHandler(this.grdDBFields_BeforeCellDeactivate);
            this.grdDBFields.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDBFields_AfterCellUpdate);
            this.grdDBFields.AfterRowActivate += new System.EventHandler(this.grdDbFields_AfterRowActivate);
            this.grdDBFields.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.grdDbFields_InitializeRow);
            this.grdDBFields.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grdDBFields_AfterRowUpdate);
            this.grdDBFields.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDbFields_CellChange);
            this.grdDBFields.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.grdDBFields_MouseEnterElement);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.synchRulesControl1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(809, 577);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.lstErrors);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(809, 577);
            // 
            // lstErrors
            // 
            this.lstErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstErrors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lstErrors.FormattingEnabled = true;
            this.lstErrors.Location = new System.Drawing.Point(13, 12);
            this.lstErrors.Name = "lstErrors";
            this.lstErrors.ScrollAlwaysVisible = true;
            this.lstErrors.Size = new System.Drawing.Size(420, 448);
            this.lstErrors.TabIndex = 3;
            // 
            // chkTblReadOnly
            // 
            this.chkTblReadOnly.AutoSize = true;
            this.chkTblReadOnly.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.chkTblReadOnly.Location = new System.Drawing.Point(563, 7);
            this.chkTblReadOnly.Name = "chkTblReadOnly";
            this.chkTblReadOnly.Size = new System.Drawing.Size(76, 17);
            this.chkTblReadOnly.TabIndex = 68;
            this.chkTblReadOnly.Text = "Read Only";
            this.toolTip1.SetToolTip(this.chkTblReadOnly, "Check if this table does not require updates to speed up synchronization");
            this.chkTblReadOnly.UseVisualStyleBackColor = false;
            this.chkTblReadOnly.Validating += new System.ComponentModel.CancelEventHandler(this.chkTblReadOnly_Validating);
            this.chkTblReadOnly.CheckedChanged += new System.EventHandler(this.chkTblReadOnly_CheckedChanged);
            // 
            // chkTblHolder
            // 
            this.chkTblHolder.AutoSize = true;
            this.chkTblHolder.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.chkTblHolder.Location = new System.Drawing.Point(641, 7);
            this.chkTblHolder.Name = "chkTblHolder";
            this.chkTblHolder.Size = new System.Drawing.Size(113, 17);
            this.chkTblHolder.TabIndex = 71;
            this.chkTblHolder.Text = "Table Optimization";
            this.toolTip1.SetToolTip(this.chkTblHolder, "Only check if this table is used as a lookup table and contain 1,000+ records.");
            this.chkTblHolder.UseVisualStyleBackColor = false;
            this.chkTblHolder.CheckedChanged += new System.EventHandler(this.chkTblHolder_CheckedChanged);
            // 
            // ultraTabControl
            // 
            this.ultraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.471698F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraTabControl.Location = new System.Drawing.Point(3, 3);
            this.ultraTabControl.Name = "ultraTabControl";
            this.ultraTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl.Size = new System.Drawing.Size(811, 600);
            appearance16.FontData.SizeInPoints = 9F;
            this.ultraTabControl.TabHeaderAreaAppearance = appearance16;
            this.ultraTabControl.TabIndex = 70;
            this.ultraTabControl.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowFixed;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Data Definitions";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Data Synchronization";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Problems";
            this.ultraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.ultraTabControl.TabSize = new System.Drawing.Size(180, 0);
            this.ultraTabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(809, 577);
            // 
            // tooltipTimer
            // 
            this.tooltipTimer.Interval = 500;
            this.tooltipTimer.Tick += new System.EventHandler(this.tooltipTimer_Tick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Warning.png");
            // 
            // synchRulesControl1
            // 
            this.synchRulesControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.synchRulesControl1.BackColor = System.Drawing.Color.White;
            this.synchRulesControl1.Location = new System.Drawing.Point(6, 3);
            this.synchRulesControl1.Name = "synchRulesControl1";
            this.synchRulesControl1.Size = new System.Drawing.Size(800, 571);
            this.synchRulesControl1.TabIndex = 67;
            this.synchRulesControl1.Changed += new SynchRulesControl.ChangedHandler(this.synchRulesControl1_Changed);
            // 
            // EditDbFieldsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkTblHolder);
            this.Controls.Add(this.chkTblReadOnly);
            this.Controls.Add(this.ultraTabControl);
            this.Name = "EditDbFieldsControl";
            this.Size = new System.Drawing.Size(820, 632);
            this.Leave += new System.EventHandler(this.EditDbFieldsControl_Leave);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDBFields)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl)).EndInit();
            this.ultraTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Infragistics.Win.UltraWinGrid.UltraGrid grdDBFields;
        private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Bravinix.MultilineListBox.MultiLineListBox lstErrors;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private SynchRulesControl synchRulesControl1;
        private System.Windows.Forms.Timer tooltipTimer;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.CheckBox chkTblReadOnly;
        private System.Windows.Forms.CheckBox chkTblHolder;
    }
}
