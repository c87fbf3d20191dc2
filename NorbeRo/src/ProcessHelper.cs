using System;
using System.Diagnostics; //for Process
using System.IO; //for Path.GetFileName
using static NorbeRo.FileIO;


namespace NorbeRo
{
    public class ProcessHelper
    {
        public static bool StartProcess(string processFullPath)
        {
            return StartProcess(processFullPath, "");
        }

        public static bool StartProcess(string processFullPath, string commandLineArgsStr)
        {
            return StartProcess(processFullPath, commandLineArgsStr, false);
        }

        //return: true if successful
        public static bool StartProcess(string processFullPath, string commandLineArgsStr, bool bWaitForExit)
        {
            // Both outputs are overwritten by the split below; the placeholders only stand in if
            // it leaves them untouched.
            string fileNameNoPath = "notset";
            string filePathNoFileNameStr = "notset";
            // The path goes in the first ref slot and the file name in the second.
            FileIO.GetSeperateFileAndPathFromFullPath(processFullPath, ref filePathNoFileNameStr, ref fileNameNoPath);

            Process process = new Process();
            // The full path, since a bare file name is looked for in the current directory and on
            // PATH, never in the working directory below.
            process.StartInfo.FileName = processFullPath;
            // The working directory is set to the exe's folder, because some applications
            // misbehave when started from elsewhere.
            process.StartInfo.WorkingDirectory = filePathNoFileNameStr; //this is essential for some apps (like Craftcad rev 13.07.209) which misbehave horribly if the work dir isn't set to where the .exe is.
            // Enables the Exited event on the process; nothing in this method subscribes to it.
            process.EnableRaisingEvents = true;
            process.StartInfo.Arguments = commandLineArgsStr;

            // Any failure to start, such as a missing file or a bad path, returns false instead of
            // throwing.
            try
            {
                process.Start();

                // When waiting, the call blocks the calling thread until the launched program
                // exits, however long that takes.
                if (bWaitForExit)
                {
                    //wait until the application finishes before continuing
                    //(helps to allow the launched process to know about files created since "this" app was started)
                    process.WaitForExit();
                }


                return true;
            }
            catch
            {
                return false;
            }
        }


        //bAllowMultipleInstances: true - will open multiple instances of this process.  false - if this process is already running it will switch focus to that instance.
        //return: true==success
        public static bool StartProcess(string processFullPath, bool bAllowMultipleInstances)
        {
            // With multiple instances allowed this starts a new copy straight away and skips the
            // running-process scan.
            if (bAllowMultipleInstances == true)
                return StartProcess(processFullPath);

            // Takes a snapshot of every process with its exe path before deciding whether to
            // launch.
            CProcessList processList = CProcessList.GetProcessList();

            string processFilenameStr = "";
            string filePathWithoutFileName = "";
            FileIO.GetSeperateFileAndPathFromFullPath(processFullPath, ref filePathWithoutFileName, ref processFilenameStr);

            //You would think that we could search for the processFullPath, but that doesn't (for some odd reason) find the process (e.g. CKCL_disa.exe).
            //So the best thing is just to check that a process of the same filename (eg. CKCL_disa.exe) (not filePath) is running.

            Process processPtr = null;
            // Returns true if a match is already running, which does not bring that instance to
            // the front; otherwise it returns the result of starting a new one.
            return GetProcess_andStartNewInstIfNecessary(processList, processFullPath, processFilenameStr, ref processPtr);
        }

        public static bool IsProcessRunning(string exeFileName)
        {
            // Process.GetProcessesByName expects a name without the extension, so "app.exe"
            // becomes "app" before the lookup.
            string exeFileNameNoExt = FileIO.GetFileName_withFileExtensionStrippedOff(exeFileName); //Because Process.GetProcessByName cannot include the extension

            // An empty result means no process with that name is visible to this user, and that
            // reports false.
            Process[] runningProcesses = Process.GetProcessesByName(exeFileNameNoExt);
            if( runningProcesses.Length > 0 )
                return true;

            return false;
        }


