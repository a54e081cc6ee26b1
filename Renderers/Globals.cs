/*
 * Holds application-wide descriptive strings and lazily builds one file log under the user's
 * application data folder, nested as Organization then ApplicationTitle, so changing those fields
 * before the first Log read changes where the log is written.
 */
using System;
using System.IO;

namespace Renderers
{
    /// <summary>
    /// Global settings.
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// Application Author.
        /// </summary>
        public static string Author = "Belrovel Software";

        /// <summary>
        /// Application Version.
        /// </summary>
        public static string Version = "1.0";

        /// <summary>
        /// Application Title.
        /// </summary>
        public static string ApplicationTitle = "Belrovel Project Analyzer";

        /// <summary>
        /// Application Organization.
        /// </summary>
        public static string Organization = "Belrovel Software";

        /// <summary>
        /// Log.
        /// </summary>
        private static SPAInternal.SPLog log = null;

        /// <summary>
        /// Log.
        /// </summary>
        public static SPAInternal.SPLog Log
        {
            get
            {
                // Only the first read builds the folders and the log; later reads return the
                // cached instance.
                if (log == null)
                {
                    // Paths are joined with a literal backslash rather than Path.Combine.
                    string logFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +"\\"+Organization;
                    if (!Directory.Exists(logFolder))
                    {
                        Directory.CreateDirectory(logFolder);
                    }
                    // The second-level folder holds the Renderers.log file.
                    logFolder = logFolder +"\\"+ApplicationTitle;
                    if (!Directory.Exists(logFolder))
                    {
                        Directory.CreateDirectory(logFolder);
                    }
                    log = new SPAInternal.SPLog(logFolder, "Renderers.log", SPAInternal.LogType.File);
                }

                return log;
            }
        }
    }
}
