/*
 * Fills two drop-downs with the table's field names. On Next, it writes the rule's select and
 * records-received sql from the chosen status and PIN fields, then goes to the sql edit page.
 * setSql is static, so the template page builds the same sql with placeholder field names. Back
 * returns to the welcome page.
 */
using System.Windows.Forms;
using Wizard.UI;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Makes the rule's sql from a status field and a device PIN field of the table, picked by the
    /// user.
    /// </summary>
    public class SynchRulePage : InternalWizardPage
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox cmbStatusField;
        private ComboBox cmbPinField;

        /// <summary>
        /// Passed to setSql for the project, the table name and the key field.
        /// </summary>
        private mapTable table;
        private SynchRuleWizardData data;

        public SynchRulePage(mapTable table, SynchRuleWizardData data)
        {
            InitializeComponent();
            this.table = table;
            this.data = data;
            // A table with no field names leaves both lists empty, so Next can only show the
            // message.
            if (table.FieldNames != null)
            {
                cmbStatusField.Items.AddRange(table.FieldNames);
                cmbPinField.Items.AddRange(table.FieldNames);
            }
        }

        /// <summary>
        /// The rule sends a device the records whose PIN field holds its PIN and whose status field
        /// is 'N', and sets the status of each record the device received to 'S'. The PIN and the
        /// record's key are the server's parameters :PIN: and :table.field:.
        /// </summary>
        public static void setSql(mapSynchPolicy policy, mapTable table, string statusfield, string pinfield)
        {
            mapProject project = table.project;
            // The key field goes into the records-received statement, so that only the received
            // record is updated.
            string pk = table.findPkfield();
            // Called before the two statements are written, because both assignments go through
            // policy.whereclause. The other statements of the where clause are not set here.
            policy.setWhereClause();
            // With pinfield "Pin" and statusfield "Status", this gives "<%TABLESELECT%> WHERE " +
            // dbAddBrackets("Pin") + " = :PIN: AND " + dbAddBrackets("Status") + " = 'N'".
            policy.whereclause.sendrecords = "<%TABLESELECT%> WHERE " + project.dbAddBrackets(pinfield) + " = :PIN: AND " + project.dbAddBrackets(statusfield) + " = 'N'";
            // For table "Orders" with key "Id", the parameter at the end is ":Orders.Id:". It is
            // built from the plain names, not the bracketed ones.
            policy.whereclause.recordsreceived = "UPDATE " + project.dbAddBrackets(table.name) + " SET " + project.dbAddBrackets(statusfield) + " = 'S' WHERE " + project.dbAddBrackets(pk) + " = :" + table.name + "." + pk + ":";
        }

        private void SynchRulePage_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
        }

        private void SynchRulePage_WizardBack(object sender, WizardPageEventArgs e)
        {
            e.NewPage = "WelcomeSynchWizardPage";
        }

        private void SynchRulePage_WizardNext(object sender, WizardPageEventArgs e)
        {
            // Both fields are needed, because each appears in the generated sql.
            if (cmbStatusField.SelectedItem == null || cmbPinField.SelectedItem == null)
            {
                MessageBox.Show("Please select the status field and the device PIN field");
                e.Cancel = true;
                return;
            }
            // In these DropDownList combos, Text is the chosen field name.
            setSql(data.policy, table, cmbStatusField.Text, cmbPinField.Text);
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
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbStatusField = new System.Windows.Forms.ComboBox();
            this.cmbPinField = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Subtitle = "Select the status field and the device PIN field of the table";
            this.Banner.Title = "Synchronization Sql from a Status Field";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(185, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Status field:";
            // 
            // cmbStatusField
            // 
            this.cmbStatusField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatusField.Location = new System.Drawing.Point(300, 117);
            this.cmbStatusField.Name = "cmbStatusField";
            this.cmbStatusField.Size = new System.Drawing.Size(200, 21);
            this.cmbStatusField.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(185, 160);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Device PIN field:";
            // 
            // cmbPinField
            // 
            this.cmbPinField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPinField.Location = new System.Drawing.Point(300, 157);
            this.cmbPinField.Name = "cmbPinField";
            this.cmbPinField.Size = new System.Drawing.Size(200, 21);
            this.cmbPinField.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(185, 210);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(400, 60);
            this.label3.TabIndex = 5;
            this.label3.Text = "Records whose PIN field holds the device's PIN and whose status is 'N' are sent to the device. " +
                "Each record the device received gets the status 'S'.";
            // 
            // SynchRulePage
            // 
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbPinField);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbStatusField);
            this.Controls.Add(this.label1);
            this.Name = "SynchRulePage";
            this.Size = new System.Drawing.Size(710, 474);
            this.SetActive += new Wizard.UI.WizardSetActiveEventHandler(this.SynchRulePage_SetActive);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.SynchRulePage_WizardBack);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.SynchRulePage_WizardNext);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cmbStatusField, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cmbPinField, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
