/*
 * Runs a longest-path analysis for a project chosen from a history list and shows the result as an
 * HTML report in the window's browser control. The user bounds the search by project start or a
 * date, and by project end, a date or the task the task provider reports as selected. calculate
 * copies these choices into the shared settings and hands them to a BackgroundWorkerEx, whose
 * DoWork creates the CriticalPath object that the progress, completion, report and filter code
 * then read. While a run is active the Calculate button's click handler is swapped for a cancel
 * handler, and it is restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Calendar;
using SAL;
using SPA.Tools.criticalpath;
using SPACommon;
using SPAInternal;
using SPAInternal.Controls;
using SPAInternal.Objects;
using System.Linq;
using Renderers;

namespace SPA.Tools
{
    public partial class LongestPath : Window
    {
        /// <summary>
        /// Shared settings object passed in by the caller; calculate writes the user's choices back
        /// into it, and the worker and report read them from it.
        /// </summary>
        private LongestPathSettings settings;
        /// <summary>
        /// Debug log written to cp.log in the application folder; it is created in Window_Loaded,
        /// so the handlers that write to it rely on the window having loaded first.
        /// </summary>
        private SPLog log;
        /// <summary>
        /// Set on the worker thread in DoWork from the task provider's selected task, and used as
        /// the end point when the selected-task option is on.
        /// </summary>
        private IBelrovelTask activeTask;
        /// <summary>
        /// Becomes true only when UpdateControls receives a non-null task, and a null call leaves
        /// it unchanged; it decides whether the end option can switch to the selected-task choice.
        /// </summary>
        private bool haveActiveTask;
        /// <summary>
        /// Replaced by each DoWork run; the progress, completion, report and filter code all read
        /// the instance from the latest run.
        /// </summary>
        private CriticalPath cp;
        /// <summary>
        /// Path list from the latest calculation, assigned only when fewer than 1000 paths were
        /// found; each inner list goes to cp.taskListFromPath, and report link numbers index it
        /// from 1.
        /// </summary>
        private List<List<string>> paths;
        /// <summary>
        /// Recreated by every calculate call with fresh handler subscriptions; the cancel handler
        /// and CriticalPath both use the current instance.
        /// </summary>
        private BackgroundWorkerEx backgroundWorkerCriticalPathCalculation;
        /// <summary>
        /// Keeps a second cancel click from stopping the worker again and silences progress output
        /// once cancel is clicked; each Calculate click resets it.
        /// </summary>
        private bool cancelling;
        /// <summary>
        /// Filled on the UI thread by calculate and read by the report for the project name and day
        /// length; DoWork loads its own local copy for the dates.
        /// </summary>
        private ProjectInformation projectInfo;

        private object omissing = System.Reflection.Missing.Value;
        private object otrue = true;
        private object ofalse = false;
        private object missing = Type.Missing;

        /// <summary>
        /// Makes the application's main window the owner, then loads the XAML; the settings object
        /// is kept for the load and calculate steps.
        /// </summary>
        public LongestPath(LongestPathSettings settings)
        {
            Owner = System.Windows.Application.Current.MainWindow;

            this.settings = settings;
            InitializeComponent();
        }

        /// <summary>
        /// Restores the last saved choices into the controls and loads the project history list.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            log = new SPAInternal.SPLog(
                    System.IO.Path.Combine(settings.ApplicationFolder, "cp.log"),
                    SPAInternal.LogType.Debug);

            // Print and copy stay disabled until a report is shown, because both call script
            // functions inside the report page.
            buttonPrint.IsEnabled = false;
            buttonCopyToClipboard.IsEnabled = false;
            checkBoxStep3_1.IsChecked = settings.LongestPathUseBaseline;
            checkBoxStep3_2.IsChecked = settings.LongestPathShowOnePath;
            
            // If the saved start date cannot be set, the picker falls back to now; any other
            // failure in this block falls back to the project-start option, index 0.
            try
            {
                if (settings.LongestPathUseProjectStart)
                    radioButtonListStep1.SelectedIndex = 0;
                else
                {
                    radioButtonListStep1.SelectedIndex = 1;
                    try
                    {
                        dateTimePickerStep1.Value = settings.LongestPathStartDate;
                    }
                    catch (Exception)
                    {
                        dateTimePickerStep1.Value = DateTime.Now;
                    }
                }
            }
            catch (Exception)
            {
                radioButtonListStep1.SelectedIndex = 0;
            }


            // Same restore rule for the end: a failing date falls back to now, any other failure
            // to the project-end option, index 0.
            try
            {
                if (settings.LongestPathUseProjectEnd)
                    radioButtonListStep2.SelectedIndex = 0;
                else
                {
                    radioButtonListStep2.SelectedIndex = 1;
                    try { dateTimePickerStep2.Value = settings.LongestPathEndDate; }
                    catch (Exception) { dateTimePickerStep2.Value = DateTime.Now; }
                }
            }
            catch (Exception)
            {
                radioButtonListStep2.SelectedIndex = 0;
            }


            haveActiveTask = false;
            // A null history is replaced with an empty list so the next line has a list to read.
            if (Properties.Settings.Default.LongestPathHistory == null)
                Properties.Settings.Default.LongestPathHistory = new ProjectHistoryList();

            projectHistoryControl.LoadMRU(Properties.Settings.Default.LongestPathHistory.HistoryItems);

            Activate();
        }

        /// <summary>
        /// Resets the progress bar and the cancel flag, refreshes the end options with no task and
        /// starts a run. The try/finally sets the wait cursor and puts the arrow back before
        /// calculate is reached.
        /// </summary>
        private void buttonCalculate_Click(object sender, RoutedEventArgs e)
        {
            animatedProgressBar1.Value = 0; animatedProgressBar1.State = ActiproSoftware.Windows.Controls.OperationState.Normal;

            try { Cursor = System.Windows.Input.Cursors.Wait; cancelling = false; }
            finally { Cursor = Cursors.Arrow; }

            UpdateControls(null);

            calculate(false);
        }
        /// <summary>
        /// Enables or disables the third end option (index 2, the selected task) and its labels,
        /// then picks the end option. A user-chosen date (index 1) is kept; otherwise index 2 is
        /// chosen when a task is known and the saved setting asks for it, else index 0. Example:
        /// haveActiveTask true, LongestPathUseSelectedTask true and current index 0 gives index 2.
        /// </summary>
        private void UpdateControls(IBelrovelTask selectedTask)
        {
            if (selectedTask != null)
            {
                haveActiveTask = true;
                ListBoxItem listBoxItem2 = radioButtonListStep2.ItemContainerGenerator.ContainerFromIndex(2) as ListBoxItem;
                listBoxItem2.IsEnabled = true;
                labelStep2_3.IsEnabled = true;
                labelStep2_Task.IsEnabled = true;
                labelStep2_Task.Content = selectedTask.Name;
            }
            else
            {
                ListBoxItem listBoxItem2 = radioButtonListStep2.ItemContainerGenerator.ContainerFromIndex(2) as ListBoxItem;
                listBoxItem2.IsEnabled = false;

                labelStep2_Task.Content = "(no task selected)";
                labelStep2_3.IsEnabled = false;
                labelStep2_Task.IsEnabled = false;
            }

            // The help button for the selected-task option is enabled whether or not a task
            // exists.
            buttonSelectedTaskHelp.IsEnabled = true;

            try
            {
                if (radioButtonListStep2.SelectedIndex == 1)
                    return;     // the end date the user chose stays chosen

                if ((haveActiveTask) && (settings.LongestPathUseSelectedTask))
                    radioButtonListStep2.SelectedIndex = 2;
                else
                    radioButtonListStep2.SelectedIndex = 0;
            }
            catch (Exception)
            {
                // Any failure while choosing falls back to the project-end option.
                radioButtonListStep2.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Acts only while the worker is busy and no cancel is already under way; setting the flag
        /// first keeps a second click from calling StopImmediately again.
        /// </summary>
        private void buttonCalculate_ClickCancel(object sender, RoutedEventArgs e)
        {
            if ((backgroundWorkerCriticalPathCalculation.IsBusy) && (!backgroundWorkerCriticalPathCalculation.CancellationPending)
                    && (!cancelling))
            {
                cancelling = true;
                Globals.Log.WriteLogLine(SPAInternal.LogType.Debug, "Cancel clicked during LongestPath calculation");
                backgroundWorkerCriticalPathCalculation.StopImmediately();
            }
        }

        /// <summary>
        /// Starts one run for the selected project and returns silently without one. The Calculate
        /// button passes false; calculateToTask passes true, which switches the end option to the
        /// selected task when one is known.
        /// </summary>
        public void calculate(bool fromProjectToolbar)
        {
            ProjectHistoryItem selectedItem = projectHistoryControl.SelectedProject;
            if (selectedItem == null)
                return;

            // A new worker per run means handlers from earlier runs stay attached only to older
            // workers.
            backgroundWorkerCriticalPathCalculation = new BackgroundWorkerEx();
            backgroundWorkerCriticalPathCalculation.WorkerReportsProgress = true;
            backgroundWorkerCriticalPathCalculation.WorkerSupportsCancellation = true;
            backgroundWorkerCriticalPathCalculation.DoWork +=
                new System.ComponentModel.DoWorkEventHandler(backgroundWorkerCriticalPathCalculation_DoWork);
            backgroundWorkerCriticalPathCalculation.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorkerCriticalPathCalculation_RunWorkerCompleted);
            backgroundWorkerCriticalPathCalculation.ProgressChanged += 
                new System.ComponentModel.ProgressChangedEventHandler(backgroundWorkerCriticalPathCalculation_ProgressChanged);


            Globals.Log.WriteLogLine(SPAInternal.LogType.Debug, "Initializing Worker threads");
            if (fromProjectToolbar)
                if (haveActiveTask)
                    radioButtonListStep2.SelectedIndex = 2;

            ////////////////////////////////////////////////////////////////////////////////////
            // Create the worker settings and check that all the user input options are 
            // properly recorded
            settings.LongestPathUseBaseline = 
                checkBoxStep3_1.IsChecked.HasValue ? checkBoxStep3_1.IsChecked.Value : false;
            // A null check box state counts as unchecked.
            settings.LongestPathShowOnePath = 
                checkBoxStep3_2.IsChecked.HasValue ? checkBoxStep3_2.IsChecked.Value : false;
            // An empty date picker is stored as the current time.
            settings.LongestPathStartDate = 
                !dateTimePickerStep1.Value.HasValue ? DateTime.Now : dateTimePickerStep1.Value.Value;
            settings.LongestPathEndDate = 
                !dateTimePickerStep2.Value.HasValue ? DateTime.Now : dateTimePickerStep2.Value.Value;
            // Step 1 uses index 0 for project start and 1 for a date; step 2 uses 0 for project
            // end, 1 for a date and 2 for the selected task. The three end flags come from one
            // index, so at most one of them is true.
            settings.LongestPathUseProjectStart = radioButtonListStep1.SelectedIndex == 0;
            settings.LongestPathUseProjectEnd = radioButtonListStep2.SelectedIndex == 0;
            settings.LongestPathUseSelectedTask = radioButtonListStep2.SelectedIndex == 2;

            // Initial progress before the worker reports anything.
            animatedProgressBar1.Value = 5;
            textBoxProgress.AppendText(DateTime.Now + "\r\n");
            textBoxProgress.AppendText("Calculating . . .\r\n");
            textBoxProgress.ScrollToEnd();

            // The same button cancels while the run is active; removing a newly created delegate
            // works because delegates compare equal by target and method.
            buttonCalculate.Click -= new RoutedEventHandler(buttonCalculate_Click);
            buttonCalculate.Click += new RoutedEventHandler(buttonCalculate_ClickCancel);
            buttonCalculate.Content = "Cancel";

            ////////////////////////////////////////////////////////////////////////////////

            ITaskProvider taskProvider = TaskProviderPluginManager.Instance.GetTaskProviderById(selectedItem.TaskProviderId);
            // Project information from the first project file, used later by the report header and
            // duration conversion.
            projectInfo = taskProvider.GetProjectInformation(selectedItem.ToProjectSetItem().ProjectFiles[0].CreateProjectItemData());

            // UseSettingsEndDate tells DoWork the date option was picked, separating it from
            // selected-task mode where neither project end nor a date applies.
            backgroundWorkerCriticalPathCalculation.RunWorkerAsync(new LPSettings
            {
                ProjectItem = selectedItem,
                ApplicationFolder = settings.ApplicationFolder,
                Settings = settings,
                UseSettingsEndDate = radioButtonListStep2.SelectedIndex == 1
            });
        }

        /// <summary>
        /// Runs on the UI thread and maps the reported number onto the bar between 15 and 95: each
        /// of cp.TotalProcessCount steps is worth 80/total rounded to two places, multiplied by
        /// total minus e.ProgressPercentage. Example: total 4 gives 20.00 per step, so a report of
        /// 1 sets 15 + 3×20 = 75 and a report of 4 sets 15. The UserState text is appended to the
        /// log box.
        /// </summary>
        void backgroundWorkerCriticalPathCalculation_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (!backgroundWorkerCriticalPathCalculation.CancellationPending && !cancelling)
            {
                double workAmount = 80;
                int total = cp.TotalProcessCount;
                double doWork = System.Math.Round(workAmount / total, 2);

                int current = e.ProgressPercentage;
                int LeftToDo = total - current;

                double multiple = LeftToDo * doWork;
                animatedProgressBar1.Value = 15 + multiple;
                textBoxProgress.AppendText(e.UserState.ToString() + "\r\n");
                textBoxProgress.ScrollToEnd();
            }
        }

        /// <summary>
        /// Puts Calculate back in place of Cancel; each exit from the completion handler calls
        /// this.
        /// </summary>
        private void ResetCalculateButton()
        {
            buttonCalculate.Content = "Calculate";
            buttonCalculate.Click += new RoutedEventHandler(buttonCalculate_Click);
            buttonCalculate.Click -= new RoutedEventHandler(buttonCalculate_ClickCancel);
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends. A result of -1 means the calculation failed and
        /// cp.CalcError is shown; any other result shows the path count and, under 1000 paths, the
        /// report.
        /// </summary>
        void backgroundWorkerCriticalPathCalculation_RunWorkerCompleted(
                object sender,
                System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A run counts as cancelled if the worker flags it or a cancel is still pending.
                if ((!e.Cancelled) && !backgroundWorkerCriticalPathCalculation.CancellationPending)
                {
                    // If DoWork threw, reading e.Result throws; the catch below then shows
                    // e.Error's message rather than that wrapper's.
                    int success = Convert.ToInt32(e.Result);
                    animatedProgressBar1.Value = 100;

                    long numPaths = cp.TotalPaths;

                    if (success != -1)
                    {
                        string suffix = "";
                        if (numPaths != 1)
                            suffix = "s";

                        // The "#,#" format renders 1234 as 1,234 where the culture groups with
                        // commas, and renders zero as an empty string.
                        textBoxProgress.AppendText("Found " + String.Format("{0:#,#}", numPaths) + " path" + suffix + ".\r\n");
                        textBoxProgress.ScrollToEnd();

                        // Larger ties leave paths and the shown page from the previous run
                        // untouched.
                        if (numPaths < 1000)
                        {
                            paths = cp.CriticalPaths;
                            string reportPath = buildReport(settings.LongestPathShowOnePath);
                            // An empty path means writeFile failed and already showed a message,
                            // so the browser keeps its page.
                            if (reportPath.Length > 0)
                                WebBrowserResults.Source = new Uri(reportPath);

                            buttonPrint.IsEnabled = true;
                            buttonCopyToClipboard.IsEnabled = true;
                            textBoxProgress.AppendText(DateTime.Now + "\r\n");
                            textBoxProgress.ScrollToEnd();
                        }
                        else   // more than 999 paths are tied at the longest
                        {
                            textBoxProgress.AppendText(DateTime.Now + "\r\n");
                            textBoxProgress.ScrollToEnd();

                            string was = "were";
                            if (numPaths == 1) was = "was";

                            string message2 = "There " + was + " " + String.Format("{0:#,#}", numPaths) + " path" + suffix + " that were tied for the longest path.\r\n";
                            message2 += "Please recalculate with the \"Show One Path Only\" option checked.";
                            MessageBox.Show(message2);
                        }
                    }
                    else
                    {
                        textBoxProgress.AppendText("0 paths calculated.\r\n");
                        textBoxProgress.AppendText(cp.CalcError);
                        textBoxProgress.ScrollToEnd();

                        // Returns after resetting so the shared reset below is not run a second
                        // time.
                        ResetCalculateButton();

                        return;
                    }
                }
                else
                {
                    textBoxProgress.AppendText("Cancelled\r\n");
                    textBoxProgress.ScrollToEnd();

                    animatedProgressBar1.Value = 0;
                    // Navigating to null clears the page; the Navigating handler lets a null
                    // address through.
                    WebBrowserResults.Navigate((Uri)null);
                }

                ResetCalculateButton();
            }
            catch (Exception ex)
            {
                // Prefers the worker's own error over the exception raised while reading its
                // result.
                textBoxProgress.AppendText("Error encountered: " + (e.Error ?? ex).Message + "\r\n");
                textBoxProgress.ScrollToEnd();

                animatedProgressBar1.Value = 0;
                WebBrowserResults.Navigate((Uri)null);

                log.WriteLogLine(LogType.Error, ex.ToString());
                ResetCalculateButton();
            }
        }

        /// <summary>
        /// Runs on the worker thread, so it reloads project information itself and touches no
        /// controls; all choices arrive in the LPSettings argument. Start is the project start or
        /// the saved date; end is the project finish, the saved date when UseSettingsEndDate is
        /// set, or else DateTime.MaxValue, the case used in selected-task mode.
        /// </summary>
        void backgroundWorkerCriticalPathCalculation_DoWork(
                object sender,
                System.ComponentModel.DoWorkEventArgs e)
        {
            DateTime startDate, endDate;

            LPSettings context = e.Argument as LPSettings;

            ITaskProvider taskProvider = TaskProviderPluginManager.Instance.GetTaskProviderById(context.ProjectItem.TaskProviderId);
            ProjectSetItem projectSetItem = context.ProjectItem.ToProjectSetItem();
            ProjectInformation projectInfo = taskProvider.GetProjectInformation(projectSetItem.ProjectFiles[0].CreateProjectItemData());

            // Replaces the instance from any earlier run before the UI handlers read it again.
            cp = new CriticalPath(projectSetItem, projectInfo, context.ApplicationFolder, backgroundWorkerCriticalPathCalculation);

            if (context.Settings.LongestPathUseProjectStart)
                startDate = projectInfo.StartDate;
            else
                startDate = context.Settings.LongestPathStartDate;

            // Fetched on every run but only used when the selected-task option is on.
            activeTask = taskProvider.GetSelectedTask();

            if (context.Settings.LongestPathUseProjectEnd)
                endDate = projectInfo.FinishDate;
            else if (context.UseSettingsEndDate)
                endDate = context.Settings.LongestPathEndDate;
            else
                endDate = DateTime.MaxValue;

            // Reads the field settings, which is the same object passed in as context.Settings.
            cp.ShowOnePath = settings.LongestPathShowOnePath;
            cp.UseBaseline = settings.LongestPathUseBaseline;

            // Selected-task mode ends at the task and ignores endDate; either result is what
            // RunWorkerCompleted converts with Convert.ToInt32.
            if (settings.LongestPathUseSelectedTask)
                e.Result = cp.calculatePath(startDate, activeTask);
            else
                e.Result = cp.calculatePath(startDate, endDate);
        }

        /// <summary>
        /// Same as Calculate, but the end option switches to the selected task when one is known.
        /// </summary>
        public void calculateToTask()
        {
            calculate(true);
        }

        #region Processing functions

        /// <summary>
        /// Builds an XHTML page with the run date, project name, path count and longest-path length
        /// in days from cp, then one table per path listing each task's project, ID, UID, name and
        /// duration in days. With showOnePath only the first table is written. Returns writeFile's
        /// result, the file path or an empty string.
        /// </summary>
        private string buildReport(bool showOnePath)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            string rundate = System.DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();

            html.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            html.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            html.AppendLine("<head>");
            html.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            html.AppendLine("<title>Belrovel Project Analyzer - Trace Tool</title>");
            // printPage and copy_to_clipboard are called by name from the Print and Copy buttons
            // through InvokeScript, so the names must match.
            html.AppendLine("<script type=\"text/javascript\"> ");
            html.AppendLine("function printPage() { window.print(); } ");

            html.AppendLine("function copy_to_clipboard() ");
            html.AppendLine("{ ");
            html.AppendLine("document.execCommand(\"SelectAll\") ");
            html.AppendLine("document.execCommand(\"Copy\") ");
            html.AppendLine("document.execCommand(\"Unselect\") ");
            html.AppendLine("} ");
            html.AppendLine("</script> ");
            html.AppendLine("<style type=\"text/css\"> ");
            html.AppendLine("<!-- ");
            html.AppendLine("body  {font: 80% Verdana, Arial, Helvetica, sans-serif; background: white; margin: 0; padding: 0; text-align: center; color: #000000;}");
            html.AppendLine(".twoColElsLtHdr #container { width: 51em; background: #FFFFFF; margin: 0 auto; border: 1px solid #000000; text-align: left;} ");
            html.AppendLine(".twoColElsLtHdr #header { background: #DDDDDD; padding: 0 10px; } ");
            html.AppendLine(".twoColElsLtHdr #header h1 { margin: 0; padding: 10px 0; }");
            html.AppendLine(".twoColElsLtHdr #mainContent {margin: 0 1em 0 1em; } ");
            html.AppendLine("--> ");
            html.AppendLine("</style>");

            // This Mark of the Web comment places the local page in the Internet zone so the
            // browser control runs its script.
            html.AppendLine("<!-- saved from url=(0014)about:internet -->");
            html.AppendLine("</head>");
            html.AppendLine("<body class=\"twoColElsLtHdr\">");
            html.AppendLine("<div id=\"container\">");
            html.AppendLine(" <div id=\"header\"><h1>Trace Tool</h1></div>");
            html.AppendLine("<div id=\"mainContent\">");
            html.AppendLine("<h2>Results</h2>");
            // Project and task values pass through htmlText so names with markup characters show
            // as text.
            html.AppendLine("<p>Date: <strong>" + rundate + "</strong><br />Project: <strong>" + htmlText(projectInfo.ProjectName) + "</strong></p>");
            html.AppendLine("<p>Paths Found: <strong>" + paths.Count + "</strong>");

            float showDays = cp.LongestPathLengthInDays;
            html.AppendLine("<br />Duration of Longest Path: <strong>" + showDays.ToString("f2") + "</strong>");

            if (showOnePath)
                html.AppendLine("<p>(Only showing first path)");

            html.AppendLine("</p>");
            int pathCount = 1;

            foreach (List<string> path in this.paths)
            {
                List<IBelrovelTask> tasks = cp.taskListFromPath(path);

                string suffix = "";
                if (tasks.Count != 1)
                    suffix = "s";

                // The link's data URL ends in the 1-based path number; the Navigating handler
                // intercepts it and filters to that path. A path with no tasks gets plain text
                // because there is nothing to filter.
                if (tasks.Count > 0)
                    html.AppendLine("<p><strong>Path #" + pathCount + ":</strong>  <a href=\"data:text/html;charset=utf-8," + pathCount + "\">" + tasks.Count + " task" + suffix + "</a></p>");
                else
                    html.AppendLine("<p><strong>Path #" + pathCount + ":</strong>  " + tasks.Count + " task" + suffix + "</p>");

                html.AppendLine("<table width=\"95%\" border=\"1\" cellspacing=\"0\" cellpadding=\"4\">");
                html.AppendLine("<tr>");
                html.AppendLine("<td><strong>Project</strong></td>");
                html.AppendLine("<td><strong>ID</strong></td>");
                html.AppendLine("<td><strong>UID</strong></td>");
                html.AppendLine("<td><strong>Name</strong></td>");
                html.AppendLine("<td><strong>Duration</strong></td>");
                html.AppendLine("</tr>");

                // DayDuration is in hours per working day, given the multiplication by 60 below.
                double DayDuration = projectInfo.DayDuration;
                double totalDuration = 0;

                foreach (IBelrovelTask task in tasks)
                {
                    double duration = cp.getDuration(task.UniqueID);  // duration in minutes
                    // Example: DayDuration 8 makes a day 480 minutes, so a 960-minute task shows
                    // as 2.00.
                    duration = duration / (DayDuration * 60);                    // to days

                    html.AppendLine("<tr>");
                    html.AppendLine("<td>" + htmlText(task.Project) + "</td>");
                    html.AppendLine("<td>" + htmlText(task.ID) + "</td>");
                    html.AppendLine("<td>" + htmlText(task.UniqueID) + "</td>");
                    html.AppendLine("<td>" + htmlText(task.Name) + "</td>");
                    html.AppendLine("<td>" + duration.ToString("n2") + "</td>");
                    html.AppendLine("</tr>");

                    totalDuration += duration;  // in days
                }

                html.AppendLine("</table>");

                // With showOnePath the loop stops after the first table, matching the note in the
                // header.
                if (showOnePath)
                    break;

                pathCount++;
            }

            html.AppendLine("<br/>");

            html.AppendLine("</div>");
            html.AppendLine("</div>");
            html.AppendLine("</BODY>");
            html.AppendLine("</HTML>");

            return writeFile(html.ToString(), settings.ApplicationFolder, settings.ApplicationTitle);
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, so missing values give empty cells;
        /// HtmlEncode escapes angle brackets, ampersands and quotes.
        /// </summary>
        private static string htmlText(object value)
        {
            return System.Net.WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Writes longestpath.html in dataFolder, replacing the file from any earlier run. If
        /// opening or writing fails it shows a message titled appTitle and returns an empty string,
        /// which the completion handler checks before navigating; the finally closes the writer
        /// after a failed write too.
        /// </summary>
        private static string writeFile(string html, string dataFolder, string appTitle)
        {
            string filename = dataFolder + "\\longestpath.html";

            System.IO.StreamWriter writer;
            try
            {
                writer = new System.IO.StreamWriter(filename);
            }
            catch (Exception)
            {
                MessageBox.Show("Could not create or open the trace results file.", appTitle);
                return "";
            }

            try
            {
                writer.WriteLine(html);
            }
            catch (Exception)
            {
                MessageBox.Show("Could not write to the trace results file.", appTitle);
                return "";
            }
            finally
            {
                writer.Close();
            }
            return filename;
        }
        #endregion



        #region Event handlers
        /// <summary>
        /// Opens the help page resolved through Win32Helper; failures are only logged.
        /// </summary>
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string helpPath = "help\\tools\\longestpath\\default.htm";
                string resPath = Win32Helper.GetLocalPath(helpPath);
                System.Windows.Forms.Help.ShowHelp(null, resPath);
            }
            catch (Exception ex)
            {
                log.WriteLogLine(LogType.Error, "Exception in ButtonHelp_Click");
                log.WriteLogLine(LogType.Error, ex.Message);
                log.WriteLogLine(LogType.Error, ex.StackTrace);
            }
        }

        /// <summary>
        /// Lets only null, data and .html addresses load. A data address is a report link: the path
        /// number after the 29-character prefix picks the path to filter, and the navigation is
        /// then cancelled so the report stays shown. Example: data:text/html;charset=utf-8,3 leaves
        /// "3", which calls filter(3).
        /// </summary>
        private void WebBrowserResults_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            if (e.Uri == null)
            {
                e.Cancel = false;
                return;
            }

            Uri uri = e.Uri;
            String url = uri.OriginalString;

            // The .html case covers the report file set as Source by the completion handler.
            if (!(url.StartsWith("data") || url.EndsWith(".html")))
                e.Cancel = true;

            if (!url.StartsWith("data"))
                return;

            // extract path number
            String num = url.Substring(29);  // remove leading "data:text/html;charset=utf-8,"
            int pathNum = Int32.Parse(num);

            filter(pathNum);

            e.Cancel = true;
        }

        /// <summary>
        /// pathNum is 1-based from the report link, so 1 selects paths[0]. Collects the UniqueIDs
        /// of that path's tasks and asks the selected project's task provider to filter to them,
        /// with a wait cursor meanwhile.
        /// </summary>
        private void filter(int pathNum)
        {
            Cursor = Cursors.Wait;

            List<string> path = paths[pathNum - 1];

            ITaskProvider taskProvider = TaskProviderPluginManager.Instance.GetTaskProviderById(projectHistoryControl.SelectedProject.TaskProviderId);
            List<IBelrovelTask> tasks = cp.taskListFromPath(path);
            List<string> uids = tasks.Select(p => p.UniqueID).ToList<string>();

            taskProvider.PerformFilterOnTasks(uids);

            Cursor = Cursors.Arrow;
        }

        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserResults.InvokeScript("printPage");
        }

        private void buttonCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserResults.InvokeScript("copy_to_clipboard");
        }

        /// <summary>
        /// Saves the history list to the user settings so Window_Loaded can reload it next time.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Properties.Settings.Default.LongestPathHistory = new ProjectHistoryList { HistoryItems = projectHistoryControl.GetMRU() };
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Opens the help popup next to its button; StaysOpen false lets a click elsewhere close
        /// it.
        /// </summary>
        private void buttonSelectedTaskHelp_Click(object sender, RoutedEventArgs e)
        {
            popupSelectedTaskHelp.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            popupSelectedTaskHelp.PlacementTarget = this.buttonSelectedTaskHelp;
            popupSelectedTaskHelp.IsOpen = true;
            popupSelectedTaskHelp.StaysOpen = false;
        }

        private void buttonWhatHelpClose_Click(object sender, RoutedEventArgs e)
        {
            popupSelectedTaskHelp.IsOpen = false;
        }

        /// <summary>
        /// Calculate is enabled only while a project is selected; choosing one re-reads its
        /// provider's selected task, which enables or disables the selected-task end option.
        /// </summary>
        private void projectHistoryControl_SelectedItemChanged(object sender, EventArgs e)
        {
            buttonCalculate.IsEnabled = projectHistoryControl.SelectedProject != null;

            if (projectHistoryControl.SelectedProject != null)
            {
                var taskProvider = TaskProviderPluginManager.Instance.GetTaskProviderById(projectHistoryControl.SelectedProject.ToProjectSetItem().TaskProviderId);
                UpdateControls(taskProvider.GetSelectedTask());
            }
            else
                UpdateControls(null);
        }

        #endregion
    }
}
