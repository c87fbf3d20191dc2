/*
 * Snapshots the running processes into records of name, executable path and executable-file
 * creation time. It saves such a list to list.txt as one tagged line per process and parses it
 * back, and it compares and searches lists. GetProcessList fills CProcessInfo entries from
 * Process.GetProcesses. WriteProcessListFile calls WriteProcessInfoToFile for each entry, and
 * ReadProcessFile hands each line to GetProcessListFromText. Comparison runs position by position
 * through AreProcessInfosTheSame. Name searches return the list's own entries, whose m_process is
 * filled by GetProcessList, while the copy constructors and the file reader leave it null.
 */
using System;
using System.IO; //for the files
using System.Collections.Generic;
using System.Diagnostics; //for the process enums

namespace NorbeRo
{

    /// <summary>
    /// One process record: name, path and creationDateTime go to and from the file, while m_process
    /// is held only in memory.
    /// </summary>
    public class CProcessInfo
    {
        public CProcessInfo() { }

        //ctor
        public CProcessInfo(CProcessInfo src)
        {
            // Copies only the three persisted fields, so m_process stays null in the copy and a
            // copy cannot be used to reach the live process.
            name = src.name;
            path = src.path;
            creationDateTime = src.creationDateTime;
        }

        /// <summary>
        /// Writes one record as a single line: the three tagged values with nothing between them,
        /// then a newline, which is what lets ReadProcessFile treat each ReadLine result as one
        /// process. Values must not contain '&lt;', since the parser ends a value at the first
        /// '&lt;'.
        /// </summary>
        public void WriteProcessInfoToFile(StreamWriter sw)
        {
            sw.Write("<NAME>" + name + "</NAME>");
            sw.Write("<PATH>" + path + "</PATH>");
            sw.Write("<CREATIONTIME>" + TimeFuncs.GetLongDataAndTimeStr_withMsecs(creationDateTime) + "</CREATIONTIME>");
            sw.Write("\n");
        }

        /// <summary>
        /// Parses one line with a character state machine. State 0 waits for a '&lt;', state 1
        /// matches the rest of an opening tag, and state 2 copies the value and stores it in the
        /// field that tag names. Tags missing from the line leave the defaults (name "", path
        /// "unknown", default creationDateTime), so a blank line yields a default record.
        /// </summary>
        public static CProcessInfo GetProcessListFromText(string inStr)
        {
            CProcessInfo procInfo = new CProcessInfo();

            //Look for the text segment indicated by strName
            int miniState = 0;
            int matchLength = 0;
            int matchedIndex = 0;
            // The three tags share only their first character, so which tag is being read is
            // settled at the second character.
            string[] separatorStrings = new string[] { "<NAME>", "<PATH>", "<CREATIONTIME>" };
            for (int i = 0; i < inStr.Length; i++)
            {
                char newchar = inStr[i];
                switch (miniState)
                {
                    case 0:
                    {
                        //Check each left hand char of all possible tags;
                        bool bDone = false;
                        // Every tag starts with '<', so the first one, <NAME>, is always the
                        // tentative choice here; the others are reached by the switch in state 1.
                        for (int j = 0; j < 3; j++)
                        {
                            if (bDone == false)
                            {
                                if (newchar == separatorStrings[j][0])
                                {
                                    miniState = 1;
                                    matchedIndex = j;
                                    matchLength = 1;
                                    bDone = true;
                                }
                            }
                        }
                        break;
                    }
                    case 1:
                    {
                        if (newchar == separatorStrings[matchedIndex][matchLength])
                        {
                            matchLength++;
                            if (matchLength == separatorStrings[matchedIndex].Length)
                                miniState = 2;
                        }
                        else//has match failed for neXt char?
                        {
                            // Trace for "<PATH>": '<' chose <NAME> with matchLength 1, and 'P'
                            // fails against 'N'. Here <PATH>'s prefix "<P" equals the matched "<"
                            // plus 'P', so matching carries on as <PATH> with matchLength 2. If no
                            // tag shares the prefix, state drops back to 0.
                            bool bFoundNextTag = false;
                            int newIndex = -99;
                            for (int j = 0; j < 3; j++)
                            {

                                if (j != matchedIndex)//check all other tags
                                {
                                    string s_dataStr = separatorStrings[j].Substring(0, Math.Min(matchLength + 1, separatorStrings[j].Length));
                                    string s_endDataStr = separatorStrings[matchedIndex].Substring(0, Math.Min(matchLength, separatorStrings[matchedIndex].Length)) + newchar;
                                    if (String.Compare(s_dataStr, s_endDataStr) == 0)
                                    {
                                        //another tag matches, so continue reading that one;
                                        bFoundNextTag = true;
                                        newIndex = j;
                                    }
                                }
                            }
                            if (bFoundNextTag == true)
                            {
                                matchedIndex = newIndex;
                                matchLength++;
                                if (matchLength == separatorStrings[matchedIndex].Length)
                                    miniState = 2;
                            }
                            else
                                miniState = 0;
                        }
                        break;
                    }
                    case 2://match found
                    {
                        string dataStr = "";

                        if (inStr[i] == '>')//read neXt char
                            i++;
                        // State 2 starts on the character after the opening tag's '>', so the copy
                        // begins at the value and stops at the next '<' or at the line's last
                        // character.
                        while (i < inStr.Length - 1 && inStr[i] != '<')
                        {
                            dataStr += inStr[i];
                            i++;
                        }
                        if (separatorStrings[matchedIndex] == "<NAME>")
                            procInfo.name = dataStr;
                        else if (separatorStrings[matchedIndex] == "<PATH>")
                            procInfo.path = dataStr;
                        else if (separatorStrings[matchedIndex] == "<CREATIONTIME>")
                        {
                            DateTime crTimestamp;
                            // A creation time that TimeFuncs.StringToDateTime cannot parse leaves
                            // the default in place rather than rejecting the record.
                            if (TimeFuncs.StringToDateTime(dataStr, out crTimestamp) == true)
                                procInfo.creationDateTime = crTimestamp;
                        }
                        // The value loop stops on the closing tag's '<', and the for loop's
                        // increment steps past it. The rest of the closing tag has no '<', so
                        // state 0 ignores it.
                        miniState = 0;
                        break;
                    }
                }//End of 'switch'
            }//End of 'for each char in line of file';

            return procInfo;
        }//End of 'GetProcessListFromText' func

