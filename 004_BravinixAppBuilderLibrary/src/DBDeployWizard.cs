/*
 * Runs a two-page wizard dialog that edits the deploy settings of one project. The constructor
 * builds the form, keeps the project reference and sets the title, then adds a host server page
 * and a database page. Both pages are built around the same project object, so their edits land on
 * one shared instance.
 */
namespace Bravinix.AppBuilder.Library
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using Wizard.UI;
    using Bravinix.ProjectObjectModel;
    using Bravinix.Utils;


    public class DBDeployWizard : WizardSheet
    {
        private System.ComponentModel.IContainer components;
        private mapProject mapProjectRef;

        #region InitializeComponent
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishWizard));
            this.SuspendLayout();
            //
            // Wizard

            this.AcceptButton = this.nextButton;
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SimWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }
        #endregion

        public DBDeployWizard(mapProject _mapProject)
        {
            InitializeComponent();

            this.mapProjectRef = _mapProject;
            
            this.Text = WhiteLabel.productName + " - Set deploy configuration";

            // Added before the database page. Its title "Host Server" is the label passed
            // alongside the page.
            AddPage(new DataServerSettings(mapProjectRef), "Host Server");

            AddPage(new DataBaseSettingsPage(mapProjectRef,false), "Database");
        }


        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

    }
}
