/*
 * First page of a wizard that builds synchronization rule sql. The user picks one of three
 * approaches with radio buttons, and the Next handler routes to the matching page by its name.
 * Each activation clears the choices and enables only Back, and checking any option enables Next.
 * A shared wizard data object supplies forNewProj, which sets the banner text, and receives
 * includeFind.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Wizard.UI;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// This dialog ask the user to provide information how he want's to create his sql
	/// </summary>
	public class WelcomeSynchWizardPage : InternalWizardPage
	{
		private System.Windows.Forms.Label lblReplaceSql;
		private System.Windows.Forms.RadioButton rdoTemplate;
		private System.Windows.Forms.RadioButton rdoStatusfields;
		private System.Windows.Forms.RadioButton rdocopy;
		private System.Windows.Forms.Label label1;
        /// <summary>
        /// Applied on each activation to decide whether the copy option can be chosen.
        /// </summary>
        private bool allowCopy;
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shared with the other wizard pages; this page reads forNewProj and writes includeFind.
        /// </summary>
        private SynchRuleWizardData data;
        private CheckBox chkIncludeFind;
        private Label lblFindScreen;

		public WelcomeSynchWizardPage(bool allowCopy, SynchRuleWizardData data)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
            this.allowCopy = allowCopy;
            this.data=data;
            if (data.forNewProj)
            {
                this.Banner.Subtitle = "This wizard will create 2 synchronization rules, one to get all records for a device (Synch All) and another to get all new records. " +
                    "The rules can be changed, and new rules added, in the Data Synchronization screen. " +
                    "In addition, it sets the Update sql for the SynchStatus field to the value in 'Record Updated'";
                this.lblReplaceSql.Visible=false;
            }
            else
                this.Banner.Subtitle = "This wizard will update the selected synchronization rule";
		}

        /// <summary>
        /// Call after construction to unlock the Find screen option. It extends the copy option's
        /// text, hides the hint label, and enables and checks the checkbox. Activation does not
        /// reset the checkbox.
        /// </summary>
        public void initForFind()
        {
            rdocopy.Text += " and then add the fields from the Find screen";
            lblFindScreen.Visible = false;
            chkIncludeFind.Enabled=true;
            chkIncludeFind.Checked = true;
        }

		private void WelcomeSynchWizardPage_SetActive(object sender, Wizard.UI.WizardSetActiveEventArgs e)
		{
            this.rdocopy.Enabled = allowCopy;
            rdocopy.Checked = false;
            rdoStatusfields.Checked = false;
            rdoTemplate.Checked = false;

            // Next stays disabled until one of the CheckedChanged handlers sees an option checked.
            SetWizardButtons(WizardButtons.Back);
		}

		private void WelcomeSynchWizardPage_WizardNext(object sender, Wizard.UI.WizardPageEventArgs e)
		{
			if(rdocopy.Checked)
				e.NewPage = "SynchCopyRulePage";
			else if(rdoStatusfields.Checked)
				e.NewPage = "SynchRulePage";
			else if(rdoTemplate.Checked)
				e.NewPage = "SynchTemplateRulePage";
			else
			{
				MessageBox.Show("Please select an action");
				e.Cancel=true;
			}
            // This is written even when the move is cancelled because no option was chosen.
            data.includeFind = chkIncludeFind.Checked;
		}

		private void rdoTemplate_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdoTemplate.Checked)
				SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
		}

		private void rdoStatusfields_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdoStatusfields.Checked)
				SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
		}

		private void rdocopy_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdocopy.Checked)
				SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeSynchWizardPage));
            this.lblReplaceSql = new System.Windows.Forms.Label();
            this.rdoTemplate = new System.Windows.Forms.RadioButton();
            this.rdoStatusfields = new System.Windows.Forms.RadioButton();
            this.rdocopy = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.chkIncludeFind = new System.Windows.Forms.CheckBox();
            this.lblFindScreen = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Subtitle = "";
            this.Banner.Title = "Create Synchronization Sql Wizard";
            // 
            // lblReplaceSql
            // 
            this.lblReplaceSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReplaceSql.AutoEllipsis = true;
            this.lblReplaceSql.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReplaceSql.Location = new System.Drawing.Point(17, 67);
            this.lblReplaceSql.Name = "lblReplaceSql";
            this.lblReplaceSql.Size = new System.Drawing.Size(641, 107);
            this.lblReplaceSql.TabIndex = 13;
            this.lblReplaceSql.Text = resources.GetString("lblReplaceSql.Text");
            this.lblReplaceSql.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rdoTemplate
            // 
            this.rdoTemplate.AutoSize = true;
            this.rdoTemplate.Location = new System.Drawing.Point(188, 241);
            this.rdoTemplate.Name = "rdoTemplate";
            this.rdoTemplate.Size = new System.Drawing.Size(224, 17);
            this.rdoTemplate.TabIndex = 14;
            this.rdoTemplate.TabStop = true;
            this.rdoTemplate.Text = "Create some template sql that I can modify";
            this.rdoTemplate.UseVisualStyleBackColor = true;
            this.rdoTemplate.CheckedChanged += new System.EventHandler(this.rdoTemplate_CheckedChanged);
            // 
            // rdoStatusfields
            // 
            this.rdoStatusfields.AutoSize = true;
            this.rdoStatusfields.Location = new System.Drawing.Point(188, 280);
            this.rdoStatusfields.Name = "rdoStatusfields";
            this.rdoStatusfields.Size = new System.Drawing.Size(340, 17);
            this.rdoStatusfields.TabIndex = 15;
            this.rdoStatusfields.TabStop = true;
            this.rdoStatusfields.Text = "Create sql using a status field and device PIN field that I can select";
            this.rdoStatusfields.UseVisualStyleBackColor = true;
            this.rdoStatusfields.CheckedChanged += new System.EventHandler(this.rdoStatusfields_CheckedChanged);
            // 
            // rdocopy
            // 
            this.rdocopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rdocopy.Location = new System.Drawing.Point(188, 312);
            this.rdocopy.Name = "rdocopy";
            this.rdocopy.Size = new System.Drawing.Size(506, 36);
            this.rdocopy.TabIndex = 16;
            this.rdocopy.TabStop = true;
            this.rdocopy.Text = "Copy from another policy that I have setup already";
            this.rdocopy.UseVisualStyleBackColor = true;
            this.rdocopy.CheckedChanged += new System.EventHandler(this.rdocopy_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoEllipsis = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(59, 192);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(571, 33);
            this.label1.TabIndex = 17;
            this.label1.Text = "Please choose the type of synch rules you would like to create.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkIncludeFind
            // 
            this.chkIncludeFind.AutoSize = true;
            this.chkIncludeFind.Enabled = false;
            this.chkIncludeFind.Location = new System.Drawing.Point(188, 367);
            this.chkIncludeFind.Name = "chkIncludeFind";
            this.chkIncludeFind.Size = new System.Drawing.Size(200, 17);
            this.chkIncludeFind.TabIndex = 18;
            this.chkIncludeFind.Text = "Include query fields from Find Screen";
            this.chkIncludeFind.UseVisualStyleBackColor = true;
            // 
            // lblFindScreen
            // 
            this.lblFindScreen.AutoSize = true;
            this.lblFindScreen.Location = new System.Drawing.Point(185, 387);
            this.lblFindScreen.Name = "lblFindScreen";
            this.lblFindScreen.Size = new System.Drawing.Size(407, 13);
            this.lblFindScreen.TabIndex = 19;
            this.lblFindScreen.Text = "To enable this option, start the wizard from the Synch rule property in the Find " +
                "Screen";
            // 
            // WelcomeSynchWizardPage
            // 
            this.Controls.Add(this.lblFindScreen);
            this.Controls.Add(this.chkIncludeFind);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rdocopy);
            this.Controls.Add(this.rdoStatusfields);
            this.Controls.Add(this.rdoTemplate);
            this.Controls.Add(this.lblReplaceSql);
            this.Name = "WelcomeSynchWizardPage";
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.WelcomeSynchWizardPage_WizardNext);
            this.SetActive += new Wizard.UI.WizardSetActiveEventHandler(this.WelcomeSynchWizardPage_SetActive);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.lblReplaceSql, 0);
            this.Controls.SetChildIndex(this.rdoTemplate, 0);
            this.Controls.SetChildIndex(this.rdoStatusfields, 0);
            this.Controls.SetChildIndex(this.rdocopy, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.chkIncludeFind, 0);
            this.Controls.SetChildIndex(this.lblFindScreen, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
