using Wizard.UI;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
/// <summary>
/// The publish wizard: host server, database, plugin data connector, push and script debug
/// settings of the selected deploy, then the publish itself. Each settings page's Finish runs on
/// through the pages after it, so Finish on any page publishes with the settings as they are.
/// </summary>
public class PublishWizard : WizardSheet
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	private mapProject mapProjectRef;

	public PublishWizard(mapProject _mapProject)
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		mapProjectRef = _mapProject;

		this.Text = WhiteLabel.productName + " - Publish";

		// The pages are reached by these names (CompletePublish goes back to "DataServerSettings").
		AddPage(new DataServerSettings(mapProjectRef), "DataServerSettings");
		AddPage(new DataBaseSettingsPage(mapProjectRef), "DataBaseSettingsPage");
		AddPage(new PluginDataServerSettings(mapProjectRef), "PluginDataServerSettings");
		AddPage(new PushSettingsPage(mapProjectRef), "PushSettingsPage");
		AddPage(new ScriptDebugPage(mapProjectRef), "ScriptDebugPage");
		AddPage(new CompletePublish(mapProjectRef, true), "CompletePublish");
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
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
        // PublishWizard
        // 
        this.AcceptButton = this.nextButton;
        this.ClientSize = new System.Drawing.Size(384, 147);
        this.ControlBox = false;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "PublishWizard";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.ResumeLayout(false);
	}
	#endregion
}
}
