using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Bravinix.ProjectObjectModel;
using MAPClient;

namespace Program.Tests
{
    /// <summary>
    /// What the client's job tests start from: a folder of their own, the server stand-in on a free port, the client's
    /// main form and an empty project pointed at the server.
    /// </summary>
    public abstract class ClientServerBase : IDisposable
    {
        protected string dir;
        protected MapServer.MapDataServer server;
        protected string url;

        protected ClientServerBase(string name)
        {
            dir = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ApplicationGlobals.projectpath = Path.Combine(dir, "project.xml");
            // The client clears its table folder when it loads a project.
            ApplicationGlobals.tableDataDir = Path.Combine(dir, "data") + Path.DirectorySeparatorChar;
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            url = "http://127.0.0.1:" + port + "/MapDataServer";
            server = new MapServer.MapDataServer(port, Path.Combine(dir, "server"), null, null);
            server.start();
            if (MapApp.getApp() == null)
                new MapApp(null, null, new string[0]);
            MapApp.project = new Project();
            MapApp.project.getServerInfo().setServer(url);
            // The device id is its PIN once stored (Change, Ok); a test lists it in devices.txt.
            MapApp.project.setPIN(DeviceInfo.getPIN());
            RealAppInstance.clearAppInstances();
        }

        public virtual void Dispose()
        {
            if (MapApp.getApp().getActiveScreenInterface() != null)
                MapApp.getApp().getActiveScreenInterface().hideme();
            server.stop();
            // A save writes its table files in the background: the folder goes once they are written.
            for (int i = 0; ; i++)
            {
                try
                {
                    Directory.Delete(dir, true);
                    break;
                }
                catch (IOException) when (i < 20)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        protected static mapTableField column(string name, mapFieldDefType type)
        {
            mapTableField f = new mapTableField();
            f.name = name;
            f.type = type;
            f.pk = name == "id";
            f.synch = true;
            return f;
        }
    }
}
