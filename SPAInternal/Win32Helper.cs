using System;
using System.IO;

namespace SPAInternal
{
    /// <summary>
    /// Helpers for the program's files
    /// </summary>
    public static class Win32Helper
    {
        /// <summary>
        /// Gets the full path of a file under the program's folder.
        /// </summary>
        public static string GetLocalPath(string relativePath)
        {
            // The path rests on the program's folder, not the working directory. A rooted
            // relativePath comes back unchanged.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
        }
    }
}
