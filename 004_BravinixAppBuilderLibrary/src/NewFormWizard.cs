/*
 * A modal dialog that adds a form to a grid and can append menu items that open it through a
 * ShowScreen action. The form is either built empty by newForm or passed in as a copy. The
 * constructor fills the bind types and the grid's form ids, keeping the combo's indices matched to
 * grid.forms for btnOk_Click. On OK the grid's forms and menu arrays are replaced with extended
 * ones, and DialogResult closes the dialog. Afterwards the caller reads NeedsForm and getOption,
 * which is null when only menus were added.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Bravinix.ProjectObjectModel;

    /// <summary>
    /// Adds a form to a grid, or a copy of one of its forms, together with the menu items that
    /// open it from the grid. It can also add only the menu items, for a form the grid already
    /// has; NeedsForm then is false.
    /// </summary>
    public class NewFormWizard : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton rdoNewForm;
        private System.Windows.Forms.RadioButton rdoExisting;
        private System.Windows.Forms.ComboBox cmbForms;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbBindType;
        private System.Windows.Forms.CheckBox chkContextMenu;
        private System.Windows.Forms.CheckBox chkActionMenu;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// The grid that receives the new form and menu items.
        /// </summary>
        private mapGrid grid;
        /// <summary>
        /// Null unless the copy constructor was used.
        /// </summary>
        private mapOption copy;
        /// <summary>
        /// Set only when OK creates a form.
        /// </summary>
        private mapOption option;

        public NewFormWizard(mapGrid grid)
        {
            InitializeComponent();
            this.grid = grid;
            // The items are boxed enum values that btnOk_Click casts back, and index 0 makes
            // Insert the default.
            cmbBindType.Items.AddRange(new object[] { mapDataBindType.Insert, mapDataBindType.Update, mapDataBindType.Copy, mapDataBindType.none });
            cmbBindType.SelectedIndex = 0;
            if (grid.forms != null)
            {
                // Added in the order of grid.forms, so a combo index is also an index into that
                // array.
                foreach (mapOption form in grid.forms)
                    cmbForms.Items.Add(form.id);
            }
            // The existing-form mode is offered only when the grid has at least one form.
            rdoExisting.Enabled = cmbForms.Items.Count > 0;
            rdoNewForm.Checked = true;
        }

        /// <summary>
        /// The copy is already parented to the grid but not yet in its forms; OK names it and adds
        /// it.
        /// </summary>
        public NewFormWizard(mapGrid grid, mapOption copy)
            : this(grid)
        {
            this.copy = copy;
            Text = "Copy Form";
            // A copy always creates a form, so the existing-form choice is hidden.
            rdoExisting.Visible = false;
            cmbForms.Visible = false;
            // For a copy of "edit" the suggested name is "editCopy".
            txtName.Text = copy.id + "Copy";
        }

        public bool NeedsForm
        {
            get { return !rdoExisting.Checked; }
        }

        public mapOption getOption()
        {
            return option;
        }

        /// <summary>
        /// Appends to menus an item labelled label that shows form (as "Form: id") in the given
        /// bind mode.
        /// </summary>
        public static void addMenuItem(string label, List<mapMenuItem> menus, mapOption form, mapDataBindType bindtype, bool isdefault, bool selectionrequired)
        {
            // Builds an Action item holding one ShowScreen action, with isdefault and
            // selectionrequired taken as given.
            mapMenuItem item = new mapMenuItem();
            item.menutype = mapMenuItemTypes.Action;
            item.label = label;
            item.showif = mapMenuItemShowTypes.always;
            item.isdefault = isdefault;
            item.selectionrequired = selectionrequired;
            item.menuactions = new mapAction[1];
            item.menuactions[0] = new mapAction();
            item.menuactions[0].action = mapActionTypes.ShowScreen;
            item.menuactions[0].actionstring = "Form: " + form.id;
            item.menuactions[0].databindtype = bindtype;
            menus.Add(item);
        }

        private void rdoExisting_CheckedChanged(object sender, EventArgs e)
        {
            cmbForms.Enabled = rdoExisting.Checked;
            txtName.Enabled = !rdoExisting.Checked;
            // Entering existing mode selects the first form, so btnOk_Click gets a valid index.
            if (rdoExisting.Checked && cmbForms.SelectedIndex == -1)
                cmbForms.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            mapOption target;
            if (rdoExisting.Checked)
            {
                target = grid.forms[cmbForms.SelectedIndex];
            }
            else
            {
                // Validation failures show a message and return without setting DialogResult, so
                // the dialog stays open.
                if (name == "")
                {
                    MessageBox.Show("Please enter a form name");
                    return;
                }
                if (grid.forms != null)
                {
                    foreach (mapOption form in grid.forms)
                    {
                        // Ids are compared exactly, so "Edit" and "edit" count as different forms.
                        if (form.id == name)
                        {
                            MessageBox.Show("The grid already has a form " + name);
                            return;
                        }
                    }
                }
                // A copied form takes the typed name as both its name and its id, replacing its
                // old id.
                option = copy != null ? copy : newForm(name);
                option.name = name;
                option.id = name;
                grid.forms = mapArrays.InsertAtEnd<mapOption>(grid.forms, option);
                option.setParentReferences(grid);
                target = option;
            }

            // The cast holds because every item added in the constructor is a mapDataBindType.
            mapDataBindType bindtype = (mapDataBindType)cmbBindType.SelectedItem;
            // The two menus each get their own new item.
            if (chkContextMenu.Checked)
                grid.contextmenus = addMenu(grid.contextmenus, target, bindtype);
            if (chkActionMenu.Checked)
                grid.menuitems = addMenu(grid.menuitems, target, bindtype);
            DialogResult = DialogResult.OK;
        }

        private mapMenuItem[] addMenu(mapMenuItem[] items, mapOption form, mapDataBindType bindtype)
        {
            // A null array is treated as empty, and the list is built from a copy, so the original
            // array is not modified.
            List<mapMenuItem> menus = items == null ? new List<mapMenuItem>() : new List<mapMenuItem>(items);
            addMenuItem(form.id, menus, form, bindtype, false, false);
            // Only the appended item is given parent references.
            menus[menus.Count - 1].setParentReferences(grid);
            return menus.ToArray();
        }

        /// <summary>
        /// An empty form with one tab, a header and the usual Save / Discard / Close menu.
        /// </summary>
        private mapOption newForm(string name)
        {
            mapOption form = new mapOption();
            form.setParentReferences(grid);
            form.tabs = new mapTabs();
            form.tabs.setParentReferences(form);
            // The tabs object is created and parented first because it is passed to
            // mapMenuItem.init.
            form.escapemenus = mapMenuItem.init(form.tabs);
            form.tabs.tab = new mapTab[1] { new mapTab() };
            form.tabs.tab[0].name = "tab1";
            form.tabs.tab[0].fields = new mapFields();
            // The header is created by the project, using the form's name.
            form.tabs.header = grid.project.createDefaultHeader(name);
            return form;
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
            this.rdoNewForm = new System.Windows.Forms.RadioButton();
            this.rdoExisting = new System.Windows.Forms.RadioButton();
            this.cmbForms = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbBindType = new System.Windows.Forms.ComboBox();
            this.chkContextMenu = new System.Windows.Forms.CheckBox();
            this.chkActionMenu = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rdoNewForm
            // 
            this.rdoNewForm.Location = new System.Drawing.Point(12, 12);
            this.rdoNewForm.Name = "rdoNewForm";
            this.rdoNewForm.Size = new System.Drawing.Size(300, 17);
            this.rdoNewForm.TabIndex = 0;
            this.rdoNewForm.Text = "Create a new form";
            this.rdoNewForm.UseVisualStyleBackColor = true;
            // 
            // rdoExisting
            // 
            this.rdoExisting.Location = new System.Drawing.Point(12, 35);
            this.rdoExisting.Name = "rdoExisting";
            this.rdoExisting.Size = new System.Drawing.Size(170, 17);
            this.rdoExisting.TabIndex = 1;
            this.rdoExisting.Text = "Add menus for existing form";
            this.rdoExisting.UseVisualStyleBackColor = true;
            this.rdoExisting.CheckedChanged += new System.EventHandler(this.rdoExisting_CheckedChanged);
            // 
            // cmbForms
            // 
            this.cmbForms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbForms.Enabled = false;
            this.cmbForms.Location = new System.Drawing.Point(188, 33);
            this.cmbForms.Name = "cmbForms";
            this.cmbForms.Size = new System.Drawing.Size(144, 21);
            this.cmbForms.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Form name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(98, 65);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(234, 20);
            this.txtName.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Opens record";
            // 
            // cmbBindType
            // 
            this.cmbBindType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBindType.Location = new System.Drawing.Point(98, 93);
            this.cmbBindType.Name = "cmbBindType";
            this.cmbBindType.Size = new System.Drawing.Size(234, 21);
            this.cmbBindType.TabIndex = 6;
            // 
            // chkContextMenu
            // 
            this.chkContextMenu.Checked = true;
            this.chkContextMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkContextMenu.Location = new System.Drawing.Point(12, 124);
            this.chkContextMenu.Name = "chkContextMenu";
            this.chkContextMenu.Size = new System.Drawing.Size(320, 17);
            this.chkContextMenu.TabIndex = 7;
            this.chkContextMenu.Text = "Add a menu item to the grid's context menu";
            this.chkContextMenu.UseVisualStyleBackColor = true;
            // 
            // chkActionMenu
            // 
            this.chkActionMenu.Location = new System.Drawing.Point(12, 147);
            this.chkActionMenu.Name = "chkActionMenu";
            this.chkActionMenu.Size = new System.Drawing.Size(320, 17);
            this.chkActionMenu.TabIndex = 8;
            this.chkActionMenu.Text = "Add a menu item to the grid's click menu";
            this.chkActionMenu.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(176, 178);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(257, 178);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // NewFormWizard
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 212);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkActionMenu);
            this.Controls.Add(this.chkContextMenu);
            this.Controls.Add(this.cmbBindType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbForms);
            this.Controls.Add(this.rdoExisting);
            this.Controls.Add(this.rdoNewForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewFormWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Form";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
