/*
 * Lets the user edit the fields of the first secondary table in the metadata given to init,
 * through an embedded fields editor. init must run before the page is activated, because
 * activation reads that table from the stored metadata. The Next button is enabled or disabled
 * both when the page activates and whenever the editor raises updateButtons. Moving forward checks
 * the grid and saves it only if the check passes.
 */
using Wizard.UI;
using Bravinix.DBMetadata;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms;


namespace Bravinix.AppBuilder.Library
{
    public class SelectTableFieldsPage : InternalWizardPage
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			this.editDbFieldsControl1 = new Bravinix.AppBuilder.Library.EditDbFieldsControl();
			this.SuspendLayout();
			// 
			// Banner
			// 
			this.Banner.BackColor = System.Drawing.Color.LightGray;
			this.Banner.Size = new System.Drawing.Size(819, 64);
			this.Banner.Subtitle = "Step 4, Select the fields that will be used by this application, and select the p" +
				"rimary key for this table. Check \'Update\' for any field that will be updated by" +
				" the device";
			this.Banner.Title = "Select Fields";
			// 
			// editDbFieldsControl1
			// 
			this.editDbFieldsControl1.BackColor = System.Drawing.Color.White;
			this.editDbFieldsControl1.Changed = false;
			this.editDbFieldsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editDbFieldsControl1.Location = new System.Drawing.Point(0, 0);
			this.editDbFieldsControl1.Name = "editDbFieldsControl1";
			this.editDbFieldsControl1.Padding = new System.Windows.Forms.Padding(0, 65, 0, 0);
			this.editDbFieldsControl1.showingSql = false;
			this.editDbFieldsControl1.Size = new System.Drawing.Size(819, 598);
			this.editDbFieldsControl1.TabIndex = 1;
			// 
			// SelectTableFieldsPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.editDbFieldsControl1);
			this.Name = "SelectTableFieldsPage";
			this.Size = new System.Drawing.Size(819, 598);
			this.Controls.SetChildIndex(this.editDbFieldsControl1, 0);
			this.Controls.SetChildIndex(this.Banner, 0);
			this.ResumeLayout(false);

		}
		private EditDbFieldsControl editDbFieldsControl1;

        public SelectTableFieldsPage()
        {
            InitializeComponent();

            editDbFieldsControl1.updateButtons += new EditDbFieldsControl.updateButtonsHandler(editDbFieldsControl1_updateButtons);

            SetActive += new WizardSetActiveEventHandler(SelectTableFieldsPage_SetActive);
            WizardNext += new WizardPageEventHandler(SelectTableFieldsPage_WizardNext);
          
        }

        void SelectTableFieldsPage_WizardNext(object sender, WizardPageEventArgs e)
        {
            
             // A failed check cancels the navigation event and returns, so saveGridContents only
             // ever runs on a grid that passed the check.
             if (!editDbFieldsControl1.check())
             {
                 MessageBox.Show("Please fix the problems first; click on the Problems tab");
                 e.Cancel = true;
                 return;
             }
             editDbFieldsControl1.saveGridContents();
            
            
        }

        public override string getPostRedirectPage(bool finishPressed, bool movingForward)
        {

            // Only the first secondary table is examined. An empty name, or a derived table with
            // null query SQL, redirects to ApplicationsWizardPage when moving forward or
            // SelectMainTablePage when moving back. Otherwise null is returned.
            if (mapObject.IsEmpty(metadata.secondarytables[0].name) ||
                (metadata.secondarytables[0].metatabletype == metatabletypes.derived &&
                metadata.secondarytables[0].querysql == null))    
            {
                return movingForward ? "ApplicationsWizardPage" : "SelectMainTablePage";
                
            }
            

            return null;

        }

        void SelectTableFieldsPage_SetActive(object sender, WizardSetActiveEventArgs e)
        { 
            
            // The editor is reinitialised on every activation. Next stays disabled while the
            // table's field list is empty.
            editDbFieldsControl1.init(metadata, metadata.secondarytables[0], tableTypes.ttsecondaryTable, true);
            if (!mapObject.IsEmpty(metadata.secondarytables[0].fields))
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            }
            else
            {
                SetWizardButtons(WizardButtons.Back);
                }

        }

        /// <summary>
        /// The editor reports whether its contents are acceptable through ok. Back is enabled in
        /// both branches.
        /// </summary>
        void  editDbFieldsControl1_updateButtons(bool ok)
        {
            if (ok)
            {
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            }
            else
            {
                SetWizardButtons(WizardButtons.Back);
                }
           }

        private mapMetaData metadata;
        
        /// <summary>
        /// The metadata is only stored here. SetActive and getPostRedirectPage index its
        /// secondarytables without checks.
        /// </summary>
        public void init(mapMetaData metadata)
        {
            this.metadata = metadata;
          
        }
    }
}
