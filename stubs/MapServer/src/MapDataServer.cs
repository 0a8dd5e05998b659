// Stand-in for the product's server, which is not in the tree. The designer (004) publishes a
// project to <server>/Admin; the client (001/003) downloads it from /ProjectXml, synchronises its
// tables through /DataSender, /DataReceiver and /DataNotifier, logs in through /UpdatePassword and
// sends its logs to /Admin?req=sendlog. It listens on 127.0.0.1 and answers only from what it was
// given, kept in its data folder:
//   project.xml        the published project (the req=project data, decrypted with decrypt2)
//   publish.txt        the other fields of that publish (scriptdebug, plugin_<name>, ...)
//   devices.txt        the PINs allowed in when the project validates devices by PIN, one a line;
//                      "<PIN> wipe" or "<PIN> lockout" answers that device "*WIPE" (the client
//                      deletes its data) or "*LOCKOUT" (it shows that reply)
//   requests.txt       devices that asked for access through requestuser.jsp, until an admin
//                      moves them to devices.txt
//   users.txt          "user password" lines for client logins
//   tables/<name>.xml  the records received, each with the server time of its last change
//   logs.txt           the logs clients sent
//   notified.txt       "<PIN> <table> received|deleted <pk>" lines: the keys devices said they
//                      received or removed (DataNotifier), on which the real server runs the rule's SQL
// It also stands in for the card-payment gateway that TalroVik's CHARGECREDITCARD posts to (the
// script names its URL): a request to <server>/x-chargeweb.dll is always declined.
// Usage: mono MapServer.exe <port> <datafolder> [<adminuser> <adminpassword>]
// With an admin user given, a publish must carry it ("unauthorized" otherwise).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace MapServer
{
    public class MapDataServer
    {
        private HttpListener listener = new HttpListener();
        private string folder;
        private string adminUser;
        private string adminPassword;
        private Dictionary<string, MemoryStream> chunks = new Dictionary<string, MemoryStream>();

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: MapServer.exe <port> <datafolder> [<adminuser> <adminpassword>]");
                return;
            }
            MapDataServer server = new MapDataServer(int.Parse(args[0]), args[1], args.Length > 3 ? args[2] : null, args.Length > 3 ? args[3] : null);
            server.start();
            Console.WriteLine("MapServer listening on http://127.0.0.1:" + args[0] + "/ with data in " + Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }

        public MapDataServer(int port, string folder, string adminUser, string adminPassword)
        {
            this.folder = folder;
            this.adminUser = adminUser;
            this.adminPassword = adminPassword;
            Directory.CreateDirectory(Path.Combine(folder, "tables"));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void start()
        {
            listener.Start();
            new Thread(run) { IsBackground = true }.Start();
        }

        public void stop()
        {
            listener.Close();
        }

        private void run()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    handle(ctx);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    try
                    {
                        answer(ctx, 500, "text/plain", e.Message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Requests are told apart by the last part of the path, so the server url may carry a
        /// base path such as /MapDataServer. The first value of a repeated parameter counts (the
        /// client sends its rule parameters twice).
        /// </summary>
        private void handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = req.Url.AbsolutePath.Substring(req.Url.AbsolutePath.LastIndexOf('/') + 1);
            NameValueCollection prms = HttpUtility.ParseQueryString(req.Url.Query, Encoding.GetEncoding(28591));
            byte[] body = readAll(req.InputStream);
            if (req.HttpMethod == "POST" && prms["CHUNKED"] == null)
            {
                prms.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
            }
            Console.WriteLine(req.HttpMethod + " " + path + " " + first(prms, "req") + first(prms, "TABLENAME"));
            if (path == "Admin")
            {
                admin(ctx, prms);
                return;
            }
            if (path == "login.jsp")
            {
                answer(ctx, 200, "text/html", "<html><body><h3>MapServer</h3><p>" + HttpUtility.HtmlEncode(projectSummary()) + "</p></body></html>");
                return;
            }
            if (path == "requestuser.jsp")
            {
                File.AppendAllText(file("requests.txt"), first(prms, "deviceid") + " " + first(prms, "username") + "\n");
                answer(ctx, 200, "text/html", "<html><body>Access for device " + HttpUtility.HtmlEncode(first(prms, "deviceid")) + " has been requested.</body></html>");
                return;
            }
            if (path == "x-chargeweb.dll")
            {
                answer(ctx, 200, "text/xml", declined(body));
                return;
            }
            XMLData upload = null;
            if (first(prms, "CHUNKED") == "TRUE")
            {
                upload = receiveChunk(path, prms, body);
                if (upload == null)
                {
                    answer(ctx, 200, "text/plain", "chunk accepted");
                    return;
                }
            }
            XmlDocument project = loadProject();
            string refused = project == null ? "message:No project has been published to this server" : checkLogin(path, prms, project);
            if (refused != null)
            {
                answer(ctx, 200, "text/plain", refused);
                return;
            }
            ctx.Response.AddHeader("projver", project.DocumentElement.GetAttribute("version"));
            if (publishField("scriptdebug") == "true")
            {
                ctx.Response.AddHeader("scriptdebug", "true");
            }
            if (path == "ProjectXml")
            {
                answer(ctx, 200, "text/xml; charset=utf-8", read("project.xml"));
            }
            else if (path == "UpdatePassword")
            {
                answerXml(ctx, "<user name=\"" + escape(first(prms, "USER")) + "\"/>", null);
            }
            else if (path == "DataSender")
            {
                dataSender(ctx, prms, project);
            }
            else if (path == "DataReceiver" && upload != null)
            {
                dataReceiver(ctx, prms, upload, project);
            }
            else if (path == "DataNotifier" && upload != null)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(upload.xml);
                foreach (XmlElement pk in doc.SelectNodes("/pks/*/pk"))
                    File.AppendAllText(file("notified.txt"), first(prms, "PIN") + " " + first(prms, "TABLENAME") + " " + pk.ParentNode.Name + " " + pk.GetAttribute("value") + "\n");
                answerXml(ctx, upload.xml, null);
            }
            else
            {
                answer(ctx, 404, "text/plain", "unknown request " + path);
            }
        }

        private void admin(HttpListenerContext ctx, NameValueCollection prms)
        {
            string req = first(prms, "req");
            if (req == "ver")
            {
                answer(ctx, 200, "text/plain", FileVersionInfo.GetVersionInfo(typeof(MapDataServer).Assembly.Location).FileVersion);
            }
            else if (req == "project")
            {
                answer(ctx, 200, "text/plain", publish(prms));
            }
            else if (req == "testdb")
            {
                answer(ctx, 200, "text/plain", "This server has no database driver for " + first(prms, "dbtype") + " " + first(prms, "dburl") +
                    "%It keeps the records it receives in " + Path.GetFullPath(folder));
            }
            else if (req == "pluginnames")
            {
                // "ok" then name;value pairs split by '%', with ";;" for ';' and "%%" for '%'.
                StringBuilder sb = new StringBuilder("ok");
                NameValueCollection fields = HttpUtility.ParseQueryString(read("publish.txt"));
                foreach (string key in fields.AllKeys)
                {
                    if (key != null && key.StartsWith("plugin_"))
                    {
                        sb.Append(pluginText(key.Substring(7)) + ";" + pluginText(fields[key]) + "%");
                    }
                }
                answer(ctx, 200, "text/plain", sb.ToString());
            }
            else if (req == "pluginmetadata")
            {
                answer(ctx, 200, "text/xml; charset=utf-8", read("project.xml"));
            }
            else if (req == "recentlogs")
            {
                answer(ctx, 200, "text/plain; charset=utf-8", read("logs.txt"));
            }
            else if (req == "sendlog")
            {
                File.AppendAllText(file("logs.txt"), first(prms, "PIN") + " " + first(prms, "DATE") + " " + first(prms, "MSG") + "\n");
                answer(ctx, 200, "text/plain", "ok");
            }
            else
            {
                answer(ctx, 404, "text/plain", "unknown request " + req);
            }
        }

        /// <summary>
        /// Keeps the project the designer sends (encrypt2 of its XML) and the other fields of the
        /// publish.
        /// </summary>
        private string publish(NameValueCollection prms)
        {
            if (adminUser != null && (first(prms, "user") != adminUser || first(prms, "pw") != adminPassword))
            {
                return "unauthorized";
            }
            string xml = AESEncryption.EncryptDecrypt.decrypt2(first(prms, "data") ?? "");
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException e)
            {
                return "The project data could not be read: " + e.Message;
            }
            if (doc.DocumentElement.Name != "project")
            {
                return "The data is not a project";
            }
            File.WriteAllText(file("project.xml"), xml, new UTF8Encoding(false));
            StringBuilder sb = new StringBuilder();
            foreach (string key in prms.AllKeys)
            {
                if (key != null && key != "data" && key != "pw")
                {
                    sb.Append("&" + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(first(prms, key)));
                }
            }
            File.WriteAllText(file("publish.txt"), sb.ToString());
            return "ok project " + doc.DocumentElement.GetAttribute("name") + " version " + doc.DocumentElement.GetAttribute("version") + " published";
        }

        /// <summary>
        /// Returns the text/plain refusal the client reads, or null. UpdatePassword carries no PIN.
        /// </summary>
        private string checkLogin(string path, NameValueCollection prms, XmlDocument project)
        {
            string validate = project.DocumentElement.GetAttribute("validatedevice");
            string pin = first(prms, "PIN");
            string[] device = null;
            // a line's PIN is its first word
            foreach (string line in lines("devices.txt"))
            {
                if (device == null && words(line)[0] == pin)
                    device = words(line);
            }
            if (device != null && device.Length > 1 && (device[1] == "wipe" || device[1] == "lockout"))
            {
                return "*" + device[1].ToUpper();
            }
            if (path != "UpdatePassword" && (validate == "" || validate == "PIN"))
            {
                if (device == null)
                {
                    foreach (string line in lines("requests.txt"))
                    {
                        if (words(line)[0] == pin)
                            return "*unauthorized userpending " + pin;
                    }
                    return "*unauthorized unknownpin " + pin;
                }
            }
            string user = first(prms, "USER");
            if (String.IsNullOrEmpty(user))
            {
                return path == "UpdatePassword" ? "*unauthorized nouser" : null;
            }
            foreach (string line in lines("users.txt"))
            {
                int sp = line.IndexOf(' ');
                if (sp > 0 && line.Substring(0, sp) == user)
                {
                    return md5(line.Substring(sp + 1)) == first(prms, "PASS") ? null : "*unauthorized badlogin " + user;
                }
            }
            return "*unauthorized unknownuser " + user;
        }

        /// <summary>
        /// The gateway's answer to a GatewayRequest: declined, for the amount asked.
        /// </summary>
        private static string declined(byte[] body)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(Encoding.UTF8.GetString(body));
            XmlNode amount = request.SelectSingleNode("/GatewayRequest/Amount");
            return "<?xml version=\"1.0\"?><GatewayResponse><ResponseCode>DECLINED</ResponseCode><ResponseDescription>Declined</ResponseDescription><Amount>" +
                escape(amount == null ? "" : amount.InnerText) + "</Amount></GatewayResponse>";
        }

        /// <summary>
        /// Blocks but the last are kept until the last one arrives; then the whole bundle is read.
        /// </summary>
        private XMLData receiveChunk(string path, NameValueCollection prms, byte[] body)
        {
            string key = path + "|" + first(prms, "PIN") + "|" + first(prms, "TABLENAME");
            int total = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(body, 0));
            int block = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(body, 4));
            int len = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(body, 8));
            if (block == 1 || !chunks.ContainsKey(key))
            {
                chunks[key] = new MemoryStream();
            }
            chunks[key].Write(body, 12, len);
            if (block < total)
            {
                return null;
            }
            byte[] data = chunks[key].ToArray();
            chunks.Remove(key);
            return XMLData.receive(data);
        }

        /// <summary>
        /// The table's records changed after TIMESTAMP whose fields agree with those of the FIND
        /// record that the table also has, and the keys deleted after TIMESTAMP. A delete-all rule
        /// replaces the device's table, so it gets the whole table.
        /// </summary>
        private void dataSender(HttpListenerContext ctx, NameValueCollection prms, XmlDocument project)
        {
            string tablename = first(prms, "TABLENAME");
            long since = 0;
            if (project.SelectSingleNode("//table[@name='" + tablename + "']/synchPolicies/synchPolicy[@name='" + first(prms, "RULE") + "'][@deleteall='true']") == null)
                long.TryParse(first(prms, "TIMESTAMP"), out since);
            XmlNodeList find = null;
            if (!String.IsNullOrEmpty(first(prms, "FIND")))
            {
                XmlDocument finddoc = new XmlDocument();
                finddoc.LoadXml(first(prms, "FIND"));
                find = finddoc.SelectNodes("/table/records/record/fields/field");
            }
            StringBuilder records = new StringBuilder();
            StringBuilder deleted = new StringBuilder();
            XMLData reply = new XMLData();
            foreach (XmlElement rec in loadTable(tablename).SelectNodes("/table/records/record"))
            {
                if (long.Parse(rec.GetAttribute("time")) <= since)
                    continue;
                if (rec.GetAttribute("deleted") == "true")
                    deleted.Append("<pk value=\"" + escape(rec.GetAttribute("pk")) + "\"/>");
                else if (matches(rec, find))
                    records.Append(recordXml(rec, null, reply));
            }
            answerXml(ctx, tableXml(tablename, records, deleted), reply);
        }

        private static bool matches(XmlElement rec, XmlNodeList find)
        {
            if (find == null)
                return true;
            foreach (XmlElement f in find)
            {
                XmlElement field = fieldOf(rec, f.GetAttribute("name"));
                if (field != null && field.GetAttribute("value") != f.GetAttribute("value"))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the records a device sent. A new record gets the next free number as its server
        /// key, and the answer names its device key in origpk; a deleted one is answered in the
        /// deleted list.
        /// </summary>
        private void dataReceiver(HttpListenerContext ctx, NameValueCollection prms, XMLData upload, XmlDocument project)
        {
            string tablename = first(prms, "TABLENAME");
            string pkfield = pkField(project, tablename);
            XmlDocument table = loadTable(tablename);
            XmlElement stored = (XmlElement)table.SelectSingleNode("/table/records");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(upload.xml);
            StringBuilder records = new StringBuilder();
            StringBuilder deleted = new StringBuilder();
            XMLData reply = new XMLData();
            string now = javaTimeNow().ToString();
            foreach (XmlElement rec in doc.SelectNodes("/table/records/record"))
            {
                string pk = rec.GetAttribute("pk");
                string origpk = null;
                XmlElement row = findRecord(table, pk);
                if (rec.GetAttribute("deleted") == "true")
                {
                    if (row != null)
                    {
                        row.SetAttribute("deleted", "true");
                        row.SetAttribute("time", now);
                    }
                    deleted.Append("<pk value=\"" + escape(pk) + "\"/>");
                    continue;
                }
                if (rec.GetAttribute("newrecord") == "true" || row == null)
                {
                    if (rec.GetAttribute("newrecord") == "true")
                    {
                        origpk = pk;
                        pk = nextKey(table);
                    }
                    row = table.CreateElement("record");
                    row.SetAttribute("pk", pk);
                    row.AppendChild(table.CreateElement("fields"));
                    stored.AppendChild(row);
                }
                foreach (XmlElement f in rec.SelectNodes("fields/field"))
                {
                    XmlElement field = fieldOf(row, f.GetAttribute("name"));
                    if (field == null)
                    {
                        field = table.CreateElement("field");
                        field.SetAttribute("name", f.GetAttribute("name"));
                        row["fields"].AppendChild(field);
                    }
                    field.SetAttribute("value", f.GetAttribute("value"));
                    field.RemoveAttribute("blob");
                    if (upload.blobs.ContainsKey(f.GetAttribute("value")))
                    {
                        field.SetAttribute("blob", Convert.ToBase64String(upload.blobs[f.GetAttribute("value")]));
                    }
                }
                if (pkfield != null && fieldOf(row, pkfield) != null)
                {
                    fieldOf(row, pkfield).SetAttribute("value", pk);
                }
                if (rec.SelectSingleNode("detailrecords") != null)
                {
                    foreach (XmlNode old in row.SelectNodes("detailrecords"))
                        row.RemoveChild(old);
                    foreach (XmlNode detail in rec.SelectNodes("detailrecords"))
                        row.AppendChild(table.ImportNode(detail, true));
                }
                row.RemoveAttribute("deleted");
                row.SetAttribute("time", now);
                records.Append(recordXml(row, origpk, reply));
            }
            table.Save(file("tables", tablename + ".xml"));
            answerXml(ctx, tableXml(tablename, records, deleted), reply);
        }

        /// <summary>
        /// A stored record as the client reads it: blob fields name a blob that travels in the
        /// bundle.
        /// </summary>
        private static string recordXml(XmlElement row, string origpk, XMLData reply)
        {
            XmlElement rec = (XmlElement)row.CloneNode(true);
            rec.RemoveAttribute("time");
            if (origpk != null)
            {
                rec.SetAttribute("origpk", origpk);
            }
            foreach (XmlElement field in rec.SelectNodes(".//field[@blob]"))
            {
                string name = (reply.blobs.Count + 1) + "-" + field.GetAttribute("name");
                reply.blobs[name] = Convert.FromBase64String(field.GetAttribute("blob"));
                field.SetAttribute("value", name);
                field.RemoveAttribute("blob");
            }
            return rec.OuterXml;
        }

        private static string tableXml(string tablename, StringBuilder records, StringBuilder deleted)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><table name=\"" + escape(tablename) + "\" timestamp=\"" + javaTimeNow() +
                "\"><records>" + records + "</records><deleted>" + deleted + "</deleted></table>";
        }

        private static XmlElement findRecord(XmlDocument table, string pk)
        {
            foreach (XmlElement rec in table.SelectNodes("/table/records/record"))
            {
                if (rec.GetAttribute("pk") == pk)
                    return rec;
            }
            return null;
        }

        private static XmlElement fieldOf(XmlElement rec, string name)
        {
            foreach (XmlElement field in rec.SelectNodes("fields/field"))
            {
                if (field.GetAttribute("name") == name)
                    return field;
            }
            return null;
        }

        private static string nextKey(XmlDocument table)
        {
            long max = 0;
            foreach (XmlElement rec in table.SelectNodes("/table/records/record"))
            {
                long val;
                if (long.TryParse(rec.GetAttribute("pk"), out val) && val > max)
                    max = val;
            }
            return (max + 1).ToString();
        }

        /// <summary>
        /// The name of the field marked pk in the project's description of the table.
        /// </summary>
        private static string pkField(XmlDocument project, string tablename)
        {
            foreach (XmlElement table in project.GetElementsByTagName("table"))
            {
                if (table.GetAttribute("name") != tablename)
                    continue;
                foreach (XmlElement field in table.SelectNodes("fields/field"))
                {
                    if (field.GetAttribute("pk") == "true")
                        return field.GetAttribute("name");
                }
            }
            return null;
        }

        private XmlDocument loadTable(string tablename)
        {
            XmlDocument table = new XmlDocument();
            if (File.Exists(file("tables", tablename + ".xml")))
                table.Load(file("tables", tablename + ".xml"));
            else
                table.LoadXml("<table name=\"" + escape(tablename) + "\"><records/></table>");
            return table;
        }

        private XmlDocument loadProject()
        {
            if (!File.Exists(file("project.xml")))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(file("project.xml"));
            return doc;
        }

        private string projectSummary()
        {
            XmlDocument project = loadProject();
            StringBuilder sb = new StringBuilder(project == null ? "No project published." :
                "Project " + project.DocumentElement.GetAttribute("name") + " version " + project.DocumentElement.GetAttribute("version") + ".");
            foreach (string name in Directory.GetFiles(file("tables"), "*.xml"))
            {
                XmlDocument table = new XmlDocument();
                table.Load(name);
                sb.Append(" Table " + Path.GetFileNameWithoutExtension(name) + ": " + table.SelectNodes("/table/records/record[not(@deleted)]").Count + " records.");
            }
            return sb.ToString();
        }

        private static void answerXml(HttpListenerContext ctx, string xml, XMLData reply)
        {
            if (reply != null && reply.blobs.Count > 0)
            {
                reply.xml = xml;
                answer(ctx, 200, "image/xmldata", reply.send());
            }
            else
            {
                answer(ctx, 200, "text/xml; charset=utf-8", xml);
            }
        }

        private static void answer(HttpListenerContext ctx, int status, string contentType, string text)
        {
            answer(ctx, status, contentType, new UTF8Encoding(false).GetBytes(text ?? ""));
        }

        private static void answer(HttpListenerContext ctx, int status, string contentType, byte[] data)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        private string publishField(string name)
        {
            return first(HttpUtility.ParseQueryString(read("publish.txt")), name);
        }

        private static string pluginText(string text)
        {
            return (text ?? "").Replace(";", ";;").Replace("%", "%%");
        }

        private static string first(NameValueCollection prms, string name)
        {
            string[] values = prms.GetValues(name);
            return values == null ? null : values[0];
        }

        private List<string> lines(string name)
        {
            // a line blank to the eye (empty or white space) holds nothing
            return new List<string>(read(name).Replace("\r", "").Split('\n')).FindAll(delegate(string line) { return line.Trim() != ""; });
        }

        private static string[] words(string line)
        {
            return line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        }

        private string read(string name)
        {
            return File.Exists(file(name)) ? File.ReadAllText(file(name)) : "";
        }

        private string file(params string[] names)
        {
            return Path.Combine(folder, Path.Combine(names));
        }

        private static byte[] readAll(Stream s)
        {
            MemoryStream ms = new MemoryStream();
            s.CopyTo(ms);
            return ms.ToArray();
        }

        private static string escape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? "");
        }

        /// <summary>
        /// Lowercase MD5 hex of the ASCII text, as the client sends passwords.
        /// </summary>
        private static string md5(string text)
        {
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(text));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// Milliseconds since 1970 UTC, the client's time stamps.
        /// </summary>
        private static long javaTimeNow()
        {
            return (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / TimeSpan.TicksPerMillisecond;
        }
    }
}
