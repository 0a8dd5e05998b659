/*
 * Holds the connection settings: PIN, server URL, user and password. The constructor loads them
 * from ProjectSettings and tells Logger the server, and saveToFile writes them back, so setters
 * only change this object until then. createLicenseFromString parses newline-separated license
 * text into the PIN, server and last-modified value.
 */
using System;

namespace MAPClient
{
    public class ServerInfo 
    {
        private String user = "";
        private String password= "";
        private String PIN = "";
        private String Server = "";
        public String lastModifiedDate;

        public ServerInfo()
        {
            PIN = ProjectSettings.Pin;
            Server = ProjectSettings.serverUrl;
            user = ProjectSettings.User;
            password = ProjectSettings.Password;
            
            Logger.setServer(Server);
        }
        public void saveToFile()
        {
            ProjectSettings.Pin = PIN;
            ProjectSettings.serverUrl = Server;
            ProjectSettings.User = user;
            ProjectSettings.Password = password;
        }

        public static String getDeviceId()
        {
            return DeviceInfo.getDeviceId();

        }

        public void setPassword(String pw)
        {
            password = pw;
        }

        public void setUser(String user)
        {
            this.user = user;
        }

        public String getHttpUser()
        {
            return user;
        }

        public String getHttpPassword()
        {
            return password;
        }

        public void setServer(String server)
        {
            Logger.setServer(server);
            // Logger receives the address before it is normalised below.
            Logger.monitor("setServer");

            // we possibly have a server with no http:// username:password@ wrapper
            if (server.ToUpper().StartsWith("HTTP://HTTPS://"))
            {
                server = server.Substring(7);
            }
            // Only one trailing slash is removed.
            if (server.EndsWith("/"))
            {
                Server = server.Substring(0, server.Length - 1);
            }
            else
            {
                Server = server;
            }

        }

        public String getServer()
        {
            // A null server is replaced by an empty string and stored, so later calls also see an
            // empty string.
            if (Server == null)
            {
                Server = "";
            }
            return Server;
        }

        public void setPIN(string PIN) 
        {
            Logger.monitor("setPIN");
            this.PIN = PIN;
        }

        public string getPIN()
        {
            return PIN;
        }

        public bool createLicenseFromString(String licenseString)
        {
            try
            {
                String[] vars = licenseString.Split(new char[]{'\n'});
                if (vars.Length < 3) return false; // not enough data

                String PINStr = vars[1];
                String serverStr = vars[2];
                setPIN(PINStr.ToLower()); // need to be able to save pin for url post
                setServer(serverStr.Trim());
                lastModifiedDate = vars[3];
                return true;
            }
            catch (Exception e)
            {
                Logger.log("xml license error " + e.Message);
                return false;
            }
        }     
    }
}
