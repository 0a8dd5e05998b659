/*
 * A labelled screen field that hosts a WebBrowser and turns clicks on special links into
 * application actions. The constructor places the browser under the label and sizes it from the
 * field width and the mapfield height. setValue either navigates to a URL or renders the value as
 * HTML. The Navigating handler catches links whose host is project, form, menu or talrovik and
 * cancels the load. It reads the link payload from the query string through getUrlName, then opens
 * a screen through the top-level BravinixPanelScreen, clicks a matching context-menu item, or runs
 * a script. The row-listener callbacks reload the value whenever the bound row changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.TalroVik;

namespace MAPClient
{
    public class BravinixBrowserField : HorizontalBorderLayoutManager, ScreenFieldInterface, RowChangeListenerInterface
    {
        private WebBrowser editField;
        private Size holdSize;
        private string chosenValue;

        public static BravinixBrowserField buildField (Bravinix.ProjectObjectModel.mapField n, ScreenInterface bravinixScreen, int containerWidth)
        {
            BravinixBrowserField field = new BravinixBrowserField(n, bravinixScreen, containerWidth);
            return field;
        }

        private BravinixBrowserField(Bravinix.ProjectObjectModel.mapField mapfield, ScreenInterface bravinixScreen, int containerWidth) : base(mapfield, bravinixScreen, containerWidth)
        {
            // The browser sits at the left edge directly under the label. Its Tag points back to
            // this field, so handlers that are given the browser can reach the owning field.
            editField = new WebBrowser();
            this.Controls.Add(editField);
            setLabel(mapfield.title, mapfield.visible, mapfield.titlewidth_int, Font);
            editField.Left = 0;
            editField.Top = labelField.Bottom;
            // A field that is not focusable gets a disabled browser, which takes no input.
            editField.Enabled = mapfield.focusable;
            editField.Tag = this;
            Width = mapfield.getWidth(containerWidth);
            editField.Navigating += new WebBrowserNavigatingEventHandler(editField_Navigating);
            editField.GotFocus += gotFocusActionsHandler;
            editField.Width = Width;
            editField.Height = mapfield.height_int;

            //this is dumb, the editfield height isn't following mapfield height
            if ((editField.Height + labelField.Height) < Height)
            {
                // Stretches the browser to fill the height the base class set. For example, a
                // Height of 200 with a 20-pixel label and a 100-pixel browser makes the browser
                // 180 high.
                editField.Height = Height - labelField.Height;
            }
            // The field then ends exactly at the browser's bottom edge.
            Height = editField.Bottom;
        }

        /// <summary>
        /// Only the four special hosts are handled here. Any other URL keeps e.Cancel false and
        /// loads normally in the browser.
        /// </summary>
        void editField_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            string aname = null;
            string fname = null;
            string mname = null;
            int idx = 0;

            // A project link carries "appname", "app=a", "form=f" or "app=a&form=f". For example,
            // "app=Sales&form=Orders" gives aname "Sales" and fname "Orders", "form=Orders" gives
            // fname "Orders" with aname null, and plain "Sales" gives aname "Sales".
            if (e.Url.Host == "project")
            {
                aname = getUrlName(e.Url);
                // Cancelling stops the browser from trying to load a host that is only used as a
                // command.
                e.Cancel = true;
                // it may be the form and maybe the app, like appname or app=appname&form=formname
                try
                {
                    chosenValue = StringUtility.unReplaceForHTTPPost(aname);
                }
                catch (Exception)
                { // it must be a chaotic mess from a mal-formed script
                }

                idx = chosenValue.IndexOf('&');

                if (idx != -1) // and here we have the appname & formname
                {
                    // Only the first two parts are read, so anything after a second '&' is
                    // ignored. The '&' check guarantees that sa[1] exists.
                    string[] sa = chosenValue.Split('&');
                    if (sa[0].StartsWith("app="))
                    {
                        idx = sa[0].IndexOf("=");
                        if (idx != -1)
                        {
                            aname = sa[0].Substring(idx+1);
                        }
                    }
                    if (sa[1].StartsWith("form="))
                    {
                        idx = sa[1].IndexOf("=");
                        if (idx != -1)
                        {
                            fname = sa[1].Substring(idx+1);
                        }
                    }
                }
                else // and here we have a single app or a single form, also could have any [ app=appname or form=formname ]
                {
                    // A payload without '=' is taken whole as the application name.
                    aname = chosenValue;
                    idx = aname.IndexOf("=");
                    if (idx != -1)//must be app or form
                    {
                        if (aname.StartsWith("app="))
                        {
                            aname = aname.Substring(idx+1);
                        }
                        // A "form=" prefix moves the value to the form name and clears the
                        // application name.
                        if (aname.StartsWith("form="))
                        {
                            fname = aname.Substring(idx+1);
                            aname = null;
                        }
                    }
                }

          // Both names go to the top-level screen, which must be a BravinixPanelScreen for the
          // cast to succeed.
          BravinixPanelScreen spScreen = (BravinixPanelScreen)this.TopLevelControl;

           spScreen.showTargetScreen_Main(aname, fname, false);
                return;
            }

            // A form link carries only a form name, so the application name is passed as null.
            if (e.Url.Host == "form")
            {// we are talking a form here as in formname
                aname = getUrlName(e.Url);
                e.Cancel = true;
             
                try
                {
                    fname = StringUtility.unReplaceForHTTPPost(aname);                
                }
                catch (Exception ex)
                {}

                BravinixPanelScreen spScreen = (BravinixPanelScreen)this.TopLevelControl;
                spScreen.showTargetScreen_Main(null, fname, false);

                return;
            }

            // Fills a fresh menu with the active screen's context menu and clicks each item whose
            // text matches the decoded name, ignoring case. Any exception ends the lookup
            // silently.
            if (e.Url.Host == "menu")
            {
                mname = getUrlName(e.Url);
                e.Cancel = true;
                try
                {
                    mname = StringUtility.unReplaceForHTTPPost(mname);
                    ContextMenu popupMenu = new ContextMenu();
                    
                     MapApp.getApp().getActiveScreenInterface().getContextMenu(popupMenu);
                    
                    
                    int miCount = popupMenu.MenuItems.Count;
                    for (int i = 0; i < miCount; i++)
                    {
                        MenuItem itm = popupMenu.MenuItems[i];

                        if (itm.Text.ToString().Equals(mname,
                                                    StringComparison.OrdinalIgnoreCase))
                        {
                            // Matching items must be BravinixMenuItem. Any other type throws here
                            // and is absorbed by the catch below.
                            BravinixMenuItem smnuitm = (BravinixMenuItem)itm;
                            smnuitm.DoClick();
                        }
                    }

                }
                catch (Exception ex)
                {  
                }

                return;
            }
            
            // The decoded payload becomes the script text of a new mapScript and runs as a
            // start-screen script with condition evaluation off. Decoding here is not wrapped in
            // try, so its exceptions leave the handler.
            if (e.Url.Host == "talrovik")
            {
                e.Cancel = true;
                aname = getUrlName(e.Url);
                mapScript bs = new mapScript();
                bs.script = StringUtility.unReplaceForHTTPPost(aname);

                Bravinix.TalroVik.TalroVik script = new Bravinix.TalroVik.TalroVik(bs, "startscreen");
                const bool bevaluateCondition = false;
                script.runScriptStartScreen(bevaluateCondition);
            }

        }
        /// <summary>
        /// Returns the query without its leading '?' and without one trailing '/'; for example, a
        /// query of "?Sales/" gives "Sales". With no query, Query is empty and Substring(1) throws.
        /// </summary>
        private string getUrlName(Uri uri)
        {
            string loggedInUserName = uri.Query.Substring(1);
            if (loggedInUserName.EndsWith("/"))
            {
                loggedInUserName = loggedInUserName.Substring(0, loggedInUserName.Length - 1);
            }
            return loggedInUserName;
        }

        /// <summary>
        /// Restores holdSize when it has been set, registers with the manager, and attaches the
        /// change listener to the browser's TextChanged and the focus listener to its GotFocus.
        /// </summary>
        public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
        {
            if (holdSize != Size.Empty) Size = holdSize;

            mgr.Add(this);
            associatedManager = mgr;

            setChangeListener(changelistener);
            editField.GotFocus += focusListener;
        }

        public override void setChangeListener(EventHandler listener)
        {
            if (listener != null)
                editField.TextChanged += listener;
        }

        /// <summary>
        /// Only the label colours are used, and the whole field takes the label's background
        /// colour.
        /// </summary>
        public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
        {
            base.setColors(labelColor);
            BackColor = mapColorConvert.mapColorToColor(labelColor.BackColor);
        }

        /// <summary>
        /// The page content is never reported back, so both getters return an empty string.
        /// </summary>
        public override object getValue()
        {
          return "";
        }

        public string getText()
        {
            return "";
        }

        /// <summary>
        /// A value longer than four characters that starts with "http" in any case is navigated to,
        /// and anything else is shown as HTML. Exactly "http" is therefore rendered as text. A
        /// malformed URI makes the Uri constructor throw; the error is logged and the page stays as
        /// it was. A null value clears the page.
        /// </summary>
        public override void setValue(object value)
        {
            if (value != null)
            {
                string svalue = (string)value.ToString();
                if (svalue.Length > 4 && svalue.Substring(0,4).ToLower() == "http")
                {
                    try 
                    {
                    editField.Navigate(new Uri(svalue));
                    }
                    catch (Exception ex)
                    {
                        Logger.error("invalid url " + (string)value, ex); 
                    }
                }
                else
                {
                editField.DocumentText = svalue;
                }
            }
            else
            {
                editField.DocumentText = "";
            }
        }

       

        /// <summary>
        /// The browser ignores the per-colour setters.
        /// </summary>
        public override void setForeColor(mapColors color)
        {
        }

        public override void setBackColor(mapColors color)
        {
        }

        public override void setFocusColor(mapColors color)
        {
        }

        /// <summary>
        /// Reloads the configured mapfield value and colours.
        /// </summary>
        public override void resetField()
        {
            setValue(mapfield.value);
            setColors(mapfield.getColors(), mapfield.getDefaultColors());
        }

        /// <summary>
        /// Detaches from the current row so that its changes no longer reach this field.
        /// </summary>
        public void onUndisplay()
        {
            if (currentRow != null)
            {
                currentRow.removeListener(this);
            }
        }



        /// <summary>
        /// Every change to a field of the row reloads the value from that row.
        /// </summary>
        public override void RowFieldChanging(BravinixDataRow row, string fieldChanged, RowChangeListeners.ListenTypes type)
        {
            setValue(row, false);
        }

        /// <summary>
        /// Once a batch of row changes completes, the field list is told this field changed.
        /// </summary>
        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
            getFieldList().processFieldChanged(this);
        }
        public override void setEditable(bool editable)
        {
        }
    }
}