        //Since Process.GetProcessesByName is sooo much faster, you should use it instead.
        public static bool IsTheProcessRunning_oldSlowVersion(string exeFileName)
        {
            // Builds the full process list, including each module path, so it is far slower than a
            // by-name query.
            CProcessList processList = CProcessList.GetProcessList();

            string currentRunPath = "zzzz";
            string fileVersionStr = "zzzz";

            Process processPtr = null;
            if ( processList.FindProcessWithName(exeFileName, ref currentRunPath, ref fileVersionStr, ref processPtr) == true )
                return true;

            return false;
        }


        //returns true if process is currently running
        public static bool IsProcessCurrentlyRunning(string processFullPath)
        {
            string filePathWithoutFileName = "";
            string fileNameNoPath = "";
            FileIO.GetSeperateFileAndPathFromFullPath(processFullPath, ref filePathWithoutFileName, ref fileNameNoPath);

            return IsProcessRunning(fileNameNoPath);
        }


        /// <summary>
        /// Scans every process and keeps the last match, so if several windows contain wName the
        /// handle of the last one enumerated wins. Returns IntPtr.Zero when nothing matches.
        /// </summary>
        public static IntPtr GetWindowHandleWithTitleContainingThisString(string wName)
        {
            var handle = IntPtr.Zero;

            Process[] allProcesses = Process.GetProcesses();
            foreach( Process process in allProcesses )
            {
                // String.Contains is case-sensitive and an empty wName matches every title,
                // including processes that have no window.
                if ( process.MainWindowTitle.Contains(wName) )
                {
                    handle = process.MainWindowHandle;
                }
            }

            return handle;
        }


        //PURPOSE: 'Open' the specified File, using the apps set by the user as "associated" with the specified file-name-extension, which Windows stores separately somewhere.
        public static bool OpenFileWithDefaultApp(string fileFullPath)
        {
            string fileNameNoPath = "notset";
            string filePathNoFileName = "notset";
            FileIO.GetSeperateFileAndPathFromFullPath(fileFullPath, ref filePathNoFileName, ref fileNameNoPath);

            // The file's own name is also passed as the argument to its associated application.
            string arguments = Path.GetFileName(fileFullPath);

            ProcessStartInfo pfi = new ProcessStartInfo(fileFullPath);

            pfi.Arguments = arguments;

            // UseShellExecute must be true for the shell to resolve the app associated with the
            // file extension; without it a document path cannot be started.
            pfi.UseShellExecute = true;

            // The split-off folder keeps its trailing separator, so GetDirectoryName gives that
            // folder itself: the file's own folder becomes the working directory.
            pfi.WorkingDirectory = Path.GetDirectoryName(filePathNoFileName);
            pfi.FileName = fileFullPath;
            // The "OPEN" verb asks the shell for the associated application's default open action.
            pfi.Verb = "OPEN"; //"RUNAS" doesn't work


            try
            {
                Process.Start(pfi);
                return true;
            }
            catch
            {//That didn't work, just quit.
                return false;
            }
        }

        //returns false if the kill failed
        public static bool KillProcess(Process process)
        {
            try
            {
                // Kill throws if the process has already exited or access is denied; every failure
                // is logged as access denied and reported as false.
                process.Kill();
                return true;
            }
            catch
            {
                Trace.WriteLine("Killing process.  Access denied exception");
                return false;
            }
        }


        //returns true if the process existed and was then deleted
        public static bool KillProcess(string processName)
        {
            CProcessList processList = CProcessList.GetProcessList();

            string currentRunPath = "zzzz";
            string fileVersionStr = "zzzz";
            Process processPtr = null;
            // Only the first process found with the name is killed, so one call removes at most
            // one instance.
            bool success = processList.FindProcessWithName(processName, ref currentRunPath, ref fileVersionStr, ref processPtr);
            if (success)
                success = KillProcess(processPtr);

            return success;
        }


