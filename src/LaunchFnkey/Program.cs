/*
 * Starts the FnKey app package in the active console session once Windows is ready. Main exits
 * early on a boot that is not normal or when an older copy of itself runs in that session, then
 * registers for the OS OOBE-completed notification; outside audit mode it polls
 * IsWaitingForOOBEDone, which the callback or firmware checks clear. Next it waits for the taskbar
 * window and an explorer process. It re-registers the app packages when a first-run flag in
 * firmware app settings reads zero, and launches the app unless a FnKey process already exists.
 * Progress goes to the event log through DebugLog.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Threading;
using Windows.System;
using System.Runtime.InteropServices;
using DCHUService;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;

namespace LaunchFnkey
{
    /// <summary>
    /// Declarations for the kernel32 OOBE APIs; RegisterWaitUntilOOBECompleted is declared with
    /// SetLastError so that Marshal.GetLastWin32Error reports its failure code.
    /// </summary>
    public class OobeChecker
    {
        [DllImport("kernel32.dll")]
        internal static extern int GetLastError();

        [DllImport("Kernel32.dll")]
        internal static extern bool OOBEComplete(out bool OOBEComplete);

        internal delegate void OOBE_COMPLETED_CALLBACK(IntPtr CallbackContext);

        [DllImport("Kernel32.dll", SetLastError = true)]
        internal static extern bool RegisterWaitUntilOOBECompleted(OOBE_COMPLETED_CALLBACK OOBECompletedCallback, IntPtr CallbackContext, out IntPtr WaitHandle);
    }
    class Program
    {
        #region "Variables"
        /// <summary>
        /// Set when registration fails for any reason other than OOBE already being done, which
        /// makes Main exit.
        /// </summary>
        private static bool IsRegisterOOBEFailed = false;
        /// <summary>
        /// Polled once a second by Main. It is set true only when registration succeeded and the
        /// firmware and product checks did not show OOBE as done, and the OS callback clears it.
        /// </summary>
        private static bool IsWaitingForOOBEDone = false;
        private static OobeChecker.OOBE_COMPLETED_CALLBACK OOBECompletedCallback;
        #endregion
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("kernel32.dll")]
        private static extern uint WTSGetActiveConsoleSessionId();
        [DllImport("GetProductdll.dll")]
        public static extern Int32 GetProductID_PCI();
        /// <summary>
        /// Active console session at startup, used only in the version log entry.
        /// </summary>
        private static uint uCurrentSessionId;
        private static Mutex mutex;
        static void Main(string[] args)
        {

            //Check BootMode
            if (SystemInformation.BootMode != BootMode.Normal)
            {
                // A fail-safe boot stops here, before any waiting or launching.
                DebugLog.WriteDbgLog2Outlog("LaunchFnKey, BootMode is abnormal.");
                return;
            }

            //check only one running is allowed.
            if (CheckAppExistOrNot() == true)
            {
                DebugLog.WriteDbgLog2Outlog("LaunchFnkey exist, Close");
                return;
            }

            // Has to run before the audit-mode check, because it sets IsWaitingForOOBEDone, which
            // the wait loop below reads.
            RegisterOOBENotification();
            if (IsRegisterOOBEFailed == true)
            {
                DebugLog.WriteDbgLog2Outlog("LaunchFnKey, OOBE registration is failed, Boot Mode is abnormal.\r\nLaunchFnkey Close.");
                return;
            }

            //get windows status
            if (GetWindowsSetupStatus() == (int)WindowsStatus.IntoAuditMode)
            {
                // Audit mode skips the OOBE wait loop, so the launch goes ahead even while
                // IsWaitingForOOBEDone is true.
                DebugLog.WriteDbgLog2Outlog("Start Into Audit Mode");
            }
            else
            {
                // Loops until the OS callback clears the flag on another thread, logging an entry
                // every second.
                while (IsWaitingForOOBEDone == true)
                {
                    DebugLog.WriteDbgLog2Outlog("LaunchFnKey, Waiting For OOBE Completed.");
                    Thread.Sleep(1000);
                }
            }


            //get running info
            byte[] UWPRelatedVer = new byte[4];
            // Each version part is cast to byte, so a part above 255 wraps: build 300 becomes 44.
            UWPRelatedVer[0] = (byte)System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
            UWPRelatedVer[1] = (byte)System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;
            UWPRelatedVer[2] = (byte)System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;
            UWPRelatedVer[3] = (byte)System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision;

            uCurrentSessionId = WTSGetActiveConsoleSessionId();
            DebugLog.WriteDbgLog2Outlog("LaunchFnKey, version=" + UWPRelatedVer[0]+ "." + UWPRelatedVer[1] +"." + UWPRelatedVer[2] + "." + UWPRelatedVer[3] + ", Current Session ID="+ uCurrentSessionId);
            IntPtr tray = IntPtr.Zero;
            //add loop,to avoid FnKey launch timing before windows shell loaded.

            do
            {
                // Shell_TrayWnd is the taskbar window class, and polling for it keeps the launch
                // from running before the shell is up. The sleep runs even after a hit, so this
                // step takes at least one second.
                tray = FindWindow("Shell_TrayWnd", null);
                Thread.Sleep(1000);
                DebugLog.WriteDbgLog2Outlog("LaunchFnKey, Checking Desktop ...");
            }
            while (tray == IntPtr.Zero);
            //avoid the fnkey launch earlier than explorer
            Process exps = null;
            do
            {
                // Looks for explorer in this process's own session, while the other checks use the
                // active console session; each pass lists every process again.
                exps = Process.GetProcesses().FirstOrDefault(pp => pp.ProcessName == "explorer" && pp.SessionId == Process.GetCurrentProcess().SessionId);
                DebugLog.WriteDbgLog2Outlog("LaunchFnKey, checking explorer.exe ...");
            }
            while (exps == null);


            Thread.Sleep(5000);


            // When the first-run flag in firmware app settings reads as all zero, the installed
            // packages are re-registered before the launch.
            if (!IsFnKeyAlreadyOnFirstRun())
            {
                UWPs_Ready();
            }
            


            //if FnKey already Launched, close.
            if (!IsFnKeyProcessExist())
            {
                // LaunchFnKey checks again itself, in case a FnKey process appeared in the
                // meantime.
                LaunchFnKey();
            }
            DebugLog.WriteDbgLog2Outlog("LaunchFnKey.exe, close");


        }
        /// <summary>
        /// Returns true only when another process with this name, in the active console session and
        /// not necessarily in this process's own session, started earlier than this one. The older
        /// instance keeps running and this later one exits.
        /// </summary>
        private static bool CheckAppExistOrNot()
        {

            //check if same session
            // get current process
            String CurProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            int processId = System.Diagnostics.Process.GetCurrentProcess().Id;
            var procStartTime = Process.GetCurrentProcess().StartTime;
            uint SessionID = WTSGetActiveConsoleSessionId();

            Process[] pname = Process.GetProcessesByName(CurProcessName);
            foreach (Process process in pname)
            {
                if (process.SessionId == SessionID)     
                {
                    if (process.Id != processId)
                    {
                        if (procStartTime > process.StartTime)
                        {
                            return true;
                        }
                    }
                }   
            }
            return false;
        }
        /// <summary>
        /// Being async void, callers cannot await it or observe its exceptions. A successful launch
        /// ends the whole process with code 0, while a failure is only logged.
        /// </summary>
        private async static void DefaultLaunch(string uriToLaunch)
        {

            var uri = new Uri(uriToLaunch);

            var options = new LauncherOptions();
            options.IgnoreAppUriHandlers = true;
            // Launch the URI
            var result = await Launcher.LaunchUriAsync(uri, options);

            if (result)
            {
                // URI launched
                Console.WriteLine("Launch Success.");
                DebugLog.WriteDbgLog2Outlog("LaunchFnKey, Launch Success.");
                Environment.Exit(0);
            }
            else
            {
                // URI launch failed
                Console.WriteLine("Launch Fail.");
                DebugLog.WriteDbgLog2Outlog("LaunchFnKey, Launch Fail.");
            }
        }
        /// <summary>
        /// Matches the exact, case-sensitive name FnKey in the active console session; a process
        /// with that name in another session does not count.
        /// </summary>
        private static bool IsFnKeyProcessExist()
        {
            uint SessionID = WTSGetActiveConsoleSessionId();

            //confirm FnKey process exist
            Process[] processList = Process.GetProcesses();
            foreach (Process process in processList)
            {
                if (process.ProcessName.Equals("FnKey") && process.SessionId ==SessionID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when any of the four bytes at page 0 offset 8 is nonzero. A failed read leaves the
        /// buffer zeroed, which reads as false and so triggers re-registration.
        /// </summary>
        private static bool IsFnKeyAlreadyOnFirstRun()
        {
            byte[] FirstRun = DCHUService.DCHU.ReadAppSettings(0, 8, 4);
            if (FirstRun[0] == 0 && FirstRun[1] == 0 && FirstRun[2] == 0 && FirstRun[3] == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Returns null when no output line contains "status"; otherwise the last such line
        /// decides, true if it also contains "ok", with both matched case-insensitively.
        /// </summary>
        private static bool? IsFnKeyStatusOK()
        {
            bool? ret = null;
            using (PowerShell PowerShellInstance = PowerShell.Create())
            {
                PowerShellInstance.AddScript("Get-AppxPackage BELDATRO.FnhotkeysandOSD | Select Status");
                Collection<string> PSOutput1 = PowerShellInstance.Invoke<string>();
                foreach (string result in PSOutput1)
                {
                    Console.WriteLine(result);
                    if (result.ToLower().Contains("status") == true)
                    {
                        if (result.ToLower().Contains("ok"))
                        {
                            ret = true;
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                }
            }
            return ret;
        }
        private static void UWPs_Ready()
        {
            using (PowerShell PowerShellInstance = PowerShell.Create()) //Disable UWPs Development Mode from W10v1511 onwards.
            {
                // Re-registers every installed package matching *BELDATRO* for all users from its
                // own manifest, with development mode off.
                string arg = "Get-AppxPackage -AllUsers *BELDATRO* | Foreach {Add-AppxPackage -DisableDevelopmentMode -Register \"$($_.InstallLocation)\\AppxManifest.xml\"}";
                PowerShellInstance.AddScript(arg);
                // Output lines are only echoed to the console; the result is not checked, and the
                // log entry and one-second pause that follow happen regardless.
                Collection<string> PSOutput1 = PowerShellInstance.Invoke<string>();
                foreach (string result in PSOutput1)
                {
                    Console.WriteLine(result);
                }
            }
            DebugLog.WriteDbgLog2Outlog("LaunchFnKey, Disable UWPs Development Mode.");
            Thread.Sleep(1000);
        }
        /// <summary>
        /// Removes the package, writes the AddFn.exe command line as an entry to
        /// PowerBiosServerLog, then uses the named installfnkey mutex. If another process already
        /// created it, this waits up to 30 seconds for it and then releases it. If this call
        /// created it, initiallyOwned makes this thread the owner and the mutex field keeps it.
        /// </summary>
        private static void ReInstallFnKey()
        {

            using (PowerShell PowerShellInstance = PowerShell.Create()) //uninstall fnkey from Win10 computer
            {
                PowerShellInstance.AddScript("Get-AppxPackage BELDATRO.FnhotkeysandOSD* | Remove-AppxPackage");
                Collection<string> PSOutput = PowerShellInstance.Invoke<string>();
                foreach (string result in PSOutput)
                {
                    Console.WriteLine(result);
                }
            }
            DebugLog.WriteDbgLog2Outlog("LaunchFnKey, Remove FnKey.");
            Thread.Sleep(1000);

            DebugLog.WriteDbgLog2Inlog("w_arg254^C:\\Program Files (x86)\\ControlCenter\\DCHU\\AddFn.exe -fn");
            DebugLog.WriteDbgLog2Outlog("LaunchFnKey, Install FnKey.");
            Thread.Sleep(2000);

            bool createdNew;
            mutex = new Mutex(true, "installfnkey", out createdNew);
            if (!createdNew)
            {
                mutex.WaitOne(30000);
                DebugLog.WriteDbgLog2Outlog("LaunchFnKey, continue...");
                mutex.ReleaseMutex();
            }

        }
        /// <summary>
        /// If a FnKey process is found, ends this process with the current exit code. Otherwise
        /// explorer.exe opens the app by its shell:appsFolder ID, which is the package family name
        /// followed by !App, in the current session.
        /// </summary>
        private static void LaunchFnKey()
        {
            #region "check Process exist or not"
            if (IsFnKeyProcessExist() == true)
            {
                DebugLog.WriteDbgLog2Outlog("LaunchFnKey, FnKey exist, close.");
                Environment.Exit(Environment.ExitCode);
            }
            #endregion
            using (PowerShell PowerShellInstance = PowerShell.Create()) //launch Fnkey from current session
            {
                PowerShellInstance.AddScript("explorer.exe shell:appsFolder\\BELDATRO.FnhotkeysandOSD_6h6z29zh29qx0!App");
                Collection<string> result = PowerShellInstance.Invoke<string>();
                foreach (string r in result)
                {
                    Console.WriteLine(r);
                }
            }
            DebugLog.WriteDbgLog2Outlog("LaunchFnKey, Launch FnKey.");
        }
        /// <summary>
        /// Gathers eleven properties from each matching package into one text block and logs it
        /// once. Each property has to be present and non-null, since .Value.ToString() is called on
        /// it directly.
        /// </summary>
        private static void GetFnKeyAllInfo()
        {
            string FnKeyAllInfo = "";
            using (PowerShell PowerShellInstance = PowerShell.Create())
            {
                PowerShellInstance.AddScript("Get-AppxPackage BELDATRO.FnhotkeysandOSD*");

                Collection<PSObject> PSOutput = PowerShellInstance.Invoke();
                foreach (PSObject outputItem in PSOutput)
                {
                    FnKeyAllInfo = FnKeyAllInfo + "PackageFullName:" + outputItem.Members["PackageFullName"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "Version:" + outputItem.Members["Version"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "InstallLocation:" + outputItem.Members["InstallLocation"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "IsFramework:" + outputItem.Members["IsFramework"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "IsResourcePackage:" + outputItem.Members["IsResourcePackage"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "IsBundle:" + outputItem.Members["IsBundle"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "IsDevelopmentMode:" + outputItem.Members["IsDevelopmentMode"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "NonRemovable:" + outputItem.Members["NonRemovable"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "IsPartiallyStaged:" + outputItem.Members["IsPartiallyStaged"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "SignatureKind:" + outputItem.Members["SignatureKind"].Value.ToString() + "\r\n";
                    FnKeyAllInfo = FnKeyAllInfo + "Status:" + outputItem.Members["Status"].Value.ToString() + "\r\n";

                }

            }
            DebugLog.WriteDbgLog2Outlog("LaunchFnKey, FnKey AllInfo: \r\n" + FnKeyAllInfo);
        }
        /// <summary>
        /// Sets IsWaitingForOOBEDone, which Main polls. If the callback fires from the OS, it
        /// clears the flag on another thread.
        /// </summary>
        private static void RegisterOOBENotification()
        {
            try
            {
                // The delegate is kept in a static field, so it lives as long as native code holds
                // the callback.
                OOBECompletedCallback = delegate (IntPtr CallbackContext)
                {
                    IsWaitingForOOBEDone = false;
                    return;
                };
                IntPtr handle = IntPtr.Zero;
                if (!OobeChecker.RegisterWaitUntilOOBECompleted(OOBECompletedCallback, IntPtr.Zero, out handle))
                {
                    // In this case IsWaitingForOOBEDone keeps its default of false, so Main goes
                    // on without waiting.
                    if (Marshal.GetLastWin32Error() == 5023)  //ERROR_STATE_TRANSITION_NOT_AVAILABLE
                    {
                        // Looks like the OOBE is already done.
                        DebugLog.WriteDbgLog2Outlog("the OOBE is already done");
                    }
                    else
                    {
                        Console.WriteLine("OOBE has not completed and KS failed to register itself to OS to be invoked by the time OOBE is completed.");
                        Console.WriteLine("KS will shutdown and will be restarted by OS.");
                        DebugLog.WriteDbgLog2Outlog("The OOBE is not done yet, and also the registration is failed.");
                        // Main exits right after this method returns when this flag is set.
                        IsRegisterOOBEFailed = true;
                    }

                }
                else
                {
                    //check CMD4.SUB8.00.BIT18.02 ( OOBE hasn't finished status )
                    Int32 ProductID = GetProductID_PCI();
                    int IsShutdownSupport = DCHUService.DCHU.GetWMI(70);
                    byte[] wmi4dw0_cmd = new byte[256];
                    // Sub-command 8 goes in the first byte of the 256-byte request, and the whole
                    // reply is also copied to app settings page 7 offset 0.
                    wmi4dw0_cmd[0] = 8;
                    byte[] wmi4dw0_out = new byte[256];
                    DCHU.SetWMIPackageEx(4, wmi4dw0_cmd, ref wmi4dw0_out);
                    DCHU.WriteAppSettings(7, 0, 256, wmi4dw0_out);
                    // Tests bit 2 of reply byte 18: 0x04 gives (0x04 >> 2) & 1 = 1, so OOBE counts
                    // as done, while 0x03 gives 0 and falls through to the product check.
                    if (((wmi4dw0_out[18] >> 2) & 0x01) == 1)
                    {
                        IsWaitingForOOBEDone = false;
                        DebugLog.WriteDbgLog2Outlog("wmi4sub8offset18bit2=1");
                    }
                    else if (CheckIfClearR0(ProductID) == true)
                    {
                        // The products listed in CheckIfClearR0 also skip the wait.
                        IsWaitingForOOBEDone = false;
                        DebugLog.WriteDbgLog2Outlog("ClearR0=true");
                    }
                    else
                    {
                        // This is the only path that leaves Main waiting for the OS callback.
                        IsWaitingForOOBEDone = true;
                        Console.WriteLine("Waiting for OS to tell us when OOBE is done.");
                        DebugLog.WriteDbgLog2Outlog("Waiting for OS notify when OOBE is done.");
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as one from a native call, clears the waiting flag and
                // leaves IsRegisterOOBEFailed false, so Main goes on without waiting.
                IsWaitingForOOBEDone = false;
                DebugLog.WriteDbgLog2Outlog("RegisterOOBENotification exp=" + ex.Message);
            }
        }

        /// <summary>
        /// True for the ten listed PE60SNx, PDxxSNx and X370SNx IDs, each compared as an int with
        /// the value from GetProductID_PCI.
        /// </summary>
        private static bool CheckIfClearR0(int GarneliaId)
        {
            if (GarneliaId == (int)GarneliaID.PE60SNx || GarneliaId == (int)GarneliaID.PE60SNx_2 || GarneliaId == (int)GarneliaID.PE60SNx_3 || GarneliaId == (int)GarneliaID.PE60SNx_4 ||
                GarneliaId == (int)GarneliaID.PDxxSNx || GarneliaId == (int)GarneliaID.PDxxSNx_2 || GarneliaId == (int)GarneliaID.PDxxSNx_3 || GarneliaId == (int)GarneliaID.PDxxSNx_4 ||
                GarneliaId == (int)GarneliaID.X370SNx || GarneliaId == (int)GarneliaID.X370SNx_2)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Maps the ImageState text by substring, checked in the order AUDIT, OOBE, COMPLETE.
        /// IMAGE_STATE_SPECIALIZE_RESEAL_TO_AUDIT gives IntoAuditMode, IMAGE_STATE_COMPLETE gives
        /// OOBECompleted, and a missing value falls back to "None", which gives Unknown. If the key
        /// itself is absent, GetValue returns null and ToUpper throws.
        /// </summary>
        public static int GetWindowsSetupStatus()
        {
            // Get the setup state from HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Setup\State
            string sResult_1 = (string)Microsoft.Win32.Registry.GetValue(
                "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Setup\\State",
                "ImageState", "None"
                );
            DebugLog.WriteDbgLog2Outlog("Windows Setup State=" + sResult_1.ToUpper());

            #region "check in audit mode,oobe mode, consumer mode"
            if (sResult_1.ToUpper().Contains("AUDIT"))
            {
                // in audit mode
                return (int)WindowsStatus.IntoAuditMode;
            }
            else if (sResult_1.ToUpper().Contains("OOBE"))
            {
                // in oobe mode
                return (int)WindowsStatus.IntoOOBESystem;
            }
            else if (sResult_1.ToUpper().Contains("COMPLETE"))
            {
                // in consumer mode
                return (int)WindowsStatus.OOBECompleted;
            }
            return (int)WindowsStatus.Unknown;  // unknown / unsupported
            #endregion
        }
        /// <summary>
        /// Logs and returns whether the boot mode is normal; Main makes the same check inline.
        /// </summary>
        public static bool IsBootModeNormal()
        {
            if (SystemInformation.BootMode == BootMode.Normal)
            {
                DebugLog.WriteDbgLog2Outlog("Boot Mode is Normal.");
                return true;
            }
            else
            {
                DebugLog.WriteDbgLog2Outlog("Boot Mode is not Normal.");
                return false;
            }
        }   
        /// <summary>
        /// Product IDs compared with the result of GetProductID_PCI. Some names share a value, such
        /// as NL40CU1 and NL40CU2, which C# allows, so those names cannot be told apart.
        /// </summary>
        public enum GarneliaID
        {
            NH5xAx = 20720,
            NL40CU1 = 16577,
            NL40CU2 = 16577,
            NH5xDx = 34101,
            NH7xDx = 34102,
            NH5xDx_G = 35381,
            NH7xDx_G = 35382,
            NP5xDx = 34408,
            NV40ME_MB = 16408,
            NLxxRU = 42240,
            NLxxRU_2 = 42241,
            NLxxNU = 42496,
            NLxxAU = 16722,
            NR40BU = 33320,
            L140CU = 5121,
            NS50MU = 20897,
            NS50MU_2 = 20898,
            NL40LU2 = 16593,
            NL40MU2 = 16464,
            NL4xPU1 = 16720,
            NL4xPU1_MS = 16721,
            PC50DS_DP_DR = 26085,
            PC50DS_DP_DR_G = 26087,
            PC70DS_DP_DR = 26597,
            PC70DS_DP_DR_G = 26599,
            X170KM_G = 30485,
            NH5xVPS_VR = 20724,
            NHxxHPQE = 20705,
            NH5XHPQ = 20705,
            NH7XHPQ = 20706,
            NHxxHHQ = 20501,
            NHxxHHQ_2 = 20503,
            PDxxPNx = 26101,
            NPxxSNx = 42576,
            NPxxSNx_2 = 42577,
            NPxxSNx_3 = 42593,
            NPxxSNx_4 = 42609,
            NPxxSNx_5 = 42610,
            PE60SNx = 26273,
            PE60SNx_2 = 26274,
            PE60SNx_3 = 26275,
            PE60SNx_4 = 26277,
            PDxxSNx = 54529,
            PDxxSNx_2 = 54530,
            PDxxSNx_3 = 55041,
            PDxxSNx_4 = 55042,
            V1x0RNx = 343,
            V1x0RNx_2 = 344,
            V1x0RNx_3 = 375,
            V1x0RNx_4 = 376,
            NV41RNx = 5200,
            NV41RNx_2 = 5216,
            NV41RNx_3 = 5232,
            X370SNx = 14081,
            X370SNx_2 = 14082,
            NPxxRNx = 42322,
            NPxxRNx_2 = 42354,
            NPxxRNx_Y = 42320,
            V2xRNx = 9633,
            V2xRNx_2 = 9665

        }
        /// <summary>
        /// Values returned by GetWindowsSetupStatus; Main only separates IntoAuditMode from the
        /// rest.
        /// </summary>
        public enum WindowsStatus
        {
            Unknown = 0,
            IntoAuditMode = 1,
            IntoOOBESystem = 2,
            OOBECompleted = 3
        }
    }
}
