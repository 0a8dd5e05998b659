using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
/// <summary>
/// Summary description for SimWizard.
/// </summary>
public class SimWizard : WizardSheet
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	private mapProject mapProjectRef;
	
	public SimWizard(mapProject _mapProject)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		
		mapProjectRef = _mapProject;
		
		this.Text = WhiteLabel.productName + " - Publish";
		
		// With no deploy settings the user is warned and the constructor returns, so the sheet
		// gets no pages.
		if(_mapProject.selectedDeploy == null)
		{
			MessageBox.Show("No deploy settings");
			return;
		}

			base.AddPage(new CompletePublish(mapProjectRef, false), "Publish");
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// components is disposed only on an explicit Dispose; base cleanup always runs.
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishWizard));
        this.SuspendLayout();
        // 
        // SimWizard
        // 
        this.AcceptButton = this.nextButton;
        this.ClientSize = new System.Drawing.Size(384, 147);
        this.ControlBox = false;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "SimWizard";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.ResumeLayout(false);
	}
	#endregion
}
}
