/*
 * Final wizard page for editing a synchronization policy's rules. init stores the table, the
 * policy and whether the policy is new. On activation the page shows only Finish and loads the
 * rules control with the policy's parent table. On Finish, a new policy is appended to the table's
 * synchPolicies; an existing one is not added again.
 */
using Wizard;
using Wizard.UI;

using System.Windows.Forms;


using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.ComponentModel;


namespace Bravinix.AppBuilder.Library
{
    public partial class SynchRuleEditSqlPage : InternalWizardPage
    {
        private mapSynchPolicy policy;
        private mapTable maptable;
        private bool newpolicy = false;

        public SynchRuleEditSqlPage()
        {
            InitializeComponent();
            this.SetActive += new WizardSetActiveEventHandler(SynchRuleEditSqlPage_SetActive);
            this.WizardFinish += new WizardFinishEventHandler(SynchRuleEditSqlPage_WizardFinish);
        }

        private void SynchRuleEditSqlPage_WizardFinish(object sender, CancelEventArgs e)
        {
            if (newpolicy == true)
            {
                maptable.synchPolicies = mapArrays.InsertAtEnd<mapSynchPolicy>(maptable.synchPolicies, policy);
            }
        }

        void SynchRuleEditSqlPage_SetActive(object sender, Wizard.UI.WizardSetActiveEventArgs e)
        {
            this.SetWizardButtons(WizardButtons.Finish);
            // policy.mParent is cast to mapTable, so the policy must already have a table parent
            // before this page is activated.
            synchRulesControl1.init(((mapTable)policy.mParent),tableTypes.Sql, true, null);
        }

        public void init(mapTable maptable, mapSynchPolicy policy, bool newpolicy)
        {
            this.policy = policy;
            this.maptable = maptable;
            this.newpolicy = newpolicy;
        }

        private SynchRulesControl synchRulesControl1;

    }
}
