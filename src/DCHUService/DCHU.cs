/*
 * Wraps a native DLL that reads and writes firmware-backed data: integer and 256-byte commands,
 * and paged application-settings storage addressed by page, offset and length. The native entry
 * points take a reference to a buffer's first element, so each managed wrapper allocates a byte
 * array and passes element 0. The getters and setters from GetPowerLimit1CurrentValue on all
 * address page 6 at fixed offsets, converting bytes to and from Int32 or Single with BitConverter.
 * Where a getter and a setter pair up, they share the same offset. Some wrappers catch exceptions
 * and return 0 or the buffer as it stands, while the page 6 accessors call the native functions
 * directly and let exceptions propagate.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DCHUService
{
    /// <summary>
    /// Page 6 layout used below: offset 32 saved flag (1 byte), 33 PL1 (Int32), 37 PL2 (Int32), 41
    /// power-limit time (Single), 49 CPU VR (Int32), 53 to 60 ratios for cores 1 to 8 (1 byte
    /// each), 61 core voltage (Int32), 65 override current (Single), 69 graphics voltage (Int32),
    /// 73 voltage mode (1 byte), 74 VR auto (1 byte).
    /// </summary>
    class DCHU
    {
        [DllImport("InsydeDCHU.DLL")]
        private static extern int GetDCHU_Data_Integer(int command, ref int data);
        [DllImport("InsydeDCHU.DLL")]
        public static extern int SetDCHU_Data(int command, byte[] buffer, int length);
        [DllImport("InsydeDCHU.DLL")]
        public static extern int SetDCHU_DataEx(int command, byte[] buffer, int length, ref byte OutputBuffer);
        [DllImport("InsydeDCHU.DLL")]
        public static extern int GetDCHU_Data_Buffer(int command, ref byte buffer);
        [DllImport("InsydeDCHU.DLL")]
        public static extern int ReadAppSettings(int page, int offset, int length, ref byte buffer);
        [DllImport("InsydeDCHU.DLL")]
        public static extern int WriteAppSettings(int page, int offset, int length, ref byte buffer);
        
        /// <summary>
        /// Returns 0 when the native call throws, for example when the DLL cannot be loaded, so a
        /// real result of 0 and a failure look the same; the native status code is discarded.
        /// </summary>
        public static int GetWMI(int command)
        {
            int data = 0;
            try
            {
                GetDCHU_Data_Integer(command, ref data);
            }
            catch
            {

            }
            return data;
        }
        /// <summary>
        /// Sends the four bytes of data in machine byte order with length 4 and logs the command.
        /// It returns 1 whenever no exception is thrown, whatever the native status, and 0 only on
        /// an exception.
        /// </summary>
        public static int SetWMI(int command, uint data)
        {
            byte[] buffer = new byte[256];
            try
            {
                buffer = BitConverter.GetBytes(data);
                SetDCHU_Data(command, buffer, buffer.Length);
                DebugLog.WriteDbgLog2Outlog("DCHU Service, Set WMI=" + command.ToString()+ "  Data="+data);
            }
            catch
            {
                return 0;
            }
            return 1;
        }

        public static int GetDCHU_Data(int command, ref int data)
        {
            return GetDCHU_Data_Integer(command, ref data);
        }
        /// <summary>
        /// The same string is parsed twice, once as the command number and once as the single
        /// payload byte, while the length passed is the character count: "12" gives command 12,
        /// buffer[0] 12 and length 2. A value above 255 makes Convert.ToByte throw, and nothing
        /// here catches that.
        /// </summary>
        public static int SetDCHU_Data(string strData)
        {
            int command = Convert.ToInt32(strData);
            //Buffer and pauload length
            byte[] buffer = new byte[256];
            buffer[0] = Convert.ToByte(strData);

            return SetDCHU_Data(command, buffer, strData.Length);
        }
        public static int GetDCHU_Data(int command, ref byte buffer)
        {
            return GetDCHU_Data_Buffer(command, ref buffer);
        }

        /// <summary>
        /// Returns the native status, or 0 on an exception; an empty buffer throws on buffer[0]
        /// inside the try and so also yields 0. The native side gets a reference to buffer[0], so
        /// buffer should hold at least length bytes.
        /// </summary>
        public static int WriteAppSettings(int page, int offset, int length, byte[] buffer)
        {
            int ret = 0;
            try
            {
                ret = WriteAppSettings(page, offset, length, ref buffer[0]);

            }
            catch
            {
                return 0;
            }
            return ret;
        }
        /// <summary>
        /// Allocates length bytes and returns them whether or not the read succeeds, because the
        /// native status is ignored. With length 0 the buffer[0] access throws inside the try and
        /// an empty array comes back.
        /// </summary>
        public static byte[] ReadAppSettings(int page, int offset, int length)
        {
 
            byte[] buffer = new byte[length];
            try
            {
                ReadAppSettings(page, offset, length, ref buffer[0]);

            }
            catch
            {
                return buffer;
            }
            return buffer;
        }
        /// <summary>
        /// Always passes 256 as the input length whatever the size of buffer, and the reply lands
        /// in o_buffer from element 0, so both arrays should be 256 bytes, as
        /// RegisterOOBENotification allocates them. On an exception it logs ret, which is still 0
        /// at that point, and returns 0.
        /// </summary>
        public static int SetWMIPackageEx(int command, byte[] buffer, ref byte[] o_buffer)
        {
            int ret = 0;
            try
            {

                ret = SetDCHU_DataEx(command, buffer, 256, ref o_buffer[0]);

            }
            catch
            {
                DebugLog.WriteDbgLog2Outlog("SetWMIPackageEx CMD=" + command + " buffer[0]=" +buffer[0]+ " *** error="+ret);
                return 0;
            }
            return ret;
        }
        /// <summary>
        /// Reads the four bytes at offset 33 as an Int32. There is no try here, so a native failure
        /// throws to the caller.
        /// </summary>
        public static Int32 GetPowerLimit1CurrentValue()
        {
            Int32 ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 33, 4, ref bValue[0]);
            ret = BitConverter.ToInt32(bValue, 0);
            return ret;
        }
        /// <summary>
        /// Offset 41 holds a Single rather than an Int32, so the bytes are decoded with ToSingle.
        /// </summary>
        public static Single GetPowerLimitTimeValue()
        {
            Single ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 41, 4, ref bValue[0]);
            ret = BitConverter.ToSingle(bValue, 0);
            return ret;
        }
        public static Int32 GetPowerLimit2CurrentValue()
        {
            Int32 ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 37, 4, ref bValue[0]);
            ret = BitConverter.ToInt32(bValue, 0);
            return ret;

        }

        /// <summary>
        /// Reads one byte into a zeroed four-byte buffer, so on a little-endian machine ToInt32
        /// yields that byte's value, 0 to 255; a stored 0x01 gives 1.
        /// </summary>
        public static Int32 GetCPUVRAuto()
        {
            Int32 ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 74, 1, ref bValue[0]);
            ret = BitConverter.ToInt32(bValue, 0);
            return ret;
        }
        public static Int32 GetCPUVRCurrentValue()
        {
            Int32 ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 49, 4, ref bValue[0]);
            ret = BitConverter.ToInt32(bValue, 0);
            return ret;

        }

        /// <summary>
        /// Reads offset 61, the slot that SetCoreVoltage writes.
        /// </summary>
        public static Int32 GetCPUVoltageOffset()
        {
            Int32 ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 61, 4, ref bValue[0]);
            ret = BitConverter.ToInt32(bValue, 0);
            return ret;
        }
        public static Int32 GetGraphicsVoltage()
        {
            Int32 ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 69, 4, ref bValue[0]);
            ret = BitConverter.ToInt32(bValue, 0);
            return ret;
        }
        /// <summary>
        /// Offset 65 is decoded as a Single, and nothing in this class writes it.
        /// </summary>
        public static Single GetOverrideCurrentValue()
        {
            Single ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 65, 4, ref bValue[0]);
            ret = BitConverter.ToSingle(bValue, 0);
            return ret;
        }
        /// <summary>
        /// Cores 1 to 8 map to offsets 53 to 60, so core 3 reads offset 55. Any other core skips
        /// the read, and the zeroed buffer makes the result 0, which cannot be told apart from a
        /// stored ratio of 0.
        /// </summary>
        public static Int32 GetCPUCoreRatioCurrentValue(Int32 core)
        {
            Int32 ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            switch (core)
            {
                case 1: ReadAppSettings(6, 53, 1, ref bValue[0]); break;
                case 2: ReadAppSettings(6, 54, 1, ref bValue[0]); break;
                case 3: ReadAppSettings(6, 55, 1, ref bValue[0]); break;
                case 4: ReadAppSettings(6, 56, 1, ref bValue[0]); break;
                case 5: ReadAppSettings(6, 57, 1, ref bValue[0]); break;
                case 6: ReadAppSettings(6, 58, 1, ref bValue[0]); break;
                case 7: ReadAppSettings(6, 59, 1, ref bValue[0]); break;
                case 8: ReadAppSettings(6, 60, 1, ref bValue[0]); break;
            }
            ret = BitConverter.ToInt32(bValue, 0);
            return ret;

        }
        /// <summary>
        /// Uses the same one-byte read as GetCPUVRAuto, at offset 73.
        /// </summary>
        public static Int32 GetCPUVoltageMode()
        {
            Int32 ret = 0;
            Byte[] bValue = null;
            bValue = new Byte[4];
            ReadAppSettings(6, 73, 1, ref bValue[0]);
            ret = BitConverter.ToInt32(bValue, 0);
            return ret;
        }
        
        /// <summary>
        /// Writes a single byte, the first of mode's bytes, which on a little-endian machine is the
        /// low byte, so mode 257 stores 1.
        /// </summary>
        public static void SetCPUVoltageMode(Int32 mode)
        {
            Byte[] bValue = BitConverter.GetBytes(mode);
            WriteAppSettings(6, 73, 1, ref bValue[0]);
        }
        /// <summary>
        /// Stores the low byte of ratio at offset 52 + core for cores 1 to 8; a core outside that
        /// range writes nothing and reports nothing.
        /// </summary>
        public static void SetCoreRatio(Int32 core, Int32 ratio)
        {
            Byte[] bValue = BitConverter.GetBytes(ratio); //apply ratios
            switch (core)
            {
                case 1: WriteAppSettings(6, 53, 1, ref bValue[0]); break;
                case 2: WriteAppSettings(6, 54, 1, ref bValue[0]); break;
                case 3: WriteAppSettings(6, 55, 1, ref bValue[0]); break;
                case 4: WriteAppSettings(6, 56, 1, ref bValue[0]); break;
                case 5: WriteAppSettings(6, 57, 1, ref bValue[0]); break;
                case 6: WriteAppSettings(6, 58, 1, ref bValue[0]); break;
                case 7: WriteAppSettings(6, 59, 1, ref bValue[0]); break;
                case 8: WriteAppSettings(6, 60, 1, ref bValue[0]); break;
            }
        }
        /// <summary>
        /// Writes the low byte of v at offset 32, just before the PL1 value.
        /// </summary>
        public static void SetIsSavedFlag(Int32 v)
        {
            Byte[] bValue = BitConverter.GetBytes(v);
            WriteAppSettings(6, 32, 1, ref bValue[0]);

        }
        /// <summary>
        /// PL1 and PL2 each take four bytes, at 33 and 37, so they sit back to back.
        /// </summary>
        public static void SetPowerLimit1CurrentValue(Int32 PL1)
        {
            Byte[] bValue = BitConverter.GetBytes(PL1);
            WriteAppSettings(6, 33, 4, ref bValue[0]);
        }
        /// <summary>
        /// Stores the four bytes of the Single, which GetPowerLimitTimeValue decodes with ToSingle.
        /// </summary>
        public static void SetPowerLimitTimeCurrentValue(Single PL_Time)
        {
            Byte[] bValue = BitConverter.GetBytes(PL_Time);
            WriteAppSettings(6, 41, 4, ref bValue[0]);
        }
        public static void SetPowerLimit2CurrentValue(Int32 PL2)
        {
            Byte[] bValue = BitConverter.GetBytes(PL2);
            WriteAppSettings(6, 37, 4, ref bValue[0]);
        }
        public static void SetCPUVR(Int32 VR_Limit)
        {
            Byte[] bValue = BitConverter.GetBytes(VR_Limit);
            WriteAppSettings(6, 49, 4, ref bValue[0]);
        }
        public static void SetCoreVoltage(Int32 voltage)
        {

            Byte[] bValue = BitConverter.GetBytes(voltage);
            WriteAppSettings(6, 61, 4, ref bValue[0]);

        }
        public static void SetGraphicsVoltage(Int32 voltage)
        {
            Byte[] bValue = BitConverter.GetBytes(voltage);
            // The graphics voltage is read from offset 69, the same place it is written.
            WriteAppSettings(6, 69, 4, ref bValue[0]);
        }
        /// <summary>
        /// Returns a 256-byte reply for command, together with whatever the buffer holds if the
        /// call throws or fails; bytes nothing wrote stay zero.
        /// </summary>
        public static byte[] GetWMIPackage(int command)
        {
            byte[] buffer = new byte[256];
            try
            {
                GetDCHU_Data_Buffer(command, ref buffer[0]);

            }
            catch
            {
                return buffer;
            }
            return buffer;
        }
    }
}
