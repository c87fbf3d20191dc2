using System.IO;

namespace NorbeRo
{
    public static class FileIO
    {
        /// <summary>
        /// Drops any folder and the last extension, so "/opt/apps/CKCL_disa.exe" and "CKCL_disa.exe"
        /// both give "CKCL_disa", the form Process.ProcessName takes.
        /// </summary>
        public static string GetFileName_withFileExtensionStrippedOff(string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// The folder goes in the first ref slot, keeping its trailing separator ('\' or '/'), and
        /// the file name in the second; with no folder in fullPath the first is "".
        /// E.g. "/usr/bin/app" gives "/usr/bin/" and "app".
        /// </summary>
        public static void GetSeperateFileAndPathFromFullPath(string fullPath, ref string pathStr, ref string fileNameStr)
        {
            int lastSeperatorIndex = fullPath.LastIndexOfAny(new char[] { '\\', '/' });

            pathStr = fullPath.Substring(0, lastSeperatorIndex + 1);
            fileNameStr = fullPath.Substring(lastSeperatorIndex + 1);
        }

        /// <summary>
        /// Throws, as File.ReadAllText does, when the file can't be read.
        /// </summary>
        public static string GetFileContentsAsString(string filePath)
        {
            return File.ReadAllText(filePath);
        }
    }
}
