/*
 * A panel for editing a start-screen HTML page for an application set. One tab edits the HTML in a
 * code text box and the other previews it in a WebBrowser. The constructor that takes apps fills
 * the language combo when the project is localized, loads the stored html, and lists form links. A
 * loading flag stops the change handlers from writing back during these steps. Edits are written
 * into apps.startscreen, which is created on the first edit and dropped when the page is empty
 * again; the Preview tab is enabled only while it exists.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// A user-defined control.
    /// </summary>
    public class StartScreenPanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These HTML fragments are used by btnGenDefault_Click. pre opens the document with a
        /// welcome, appitempre starts each link before its query, appitempost closes the link, and
        /// post closes the document.
        /// </summary>
        private static string pre = "<HTML>\r\n<BODY>\r\n<P><B>Welcome to " + WhiteLabel.productName + "</B></P>\r\n<P>Click on a link to get started.</P>\r\n";
        private static string appitempre = "<A HREF=\"http://project?";
        private static string appitempost = "</A><br>";
        private static string post = "</BODY>\r\n</HTML>";
        Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Button btnGenDefault;
        private WebBrowser webBrowser1;
        private Bravinix.CodeTextBox.CodeTextBox textBox1;
        private Button btnInsertFormLink;
        private ComboBox cmbForms;
        private ComboBox cmbLang;
        private Label lblLang;

        public Bravinix.ProjectObjectModel.mapApplications apps;
        /// <summary>
        /// True while the panel sets its own controls, so that textBox1_TextChanged ignores the
        /// change and cmbLang_SelectedIndexChanged creates no start screen.
        /// </summary>
        bool loading = false;
        public StartScreenPanel()
        {
            InitializeComponent();
            webBrowser1.AllowWebBrowserDrop = false;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.BackColor = SystemColors.Window;
            this.Dock = DockStyle.Fill;
            // Keeps the language label and combo above the tab control, whose area (0,0, 759x597)
            // they overlap.
            lblLang.BringToFront();
            cmbLang.BringToFront();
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartScreenPanel));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cmbForms = new System.Windows.Forms.ComboBox();
            this.btnInsertFormLink = new System.Windows.Forms.Button();
            this.textBox1 = new Bravinix.CodeTextBox.CodeTextBox();
            this.btnGenDefault = new System.Windows.Forms.Button();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.cmbLang = new System.Windows.Forms.ComboBox();
            this.lblLang = new System.Windows.Forms.Label();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.cmbForms);
            this.ultraTabPageControl1.Controls.Add(this.btnInsertFormLink);
            this.ultraTabPageControl1.Controls.Add(this.textBox1);
            this.ultraTabPageControl1.Controls.Add(this.btnGenDefault);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 1);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(755, 571);
            // 
            // cmbForms
            // 
            this.cmbForms.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmbForms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbForms.FormattingEnabled = true;
            this.cmbForms.Location = new System.Drawing.Point(3, 545);
            this.cmbForms.Name = "cmbForms";
            this.cmbForms.Size = new System.Drawing.Size(505, 21);
            this.cmbForms.TabIndex = 4;
            this.cmbForms.SelectedIndexChanged += new System.EventHandler(this.cmbForms_SelectedIndexChanged);
            // 
            // btnInsertFormLink
            // 
            this.btnInsertFormLink.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnInsertFormLink.Enabled = false;
            this.btnInsertFormLink.Location = new System.Drawing.Point(505, 543);
            this.btnInsertFormLink.Name = "btnInsertFormLink";
            this.btnInsertFormLink.Size = new System.Drawing.Size(95, 25);
            this.btnInsertFormLink.TabIndex = 3;
            this.btnInsertFormLink.Text = "Insert Form Link";
            this.btnInsertFormLink.UseVisualStyleBackColor = true;
            this.btnInsertFormLink.Click += new System.EventHandler(this.btnInsertFormLink_Click);
            // 
            // textBox1
            // 
            this.textBox1.AcceptsTab = true;
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.AutoWordSelection = true;
            this.textBox1.CodeColor_Comment = System.Drawing.Color.Green;
            this.textBox1.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.textBox1.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.textBox1.CodeColor_PlainText = System.Drawing.Color.Black;
            this.textBox1.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.textBox1.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Class")));
            this.textBox1.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Event")));
            this.textBox1.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Interface")));
            this.textBox1.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Method")));
            this.textBox1.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Namespace")));
            this.textBox1.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("textBox1.CodeImage_Property")));
            this.textBox1.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_Comments")));
            this.textBox1.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_Functions")));
            this.textBox1.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_Keywords")));
            this.textBox1.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_ScopeOperators")));
            this.textBox1.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("textBox1.CodeWords_Types")));
            this.textBox1.DetectUrls = false;
            this.textBox1.Font = new System.Drawing.Font("Courier New", 8F);
            this.textBox1.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.textBox1.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.textBox1.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.textBox1.IntellisenseTree.Name = "";
            this.textBox1.IntellisenseTree.TabIndex = 0;
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(749, 504);
            this.textBox1.StringSeparator = "\"";
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // btnGenDefault
            // 
            this.btnGenDefault.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnGenDefault.Location = new System.Drawing.Point(606, 543);
            this.btnGenDefault.Name = "btnGenDefault";
            this.btnGenDefault.Size = new System.Drawing.Size(137, 25);
            this.btnGenDefault.TabIndex = 1;
            this.btnGenDefault.Text = "Generate Default Page";
            this.btnGenDefault.UseVisualStyleBackColor = true;
            this.btnGenDefault.Click += new System.EventHandler(this.btnGenDefault_Click);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.webBrowser1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(755, 571);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(755, 571);
            this.webBrowser1.TabIndex = 0;
            // 
            // cmbLang
            // 
            this.cmbLang.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmbLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLang.FormattingEnabled = true;
            this.cmbLang.Location = new System.Drawing.Point(414, 579);
            this.cmbLang.Name = "cmbLang";
            this.cmbLang.Size = new System.Drawing.Size(114, 21);
            this.cmbLang.TabIndex = 6;
            this.cmbLang.SelectedIndexChanged += new System.EventHandler(this.cmbLang_SelectedIndexChanged);
            // 
            // lblLang
            // 
            this.lblLang.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblLang.AutoSize = true;
            this.lblLang.Location = new System.Drawing.Point(308, 584);
            this.lblLang.Name = "lblLang";
            this.lblLang.Size = new System.Drawing.Size(88, 13);
            this.lblLang.TabIndex = 5;
            this.lblLang.Text = "Select Language";
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(759, 597);
            this.ultraTabControl1.TabIndex = 0;
            this.ultraTabControl1.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Html";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Preview";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(755, 571);
            // 
            // StartScreenPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cmbLang);
            this.Controls.Add(this.lblLang);
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "StartScreenPanel";
            this.Size = new System.Drawing.Size(759, 600);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public StartScreenPanel(Bravinix.ProjectObjectModel.mapApplications apps) : this()
        {
            // Set before any control is filled, so that the handlers fired by the assignments
            // below do not write into apps.startscreen.
            loading = true;
            this.apps = apps;

            if (!apps.project.localized)
            {
                lblLang.Visible = false;
                cmbLang.Visible = false;
            }
            else
            {
                cmbLang.Items.AddRange(apps.project.getLanguageDescs());
                // Selecting the item fires cmbLang_SelectedIndexChanged. Because loading is true,
                // it returns at once if there is no start screen yet.
                cmbLang.SelectedItem = mapProject.getLanguageDescriptiveName(apps.project.selectedLanguage);
            }

            if (apps.startscreen == null)
            {
                // Tab 1 is Preview; with no start screen there is nothing to render.
                ultraTabControl1.Tabs[1].Enabled = false;
            }
            else
            {
                ultraTabControl1.Tabs[1].Enabled = true;
                textBox1.Text = apps.getResourceString(apps.startscreen.html);
            }

            loadScreens();

            loading = false;
        }
        private void btnGenDefault_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only when there is existing text to overwrite; Cancel leaves
            // the text unchanged.
            if (this.textBox1.Text != "")
            {
                DialogResult res = System.Windows.Forms.MessageBox.Show("Overwrite existing html with a default page generated from the existing applications?", WhiteLabel.productName, MessageBoxButtons.OKCancel);
                if (res == DialogResult.Cancel)
                    return;
            }
            if (apps.application == null)
            {
                MessageBox.Show("No applications found");
                return;
            }

            // For app "Sales" with form "f1", this adds a link whose query is app=Sales&form=f1
            // and whose text is Sales:f1, then a newline. Apps whose forms is null add nothing.
            StringBuilder tHtml = new StringBuilder(pre);
            foreach (mapApplication app in apps.application)
            {
                if (app.forms != null)
                {
                    foreach (mapOption f in app.forms)
                    {
                        tHtml.Append(appitempre);
                        tHtml.Append("app");
                        tHtml.Append("=");
                        tHtml.Append(app.name);
                        tHtml.Append("&");
                        tHtml.Append("form");
                        tHtml.Append("=");
                        tHtml.Append(f.id);
                        tHtml.Append("\">");
                        tHtml.Append(app.name);
                        tHtml.Append(":");
                        tHtml.Append(f.id);
                        tHtml.Append(appitempost);
                        tHtml.Append("\n");
                    }
                }
            }
            tHtml.Append(post);
            // Assigning Text fires textBox1_TextChanged, which stores the generated page in
            // apps.startscreen.
            this.textBox1.Text = tHtml.ToString();
        }
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Programmatic loads must not be written back or create a start screen.
            if (loading)
                return;
            
            if (apps.startscreen == null)
            {
                apps.startscreen = new mapStartScreen();
                apps.startscreen.setParentReferences(apps, apps.project);
            }

            // cmbLang is shown only for localized projects. In that case html goes through
            // setResourceString with the selected language's id, and the result is stored back.
            // Otherwise the raw text is stored.
            if (cmbLang.Visible)
            {
                if (apps.startscreen != null)
                    apps.startscreen.html = apps.project.setResourceString(mapProject.getLanguageIdFromDescriptiveName(cmbLang.SelectedItem.ToString()), apps.startscreen.html, this.textBox1.Text);
            }
            else
            {
                apps.startscreen.html = this.textBox1.Text;
            }


            ultraTabControl1.Tabs[1].Enabled = true;
            // The start screen is discarded only when this text is empty and
            // IsAllResourceStringsEmpty returns true for html. Preview is disabled again at the
            // same time.
            if (this.textBox1.Text == "" && apps.project.IsAllResourceStringsEmpty(apps.startscreen.html))
            {
                apps.startscreen = null;
                ultraTabControl1.Tabs[1].Enabled = false;
            }
        }

        private void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            if (e.Tab.Index == 1)
            {
                // The preview is rendered from the current text each time the Preview tab is
                // selected, not while typing.
                this.webBrowser1.DocumentText = this.textBox1.Text;
            }
        }

        private void btnInsertFormLink_Click(object sender, EventArgs e)
        {
            string name = this.cmbForms.SelectedText;
            int pos = textBox1.SelectionStart;
            // Splices a link at the caret. For text "abcd" with the caret at 2, the link goes
            // between "ab" and "cd". Its query is the visible combo entry and its text is
            // "linkname". Setting Text fires TextChanged, which saves the result.
            this.textBox1.Text = this.textBox1.Text.Substring(0, pos) + "<A HREF=\"http://project?" + this.cmbForms.Text + "\">linkname</A><br>\n" + this.textBox1.Text.Substring(pos);
            this.webBrowser1.DocumentText = this.textBox1.Text;
        }
        private void loadScreens()
        {
            List<String> links = new List<string>();
            // Reads the applications through apps.project rather than from apps directly.
            if (apps.project.applications.application != null)
            {
                foreach (mapApplication app in apps.project.applications.application) 
                {
                    string s1 = "app=" + app.name;

                    for (int i = 0; app.forms != null && i < app.forms.Length; i++)
                    {
                        mapOption open = app.forms[i];
                        // For app "A" and form "F" this gives "app=A&form=F". A grid "G" holding
                        // form "H" then adds "app=A&form=F&gridform=G::H".
                        string s2 = s1 + "&form=" + open.id;
                        links.Add(s2);
                        if (open.tabs != null && open.tabs.Grids != null)
                        {
                            foreach (mapGrid currGrid in open.tabs.Grids)
                            {
                                if (currGrid.forms != null)
                                {
                                    foreach (mapOption gridform in currGrid.forms)
                                    {
                                        links.Add(s2 + "&gridform=" + currGrid.id + "::" + gridform.id);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            foreach (string link in links)
            {
                // Items are appended without clearing; this runs only from the constructor, so the
                // list is filled once.
                this.cmbForms.Items.Add(link);
            }

        }

        private void cmbForms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The insert button works only with a selected entry, since it reads the combo's text.
            this.btnInsertFormLink.Enabled = (this.cmbForms.SelectedIndex != -1);
        }

        private void cmbLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (apps.startscreen == null)
            {
                // During construction a language selection must not create a start screen.
                if (loading)
                    return;
                apps.startscreen = new mapStartScreen();
                apps.startscreen.setParentReferences(apps, apps.project);
            }

            string lang = mapProject.getLanguageIdFromDescriptiveName(cmbLang.SelectedItem.ToString());
            // The previous flag is kept and restored, so the constructor's loading state survives.
            // Setting the text here does not write it back as an edit.
            bool wasLoading = loading;
            loading = true;
            textBox1.Text = apps.getResourceString(apps.startscreen.html, lang);
            loading = wasLoading;
        }
    }
}