        //return: false if not the same;
        public static bool AreProcessInfosTheSame(CProcessInfo proc1, CProcessInfo proc2)
        {
            // Static String.Equals compares ordinally and case-sensitively, and two null names
            // count as equal.
            if (String.Equals(proc1.name, proc2.name) == false)
                return false;

            if (string.Equals(proc1.path, proc2.path) == false)
                return false;

            // The cast truncates toward zero, so times under one millisecond apart match: 0.9 ms
            // gives (long)0.9 == 0, while 1.0 ms does not.
            TimeSpan timeSpan = proc2.creationDateTime - proc1.creationDateTime;
            // The whole difference is tested, to the millisecond that the process file keeps.
            if ((long)timeSpan.TotalMilliseconds != 0)
                return false;


            return true;
        }


        public string name = "";
        /// <summary>
        /// "unknown" marks a path that was never set; GetProcessList stores "NONE" instead when the
        /// module path cannot be read.
        /// </summary>
        public string path = "unknown";
        public DateTime creationDateTime;

        /// <summary>
        /// Live handle set by GetProcessList and handed out by FindProcessWithName. It is never
        /// written to list.txt.
        /// </summary>
        public Process m_process;

    }//End of 'CProcessInfo' class


    /// <summary>
    /// Ordered list of CProcessInfo records. Order comes from Process.GetProcesses or from the
    /// file's line order, and it matters to AreProcessListsTheSame.
    /// </summary>
    public class CProcessList
    {
        public CProcessList() { }

        //Copy ctor
        public CProcessList(CProcessList src)
        {
            m_processList.Clear();
            for (int i = 0; i < src.m_processList.Count; i++)
            {
                // Each entry is a new CProcessInfo, so edits do not reach src's records, but the
                // copies carry no m_process.
                CProcessInfo newProc = new CProcessInfo(src.m_processList[i]);

                m_processList.Add(newProc);
            }
        }

        /// <summary>
        /// Overwrites list.txt in the current working directory. ReadProcessFile opens the same
        /// relative name, so both must run with the same working directory.
        /// </summary>
        public void WriteProcessListFile()
        {
            StreamWriter sw = new StreamWriter("list.txt");
            for (int i = 0; i < m_processList.Count; i++)
            {
                m_processList[i].WriteProcessInfoToFile(sw);
            }

            sw.Close();
        }

        public void ReadProcessFile()
        {

            // Clearing first makes a read replace the list rather than append to it; if opening
            // list.txt throws, the list has already been emptied.
            m_processList.Clear();

            StreamReader sr = new StreamReader("list.txt");
            string outline = "";
            // Every line becomes a record, blank lines included, which come out as default
            // records.
            while ((outline = sr.ReadLine()) != null)
            {
                CProcessInfo newProcessInfo = CProcessInfo.GetProcessListFromText(outline);
                m_processList.Add(newProcessInfo);
            }

            sr.Close();
        }

