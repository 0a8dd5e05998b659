/*
 * Dialog that adds a ready-made sort or filter menu to a grid column's menu items. The
 * three-argument constructor stores the column's property wrapper, the new menu item and the grid
 * property being edited, and btnOk_Click reads all three. The button reads Cancel until either
 * radio button is checked, when it becomes Ok.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;
using Bravinix.AppBuilder.Library.Properties;

namespace Bravinix.AppBuilder.Library
{
    public partial class ColumnMenuItemWizard : Form
    {

        #region ColumnMenuItem Wizard Properties
        private IMapPropertyInterface property = null;
        private mapMenuItem newmenu = null;
        private PropertyDescriptor propertydesc = null;


        #endregion

        #region Constructors

        public ColumnMenuItemWizard()
        {
            InitializeComponent();
        }

        public ColumnMenuItemWizard(IMapPropertyInterface property, mapMenuItem newmenu, PropertyDescriptor propertydesc)
            : this()
        {
            this.property = property;
            this.newmenu = newmenu;
            this.propertydesc = propertydesc;
	    }

        #endregion

        #region Methods

        private void btnOk_Click(object sender, EventArgs e)
        {
            mapColumn mapcolumn = ((mapColumn)property.GetMapObject());
            mapMenuItem[] menuitems = null;

            // The descriptor's name selects which column array is extended. Any other name leaves
            // menuitems null, and nothing is stored back.
            if (propertydesc.Name == "contextmenuitems")
                menuitems = mapcolumn.contextmenus;
            else if (propertydesc.Name == "OnClickMenuItems")
                menuitems = mapcolumn.menuitems;

            // Filter is tested before sort. With neither checked, the dialog closes and the column
            // is left untouched.
            if (chkFilter.Checked)
                     menuitems = mapcolumn.addFilterMenu(menuitems, newmenu);
            else if (chkSort.Checked)
                menuitems = mapcolumn.addSortMenu(menuitems, newmenu);
            else
            {
                this.Close();
                return;
            }

            // The add methods return an array, so it is written back to the same member it was
            // read from.
            if (propertydesc.Name == "contextmenuitems")
                mapcolumn.contextmenus = menuitems;
            else if (propertydesc.Name == "OnClickMenuItems")
                mapcolumn.menuitems = menuitems;

            this.Close();
        }

        private void chkSort_CheckedChanged(object sender, EventArgs e)
        {
            this.btnOk.Text = "Ok";
        }

        private void chkFilter_CheckedChanged(object sender, EventArgs e)
        {
            this.btnOk.Text = "Ok";
        }


        #endregion

    }
}
