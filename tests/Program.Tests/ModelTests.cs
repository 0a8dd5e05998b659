/*
 * Tests the project model: saving and reloading a project file both encoded and as plain XML, a
 * failing save leaving the earlier file untouched, Check reporting an application without forms,
 * deleting a tab, and a language file round trip. newProject builds the small project each test
 * starts from. The tests that save first set the static LicenseActivation.curLicense, which all
 * tests share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Xunit;

namespace Program.Tests
{
    public class ModelTests
    {
        // A project with one application that has metadata but no form.
        static mapProject newProject(string path)
        {
            mapProject p = new mapProject();
            p.name = "roundtrip";
            p.xsdversion = "3.2";
            p.localPath = path;
            p.applications = new mapApplications();
            mapApplication app = new mapApplication();
            app.name = "app1";
            app.metadata = new mapMetaData();
            p.applications.application = new mapApplication[] { app };
            // Called once the application array is in place and before associatedDeployProject is
            // used on the next line; tests that change the tree afterwards call it again.
            p.setParentReferences();
            p.associatedDeployProject.dbinfo.ODBCDatabaseName = "sales";
            return p;
        }

        [Fact]
        public void ProjectSavedAndLoadedPlainAndEncrypted()
        {
            // Behind the licence gate: an unactivated licence built in memory (free, so saves are encrypted).
            LicenseActivation.curLicense = new LicenseActivation("not a key");
            // A fresh directory named by a new Guid keeps runs from reading each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "modeltest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "p.map");
            mapProject p = newProject(path);
            Assert.True(p.save(false));
            // Text that does not start with "<" shows the save wrote an encoded file rather than
            // plain XML.
            Assert.False(File.ReadAllText(path).StartsWith("<"));

            bool decoded = false;
            mapProject q = mapProject.loadFromFile(path, ref decoded);
            q.setParentReferences();
            Assert.True(decoded);
            Assert.Equal("roundtrip", q.name);
            // The "free:" licence read back comes from the unactivated licence set before the
            // save.
            Assert.Equal("free:", q.license);
            Assert.Equal("app1", q.applications.application[0].name);
            Assert.Equal("sales", q.seldbinfo.ODBCDatabaseName);

            // Rewriting the same project with the plain serializer gives the unencoded case, so
            // the next load must report decoded as false.
            File.WriteAllText(path, ObjectXMLSerializer<mapProject>.SaveToString(q));
            decoded = false;
            mapProject r = mapProject.loadFromFile(path, ref decoded);
            Assert.False(decoded);
            Assert.Equal("app1", r.applications.application[0].name);
        }

        [Fact]
        public void SaveThatFailsLeavesTheSavedProjectAsItWas()
        {
            LicenseActivation.curLicense = new LicenseActivation("not a key");
            string path = Path.Combine(Path.GetTempPath(), "modeltest" + Guid.NewGuid().ToString("N") + ".map");
            mapProject p = newProject(path);
            Assert.True(p.save(false));
            byte[] saved = File.ReadAllBytes(path);
            // A field of a type the project file cannot hold fails the save; its message is closed.
            p.applications.application[0].forms = new mapOption[] { new mapOption() { tabs = new mapTabs() { tab = new mapTab[] { new mapTab() { fields = new mapFields() { Items = new object[] { "not a field" } } } } } } };
            // The failing save shows a message; this timer closes every open form each 100 ms so
            // that message cannot block the test.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    form.Close();
            };
            timer.Start();

            // The timer is started before the save because the message appears while save runs.
            Assert.False(p.save(false));
            timer.Stop();
            // Identical bytes show the failed save left the file from the first save in place.
            Assert.Equal(saved, File.ReadAllBytes(path));
        }

        [Fact]
        public void CheckReportsAnApplicationWithoutForms()
        {
            // A null path is enough here because Check reads no file.
            mapProject p = newProject(null);
            List<CheckError> errors = new List<CheckError>();
            Assert.True(p.Check(errors, true));
            CheckError e = errors.Find(delegate(CheckError x) { return x.code == 107; });
            Assert.NotNull(e);
            // The missing form must be reported as an Error, not a lower type, and its text names
            // the unset form.
            Assert.Equal(CheckError.Types.Error, e.type);
            Assert.Contains("form: not set", e.ToString());
        }

        [Fact]
        public void DeletingOneOfTwoTabsLeavesTheOtherWithTheFormColors()
        {
            mapProject p = newProject(null);
            mapOption form = new mapOption() { id = "f", name = "f", tabs = new mapTabs() { tab = new mapTab[] { new mapTab(), new mapTab() } } };
            p.applications.application[0].forms = new mapOption[] { form };
            p.setParentReferences();
            form.tabs.tab[1].DeleteMe();
            Assert.Single(form.tabs.tab);
            // After the second tab is deleted, the remaining tab must still carry the form's
            // BackColor.
            Assert.Equal(form.BackColor, form.tabs.tab[0].BackColor);
        }

        [Fact]
        public void LanguageFileExportedAndImportedKeepsTabsAndLineBreaks()
        {
            mapProject p = newProject(null);
            p.AddLanguage("en");
            p.AddLanguage("de");
            // The tab and newline in this value check that export and import keep them rather than
            // splitting on them.
            p.languages[0].setResourceString("res_1", "Name\tand\nline");
            p.languages[1].setResourceString("res_1", "Name");
            // GetTempFileName creates the file; it is deleted once the import has read it back.
            string file = Path.GetTempFileName();
            p.exportLanguageFile(file);
            p.importLanguageFile(file);
            File.Delete(file);
            Assert.Equal("Name\tand\nline", p.languages[0].getResourceString("res_1"));
            Assert.Equal("Name", p.languages[1].getResourceString("res_1"));
        }
    }
}