        public void AddProcessToList(CProcessInfo newProcess)
        {
            m_processList.Add(newProcess);
        }

        public void DeleteAll()
        {
            m_processList.Clear();
        }

        /// <summary>
        /// Modules[0] is the first entry of the process's module list. Any exception, for example
        /// from a process this one may not open, gives "NONE".
        /// </summary>
        protected static string GetProcessPath(Process thisProcess)
        {
            try
            {
                return thisProcess.Modules[0].FileName;
            }
            catch
            {
                return "NONE";

            }
        }

        /// <summary>
        /// An exception anywhere in the loop ends the scan and returns the records gathered so far.
        /// The caller cannot tell a partial list from a full one.
        /// </summary>
        public static CProcessList GetProcessList()
        {
            
            CProcessList processList = new CProcessList();

            try
            {
                Process[] procList = Process.GetProcesses();
                foreach (Process process in procList)
                {
                    if (String.Equals(process.ProcessName, "Idle") == false)//'Idle' processes seem to exist here but not in TaskMgr output.
                    {
                        string processFilePathAndName = GetProcessPath(process);
                        // This is the executable file's creation time, not the time the process
                        // started.
                        DateTime createdWhenDateTime = File.GetCreationTime(processFilePathAndName);

                        CProcessInfo newProcessInfo = new CProcessInfo()
                        {
                            name = process.ProcessName,
                            path = processFilePathAndName,
                            creationDateTime = createdWhenDateTime,
                            m_process = process,
                        };

                        processList.AddProcessToList(newProcessInfo);
                    }

                }
                return processList;
            }
            catch
            {
                return processList;
            }
        }

        //return: true if identical;
        public static bool AreProcessListsTheSame(CProcessList list1, CProcessList list2)
        {

            // The count check keeps the index loop in range for list2. Comparison is by position,
            // so the same processes in another order count as different.
            if (list1.m_processList.Count != list2.m_processList.Count)
                return false;
            //if any process doesn't match name, path, then assume they're not identical;
            for (int i = 0; i < list1.m_processList.Count; i++)
            {
                CProcessInfo proc1 = list1.m_processList[i];
                CProcessInfo proc2 = list2.m_processList[i];
                if (CProcessInfo.AreProcessInfosTheSame(proc1, proc2) == false)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Takes the first record whose name equals processFilenameStr without its extension,
        /// returning its Process, path and file version. fileVersionStr keeps the caller's value
        /// when the path is "NONE" or the version lookup throws. With no match, all three ref
        /// values are reset and false is returned.
        /// </summary>
        public bool FindProcessWithName(string processFilenameStr, ref string currentRunPath, ref string fileVersionStr, ref Process process)
        {
            List<CProcessInfo> processPtrList = new List<CProcessInfo>();
            FindProcessesWithMatchingName(processFilenameStr, ref processPtrList);
            if (processPtrList.Count > 0)
            {
                process = processPtrList[0].m_process;
                currentRunPath = processPtrList[0].path;
                if (currentRunPath != "NONE")
                {
                    try
                    {
                        // Reads the version resource of the executable on disk; the description
                        // and version are also echoed to the console.
                        FileVersionInfo version = FileVersionInfo.GetVersionInfo(processPtrList[0].path);
                        Console.WriteLine("File: " + version.FileDescription + "\nVersion number: " + version.FileVersion);
                        fileVersionStr = version.FileVersion;
                    }
                    catch
                    {
                    }
                }


                return true;
            }


            process = null;
            currentRunPath = "notset";
            fileVersionStr = "notset";
            return false;


        }

        /// <summary>
        /// Process names carry no extension, so the search name's extension is stripped by FileIO
        /// before an exact, case-sensitive comparison. The caller's list is cleared and then filled
        /// with references to this list's own records, not copies.
        /// </summary>
        public void FindProcessesWithMatchingName(string processFilenameStr, ref List<CProcessInfo> processPtrList)
        {
            processPtrList.Clear();
            string processFilenameStr_noExt = FileIO.GetFileName_withFileExtensionStrippedOff(processFilenameStr);

            for (int i = 0; i < m_processList.Count; ++i)
            {
                if (m_processList[i].name == processFilenameStr_noExt)
                {
                    processPtrList.Add(m_processList[i]);
                }
            }
        }


        List<CProcessInfo> m_processList = new List<CProcessInfo>();

    }

}
