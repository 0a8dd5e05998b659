using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Starts the simulators and SDK tools of the BlackBerry, Android, PlayBook and iOS platforms,
    /// from the paths kept in the preferences. A tool that is not at its path is reported.
    /// </summary>
    public class SimulatorTest
    {
        /// <summary>
        /// The tool whose output is being read (the IPA build); stopProcess ends it.
        /// </summary>
        private static Process process;

        /// <summary>
        /// The SD card folder of the BlackBerry simulator, beside its fledge.exe; the client writes
        /// its maplog.txt there.
        /// </summary>
        public static string simsdcardpath
        {
            get { return getFolder(getExe(AppSettings.appSettings.simulatorPath)) + "\\sdcard"; }
        }

        /// <summary>
        /// The Android SDK tools folder.
        /// </summary>
        public static string getDroidPath()
        {
            return AppSettings.appSettings.droidSimulatorPath;
        }

        /// <summary>
        /// Starts the simulator of the chosen platform unless it already runs. show reports a
        /// simulator that is not set up; after a publish (show false) that is passed over.
        /// </summary>
        public static void StartSimulator(mapProject project, bool show)
        {
            if (AppSettings.appSettings.platform == AppSettings.Platform_BB)
            {
                string simulator = AppSettings.appSettings.simulatorPath;
                if (Misc.IsEmpty(simulator))
                {
                    if (show)
                        MessageBox.Show("The BlackBerry simulator is not set up: set its path in Settings");
                    return;
                }
                if (Process.GetProcessesByName("fledge").Length == 0)
                {
                    string exe = getExe(simulator);
                    startTool(exe, simulator.Substring(exe.Length).Trim(), getFolder(exe));
                }
            }
            else if (AppSettings.appSettings.platform == AppSettings.Platform_Android)
            {
                if (Misc.IsEmpty(getDroidPath()))
                {
                    if (show)
                        MessageBox.Show("The Android SDK is not set up: set its path in Settings");
                    return;
                }
                if (Process.GetProcessesByName("emulator").Length == 0)
                {
                    // The first virtual device the AVD manager made.
                    string avd = "";
                    string avdFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".android"), "avd");
                    if (Directory.Exists(avdFolder) && Directory.GetFiles(avdFolder, "*.ini").Length > 0)
                        avd = " -avd " + Path.GetFileNameWithoutExtension(Directory.GetFiles(avdFolder, "*.ini")[0]);
                    startTool(getDroidPath() + "\\emulator.exe", avd.Trim(), getDroidPath());
                }
            }
        }

        public static void StartAvdMgr()
        {
            startTool(getDroidPath() + "\\android.bat", "avd", getDroidPath());
        }

        public static void StartMDS()
        {
            startTool(AppSettings.appSettings.mds_path + "\\run.bat", "", AppSettings.appSettings.mds_path);
        }

        public static void StartVmWarePlayer()
        {
            startTool(AppSettings.appSettings.VMWarePlayerPath, "", getFolder(AppSettings.appSettings.VMWarePlayerPath));
        }

        /// <summary>
        /// Installs the runtime's .bar file (shipped in playbookfiles beside the designer) on the
        /// PlayBook simulator at the address of the preferences, with the deploy tool beside adt.bat;
        /// launch starts it once installed.
        /// </summary>
        public static void InstallPlaybookBarFile(bool launch)
        {
            string bar = Application.StartupPath + "\\playbookfiles\\" + WhiteLabel.runtimeName + ".bar";
            startTool(getFolder(AppSettings.appSettings.AdobeAIRSDKPath) + "\\blackberry-deploy.bat",
                "-installApp " + (launch ? "-launchApp " : "") + "-device " + AppSettings.appSettings.PlaybookSimulatorIPAddress +
                " -password " + AppSettings.appSettings.PlaybookSimulatorPassword + " \"" + bar + "\"",
                getFolder(AppSettings.appSettings.AdobeAIRSDKPath));
        }

        /// <summary>
        /// Packages the runtime (shipped in iosfiles beside the designer) as an .ipa signed with the
        /// certificate and provisioning file of the preferences, into the projects folder; adt's
        /// output goes to the progress window line by line.
        /// </summary>
        public static void createIPAFile(ipaProgress progress)
        {
            string adt = AppSettings.appSettings.AdobeAIRSDKPath;
            if (!File.Exists(adt))
            {
                progress.reportProgress("Cannot find " + adt + ": set the path to adt.bat in Settings");
                return;
            }
            string ipa = AppSettings.getDefaultProjectPath() + WhiteLabel.runtimeName + ".ipa";
            string files = Application.StartupPath + "\\iosfiles";
            process = new Process();
            process.StartInfo.FileName = adt;
            process.StartInfo.Arguments = "-package -target ipa-test -storetype pkcs12 -keystore \"" + AppSettings.appSettings.IOSCertificateFilePath +
                "\" -storepass " + AppSettings.appSettings.IOSSigningPassword + " -provisioning-profile \"" + AppSettings.appSettings.IOSProvisioningFilePath +
                "\" \"" + ipa + "\" \"" + files + "\\" + WhiteLabel.runtimeName + "-app.xml\" -C \"" + files + "\" .";
            process.StartInfo.WorkingDirectory = getFolder(adt);
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { if (e.Data != null) progress.reportProgress(e.Data); };
            process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e) { if (e.Data != null) progress.reportProgress(e.Data); };
            try
            {
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
                progress.reportProgress(process.ExitCode == 0 ? "IPA file created: " + ipa : "IPA generation failed");
            }
            catch (Exception ex)
            {
                progress.reportProgress("IPA generation failed: " + ex.Message);
            }
        }

        public static void stopProcess()
        {
            try
            {
                if (process != null && !process.HasExited)
                    process.Kill();
            }
            catch (Exception ex)
            {
                Logger.log("stopProcess", ex);
            }
        }

        /// <summary>
        /// Starts a tool of an SDK; one that is not at its path is reported and not started.
        /// </summary>
        private static void startTool(string exe, string args, string folder)
        {
            if (!File.Exists(exe))
            {
                MessageBox.Show("Cannot find " + exe + ": check its path in Settings");
                return;
            }
            Process p = new Process();
            p.StartInfo.FileName = exe;
            p.StartInfo.Arguments = args;
            p.StartInfo.WorkingDirectory = folder;
            p.Start();
        }

        /// <summary>
        /// The program of a command line such as "C:\Sim\fledge.exe /app=Jvm.dll".
        /// </summary>
        private static string getExe(string commandLine)
        {
            int end = commandLine.ToLower().IndexOf(".exe");
            return end < 0 ? commandLine : commandLine.Substring(0, end + 4);
        }

        private static string getFolder(string path)
        {
            int end = path.LastIndexOf("\\");
            return end < 0 ? "" : path.Substring(0, end);
        }
    }
}
