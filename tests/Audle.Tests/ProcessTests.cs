/*
 * Exercises process bookkeeping: a CProcessList written to its list file and read back,
 * CProcessInfo comparison by creation time, and ProcessHelper starting, finding and killing a real
 * process. The last test copies /bin/sleep into its own temporary folder under a name unique to
 * this test run, so only that run's process can match. Its finally block kills any copy still
 * running and removes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    public class ProcessTests
    {
        [Fact]
        public void ProcessList_writtenToListTxt_isReadBackWithItsTimesToTheMillisecond()
        {
            CProcessList processList = new CProcessList();
            // The 42 milliseconds make the round trip prove that times are kept to the
            // millisecond.
            DateTime creationTime = new DateTime(2024, 3, 7, 14, 5, 9, 42);
            processList.AddProcessToList(new CProcessInfo() { name = "audleProc", path = "/opt/audle/audleProc", creationDateTime = creationTime });
            processList.WriteProcessListFile();

            CProcessList readBackList = new CProcessList();
            readBackList.ReadProcessFile();

            List<CProcessInfo> matches = new List<CProcessInfo>();
            // Searching with ".exe" added still finds the process that was stored without it.
            readBackList.FindProcessesWithMatchingName("audleProc.exe", ref matches);
            Assert.Single(matches);
            Assert.Equal("/opt/audle/audleProc", matches[0].path);
            Assert.Equal(creationTime, matches[0].creationDateTime);
            // The list read back must compare equal to the one that was written.
            Assert.True(CProcessList.AreProcessListsTheSame(processList, readBackList));
        }

        [Fact]
        public void ProcessInfos_twoSecondsApart_areToldApart()
        {
            CProcessInfo first = new CProcessInfo() { name = "app", path = "/opt/app", creationDateTime = new DateTime(2024, 1, 1, 10, 0, 0) };
            CProcessInfo sameAgain = new CProcessInfo(first);
            // Made with the copy constructor and then given a creation time two seconds later, so
            // only that field differs.
            CProcessInfo twoSecondsLater = new CProcessInfo(first) { creationDateTime = first.creationDateTime.AddSeconds(2) };

            Assert.True(CProcessInfo.AreProcessInfosTheSame(first, sameAgain));
            Assert.False(CProcessInfo.AreProcessInfosTheSame(first, twoSecondsLater));
        }

        [Fact]
        public void ProcessHelper_startsFindsAndKills_aUniquelyNamedSleep()
        {
            // ProcessName is cut to 15 characters on Linux, so the name stays short.
            string uniqueName = "audle" + Environment.ProcessId;
            // A folder that is not the current directory, so only the full path can find it.
            string sleepCopyFolder = Directory.CreateTempSubdirectory("audleStart").FullName;
            string sleepCopyPath = Path.Combine(sleepCopyFolder, uniqueName);
            // Overwriting is allowed so that a file already under the same name does not stop the
            // copy.
            File.Copy("/bin/sleep", sleepCopyPath, true);
            try
            {
                // While no copy is running, the name must not be found.
                Assert.False(ProcessHelper.IsProcessRunning(uniqueName));
                // Nothing to close is no error.
                ProcessHelper.KillProcessViaItsMainWindow(uniqueName + ".exe");

                // The argument "30" keeps the process alive well past the end of the test's steps,
                // and it is killed before then.
                Assert.True(ProcessHelper.StartProcess(sleepCopyPath, "30"));

                Assert.True(ProcessHelper.IsProcessRunning(uniqueName + ".exe"));
                Assert.True(ProcessHelper.IsProcessCurrentlyRunning(sleepCopyPath));
                // Found by its name with ".exe" too; Linux gives it no window to close.
                ProcessHelper.KillProcessViaItsMainWindow(uniqueName + ".exe");
                string currentRunPath = "", fileVersionStr = "";
                Process foundProcess = null;
                // The list's lookup by name also hands back the Process itself.
                Assert.True(CProcessList.GetProcessList().FindProcessWithName(uniqueName, ref currentRunPath, ref fileVersionStr, ref foundProcess));
                Assert.Equal(uniqueName, foundProcess.ProcessName);
                // Already running, so no second copy is started.
                Assert.True(ProcessHelper.StartProcess(sleepCopyPath, false));
                Assert.Single(Process.GetProcessesByName(uniqueName));

                // KillProcess returns true when it finds and kills a process.
                Assert.True(ProcessHelper.KillProcess(uniqueName));

                // Polls every 50 ms for up to 10 seconds, because a killed process can still be
                // listed for a moment.
                DateTime giveUpTime = DateTime.Now.AddSeconds(10);
                while (ProcessHelper.IsProcessRunning(uniqueName) && DateTime.Now < giveUpTime)
                {
                    Thread.Sleep(50);
                }
                Assert.False(ProcessHelper.IsProcessRunning(uniqueName));
                // With nothing left to kill, KillProcess returns false.
                Assert.False(ProcessHelper.KillProcess(uniqueName));
            }
            finally
            {
                // This runs even when an assertion fails, so no copy of sleep outlives the test.
                foreach (Process leftOver in Process.GetProcessesByName(uniqueName))
                {
                    leftOver.Kill();
                }
                Directory.Delete(sleepCopyFolder, true);
            }
        }
    }
}
