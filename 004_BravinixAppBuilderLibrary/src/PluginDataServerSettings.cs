/*
 * Wizard page that edits the properties of the selected deployment's data connector through a
 * PluginPropertyEditor. Each time the page is activated, it loads the editor from the project's
 * selected deployment. If init returns false, a 100 ms timer fires once and moves the wizard on,
 * so the jump happens after SetActive has returned. Next submits the editor's values. Finish sets
 * the wizard's finish flag and goes through the Next button path. getRedirectPage asks to skip
 * ahead when no connector class is set.
 */
using System;
using Wizard.UI;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Bravinix.Config;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// Wizard page for editing the properties of the selected deployment's
	/// custom data connector. The page is skipped when there is nothing to edit.
	/// </summary>
	public class PluginDataServerSettings : Wizard.UI.InternalWizardPage
	{
        /// <summary>
        /// Used once per activation: tmr_Tick disables it before moving the wizard on.
        /// </summary>
        System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();

        public mapProject m_project;
     private mapDeploy modeDeploy;
        private ToolTip toolTip1;
     private PluginPropertyEditor pluginPropertyEditor1;
     private IContainer components;

	
      public PluginDataServerSettings(mapProject _mapProject)
      {
          InitializeComponent();
          tmr.Tick += new EventHandler(tmr_Tick);
          tmr.Interval = 100;
          this.m_project = _mapProject;
          SetActive += new WizardSetActiveEventHandler(PluginDataServerSettings_SetActive);
          WizardNext += new WizardPageEventHandler(PluginDataServerSettings_WizardNext);
          WizardFinish += new WizardFinishEventHandler(PluginDataServerSettings_WizardFinish);
      }
      #region page checks...
      void tmr_Tick(Object sender, EventArgs e)
      {
          try
          {
              // Disabled first, so each Start moves the wizard on only once.
              tmr.Enabled = false;

              this.GetWizard().GotoNextPage();

          }
          catch (Exception exc)
          {
              ErrorHandler.handleError(exc);
          }
      }
      /// <summary>
      /// Always returns null and only changes gotonext. It is set to true when dbserverclass is
      /// empty, or when Finish was pressed while moving forward. In every other case gotonext and
      /// gotoprev keep the values the caller passed.
      /// </summary>
      public override string getRedirectPage(ref bool gotoprev, ref bool gotonext, bool finishPressed, bool movingforward)
      {
          //no custom data connector selected. No configuration required.
          if (this.m_project.selectedDeploy.dbserverclass == "")
          {
            gotonext = true;
            return null;
          }
          if (this.CheckOk())
          {
              if (finishPressed)
              {
                  if (movingforward)
                      gotonext = true;
              }
          }
          return null;
      }
      private void PluginDataServerSettings_WizardFinish(object sender, WizardFinishEventArgs e)
      {
          // finishPressed is set before nextButton_Click, so the flag is already in place when the
          // Next handling runs.
          e.Next = true;
          GetWizard().finishPressed = true;
          GetWizard().nextButton_Click(null, null);
      }

        private void PluginDataServerSettings_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            EnableCancelButton(true);
             
            SetWizardButtons(WizardButtons.Next | WizardButtons.Back);
            // Read again on every activation, so a deployment chosen on an earlier page is picked
            // up.
            this.modeDeploy = this.m_project.selectedDeploy;
           
            // A false result means there is nothing to edit for this deployment, so the timer
            // skips the page instead of waiting for the user.
            bool res = this.pluginPropertyEditor1.init(this.modeDeploy);
            if (res == false)
            {
                tmr.Start();
            }
        }

        private void PluginDataServerSettings_WizardNext(object sender, WizardPageEventArgs e)
        {
            // Writes the edited values when the page is left through Next.
            this.pluginPropertyEditor1.Submit();
        }

        private bool CheckOk()
        {
            return true;
        }
        #endregion

		#region Component Designer generated code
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pluginPropertyEditor1 = new Bravinix.AppBuilder.Library.PluginPropertyEditor();
            this.SuspendLayout();
            // 
            // banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = " Please enter values for the Custom Data Connector properties";
            this.Banner.Title = "Custom Data Connector Settings";
            // 
            // pluginPropertyEditor1
            // 
            this.pluginPropertyEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pluginPropertyEditor1.BackColor = System.Drawing.Color.White;
            this.pluginPropertyEditor1.Location = new System.Drawing.Point(3, 70);
            this.pluginPropertyEditor1.Name = "pluginPropertyEditor1";
            this.pluginPropertyEditor1.Size = new System.Drawing.Size(704, 404);
            this.pluginPropertyEditor1.TabIndex = 1;
            // 
            // PluginDataServerSettings
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pluginPropertyEditor1);
            this.Name = "PluginDataServerSettings";
            this.Size = new System.Drawing.Size(710, 474);
            this.Controls.SetChildIndex(this.pluginPropertyEditor1, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
