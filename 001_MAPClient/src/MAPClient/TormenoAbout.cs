/*
 * Shows a modal About dialog: a label with the runtime version and a read-only multiline text box
 * filled with application, system and device details. A Support menu built from parallel text and
 * handler arrays can append log text to that box or close the dialog. ShowAbout is the only way to
 * open it, because the constructor is private.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MAPClient {
    public class TormenoAbout : Form {
        private System.ComponentModel.IContainer components;
        private Label lblVer;
        private MainMenu mainMenu;
        private TextBox txtBoxDetailInfo;

        private void InitializeComponent() {
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.lblVer = new System.Windows.Forms.Label();
            this.txtBoxDetailInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblVer
            // 
            this.lblVer.Location = new System.Drawing.Point(3, 15);
            this.lblVer.Name = "lblVer";
            this.lblVer.Size = new System.Drawing.Size(215, 20);
            this.lblVer.Text = "label1";
            // 
            // txtBoxDetailInfo
            // 
            this.txtBoxDetailInfo.Location = new System.Drawing.Point(0, 38);
            this.txtBoxDetailInfo.Multiline = true;
            this.txtBoxDetailInfo.Name = "txtBoxDetailInfo";
            this.txtBoxDetailInfo.ReadOnly = true;
            this.txtBoxDetailInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtBoxDetailInfo.Size = new System.Drawing.Size(240, 227);
            this.txtBoxDetailInfo.TabIndex = 30;
            this.txtBoxDetailInfo.TabStop = false;
            this.txtBoxDetailInfo.Text = "Description";
            // 
            // TormenoAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.txtBoxDetailInfo);
            this.Controls.Add(this.lblVer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "TormenoAbout";
            this.Text = "About";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes, after which the form is disposed here.
        /// </summary>
        public static void ShowAbout() {
            TormenoAbout dlg = new TormenoAbout();
            dlg.ShowDialog();
            dlg.Dispose();
        }

        private TormenoAbout() {
            InitializeComponent();
            MenuItem menu = new MenuItem();
            menu = this.getMainMenu();
            this.mainMenu.MenuItems.Add(menu);

            this.lblVer.Text = "Runtime version " + MapApp.appVersion;
            this.setDisplayText();
        }

        /// <summary>
        /// The text and handler arrays are paired by index and must stay the same length. The
        /// separator entry pairs with null, and adding a null handler to Click has no effect.
        /// </summary>
        private MenuItem getMainMenu() {
            string[] a = new string[] { "Email to Tech Support", "Show logs", "-", "Close" };
            EventHandler[] o = new EventHandler[] { new EventHandler(emailTechSupport), 
                                                    new EventHandler(showLogs),
                                                    null,
                                                    new EventHandler(closeAboutWindow) 
                                                  };
            MenuItem helpMenu = new MenuItem();
            helpMenu.Text = "Support";
            for (int k = 0; k < a.Length; k++) {
                MenuItem mItem = new MenuItem();
                mItem.Text = a[k];
                mItem.Click += o[k];
                helpMenu.MenuItems.Add(mItem);
            }
            return helpMenu;
        }

        /// <summary>
        /// The docked panel has zero height, so it takes no space above the text box. Lines are
        /// joined with CRLF, which the multiline text box needs in order to break lines.
        /// </summary>
        private void setDisplayText() {
            int descHeight = 0;
            Panel descControl = new Panel();
            this.Controls.Add(descControl);
            descControl.Location = new Point(0, 0);
            descControl.Width = this.Width;
            descControl.Height = descHeight;
            descControl.Dock = DockStyle.Top;

            string display = "";
            display += Utils.getApplicationVersions();
            display += "\r\n\r\nSystem:";
            display += "\r\n    OS: " + Environment.OSVersion.ToString();
            display += "\r\n    CLR: " + Environment.Version.ToString();
            display += "\r\n    Platform: " + DeviceInfo.getPlatformVersion() + " " + DeviceInfo.getDeviceName();
            display += "\r\n    Device Id: " + DeviceInfo.getPIN();

            display += "\r\n\r\nApplication Version: " + MapApp.project.getVersion();            
            this.txtBoxDetailInfo.Text = display;
        }

        private void emailTechSupport(Object sender, EventArgs e) {
        }

        /// <summary>
        /// The clicked item is disabled first, so the log text is appended only once per dialog.
        /// </summary>
        private void showLogs(Object sender, EventArgs e) {
            MenuItem menuItem = (MenuItem)sender;
            menuItem.Enabled = false;
            
            string logList = "\r\n\r\nLogs:";
            List<string> errorLogs = new List<string>();
            List<string> infoLogs = new List<string>();

            logList += "\r\n" + Logger.getErrorLogs(errorLogs, infoLogs);

            this.txtBoxDetailInfo.Text += logList;
        }

        private void closeAboutWindow(Object i, EventArgs j) {
            this.Close();
        }

        /// <summary>
        /// This function disposes of the parent control object and frees system
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing == true) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


    }
}
