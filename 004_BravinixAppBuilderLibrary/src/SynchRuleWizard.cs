using Wizard.UI;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// The synchronization sql wizard of one rule of a table: the welcome page picks how the sql is
    /// made (copied from another rule, from a status and a device PIN field, or a template), that
    /// page sets the rule's sql, and the last page shows the table's rules to review it.
    /// </summary>
    public class SynchRuleWizard : WizardSheet
    {
        private System.ComponentModel.IContainer components;

        public SynchRuleWizard(mapTable table, mapSynchPolicy policy)
        {
            InitializeComponent();

            SynchRuleWizardData data = new SynchRuleWizardData();
            data.policy = policy;

            SynchCopyRulePage copy = new SynchCopyRulePage(table, data);
            SynchRuleEditSqlPage edit = new SynchRuleEditSqlPage();
            edit.init(table, policy, false);

            // The welcome page moves to the pages by these names; each of them goes on to
            // "SynchRuleEditSqlPage" and back to "WelcomeSynchWizardPage".
            this.AddPage(new WelcomeSynchWizardPage(copy.hasRules, data), "WelcomeSynchWizardPage");
            this.AddPage(copy, "SynchCopyRulePage");
            this.AddPage(new SynchRulePage(table, data), "SynchRulePage");
            this.AddPage(new SynchTemplateRulePage(table, data), "SynchTemplateRulePage");
            this.AddPage(edit, "SynchRuleEditSqlPage");

            this.Text = "Synchronization Rule Wizard - " + table.name + ": " + policy.name;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishWizard));
            this.SuspendLayout();
            // 
            // SynchRuleWizard
            // 
            this.AcceptButton = this.nextButton;
            this.ClientSize = new System.Drawing.Size(384, 149);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SynchRuleWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
