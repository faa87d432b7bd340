using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("BackEnd.Tests.StartCollection", "BackEnd.Tests")]

namespace BackEnd.Tests
{
    /// <summary>
    /// The programs run as their own processes and bind the log manager's fixed port, which the
    /// log manager tests hold in this process for good: this collection runs first, alone.
    /// </summary>
    [CollectionDefinition("Start", DisableParallelization = true)]
    public class StartCollection : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName.EndsWith("Start") ? 0 : 1);
        }
    }

    /// <summary>Both programs start from an install folder, wire and start their managers, run until stopped.</summary>
    [Collection("Start")]
    public class ProgramTests
    {
        /// <summary>Starts the program on a copy of the sample install folder, stops it with SIGINT; returns the folder.</summary>
        private static string Run(string strProgram)
        {
            string strInstall = Path.Combine(Path.GetTempPath(), "install_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(strInstall);
            File.Copy(AppContext.BaseDirectory + "Install/MSInfo.ini", strInstall + "MSInfo.ini");
            ProcessStartInfo psi = new ProcessStartInfo("dotnet", string.Format("\"{0}BackEnd.dll\" {1} \"{2}\"", AppContext.BaseDirectory, strProgram, strInstall));
            psi.RedirectStandardOutput = true;
            using (Process process = Process.Start(psi))
            {
                string strLine;
                while ((strLine = process.StandardOutput.ReadLine()) != null && !strLine.StartsWith("BackEnd " + strProgram + " running"))
                {
                }
                Assert.NotNull(strLine);
                Process.Start("kill", "-INT " + process.Id).WaitForExit();
                Assert.True(process.WaitForExit(30000));
                Assert.Equal(0, process.ExitCode);
            }
            return strInstall;
        }

        private static string Log(string strInstall)
        {
            return string.Concat(Directory.GetFiles(strInstall + "Log/Repository").Select(File.ReadAllText));
        }

        [Fact]
        public void StorageAndMasterStartRunAndStop()
        {
            string strStorage = Run("storage");
            Assert.True(File.Exists(strStorage + "system/MS_STORAGE.mdb"));
            Assert.Contains("BackEnd storage started-End.", Log(strStorage));
            Assert.Contains("BackEnd storage stopped-End.", Log(strStorage));

            string strMaster = Run("master");
            Assert.True(File.Exists(strMaster + "system/MS_MASTER.mdb"));
            Assert.Contains("listening for storages", Log(strMaster));
            Assert.Contains("BackEnd master stopped-End.", Log(strMaster));
            Directory.Delete(strStorage, true);
            Directory.Delete(strMaster, true);
        }
    }
}
