/*
 * Exercises designer tools on real windows: the script editor, the error dialog, the preferences
 * window, the usage sender and the simulator launcher. Window work runs on a separate STA thread.
 * It goes either through the local messages helper, which closes message boxes from a window timer
 * and gathers their text, or through DesignerTests.run with a callback for each form. Tests that
 * change the shared AppSettings.appSettings object put the old values back in finally blocks, so
 * later tests start from the earlier settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bravinix.AppBuilder.Library;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The designer's settings window, usage data collector and simulator launchers.
    /// </summary>
    [Collection("Designer windows")]
    public class DesignerToolsTests
    {
        /// <summary>
        /// Runs the action on a window thread and returns the texts of the message boxes it showed,
        /// closing each (Mono's message box keeps its text in msgbox_text).
        /// </summary>
        static List<string> messages(Action action)
        {
            // Filled by timer ticks on the ui thread and read only after Join returns, so the
            // caller sees every text added before the thread ended.
            List<string> shown = new List<string>();
            Thread ui = new Thread(() =>
            {
                // A window timer fires on the thread running a message loop, and a modal message
                // box runs its own loop, so ticks still arrive while action is blocked inside a
                // box.
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer() { Interval = 100 };
                user.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        // Only forms whose type has a non-public instance field of this name are
                        // treated as message boxes; any other open window is left alone.
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            shown.Add((string)text.GetValue(f));
                            f.Close();
                            // Returning right after Close stops enumerating OpenForms once it has
                            // changed, so at most one box is closed per 100 ms tick.
                            return;
                        }
                    }
                };
                user.Start();
                action();
                // Stopped once action returns, so no tick looks at forms after the test's work is
                // over.
                user.Stop();
            });
            // Windows Forms needs a single-threaded apartment for its windows and dialogs.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // A dialog left open fails this assertion after 20 seconds rather than letting the
            // test wait forever.
            Assert.True(ui.Join(20000));
            return shown;
        }

        /// <summary>
        /// The user is a thread timer posting to the editor: Mono's window timers stop in this modal
        /// window once another thread has shown windows.
        /// </summary>
        [Fact]
        public void AnEditedScriptHasItsNewTextWhenTheEditorCloses()
        {
            mapScript script = new mapScript() { title = "onload", script = "x = 1" };
            mapApplication app = new mapApplication() { global = script };
            // First tick after 500 ms, then every 500 ms; each tick marshals its work onto the
            // editor's own thread with BeginInvoke, and only once that editor has a handle.
            using (new System.Threading.Timer(delegate
            {
                // Copied into a new list so forms opening or closing on other threads do not
                // change the collection being walked.
                foreach (Form f in new List<Form>(DesignerTests.openForms()))
                    if (f is frmScriptEdit && f.IsHandleCreated)
                        f.BeginInvoke(new Action(() =>
                        {
                            f.Controls.Find("txtScript", true)[0].Text = "x = 2";
                            // Closing the MDI parent ends editScript, which lets run return; the
                            // text set just before must reach script.script.
                            f.MdiParent.Close();
                        }));
            }, null, 500, 500))
                DesignerTests.run(() => ScriptEditorMdiContainer.editScript(script, app), null);
            Assert.Equal("x = 2", script.script);
        }

        /// <summary>
        /// An error shows the error dialog; what the user notes there is logged with the error.
        /// </summary>
        [Fact]
        public void AnErrorShowsTheErrorDialogAndIsLoggedWithTheUsersNotes()
        {
            // Loads the log4net configuration so handleError has an appender writing log.txt.
            LogSetup.Configure();
            ErrorHandler.setParams("", true);
            string marker = "marker " + Guid.NewGuid();
            bool shown = false;
            try
            {
                // The callback sees each form; shown makes sure only the first ErrorDialog is
                // filled in and confirmed.
                DesignerTests.run(() => ErrorHandler.handleError(new Exception(marker)), (f) =>
                {
                    if (f is ErrorDialog && !shown)
                    {
                        shown = true;
                        // The notes box is found by its position among the dialog's controls; the
                        // log must later hold "notes: saving".
                        f.Controls[2].Text = "saving";
                        DesignerTests.click(f, "OK");
                    }
                });
            }
            finally
            {
                ErrorHandler.setParams("", false);
            }
            Assert.True(shown);
            // FileShare.ReadWrite lets the file open while the logger may still hold log.txt open
            // for writing.
            using (StreamReader log = new StreamReader(new FileStream(Path.Combine(ErrorHandler.getLogPath(), "log.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains("notes: saving", log.ReadToEnd());
        }

        [Fact]
        public void PreferencesAreSavedToStudioConfigWhenClosed()
        {
            // Kept so the finally block can write the old path back and save it again.
            string before = AppSettings.appSettings.droidSimulatorPath;
            try
            {
                messages(() =>
                {
                    frmPreferences preferences = new frmPreferences();
                    preferences.Show();
                    ((AppSettingsProperties)((PropertyGrid)preferences.Controls.Find("pgSettings", true)[0]).SelectedObject).DroidSimulatorPath = @"C:\android\tools";
                    preferences.Close();
                });
                // A new AppSettings reads the saved configuration, so the value only appears if
                // closing the window saved it.
                Assert.Equal(@"C:\android\tools", new AppSettings().droidSimulatorPath);
            }
            finally
            {
                AppSettings.appSettings.droidSimulatorPath = before;
                AppSettings.appSettings.Save();
            }
        }

        /// <summary>
        /// Only the "Usage:" lines logged since the last sending go, to the address of the setting.
        /// </summary>
        [Fact]
        public void UsageSendsTheNewUsageLinesToTheSettingsAddress()
        {
            // Same yyyy-MM-dd form as the date that starts each log line.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            string log = Path.Combine(ErrorHandler.getLogPath(), "log.txt.9");
            // Three lines: a usage line from 2000, a usage line from today, and a line from today
            // without "Usage:"; only the second may be sent.
            File.WriteAllText(log, "2000-01-01 10:00:00,000 [1] INFO ErrorHandler - Usage: Opening project: old\n" +
                today + " 10:00:00,000 [1] INFO ErrorHandler - Usage: Opening project: new\n" +
                today + " 10:00:01,000 [1] INFO ErrorHandler - Opening project: not usage\n");
            string url = AppSettings.appSettings.usageDataCollectorUrl;
            HttpListener server = new HttpListener();
            try
            {
                // With the last sending set to today, the 2000 line counts as already sent.
                AppSettings.appSettings.lastUDCTime = today;
                AppSettings.appSettings.usageDataCollectorUrl = "http://127.0.0.1:18431/usage/";
                server.Prefixes.Add(AppSettings.appSettings.usageDataCollectorUrl);
                server.Start();
                string posted = null;
                // Answers exactly one request and keeps its body; posted is read only after Join.
                Thread answer = new Thread(() =>
                {
                    HttpListenerContext ctx = server.GetContext();
                    posted = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    ctx.Response.Close();
                });
                answer.Start();
                new frmUsage(true).UpdateUsage();
                Assert.True(answer.Join(10000));
                // The body is form-encoded, and the lines travel in its "usage" field.
                string usage = System.Web.HttpUtility.ParseQueryString(posted)["usage"];
                Assert.Contains("Usage: Opening project: new", usage);
                Assert.DoesNotContain("old", usage);
                Assert.DoesNotContain("not usage", usage);
            }
            finally
            {
                server.Close();
                File.Delete(log);
                AppSettings.appSettings.usageDataCollectorUrl = url;
            }
        }

        /// <summary>
        /// The SDK tools are not on this machine: a launch names the missing program, taken from
        /// the simulator's command line; after a publish a simulator not set up is passed over.
        /// </summary>
        [Fact]
        public void ASimulatorLaunchReportsTheMissingTool()
        {
            int platform = AppSettings.appSettings.platform;
            string simulator = AppSettings.appSettings.simulatorPath;
            try
            {
                AppSettings.appSettings.platform = AppSettings.Platform_BB;
                AppSettings.appSettings.simulatorPath = "";
                // Empty path with the false flag: the launch shows no message box at all.
                Assert.Empty(messages(() => SimulatorTest.StartSimulator(new mapProject(), false)));

                // The setting holds arguments after the program; the message must name only the
                // part before the first space.
                AppSettings.appSettings.simulatorPath = @"C:\BlackBerry\Simulator\fledge.exe /app=Jvm.dll /handheld=9800";
                Assert.Equal(new string[] { @"Cannot find C:\BlackBerry\Simulator\fledge.exe: check its path in Settings" },
                    messages(() => SimulatorTest.StartSimulator(new mapProject(), true)));
            }
            finally
            {
                AppSettings.appSettings.platform = platform;
                AppSettings.appSettings.simulatorPath = simulator;
            }
        }
    }
}
