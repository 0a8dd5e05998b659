using System.Windows.Forms;
using System.Reflection;
using System;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    partial class WebServiceCtl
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
            this.grpFieldDetails = new System.Windows.Forms.GroupBox();
            this.chkSynch = new System.Windows.Forms.CheckBox();
            this.chkPk = new System.Windows.Forms.CheckBox();
            this.btnFillObject = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cboTypes = new System.Windows.Forms.ComboBox();
            this.treeSelectedFields = new System.Windows.Forms.TreeView();
            this.btnRemove = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnAddtoList = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.treeParameters = new System.Windows.Forms.TreeView();
            this.treeWsdl = new System.Windows.Forms.TreeView();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.grpFieldDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpFieldDetails
            // 
            this.grpFieldDetails.Controls.Add(this.chkSynch);
            this.grpFieldDetails.Controls.Add(this.chkPk);
            this.grpFieldDetails.Controls.Add(this.cboTypes);
            this.grpFieldDetails.Controls.Add(this.label4);
            this.grpFieldDetails.Location = new System.Drawing.Point(434, 23);
            this.grpFieldDetails.Name = "grpFieldDetails";
            this.grpFieldDetails.Size = new System.Drawing.Size(135, 167);
            this.grpFieldDetails.TabIndex = 53;
            this.grpFieldDetails.TabStop = false;
            this.grpFieldDetails.Text = "Table field properties";
            this.grpFieldDetails.Visible = false;
            this.grpFieldDetails.Validated += new System.EventHandler(this.groupBox1_Validated);
            // 
            // chkSynch
            // 
            this.chkSynch.AutoSize = true;
            this.chkSynch.Location = new System.Drawing.Point(16, 109);
            this.chkSynch.Name = "chkSynch";
            this.chkSynch.Size = new System.Drawing.Size(98, 17);
            this.chkSynch.TabIndex = 4;
            this.chkSynch.Text = "Synchronizable";
            this.chkSynch.UseVisualStyleBackColor = true;
            // 
            // chkPk
            // 
            this.chkPk.AutoSize = true;
            this.chkPk.Location = new System.Drawing.Point(16, 86);
            this.chkPk.Name = "chkPk";
            this.chkPk.Size = new System.Drawing.Size(81, 17);
            this.chkPk.TabIndex = 3;
            this.chkPk.Text = "Primary Key";
            this.chkPk.UseVisualStyleBackColor = true;
            // 
            // btnFillObject
            // 
            this.btnFillObject.Enabled = false;
            this.btnFillObject.Location = new System.Drawing.Point(195, -24);
            this.btnFillObject.Name = "btnFillObject";
            this.btnFillObject.Size = new System.Drawing.Size(124, 23);
            this.btnFillObject.TabIndex = 52;
            this.btnFillObject.Tag = "";
            this.btnFillObject.Text = "Fill Map Object";
            this.btnFillObject.UseVisualStyleBackColor = true;
            this.btnFillObject.Click += new System.EventHandler(this.btnFillObject_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 51;
            this.label4.Text = "Type :";
            // 
            // cboTypes
            // 
            this.cboTypes.Enabled = false;
            this.cboTypes.FormattingEnabled = true;
            this.cboTypes.Items.AddRange(new object[] {
            "barcode",
            "bitmap",
            "blob",
            "boolean",
            "date",
            "datetime",
            "gpslocation",
            "integer",
            "real",
            "text",
            "time"});
            this.cboTypes.Location = new System.Drawing.Point(17, 49);
            this.cboTypes.Name = "cboTypes";
            this.cboTypes.Size = new System.Drawing.Size(97, 21);
            this.cboTypes.TabIndex = 50;
            this.cboTypes.SelectedIndexChanged += new System.EventHandler(this.cboTypes_SelectedIndexChanged);
            // 
            // treeSelectedFields
            // 
            this.treeSelectedFields.Location = new System.Drawing.Point(6, 302);
            this.treeSelectedFields.Name = "treeSelectedFields";
            this.treeSelectedFields.Size = new System.Drawing.Size(306, 67);
            this.treeSelectedFields.TabIndex = 47;
            this.treeSelectedFields.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeSelectedFields_AfterSelect);
            // 
            // btnRemove
            // 
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(81, -24);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(108, 23);
            this.btnRemove.TabIndex = 38;
            this.btnRemove.Tag = "Remove a selected method";
            this.btnRemove.Text = "Remove Method";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 286);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "Selected Fields :";
            // 
            // btnAddtoList
            // 
            this.btnAddtoList.Location = new System.Drawing.Point(0, -24);
            this.btnAddtoList.Name = "btnAddtoList";
            this.btnAddtoList.Size = new System.Drawing.Size(75, 23);
            this.btnAddtoList.TabIndex = 34;
            this.btnAddtoList.Tag = "Add to selected fields list";
            this.btnAddtoList.Text = "Add Method";
            this.btnAddtoList.UseVisualStyleBackColor = true;
            this.btnAddtoList.Click += new System.EventHandler(this.btnAddtoList_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 13);
            this.label5.TabIndex = 32;
            this.label5.Text = "Methods :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(192, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Parameters :";
            // 
            // treeParameters
            // 
            this.treeParameters.Location = new System.Drawing.Point(195, 23);
            this.treeParameters.Name = "treeParameters";
            this.treeParameters.Size = new System.Drawing.Size(224, 242);
            this.treeParameters.TabIndex = 27;
            this.treeParameters.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeParameters_AfterSelect_1);
            // 
            // treeWsdl
            // 
            this.treeWsdl.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.treeWsdl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.treeWsdl.ItemHeight = 20;
            this.treeWsdl.Location = new System.Drawing.Point(0, 23);
            this.treeWsdl.Name = "treeWsdl";
            this.treeWsdl.Size = new System.Drawing.Size(189, 242);
            this.treeWsdl.TabIndex = 26;
            this.treeWsdl.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeWsdl_AfterSelect_1);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(19, 394);
            this.progressBar1.Maximum = 70;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(189, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // WebServiceCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.grpFieldDetails);
            this.Controls.Add(this.btnFillObject);
            this.Controls.Add(this.treeWsdl);
            this.Controls.Add(this.treeParameters);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.treeSelectedFields);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddtoList);
            this.Controls.Add(this.label3);
            this.Name = "WebServiceCtl";
            this.Size = new System.Drawing.Size(702, 431);
            this.grpFieldDetails.ResumeLayout(false);
            this.grpFieldDetails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TreeView treeParameters;
        private System.Windows.Forms.TreeView treeWsdl;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnAddtoList;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Type service;
        private System.Type[] paramTypes;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private string sdName;
        private System.Reflection.Assembly assembly;
        private System.Windows.Forms.TreeView treeSelectedFields;
        private System.Windows.Forms.ComboBox cboTypes;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnFillObject;
        private System.Windows.Forms.GroupBox grpFieldDetails;
        private System.Windows.Forms.CheckBox chkSynch;
        private System.Windows.Forms.CheckBox chkPk;
        private TreeNode selecteNode;
       
       
       
    }
}
