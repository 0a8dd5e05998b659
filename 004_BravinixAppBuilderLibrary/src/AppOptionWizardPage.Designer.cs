using System;

using System.Windows.Forms;
using System.Drawing;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.Drawing.Design;


namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Summary description for AppOptionWizardPage.
    /// </summary>
    public partial class AppOptionWizardPage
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
            this.radioGridOnly = new System.Windows.Forms.RadioButton();
            this.radioDB = new System.Windows.Forms.RadioButton();
            this.radioCopyExist = new System.Windows.Forms.RadioButton();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.cmbTables = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlSelectTable = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlSelectTable.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            //
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = "Select the data and settings of the created application.";
            this.Banner.Title = "Application Data";
            // 
            // radioGridOnly
            // 
            this.radioGridOnly.AutoSize = true;
            this.radioGridOnly.Location = new System.Drawing.Point(20, 32);
            this.radioGridOnly.Name = "radioGridOnly";
            this.radioGridOnly.Size = new System.Drawing.Size(148, 17);
            this.radioGridOnly.TabIndex = 1;
            this.radioGridOnly.Text = "Create a blank application";
            this.radioGridOnly.UseVisualStyleBackColor = true;
            this.radioGridOnly.CheckedChanged += new System.EventHandler(this.AppOption_CheckChanged);
            // 
            // radioDB
            // 
            this.radioDB.AutoSize = true;
            this.radioDB.Checked = true;
            this.radioDB.Location = new System.Drawing.Point(20, 9);
            this.radioDB.Name = "radioDB";
            this.radioDB.Size = new System.Drawing.Size(346, 17);
            this.radioDB.TabIndex = 2;
            this.radioDB.TabStop = true;
            this.radioDB.Text = "Create a default application based on the data fields (recommended)";
            this.radioDB.UseVisualStyleBackColor = true;
            this.radioDB.CheckedChanged += new System.EventHandler(this.AppOption_CheckChanged);
            // 
            // radioCopyExist
            // 
            this.radioCopyExist.AutoSize = true;
            this.radioCopyExist.Enabled = false;
            this.radioCopyExist.Location = new System.Drawing.Point(20, 57);
            this.radioCopyExist.Name = "radioCopyExist";
            this.radioCopyExist.Size = new System.Drawing.Size(156, 17);
            this.radioCopyExist.TabIndex = 3;
            this.radioCopyExist.Text = "Copy an existing application";
            this.radioCopyExist.UseVisualStyleBackColor = true;
            this.radioCopyExist.CheckedChanged += new System.EventHandler(this.AppOption_CheckChanged);
            // 
            // listBox1
            // 
            this.listBox1.Enabled = false;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(244, 57);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(182, 186);
            this.listBox1.TabIndex = 5;
            this.listBox1.Visible = false;
            // 
            // cmbTables
            // 
            this.cmbTables.FormattingEnabled = true;
            this.cmbTables.Location = new System.Drawing.Point(127, 3);
            this.cmbTables.Name = "cmbTables";
            this.cmbTables.Size = new System.Drawing.Size(165, 21);
            this.cmbTables.TabIndex = 6;
            this.cmbTables.SelectedIndexChanged += new System.EventHandler(this.cmbTables_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Select Table";
            // 
            // pnlSelectTable
            // 
            this.pnlSelectTable.Controls.Add(this.cmbTables);
            this.pnlSelectTable.Controls.Add(this.label1);
            this.pnlSelectTable.Location = new System.Drawing.Point(75, 93);
            this.pnlSelectTable.Name = "pnlSelectTable";
            this.pnlSelectTable.Size = new System.Drawing.Size(295, 26);
            this.pnlSelectTable.TabIndex = 8;
            this.pnlSelectTable.Visible = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.radioCopyExist);
            this.pnlMain.Controls.Add(this.radioDB);
            this.pnlMain.Controls.Add(this.radioGridOnly);
            this.pnlMain.Controls.Add(this.listBox1);
            this.pnlMain.Location = new System.Drawing.Point(75, 138);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(432, 276);
            this.pnlMain.TabIndex = 9;
            // 
            // AppOptionWizardPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlSelectTable);
            this.Controls.Add(this.pnlMain);
            this.Name = "AppOptionWizardPage";
            this.Controls.SetChildIndex(this.pnlMain, 0);
            this.Controls.SetChildIndex(this.pnlSelectTable, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.pnlSelectTable.ResumeLayout(false);
            this.pnlSelectTable.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
