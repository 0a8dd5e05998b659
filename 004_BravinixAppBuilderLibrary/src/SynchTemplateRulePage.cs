/*
 * On Next, calls SynchRulePage.setSql with STATUSFIELD and PINFIELD as the field names, then goes
 * to the sql edit page, where the user replaces them. Back returns to the welcome page.
 */
using System.Windows.Forms;
using Wizard.UI;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Makes template sql for the rule: the status field sql with the names STATUSFIELD and
    /// PINFIELD in place of the fields, for the user to change on the next page.
    /// </summary>
    public class SynchTemplateRulePage : InternalWizardPage
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;

        private mapTable table;
        /// <summary>
        /// The wizard data shared with the other pages. Only its policy is used here.
        /// </summary>
        private SynchRuleWizardData data;

        public SynchTemplateRulePage(mapTable table, SynchRuleWizardData data)
        {
            InitializeComponent();
            this.table = table;
            this.data = data;
        }

        private void SynchTemplateRulePage_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
        }

        private void SynchTemplateRulePage_WizardBack(object sender, WizardPageEventArgs e)
        {
            e.NewPage = "WelcomeSynchWizardPage";
        }

        /// <summary>
        /// Next has no check, because there is nothing to choose on this page.
        /// </summary>
        private void SynchTemplateRulePage_WizardNext(object sender, WizardPageEventArgs e)
        {
            // The select statement comes out as "<%TABLESELECT%> WHERE " +
            // dbAddBrackets("PINFIELD") + " = :PIN: AND " + dbAddBrackets("STATUSFIELD") + " =
            // 'N'". The key parameter still uses the table's real key field.
            SynchRulePage.setSql(data.policy, table, "STATUSFIELD", "PINFIELD");
            e.NewPage = "SynchRuleEditSqlPage";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Subtitle = "Template sql is written into the rule; change it on the next page";
            this.Banner.Title = "Template Synchronization Sql";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(185, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 80);
            this.label1.TabIndex = 1;
            this.label1.Text = "The select sql sends the device the records whose PINFIELD holds its PIN and whose STATUSFIELD is 'N'; " +
                "the records received sql sets their STATUSFIELD to 'S'. " +
                "Replace STATUSFIELD and PINFIELD with fields of the table, or change the sql as needed.";
            // 
            // SynchTemplateRulePage
            // 
            this.Controls.Add(this.label1);
            this.Name = "SynchTemplateRulePage";
            this.Size = new System.Drawing.Size(710, 474);
            this.SetActive += new Wizard.UI.WizardSetActiveEventHandler(this.SynchTemplateRulePage_SetActive);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.SynchTemplateRulePage_WizardBack);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.SynchTemplateRulePage_WizardNext);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
