/*
 * Collects the files that match one name pattern from a set of directories into a single array.
 * With scanSubDirs set, it walks each subdirectory depth-first, so a directory's own files come
 * before its children's.
 */
using System;
using System.IO;
using System.Collections;

namespace Matrox.PowerDesk
{
    /// <summary>
    /// Find files to inflate done in separate class to track the directories and other objects easier.
    /// </summary>
    public class FindFiles
    {
        public static FileInfo[] Find(DirectoryInfo[] directories, bool scanSubDirs, String fileNameFilter)
        {
            ArrayList files = new ArrayList();
            foreach (DirectoryInfo directory in directories)
            {
                GetFiles(directory, scanSubDirs, fileNameFilter, files);
            }
            return (FileInfo[])files.ToArray(typeof(FileInfo));
        }
        private static void GetFiles(DirectoryInfo directory, bool scanSubDirs, String fileNameFilter, ArrayList files)
        {
            // Matching follows DirectoryInfo.GetFiles pattern rules, e.g. "*.txt". A file reached
            // through two listed directories is added twice.
            files.AddRange(directory.GetFiles(fileNameFilter));
            if (scanSubDirs)
            {
                foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                {
                    GetFiles(subDirectory, scanSubDirs, fileNameFilter, files);
                }
            }
        }
    }
}
