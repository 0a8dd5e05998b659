/*
 * Lists the table's other rules that already have a where clause. On Next, the chosen rule's name
 * goes into the shared wizard data, and eight statements of its where clause are copied into a new
 * where clause on the rule being edited. The wizard then moves to the sql edit page, and Back
 * returns to the welcome page. hasRules lets the welcome page offer copying only when the list is
 * not empty.
 */
using System.Windows.Forms;
using Wizard.UI;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Copies the sql of another rule of the table, one that has sql already, into the rule.
    /// </summary>
    public class SynchCopyRulePage : InternalWizardPage
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ListBox lstRules;

        private mapTable table;
        /// <summary>
        /// Shared with the other pages of the wizard. It carries the rule being edited and the name
        /// of the rule copied from.
        /// </summary>
        private SynchRuleWizardData data;

        public SynchCopyRulePage(mapTable table, SynchRuleWizardData data)
        {
            InitializeComponent();
            this.table = table;
            this.data = data;
            foreach (mapSynchPolicy p in table.synchPolicies)
            {
                // The rule being edited is skipped by reference, and rules with no where clause
                // are skipped because there would be nothing to copy.
                if (p != data.policy && p.whereclause != null)
                    lstRules.Items.Add(p.name);
            }
        }

        /// <summary>
        /// The copy choice of the welcome page is offered only when there is a rule to copy.
        /// </summary>
        public bool hasRules
        {
            get { return lstRules.Items.Count > 0; }
        }

        private void SynchCopyRulePage_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
        }

        private void SynchCopyRulePage_WizardBack(object sender, WizardPageEventArgs e)
        {
            e.NewPage = "WelcomeSynchWizardPage";
        }

        private void SynchCopyRulePage_WizardNext(object sender, WizardPageEventArgs e)
        {
            // Next stays on this page until a rule is picked.
            if (lstRules.SelectedItem == null)
            {
                MessageBox.Show("Please select a rule");
                e.Cancel = true;
                return;
            }
            data.copyfromrule = (string)lstRules.SelectedItem;
            // The source is looked up again by the name shown in the list. The list holds names,
            // not rule objects.
            mapWhereclause from = table.findPolicyByName(data.copyfromrule).whereclause;
            // A new where clause, so later edits of one rule leave the other alone.
            data.policy.whereclause = new mapWhereclause();
            // The parent references are set on the new where clause before the statements are
            // copied into it, so it belongs to this rule and project.
            data.policy.whereclause.setParentReferences(data.policy, table.project);
            // The statements are strings, and C# strings are immutable. Sharing them leaves the
            // two rules independent once either is edited.
            data.policy.whereclause.sendrecords = from.sendrecords;
            data.policy.whereclause.updaterecords = from.updaterecords;
            data.policy.whereclause.insertrecords = from.insertrecords;
            data.policy.whereclause.recordsreceived = from.recordsreceived;
            data.policy.whereclause.removerecords = from.removerecords;
            data.policy.whereclause.recordsremoved = from.recordsremoved;
            data.policy.whereclause.deleterecord = from.deleterecord;
            data.policy.whereclause.devicesnewrecords = from.devicesnewrecords;
            // After the copy, the rule's sql can be reviewed and changed on the edit page.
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
            this.lstRules = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Subtitle = "Select the rule whose sql is copied into this rule";
            this.Banner.Title = "Copy Synchronization Sql";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(185, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Copy from rule:";
            // 
            // lstRules
            // 
            this.lstRules.Location = new System.Drawing.Point(188, 120);
            this.lstRules.Name = "lstRules";
            this.lstRules.Size = new System.Drawing.Size(300, 160);
            this.lstRules.TabIndex = 2;
            // 
            // SynchCopyRulePage
            // 
            this.Controls.Add(this.lstRules);
            this.Controls.Add(this.label1);
            this.Name = "SynchCopyRulePage";
            this.Size = new System.Drawing.Size(710, 474);
            this.SetActive += new Wizard.UI.WizardSetActiveEventHandler(this.SynchCopyRulePage_SetActive);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.SynchCopyRulePage_WizardBack);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.SynchCopyRulePage_WizardNext);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lstRules, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
