/*
 * Runs a MapDataServer on a free loopback port with a fresh temp folder for each test, and talks
 * to it over HTTP as devices and an admin would. The constructor starts the server and writes the
 * device and user lists; Dispose stops it and deletes the folder. Helpers build the requests:
 * publish posts the encrypted project to /Admin, and upload splits an XMLData bundle into numbered
 * blocks for /DataReceiver. call does a GET or POST and returns the raw body with headers. text,
 * xml and md5 turn bodies and passwords into values the tests compare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Xml;
using Xunit;

namespace Program.Tests
{
    // The designer's publish and the client's sync are not built yet, so these send the requests
    // as PublishMethods, ReloadThread, DataSync and ConnectionManager/XMLData put them together.
    public class MapServerTests : IDisposable
    {
        /// <summary>
        /// One table, orders, with integer primary key id, a string item and a bitmap photo.
        /// </summary>
        const string ProjectXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<project name=\"Demo\" version=\"7\"><applications><application name=\"Orders\"><metadata><secondarytables>" +
            "<table name=\"orders\"><fields><field name=\"id\" type=\"integer\" pk=\"true\" /><field name=\"item\" type=\"string\" /><field name=\"photo\" type=\"bitmap\" /></fields></table>" +
            "</secondarytables></metadata></application></applications></project>";

        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder and server.
        /// </summary>
        string folder = Path.Combine(Path.GetTempPath(), "mapserver" + Guid.NewGuid().ToString("N"));
        string url;
        MapServer.MapDataServer server;

        public MapServerTests()
        {
            // Binding to port 0 makes the system choose an unused port, which is read and released
            // for the server.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            url = "http://127.0.0.1:" + port + "/MapDataServer";
            server = new MapServer.MapDataServer(port, folder, "admin", "adminpw");
            server.start();
            File.WriteAllText(Path.Combine(folder, "devices.txt"), "DEVA\n \t\n DEVB\n");
            // User anna with password secret; logins send the MD5 of the password.
            File.WriteAllText(Path.Combine(folder, "users.txt"), "anna secret\n");
        }

        public void Dispose()
        {
            server.stop();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PublishedProjectIsDownloadedByAKnownDevice()
        {
            // Before any publish, a known device gets a message instead of a project.
            Assert.Equal("message:No project has been published to this server", text(call("/ProjectXml?PIN=DEVA", null, out _)));
            Assert.Equal("ok project Demo version 7 published", publish("admin", "adminpw"));
            WebHeaderCollection headers;
            // projver comes from the project's version attribute, and scriptdebug from the publish
            // form.
            Assert.Equal(ProjectXml, text(call("/ProjectXml?PIN=DEVA&DEV=WM&MODEL=x&OS=5&VER=1", null, out headers)));
            Assert.Equal("7", headers["projver"]);
            Assert.Equal("true", headers["scriptdebug"]);
            Assert.Equal("*unauthorized unknownpin DEVC", text(call("/ProjectXml?PIN=DEVC", null, out _)));
            // devices.txt's line of white space and the blank one after its last newline are no device;
            // a line's PIN is its first word.
            Assert.Equal("*unauthorized unknownpin ", text(call("/ProjectXml?PIN=", null, out _)));
            Assert.Equal(ProjectXml, text(call("/ProjectXml?PIN=DEVB", null, out _)));
            // A user request from DEVC turns that PIN from unknown into pending.
            call("/requestuser.jsp?username=bob&password=&deviceid=DEVC", null, out _);
            Assert.Equal("*unauthorized userpending DEVC", text(call("/ProjectXml?PIN=DEVC", null, out _)));
            Assert.Equal("okhost;a;;b%", text(call("/Admin?req=pluginnames&plugin=x", null, out _)));
        }

        [Fact]
        public void RecordsUploadedByOneDeviceAreDownloadedByAnother()
        {
            publish("admin", "adminpw");
            // Fixed seed gives repeatable bytes; 60000 bytes makes the bundle larger than one
            // 55000-byte block.
            byte[] photo = new byte[60000];
            new Random(1).NextBytes(photo);
            // A new record with a device key and a photo: two blocks, the first answered "chunk accepted".
            XmlDocument reply = upload("DEVA", "<table name=\"orders\"><records><record pk=\"-1\" newrecord=\"true\"><fields><field name=\"id\" value=\"-1\" />" +
                "<field name=\"item\" value=\"apples\" /><field name=\"photo\" value=\"1-photo\" /></fields></record></records></table>", photo);
            XmlElement rec = (XmlElement)reply.SelectSingleNode("/table/records/record");
            // The server replaces the device's key -1 with 1 and returns the old one in origpk.
            Assert.Equal("1", rec.GetAttribute("pk"));
            Assert.Equal("-1", rec.GetAttribute("origpk"));
            Assert.Equal("1", ((XmlElement)rec.SelectSingleNode("fields/field[@name='id']")).GetAttribute("value"));

            // Another device, from timestamp 0, gets every record; the answer is an XMLData bundle
            // whose blobs are keyed by the photo field's value.
            MapServer.XMLData down = MapServer.XMLData.receive(call("/DataSender?TABLENAME=orders&RULE=r&TIMESTAMP=0&PIN=DEVB&TABLENAME=orders&RULE=r&TIMESTAMP=0", null, out _));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(down.xml);
            rec = (XmlElement)doc.SelectSingleNode("/table/records/record[@pk='1']");
            Assert.Equal("apples", ((XmlElement)rec.SelectSingleNode("fields/field[@name='item']")).GetAttribute("value"));
            Assert.Equal(photo, down.blobs[((XmlElement)rec.SelectSingleNode("fields/field[@name='photo']")).GetAttribute("value")]);

            // A FIND field the table has must match; one it does not have is ignored.
            string find = HttpUtility.UrlEncode("<table name=\"find\"><records><record><fields><field name=\"item\" value=\"pears\" /><field name=\"userid\" value=\"anna\" /></fields></record></records></table>");
            // item pears does not match apples, and userid is not a field of orders, so no record
            // comes back.
            Assert.Empty(xml(call("/DataSender?TABLENAME=orders&TIMESTAMP=0&PIN=DEVB&FIND=" + find, null, out _)).SelectNodes("/table/records/record"));

            // Milliseconds since 1970 before the delete; the short sleep puts the deletion after
            // this time.
            long since = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
            System.Threading.Thread.Sleep(5);
            reply = upload("DEVA", "<table name=\"orders\"><records><record pk=\"1\" deleted=\"true\" /></records></table>", null);
            Assert.Equal("1", ((XmlElement)reply.SelectSingleNode("/table/deleted/pk")).GetAttribute("value"));
            // Only changes after since: the record is gone and its key is listed under deleted.
            doc = xml(call("/DataSender?TABLENAME=orders&TIMESTAMP=" + since + "&PIN=DEVB", null, out _));
            Assert.Empty(doc.SelectNodes("/table/records/record"));
            Assert.Equal("1", ((XmlElement)doc.SelectSingleNode("/table/deleted/pk")).GetAttribute("value"));
        }

        [Fact]
        public void BadLoginsAreRefused()
        {
            Assert.Equal("unauthorized", publish("admin", "wrong"));
            publish("admin", "adminpw");
            // PASS is the lowercase hex MD5; a good login answers XML whose root names the user.
            Assert.Equal("anna", xml(call("/UpdatePassword?PIN=&USER=anna&PASS=" + md5("secret"), null, out _)).DocumentElement.GetAttribute("name"));
            Assert.Equal("*unauthorized badlogin anna", text(call("/UpdatePassword?PIN=&USER=anna&PASS=" + md5("guess"), null, out _)));
            Assert.Equal("*unauthorized unknownuser bob", text(call("/DataSender?TABLENAME=orders&TIMESTAMP=0&PIN=DEVA&USER=bob&PASS=" + md5("x"), null, out _)));
        }

        string publish(string user, string pw)
        {
            // The project is encrypted, then URL-encoded; plugin_host is URL-encoded too because
            // it contains a semicolon.
            string form = "req=project&data=" + HttpUtility.UrlEncode(AESEncryption.EncryptDecrypt.encrypt2(ProjectXml)) + "&deploytype=WM&user=" + user + "&pw=" + pw +
                "&scriptdebug=true&plugin_host=" + HttpUtility.UrlEncode("a;b");
            return text(call("/Admin", Encoding.UTF8.GetBytes(form), out _));
        }

        // The bundle as XMLData.send writes it, cut in 55000-byte blocks as sendBlock sends them.
        XmlDocument upload(string pin, string table, byte[] blob)
        {
            MapServer.XMLData bundle = new MapServer.XMLData();
            bundle.xml = table;
            if (blob != null)
                bundle.blobs["1-photo"] = blob;
            byte[] all = bundle.send();
            // Rounds up: a 60100-byte bundle gives (60100 + 54999) / 55000 = 2 blocks, the second
            // 5100 bytes long.
            int total = (all.Length + 54999) / 55000;
            byte[] answer = null;
            for (int n = 1; n <= total; n++)
            {
                int len = Math.Min(55000, all.Length - (n - 1) * 55000);
                MemoryStream block = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(block);
                // Each block starts with three big-endian ints (block count, block number from 1,
                // data length), then its data.
                bw.Write(IPAddress.HostToNetworkOrder(total));
                bw.Write(IPAddress.HostToNetworkOrder(n));
                bw.Write(IPAddress.HostToNetworkOrder(len));
                bw.Write(all, (n - 1) * 55000, len);
                answer = call("/DataReceiver?CHUNKED=TRUE&TABLENAME=orders&RULE=r&SESS=1&PIN=" + pin + "&TABLENAME=orders&RULE=r&SESS=1", block.ToArray(), out _);
                // Every block but the last must be answered "chunk accepted"; only the last answer
                // is returned.
                if (n < total)
                    Assert.Equal("chunk accepted", text(answer));
            }
            // With a blob, the answer is itself an XMLData bundle, and its xml is parsed;
            // otherwise the body is plain XML.
            if (blob != null)
                return xml(Encoding.UTF8.GetBytes(MapServer.XMLData.receive(answer).xml));
            return xml(answer);
        }

        byte[] call(string path, byte[] body, out WebHeaderCollection headers)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url + path);
            if (body != null)
            {
                req.Method = "POST";
                // Block uploads go as "image/", everything else as a form post.
                req.ContentType = path.Contains("CHUNKED") ? "image/" : "application/x-www-form-urlencoded";
                using (Stream s = req.GetRequestStream())
                    s.Write(body, 0, body.Length);
            }
            // HttpWebRequest throws WebException on error status codes, so refusals compared here
            // come back as successful responses with a text body.
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                headers = resp.Headers;
                MemoryStream ms = new MemoryStream();
                resp.GetResponseStream().CopyTo(ms);
                return ms.ToArray();
            }
        }

        static string text(byte[] data)
        {
            return Encoding.UTF8.GetString(data);
        }

        static XmlDocument xml(byte[] data)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text(data));
            return doc;
        }

        static string md5(string s)
        {
            // 32 lowercase hex characters with no dashes.
            return BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(s))).Replace("-", "").ToLower();
        }
    }
}
