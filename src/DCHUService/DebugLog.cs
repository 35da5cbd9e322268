/*
 * Writes diagnostic text to two Windows event logs: WriteDbgLog2Outlog writes to OutLog under
 * source PowerBIOSServer_Out, and WriteDbgLog2Inlog writes to PowerBiosServerLog under source
 * PowerBiosServerSource. Each write first checks that the log exists and quietly skips the entry
 * if it does not.
 */
using System;
using System.Diagnostics;

namespace DCHUService
{
    class DebugLog
    {
        public static Boolean IsOutLogSourceExist()
        {
            Boolean ret = false;
            ret = System.Diagnostics.EventLog.Exists("OutLog");
            return ret;
        }
        public static Boolean IsPowerBiosServerLogSourceExist()
        {
            Boolean ret = false;
            ret = System.Diagnostics.EventLog.Exists("PowerBiosServerLog");
            return ret;
        }
        /// <summary>
        /// Requires both OutLog and PowerBiosServerLog to exist, and returns false without writing
        /// if either one is missing.
        /// </summary>
        public static Boolean WriteDbgLog2Outlog(string log)
        {
            if (!System.Diagnostics.EventLog.Exists("OutLog") || !System.Diagnostics.EventLog.Exists("PowerBiosServerLog"))
            {
                return false;
            }
            EventLog eventLog1 = new EventLog();
            eventLog1.Source = "PowerBIOSServer_Out";
            eventLog1.Log = "OutLog";

            eventLog1.WriteEntry(log);
            eventLog1.Dispose();
            return true;
        }
        public static void WriteDbgLog2Inlog(string log)
        {
            if (!System.Diagnostics.EventLog.Exists("PowerBiosServerLog"))
            {
                return ;
            }
            EventLog eventLog1 = new EventLog();
            eventLog1.Source = "PowerBiosServerSource";
            eventLog1.Log = "PowerBiosServerLog";

            eventLog1.WriteEntry(log);
            eventLog1.Dispose();
        }
        
     }
}
