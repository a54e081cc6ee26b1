using System;
using System.Collections.Generic;
using System.Collections;
using System.IO; 
using SAL; 

namespace SPA.Tools
{
    // Shared helper class for the schedule tools 
    // Builds and maintains the successor and predecessor
    // networks of the tasks in a schedule, plus lookup
    // tables for task data and link information
    internal class ToolUtils
    {
        #region Local Variables
        // number of nodes recorded in the successor network
        private int totalNodes;

        // network of tasks: one structure stores a map of
        // task ids to their successors and another stores the
        // list of predecessors of each task; these allow us to run
        // algorithms over the network in both directions
        // (forwards and backwards)

        // the successors structure maps a task's unique id to a list
        // of the unique ids of its successors
        private Dictionary<string, List<string>> successors;

        // the predecessors structure maps a task's unique id to a list
        // of the unique ids of its predecessors
        private Dictionary<string, List<string>> predecessors;

        // keeps track of our jobNumber for temporary file
        // buffering
        private int jobNumber;

        // Tracker for disk buffers
        private long numWrites;
        /// <summary>
        /// Temp files are named job-&lt;jobNumber&gt;-&lt;n&gt;.dat in appDataFolder. writerNumber
        /// is the next n to create and readerNumber is the n being read; both start at 0.
        /// </summary>
        private TextReader reader;
        private int readerNumber;
        private string readerFilename;
        private TextWriter writer;
        private int writerNumber;
        private string writerFilename;

        /// <summary>
        /// isSummary scans this list, so each call takes time in proportion to the number of
        /// summary tasks.
        /// </summary>
        private System.Collections.ArrayList summaries; // no Dict<> here

        /// <summary>
        /// Filled by buildData and keyed by task UniqueID.
        /// </summary>
        private Dictionary<string, int> durations;
        private Dictionary<string, IBelrovelTask> tasks;
        private Dictionary<string, int> slackOf;

        // link types
        private Dictionary<string, string> linkTypeTable;
        /// <summary>
        /// Both tables are keyed "predUid/succUid", as in "12/15", and buildSuccessors fills them.
        /// </summary>
        private Dictionary<string, int> linkLagTable;

        private bool excludeSummaries;

        private System.Collections.Generic.List<IBelrovelTask> inputTasks;

        // size at which a temporary file is rolled over to a new one
        private int maxFileSize = 1000000000;

        // folder for the temporary job files
        private string appDataFolder = "";
        #endregion // Local Variables

        #region Public Properties
        // -------------------------------------------------- 
        // returns the number of nodes in the successor network
        // -------------------------------------------------- 
        public int TotalNodes
        {
            get
            {
                return totalNodes;
            }
        }

        // -------------------------------------------------- 
        // returns our job number
        // -------------------------------------------------- 
        public int JobNumber
        {
            get
            {
                return jobNumber;
            }
        }
        #endregion // Public Properties

        #region Construction
        /// <summary>
        /// Call buildData, then buildSuccessors, then buildPredecessors, because each one relies on
        /// tables the one before it creates.
        /// </summary>
        public ToolUtils(
            System.Collections.Generic.List<IBelrovelTask> inputTasks,
            bool excludeSummaries,
            string appDataFolder)
        {
            this.inputTasks = inputTasks;
            this.excludeSummaries = excludeSummaries;
            this.appDataFolder = appDataFolder;

            // get our job number for temporary file tracking
            Random rGen = new Random();
            // The upper bound is exclusive, so job numbers run from 100000 to 999998 and always
            // have six digits.
            jobNumber = rGen.Next(100000,999999);
        }
        #endregion // Construction

