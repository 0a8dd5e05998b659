namespace Bravinix.AppBuilder.Library.LuaDebuggerUserControls
{
	public partial class LuaDebuggerInspectorUserControl
	{
		private System.ComponentModel.IContainer components;
		private AdvancedDataGridView.TreeGridView dgvGlobals;
		private AdvancedDataGridView.TreeGridColumn dgcName;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcType;
		private System.Windows.Forms.TabPage tpCallSTack;
		private System.Windows.Forms.ListView lvCallStack;
		private System.Windows.Forms.ColumnHeader lvchFunctionName;
		private System.Windows.Forms.ColumnHeader lvchFileName;
		private System.Windows.Forms.ColumnHeader lvchLineNumber;
		private System.Windows.Forms.TabPage tpGlobals;
		private System.Windows.Forms.TabControl tpInpector;
		private System.Windows.Forms.TabPage tpLocals;
		private AdvancedDataGridView.TreeGridView dgvLocals;
		private AdvancedDataGridView.TreeGridColumn dgcLocalsName;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcLocalValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcLocalType;

		/// <summary>
		/// Disposes resources used by the control.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.tpCallSTack = new System.Windows.Forms.TabPage();
			this.lvCallStack = new System.Windows.Forms.ListView();
			this.lvchFunctionName = new System.Windows.Forms.ColumnHeader();
			this.lvchFileName = new System.Windows.Forms.ColumnHeader();
			this.lvchLineNumber = new System.Windows.Forms.ColumnHeader();
			this.tpGlobals = new System.Windows.Forms.TabPage();
			this.tpInpector = new System.Windows.Forms.TabControl();
			this.tpLocals = new System.Windows.Forms.TabPage();
			this.dgvLocals = new AdvancedDataGridView.TreeGridView();
			this.dgcLocalsName = new AdvancedDataGridView.TreeGridColumn();
			this.dgcLocalValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgcLocalType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgvGlobals = new AdvancedDataGridView.TreeGridView();
			this.dgcName = new AdvancedDataGridView.TreeGridColumn();
			this.dgcValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgcType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tpCallSTack.SuspendLayout();
			this.tpGlobals.SuspendLayout();
			this.tpInpector.SuspendLayout();
			this.tpLocals.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvLocals)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvGlobals)).BeginInit();
			this.SuspendLayout();
			// 
			// tpCallSTack
			// 
			this.tpCallSTack.Controls.Add(this.lvCallStack);
			this.tpCallSTack.Location = new System.Drawing.Point(4, 22);
			this.tpCallSTack.Name = "tpCallSTack";
			this.tpCallSTack.Padding = new System.Windows.Forms.Padding(3);
			this.tpCallSTack.Size = new System.Drawing.Size(643, 135);
			this.tpCallSTack.TabIndex = 2;
			this.tpCallSTack.Text = "Call Stack";
			this.tpCallSTack.UseVisualStyleBackColor = true;
			// 
			// lvCallStack
			// 
			this.lvCallStack.AutoArrange = false;
			this.lvCallStack.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.lvchFunctionName,
			this.lvchFileName,
			this.lvchLineNumber});
			this.lvCallStack.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvCallStack.FullRowSelect = true;
			this.lvCallStack.GridLines = true;
			this.lvCallStack.Location = new System.Drawing.Point(3, 3);
			this.lvCallStack.Name = "lvCallStack";
			this.lvCallStack.ShowGroups = false;
			this.lvCallStack.ShowItemToolTips = true;
			this.lvCallStack.Size = new System.Drawing.Size(637, 129);
			this.lvCallStack.TabIndex = 0;
			this.lvCallStack.UseCompatibleStateImageBehavior = false;
			this.lvCallStack.View = System.Windows.Forms.View.Details;
			// 
			// lvchFunctionName
			// 
			this.lvchFunctionName.Text = "Function Name";
			this.lvchFunctionName.Width = 157;
			// 
			// lvchFileName
			// 
			this.lvchFileName.Text = "File Name";
			this.lvchFileName.Width = 631;
			// 
			// lvchLineNumber
			// 
			this.lvchLineNumber.Text = "Line Number";
			this.lvchLineNumber.Width = 130;
			// 
			// tpGlobals
			// 
			this.tpGlobals.Controls.Add(this.dgvGlobals);
			this.tpGlobals.Location = new System.Drawing.Point(4, 22);
			this.tpGlobals.Name = "tpGlobals";
			this.tpGlobals.Padding = new System.Windows.Forms.Padding(3);
			this.tpGlobals.Size = new System.Drawing.Size(643, 135);
			this.tpGlobals.TabIndex = 1;
			this.tpGlobals.Text = "Globals";
			this.tpGlobals.UseVisualStyleBackColor = true;
			// 
			// tpInpector
			// 
			this.tpInpector.Controls.Add(this.tpLocals);
			this.tpInpector.Controls.Add(this.tpGlobals);
			this.tpInpector.Controls.Add(this.tpCallSTack);
			this.tpInpector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tpInpector.Location = new System.Drawing.Point(0, 0);
			this.tpInpector.Name = "tpInpector";
			this.tpInpector.SelectedIndex = 0;
			this.tpInpector.Size = new System.Drawing.Size(651, 161);
			this.tpInpector.TabIndex = 0;
			// 
			// tpLocals
			// 
			this.tpLocals.Controls.Add(this.dgvLocals);
			this.tpLocals.Location = new System.Drawing.Point(4, 22);
			this.tpLocals.Name = "tpLocals";
			this.tpLocals.Padding = new System.Windows.Forms.Padding(3);
			this.tpLocals.Size = new System.Drawing.Size(643, 135);
			this.tpLocals.TabIndex = 0;
			this.tpLocals.Text = "Locals";
			this.tpLocals.UseVisualStyleBackColor = true;
			// 
			// dgvLocals
			// 
			this.dgvLocals.AllowUserToAddRows = false;
			this.dgvLocals.AllowUserToDeleteRows = false;
			this.dgvLocals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.dgcLocalsName,
			this.dgcLocalValue,
			this.dgcLocalType});
			this.dgvLocals.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvLocals.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgvLocals.ImageList = null;
			this.dgvLocals.Location = new System.Drawing.Point(3, 3);
			this.dgvLocals.Name = "dgvLocals";
			this.dgvLocals.RowHeadersVisible = false;
			this.dgvLocals.Size = new System.Drawing.Size(637, 129);
			this.dgvLocals.TabIndex = 0;
			// 
			// dgcLocalsName
			// 
			this.dgcLocalsName.DefaultNodeImage = null;
			this.dgcLocalsName.HeaderText = "Name";
			this.dgcLocalsName.Name = "dgcLocalsName";
			this.dgcLocalsName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dgcLocalsName.Width = 300;
			// 
			// dgcLocalValue
			// 
			this.dgcLocalValue.HeaderText = "Value";
			this.dgcLocalValue.Name = "dgcLocalValue";
			this.dgcLocalValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dgcLocalValue.Width = 150;
			// 
			// dgcLocalType
			// 
			this.dgcLocalType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dgcLocalType.HeaderText = "Type";
			this.dgcLocalType.Name = "dgcLocalType";
			this.dgcLocalType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dgvGlobals
			// 
			this.dgvGlobals.AllowUserToAddRows = false;
			this.dgvGlobals.AllowUserToDeleteRows = false;
			this.dgvGlobals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.dgcName,
			this.dgcValue,
			this.dgcType});
			this.dgvGlobals.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvGlobals.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgvGlobals.ImageList = null;
			this.dgvGlobals.Location = new System.Drawing.Point(3, 3);
			this.dgvGlobals.Name = "dgvGlobals";
			this.dgvGlobals.RowHeadersVisible = false;
			this.dgvGlobals.Size = new System.Drawing.Size(637, 129);
			this.dgvGlobals.TabIndex = 0;
			// 
			// dgcName
			// 
			this.dgcName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dgcName.DefaultNodeImage = null;
			this.dgcName.HeaderText = "Name";
			this.dgcName.Name = "dgcName";
			this.dgcName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dgcValue
			// 
			this.dgcValue.HeaderText = "Value";
			this.dgcValue.Name = "dgcValue";
			this.dgcValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dgcValue.Width = 150;
			// 
			// dgcType
			// 
			this.dgcType.HeaderText = "Type";
			this.dgcType.Name = "dgcType";
			this.dgcType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dgcType.Width = 200;
			// 
			// LuaDebuggerInspectorUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tpInpector);
			this.Name = "LuaDebuggerInspectorUserControl";
			this.Size = new System.Drawing.Size(651, 161);
			this.tpCallSTack.ResumeLayout(false);
			this.tpGlobals.ResumeLayout(false);
			this.tpInpector.ResumeLayout(false);
			this.tpLocals.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvLocals)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvGlobals)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
