// Stand-in for the record service: the program. Usage: RecordService [installFolder]
// Ports from MSInfo.ini [Record] RecordControlPort / RecordMediaPort in the folder (defaults as
// NetworkInfo.Initialize gives them); commands on stdin, see RecordServer.Command.
using System;
using System.Collections.Generic;
using System.Threading;

using CommonLib.Control;
using MSLib.MSInfo;

namespace RecordService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0)
                MSInfoManager.Path = args[0];

            NetworkInfo netInfo = new NetworkInfo();
            netInfo.m_lstNicInfo = new List<NicInfo>();
            netInfo.Initialize();
            string strValue = MSInfoManager.IniReadValue(MSInfoManager.RecordSession, "RecordControlPort");
            if (strValue != "")
                netInfo.m_nRecordControlPort = Convert.ToInt32(strValue);
            strValue = MSInfoManager.IniReadValue(MSInfoManager.RecordSession, "RecordMediaPort");
            if (strValue != "")
                netInfo.m_nRecordMediaPort = Convert.ToInt32(strValue);

            RecordServer server = new RecordServer();
            server.Start(netInfo.m_nRecordControlPort, netInfo.m_nRecordMediaPort);
            Console.WriteLine("record service stand-in: control port {0}, media port {1}", server.ControlPort, server.MediaPort);

            string strLine;
            while ((strLine = Console.ReadLine()) != null)
            {
                if (strLine.Trim() == "quit")
                    break;
                if (strLine.Trim() != "" && !server.Command(strLine))
                    Console.WriteLine("commands: req REQ_TYPE [videoUID[@deviceUID] ...] | event EVENT_TYPE | frame videoUID length | heartbeat on|off | drop | quit");
            }
            if (strLine == null)
                Thread.Sleep(Timeout.Infinite);

            server.Stop();
            return 0;
        }
    }
}
