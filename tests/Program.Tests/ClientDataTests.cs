/*
 * Tests for the client's local tables, driving real table code against a temporary directory. Each
 * test builds a small in-memory application with app(), then either saves and reloads a table
 * file, asks a synch rule for its upload bundle, or applies a received bundle. Bundles are passed
 * through sendAndReceive, so every check covers both the byte encoding and its decoding. The
 * constructor points the static ApplicationGlobals.tableDataDir at a fresh directory, and Dispose
 * deletes that directory, so a test only ever reads files it wrote itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Bravinix.DataRecordModel;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's local tables: the table file, the upload bundle a synch rule builds, and a received bundle applied
    /// to the table. The table code hands its loading to the main form (MapApp.getApp().InvokeAndWait), which runs it
    /// in place while the form has no window.
    /// </summary>
    public class ClientDataTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form is 32 hex digits with no hyphens, so each test instance gets its
        /// own directory name.
        /// </summary>
        private string dir = Path.Combine(Path.GetTempPath(), "clientdata" + Guid.NewGuid().ToString("N"));
        private List<RealAppData> apps = new List<RealAppData>();

        public ClientDataTests()
        {
            // MapApp is built only when getApp returns null, so later test instances reuse the one
            // already made instead of constructing another.
            if (MapApp.getApp() == null)
                new MapApp(null, null, new string[0]);
            Directory.CreateDirectory(dir);
            // The field is static and is set again for each test; xUnit runs the tests of one
            // class one after another, so each test sees its own directory here.
            ApplicationGlobals.tableDataDir = dir + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            // The recursive delete also removes the table files that saveDataToFile wrote into the
            // directory.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Every field is marked for synch. A key field gets the prefix "J", which is why the first
        /// row made by newRow is expected to have the key "J1" in the tests below.
        /// </summary>
        private static mapTableField field(string name, mapFieldDefType type, bool pk)
        {
            mapTableField f = new mapTableField();
            f.name = name;
            f.type = type;
            f.pk = pk;
            f.pkprefix = pk ? "J" : null;
            f.synch = true;
            return f;
        }

        /// <summary>
        /// An application with one table, Jobs (id, name, status, photo) with the detail table Parts (id, part), and the
        /// given synch rules on both.
        /// </summary>
        private AppData app(params mapSynchPolicy[] rules)
        {
            // Each call builds a fresh application over the same table directory, so a second call
            // to app() reads back what an earlier call saved, as at 573 and 691.
            mapTable table = new mapTable();
            table.name = "Jobs";
            table.fields = new mapTableField[] { field("id", mapFieldDefType.text, true), field("name", mapFieldDefType.text, false),
                field("status", mapFieldDefType.text, false), field("photo", mapFieldDefType.blob, false) };
            table.synchPolicies = rules;
            mapTable parts = new mapTable();
            parts.name = "Parts";
            parts.fields = new mapTableField[] { field("id", mapFieldDefType.text, true), field("part", mapFieldDefType.text, false) };
            // The detail table shares the same rules array, so a rule named on Jobs also exists on
            // Parts.
            parts.synchPolicies = rules;
            table.detailtables = new mapTable[] { parts };
            mapApplication application = new mapApplication();
            application.name = "App";
            application.metadata = new mapMetaData();
            application.metadata.secondarytables = new mapTable[] { table };
            RealAppData real = new RealAppData("App", application);
            // The tables are built from the metadata before the wrapper is made, and the wrapper
            // is what the tests hand to the table methods.
            real.buildTablesFromXml(application.metadata);
            apps.Add(real);
            return new AppData(real);
        }

        private static mapSynchPolicy rule(string name, mapSynchCondition condition)
        {
            mapSynchPolicy policy = new mapSynchPolicy();
            policy.name = name;
            if (condition != null)
                policy.synchConditions = new mapSynchCondition[] { condition };
            return policy;
        }

        /// <summary>
        /// A row as the server sent it: not new, last changed before the table's last synch.
        /// </summary>
        private static BravinixDataRow serverRow(BravinixDataTable table, string pk, string name, string status)
        {
            BravinixDataRow row = table.newRowWithPK(pk);
            row.setCellData("Jobs.name", name, false);
            row.setCellData("Jobs.status", status, false);
            // The row is marked not new and given timestamp 1, so after setLastSynch(2) it counts
            // as older than the last synch; only a later edit or delete makes it eligible for
            // upload.
            row.setNewRecord(false);
            row.updateTimeStamp(1);
            table.addRow(row);
            return row;
        }

        private static maptable parse(XMLData bundle)
        {
            return (maptable)new XmlSerializer(typeof(maptable)).Deserialize(bundle.getXmlStream());
        }

        private static XMLData sendAndReceive(XMLData bundle)
        {
            // The received bundle is read from a new stream over a copy of the sent bytes, so
            // nothing is carried over from the sending object.
            MemoryStream stream = new MemoryStream();
            bundle.send(stream);
            XMLData received = new XMLData();
            received.receive(new MemoryStream(stream.ToArray()), null);
            return received;
        }

        [Fact]
        public void TableSavedToItsFileLoadsBack()
        {
            AppData saved = app();
            BravinixDataTable table = saved.getDataTable("Jobs");
            BravinixDataRow row = table.newRow();
            // The markup characters and quotes in the name, and the byte 250 in the photo, check
            // that text escaping and binary cells survive the file intact.
            row.setCellData("Jobs.name", "Pump <5> & \"valve\"", false);
            row.setCellData("Jobs.photo", new byte[] { 1, 2, 3, 250 }, false);
            table.addRow(row);
            serverRow(table, "S1", "Fan", "open");
            table.saveDataToFile(saved);

            AppData loaded = app();

            BravinixDataTable back = loaded.getDataTable("Jobs");
            Assert.True(loaded.isInitialized());
            Assert.True(File.Exists(back.TableFilePath));
            // The two rows are J1, made by newRow, and S1, added as a server row.
            Assert.Equal(2, back.getNumRecords());
            Assert.Equal("Pump <5> & \"valve\"", back.getDataRow("J1").getCellData("Jobs.name"));
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, back.getDataRow("J1").getCellDataBytes("Jobs.photo"));
            Assert.Equal("open", back.getDataRow("S1").getCellData("Jobs.status"));
        }

        [Fact]
        public void UploadBundleHoldsTheNewChangedAndDeletedRecords()
        {
            AppData appData = app(rule("Upload", null));
            BravinixDataTable table = appData.getDataTable("Jobs");
            serverRow(table, "S1", "Fan", "open");
            BravinixDataRow changed = serverRow(table, "S2", "Tap", "open");
            BravinixDataRow deleted = serverRow(table, "S3", "Pipe", "open");
            // Setting the last synch to 2 after the server rows (timestamp 1) leaves S1 untouched;
            // S2 is then edited, S3 deleted and J1 added, so the expected keys are J1, S2, S3.
            table.setLastSynch(2);
            changed.setCellData("Jobs.name", "Tap 2", false);
            deleted.setDeleted(true);
            BravinixDataRow added = table.newRow();
            added.setCellData("Jobs.photo", new byte[] { 9, 8 }, false);
            table.addRow(added);

            RecordsToSend[] upload = table.getDescriptor().getSynchRule("Upload").getRecordsForUpdate(appData, true, 100);

            Assert.Single(upload);
            XMLData bundle = sendAndReceive(upload[0].xmlData);
            Dictionary<string, maprecord> records = new Dictionary<string, maprecord>();
            foreach (maprecord record in parse(bundle).records)
                records.Add(record.pk, record);
            Assert.Equal(new[] { "J1", "S2", "S3" }, new SortedSet<string>(records.Keys));
            Assert.Equal("Tap 2", records["S2"].getFieldValue("Jobs.name"));
            Assert.False(records["S2"].newrecord);
            Assert.True(records["S3"].deleted);
            // A deleted record is expected to carry only its key, with no fields.
            Assert.Null(records["S3"].fields);
            Assert.True(records["J1"].newrecord);
            // The photo field's value in the record is the key under which its bytes are stored
            // among the bundle's blobs.
            Assert.Equal(new byte[] { 9, 8 }, bundle.getBlobs()[records["J1"].getFieldValue("Jobs.photo")]);
        }

        [Fact]
        public void SynchConditionsChooseTheRowsUploaded()
        {
            mapSynchCondition done = new mapSynchCondition();
            done.field = "Jobs.status";
            done.@operator = mapOperators.eq;
            done.value = "done";
            AppData appData = app(rule("Done", done));
            BravinixDataTable table = appData.getDataTable("Jobs");
            serverRow(table, "S1", "Fan", "open");
            serverRow(table, "S2", "Tap", "open");
            table.setLastSynch(2);
            // S1 now has status "done" and matches the condition, but S2 only has a new name with
            // status still "open", so it is left out even though it changed.
            table.getDataRow("S1").setCellData("Jobs.status", "done", false);
            table.getDataRow("S2").setCellData("Jobs.name", "Tap 2", false);

            RecordsToSend[] upload = table.getDescriptor().getSynchRule("Done").getRecordsForUpdate(appData, true, 100);

            Assert.Single(upload);
            Assert.Equal("S1", Assert.Single(parse(upload[0].xmlData).records).pk);
        }

        [Fact]
        public void ReceivedBundleUpdatesRekeysAddsAndDeletesRows()
        {
            AppData appData = app(rule("Upload", null));
            BravinixDataTable table = appData.getDataTable("Jobs");
            serverRow(table, "S1", "Fan", "open");
            serverRow(table, "S2", "Tap", "open");
            BravinixDataRow added = table.newRow();
            added.setCellData("Jobs.name", "Valve", false);
            table.addRow(added);
            XMLData bundle = new XMLData();
            // The bundle updates S1, gives the local new row J1 the server key 100 through origpk,
            // adds S9 with a photo stored as blob "1-Jobs.photo", and deletes S2.
            bundle.setXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><table name=\"Jobs\" timestamp=\"5\"><records>"
                + "<record pk=\"S1\"><fields><field name=\"Jobs.status\" value=\"done\"/></fields></record>"
                + "<record pk=\"100\" origpk=\"J1\"><fields><field name=\"Jobs.id\" value=\"100\"/><field name=\"Jobs.status\" value=\"new\"/></fields></record>"
                + "<record pk=\"S9\"><fields><field name=\"Jobs.name\" value=\"Hose\"/><field name=\"Jobs.photo\" value=\"1-Jobs.photo\"/></fields></record>"
                + "</records><deleted><pk value=\"S2\"/></deleted></table>");
            bundle.addBlob("1-Jobs.photo", new byte[] { 7 });
            StringBuilder notify = new StringBuilder();

            SynchResults results = table.loadFromXml(appData, new List<NotifyObject>(), sendAndReceive(bundle), notify, true, false,
                new List<BravinixDataTable>(), new List<BravinixDataRow>());

            Assert.Equal("done", table.getDataRow("S1").getCellData("Jobs.status"));
            Assert.Null(table.getDataRow("J1"));
            Assert.Same(added, table.getDataRow("100"));
            Assert.Equal("100", added.getPKValue());
            // The rekeyed row stops being new and keeps its local name "Valve", because the bundle
            // sends only its id and status.
            Assert.False(added.isNewRecord());
            Assert.Equal("new", added.getCellData("Jobs.status"));
            Assert.Equal("Valve", added.getCellData("Jobs.name"));
            Assert.Equal(new byte[] { 7 }, table.getDataRow("S9").getCellDataBytes("Jobs.photo"));
            Assert.Null(table.getDataRow("S2"));
            // Three rows remain: S1, 100 and S9, since S2 was deleted.
            Assert.Equal(3, table.getNumRecords());
            Assert.Equal(new[] { "S1", "100", "S9" }, results.getRecordsReceived());
            Assert.Equal(new[] { "S2" }, results.getDeletedRecords());
            // Only S9 counts as new; 100 is the existing local row under a new key.
            Assert.Equal("S9", Assert.Single(results.getNewRecords()).getPKValue());
            Assert.Equal("<received><pk value=\"S1\"/><pk value=\"100\"/><pk value=\"S9\"/></received><deleted><pk value=\"S2\"/></deleted>", notify.ToString());
        }

        [Fact]
        public void DetailRowsGoWithTheirRecordToTheTableFileAndTheUpload()
        {
            AppData saved = app(rule("Upload", null));
            BravinixDataTable table = saved.getDataTable("Jobs");
            BravinixDataRow job = table.newRow();
            table.addRow(job);
            // A detail table is reached as the cell named after it on its master row.
            BravinixDataTable parts = (BravinixDataTable)job.getCellData("Parts");
            BravinixDataRow part = parts.newRow();
            part.setCellData("Parts.part", "Gasket 2", false);
            parts.addRow(part);

            // The upload is taken before the save, and both are expected to include the part row
            // under its job.
            RecordsToSend[] upload = table.getDescriptor().getSynchRule("Upload").getRecordsForUpdate(saved, true, 100);
            table.saveDataToFile(saved);

            maprecord sent = Assert.Single(parse(sendAndReceive(upload[0].xmlData)).records);
            Assert.Equal("Gasket 2", Assert.Single(Assert.Single(sent.detailrecords).detailrecord).getFieldValue("Parts.part"));
            // A fresh app() reads the saved file, and the job's key is J1 because it was the first
            // new row.
            BravinixDataTable back = (BravinixDataTable)app().getDataTable("Jobs").getDataRow("J1").getCellData("Parts");
            Assert.Equal("Gasket 2", back.getDataRow(part.getPKValue()).getCellData("Parts.part"));
        }

        [Fact]
        public void EmptyCellsReadAsZeroAndGoAsEmptyParameters()
        {
            // The row is never added to a table; only its cell reads and its parameter string are
            // checked.
            BravinixDataRow row = app().getDataTable("Jobs").newRowWithPK("J1");
            row.setCellData("Jobs.name", "Pump", false);

            Assert.Equal(0L, row.getCellDataLong("Jobs.status"));
            // The status cell, never set, is expected to appear as an empty value between its
            // separators.
            Assert.Contains("&Jobs.name=Pump&Jobs.status=&", row.getColumnsAsParameters());
        }

        [Fact]
        public void BundleWithABadChecksumIsRefused()
        {
            XMLData bundle = new XMLData();
            bundle.setXml("<table name=\"Jobs\"/>");
            bundle.addBlob("1-Jobs.photo", new byte[] { 1, 2, 3 });
            MemoryStream stream = new MemoryStream();
            bundle.send(stream);
            byte[] bytes = stream.ToArray();
            // Encoding.ASCII turns each byte into exactly one char, so the string index equals the
            // byte offset. For example, if the name "1-Jobs.photo" (12 chars) starts at offset 40,
            // the byte flipped is at 40 + 12 + 4 = 56.
            int blob = Encoding.ASCII.GetString(bytes).IndexOf("1-Jobs.photo") + "1-Jobs.photo".Length + 4;
            // Flipping a single bit changes the sent bytes by one byte, and receive is expected to
            // refuse them with a CrcException.
            bytes[blob] ^= 0x40;

            Assert.Throws<CrcException>(() => new XMLData().receive(new MemoryStream(bytes), null));
        }

        [Fact]
        public void BundleStartsWithTextOfItsOwnBytesOnly()
        {
            XMLData bundle = new XMLData();
            // The é is a non-ASCII character, so this covers text where the character count and
            // byte count can differ.
            bundle.setXml("<café/>");

            // equals is expected to be true for a leading part of the XML and false for text that
            // runs past its end.
            Assert.True(bundle.equals("<café"));
            Assert.False(bundle.equals("<café/><more/>"));
        }
    }
}
