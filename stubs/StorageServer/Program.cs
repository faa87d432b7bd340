// Starts the storage-server stand-in (StorageServerStub.cs): StorageServerStub [settings.ini].
using System;
using System.IO;
using System.Threading;

namespace StorageServerStub
{
    public class Program
    {
        public static int Main(string[] args)
        {
            string strSettingFile = (args.Length > 0) ? args[0] : Path.Combine(AppContext.BaseDirectory, "StorageServer.ini");
            StorageServerStub stub = new StorageServerStub(strSettingFile);
            stub.Start(true);
            ManualResetEvent evtStop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; evtStop.Set(); };
            evtStop.WaitOne();
            stub.Stop();
            return 0;
        }
    }
}
