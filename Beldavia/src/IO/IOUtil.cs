using System;
using System.Collections.Generic;
using System.IO;

namespace Beldavia.IO
{
    /// <summary>
    /// File system helpers.
    /// </summary>
    public static class IOUtil
    {
        /// <summary>
        /// Copies the files of <paramref name="source"/> into <paramref name="destination"/>
        /// (created when missing), with the subfolders when <paramref name="recursive"/>, replacing
        /// existing files when <paramref name="overwrite"/>. Errors are thrown.
        /// </summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo destination, bool recursive, bool overwrite)
        {
            Copy(source, destination, recursive, overwrite, null);
        }

        /// <summary>
        /// Copies the folder <paramref name="source"/> into <paramref name="destination"/> like the
        /// overload above, but a file that can't be copied is added to
        /// <paramref name="failedFiles"/> (when given) and the copy goes on.
        /// </summary>
        public static void CopyDirectory(string source, string destination, bool recursive, bool overwrite, List<string> failedFiles)
        {
            Copy(new DirectoryInfo(source), new DirectoryInfo(destination), recursive, overwrite, failedFiles ?? new List<string>());
        }

        private static void Copy(DirectoryInfo source, DirectoryInfo destination, bool recursive, bool overwrite, List<string> failedFiles)
        {
            if (!destination.Exists)
            {
                destination.Create();
            }
            foreach (FileInfo file in source.GetFiles())
            {
                string target = Path.Combine(destination.FullName, file.Name);
                if (!overwrite && File.Exists(target))
                {
                    continue;
                }
                try
                {
                    file.CopyTo(target, true);
                }
                catch (Exception ex) when (failedFiles != null && (ex is IOException || ex is UnauthorizedAccessException))
                {
                    failedFiles.Add(file.FullName);
                }
            }
            if (recursive)
            {
                foreach (DirectoryInfo sub in source.GetDirectories())
                {
                    Copy(sub, new DirectoryInfo(Path.Combine(destination.FullName, sub.Name)), true, overwrite, failedFiles);
                }
            }
        }
    }
}
