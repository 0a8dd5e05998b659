/*
 * Lists a deployment's plugin parameters as label and text box pairs and writes new values back
 * into the deployment's params array. init asks the data server at deploy.dataserverurl for the
 * parameter names of deploy.dbserverclass and, if that yields nothing, falls back to the params
 * already stored on the deployment. The created controls are kept in pages so Submit can read them
 * later. init must run before Submit, since Submit and findNVP read the deploy field that init
 * sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class PluginPropertyEditor : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel panel;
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
            this.panel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(384, 296);
            this.panel.TabIndex = 2;
            // 
            // PluginPropertyEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel);
            this.Name = "PluginPropertyEditor";
            this.Size = new System.Drawing.Size(384, 296);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Edit controls in display order; each init call clears and refills this list.
        /// </summary>
        List<Control> pages = new List<Control>();

        public PluginPropertyEditor()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Names come from the count field, which is never reset, so successive controls are
        /// "Panel+1", "Panel+2" and so on across repeated init calls.
        /// </summary>
        PropertyEditControl createControl()
        {
            PropertyEditControl pec = new PropertyEditControl();
            count++;
            pec.Name = "Panel+" + count;
            pec.txtValue.TextChanged += new EventHandler(box_TextChanged);

            return pec;
        }

        private void box_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// For each edit control, a parameter is appended only when no pair with that label's name
        /// exists yet and its text is non-empty; pairs already present are not changed here.
        /// </summary>
        public void Submit()
        {
            foreach (PropertyEditControl cont in pages)
            {
                string name = cont.lblName.Text;
                string outvalue = cont.txtValue.Text;
                namevaluepair pair = findNVP(name);
                if (pair == null && outvalue!="")
                {
                    pair = new namevaluepair();
                    deploy.@params = ProjectObjectModel.mapArrays.InsertAtEnd(deploy.@params, pair);
                    pair.name = name;
                    pair.value = outvalue;
                }
            }
        }

        int count;

        /// <summary>
        /// gets name value pair from url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private namevaluepair[] getParamNamesValues(string url)
        {
            try
            {
                // The request is a GET of url + "/Admin?req=pluginnames&plugin=" + the server
                // class; the body is read in 512-byte chunks and each byte is appended as one
                // char.
                System.Net.WebResponse resp = System.Net.WebRequest.Create(url + "/Admin?req=pluginnames&plugin=" + deploy.dbserverclass).GetResponse();
                System.IO.Stream s = resp.GetResponseStream();
                byte[] buf = new byte[512];
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                int readChars;
                while (((readChars = s.Read(buf, 0, buf.Length))) != 0)
                {
                    for (int x = 0; x < readChars; x++)
                        builder.Append((char)buf[x]);
                }
                if (builder.Length == 0) return null;
                // A reply must begin with "ok"; an empty reply or any other start yields null,
                // which makes init fall back to the stored params.
                if (!builder.ToString().StartsWith("ok")) return null;
                string str = builder.ToString().Substring(2).Replace("%%", "\0");
                // Entries follow "ok", separated by '%', with empty ones dropped; within an entry
                // the name and value are split on ';', and ";;" stands for a literal semicolon.
                // For example "okuser;bob%pass;a;;b" gives (user, bob) and (pass, a;b).
                string[] strpairs = str.Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries);

                namevaluepair[] nvps = new namevaluepair[strpairs.Length];
                for (int x = 0; x < strpairs.Length; x++)
                {
                    string strpair = strpairs[x];
                    if (strpair.EndsWith("%"))
                        strpair = strpair.Substring(0, strpair.Length - 1);
                    strpair = strpair.Replace(";;", "\0");
                    string[] strsplit = strpair.Split(new char[] { ';' });
                    string name = strsplit[0].Replace("\0", ";");
                    // An entry without a ';' gets an empty value.
                    string value = (strsplit.Length == 1 || strsplit[1] == null) ? "" : strsplit[1].Replace("\0", ";");
                    nvps[x] = new namevaluepair();
                    nvps[x].name = name;
                    nvps[x].value = value;
                }
                return nvps;
            }
            catch (System.Net.WebException ex)
            {
                // A connection failure is reported to the user; a malformed url returns null
                // silently, and other exceptions are not caught here.
                MessageBox.Show("Getting Plugin parameter names from server: Unable to connect to url " + ex.Message);
                return null;
            }
            catch (System.UriFormatException)
            {
                return null;
            }
        }

        mapDeploy deploy;

        /// <summary>
        /// sets up all the fields using the value of mapplugin
        /// </summary>
        /// <param name="deploy"></param>
        /// <returns></returns>
        public bool init(ProjectObjectModel.mapDeploy deploy)
        {
            this.deploy = deploy;
            int count = 0;
            pages.Clear();
            panel.Controls.Clear();
            //get the mapPlugin data
            namevaluepair[] paramPairs = getParamNamesValues(deploy.dataserverurl);
            // Server entries take priority over stored ones; false is returned only when neither
            // source supplies anything.
            if (paramPairs != null)
            {
                for (int x = 0; x < paramPairs.Length; x++)
                {
                    PropertyEditControl page = createControl();
                    panel.Controls.Add(page);
                    pages.Add(page);
                    string name = paramPairs[x].name;
                    PropertyEditControl control = page;
                    control.lblName.Text = name;
                    control.txtValue.Text = paramPairs[x].value;
                    count++;
                }
            }
            else if (deploy.@params != null)
            {
                foreach (namevaluepair nvp in deploy.@params)
                {
                    PropertyEditControl page = createControl();
                    panel.Controls.Add(page);
                    pages.Add(page);
                    page.lblName.Text = nvp.name;
                    page.txtValue.Text = nvp.value;
                    count++;
                }
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Linear search that returns the first pair whose name matches exactly, or null when
        /// params is null or nothing matches.
        /// </summary>
        private namevaluepair findNVP(string name)
        {
            if (deploy.@params != null)
            {
                foreach (namevaluepair nvp in deploy.@params)
                {
                    if (nvp.name == name)
                        return nvp;
                }
            }
            return null;
        }
    }
}
