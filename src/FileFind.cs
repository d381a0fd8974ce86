/*
 * Collects the paths of files that match a pattern under a directory tree into a StringCollection
 * held by the instance, so repeated calls on one object keep adding to the same list.
 */
namespace Talrelor.DALLENOR
{
    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Collections.Specialized;

    public class FileFind
    {
        StringCollection fileList = new StringCollection();

        public FileFind()
        {
        }

        public StringCollection FindFiles(string path, string searchPattern)
        {
            try
            {
                // path and pattern are joined with no separator, so path must end with one; if
                // they name an existing file, only that file is added and no search is made.
                if (File.Exists(path + searchPattern))
                {
                    fileList.Add(path + searchPattern);
                    return fileList;
                }
                // Get sub-directories below the directory
                string[] SubDirectories = Directory.GetDirectories(path);
                // Subdirectories are searched before this directory's files are added, so deeper
                // matches come first in the list.
                foreach (string SubDirectory in SubDirectories)
                {
                    // Display sub-directory path
                    Trace.WriteLine(SubDirectory);
                    // The recursive call gathers the sub-directory's files into the same
                    // fileList, so its return value isn't needed.
                    FindFiles(SubDirectory, searchPattern);

                    if (SubDirectory.Length == 0)
                    {
                        return null;
                    }
                }

                // Get files in this directory
                string[] FileNames = Directory.GetFiles(path, searchPattern);
                foreach (string FileName in FileNames)
                {
                    fileList.Add(FileName);
                    Trace.WriteLine(FileName);
                }

            }
            catch (Exception)
            {
            }
            // An exception at any level, such as an unreadable directory, is swallowed, and the
            // list gathered so far is still returned.
            return fileList;
        }
    }
}
