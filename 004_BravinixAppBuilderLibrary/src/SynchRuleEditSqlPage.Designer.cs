using System.Windows.Forms;
using System.Drawing;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.Drawing.Design;


namespace Bravinix.AppBuilder.Library
{
    public partial class SynchRuleEditSqlPage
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
            if( disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.synchRulesControl1 = new SynchRulesControl();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = "Step 3, Select a table (other tables can be added later)";
            this.Banner.Title = "Select Database and Main Table";
            // 
            // SynchRulesControl1
            //
            this.synchRulesControl1.BackColor = System.Drawing.Color.White;
            this.synchRulesControl1.Location = new System.Drawing.Point(3, 70);
            this.synchRulesControl1.Name = "synchRulesControl1";
            this.synchRulesControl1.Size = new System.Drawing.Size(707, 380);
            this.synchRulesControl1.TabIndex = 1;

            // 
            // SynchRuleEditSqlPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.synchRulesControl1);
            this.Name = "SynchRuleEditSqlPage";
            this.Controls.SetChildIndex(this.synchRulesControl1, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
