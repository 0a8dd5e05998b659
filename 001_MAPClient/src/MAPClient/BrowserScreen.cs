/*
 * Shows HTML or a remote page in a modal form and returns the value picked by a link in it. Before
 * display, showDialog runs embedded talrovik blocks and then lua blocks, splicing each block's
 * output into the HTML. The Navigating handler treats links to the hosts project, select, talrovik
 * and cancel as commands rather than pages. A command sets chosenValue and closes the dialog
 * through DialogResult. OnClosing uses three flags to let those closes and Close() pass, while a
 * user close on a start screen opens an exit menu instead. A static reference under a lock records
 * the start screen that is currently shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.TalroVik;
using System.Text;

namespace MAPClient
{
    public class BrowserScreen : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.WebBrowser webBrowser1;

        private static BrowserScreen currentBrowserScreen = null;
        private static object locker = new Object();
        /// <summary>
        /// Cleared by each link command that closes the form; OnClosing sets it back to true after
        /// letting that close through.
        /// </summary>
        private bool manualClose = true;
        private bool isStartScreen = true;
		/// <summary>
		/// True while the exit menu is up, so a close started from that menu is not intercepted
		/// again.
		/// </summary>
		private bool inMenu = false;
        private string chosenValue;
        /// <summary>
        /// Cleared only by Close(), so programmatic closes skip the exit menu.
        /// </summary>
        private bool customClose = true;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary> 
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
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(240, 268);
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            // 
            // BrowserScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.webBrowser1);
            this.Menu = this.mainMenu;
            this.Name = "BrowserScreen";
            this.ResumeLayout(false);
        }

        private BrowserScreen()
        {
        //
        // Required for Windows Form Designer support.
        //
        InitializeComponent();

      }
        private BrowserScreen(string html, MapApp mapAppContext)
            : this(html, mapAppContext, null, true)
        { }

            public BrowserScreen(string html, MapApp mapAppContext, String postdata, bool isStartScreen)
        {
            manualClose = true;
            this.isStartScreen = true;
            this.customClose = true;
            InitializeComponent();
            // Overwrites the true set above; searchOnline passes false so its window closes
            // without the menu.
            this.isStartScreen = isStartScreen;

            if (html.StartsWith("http"))
            {


                webBrowser1.Navigate(new Uri(html + "?" + postdata));
   
            }
            else {

               webBrowser1.DocumentText = html;
            }
            MenuItem m = new MenuItem();
            m.Text = "Menu";
            mainMenu.MenuItems.Add(m);
            if (mapAppContext != null)
            {
                mapAppContext.doAltMenu(null, m);
            }

            this.Text = WhiteLabel.getAppName();
            this.ClientSize = Screen.PrimaryScreen.Bounds.Size;
            this.MaximizeBox = false;
        }
        /// <summary>
        /// The lua pass scans the output of the talrovik pass, so any lua block emitted by a
        /// talrovik script also runs.
        /// </summary>
        public static String showDialog(string htmlData, MapApp mapAppContext)
        {
            // scripting   
            string afterTalroviking = runScripts(htmlData, "<talrovik>", "</talrovik>", mapScriptType.talrovik);
            string afterLuaScripting = runScripts(afterTalroviking, "<lua>", "</lua>", mapScriptType.lua);

            BrowserScreen f = createBrowserScreen(afterLuaScripting,mapAppContext);
            f.ShowDialog();
            f.Dispose();
            // Clearing the current screen after the modal loop ends makes getActiveBrowserScreen
            // return null until another dialog opens. chosenValue is a plain field, so it is still
            // readable after Dispose.
            BrowserScreen.getSetCurrentBrowserScreen(true,null);
            return f.chosenValue;
            }
    /**
     * Gets the browser Screen, possible null if not in a BrowserScreen
     *  
     */
        public static BrowserScreen getActiveBrowserScreen()
        {

            return getSetCurrentBrowserScreen(false,null);
       

        }
        private static BrowserScreen getSetCurrentBrowserScreen(bool set,BrowserScreen newBrowserScreen){


                BrowserScreen ba = null;
                
                // The lock makes the write and the following read of currentBrowserScreen happen
                // as one step.
                lock (locker)
                {

                    if (set)
                    {
                        currentBrowserScreen = newBrowserScreen;
                    }

                    ba = currentBrowserScreen;
                
                       
                }
        return ba;


        }
        private static BrowserScreen createBrowserScreen(string html, MapApp appContext)
        {

            BrowserScreen b = new BrowserScreen(html, appContext);
            return getSetCurrentBrowserScreen(true, b);
        }
        private static string runScripts(string htmlIn, string tagstart, string tagend, mapScriptType scripttype)
        {
            int start = 0;
            int startS = 0;

            StringBuilder sb = new StringBuilder();
            // Each pass copies the text before the next start tag and then runs the block if its
            // end tag exists.
            while ((startS = htmlIn.IndexOf(tagstart, start)) >= 0)
            {

                int end = htmlIn.IndexOf(tagend, startS + 1);
                sb.Append(htmlIn.Substring(start, startS - start));
                if (end != -1)
                {
                    Bravinix.ProjectObjectModel.mapScript script = new Bravinix.ProjectObjectModel.mapScript();
                    // The length only comes out right because each end tag is one character longer
                    // than its start tag. For "<lua>x</lua>" at 0, end is 6 and the length is
                    // 6-0-6+1 = 1, giving "x".
                    script.script = htmlIn.Substring(startS + tagstart.Length, end - startS - tagend.Length + 1);
                    script.type = scripttype;

                    TalroVik bs = new TalroVik(script, "browser");

                    StringBuilder out_sb = new System.Text.StringBuilder();
                    bs.runBrowserScript(out_sb);
                    sb.Append(out_sb.ToString());
                    start = end;
                }
                else {

                    Logger.error("missing end tag for talrovik");

                    // Without an end tag the search resumes one character past the start tag, so
                    // the unclosed tag stays in the output as plain text.
                    start = startS + 1;
                }

            }
            sb.Append(htmlIn.Substring(start));
            return sb.ToString();

        }
        public static String searchOnline(String url, String postdata)
        {

            BrowserScreen f = new BrowserScreen(url, null, postdata, false);
            f.ShowDialog();
            f.Dispose();
            return f.chosenValue;

        }
        private void webBrowser1_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.Host == "project")
            {
                String objectID = getUrlName(e.Url);

                e.Cancel = true;


       
   
                    try
                    {
                        // If decoding throws, chosenValue keeps its previous value, yet the dialog
                        // still closes with OK.
                        chosenValue = StringUtility.unReplaceForHTTPPost(objectID);
                    }
                    catch (Exception)
                    {
                    }
                   
                

                manualClose = false;
                // Setting DialogResult on a modal form ends ShowDialog. Because manualClose was
                // cleared first, OnClosing lets the close through.
                this.DialogResult = DialogResult.OK;

            }
            else if (e.Url.Host == "select")
            {
                e.Cancel = true;
                // Unlike the project command, the value is returned undecoded.
                this.chosenValue = getUrlName(e.Url);
                manualClose = false;
                this.DialogResult = DialogResult.OK;
            }
            else if (e.Url.Host == "talrovik")
            {
                // Script links are ignored on pages loaded over http or https, so only HTML given
                // as DocumentText can run them.
                if (isRemoteDocument())
                {
                    e.Cancel = true;
                    return;
                }

                string objectID = getUrlName(e.Url);

         
                mapScript script = new mapScript();
                script.script = StringUtility.unReplaceForHTTPPost(objectID);

                TalroVik bs = new TalroVik(script, "startscreen");
                e.Cancel = true;
                bool s_return = false;
                bool returnval = bs.runScriptStartScreen(s_return);
                // The form stays open when the script returns false.
                if (returnval)
                {
                    manualClose = false;
                    this.DialogResult = DialogResult.OK;
                    return;
                }
         

            }
            else if (e.Url.Host == "cancel")
            {
                e.Cancel = true;
                
                this.chosenValue = null;
                manualClose = false;
                this.DialogResult = DialogResult.OK;
            }

        }
        private bool isRemoteDocument()
        {
            Uri current = webBrowser1.Url;
            return current != null
                && (current.Scheme == Uri.UriSchemeHttp || current.Scheme == Uri.UriSchemeHttps);
        }
        private String getUrlName(Uri url)
        {

            // Query starts with "?", which is dropped, and a trailing "/" is trimmed, so "?abc/"
            // gives "abc". A URL with an empty query makes Substring(1) throw.
            string objectID = url.Query.Substring(1);

            if (objectID.EndsWith("/"))
            {
                objectID = objectID.Substring(0, objectID.Length - 1);
            }
            return objectID;


        }
        /// <summary>
        /// This hides Form.Close rather than overriding it, so only calls made through a
        /// BrowserScreen reference clear customClose.
        /// </summary>
        public void Close()
        {
            customClose = false;
            base.Close();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The exit menu replaces the close only for a user-initiated close of a start screen
            // that is not already showing that menu.
            if (customClose && isStartScreen && manualClose && !inMenu)
            {
                
                e.Cancel = true;
                MapApp ma = MapApp.getApp();

                ContextMenu cm = new ContextMenu();
                ma.addBrowserScreenExitMenuItems(cm, false);
				inMenu = true;
                // The menu opens at the form's top-right corner, and inMenu stays true for the
                // duration of Show.
                cm.Show(this, new Point(this.Width, 0));
				inMenu = false;
            }
            else
            {
                // Resets the flag so that the next close attempt is treated as user-initiated
                // again.
                manualClose = true;
            }
        }
	}
}