        public static void KillProcessViaItsMainWindow(string processName_includingEXE)
        {
            // Does nothing when no process has that name.
            string processNameNoExt = FileIO.GetFileName_withFileExtensionStrippedOff(processName_includingEXE); //Because Process.GetProcessesByName cannot include the extension
            Process[] procList = Process.GetProcessesByName(processNameNoExt);
            if (procList.Length == 0)
                return;
            Process firstInstance = procList[0];

            // CloseMainWindow only asks the main window to close, so the program may refuse or
            // prompt the user rather than terminate.
            firstInstance.CloseMainWindow();
        }

        //STATUS *incomplete* (obviously)*
        //Case of this function being used.  There might be multiple "attempts" at accessing an exe resource with the same name, so the simplest way to handle
        //it all is just to kill all instances of it, and then start a fresh up with the new space remaining.
        //For example, instances of CrafcadPro trying to re-run a .2D evaluation with the same FinalOutputImage file output name specified.
        //Also error-checking is not complete with this function (that is, it can kill itself, which is not a good outcome).
        public static void KillAllProcessesWithMatchingName(string processName_withoutFileExtension)
        {
            bool bDone = false;
            // The loop keeps killing until a fresh scan finds no process with the name, or a kill
            // fails, since that process would be found again on every scan.
            while (bDone == false)
            {
                if (KillProcess(processName_withoutFileExtension) == false)//return true if deleted;
                    bDone = true;
            }

        }


        //This is related somewhat to the "KillPreviousInstancesOfSelf" function in PreBuilderApp.CS;
        [Conditional("DEBUG")]
        public static void KillOtherAppInstances_withSameNameAsOurselves_onlyIfInDebugBuild()
        {
            // The current process's own name is used, so this process is itself one of the matches
            // and is passed over.
            Process currentProcess = Process.GetCurrentProcess();
            string processName = currentProcess.ProcessName;

            foreach (Process process in Process.GetProcessesByName(processName))
            {
                if (process.Id != currentProcess.Id)
                    KillProcess(process);
            }
        }

        /// <summary>
        /// Unlike GetWindowHandleWithTitleContainingThisString, this returns the first matching
        /// window rather than the last.
        /// </summary>
        public static IntPtr WinGetHandle_fromWinTitle(string wName)
        {
            Process[] processes = Process.GetProcesses();
            foreach (Process proc in processes)
            {
                if (proc.MainWindowTitle.Contains(wName))
                    return proc.MainWindowHandle;
            }

            return IntPtr.Zero;
        }

        //return: true if success
        public static bool GetProcess_andStartNewInstIfNecessary(CProcessList processList, string processFullPathToStartUp, string processExeToCheckFor, ref Process processPtr)
        {

            string processFilenameStr = "notset";
            string filePathWithoutFileName = "notset";
            FileIO.GetSeperateFileAndPathFromFullPath(processFullPathToStartUp, ref filePathWithoutFileName, ref processFilenameStr);


            string currentRunPath = "zzzz";
            string processVersionString = "zzzz";

            //if told to check for a different exeFile, then do
            bool procFoundBool = false;
            // An empty processExeToCheckFor means "look for the exe being launched"; any other
            // value searches for that name instead.
            if (processExeToCheckFor == "")
                procFoundBool = processList.FindProcessWithName(processFilenameStr, ref currentRunPath, ref processVersionString, ref processPtr);
            else
                procFoundBool = processList.FindProcessWithName(processExeToCheckFor, ref currentRunPath, ref processVersionString, ref processPtr);


            // Starts a new process only when no running match was found; an existing instance
            // counts as success.
            if (procFoundBool == true)
                return true;
            else
                return ProcessHelper.StartProcess(processFullPathToStartUp);
        }

    }

}
