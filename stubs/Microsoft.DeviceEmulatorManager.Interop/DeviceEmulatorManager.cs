// Stand-in for Microsoft.DeviceEmulatorManager.Interop, the COM interop of the Windows Mobile Device
// Emulator Manager (a Windows host program, not on this machine). The manager lists no emulator
// SDKs, so every enumeration ends at once with the COM end-of-data error its callers expect.
using System.Runtime.InteropServices;

namespace Microsoft.DeviceEmulatorManager.Interop
{
    public enum EMULATOR_STATE
    {
        EMULATOR_STATE_STOPPED,
        EMULATOR_STATE_RUNNING_CRADLED
    }

    public interface IDeviceEmulatorManagerVMID
    {
        string Name { get; }
        string VMID { get; }
        EMULATOR_STATE State { get; }
        void Connect();
        void Cradle();
    }

    public interface IEnumVMIDs
    {
        void Reset();
        void MoveNext();
        IDeviceEmulatorManagerVMID GetVMID();
    }

    public interface IEnumManagerSDKs
    {
        void Reset();
        void MoveNext();
        string Name { get; }
        IEnumVMIDs EnumerateVMIDs();
    }

    public interface IDeviceEmulatorManager
    {
        void Reset();
        void MoveNext();
        string Name { get; }
        IEnumManagerSDKs EnumerateSDKs();
    }

    /// <summary>
    /// A manager with no emulator managers loaded: there is no current entry to read.
    /// </summary>
    public class DeviceEmulatorManagerClass : IDeviceEmulatorManager
    {
        // HRESULT_FROM_WIN32(ERROR_NO_MORE_ITEMS)
        private const int END_OF_DATA = unchecked((int)0x80070103);

        public void Reset()
        {
        }

        public void MoveNext()
        {
            throw new COMException("No more data is available.", END_OF_DATA);
        }

        public string Name
        {
            get { throw new COMException("No more data is available.", END_OF_DATA); }
        }

        public IEnumManagerSDKs EnumerateSDKs()
        {
            throw new COMException("No more data is available.", END_OF_DATA);
        }
    }
}
