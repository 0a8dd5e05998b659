/*
 * Shows a modal list of a mapTable's fields and moves the selected field up or down one place per
 * click. Each move changes both the list and table.fields at once, so Ok only closes the form and
 * nothing is undone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class frmReorderFields : Form
    {
        /// <summary>
        /// Table whose fields array is rewritten by the move buttons.
        /// </summary>
        mapTable table;

        public frmReorderFields()
        {
            InitializeComponent();
        }

        public frmReorderFields(mapTable table):this()
        {
            this.table = table;
            List<mapTableField> allFields = new List<mapTableField>();
            // The move buttons index table.fields by the list position, so they rely on
            // getAllFields filling the list in the same order as table.fields.
            table.getAllFields(allFields);

            foreach (mapTableField field in allFields) { 
                listBox1.Items.Add(field);
            }
        }

        public static void DoDialog(mapTable table)
        {
            frmReorderFields reorderForm = new frmReorderFields(table);
            reorderForm.ShowDialog();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnDown.Enabled = false;
            btnUp.Enabled = false;

            // With three items, index 0 enables only Down, index 2 only Up, and index 1 both.
            if (listBox1.SelectedIndex != 0 && listBox1.Items.Count > 1)
                btnUp.Enabled = true;

            if (listBox1.SelectedIndex < listBox1.Items.Count - 1 && listBox1.Items.Count > 1)
                btnDown.Enabled = true;
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            object moveItem = listBox1.SelectedItem;
            int selectedIndex = listBox1.SelectedIndex;
            listBox1.Items.RemoveAt(selectedIndex);
            listBox1.Items.Insert(selectedIndex-1, moveItem);

            // The field at the old index is moved in the array the same way as in the list,
            // keeping both orders equal.
            mapTableField field = table.fields[selectedIndex];
            table.fields = mapArrays.RemoveItem<mapTableField>(table.fields, field);
            table.fields = mapArrays.InsertAt<mapTableField>(table.fields, field, selectedIndex - 1);

            // Reselecting the moved item fires SelectedIndexChanged, which updates the buttons for
            // its new position.
            listBox1.SelectedIndex = selectedIndex - 1;
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            object moveItem = listBox1.SelectedItem;
            int selectedIndex = listBox1.SelectedIndex;
            listBox1.Items.RemoveAt(selectedIndex);
            listBox1.Items.Insert(selectedIndex+1, moveItem);

            mapTableField field = table.fields[selectedIndex];
            table.fields = mapArrays.RemoveItem<mapTableField>(table.fields, field);
            table.fields = mapArrays.InsertAt<mapTableField>(table.fields, field, selectedIndex + 1);

            listBox1.SelectedIndex = selectedIndex + 1;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