        #region Public Methods
        // caches the summary flag, duration, slack and task object of
        // each task, paired with its unique identifier, which is the key
        // of the lookup tables here: this avoids unnecessary lookups in
        // the middle of large schedules
        public void buildData()
        {
            summaries = new ArrayList();
            durations = new Dictionary<string, int>();
            tasks = new Dictionary<string, IBelrovelTask>();
            slackOf = new Dictionary<string, int>();
            linkTypeTable = new Dictionary<string, string>();
            linkLagTable = new Dictionary<string, int>();
            string Uid;
            foreach (IBelrovelTask Task in inputTasks)
            {
                // Null entries and tasks with a subproject are skipped. External tasks are kept
                // here, although buildSuccessors leaves them out of its map.
                if ((Task != null) && (Task.Subproject.Length <= 0))
                {
                    Uid = Task.UniqueID;

                    if (Task.Summary)
                    {
                        summaries.Add(Uid);
                    }
                    // Duration and slack are truncated to whole numbers. A repeated UniqueID makes
                    // Add throw ArgumentException.
                    durations.Add(Uid, (int)Task.Duration);
                    tasks.Add(Uid, Task);
                    slackOf.Add(Uid, (int)Task.TotalSlack);
                }
            }
        }

        // shortcut lookups into the tables built by buildData()
        public bool isSummary(string uid) { return summaries.Contains(uid); }
        /// <summary>
        /// These throw KeyNotFoundException for an id that buildData did not record.
        /// </summary>
        public int duration(string uid) { return durations[uid]; }
        public int slack(string uid) { return slackOf[uid]; }
        public IBelrovelTask task(string uid) { return tasks[uid]; }

        // link information for calculating network diagrams
        public string linkType(string pred, string succ) {
            string key = pred + "/" + succ;
            if (linkTypeTable.ContainsKey(key))
            {
                return linkTypeTable[key];
            }
            // A pair with no recorded link gives an empty type here and a lag of 0 below.
            return "";
        }

        // link information for calculating network diagrams
        public int linkLag(string pred, string succ)
        {
            string key = pred + "/" + succ;
            if (linkLagTable.ContainsKey(key))
            {
                return linkLagTable[key];
            }
            return 0;
        }

