/*
 * A modal dialog that turns chosen table columns into new mapField objects. FieldWizard reuses one
 * static instance, calls init to clear the lists and reload table names, and returns the queued
 * fields only when the dialog ends with OK. Choosing a table fills the column list. Choosing a
 * column looks it up in the application metadata, including joined tables, to set tablefield, the
 * suggested screen type and the database type label. Each Add copies defaultMapField, whose
 * defaults the user edits in the property grid, fills in the column's data source, title and id,
 * and queues the result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Bravinix.Config;

namespace Bravinix.AppBuilder.Library
{
    public partial class NewFieldWizard : Form
    {
        /// <summary>
        /// Template for every added field; the property grid edits it, and each add takes a
        /// deepcopy, so changed defaults apply only to fields added afterwards.
        /// </summary>
        mapField defaultMapField = new mapField();

        /// <summary>
        /// Its current property object supplies the grid and application metadata for table and
        /// column lookups.
        /// </summary>
        MapEditPanel mapEditPanel;

        public NewFieldWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs only when the shared instance is first created, so the type list is built once:
        /// every mapFieldType except Grid, plus the extra barcode entry.
        /// </summary>
        private NewFieldWizard(MapEditPanel mapEditPanel, bool multifield)
            : this()
        {
            this.mapEditPanel = mapEditPanel;
            this.multifield = multifield;
            btnAddClose.Enabled = false;

            foreach (mapFieldType t in Enum.GetValues(typeof(mapFieldType)))
            {
                if (t == mapFieldType.Grid)
                    continue;
                cmbType.Items.Add(t.ToString());
            }
            // Change for barcode field must be added manually
            this.cmbType.Items.Add("barcode");
        }

        /// <summary>
        /// Later calls reuse the first instance and pass their arguments through init. Any dialog
        /// result other than OK returns null.
        /// </summary>
        public static mapField[] FieldWizard(MapEditPanel mapEditPanel, bool multifield, mapObject parent)
        {
            if (wiz == null)
                wiz = new NewFieldWizard(mapEditPanel, multifield);
            wiz.init(mapEditPanel, multifield, parent);
			
            if (wiz.ShowDialog() == DialogResult.OK)
            {
                return wiz.getFields();
            }

            return null;
        }

        public void init(MapEditPanel mapEditPanel, bool multifield, mapObject parent)
        {
            this.mapEditPanel = mapEditPanel;
            this.multifield = multifield;
            btnAddField.Text = "Add";
            txtLabel.Enabled = false;
            txtLabel.Text = "";
            cmbType.SelectedIndex = -1;
            lstFieldsToAdd.Items.Clear();
            lstFields.Items.Clear();

            // The previous table name is kept so it is reselected if still listed; FindStringExact
            // returns -1 otherwise, leaving no table selected.
            String tabtext = this.cmbTable.Text;
            this.cmbTable.Items.Clear();
                mapGrid mg = mapEditPanel.getPropertyObject().GetMapObject().getGrid();

                List<string> tbllist = new List<string>();
                // With no grid on the edited object, the table names come from the application
                // metadata; otherwise the grid supplies them.
                if (mg == null)
                {
                    // Add any sub-table forms from option parents table
                    mapEditPanel.getPropertyObject().GetMapObject().getApplication().metadata.addRowObjectNames(tbllist);
                    
                    // Add option primary or secondary tables
                    mapEditPanel.getPropertyObject().GetMapObject().getApplication().metadata.getMainSecondaryTableNames(tbllist);
                }
                else
                    mg.getTableNames(tbllist);

                this.cmbTable.Items.Clear();
                this.cmbTable.Items.AddRange(tbllist.ToArray());
                this.cmbTable.SelectedIndex = this.cmbTable.FindStringExact(tabtext);

            // The template is re-parented to the current parent on every run before the grid shows
            // it.
            defaultMapField.setParentReferences(parent);
            propertyGrid2.SelectedObject = new MapFieldProperty(defaultMapField,true);
            // Add, Done and Remove start disabled; a column and a non-empty label enable Add.
            btnAddClose.Enabled = false;
            this.btnAddField.Enabled = false;
            this.btnRemoveField.Enabled = false;
        }

        /// <summary>
        /// Fills the column list with the selected table's field names in sorted order. When the
        /// table is missing from metadata, the message is placed in the list as an item; selecting
        /// it resolves no column, so tablefield stays null and addField does nothing.
        /// </summary>
        private void populateFields()
        {
            try
            {
                lstFields.Items.Clear();

                if (mapEditPanel.getPropertyObject() == null)
                    return;

                mapObject o = mapEditPanel.getPropertyObject().GetMapObject();

                string tabname = this.cmbTable.Text;

                if (tabname == null)
                {
                    lstFields.Items.AddRange(new string[] { "Table not found in metadata" });
                    return;
                }

                List<string> fields = new List<string>();

                mapTable table = o.getApplication().metadata.findTable(tabname);
                if (table == null)
                {
                    lstFields.Items.AddRange(new string[] { "table " + tabname + " not found" });
                    return;
                }
                table.AddTableFieldNames(fields, true, false);
                
                fields.Sort();
                lstFields.Items.AddRange(fields.ToArray());
            }
            catch (Exception e)
            {
                ErrorHandler.handleError(e);
            }
        }

        private void cmbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstFields.Items.Clear();
            // Columns can be picked only while a table is selected.
            this.lstFields.Enabled = this.cmbTable.SelectedIndex != -1;
            this.txtLabel.Text = "";
            populateFields();
        }

        private void cmbField_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so that a failed lookup leaves no column from an earlier
                // selection.
                tablefield = null;
                this.txtLabel.Enabled = lstFields.SelectedIndex != -1;

                if (lstFields.SelectedIndex != -1)
                    this.txtLabel.Text = MapMisc.labelFromFieldName(this.lstFields.Text);

                string tabname = cmbTable.Text;
                string fieldname = lstFields.Text;


                 // Go through metadataTab to see which db type we got

                mapTable mt = mapEditPanel.getPropertyObject().GetMapObject().getApplication().metadata.findTable(tabname);

                if (mt == null)
                    return;

                if (mt.fields == null)
                    return;

                // A qualified name such as "orders.id" is matched with its table first, then on "id" alone.
                string[] names = fieldname.Split(new char[] { '.' });
                string field = "";

                if (names != null && names.Length > 1)
                    field = names[1];
                else
                    field = fieldname;

                // An unqualified name is searched once. For a qualified one such as "orders.id",
                // the full name is tried first and "id" only if that fails; only the text after
                // the first dot is used as the fallback.
                if (field == fieldname || !parseTableFields(mt, fieldname))
                    parseTableFields(mt, field);
            }
            catch (Exception e1)
            {
                ErrorHandler.handleError(e1);
            }
        }

        /// <summary>
        /// Searches the table's own fields first, then each joined table recursively, depth first,
        /// and stops at the first match. It returns false only when no table in that tree has the
        /// name.
        /// </summary>
        bool parseTableFields(mapTable tbl, string fieldname)
        {
            bool found = false;
            
            foreach (mapTableField mtf in tbl.fields)
            {
                if (mtf.name == fieldname || mtf.getTableName() + "." + mtf.name == fieldname)
                {
                    tablefield = mtf;

                    // The suggested screen type depends on the database type and on whether the
                    // column is a primary key.
                    mapFieldType type = mapProject.getScreenFieldTypeFromMetadataFieldType(tablefield.type,tablefield.pk);

                    if (tablefield.type == mapFieldDefType.Blob)
                        MessageBox.Show("This field type in database is blob, we've arbitrarily treated it as an image. Please modify accordingly!");

                    cmbType.SelectedItem = type.ToString();
                    // Shows the database column type next to the suggested screen type.
                    lblTableFldType.Text = (tablefield.type).ToString();
                    return true;
                }
            }

            if (tbl.joinedtables != null)
            {
                foreach (mapTable t in tbl.joinedtables)
                {
                    if (parseTableFields(t,fieldname))
                    {
                        return true;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Only enables; after an add, btnAddField_Click disables Add itself, and the next column's
        /// label enables it again.
        /// </summary>
        private void txtLabel_TextChanged(object sender, EventArgs e)
        {
            if (txtLabel.Text != "")
                btnAddField.Enabled = true;
        }

        /// <summary>
        /// Returns the queued fields in list order; the list items are the mapField objects
        /// themselves.
        /// </summary>
        public mapField[] getFields()
        {
            mapField[] mfs = new mapField[lstFieldsToAdd.Items.Count];
            int d = 0;
            foreach(mapField mf in lstFieldsToAdd.Items) {
                mfs[d++]=mf;
            }
            return mfs;
        }

        /// <summary>
        /// Without a resolved column, nothing is queued. The data source uses the column's own
        /// table, while datatable uses the selected table, so a column from a joined table gives
        /// different values. Example: selected table "orders", joined column customers.name with
        /// label "Customer Name" gives datasource "customers.name" and id "customers.Customer
        /// Name".
        /// </summary>
        private void addField()
        {
            try {
                if (tablefield == null)
                    return;
                mapField myMapField = defaultMapField.deepcopy(true);
                string s = (string) this.cmbType.SelectedItem;
                // The type comes from the combo text, and the same text goes to
                // specialtyFieldChanges, so the extra barcode entry reaches both as a string.
                myMapField.type = MapConvert.StringToMapField(s);
                myMapField.datasource = tablefield.getTableName() + "." + tablefield.name;
                myMapField.datatable = cmbTable.SelectedItem.ToString();
                // Primary-key columns become read-only fields.
                if (tablefield.pk)
                    myMapField.@readonly = true;
                myMapField.title = txtLabel.Text;
                myMapField.id = tablefield.getTableName()+"."+txtLabel.Text;

                // Special functionality based on type upon add
                MapTabFieldsControl.specialtyFieldChanges(myMapField, s);
 
                this.lstFieldsToAdd.Items.Add(myMapField);
            }
            catch (Exception e) {
                ErrorHandler.handleError(e);
            }
        }

        private void btnAddField_Click(object sender, EventArgs e)
        {
            btnAddField.Text = "Add Another";
            addField();
            this.btnAddClose.Enabled = true;
            btnAddField.Enabled = false;
            this.txtLabel.Text = "";
            // Moving to the next column refills the label and re-enables Add, so consecutive
            // columns can be added quickly; on the last column the selection stays put.
            if (lstFields.SelectedIndex != lstFields.Items.Count - 1)
                lstFields.SelectedIndex = lstFields.SelectedIndex + 1;
        }

        private void btnAddClose_Click(object sender, EventArgs e)
        {
            // The OK result ends ShowDialog in FieldWizard, which then reads getFields. The form
            // is only hidden, so the static instance can be shown again.
            DialogResult = DialogResult.OK;
            propertyGrid2.SelectedObject = null;
            this.Hide();
        }

        static NewFieldWizard wiz = null;

        bool multifield;

        private void NewFieldWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks only when the user closes the dialog with fields still queued; choosing Cancel
            // keeps it open.
            if (e.CloseReason == CloseReason.UserClosing)
            if (lstFieldsToAdd.Items.Count > 0)
            {
                DialogResult dr = MessageBox.Show("Discard all fields and close the wizard?", "", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.Cancel)
                    e.Cancel = true;
            }
        }

        private void btnRemoveField_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the selected queued field; any exception here is logged rather than
                // reported to the user.
                this.lstFieldsToAdd.Items.RemoveAt(lstFieldsToAdd.SelectedIndex);
            }
            catch (Exception x)
            {
                Logger.log("Error removing fields", x);
           }

        }

        private void lstFieldsToAdd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Remove is available only while a queued field is selected.
            this.btnRemoveField.Enabled = (lstFieldsToAdd.SelectedIndex != -1);
        }

        /// <summary>
        /// Metadata column found by the last lookup; null means no column has been resolved, and
        /// addField then adds nothing.
        /// </summary>
        private mapTableField tablefield = null;
    }
}
