/*
 * Shows every script gathered from a project or an application as a sorted list in a child window
 * of the script editor. Double-clicking a script asks the editor container to open it, and closing
 * the window tells the container that the list is gone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class frmScriptList : Form
    {
        private System.ComponentModel.IContainer components;
        ScriptEditorMdiContainer mdiParent;
        ListBox lstScripts;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(179, 541);
            this.MinimizeBox = false;
            this.Name = "frmScriptList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "All Scripts";

            this.ResumeLayout(false);
        }

        #endregion

        bool loading = true;
        /// <summary>
        /// Scripts are collected by scriptlistparent.getScripts into a list, then loaded into a
        /// listbox created in code and docked to fill the form.
        /// </summary>
        public frmScriptList(ScriptEditorMdiContainer mdiParent, mapScript selected, mapObject scriptlistparent)
        {
            //This call is required by the Windows Designer.
            InitializeComponent();

            this.mdiParent = mdiParent;
            List<mapScript> scripts = new List<mapScript>();
            scriptlistparent.getScripts(scripts);
            this.BringToFront();
            loading = false;
            lstScripts = new ListBox();
            this.Controls.Add(lstScripts);
            lstScripts.Dock = DockStyle.Fill;
            lstScripts.Location = new System.Drawing.Point(0, 0);
            lstScripts.Items.AddRange(scripts.ToArray());
            lstScripts.DoubleClick += new EventHandler(lstScripts_DoubleClick);
            lstScripts.BorderStyle = BorderStyle.None;
            lstScripts.SelectedValue = selected;
            lstScripts.Sorted = true;

            int itemHeight = lstScripts.ItemHeight;
            // The window height fits all items plus 50 pixels; for example, 10 scripts at an item
            // height of 13 give 180.
            this.Height = lstScripts.Items.Count * itemHeight + 50;


            this.MinimizeBox = true;
            // The title says "App" when the parent is a mapApplication and "Project" for any other
            // object.
            this.Text = "All " + ((scriptlistparent is mapApplication)?"App":"Project") + " Scripts";
        }

        private frmScriptList()
        {
            InitializeComponent();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // The container is told only after the base close handling has run.
            mdiParent.closedScriptList();
        }

        void lstScripts_DoubleClick(object sender, EventArgs e)
        {
            // Only acts on a real selection, and only once construction has finished.
            if (!loading && lstScripts.SelectedItem != null)
            {
                mapScript script = (mapScript)lstScripts.SelectedItem;
                mdiParent.OpenFile(script);
            }
        }
    }
}
