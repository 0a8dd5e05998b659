using System;
using System.IO;
using System.Text;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's start against the server stand-in: the setup screen's Reload (MapApp.reloadProject) downloads the
    /// published project, keeps it in project.xml, and the next start loads it from there; Start opens an application
    /// on its initial screen.
    /// </summary>
    public class ClientShellTests : ClientServerBase
    {
        public ClientShellTests() : base("clientshell")
        {
        }

        private static mapOption form(string id)
        {
            mapTab tab = new mapTab();
            tab.name = id;
            tab.fields = new mapFields();
            tab.fields.Items = new object[0];
            mapOption option = new mapOption();
            option.id = id;
            option.name = id;
            option.tabs = new mapTabs();
            option.tabs.tab = new mapTab[] { tab };
            return option;
        }

        private static mapProject project()
        {
            mapApplication app = new mapApplication();
            app.name = "Jobs";
            app.metadata = new mapMetaData();
            app.forms = new mapOption[] { form("First"), form("Second") };
            app.initialscreen = "Form: Second";
            mapProject p = new mapProject();
            p.name = "P";
            p.applications = new mapApplications();
            p.applications.application = new mapApplication[] { app };
            return p;
        }

        private static string projectXml()
        {
            MemoryStream ms = new MemoryStream();
            XmlUtils.writeXML<mapProject>(project(), ms);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        [Fact]
        public void ReloadDownloadsTheProjectAndTheNextStartLoadsIt()
        {
            File.WriteAllText(Path.Combine(dir, "server", "project.xml"), projectXml());
            // The server knows the device's PIN from devices.txt.
            File.WriteAllText(Path.Combine(dir, "server", "devices.txt"), DeviceInfo.getPIN() + "\n");
            MapApp.getApp().reloadProject();

            Assert.Equal(new string[] { "Jobs" }, MapApp.project.getAppNames());
            Assert.Equal(new string[] { "Jobs" }, new Project().getAppNames());
        }

        [Fact]
        public void StartOpensTheApplicationOnItsInitialScreen()
        {
            MapApp.project.buildProject(project(), true);
            AppData jobs = MapApp.project.getAppData("Jobs");
            // Its data count as loaded, so the start does not synch them first.
            jobs.setInitialized(true);
            MapApp.getApp().startApp(jobs, null, null, false, false);

            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            Assert.Equal("Second", screen.getMapOption().id);
            Assert.True(screen.Visible);
            Assert.Equal("Jobs", MapApp.getApp().getAppInstance().getAppData().getName());
            screen.Hide();
        }

        [Fact]
        public void ServerMessageReachesTheCallerWithItsText()
        {
            // Nothing published: the server answers "message:..." at once, which is not retried.
            UserMessageException e = Assert.Throws<UserMessageException>(
                () => new DataSync(null, null, false).sendDataWithLogin(url + "/ProjectXml", null, "PIN=1"));

            Assert.Equal("No project has been published to this server", e.Message);
        }
    }
}