        // -------------------------------------------------- 
        // builds the successor network from the successor list of
        // each task, recording the link type and lag of every link
        // -------------------------------------------------- 
        // NOTE: if excludeSummaries is true then summary tasks and the
        // links to them are left out of the network
        public Dictionary<string, List<string>> buildSuccessors()
        {
            // Run this once per buildData. The link tables are filled with Add, so recording the
            // same pair a second time throws.
            totalNodes = 0;

            // map node tags to their unique ids
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (IBelrovelTask Task in inputTasks)
            {
                if ((Task != null) && (Task.Subproject.Length <= 0) && (!Task.ExternalTask))
                {
                    // Keyed "Project\ID", the form successor tags resolve to; a repeated project
                    // and ID throws. Links to external tasks find no entry here and are dropped.
                    map.Add(Task.Project + '\\' + Task.ID, Task.UniqueID);
                }
            }

            // build the network: this keeps a list of
            // successors for each node
            successors = new Dictionary<string, List<string>>();
            List<string> succList;
            foreach (IBelrovelTask Task in inputTasks)
            {
                if ((Task != null) && (Task.Subproject.Length <= 0))
                {
                    if ((!excludeSummaries) || (!Task.Summary))
                    {
                        // build the successor-list
                        succList = new List<string>();

                        if (Task.Successors.Length > 0)
                        {
                            char[] delimiterChars = { ',' };
                            // For the entry "12SS+2d" the type is "SS", the lag is 2 × 480 = 960
                            // minutes, and the key is "12", which is then prefixed with this
                            // task's project.
                            string[] deplist = Task.Successors.Split(delimiterChars);
                            foreach (string dep in deplist)
                            {
                                // Parse the link type and lag time
                                string lt = getLinkType(dep);
                                int lg = getLinkLag(dep);

                                // trim and convert to simple node depending on whether
                                // each one is from the same project, base-lined or not
                                string key = trimDep(dep);

                                // A tag without a project part points into the same project.
                                if (key.Contains("\\") == false)
                                {
                                    // Same Project
                                    key = Task.Project + '\\' + key;
                                }
                                else
                                {
                                    if (dep.Contains("\\"))
                                    {
                                        // elliminate "(basline" from the project name
                                        key = convertSuccessor(key);
                                    }
                                }

                                // Links to tasks that are missing from the map are dropped without
                                // notice.
                                if (map.ContainsKey(key))
                                {
                                    // With summaries excluded, a link to a summary still has its
                                    // type and lag recorded, but the summary is not added as a
                                    // successor.
                                    if (excludeSummaries)
                                    {
                                        // When a successor is listed twice, only the type and lag
                                        // of its first link are kept.
                                        if (!succList.Contains(map[key]))
                                        {
                                            string uid = map[key];
                                            linkTypeTable.Add(Task.UniqueID + "/" + uid, lt);
                                            linkLagTable.Add(Task.UniqueID + "/" +  uid, lg);
                                            if (!isSummary(uid))
                                            {
                                                succList.Add(map[key]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!succList.Contains(map[key]))
                                        {
                                            // save the format for the link type information because
                                            // we need it when writing the links for a schedule
                                            string uid = map[key];
                                            linkTypeTable.Add(Task.UniqueID + "/" + uid, lt);
                                            linkLagTable.Add(Task.UniqueID + "/" +  uid, lg);

                                            succList.Add(map[key]);
                                        }
                                    }
                                }
                            }
                        }

                        // record the task and its successors, bump up the
                        // total node count for the schedule
                        successors.Add(Task.UniqueID, succList);
                        // Tasks with no successors count as nodes too.
                        totalNodes++;
                    }
                }
            }
            // This is the same dictionary object that buildPredecessors reads.
            return successors;
        }

        // -------------------------------------------------- 
        // removes trailing clutter from tags in a Primavera
        // time dependency: this finds the '+' or '-' in the
        // tag after the project name then back-tracks to the first
        // numeral before it
        // -------------------------------------------------- 
        private static string trimDep(string tag)
        {
            // break this down one step at a time, which is more predictable and easier to maintain
            int first = 0;
            // The sign is searched for only after the last backslash, so a '-' in a project name
            // is not taken as a lag. For example, "Proj-A\12FS+1d" gives "Proj-A\12".
            int slash = tag.LastIndexOf('\\');

            if (slash >= 0)
            {
                first = slash + 1;
            }

            int last = tag.Length - 1;

            int plus = tag.IndexOf('+', first);
            if (plus >= 0)
            {
                last = plus - 1;
            }

            // When a tag has both signs, the '-' decides where it ends.
            int minus = tag.IndexOf('-', first);
            if (minus >= 0)
            {
                last = minus - 1;
            }

            // This steps back over the link-type letters. A tag with no digit before the sign runs
            // past the start and throws.
            while (!Char.IsNumber(tag[last]))
            {
                last--;
            }

            return tag.Substring(0, last + 1);
        }


        // -------------------------------------------------- 
        // finds the '+' or '-' in the tag after the project name
        // and returns the two characters of the link type in front
        // of it; tags without a link type are finish-to-start
        // -------------------------------------------------- 
        private static string getLinkType(string tag)
        {
            // break this down one step at a time, which is more predictable and easier to maintain
            int last = 0;
            int slash = tag.LastIndexOf('\\');

            if (slash >= 0)
            {
                last = slash + 1;
            }

            int first = tag.Length - 1;

            int plus = tag.IndexOf('+', last);
            if (plus >= 0)
            {
                first = plus - 1;
            }

            int minus = tag.IndexOf('-', last);
            if (minus >= 0)
            {
                first = minus - 1;
            }

            // A digit just before the sign, or at the end of a tag with no sign, means no type was
            // given.
            if (Char.IsNumber(tag[first]))
            {
                return "FS"; // true for all elements withouth a definied link type
            }

            // This assumes a two-letter type; for example, "12SF-1d" gives "SF".
            return tag.Substring(first - 1, 2);
        }

        // -------------------------------------------------- 
        // finds the lag in a Primavera time dependency and
        // returns it in minutes
        // -------------------------------------------------- 
        private static int getLinkLag(string tag)
        {
            double delay = 0;
            int mult = 0;

            try
            {
                // break this down one step at a time, which is more predictable and easier to maintain
                int first = 0;
                int slash = tag.LastIndexOf('\\');

                if (slash >= 0)
                {
                    first = slash + 1;
                }

                int plus = tag.IndexOf('+', first);
                if (plus >= 0)
                {
                    first = plus;
                }
                
                int minus = tag.IndexOf('-', first);
                if (minus >= 0)
                {
                    first = minus;
                }

                // A tag with no sign has no lag.
                if ((plus < 0) && (minus < 0))
                {
                    return 0;
                }

                // trim the front of the tag up to the sign of the lag
                tag = tag.Substring(first);

                // With a space, the unit follows it, so "+2 days" gives digits "+2" and unit
                // "days". Without one, the unit is the trailing run of non-digits, so "+1.5hrs"
                // gives "+1.5" and "hrs".
                int i = tag.IndexOf(' ');
                string digits = "";
                string unit = "";
                if (i != -1)
                {
                    digits = tag.Substring(0, i);
                    unit = tag.Substring(i + 1);
                }

                else
                {
                    int k;
                    for (k = tag.Length - 1; k > -1; k--)
                    {
                        if (Char.IsDigit(tag[k]))
                        {
                            break;
                        }
                    }

                    unit = tag.Substring((k + 1), tag.Length - k - 1);
                    digits = tag.Substring(0, k + 1);
                }

                // lags are trailed by a qualifier for the
                // unit "mins", "hr", "days", etc.
                switch (unit)
                {
                    case "hr":
                    case "hrs":
                        mult = 60;
                        break;

                    case "min":
                    case "mins":
                        mult = 1;
                        break;

                    // A day is 8 hours of 60 minutes, or 480, and a week is five such days, or
                    // 2400. Elapsed days use the same 480.
                    case "d":
                    case "day":
                    case "days":
                    case "ed":
                    case "edays":
                        mult = 480;
                        break;

                    case "wk":
                    case "wks":
                        mult = 2400;
                        break;

                    // A percentage lag is returned as the bare number, not in minutes.
                    case "%":
                        mult = 1;
                        break;

                    // An unknown unit leaves the multiplier at 0, so the lag comes out as 0.
                    default:
                        break;
                }

                try
                {
                    // Parsing uses the current culture, and digits that can't be read leave the
                    // lag at 0. The sign stays with the digits, so "-1d" gives -480.
                    delay = double.Parse(digits);
                }
                catch (Exception) { }

            }

            catch (Exception e) 
            {
                throw e;
            }

            // Math.Round rounds halves to even, so 0.5 min gives 0 and 1.5 min gives 2.
            return (int)Math.Round(delay * mult);
        }

        // -------------------------------------------------- 
        // converts a successor in a baseline project: removes the
        // suffix from the project name and joins it with the task part
        // -------------------------------------------------- 
        private static string convertSuccessor(string tag)
        {
            char[] delimiterChars = {'\\'};
            string[] arg = tag.Split(delimiterChars);
            int len = arg.Length;

            // Only the last two segments are kept. The project segment loses its last four
            // characters, so it must have at least four or Substring throws.
            string projNum = arg[len-2];
            string baseProjectNum = projNum.Substring(0, projNum.Length - 4); // each baseline has some 4-digit tag appended in the project filename

            return baseProjectNum + "\\" + arg[len - 1];
        }

        // -------------------------------------------------- 
        // builds a predecessor network from our existing successors
        // structure, which most of our functions rely on
        // -------------------------------------------------- 
        public Dictionary<string, List<string>> buildPredecessors()
        {
            // This needs buildSuccessors first. Tasks with no predecessors get no entry, so
            // callers must check ContainsKey.
            predecessors = new Dictionary<string, List<string>>();
            List<string> succList, predList, newList;
            foreach (string id in successors.Keys)
            {
                succList = successors[id];
                foreach (string succ in succList)
                {
                    if (predecessors.ContainsKey(succ))
                    {
                        predList = predecessors[succ];
                        predList.Add(id);
                    }
                    else
                    {
                        newList = new List<string>();
                        newList.Add(id);
                        predecessors.Add(succ, newList);
                    }
                }
            }

            return predecessors;
        }

        // two functions to buffer streams: these will replace the
        // WriteLine and ReadLine functions that deal with stdout/stdin
        // in our tools and buffer to temporary files
        public void bufferedWriteLine(string str)
        {
            if (writer == null)
            {
                // put a temporary filename in our address space
                writerFilename = appDataFolder + "\\job-" + jobNumber + "-" + (writerNumber++) + ".dat";
                // The writer must create the file before the reader opens it, because
                // FileMode.Open throws on a missing file. FileShare.ReadWrite lets both handles
                // share the file.
                writer = new StreamWriter(writerFilename);

                // also open a reader because we need to read immediately after this
                // method is invoked
                readerFilename = writerFilename;
                FileStream stream = new FileStream(readerFilename, FileMode.Open,
                    FileAccess.Read, FileShare.ReadWrite);
                reader = new StreamReader(stream);
            }

            // put some logic here to make sure we don't allow our files to
            // become too large: this has a potentially severe performance
            // penalty, but we try to put it here per millionth line written
            // to minimize it
            if (numWrites++ == 1000000)
            {
                FileInfo info = new FileInfo(writerFilename);
                long fileLength = info.Length;
                // A rollover starts file n+1 for writing. The reader finishes the old file first
                // and reaches the new one through bufferedReadLine.
                if (fileLength > maxFileSize)
                {
                    writer.Close();
                    writer.Dispose();
                    writer = null;
                    GC.Collect();

                    writerFilename = appDataFolder + "\\job-" + jobNumber + "-" + (writerNumber++) + ".dat";
                    writer = new StreamWriter(writerFilename);
                }

                numWrites = 0;
            }

            writer.WriteLine(str);
            // Flushing after each line lets the reader see it at once.
            writer.Flush();
        }

        public string bufferedReadLine()
        {
            // Reading before any write creates an empty file 0. The read then gets null, deletes
            // that file and returns null.
            if (reader == null)
            {
                // put a temporary filename in our address space
                writerFilename = appDataFolder + "\\job-" + jobNumber + "-" + (writerNumber++) + ".dat";
                writer = new StreamWriter(writerFilename);

                // also open a reader because we need to read immediately after this
                // method is invoked
                readerFilename = writerFilename;
                FileStream stream = new FileStream(readerFilename, FileMode.Open,
                    FileAccess.Read, FileShare.ReadWrite);
                reader = new StreamReader(stream);
            }

            // now read the next line from the temp file
            string line = reader.ReadLine();

            // when we drop all the way down here we've just
            // completed a reader->writer iteration: go ahead and kill the reader,
            // then delete that temp file and open the next one: the previous file is guaranteed
            // to be completed if we're dropping to this point
            if (line == null)
            {
                // The reader has caught up with the file still being written. The writer is closed
                // so that the next write starts a new file and points the reader at it.
                if (writerFilename == readerFilename)
                {
                    // close the writer, too because the reader-file has completed!
                    writer.Close();
                    writer.Dispose();
                    writer = null;
                    GC.Collect();
                }

                // close the reader
                reader.Close();
                reader.Dispose();
                reader = null;
                GC.Collect();

                // delete the old temp file & move on to the next one
                File.Delete(readerFilename);
                // File n+1 exists only if the writer rolled over; otherwise nothing is left to
                // read and null is returned.
                readerFilename = appDataFolder + "\\job-" + jobNumber + "-" + (++readerNumber) + ".dat";

                if (File.Exists(readerFilename))
                {
                    FileStream stream = new FileStream(readerFilename,
                        FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    reader = new StreamReader(stream);
                    line = reader.ReadLine();
                }
                else
                {
                    return null;
                }
            }

            return line;
        }
        #endregion // Public Methods
    }
}
