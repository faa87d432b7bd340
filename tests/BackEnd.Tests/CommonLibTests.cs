/*
 * Tests the shared library's static conversions in NVRUtil, the SNMP device registry, and the Copy
 * and IsDiff rules of the network and configuration objects. The first class touches no
 * process-wide state. The second class reads MSInfoManager.Path or the TZ environment variable,
 * which the whole process shares. It is therefore in the xUnit "Settings" collection, whose
 * members run one at a time. The time-zone test puts TZ back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonLib;
using CommonLib.Control;
using MSLib.MSInfo;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>The shared library's conversions, SNMP registry and Copy/IsDiff rules.</summary>
    public class CommonLibTests
    {
        [Fact]
        public void OidTextAndBytes()
        {
            // The values include 0x00 and 0x80, so both leading zeros and the high bit must come
            // out as two uppercase hex digits each: ten bytes give the twenty characters asserted
            // below.
            byte[] byteOID = { 0x00, 0x0A, 0x1B, 0xFF, 0x01, 0x02, 0x03, 0x04, 0x05, 0x80 };
            string strOID = "kept";
            // strOID starts as non-empty text, so the exact match below shows that the conversion
            // replaces the old value.
            Assert.True(NVRUtil.ConvertbyteOIDTostrOID(ref strOID, byteOID));
            Assert.Equal("000A1BFF010203040580", strOID);
            byte[] byteBack = null;
            // byteBack starts as null, so the hex-to-bytes direction has to supply its own array.
            Assert.True(NVRUtil.ConvertstrOIDTbyteOID(ref byteBack, strOID));
            Assert.Equal(byteOID, byteBack);

            // Other lengths leave the target as it was; a pair that is not hex throws.
            NVRUtil.ConvertbyteOIDTostrOID(ref strOID, new byte[9]);
            // Nine zero bytes would have produced eighteen zeros, so this unchanged text shows
            // that the nine-byte call was ignored.
            Assert.Equal("000A1BFF010203040580", strOID);
            // "0A1B" has four characters instead of twenty, so byteBack keeps the array from the
            // last accepted call.
            NVRUtil.ConvertstrOIDTbyteOID(ref byteBack, "0A1B");
            Assert.Equal(byteOID, byteBack);
            // This text has the full twenty characters, so the length check passes and parsing
            // reaches the pair "0G", which is not hex.
            Assert.Throws<FormatException>(() => NVRUtil.ConvertstrOIDTbyteOID(ref byteBack, "0A1B0G000000000000FF"));
        }

        [Theory]
        [InlineData(int.MaxValue)]
        public void TimeTRoundTrip(int tTime)
        {
            // The result is local time, and converted back to UTC it must equal the Unix epoch
            // plus tTime seconds. With int.MaxValue this covers the top of the 32-bit range.
            DateTime dt = NVRUtil.ConvertTimeTToDateTime(tTime);
            Assert.Equal(DateTimeKind.Local, dt.Kind);
            Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(tTime), dt.ToUniversalTime());
            // The same count must come back from a local and a UTC DateTime of one instant, so the
            // reverse conversion takes Kind into account.
            Assert.Equal(tTime, NVRUtil.ConvertDateTimeToTimeT(dt));
            Assert.Equal(tTime, NVRUtil.ConvertDateTimeToTimeT(dt.ToUniversalTime()));
        }

        [Fact]
        public unsafe void FileNamesAndNativeStrings()
        {
            // The result is the part after the last backslash, and the whole string when there is
            // no backslash.
            Assert.Equal("rec_0001.dat", NVRUtil.ExtractFileName(@"D:\Record\Cam1\rec_0001.dat"));
            Assert.Equal("rec_0001.dat", NVRUtil.ExtractFileName("rec_0001.dat"));

            // The buffer holds "Cam", a terminator, then 'X' and a second terminator; 'X' must not
            // appear, so reading stops at the first zero.
            sbyte* sz = stackalloc sbyte[] { (sbyte)'C', (sbyte)'a', (sbyte)'m', 0, (sbyte)'X', 0 };
            string str = null;
            NVRUtil.ConvertCharToString(sz, ref str);
            Assert.Equal("Cam", str);
            // sz + 3 points at the first terminator, so str becomes an empty string rather than
            // null, and its earlier value is replaced.
            NVRUtil.ConvertCharToString(sz + 3, ref str);
            Assert.Equal("", str);
        }

        [Fact]
        public void SnmpDeviceInfoCenterByUid()
        {
            SnmpDeviceInfoCenter center = new SnmpDeviceInfoCenter();
            // Two distinct objects share UID 7, and AddDeviceInfo accepts both, so duplicate UIDs
            // are allowed.
            SnmpDeviceInfo first = new SnmpDeviceInfo { m_nUID = 7 }, second = new SnmpDeviceInfo { m_nUID = 7 };
            Assert.True(center.AddDeviceInfo(first));
            Assert.True(center.AddDeviceInfo(second));
            // Of the duplicates, the one added first is returned; an unknown UID gives null.
            Assert.Same(first, center.GetDeviceInfo(7));
            Assert.Null(center.GetDeviceInfo(8));

            // Delete takes the last match; a UID not there changes nothing. The lock is re-entrant.
            Assert.True(center.DeleteDeviceInfo(8));
            center.Lock();
            try
            {
                Assert.True(center.DeleteDeviceInfo(7));
                // first is still found after one delete, so only second was removed.
                Assert.Same(first, center.GetDeviceInfo(7));
            }
            finally
            {
                center.UnLock();
            }
            // This second delete removes first, so no device with UID 7 remains.
            center.DeleteDeviceInfo(7);
            Assert.Null(center.GetDeviceInfo(7));
        }

        private static NicInfo StaticNic()
        {
            // The second DNS is empty here; the "dns2" case sets it to a real address.
            return new NicInfo { m_strIPAddress = "127.0.0.1", m_strSubnetMask = "255.0.0.0", m_strGateway = "127.0.0.254", m_strFirstDNS = "127.0.0.53", m_strSecondDNS = "" };
        }

        [Theory]
        [InlineData("same", false)]
        [InlineData("name", false)]
        [InlineData("ip", true)]
        [InlineData("dns2", true)]
        [InlineData("dhcp", true)]
        [InlineData("pppoe", true)]
        public void NicInfoIsDiff(string strChange, bool bDiff)
        {
            NicInfo nic = StaticNic();
            NicInfo other = nic.Copy();
            // Each case changes only the named fields of the copy; "same" leaves the copy as it
            // is.
            switch (strChange)
            {
                // Interface name, MAC address, PPPoE ID and bandwidth all differ here, yet IsDiff
                // must stay false, so these fields are not compared.
                case "name": other.m_strNIC = "eth1"; other.m_strMACAddress = "00:11:22:33:44:55"; other.m_strPPPoEID = "id"; other.m_nBandwidth = BANDWIDTH_TYPE.BW_128K; break;
                case "ip": other.m_strIPAddress = "127.0.0.2"; break;
                case "dns2": other.m_strSecondDNS = "127.0.0.53"; break;
                case "dhcp": other.m_nUseDHCP = (int)NIC_DHCP.ON; break;
                case "pppoe": other.m_nUsePPPoE = (int)NIC_PPPOE.ON; break;
            }
            // Both directions are checked, so IsDiff gives the same answer whichever object it is
            // called on.
            Assert.Equal(bDiff, nic.IsDiff(other));
            Assert.Equal(bDiff, other.IsDiff(nic));
        }

        [Fact]
        public void CopyOfNetworkAndConfigObjects()
        {
            // Value fields are the copy's own; lists are shared with the original.
            NetworkInfo network = new NetworkInfo { m_lstNicInfo = new List<NicInfo> { StaticNic() }, m_nRecordControlPort = 4501 };
            // Copy returns a new object, so changing its port leaves the original at 4501.
            NetworkInfo networkCopy = network.Copy();
            networkCopy.m_nRecordControlPort = 5501;
            Assert.Equal(4501, network.m_nRecordControlPort);
            Assert.Same(network.m_lstNicInfo, networkCopy.m_lstNicInfo);

            SystemCfg cfg = new SystemCfg { m_lstAllowedIP = new List<string>(), m_lstNicInfo = new List<NicInfo>() };
            // InitializeSetting sets the restart duration to 7, which the original must still hold
            // after the copy is set to 1.
            cfg.InitializeSetting();
            SystemCfg cfgCopy = cfg.Copy();
            cfgCopy.m_nSysRestartDuration = 1;
            // This entry, added through the copy, shows up in cfg because both objects share one
            // list.
            cfgCopy.m_lstAllowedIP.Add("127.0.0.1");
            Assert.Equal(7, cfg.m_nSysRestartDuration);
            Assert.Equal(new List<string> { "127.0.0.1" }, cfg.m_lstAllowedIP);

            DDNSInfo ddns = new DDNSInfo();
            // Initialize leaves the host name as an empty string, and the copy's change must not
            // reach it.
            ddns.Initialize();
            DDNSInfo ddnsCopy = ddns.Copy();
            ddnsCopy.m_strHostName = "host";
            Assert.Equal("", ddns.m_strHostName);
        }
    }

    /// <summary>The shared library's parts that read MSInfoManager.Path or switch the local time zone.</summary>
    [Collection("Settings")]
    public class CommonLibSettingsTests
    {
        [Fact]
        public void NetworkInfoInitializeReadsIni()
        {
            // The trailing slash is needed because MSInfoManager.Path is joined to the ini file
            // name by plain concatenation, as the next line does too.
            string strRoot = Directory.CreateTempSubdirectory("netinfo_").FullName + "/";
            MSInfoManager.Path = strRoot;
            // SearchChannel appears under both [Log] and [Common]. Initialize must read 8 from
            // [Common] only, with spaces around the equals sign allowed.
            File.WriteAllText(strRoot + MSInfoManager.IniFileName, "[Log]\nSearchChannel=9\n[Common]\nSearchChannel = 8\n");
            // The list starts with three nulls and the backup count with 5. Initialize must leave
            // two NIC entries with the first one filled, and keep 5 when the ini has no backup
            // key.
            NetworkInfo network = new NetworkInfo { m_lstNicInfo = new List<NicInfo> { null, null, null }, m_nBackupChannelCount = 5 };
            network.Initialize();
            Assert.Equal(8, network.m_nSearchChannelCount);
            Assert.Equal(5, network.m_nBackupChannelCount);
            Assert.Equal(2, network.m_lstNicInfo.Count);
            Assert.NotNull(network.m_lstNicInfo[0]);
            // The ini sets no ports, so these values are the fixed defaults Initialize assigns.
            Assert.Equal(new int[] { 4501, 4502, 4505, 4506, 4507, 14505, 14506, 14507 },
                new int[] { network.m_nRecordControlPort, network.m_nRecordMediaPort, network.m_nMasterControlPort, network.m_nStorageControlPort,
                    network.m_nStorageMediaPort, network.m_SSLControlMasterPort, network.m_SSLControlStoragePort, network.m_SSLMediaStoragePort });
            Assert.Equal(DEF_NETWORK.DEFAULT_MULTICAST_ADDRESS, network.m_strMulticastAddress);

            // Without the key the default 4 stands; a value that is not a number throws.
            File.WriteAllText(strRoot + MSInfoManager.IniFileName, "[Common]\nBackupChannel=2\n");
            network.Initialize();
            Assert.Equal(new int[] { 4, 2 }, new int[] { network.m_nSearchChannelCount, network.m_nBackupChannelCount });
            File.WriteAllText(strRoot + MSInfoManager.IniFileName, "[Common]\nSearchChannel=all\n");
            Assert.Throws<FormatException>(() => network.Initialize());
            Directory.Delete(strRoot, true);
        }

        [Theory]
        [InlineData("Europe/Berlin", 1704067200, false, "2023-12-31T23:00:00")]
        [InlineData("Europe/Berlin", 1704067200, true, "2023-12-31T22:00:00")]
        [InlineData("America/New_York", 1720000000, true, "2024-07-03T13:46:40")]
        [InlineData("Asia/Seoul", 0, true, "1969-12-31T15:00:00")]
        public void CameraTimeWithDst(string strZone, int tTime, bool bIsDSTOn, string strExpected)
        {
            // TZ is saved so the finally block can restore it. ClearCachedData makes
            // TimeZoneInfo.Local pick up the new zone instead of a cached one.
            string strOldZone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", strZone);
            TimeZoneInfo.ClearCachedData();
            try
            {
                // The camera time is moved by the zone's standard offset, plus one more hour when
                // bIsDSTOn is set. In the Berlin rows, 1704067200 gives 23:00 the day before with
                // the flag off and 22:00 with it on, even in January. For Seoul, 0 with the flag
                // on gives 15:00 the day before, a nine-hour shift.
                DateTime dt = NVRUtil.ConvertCameraTimeTToDateTime(tTime, TimeZoneInfo.Utc, bIsDSTOn);
                // The result is marked as UTC; the comparison drops Kind so that only the clock
                // value counts.
                Assert.Equal(DateTimeKind.Utc, dt.Kind);
                Assert.Equal(DateTime.Parse(strExpected), DateTime.SpecifyKind(dt, DateTimeKind.Unspecified));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", strOldZone);
                TimeZoneInfo.ClearCachedData();
            }
        }
    }
}
