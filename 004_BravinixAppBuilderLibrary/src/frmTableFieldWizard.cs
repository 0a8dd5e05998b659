/*
 * A modal dialog that lists database fields with checkboxes and returns the checked ones.
 * getFields(list) shows the dialog and returns null if it is cancelled; otherwise it returns the
 * list built by the OK handler.
 */
using System;
using System.Windows.Forms;
using Bravinix.DBMetadata; using System.Collections.Generic;

namespace Bravinix.AppBuilder.Library
{
    public partial class frmTableFieldWizard : Form
    {
        private List<DBField> fields;

        public List<DBField> getFields() { return this.fields; }

        public frmTableFieldWizard()
        {
            InitializeComponent();
        }

        public frmTableFieldWizard(List<DBField> fields)
        {
            this.fields=fields;
            InitializeComponent();
            foreach (DBField field in fields)
                lstFields.Items.Add(field);
        }

        public static List<DBField> getFields(List<DBField> fields)
        {
            frmTableFieldWizard frm = new frmTableFieldWizard(fields);

            DialogResult rslt = frm.ShowDialog();
            if (rslt == DialogResult.Cancel)
                return null;

            return frm.getFields();
        }

        /// <summary>
        /// Builds a new list, in item order, of the checked entries; for example, checking the
        /// first and third of four fields returns those two. With the Updatable box ticked, it also
        /// sets updateable on those same field objects.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            fields = new List<DBField>();
            for (int i = 0; i < lstFields.Items.Count; i++)
                if (lstFields.GetItemChecked(i))
                {
                    fields.Add((DBField)lstFields.Items[i]);
                    if(chkUpdate.Checked)
                        ((DBField)lstFields.Items[i]).updateable = true;
                }
            Hide();
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lstFields.Items.Count; i++)
                lstFields.SetItemChecked(i, true);
        }

        private void btnCheckNone_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lstFields.Items.Count; i++)
                lstFields.SetItemChecked(i, false);
        }
    }
}
