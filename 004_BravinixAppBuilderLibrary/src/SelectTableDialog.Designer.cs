using Infragistics.Win;

namespace Bravinix.AppBuilder.Library
{
    partial class SelectTableDialog : System.Windows.Forms.Form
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTableDialog));
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.selectTablesControl1 = new Bravinix.AppBuilder.Library.SelectTablesControl();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnOk.Appearance = appearance1;
            this.btnOk.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnOk.Location = new System.Drawing.Point(523, 417);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(66, 23);
            this.btnOk.TabIndex = 56;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnCancel.Appearance = appearance2;
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnCancel.Location = new System.Drawing.Point(595, 417);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(66, 23);
            this.btnCancel.TabIndex = 57;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // selectTablesControl1
            // 
            this.selectTablesControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectTablesControl1.BackColor = System.Drawing.SystemColors.Window;
            this.selectTablesControl1.Location = new System.Drawing.Point(0, 0);
            this.selectTablesControl1.Name = "selectTablesControl1";
            this.selectTablesControl1.Size = new System.Drawing.Size(680, 411);
            this.selectTablesControl1.TabIndex = 0;
            // 
            // SelectTableDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 443);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.selectTablesControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectTableDialog";
            this.ShowInTaskbar = false;
            this.Text = "Select Table";
            this.ResumeLayout(false);

        }

        #endregion

        private Bravinix.AppBuilder.Library.SelectTablesControl selectTablesControl1;
        private Infragistics.Win.Misc.UltraButton btnOk;
        private Infragistics.Win.Misc.UltraButton btnCancel;

        public SelectTableDialog()
        {
            InitializeComponent();
            Icon = Bravinix.Utils.WhiteLabel.icon;
        }
        public SelectTableDialog(Bravinix.ProjectObjectModel.mapMetaData metadata,string parentTable,Bravinix.ProjectObjectModel.tableTypes tableType):this()
        {
            this.selectTablesControl1.init(metadata,parentTable,tableType,false);
        }

        public string TableName
        {
            get { return this.selectTablesControl1.TableName; }
        }
        public Bravinix.ProjectObjectModel.metatabletypes metatabletype
        {
            get { return this.selectTablesControl1.metatabletype; }
        }
        public string sql
        {
            get { return this.selectTablesControl1.sql; }
        }

        public Bravinix.ProjectObjectModel.mapTableLocation tablelocation
        {
            get { return this.selectTablesControl1.tablelocation; }
        }
        public string joinfield
        {
            get { return this.selectTablesControl1.joinfield; }
        }

        public string joinparentfield
        {
            get { return this.selectTablesControl1.joinparentfield; }
        }



        public static string getTableName(Bravinix.ProjectObjectModel.mapMetaData metadata,string parentTable,
            ref string joinfield,ref string joinparentfield,Bravinix.ProjectObjectModel.tableTypes tableType,
            ref Bravinix.ProjectObjectModel.metatabletypes isFake, 
            ref string sql, ref Bravinix.ProjectObjectModel.mapTableLocation tableLocation)
        {

            SelectTableDialog std = new SelectTableDialog(metadata, parentTable, tableType);
            System.Windows.Forms.DialogResult ret = std.ShowDialog();
            if (ret == System.Windows.Forms.DialogResult.OK)
            {
                joinfield = std.joinfield;
                joinparentfield = std.joinparentfield;
                isFake = std.metatabletype;
                tableLocation = std.tablelocation;
                sql = std.sql;
                return std.TableName;
            }
            return null;
        }
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!selectTablesControl1.checkValues())
                {
                    System.Windows.Forms.MessageBox.Show("Please select all fields");
                    return;
                }

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
                
            catch (System.Exception e1)
            {
                Bravinix.Utils.ErrorHandler.handleError(e1);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
    }

}
