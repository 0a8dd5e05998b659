/*
 * Lets the user edit an ordered array of mapAction items, one MapActionControl per action, stacked
 * inside pnlConditions with the "Add Action" panel always kept last. init stores the array and
 * builds the controls. Add, move and delete events replace the array with the one mapArrays
 * returns and then re-run LayoutPanel. OK validates every action and closes only when no errors
 * are found. Callers read the edited array back through getActions.
 */
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    public partial class ActionArrayEditDialog : Form
    {
        /// <summary>
        /// The current action array. Add, move and delete each replace this reference, so it can
        /// differ from the array passed to init.
        /// </summary>
        Bravinix.ProjectObjectModel.mapAction[] item;
        Bravinix.ProjectObjectModel.mapObject menuparent;

        public ActionArrayEditDialog()
        {
            InitializeComponent();
        }

        bool loading;

        public void init(Bravinix.ProjectObjectModel.mapAction[] item_, 
                        Bravinix.ProjectObjectModel.mapObject menuparent,
                        string title)
        {
            loading = true;
            this.Text = title;
            item = item_;
            this.menuparent = menuparent;

            this.SuspendLayout();

            pnlConditions.Controls.Clear();

            // With no array supplied, the dialog starts with one blank action already linked to
            // menuparent, so there is always something to edit.
            if (item == null)
            {
                item = new mapAction[] { new mapAction() };
                item[0].setParentReferences(menuparent);
            }

            loadActions();

            this.ResumeLayout();

            LayoutPanel();
            loading = false;
        }

        /// <summary>
        /// Rebuilds every row control. Each control is given its index, the array length and
        /// whether it comes first, so any reorder needs a full rebuild. pnlNewCondition is added
        /// back last because LayoutPanel treats the final control as the add panel.
        /// </summary>
        void loadActions()
        {
            pnlConditions.Controls.Clear();

            bool isfirst = true;
            int ctr = 0;

            MapActionControl ctl;
            foreach (Bravinix.ProjectObjectModel.mapAction m in item)
            {
                ctl = new MapActionControl();
                pnlConditions.Controls.Add(ctl);
                ctl.init(m, isfirst, menuparent, ctr, item.Length, false);
                ctl.ItemDeleted += ctl_ItemDeleted;
                ctl.Width = this.Width - 200;
                ctl.Left = 0;
                ctl.ItemMoved += ctl_ItemMoved;
                isfirst = false;
                ctr++;
            }
            pnlConditions.Controls.Add(pnlNewCondition);
        }

        void ctl_ItemMoved(Bravinix.ProjectObjectModel.mapAction action, bool up)
        {
            // Move returns a new array, so the stored reference is replaced before the rows are
            // rebuilt in the new order.
            item = (mapAction[])mapArrays.Move(item, action, up);

            loadActions();
            LayoutPanel();
        }

        public Bravinix.ProjectObjectModel.mapAction[] getActions()
        {
            return item;
        }

        /// <summary>
        /// Only the deleted row's control is removed here. The other rows are not rebuilt.
        /// </summary>
        void ctl_ItemDeleted(Bravinix.ProjectObjectModel.mapAction action, MapActionControl ctl)
        {
            item = (mapAction[])mapArrays.RemoveItem(item, action);
            pnlConditions.Controls.Remove(ctl);
            LayoutPanel();
        }



        private void btnNewCondition_Click(object sender, EventArgs e)
        {
            try
            {
                mapAction action = new mapAction();
                action.setParentReferences(menuparent);
                item = (mapAction[])mapArrays.InsertAtEnd(item, action);
                loadActions();

                this.LayoutPanel();

                this.Refresh();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Stacks the rows top to bottom with a 4-pixel gap and places the add panel under them. It
        /// then sizes the form: the panel's bottom, capped at 531, plus a margin for the OK button.
        /// </summary>
        void LayoutPanel()
        {
            int x = 0;
            int y = 0;

            int newwidth = this.Width - pnlConditions.Left - 20;

            // Stops one short of the end because the last control is pnlNewCondition, which is
            // placed separately below.
            for (int i = 0; i < pnlConditions.Controls.Count - 1; i++)
            {
                Control c = pnlConditions.Controls[i];
                c.Location = new Point(x, y);
                y = y + c.Height + 4;
                c.Width = newwidth;
            }
            pnlNewCondition.Location = new Point(x, y);

            pnlConditions.Size = new Size(this.Width - pnlConditions.Left + 20, pnlNewCondition.Bottom + 50);

            int struts = 60;
            // For example, with btnOk.Top 230, a panel bottom of 201 and a button height of 28,
            // struts = 29 + 28 + 50 = 107.
            if (btnOk.Top > pnlConditions.Bottom)
                struts = btnOk.Top - pnlConditions.Bottom + btnOk.Height + 50;

            int ff = Math.Min(pnlConditions.Bottom, 531);

            this.Height = ff + struts;

            this.PerformLayout();
        }



        private void pnlConditions_Resize(object sender, EventArgs e)
        {
            try
            {
                this.LayoutPanel();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void FieldActionTriggerControl_Resize(object sender, EventArgs e)
        {
            try
            {
                this.LayoutPanel();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            bool fOk = true;

            List<CheckError> l = new List<CheckError>();
            foreach (mapAction a in item)
            {
                // Check returns true when it adds errors to l. Errors from all actions are
                // gathered into one list before any message is shown.
                if (a.Check(l, false) == true)
                    fOk = false;
            }

            if (fOk)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                string s = "Please correct these errors:\r\n";
                foreach (CheckError x in l)
                    s += x.ToString() + "\r\n";
                MessageBox.Show(s);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

    }
}
