/*
 * Static helpers shared by the program: INI lookups through MSInfoManager, and conversions between
 * C strings, hex OID strings and byte arrays, and between epoch times and DateTime.
 * OutputDebugString builds a message, optionally tagged with a source file and line, and sends it
 * to SOLRALIXDebug under the name set by SetServiceName. WriteLine appends to a file under a
 * process-wide lock and falls back to OutputDebugString. The shared static state is the current
 * process, the service name and the file lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace CommonLib.Control
{
    public class NVRUtil
    {
        public NVRUtil()
        {
        }

        public static Process CurProcess = Process.GetCurrentProcess();
        /// <summary>
        /// This is the service tag on every log line until SetServiceName is called.
        /// </summary>
        public static string sServiceName = "NULL";

        /// <summary>
        /// Overwrites both arguments with fixed constants and ignores their incoming values.
        /// </summary>
        public static void GetComVersion(ref UInt16 major, ref UInt16 minor)
        {
            major = 27;
            minor = 1;
        }


        public static String GetModelName()
        {
            return MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.CommonSession, "Model");
        }

        public static String GetTCPBufferSize()
        {
            return MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.CommonSession, "TCPBUFFER");
        }

        /// <summary>
        /// Reads a NUL-terminated byte string at szSrc and decodes it with Encoding.Default,
        /// dropping the terminator. Example: bytes 'A', 'B', 0 give nLen 3 and decode to "AB\0";
        /// Remove at index 2 then leaves "AB". szSrc must point to a terminated buffer.
        /// </summary>
        public static unsafe void ConvertCharToString(sbyte* szSrc, ref String strDst)
        {
            sbyte* szTmp = szSrc;

            while (*szTmp != '\0') szTmp++;

            // The length includes the terminator byte, so the terminator is copied and then cut
            // off below.
            int nLen = (int)(szTmp - szSrc + 1);

            byte[] buff = new byte[nLen];
            Marshal.Copy((IntPtr)szSrc, buff, 0, nLen);

            String str = Encoding.Default.GetString(buff, 0, nLen);

            strDst = str;

            int pos = str.IndexOf('\0');
            if (pos > -1)
            {
                strDst = strDst.Remove(pos);
            }
        }

        /// <summary>
        /// Formats exactly 10 bytes as 20 uppercase hex digits, e.g. {0x01, 0xAB, ...} starts
        /// "01AB". Any other length leaves strOID unchanged, and the result is true in both cases.
        /// </summary>
        public static bool ConvertbyteOIDTostrOID(ref String strOID, byte[] byteOID)
        {
           
            if (byteOID.GetLength(0) == 10)
            {
                var sb = new StringBuilder();
                for (int i = 0; i < 10; i++)
                {
                    String value = String.Format("{0:X2}", byteOID[i]);
                    sb.Append(value);
                }

                strOID = sb.ToString();
            }

            return true;
        }

        /// <summary>
        /// Inverse of ConvertbyteOIDTostrOID: a 20-character string is read two characters at a
        /// time as hex, so "01AB..." gives byteOID[0] = 0x01 and byteOID[1] = 0xAB. Null, empty or
        /// other-length input leaves byteOID as it was. Non-hex text makes byte.Parse throw
        /// FormatException.
        /// </summary>
        public static bool ConvertstrOIDTbyteOID(ref byte[] byteOID, String strOID)
        {
            if (!String.IsNullOrEmpty(strOID) && strOID.Length == 20)
            {
                byteOID = new byte[10];
                int p1 = 0;
                int p2 = 0;
                do
                {
                    String sub = strOID.Substring(p1, 2);
                    byteOID[p2] = byte.Parse(sub, System.Globalization.NumberStyles.HexNumber);
                    p1 += 2;
                    p2++;

                } while (p1 < 20);
            }

           

            return true;
        }

        /// <summary>
        /// Returns the text after the last backslash; "C:\a\b.txt" gives "b.txt". With no
        /// backslash, LastIndexOf gives -1, so the whole string comes back. Forward slashes are not
        /// treated as separators.
        /// </summary>
        public static string ExtractFileName(String strFilePath)
        {
            return strFilePath.Substring(strFilePath.LastIndexOf(@"\") + 1);
        }

        /// <summary>
        /// tTime is seconds since 1970-01-01 UTC, converted to this machine's local time. Example:
        /// 0 in a +09:00 zone gives 1970-01-01 09:00 local.
        /// </summary>
        public static DateTime ConvertTimeTToDateTime(int tTime)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(tTime).ToLocalTime();
        }

        /// <summary>
        /// Inverse of ConvertTimeTToDateTime: seconds from 1970-01-01 UTC. A local or unspecified
        /// time is taken as local time, a Utc one as it is.
        /// </summary>
        public static int ConvertDateTimeToTimeT(DateTime dtTime)
        {
            return (int)(dtTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// The running program's name and version, e.g. "BackEnd_1.0.0.0".
        /// </summary>
        public static String GetVersion()
        {
            // When GetEntryAssembly returns null, the version of this library's assembly is
            // reported instead.
            System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly() ?? System.Reflection.Assembly.GetExecutingAssembly();
            return String.Format("{0}_{1}", CurProcess.ProcessName, asm.GetName().Version);
        }

        /// <summary>
        /// Treats tTime as epoch seconds, then subtracts this machine's base UTC offset and, when
        /// bIsDSTOn is set, its daylight delta for that year. Example: tTime 0 on a +09:00 machine
        /// without DST gives 1969-12-31 15:00, still with Kind Utc.
        /// </summary>
        public static DateTime ConvertCameraTimeTToDateTime(int tTime, TimeZoneInfo cameraTzInfo, bool bIsDSTOn)
        {
            TimeSpan offset, p_offset, p_dst_offset;

            // UTC 1970.1.1
            DateTime NVRTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            NVRTime = NVRTime.AddSeconds(Convert.ToDouble(tTime));   // transfer the time from server type to C# Type.
            offset = TimeZoneInfo.Local.BaseUtcOffset; // get current timezone info
            p_offset = offset;

            // The daylight rule is for the year of the converted time; its Delta is zero in zones
            // without daylight saving.
            System.Globalization.DaylightTime daytime = TimeZone.CurrentTimeZone.GetDaylightChanges(NVRTime.Year);


            if (bIsDSTOn)// if Use Daylight Saving time
            {
                p_dst_offset = daytime.Delta;
                p_offset = offset + p_dst_offset;
            }

            return NVRTime.Subtract(p_offset);
        }

        public static void SetServiceName(String sName)
        {
            sServiceName = sName;
        }

        /// <summary>
        /// Appends " [File:name, Line:n]" when sf is given and carries file information, which
        /// needs debug symbols. It then writes through both SOLRALIXDebug methods with the service
        /// name and a category. The category is the text before the first dot of the object's full
        /// type name, e.g. "CommonLib" for CommonLib.Control.NVRUtil, or "NULL" when obj is null.
        /// </summary>
        public static void OutputDebugString(int nLevel, object obj, StackFrame sf, String strDebugMsg)
        {
            StackTrace stackTrace = null;
            String strFileName = null;

            try
            {
                int nLineNumber = 0;
                if (sf != null)
                {
                    // A failure to read the frame is ignored, so the message is still logged
                    // without the file suffix.
                    try
                    {
                        stackTrace = new StackTrace(sf);
                        strFileName = stackTrace.GetFrame(0).GetFileName();
                        if (strFileName != null)
                        {
                            int nIdxFirst = strFileName.LastIndexOf(@"\") + 1;
                            strFileName = strFileName.Substring(nIdxFirst, strFileName.Length - nIdxFirst);
                            nLineNumber = stackTrace.GetFrame(0).GetFileLineNumber();
                            strDebugMsg += (" [File:" + strFileName + ", Line:" + nLineNumber + "]");
                        }
                    }
                    catch (System.Exception ){}
                }

                if (obj == null)
                {
                    MSLib.Diagnostics.SOLRALIXDebug.WriteLine(strDebugMsg, sServiceName, "NULL", nLevel);
                    MSLib.Diagnostics.SOLRALIXDebug.WriteDebugLine(strDebugMsg, sServiceName, "NULL", nLevel);
                }
                else
                { 
                    
                    MSLib.Diagnostics.SOLRALIXDebug.WriteLine(strDebugMsg, sServiceName, obj.GetType().ToString().Split('.')[0], nLevel);
                    MSLib.Diagnostics.SOLRALIXDebug.WriteDebugLine(strDebugMsg, sServiceName, obj.GetType().ToString().Split('.')[0], nLevel);
                }
            }
            catch (System.Exception ex)
            {
                // Any logging failure is itself logged, at level 4, through WriteLine alone.
                strDebugMsg = ("LogErr/CommonLib:::" + ex.ToString() + ":::" + ex.Message + "::::" + ex.StackTrace);
                MSLib.Diagnostics.SOLRALIXDebug.WriteLine(strDebugMsg, sServiceName, "NULL", 4);
            }
        }

        public static void OutputDebugString(int nLevel, object obj, String strDebug)
        {
            OutputDebugString(nLevel, obj, null, strDebug);
        }

        /// <summary>
        /// Uses level 5, with no object and no frame.
        /// </summary>
        public static void OutputDebugString(String strDebugMsg)
        {
            OutputDebugString(5, null, null, strDebugMsg);
        }

        public static String GetLogCam()
        {
            return MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.LogSession, "Cam");
        }

        public static object objLock = new object();

        public static void WriteLine(String strFilePath, String strLog)
        {
            // A null path sends the text to OutputDebugString at level 5 instead of to a file.
            if (strFilePath == null)
            {
                OutputDebugString(5, null, null, strLog);
                return;
            }

            StreamWriter fileWriter = null;
            try
            {
                // objLock lets only one thread at a time open and append to a file through this
                // method.
                Monitor.Enter(objLock);

                fileWriter = File.AppendText(strFilePath);
                fileWriter.WriteLine(strLog);


                fileWriter.Close();              
            }
            catch (System.Exception ex)
            {
                // Errors such as a missing directory or a locked file are reported through
                // OutputDebugString and not rethrown.
                OutputDebugString( ex.Message);
            }
            finally
            {
                if (fileWriter != null)
                {
                    fileWriter.Close();
                }
                // Releasing in finally means an exception from the append never leaves the lock
                // held.
                Monitor.Exit(objLock);
            }
        }
    }
}
