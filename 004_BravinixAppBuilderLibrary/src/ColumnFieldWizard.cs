/*
 * Lets the user edit the properties of one grid column in a small dialog. The three-argument
 * constructor stores the property wrapper, the new column and the descriptor. It then puts a
 * MapColumnProperty around the new column into the property grid, so edits go to that wrapper as
 * they are made. The Ok button only closes the form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Bravinix.ProjectObjectModel;

using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public class ColumnFieldWizard : System.Windows.Forms.Form
    {
        private IMapPropertyInterface property;
        private mapColumn newcol;
        private PropertyDescriptor propertydesc;

        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PropertyGrid propertyGrid2;
        private Infragistics.Win.Misc.UltraButton btnOk;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ColumnFieldWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent has created propertyGrid2
        /// before it is assigned. The cast below throws if property.GetMapObject() is not a
        /// mapGrid.
        /// </summary>
        public ColumnFieldWizard(IMapPropertyInterface property, mapColumn newcol, PropertyDescriptor propertydesc)
            : this()
        {
            this.property = property;
            this.newcol = newcol;
            this.propertydesc = propertydesc;

            mapGrid grid = (mapGrid)this.property.GetMapObject();
            mapColumn[] columns = grid.columns; //all the availble columns

            propertyGrid2.SelectedObject = new MapColumnProperty(newcol, true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnFieldWizard));
            this.label7 = new System.Windows.Forms.Label();
            this.propertyGrid2 = new System.Windows.Forms.PropertyGrid();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(181, 13);
            this.label7.TabIndex = 99;
            this.label7.Text = "Set the properties for this grid column";
            // 
            // propertyGrid2
            // 
            this.propertyGrid2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid2.HelpVisible = false;
            this.propertyGrid2.Location = new System.Drawing.Point(25, 46);
            this.propertyGrid2.Name = "propertyGrid2";
            this.propertyGrid2.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid2.Size = new System.Drawing.Size(603, 143);
            this.propertyGrid2.TabIndex = 98;
            this.propertyGrid2.ToolbarVisible = false;
            // 
            // btnOk
            // 
            appearance3.BackColor = System.Drawing.Color.LightGray;
            appearance3.BorderColor = System.Drawing.Color.DarkGray;
            appearance3.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnOk.Appearance = appearance3;
            this.btnOk.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnOk.Location = new System.Drawing.Point(562, 195);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(66, 23);
            this.btnOk.TabIndex = 100;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ColumnFieldWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(643, 230);
            this.ControlBox = false;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.propertyGrid2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ColumnFieldWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ColumnFieldWizard";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The form has no control box, so this button is the only close control on it. Close
            // sets no DialogResult.
            this.Close();
        }
    }
}
