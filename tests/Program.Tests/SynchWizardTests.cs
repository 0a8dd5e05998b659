using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bravinix.AppBuilder.Library;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Wizard.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The synch-rule wizard, started by the rules editor's Wizard button on the table's first rule.
    /// </summary>
    [Collection("Designer windows")]
    public class SynchWizardTests
    {
        public SynchWizardTests()
        {
            LicenseActivation.curLicense = new LicenseActivation("not a key");
        }

        /// <summary>
        /// Picks the welcome page's choice, hands each page after it to act (the chosen page, then the
        /// review page, after its select sql is read), presses Next or Finish; gives the select sql the
        /// review page showed and the editor shows after the wizard, and the welcome page's choices.
        /// </summary>
        static string[] runWizard(mapTable table, string choice, Action<WizardPage> act)
        {
            string[] shown = new string[3];
            HashSet<WizardPage> seen = new HashSet<WizardPage>();
            DesignerTests.run(() =>
            {
                using (Form main = new Form())
                {
                    SynchRulesControl rules = new SynchRulesControl() { Dock = DockStyle.Fill };
                    main.Controls.Add(rules);
                    main.Show();
                    rules.Changed += () => { };
                    // as the navigator hands a table of the server's data
                    rules.init(table, tableTypes.Secondary, true, null);
                    Assert.True(DesignerTests.find<Control>(rules, "btnSynchwiz").Visible);
                    typeof(SynchRulesControl).GetMethod("btnSynchwiz_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rules, new object[] { null, EventArgs.Empty });
                    shown[1] = DesignerTests.find<Control>(rules, "txtSelectSql").Text;
                }
            }, (f) =>
            {
                WizardPage page = null;
                foreach (string name in new string[] { "WelcomeSynchWizardPage", "SynchCopyRulePage", "SynchRulePage", "SynchTemplateRulePage", "SynchRuleEditSqlPage" })
                    foreach (Control c in f.Controls.Find(name, true))
                        if (c.Visible)
                            page = (WizardPage)c;
                if (!(f is SynchRuleWizard) || page == null || !seen.Add(page))
                    return;
                if (page is WelcomeSynchWizardPage)
                {
                    shown[2] = DesignerTests.find<Control>(page, "rdocopy").Enabled ? "copy offered" : "no copy";
                    DesignerTests.find<RadioButton>(page, choice).Checked = true;
                }
                else
                {
                    if (page is SynchRuleEditSqlPage)
                        shown[0] = DesignerTests.find<Control>(page, "txtSelectSql").Text;
                    act(page);
                }
                DesignerTests.click(f, page is SynchRuleEditSqlPage ? "&Finish" : "&Next >");
            });
            return shown;
        }

        /// <summary>
        /// Template sql: the rule gets it, the review page and the editor after the wizard show it.
        /// </summary>
        [Fact]
        public void TemplateChoiceGivesTheRuleSqlTheEditorShows()
        {
            mapProject project = DesignerTests.sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            mapTable table = project.applications.application[0].metadata.secondarytables[0];
            string[] shown = runWizard(table, "rdoTemplate", (page) => { });
            string select = "<%TABLESELECT%> WHERE PINFIELD = :PIN: AND STATUSFIELD = 'N'";
            Assert.Equal(new string[] { select, select, "no copy" }, shown);
            Assert.Equal(select, table.synchPolicies[0].whereclause.sendrecords);
            Assert.Equal("UPDATE customers SET STATUSFIELD = 'S' WHERE id = :customers.id:", table.synchPolicies[0].whereclause.recordsreceived);
        }

        /// <summary>
        /// Copying from another rule gives the rule sql of its own: edited on the review page, the
        /// rule copied from keeps its sql.
        /// </summary>
        [Fact]
        public void CopiedSqlIsTheRulesOwn()
        {
            mapProject project = DesignerTests.sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            mapTable table = project.applications.application[0].metadata.secondarytables[0];
            string from = "<%TABLESELECT%> WHERE pin = :PIN:";
            mapSynchPolicy getNew = new mapSynchPolicy() { name = "Get New", whereclause = new mapWhereclause() { sendrecords = from, recordsremoved = "DELETE FROM customers WHERE id IN (:KEYLIST:)" } };
            table.synchPolicies = mapArrays.InsertAtEnd(table.synchPolicies, getNew);
            project.setParentReferences();
            string[] shown = runWizard(table, "rdocopy", (page) =>
            {
                if (page is SynchCopyRulePage)
                    DesignerTests.find<ListBox>(page, "lstRules").SelectedItem = "Get New";
                else
                    DesignerTests.find<Control>(page, "txtSelectSql").Text = "<%TABLESELECT%> WHERE pin = :PIN: AND id > 0";
            });
            Assert.Equal(new string[] { from, "<%TABLESELECT%> WHERE pin = :PIN: AND id > 0", "copy offered" }, shown);
            Assert.Equal("DELETE FROM customers WHERE id IN (:KEYLIST:)", table.synchPolicies[0].whereclause.recordsremoved);
            Assert.Equal(from, getNew.whereclause.sendrecords);
        }
    }
}
