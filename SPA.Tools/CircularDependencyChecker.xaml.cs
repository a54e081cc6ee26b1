/*
 * Finds circular dependency chains among a project's tasks and reports them as an HTML page. Begin
 * Check starts a background worker that extracts the tasks and builds successor and predecessor
 * tables through ToolUtils. It then repeatedly strips nodes with no predecessors and nodes with no
 * successors, and walks what is left from a synthetic entry node "0", recording each loop as a
 * "/uid/.../uid/" path in thePaths. Progress flows back through UpdateProgress to the text box,
 * bar and node count. When the worker finishes, buildReport writes the chains to dependencies.html
 * for the browser, and clicking a chain's data: link filters those tasks in the task provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.ComponentModel;
using System.Text;
using SPA.Tools.Properties;
using SAL;
using SPACommon;
using SPAInternal;
using SPAInternal.Objects;
using SPAInternal.Controls;
using SPACommon.Objects;
using Renderers;

namespace SPA.Tools
{
    /// <summary>
    /// Interaction logic for CircularDependencyChecker.xaml
    /// </summary>
    public partial class CircularDependencyChecker : Window
    {
       #region Members
        private string appDataFolder, appName;
        private SPLog log;
        /// <summary>
        /// Loops found by surf, each trimmed to start and end at the repeated uid, for example
        /// "/B/C/B/"; cleared at each Begin Check and read by buildReport.
        /// </summary>
        private List<String> thePaths = new List<String>();
        /// <summary>
        /// Maps a task uid to the uids it leads to; both trim phases shrink it in place, and
        /// attachToFirstUnprocessed adds a "0" key.
        /// </summary>
        Dictionary<String, List<String>> successors;
        /// <summary>
        /// Maps a task uid to the uids that lead to it; surf keeps following a straight run only
        /// while the next node has exactly one entry here.
        /// </summary>
        Dictionary<String, List<String>> predecessors;
        /// <summary>
        /// Uids surf has visited; null until the first attachToFirstUnprocessed call creates it,
        /// and set back to null by each Begin Check.
        /// </summary>
        List<String> processed;
        /// <summary>
        /// Set by the first Cancel click so that later clicks do not call StopImmediately again;
        /// cleared when a new check begins.
        /// </summary>
        private bool cancelling = false;
        /// <summary>
        /// Node count from ToolUtils, lowered once per removed node in both trim phases; zero after
        /// trimming means nothing is left to search.
        /// </summary>
        private int totalNodes;
        /// <summary>
        /// Uid that the synthetic entry node "0" points at for the current chain search.
        /// </summary>
        private string firstSuccessor;
        private long totalPaths;
        private long numPathsChecked;
        private object missing = System.Type.Missing;
        private BackgroundWorkerEx backgroundWorker;
        private List<IBelrovelTask> tasks;
        private ProjectInformation projectInfo = new ProjectInformation();
        /// <summary>
        /// Kept from Begin Check so that filter can find the task provider after the run has ended.
        /// </summary>
        private ProjectSetItem selectedProjectSet;

        #endregion

        /// <summary>
        /// appDataFolder receives the log and dependencies.html; appName titles the message boxes
        /// shown by writeFile.
        /// </summary>
        public CircularDependencyChecker(string appDataFolder, string appName)
        {
            this.appDataFolder = appDataFolder;
            this.appName = appName;

            Owner = Application.Current.MainWindow;

            InitializeComponent();

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Print and copy stay off until RunWorkerCompleted has built a report.
            buttonPrint.IsEnabled = false;
            buttonCopyToClipboard.IsEnabled = false;

            log = new SPLog(appDataFolder, "dc.log", LogType.Verbose);

            // No history exists on first use, so an empty list is created before it is loaded into
            // the MRU control.
            if (Settings.Default.CircularHistory == null)
            {
                Settings.Default.CircularHistory = new ProjectHistoryList();
            }
            projectHistoryControl.LoadMRU( Settings.Default.CircularHistory.HistoryItems );

            this.Activate();
        }

        private void buttonCancelCheck_Click(object sender, RoutedEventArgs e)
        {
            // Only the first click while the worker runs stops it; the flag blocks repeat calls
            // until a new check starts.
            if (backgroundWorker.IsBusy && backgroundWorker.CancellationPending == false && cancelling == false)
            {
                cancelling = true;
                Globals.Log.WriteLogLine(LogType.Verbose, "Cancel clicked during Circular Dependency calculation");
                backgroundWorker.StopImmediately();
            }
        }

        private void buttonBeginCheck_Click(object sender, RoutedEventArgs e)
        {
            // Reset per-run state; setting processed to null makes attachToFirstUnprocessed start
            // a fresh visited list.
            cancelling = false;
            textBoxProgress.Text = "";
            totalNodes = 0;
            thePaths.Clear();
            processed = null;
            this.animatedProgressBar1.Value = 0;

            this.selectedProjectSet = this.projectHistoryControl.SelectedProject.ToProjectSetItem();

            // The same button acts as Cancel for the run; RunWorkerCompleted swaps the handlers
            // back.
            buttonBeginCheck.Click -= new RoutedEventHandler(buttonBeginCheck_Click);
            buttonBeginCheck.Click += new RoutedEventHandler(buttonCancelCheck_Click);
            buttonBeginCheck.Content = "Cancel";

            // A new worker is made for each run; its ProgressChanged and RunWorkerCompleted
            // handlers update the UI, while DoWork only runs checkDependencies.
            backgroundWorker = new BackgroundWorkerEx();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerAsync( this.projectHistoryControl.SelectedProject.ToProjectSetItem() );
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // An exception thrown from checkDependencies ends the work and reaches
            // RunWorkerCompleted as e.Error.
            ProjectSetItem projectItem = e.Argument as ProjectSetItem;

            checkDependencies(projectItem);
        }


        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports that arrive after a cancel request are ignored.
            if (!backgroundWorker.CancellationPending)
            {
                // Calls with empty text, which the trim loops send, leave the text box alone.
                if (null != e.UserState && e.UserState.ToString().Length > 0)
                {
                    string progressText = e.UserState.ToString();

                    if (!progressText.EndsWith(Environment.NewLine))
                    {
                        progressText = progressText + Environment.NewLine;
                    }

                    this.textBoxProgress.AppendText( progressText);
                    this.textBoxProgress.ScrollToEnd();

                }

                // A percentage of zero or -1 leaves the bar where it is, so -1 means text only.
                if (e.ProgressPercentage > 0)
                {
                    this.animatedProgressBar1.Value = e.ProgressPercentage;
                }

                // Every report, even an empty one, refreshes the node count that the trim phases
                // lower.
                if (this.LabelNodesText.Content.ToString() != totalNodes.ToString())
                {
                    this.LabelNodesText.Content = totalNodes.ToString();
                }
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only a normal finish builds the report; an error or cancel prints its reason and
            // clears the browser by navigating to null, which WebBrowserResults_Navigating lets
            // through.
            if (e.Error == null && !e.Cancelled)
            {
                string reportPath = buildReport();
                // writeFile returns an empty path when the file could not be written, so nothing
                // is shown in that case.
                if (reportPath.Length > 0)
                {
                    WebBrowserResults.Source = new Uri(reportPath);
                }

                buttonPrint.IsEnabled = true;
                buttonCopyToClipboard.IsEnabled = true;
                this.LabelNodesText.Content = totalNodes.ToString();

            }
            else
            {
                buttonCopyToClipboard.IsEnabled = false;
                buttonPrint.IsEnabled = false;
                this.textBoxProgress.AppendText((e.Error != null ? "Error: " + e.Error.Message : "Cancelled") + Environment.NewLine);
                WebBrowserResults.Navigate((Uri)null);
            }

            // Put the Begin Check handler back and drop the Cancel one so that the next click
            // starts a new run.
            buttonBeginCheck.Click += new RoutedEventHandler(buttonBeginCheck_Click);
            buttonBeginCheck.Click -= new RoutedEventHandler(buttonCancelCheck_Click);
            buttonBeginCheck.Content = "Begin Check";
        }

        private void checkDependencies(ProjectSetItem projectItem)
        {
            UpdateProgress(1, "Extracting tasks, please wait.");

            string lastError = "";

            TaskAbstracter taskAbstracter = new TaskAbstracter();

            // This field, which buildReport reads for the project name, takes the first entry; the
            // local dictionary of the same name below is a separate one filled by ExtractTasks.
            this.projectInfo = taskAbstracter.GetProjectInformation(projectItem).Values.FirstOrDefault();
            
            taskAbstracter.TaskExtractionEvent += TaskExtractionUpdate;

            Dictionary<ExtractedTaskInformation, List<IBelrovelTask>> taskInfo = new Dictionary<ExtractedTaskInformation, List<IBelrovelTask>>();
            Dictionary<string, ProjectInformation> projectInfo = new Dictionary<string, ProjectInformation>();
            List<ProjectSetItem> projectItems = new List<ProjectSetItem>();
            projectItems.Add(projectItem);

            if (taskAbstracter.ExtractTasks( taskInfo, projectInfo, projectItems))
            {
                // Only the first task list is used, matching the single project passed in.
                this.tasks = taskInfo.Values.FirstOrDefault();
            }
            else
            {
                // On failure all extraction errors are joined with spaces and thrown, so the run
                // ends with them as its error text.
                taskAbstracter.ErrorList.ForEach(delegate(string p)
                {
                    lastError += p + " ";
                });

                throw new Exception(lastError);
            }

            UpdateProgress(10, DateTime.Now + Environment.NewLine);

            UpdateProgress(10, "Building successor table . . ." + Environment.NewLine);

            // ToolUtils builds the graph tables from the tasks and also holds the buffered lines
            // that findChains uses as its work list.
            ToolUtils toolUtils = new ToolUtils(tasks, false, appDataFolder);
            toolUtils.buildData();
            successors = toolUtils.buildSuccessors();
            totalNodes = toolUtils.TotalNodes;  // after build successors, some tasks deleted

            UpdateProgress(20, "Building Predecessor table . . ." + Environment.NewLine);

            predecessors = toolUtils.buildPredecessors();

            UpdateProgress(30, "Building Predecessor table . . ." + Environment.NewLine);

            // A node with no predecessors or no successors cannot lie on a cycle, so removing such
            // nodes shrinks the graph the chain search has to walk.
            trimEntryNodes();
            UpdateProgress(40, "");

            trimExitNodes();
            UpdateProgress(50, "");

            // Zero means every node was trimmed away, so there is nothing to search.
            if (totalNodes == 0)
            {
                UpdateProgress(-1, "There are no circular dependency chains in the project." + Environment.NewLine);
            }
            else
            {
                findChains(toolUtils);
            }

            UpdateProgress(80, "");

            UpdateProgress(100, "");
            UpdateProgress(-1, DateTime.Now + Environment.NewLine);
            UpdateProgress(-1, "Job Complete." + Environment.NewLine);

        }

        private void TaskExtractionUpdate(object sender, TaskExtractionArgs e)
        {
            // Only events for an extracted task are passed on, at 1 percent.
            if (e.TaskExtracted) 
            {
                this.UpdateProgress(1, e.StatusText);
            }
        }

        #region Tree algorithms
        /// <summary>
        /// Repeats the scan until a pass finds nothing, because removing one node can leave its
        /// successors without predecessors. For example, with A-&gt;B, B-&gt;C and D-&gt;B, pass
        /// one removes A (and then D), and pass two finds B without predecessors. Victims are
        /// collected first and removed after the scan because a dictionary cannot change while it
        /// is being enumerated.
        /// </summary>
        private void trimEntryNodes()
        {
            UpdateProgress(-1, "First Processing Phase . . ." + Environment.NewLine);

            bool again = true;

            List<String> victims = new List<String>();

            while (again)
            {
                again = false;

                //Check to see if any uids have _zero_ preds
                foreach (String uid in successors.Keys)
                {
                    if (!predecessors.ContainsKey(uid) || predecessors[uid].Count == 0)
                    {
                        again = true;
                        victims.Add(uid);
                    }
                    UpdateProgress(-1, "");
                }

                foreach (String uid in victims)
                {
                    successors.Remove(uid);         //remove the entry
                    erasePred(uid);                 //erase within everyone elses pred lists
                    totalNodes--;                      //cached

                    UpdateProgress(-1, "");
                }
                victims.Clear();

                UpdateProgress(-1, "");

            }
        }

        /// <summary>
        /// Removes preduid from every predecessor list; the removed uid's own predecessor entry
        /// stays in place.
        /// </summary>
        private void erasePred(String preduid)
        {
            foreach (String uid in predecessors.Keys)
            {
                List<String> uidPreds = predecessors[uid];
                if (uidPreds.Contains(preduid))
                {
                    uidPreds.Remove(preduid);
                }
            }
        }

        /// <summary>
        /// Runs the same repeat-until-stable scan for uids whose successor list is empty. Removing
        /// one shortens its predecessors' successor lists through eraseSucc, which can empty them
        /// for the next pass. Predecessor lists are not changed here.
        /// </summary>
        private void trimExitNodes()
        {
            UpdateProgress(-1, "Second Processing Phase . . ." + Environment.NewLine);

            bool again = true;

            List<String> victims = new List<String>();

            while (again)
            {
                again = false;

                //Check to see if any uids have _zero_ succs
                foreach (String uid in successors.Keys)
                {
                    if (successors[uid].Count == 0)
                    {
                        again = true;
                        victims.Add(uid);
                    }

                    UpdateProgress(-1, "");
                }

                foreach (String uid in victims)
                {
                    successors.Remove(uid); //remove the entry
                    eraseSucc(uid);         //erase within everyone elses succ lists
                    totalNodes--;

                    UpdateProgress(-1, "");
                }

                victims.Clear();
                UpdateProgress(-1, "");
            }

        }

        /// <summary>
        /// Removes succuid from the successor list of every remaining uid.
        /// </summary>
        private void eraseSucc(String succuid)
        {
            foreach (String uid in successors.Keys)
            {
                List<String> succList = successors[uid];
                if (succList.Contains(succuid))
                {
                    succList.Remove(succuid);
                }
            }
        }

        /// <summary>
        /// Each outer pass seeds the work list with node "0" and path "/". The inner loop reads uid
        /// and path pairs until it gets a null uid and hands each pair to surf, which may write
        /// more pairs. Since surf marks visited uids in processed, the outer loop ends once every
        /// key in successors has been visited.
        /// </summary>
        private void findChains(ToolUtils toolUtils)
        {
            while (attachToFirstUnprocessed())
            {
                UpdateProgress(-1, "Found an unprocessed chain, creating a job . . ." + Environment.NewLine);

                //create a new job
                toolUtils.bufferedWriteLine("0");
                toolUtils.bufferedWriteLine("/");

                totalPaths++;
                UpdateProgress(-1, "Traversing paths . . ." + Environment.NewLine);

                while (true)
                {
                    String uid = toolUtils.bufferedReadLine();

                    if (uid == null) break;
                    numPathsChecked++;

                    String cp = toolUtils.bufferedReadLine();
                    surf(uid, cp, toolUtils);

                    UpdateProgress(-1, "");
                }
            }
        }

        /// <summary>
        /// Points the synthetic node "0" at the first uid in successors that is not yet processed,
        /// so each search starts from a single entry node. erasePred drops "0" from the previous
        /// target's predecessor list before it is added to the new one, so "0" is a predecessor
        /// only of the current firstSuccessor. Returns false once every key, "0" included, is
        /// processed.
        /// </summary>
        private bool attachToFirstUnprocessed()
        {
            if (processed == null)
            {
                processed = new List<String>();
            }

            bool found = false;
            foreach (string uid in successors.Keys)
            {
                if (!processed.Contains(uid))
                {
                    this.firstSuccessor = uid;
                    found = true;
                    break;
                }
            }

            //all uids are in the list
            if (!found)
            {
                return false;
            }

            List<string> successorList = new List<string>();
            successorList.Add(this.firstSuccessor);
            successors["0"] = successorList;

            erasePred("0");
            predecessors[this.firstSuccessor].Add("0");  //This is a hack, but...now we have a single entry node with a succs list

            return true;
        }

        /// <summary>
        /// Visits one queued uid with the path that led to it. If the uid is already in the path,
        /// the loop is recorded: cp_in "/0/A/B/C/" with uid B gives "/0/A/B/C/B/", trimmed to
        /// "/B/C/B/". Otherwise the uid is appended, then a run of single successors whose next
        /// node has exactly one predecessor is followed and each node is added to the path and to
        /// processed. Every uid in the last list is then queued with the extended path.
        /// </summary>
        private void surf(String uid, String cp_in, ToolUtils toolUtils)
        {
            //add the uid to the list that we've been past

            processed.Add(uid);

            //loop?
            if (cp_in.Contains('/' + uid + '/'))
            {
                cp_in = cp_in + uid + '/';
                string trimmedPath = trim(cp_in, uid);
                thePaths.Add(trimmedPath);

                UpdateProgress(-1, "Found: " + trimmedPath + Environment.NewLine);
                return;
            }


            cp_in = cp_in + uid + '/';


            List<String> list = successors[uid];
            // A next node with more than one predecessor ends the run without being appended, so
            // it is queued and gets its own loop check.
            while ((list != null) && (list.Count == 1))
            {
                uid = list[0];

                if (predecessors[uid].Count != 1) break;

                cp_in = cp_in + uid + '/';

                list = successors[uid];

                //add the uid to the list that we've been past
                processed.Add(uid);
            }

            if (list != null)
            {
                foreach (String newUid in list)
                {
                    toolUtils.bufferedWriteLine(newUid);
                    toolUtils.bufferedWriteLine(cp_in);

                    totalPaths++;
                }
            }
        }

        /// <summary>
        /// Cuts everything before the first "/uid/" so the path starts at the repeated node; if the
        /// token is absent, the input comes back unchanged.
        /// </summary>
        public string trim(string list, string uid)
        {
            String token = '/' + uid + '/';
            int i = list.IndexOf(token);

            if (i < 0) return list;

            string retVal = list.Substring(i);
            return retVal;
        }
        #endregion

        /// <summary>
        /// Builds the page header with date and project name, the chain count, and then one table
        /// per path listing each uid's task, and hands the text to writeFile, returning its path or
        /// an empty string.
        /// </summary>
        private string buildReport()
        {
            StringBuilder sbTemp = new StringBuilder();

            //build time/date into report
            String reportDate = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();

            sbTemp.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            sbTemp.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            sbTemp.AppendLine("<head>");
            sbTemp.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            sbTemp.AppendLine("<title>Belrovel Project Analyzer - Circular Dependency Checker</title>");
            // printPage and copy_to_clipboard are called by name from the Print and Copy buttons
            // through InvokeScript.
            sbTemp.AppendLine("<script type=\"text/javascript\"> ");
            sbTemp.AppendLine("function printPage() { window.print(); } ");
            sbTemp.AppendLine("function copy_to_clipboard() ");
            sbTemp.AppendLine("{ ");
            sbTemp.AppendLine("document.execCommand(\"SelectAll\") ");
            sbTemp.AppendLine("document.execCommand(\"Copy\") ");
            sbTemp.AppendLine("document.execCommand(\"Unselect\") ");
            sbTemp.AppendLine("} ");
            sbTemp.AppendLine("</script> ");
            sbTemp.AppendLine("<style type=\"text/css\"> ");
            sbTemp.AppendLine("<!-- ");
            sbTemp.AppendLine("body  {font: 80% Verdana, Arial, Helvetica, sans-serif; background: white; margin: 0; padding: 0; text-align: center; color: #000000;}");
            sbTemp.AppendLine(".twoColElsLtHdr #container { width: 43em; background: #FFFFFF; margin: 0 auto; border: 1px solid #000000; text-align: left;} ");
            sbTemp.AppendLine(".twoColElsLtHdr #header { background: #DDDDDD; padding: 0 10px; } ");
            sbTemp.AppendLine(".twoColElsLtHdr #header h1 { margin: 0; padding: 10px 0; }");
            sbTemp.AppendLine(".twoColElsLtHdr #mainContent {margin: 0 1em 0 1em; } ");
            sbTemp.AppendLine("--> ");
            sbTemp.AppendLine("</style>");
            sbTemp.AppendLine("<!-- saved from url=(0014)about:internet -->");
            sbTemp.AppendLine("</head>");
            sbTemp.AppendLine("<body class=\"twoColElsLtHdr\">");
            sbTemp.AppendLine("<div id=\"container\">");
            sbTemp.AppendLine(" <div id=\"header\"><h1>Circular Dependency Checker</h1></div>");
            sbTemp.AppendLine("<div id=\"mainContent\">");
            sbTemp.AppendLine("<h2>Results</h2>");
            sbTemp.AppendLine("<p>Date: <strong>" + reportDate + "</strong><br />Project File: <strong>" + htmlEncode(this.projectInfo.ProjectName) + "</strong></p>");
            sbTemp.AppendLine("<p>Chains Found: <strong>" + thePaths.Count + "</strong></p>");

            int i = 1;
            foreach (String path in thePaths)
            {
                // Each uid in the path must match a task with an empty Subproject, or
                // taskInfo[taskUid] below throws KeyNotFoundException.
                Dictionary<string, IBelrovelTask> taskInfo = getTaskDictFromPath(path);

                char[] splitter = { '/' };                              //split into an array of String's with a / delimiter

                string[] uidArray = path.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                if (uidArray.Length > 0)
                {
                    // The count is one less than the number of uids because the closing uid
                    // repeats the first, so "/B/C/B/" shows as 2 tasks; the data: link carries the
                    // path to WebBrowserResults_Navigating.
                    sbTemp.AppendLine("<p><strong>Chain #" + i++ + ":</strong>  <a href=\"data:text/html;charset=utf-8," + htmlEncode(path) + "\">" + (uidArray.Length - 1) + " tasks</a></p>");
                }
                else
                {
                    sbTemp.AppendLine("<p><strong>Chain #" + i++ + ":</strong>" + (uidArray.Length - 1) + " tasks</p>");
                }
                sbTemp.AppendLine("<table width=\"95%\" border=\"1\" cellspacing=\"0\" cellpadding=\"4\">");
                sbTemp.AppendLine("<tr>");
                sbTemp.AppendLine("<td><strong>Project</strong></td>");
                sbTemp.AppendLine("<td><strong>ID</strong></td>");
                sbTemp.AppendLine("<td><strong>UID</strong></td>");
                sbTemp.AppendLine("<td><strong>Name</strong></td>");
                sbTemp.AppendLine("</tr>");

                // The repeated uid fills both the first and the last row of the table.
                foreach (String taskUid in uidArray)
                {
                    IBelrovelTask task = taskInfo[taskUid];
                    sbTemp.AppendLine("<tr>");
                    sbTemp.AppendLine("<td>" + htmlEncode(task.Project) + "</td>");
                    sbTemp.AppendLine("<td>" + htmlEncode(task.ID) + "</td>");
                    sbTemp.AppendLine("<td>" + htmlEncode(task.UniqueID) + "</td>");
                    sbTemp.AppendLine("<td>" + htmlEncode(task.Name) + "</td>");
                    sbTemp.AppendLine("</tr>");
                }
                sbTemp.AppendLine("</table>");
            }
            sbTemp.AppendLine("<br/>");
            sbTemp.AppendLine("</div>");
            sbTemp.AppendLine("</div>");
            sbTemp.AppendLine("</BODY>");
            sbTemp.AppendLine("</HTML>");

            return writeFile(sbTemp.ToString(), appDataFolder, appName);
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, so null task fields render as empty
        /// cells.
        /// </summary>
        private static string htmlEncode(object value)
        {
            return System.Net.WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Keys tasks with an empty Subproject by UniqueID when "/UniqueID/" occurs in the path;
        /// the slashes stop "/12/" from matching inside "/123/". A UniqueID that appears twice
        /// makes Add throw.
        /// </summary>
        private Dictionary<string, IBelrovelTask> getTaskDictFromPath(string path)
        {
            Dictionary<string, IBelrovelTask> retDict = new Dictionary<string, IBelrovelTask>();

            foreach (IBelrovelTask task in tasks)
            {
                if (null != task && task.Subproject.Length <= 0)
                {
                    string findPath = '/' + task.UniqueID + '/';
                    int index = path.IndexOf(findPath);
                    if (index >= 0)
                    {
                        retDict.Add(task.UniqueID, task);
                    }
                }
            }

            return retDict;
        }

        /// <summary>
        /// Writes to a fixed dependencies.html in appDataFolder, replacing any earlier report. A
        /// failure to open or write shows a message box titled with appTitle and returns an empty
        /// string. The finally block closes the writer after both success and a failed write.
        /// </summary>
        private static string writeFile(string html, string appDataFolder, string appTitle)
        {
            string resultFilePath = appDataFolder + "\\dependencies.html";

            StreamWriter outFile;
            try
            {
                outFile = new StreamWriter(resultFilePath);
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Could not create or open the circular dependency results file.", appTitle);

                return "";
            }

            try
            {
                outFile.WriteLine(html);
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Could not write to the circular dependency results file.", appTitle);
                return "";
            }
            finally
            {
                outFile.Close();
            }

            return resultFilePath;
        }

        /// <summary>
        /// Collects the UniqueIDs of top-level tasks found in the chain path, matching them as
        /// getTaskDictFromPath does, and asks the selected project set's task provider to filter on
        /// them, showing a wait cursor meanwhile.
        /// </summary>
        private void filter(String path)
        {
            this.Cursor = Cursors.Wait;

            List<string> filteredTasks = new List<string>();

            foreach (IBelrovelTask task in tasks)
            {
                if (null != task && task.Subproject.Length <= 0)
                {
                    string findPath = '/' + task.UniqueID + '/';
                    int index = path.IndexOf(findPath);
                    if (index >= 0)
                    {
                        filteredTasks.Add(task.UniqueID);
                    }

                }
            }

            // selectedProjectSet was stored at Begin Check, so this uses the project of the last
            // run.
            ITaskProvider taskProvider = TaskProviderPluginManager.Instance.GetTaskProviderById(this.selectedProjectSet.TaskProviderId);
            taskProvider.PerformFilterOnTasks(filteredTasks);
            this.Cursor = Cursors.Arrow;
        }

        #region Button Handlers
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Failures while opening help are written to dc.log rather than shown.
                string helpPath = Win32Helper.GetLocalPath("help\\tools\\dependency\\default.htm");
                System.Windows.Forms.Help.ShowHelp(null, helpPath);
            }
            catch (Exception ex)
            {
                log.WriteLogLine(LogType.Error, "Exception in ButtonHelp_Click");
                log.WriteLogLine(LogType.Error, ex.Message);
                log.WriteLogLine(LogType.Error, ex.StackTrace);
            }
        }

        /// <summary>
        /// Null URIs pass so that Navigate(null) can clear the page. Other URIs are cancelled
        /// unless they end in .html, which lets the report file load. data: links from chain
        /// headers are cancelled as well, after their path is passed to filter.
        /// </summary>
        private void WebBrowserResults_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            if (e.Uri == null)
            {
                e.Cancel = false;
            }
            else
            {
                Uri uri = e.Uri;
                string sUri = uri.OriginalString;

                if (!sUri.StartsWith("data") && !sUri.EndsWith(".html"))
                {
                    e.Cancel = true;
                }
                else if (sUri.StartsWith("data"))
                {
                    // 29 is the length of the "data:text/html;charset=utf-8," prefix that
                    // buildReport writes, so v is the chain path.
                    string v = sUri.Substring(29);
                    filter(v);
                    e.Cancel = true;
                }
            }
        }

        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            // Runs the printPage function embedded in the report; the button is enabled only after
            // a report loads.
            WebBrowserResults.InvokeScript("printPage");
        }

        private void buttonCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserResults.InvokeScript("copy_to_clipboard");
        }

        #endregion
        #region Support Functions


        /// <summary>
        /// Posts progress to the UI thread through the worker; before the first run there is no
        /// worker, so the call does nothing. A progress of -1 with empty text only refreshes the
        /// node count.
        /// </summary>
        private void UpdateProgress(int progress, string progressText)
        {
            if (backgroundWorker != null)
            {
                backgroundWorker.ReportProgress(progress, progressText);
            }
        }

        #endregion

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saves the current MRU list so that Window_Loaded can reload it next time.
            Settings.Default.CircularHistory = new ProjectHistoryList() { HistoryItems = projectHistoryControl.GetMRU() };
            Settings.Default.Save();
        }

        private void projectHistoryControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // Begin Check is available only while a project is selected.
            buttonBeginCheck.IsEnabled = !(projectHistoryControl.SelectedProject == null);
        }


    }
}
