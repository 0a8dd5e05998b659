/*
 * Runs the client's log upload, its About screen and its start-page scripts through the client's
 * own classes. The constructor creates the MapApp instance only if no earlier test has, and gives
 * each test a fresh temporary folder that Dispose deletes. The UI tests drive their blocking
 * dialogs from a WinForms timer, which acts on the form while the show call waits, so the asserts
 * after that call see what the tick recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's logging and About screen, run through the client's own code against the server
    /// stand-in.
    /// </summary>
    [Collection("Client")]
    public class ClientDeviceJobsTests : IDisposable
    {
        private string dir = Path.Combine(Path.GetTempPath(), "clientjobs" + Guid.NewGuid().ToString("N"));

        public ClientDeviceJobsTests()
        {
            // The constructor runs only when getApp has nothing, so the tests in this collection
            // share one app.
            if (MapApp.getApp() == null)
                new MapApp(null, null, new string[0]);
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LogsAreUploadedToTheServer()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            MapServer.MapDataServer server = new MapServer.MapDataServer(port, Path.Combine(dir, "server"), null, null);
            server.start();
            try
            {
                // One entry as the upload thread sends each of the kept logs.
                Assert.True(new Log("pump 7 failed", DateTime.Now).send("http://127.0.0.1:" + port + "/MapDataServer"));
                string logs = Path.Combine(dir, "server", "logs.txt");
                // logs.txt is expected to hold the sending device's id followed by a space, and
                // the message.
                Assert.Contains(DeviceInfo.getDeviceId() + " ", File.ReadAllText(logs));
                Assert.Contains("pump 7 failed", File.ReadAllText(logs));
            }
            finally
            {
                server.stop();
            }
        }

        [Fact]
        public void AboutShowsTheErrorLogs()
        {
            Logger.log("fan 3 stopped");
            string text = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            // Polls every 200 ms until the About form is open, then stops itself so it acts once.
            // It clicks the second item of the first menu, keeps the single text box's text and
            // closes the form, which lets ShowAbout return.
            timer.Tick += delegate
            {
                Form about = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is TormenoAbout);
                if (about == null)
                    return;
                timer.Stop();
                about.Menu.MenuItems[0].MenuItems[1].PerformClick();
                text = about.Controls.OfType<TextBox>().Single().Text;
                about.Close();
            };
            timer.Start();
            TormenoAbout.ShowAbout();

            Assert.Contains("fan 3 stopped", text);
        }

        [Fact]
        public void StartScreenRunsItsScriptBlocksAndFollowsAProjectLink()
        {
            // No browser engine here: the page keeps no text and its link is handed to the page's handler as a click would.
            MapApp.project = new Project();
            MethodInfo runScripts = typeof(BrowserScreen).GetMethod("runScripts", BindingFlags.NonPublic | BindingFlags.Static);
            // runScripts is private and static, so it is reached by reflection, one pass per
            // language. In the expected result each opening tag and its script become the printed
            // output while the closing tag stays: the talrovik block gives A3, then the lua block
            // gives B3.
            string html = (string)runScripts.Invoke(null, new object[] { "<p><talrovik>PRINT \"A\"; 1 + 2</talrovik>|", "<talrovik>", "</talrovik>", mapScriptType.talrovik });
            html = (string)runScripts.Invoke(null, new object[] { html + "<lua>mapevent.print(\"B\" .. 3)</lua></p>", "<lua>", "</lua>", mapScriptType.lua });
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                BrowserScreen screen = BrowserScreen.getActiveBrowserScreen();
                if (screen == null || !screen.Visible)
                    return;
                timer.Stop();
                // The private navigation handler gets the link as a tap on it would; showDialog is
                // expected to return the query part, Jobs.
                typeof(BrowserScreen).GetMethod("webBrowser1_Navigating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen,
                    new object[] { null, new WebBrowserNavigatingEventArgs(new Uri("http://project/?Jobs"), null) });
            };
            timer.Start();

            Assert.Equal("Jobs", BrowserScreen.showDialog(html, null));
            Assert.Equal("<p>A3</talrovik>|B3</lua></p>", html);
        }
    }
}
