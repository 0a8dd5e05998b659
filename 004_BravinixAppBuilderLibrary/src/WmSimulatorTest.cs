/*
 * Launches the application runtime on a Windows Mobile device emulator. StartSimulator makes sure
 * the Device Emulator Manager process is running, uses DEMUtility to find the named emulator,
 * boots and cradles it, and then opens a RAPI connection. The copying and launching happen in the
 * RAPIConnected handler: it copies the runtime files from the local wmsimfiles folder to the
 * device when it judges a copy is needed, then starts the runtime with the server URL. Progress
 * and errors inside that handler go to the updateStatus callback, while failures before the
 * connection show a message box.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Microsoft.DeviceEmulatorManager.Interop;
using OpenNETCF.Desktop.Communication;

namespace Bravinix.AppBuilder.Library
{
    public class WmSimulatorTest
    {
        /// <summary>
        /// Passed to the runtime as the first part of its command line when it is launched on the
        /// device.
        /// </summary>
        private string serverurl;

        private string user;

        /// <summary>
        /// Replaced on every CopyProjectFiles call; the previous connection is disconnected first
        /// so that only one RAPI session stays live.
        /// </summary>
        private RAPI rapi;


        public delegate void updateStatus(String txt);
        /// <summary>
        /// Set by StartSimulator and called without a null check in rapi_RAPIConnected, so it must
        /// be set before a connection event can fire.
        /// </summary>
        private updateStatus upd;

        public WmSimulatorTest(string serverurl, string user)
        {
            this.serverurl = serverurl;
            this.user = user;
        }

        /// <summary>
        /// Calls FindOrListEmulators with a null name so that it fills the list instead of
        /// searching. Any failure is logged and gives an empty array, never null.
        /// </summary>
        public static string[] getDeviceNames()
        {
            try
            {
                DEMUtility demu;
                IDeviceEmulatorManager mgr = new DeviceEmulatorManagerClass();


                demu = new DEMUtility(mgr);
                List<string> emulatorNames = new List<string>(); 

                demu.FindOrListEmulators(null, emulatorNames);

                return emulatorNames.ToArray(); 
            }
            catch (Exception e)
            {
                Logger.log("Failed to load device list: ", e);
            }
            return new String[0]; 
        }

        public void CopyProjectFiles()
        {
            try
            {
                if (rapi != null)
                {
                    rapi.Disconnect();
                }

                rapi = null;
                rapi = new RAPI();
                // The handler is subscribed before Connect, so it is already in place when the
                // connection event is raised; all copying and launching happen in that handler.
                rapi.RAPIConnected += new RAPIConnectedHandler(rapi_RAPIConnected);
                rapi.Connect(false, 10);

                try
                {
                    // Prevent the RAPI object from automatically connecting whenever the device and cable are connected
                    rapi.ActiveSync.AutoConnect = false;
                }
                catch (Exception ex)
                {
                }
                // Unlike the setting just above and the ConnectNow call below, a failure here is
                // not swallowed locally and falls through to the outer message box.
                rapi.ActiveSync.ConnectAsGuestOnly = true;
                try
                {
                    rapi.ActiveSync.ConnectNow();
                }
                catch (Exception ex)
                {
                }
                
            }
            catch (Exception e2)
            {
                MessageBox.Show("Unable to Connect to device, error was " + e2.Message);
            }
        }

        /// <summary>
        /// Decides whether a copy is needed by comparing the device exe's last access time with the
        /// creation time of the local wmsimfiles folder. Only an exact match skips the copy, so a
        /// missing exe, a time that cannot be read or any difference leads to a full copy of all
        /// thirteen files. After that the runtime is always started.
        /// </summary>
        void rapi_RAPIConnected()
        {
            try
            {
                upd("Connected to emulator");
                bool connected = rapi.Connected;
                string localSourceFolder = Application.StartupPath + @"\wmsimfiles\";
                string emulatorExe = @"\Program Files\" + WhiteLabel.companyName + @"\" + WhiteLabel.runtimeName + ".exe";

                DateTime whenLastCopied = System.IO.File.GetCreationTime(localSourceFolder);

                bool copyNeeded = true;

                if (rapi.DeviceFileExists(emulatorExe))
                {
                    try
                    {
                        DateTime checkdate = rapi.GetDeviceFileTime(emulatorExe, RAPIFileTime.LastAccessTime);
                        if (checkdate == whenLastCopied)
                        {
                            copyNeeded = false;
                        }
                    }
                    catch (Exception e1)
                    {
                        //ignore
                    }
                }
    
                if (copyNeeded)
                {
                    upd("Copying exe files");
                    try
                    {
                        // Any failure here is ignored and copying goes on; if the folder really is
                        // missing, the copies that follow fail and end in the outer catch.
                        rapi.CreateDeviceDirectory(@"\Program Files\" + WhiteLabel.companyName);
                    }
                    catch (Exception e1)
                    {
                        //ignore
                    }
                    copyWMFile(WhiteLabel.runtimeName + ".exe");
                    copyWMFile("Application.dll");
                    copyWMFile("BarCodeInterface.dll");
                    copyWMFile("OpenNETCF.dll");
                    copyWMFile("OpenNETCF.Configuration.dll");
                    copyWMFile("OpenNETCF.Drawing.dll");
                    copyWMFile("OpenNETCF.Windows.Forms.dll");
                    copyWMFile("OpenNETCF.WindowsCE.dll");
                    copyWMFile("OpenNETCF.WindowsCE.Messaging.dll");
                    copyWMFile("luacedll.dll");
                    copyWMFile("LuaInterfaceLiteCe.dll");
                    copyWMFile("SQLite.Interop.079.dll");
                    copyWMFile("System.Data.SQLite.dll");
                }
                upd("Starting " + WhiteLabel.runtimeName + " runtime on emulator");
                // The runtime receives the server URL followed by a fixed second argument,
                // separated by a space.
                rapi.CreateProcess(emulatorExe, serverurl + " 2100000A");
                upd("Started " + WhiteLabel.runtimeName + " runtime on emulator");

            }
            catch (Exception e1)
            {
                // Matches the exact exception text, including its trailing space, to give a
                // friendlier status for failed file copies.
                if (e1.Message == "Could not create remote file ")
                {
                    upd("Error copying file to device");
                }
                else
                {
                    upd("Error: " + e1.Message);
                }
            }
            
            
        }

        /// <summary>
        /// Copies one file under the same name from the local wmsimfiles folder to the company
        /// folder under \Program Files on the device, with true passed as the overwrite argument.
        /// </summary>
        private void copyWMFile(string file)
        {
            string localSourceFolder = Application.StartupPath + @"\wmsimfiles\";
            string emulatorFolder = @"\Program Files\" + WhiteLabel.companyName + @"\";
 
            rapi.CopyFileToDevice(localSourceFolder + file, emulatorFolder + file, true);
        }

        /// <summary>
        /// State is read only once, before Connect. A stopped emulator is therefore connected and
        /// then also cradled, because the stored state is still not RUNNING_CRADLED; an emulator
        /// that is already running cradled goes straight to copying. The name can also be a VMID,
        /// since FindOrListEmulators matches either.
        /// </summary>
        public void StartSimulator(mapProject proj, string emulatorName, updateStatus upd)
        {
            try
            {
                this.upd = upd; 

                startDeviceManager(false);

                DEMUtility demu;

                IDeviceEmulatorManager mgr = new DeviceEmulatorManagerClass();


                demu = new DEMUtility(mgr);
                IDeviceEmulatorManagerVMID emulator = demu.FindOrListEmulators(emulatorName, null);
                if (emulator != null)
                {
                    EMULATOR_STATE state = emulator.State;
                    if (state == EMULATOR_STATE.EMULATOR_STATE_STOPPED)
                    {
                        emulator.Connect();
                    }
                    if (state != EMULATOR_STATE.EMULATOR_STATE_RUNNING_CRADLED)
                    {
                        emulator.Cradle();
                    }
                    CopyProjectFiles();
                }
                else
                {
                    MessageBox.Show("Failed to start emulator " + emulatorName); 
                }
            }
            catch (Exception e2)
            {
                MessageBox.Show("Unable to start emulator, error was " + e2.Message);
            }
        }

        /// <summary>
        /// Starts the manager only when no process named dvcemumanager exists. If one is running
        /// and show is true, the main window of the first instance is restored; with show false
        /// nothing happens.
        /// </summary>
        public static void startDeviceManager(bool show)
        {
            Process[] instances = Process.GetProcessesByName("dvcemumanager");

            if (instances == null || instances.Length == 0)
            {
                Process p = new Process();
                try
                {
                    p.StartInfo.FileName = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Microsoft Device Emulator\1.0\dvcemumanager.exe";
                    p.Start();
                }
                catch (System.ComponentModel.Win32Exception ew)
                {
                    // ERROR_FILE_NOT_FOUND gets the hint; every other start failure is silently
                    // ignored.
                    if (ew.NativeErrorCode == 2)
                    {
                        System.Windows.Forms.MessageBox.Show("Cannot start device manager in " + p.StartInfo.FileName + ". Is Device Emulator 3.0 installed?");
                    }
                }
                catch (Exception e1)
                {
                }
            }
            else
            {
                if (show)
                {
                    Win32.User.ShowWindow(instances[0].MainWindowHandle,
                                        Win32.DspConst.SW_SHOWNORMAL);
                }
            }
        }

    }

   /// <summary>
   /// Walks the Device Emulator Manager COM enumeration on three nested levels: managers, their
   /// SDKs and each SDK's virtual machines. Each level ends when a COMException with END_OF_DATA
   /// reaches that level's catch.
   /// </summary>
   class DEMUtility
    {
        /// <summary>
        /// HRESULTs compared against COMException.ErrorCode, written as signed ints because
        /// ErrorCode is an int.
        /// </summary>
        private const int END_OF_DATA                = -2147024637; // 0x80070103
        private const int E_ENUMSDK_NOT_LOADED       = -2147209216; // 0x80043000
        private const int E_ENUMSDK_INVALID_ENUMVMID = -2147209215; // 0x80043001
        private const int E_ENUMVMID_NOT_LOADED      = -2147209214; // 0x80043002
        private const int E_ENUMVMID_INVALID_VMID    = -2147209213; // 0x80043003
        private IDeviceEmulatorManager _emulatorManager;

        public DEMUtility(IDeviceEmulatorManager emulatorManager)
        {
            if (null == emulatorManager)
            {
                throw new System.ArgumentException(
                    "Must provide a valid IDeviceEmulatorManager Reference",
                    "emulatorManager");
            }
            _emulatorManager = emulatorManager;
        }

        /// <summary>
        /// Has two modes. With a non-null nameOrVmid it returns the first emulator whose Name or
        /// VMID equals it. With null it appends every emulator's name to emulatorNames, which must
        /// then be non-null, and returns null. Null is also returned when no match is found.
        /// </summary>
        public IDeviceEmulatorManagerVMID FindOrListEmulators(String nameOrVmid, List<String> emulatorNames)
        {
            try
            {
                // Resetting first makes every call start from the first manager, even though the
                // same manager object is reused between calls.
                _emulatorManager.Reset();

                while (true)
                {
                    string emulatorMgrName = _emulatorManager.Name;

                    string emulatorName;
                    string emulatorVmid;

                    IEnumManagerSDKs enumSDKs = _emulatorManager.EnumerateSDKs();
                    enumSDKs.Reset();

                    try
                    {
                        while (true)
                        {
                            try
                            {
                                string sdkName = enumSDKs.Name;

                                IEnumVMIDs enumVMIDs = enumSDKs.EnumerateVMIDs();
                                enumVMIDs.Reset();

                                try
                                {
                                    while (true)
                                    {
                                        try
                                        {
                                            IDeviceEmulatorManagerVMID emulator = enumVMIDs.GetVMID();
                                            emulatorName = emulator.Name;
                                            emulatorVmid = emulator.VMID;

                                            if (nameOrVmid != null)
                                            {
                                                if (emulatorName == nameOrVmid ||
                                                    emulatorVmid == nameOrVmid)
                                                {
                                                    return emulator;
                                                }
                                            }
                                            else
                                            {
                                                emulatorNames.Add(emulatorName);
                                            }
                                        }
                                        catch (System.Runtime.InteropServices.COMException ex)
                                        {
                                            // These codes end only the VMID loop for this SDK, and
                                            // the walk then continues with the next SDK; any other
                                            // error, END_OF_DATA included, is rethrown to the
                                            // catch below.
                                            if (ex.ErrorCode == E_ENUMVMID_INVALID_VMID || ex.ErrorCode == E_ENUMVMID_NOT_LOADED)
                                            {
                                                // Probably no emulators are loaded, exit this loop
                                                break;
                                            }
                                            throw ex;
                                        }

                                        // Moving past the last VMID gives END_OF_DATA, which the
                                        // catch just below absorbs so that the walk goes on with
                                        // the next SDK.
                                        enumVMIDs.MoveNext();
                                    }
                                }
                                catch (System.Runtime.InteropServices.COMException ex)
                                {
                                    if (ex.ErrorCode != END_OF_DATA)
                                    {
                                        throw ex;
                                    }
                                }
                            }
                            catch (System.Runtime.InteropServices.COMException ex)
                            {
                                // With no SDK loaded, the SDK loop stops and the walk moves on to
                                // the next manager; END_OF_DATA goes on to the catch below.
                                if (ex.ErrorCode == E_ENUMSDK_NOT_LOADED)
                                {
                                    // Probably no emulator managers are loaded, exit this loop
                                    break;
                                }
                                throw ex;
                            }

                            enumSDKs.MoveNext();
                        }
                    }
                    catch (System.Runtime.InteropServices.COMException ex)
                    {
                        if (ex.ErrorCode != END_OF_DATA)
                        {
                            throw ex;
                        }
                    }

                    // When the last manager is passed, END_OF_DATA reaches the outermost catch,
                    // the walk ends and the method falls through to return null.
                    _emulatorManager.MoveNext();
                }
            } catch (COMException e) {
                if (e.ErrorCode != END_OF_DATA) { 
                    throw e; 
                }
            }
            return null; 
        }
    }
}
