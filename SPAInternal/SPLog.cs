using System;
using System.IO;

namespace SPAInternal
{
    /// <summary>
    /// A log file: each line is written with its date and type.
    /// </summary>
    public class SPLog
    {
        private readonly string path;
        /// <summary>
        /// Lines are compared by the enum's numeric order, so the order of LogType's members
        /// decides what is written.
        /// </summary>
        private readonly LogType leastType;

        /// <summary>
        /// Initializes a new instance of the SPLog class that writes every line.
        /// </summary>
        public SPLog(string folder, string file)
            : this(folder, file, LogType.File)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SPLog class that writes the lines of leastType and above.
        /// </summary>
        public SPLog(string folder, string file, LogType leastType)
            : this(Path.Combine(folder, file), leastType)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SPLog class that writes the lines of leastType and above.
        /// </summary>
        public SPLog(string path, LogType leastType)
        {
            this.path = path;
            this.leastType = leastType;
            // Logging is on from the start. Switching it off silences every type.
            LoggingEnabled = true;
        }

        /// <summary>
        /// Lines are written only while logging is enabled.
        /// </summary>
        public bool LoggingEnabled { get; set; }

        /// <summary>
        /// Appends a line to the log, when its type is not below the log's.
        /// </summary>
        public void WriteLogLine(LogType type, string text)
        {
            if (LoggingEnabled && type >= leastType)
            {
                // Each call opens, appends to and closes the file, creating it if missing. A
                // missing folder or a locked file throws to the caller. Each line holds the local
                // time, the type's name and the text.
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + type + " " + text + Environment.NewLine);
            }
        }
    }
}
