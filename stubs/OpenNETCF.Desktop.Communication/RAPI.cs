// Stand-in for OpenNETCF.Desktop.Communication, the desktop side of ActiveSync's RAPI (a Windows
// host service, not on this machine). No device is ever connected, so RAPIConnected never fires
// and the device calls fail.
using System;

namespace OpenNETCF.Desktop.Communication
{
    public delegate void RAPIConnectedHandler();

    public enum RAPIFileTime
    {
        LastAccessTime
    }

    public class ActiveSync
    {
        private bool autoConnect;
        private bool connectAsGuestOnly;

        public bool AutoConnect
        {
            get { return autoConnect; }
            set { autoConnect = value; }
        }

        public bool ConnectAsGuestOnly
        {
            get { return connectAsGuestOnly; }
            set { connectAsGuestOnly = value; }
        }

        /// <summary>
        /// There is no cradled device to connect to.
        /// </summary>
        public void ConnectNow()
        {
        }
    }

    public class RAPI
    {
        private ActiveSync activeSync = new ActiveSync();

        public event RAPIConnectedHandler RAPIConnected;

        public ActiveSync ActiveSync
        {
            get { return activeSync; }
        }

        public bool Connected
        {
            get { return false; }
        }

        /// <summary>
        /// Returns at once: no device answers, so RAPIConnected is not raised.
        /// </summary>
        public void Connect(bool waitForConnect, int timeoutSeconds)
        {
        }

        public void Disconnect()
        {
        }

        public bool DeviceFileExists(string remoteFileName)
        {
            throw notConnected();
        }

        public DateTime GetDeviceFileTime(string fileName, RAPIFileTime whichTime)
        {
            throw notConnected();
        }

        public void CreateDeviceDirectory(string pathName)
        {
            throw notConnected();
        }

        public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            throw notConnected();
        }

        public void CreateProcess(string applicationName, string commandLine)
        {
            throw notConnected();
        }

        private Exception notConnected()
        {
            return new InvalidOperationException("No device is connected");
        }
    }
}
