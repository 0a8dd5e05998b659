/*
 * Start page for map projects. It keeps up to eight recent project paths in `recent`, newest
 * first, and shows them row for row in RecentMapProjects. The list is stored in the eight
 * AppSettings slots Recent0 to Recent7. The constructor loads those slots, and every later add or
 * remove follows the same order: edit `recent`, trim with manageArray, rebuild rows with listView,
 * then save. On Load it opens a news feed URL and lists the example project files. Clicks are
 * forwarded to mainApp, which must be assigned before any click; if it is null, the call throws
 * and the error goes to ErrorHandler.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinListView;

using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapStartPageControl : UserControl
    {
        /// <summary>
        /// Cap on remembered projects, one per settings slot Recent0 to Recent7 written by
        /// saveRecentProjects.
        /// </summary>
        const int LISTMAX = 8;
        public frm_Main mainApp;

        Point lastMouseDownPoint = Point.Empty;

        /// <summary>
        /// Paths, newest at index 0. After each listView call, index i here is also row i of
        /// RecentMapProjects, which findItem and the removals rely on.
        /// </summary>
        List<string> recent = new List<string>();
        /// <summary>
        /// Counted by hand next to `recent`; manageArray trims while it exceeds LISTMAX, so it must
        /// stay equal to recent.Count.
        /// </summary>
        int listSize;
        /// <summary>
        /// lastX and lastY hold the last mouse position over RecentMapProjects, set by MouseMove.
        /// Click uses them to find the row, because the Click event carries no coordinates.
        /// </summary>
        int lastX;
        int lastY;
        /// <summary>
        /// Row the tooltip was last shown for, so moving within the same row does not reopen it.
        /// </summary>
        UltraListViewItem lastItem=null;
        public MapStartPageControl()
        {
            InitializeComponent();

            this.Load += new EventHandler(MapStartPageControl_Load);

            panel1.BackgroundImage = WhiteLabel.mainScreenImage;
            // Runs before Load, so the recent list is filled as soon as the control is built. The
            // save inside it also removes paths whose files are gone from the settings.
            loadRecentProjects();
        }

        void MapStartPageControl_Load(object sender, EventArgs e)
        {
            // Builds a URL of the form newsfeed + "?ver=" + build number + "&email=" + licensed
            // email + "&expiry=" + expiry date as ticks.
            string urlParms = "&email=" + (String)LicenseActivation.curLicense.LicensedUserEmail;
            string expiryDate = "";
            DateTime eDate = LicenseActivation.curLicense.ExpiresDate;
            if (eDate != null)
                expiryDate = "&expiry=" + LicenseActivation.curLicense.ExpiresDate.Ticks;
      
            string feed = WhiteLabel.newsfeed + "?ver=" + frmAbout.AppVersion.FileBuildPart + urlParms + expiryDate;
            webBrowser1.Navigate(feed);

            string path = AppSettings.getDefaultExamplesPath();
            // GetFiles counts every file, so a folder holding only other file types passes this
            // check and leaves the list empty rather than showing the placeholder.
            if (!Directory.Exists(path) || Directory.GetFiles(path).Length == 0)
            {
                // Placeholder row with a null key; disabling the list keeps the selection handler
                // from trying to open it.
                ulvExampleProjects.Items.Add(null, "Examples are not installed");
                ulvExampleProjects.Enabled = false;
                return;
            }

            // process directory
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] files = di.GetFiles();
            foreach (FileInfo fi in files)
            {
                // The comparison is case-sensitive, so a file named "X.MAP" is not listed. The key
                // is the full path, which the selection handler opens.
                if (fi.Extension == ".map")
                {
                    ulvExampleProjects.Items.Add(fi.FullName, fi.Name);
                    continue;
                }
                if (fi.Extension == ".xml")
                {
                    ulvExampleProjects.Items.Add(fi.FullName, fi.Name);
                    continue;
                }
            }
        }

        internal void OpenMapProject_Click(object sender, EventArgs e)
        {
            try
            {
                mainApp.OpenMapProject_Click();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// All eight slots are cleared first so a shorter list leaves no stale paths. For example,
        /// with three paths, Recent0 to Recent2 are filled and Recent3 to Recent7 stay "".
        /// </summary>
        internal void saveRecentProjects()
        {
            AppSettings.appSettings.Recent0 = "";
            AppSettings.appSettings.Recent1 = "";
            AppSettings.appSettings.Recent2 = "";
            AppSettings.appSettings.Recent3 = "";
            AppSettings.appSettings.Recent4 = "";
            AppSettings.appSettings.Recent5 = "";
            AppSettings.appSettings.Recent6 = "";
            AppSettings.appSettings.Recent7 = "";
            int i = 0;
            if (i < recent.Count) AppSettings.appSettings.Recent0 = recent[i++].ToString();
            if (i < recent.Count) AppSettings.appSettings.Recent1 = recent[i++].ToString();
            if (i < recent.Count) AppSettings.appSettings.Recent2 = recent[i++].ToString();
            if (i < recent.Count) AppSettings.appSettings.Recent3 = recent[i++].ToString();
            if (i < recent.Count) AppSettings.appSettings.Recent4 = recent[i++].ToString();
            if (i < recent.Count) AppSettings.appSettings.Recent5 = recent[i++].ToString();
            if (i < recent.Count) AppSettings.appSettings.Recent6 = recent[i++].ToString();
            if (i < recent.Count) AppSettings.appSettings.Recent7 = recent[i++].ToString();
            AppSettings.appSettings.Save();
        }
        /// <summary>
        /// Reads the oldest slot (Recent7) first because addRecentSetting inserts at the front, so
        /// Recent0 ends at index 0 and the saved order is kept.
        /// </summary>
        private void loadRecentProjects()
        {
            if (AppSettings.appSettings.Recent7 != "")
                addRecentSetting(AppSettings.appSettings.Recent7);
            if (AppSettings.appSettings.Recent6 != "")
                addRecentSetting(AppSettings.appSettings.Recent6);
            if (AppSettings.appSettings.Recent5 != "")
                addRecentSetting(AppSettings.appSettings.Recent5);
            if (AppSettings.appSettings.Recent4 != "")
                addRecentSetting(AppSettings.appSettings.Recent4);
            if (AppSettings.appSettings.Recent3 != "")
                addRecentSetting(AppSettings.appSettings.Recent3);
            if (AppSettings.appSettings.Recent2 != "")
                addRecentSetting(AppSettings.appSettings.Recent2);
            if (AppSettings.appSettings.Recent1 != "")
                addRecentSetting(AppSettings.appSettings.Recent1);
            if (AppSettings.appSettings.Recent0 != "")
                addRecentSetting(AppSettings.appSettings.Recent0);
            saveRecentProjects();
        }
        /// <summary>
        /// Case-insensitive match on row keys; returns the row index, which is also the index in
        /// `recent`, or -1 if there is no match.
        /// </summary>
        int findItem(string path)
        {
            int u;
            for (u=0;u < RecentMapProjects.Items.Count;u++)
                if (RecentMapProjects.Items[u].Key.ToLower() == path.ToLower()) return u;
            return -1;
        }
        /// <summary>
        /// Rebuilds and saves even when the path is not in the list.
        /// </summary>
        internal void removeRecent(string path)
        {
            FileInfo fii = new FileInfo(path);
            int u = findItem(path);
            if (u >= 0)
            {
                //remove duplicate
                RecentMapProjects.Items.RemoveAt(u);
                recent.RemoveAt(u);
                listSize--;

            }
            manageArray();
            listView();
            saveRecentProjects();

        }
        /// <summary>
        /// Moves a known path to the front or adds a new one. For example, [A,B,C] with
        /// addRecent(B) becomes [A,C] after the removal and then [B,A,C]. The row appended by
        /// Items.Add is replaced when listView rebuilds from `recent`.
        /// </summary>
        internal void addRecent(string path)
        {
            FileInfo fii = new FileInfo(path);
            int u = findItem(path);
            if (u >= 0)
            {
                //remove duplicate
                RecentMapProjects.Items.RemoveAt(u);
                recent.RemoveAt(u);
                listSize--;

            }

            RecentMapProjects.Items.Add(path, fii.Name);
            recent.Insert(0,path);
            listSize++;
            manageArray();
            listView();
            saveRecentProjects();

        }
        public static Boolean findit(string x)
        {


            return false;
        }

        /// <summary>
        /// Same steps as addRecent, but it skips paths whose file does not exist, does not save,
        /// and ignores any exception, such as one from FileInfo on a malformed path.
        /// </summary>
        private void addRecentSetting(string path)
        {
            try
            {
                FileInfo fii = new FileInfo(path);

                if (File.Exists(path))
                {
                    int u = findItem(path);
                    if (u >= 0)
                    {
                        //remove duplicate
                        RecentMapProjects.Items.RemoveAt(u);
                        recent.RemoveAt(u);
                        listSize--;

                    }

                    RecentMapProjects.Items.Add(path, fii.Name);
                    recent.Insert(0, path);
                    listSize++;
                    manageArray();
                    listView();
                }
            }
            catch (Exception)
            {

            }

        }

        void NewMapProject_Click(object sender, EventArgs e)
        {
            try
            {
                mainApp.NewMapProject_Click(sender, e);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        void RecentMapProjects_Click(object sender, System.EventArgs e)
        {
            try
            {
                // If no row is under the last mouse position, the click does nothing.
                if (RecentMapProjects.ItemFromPoint(lastX, lastY, true) != null)
                {
                    
                    string path = RecentMapProjects.ItemFromPoint(lastX, lastY, true).Key;
                    
                    if (!System.IO.File.Exists(path))
                    {
                        MessageBox.Show("The file " + path + " no longer exists");
                        // Removes the missing file from both the list and the settings.
                        removeRecent(path);
                        return;
                    }
                    mainApp.OpenMapProjectFile(path);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        private void RecentMapProjects_MouseMove(object sender, MouseEventArgs e)
        {
            lastX = e.X;
            lastY = e.Y;
            var currentItem = RecentMapProjects.ItemFromPoint(lastX, lastY, true);
            if (currentItem != null)
            {
                if (lastItem == currentItem) return;
                toolTip1.Active = true;
                // Shows the full path 10 and 15 pixels below and to the right of the cursor for
                // 2000 ms.
                toolTip1.Show(currentItem.Key, RecentMapProjects, new Point(lastX + 10, lastY + 15), 2000);
                lastItem = currentItem;
            }
            else
            {
                toolTip1.Active = false;
                lastItem = null;
            }
            
        }

        /// <summary>
        /// Wired to the list's Leave event, not MouseLeave.
        /// </summary>
        private void RecentMapProjects_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Active = false;
        }

        /// <summary>
        /// Rebuilds all rows from `recent`. The display name is the text after the last backslash:
        /// "C:\a\b.map" shows as "b.map", a path with no backslash shows whole, and a trailing
        /// backslash gives an empty name.
        /// </summary>
        void listView()
        {
            RecentMapProjects.Items.Clear();
            foreach (string p in recent)
            {
                string fname = "";
                for (int r = 0; r < p.Length; r++)
                {
                    if (p[r] == '\\')
                    {
                        fname = "";
                    }
                    else
                        fname = fname + p[r];
                }
                RecentMapProjects.Items.Add(p, fname);
            }

        }

        /// <summary>
        /// Because the list is newest first, removing index LISTMAX (the ninth entry) drops the
        /// oldest until at most eight remain.
        /// </summary>
        void manageArray()
        {
            while (listSize > MapStartPageControl.LISTMAX)
            {
                RecentMapProjects.Items.RemoveAt(MapStartPageControl.LISTMAX);
                recent.RemoveAt(MapStartPageControl.LISTMAX);
                listSize--;
            }

        }

        private void ulvExampleProjects_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            try
            {
                UltraListViewItem exampleProject = ulvExampleProjects.ActiveItem;
                if (exampleProject == null) return;
                if (!System.IO.File.Exists(exampleProject.Key))
                {
                    MessageBox.Show("The file " + exampleProject.Key + " no longer exists");
                    return;
                }
                mainApp.OpenMapProjectFile(exampleProject.Key);
                // Clearing the selection lets the same example be picked again. If clearing raises
                // this event again, ActiveItem is null and the handler returns early.
                ulvExampleProjects.ActiveItem = null;
                ulvExampleProjects.SelectedItems.Clear();
            }
            catch(Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
    }
}
