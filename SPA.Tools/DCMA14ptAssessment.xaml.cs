/*
 * Runs a 14 point schedule assessment on a project picked from a history list and shows the
 * findings as an HTML report in an embedded browser. Window_Loaded prepares the log, the history
 * list and the LOE controls. Analyze packs the LOE choice and the planning period into a
 * DCMASettings object and starts a BackgroundWorkerEx, whose DoWork handler builds a DCMATool and
 * calls calculate. When the worker completes, DisplayResults reads scores and task lists from that
 * same dcmaTool field, writes 14ptAssessment.html into the application data folder and loads it.
 * The report's data: links come back through WebBrowserResults_Navigating, which turns them into a
 * task filter.
 */
#pragma warning disable 1591

namespace SPA.Tools
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ActiproSoftware.Windows.Controls;
    using SAL;
    using SPA.Tools.dcma;
    using SPACommon;
    using SPACommon.Extensions;
    using SPAInternal;
    using SPAInternal.Controls;
    using SPAInternal.Objects;
    using System.Windows.Navigation;
    
    /// <summary>
    /// Interaction logic for DCMA14ptAssessment.xaml. This is the 14 point assessment.
    /// </summary>
    public partial class DCMA14ptAssessment
    {
        #region Private Fields

        /// <summary> log class </summary>
        private SPLog log;

        /// <summary> dcma class for doing DCMA work </summary>
        private DCMATool dcmaTool;

        /// <summary> Global definition </summary>
        private string appDataFolder;

        /// <summary> Name of the software </summary>
        private string appName;

        /// <summary> Worker to do background work </summary>
        private BackgroundWorkerEx backgroundWorker;

        /// <summary> Flag to note if the process is being cancelled </summary>
        private bool cancelling;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DCMA14ptAssessment class.
        /// </summary>
        /// <param name="appDataFolder">- application data folder</param>
        /// <param name="appName">- software name</param>
        public DCMA14ptAssessment(string appDataFolder, string appName)
        {
            // appDataFolder is used for the log file, for the DCMASettings.ApplicationFolder value
            // and as the folder the HTML report is written to.
            this.appDataFolder = appDataFolder;
            this.appName = appName;
            // Owner is set before InitializeComponent, so the dialog is tied to the application's
            // main window as soon as it exists.
            this.Owner = Application.Current.MainWindow;
            // InitializeComponent builds the XAML controls; the handlers below rely on those named
            // controls, so nothing that touches them may run before this call.
            this.InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called when dialog is loaded.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The log is created here rather than in the constructor. The help, completion and
            // navigation handlers all write to it, so they depend on Loaded having run first.
            log = new SPLog(this.appDataFolder, "14pt.log", LogType.Debug);
            // Print and Copy stay disabled until DisplayResults has written and loaded a report,
            // because both buttons call script functions that exist only in that generated page.
            buttonPrint.IsEnabled = false;
            buttonCopyToClipboard.IsEnabled = false;

            // Not Identified is the default LOE choice, which makes UpdateControls disable all
            // three LOE combo boxes on the first BuildLOEFields call below.
            radioButtonLOENotIdentified.IsChecked = true;

            // Settings may hold no history on the first run; creating an empty list here means
            // HistoryItems can be read on the next line.
            if (Properties.Settings.Default.DCMAHistory == null)
            {
                Properties.Settings.Default.DCMAHistory = new ProjectHistoryList();
            }

            // The list is loaded before the handler is attached, so filling it cannot run
            // BuildLOEFields through this handler; that call is made explicitly below instead.
            projectHistoryControl.LoadMRU(Properties.Settings.Default.DCMAHistory.HistoryItems);
            projectHistoryControl.SelectedItemChanged += projectHistoryControl_SelectedItemChanged;

            // Sets the starting enable state of the LOE radio buttons and combo boxes, and fills
            // the combo lists if LoadMRU left a project selected.
            BuildLOEFields();

            // Brings the dialog to the front once its controls have been prepared.
            this.Activate();
        }

        /// <summary>used to hold the last project item information loaded</summary>
        private string lastProviderId = String.Empty;

        /// <summary>
        /// Handles the SelectedItemChanged event of the projectHistoryControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void projectHistoryControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // Analyze is available only while a project is selected; the LOE controls are then
            // refreshed, because the new selection may belong to a different task provider with
            // other fields and filters.
            buttonAnalyze.IsEnabled = (projectHistoryControl.SelectedProject != null);
            BuildLOEFields();
        }

        /// <summary>
        /// Builds the LOE fields.
        /// </summary>
        private void BuildLOEFields()
        {
            // UpdateControls runs first so the combo enable state matches the checked LOE option
            // before the option buttons themselves are enabled or disabled.
            UpdateControls();

            // With no selected project there is nothing to read custom fields or filters from, so
            // all four LOE options are disabled together.
            var isEnabled = projectHistoryControl.SelectedProject != null;
            this.radioButtonLOECustomFlag.IsEnabled = isEnabled;
            this.radioButtonLOENotIdentified.IsEnabled = isEnabled;
            this.radioButtonLOECustomTextField.IsEnabled = isEnabled;
            this.radioButtonLOEFilter.IsEnabled = isEnabled;

            // The combo lists are rebuilt only when the selected project's provider differs from
            // the one loaded last. Example: selecting two projects of the same provider one after
            // the other fills the lists once, and any combo choices the user made survive the
            // second selection.
            if (isEnabled && this.lastProviderId != this.projectHistoryControl.SelectedProject.TaskProviderId)
            {
                // The provider is looked up by the Id stored in the history item; its Id is then
                // remembered so the next selection can be compared against it.
                var taskProvider = TaskProviderPluginManager.Instance.GetTaskProviderById(this.projectHistoryControl.SelectedProject.TaskProviderId);
                this.lastProviderId = taskProvider.Id;

                // Filters are read from the first project file of the selected project set, so a
                // set with several files lists the filters of that first file only.
                comboBoxLOEFilterName.ItemsSource = taskProvider.GetFilterList(this.projectHistoryControl.SelectedProject.ToProjectSetItem().ProjectFiles.First().CreateProjectItemData());
                // Text-field LOE mapping needs string custom fields, so only fields whose
                // InputType is String are offered; both combos hold field names, not field
                // objects.
                comboBoxLOETextFieldName.ItemsSource =
                    taskProvider.GetCustomFields().Where(p => p.InputType == CriteriaInputType.String).Select(p => p.Name);
                // The flag combo lists only Boolean custom fields, matching the CustomBoolField
                // mapping that GetRelationshipMapping returns for this option.
                comboBoxLOEFlagField.ItemsSource = taskProvider.GetCustomFields().Where(p => p.InputType == CriteriaInputType.Boolean).Select(p => p.Name);
            }
        }

        /// <summary>
        /// Updates the controls for LOE.
        /// </summary>
        private void UpdateControls()
        {
            // Exactly one combo box ends up enabled, the one belonging to the checked LOE option,
            // and Not Identified disables all three. Each branch returns so later tests are
            // skipped; if no option is checked the enable states are left untouched.
            if (radioButtonLOENotIdentified.IsChecked == true)
            {
                comboBoxLOEFlagField.IsEnabled = false;
                comboBoxLOETextFieldName.IsEnabled = false;
                comboBoxLOEFilterName.IsEnabled = false;
                return;
            }

            if (radioButtonLOECustomFlag.IsChecked == true)
            {
                comboBoxLOEFlagField.IsEnabled = true;
                comboBoxLOETextFieldName.IsEnabled = false;
                comboBoxLOEFilterName.IsEnabled = false;
                return;
            }

            if (radioButtonLOECustomTextField.IsChecked == true)
            {
                comboBoxLOEFlagField.IsEnabled = false;
                comboBoxLOETextFieldName.IsEnabled = true;
                comboBoxLOEFilterName.IsEnabled = false;
                return;
            }

            // Filter mode is the last case, so its branch needs no return.
            if (radioButtonLOEFilter.IsChecked == true)
            {
                comboBoxLOEFlagField.IsEnabled = false;
                comboBoxLOETextFieldName.IsEnabled = false;
                comboBoxLOEFilterName.IsEnabled = true;
            }
        }

        /// <summary>
        /// Called when Analyze button is clicked.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void buttonAnalyze_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the flag re-enables progress updates and allows a fresh cancel request for
            // this run.
            this.cancelling = false;
            // The bar is reset to empty and enabled; backgroundWorker_RunWorkerCompleted fills it
            // to 100 and disables it again at the end.
            this.animatedProgressBar1.IsEnabled = true;
            this.animatedProgressBar1.Value = 0;

            try
            {
                // The wait cursor covers only the setup below; once the worker has been started
                // the finally block restores the arrow while the analysis itself carries on.
                this.Cursor = Cursors.Wait;

                // Switch "Analyze" button into a "Cancel" button
                this.buttonAnalyze.Click -= this.buttonAnalyze_Click;
                // The same button becomes the Cancel button by swapping its Click handler.
                // backgroundWorker_RunWorkerCompleted reverses both changes, so the two swaps must
                // stay paired or one click would reach both handlers.
                this.buttonAnalyze.Click += this.buttonAnalyzeCancel_Click;
                this.buttonAnalyze.Content = "Cancel";

                // The previous run's status text is cleared before the new run reports anything.
                this.labelStatusUpdate.Content = String.Empty;

                // All LOE and planning values are read from the controls here, before the worker
                // starts, because the DoWork handler only sees the DCMASettings object built from
                // them.
                var loeMapping = this.GetRelationshipMapping();
                // The text value is sent whatever LOE option is chosen, and a filter name is sent
                // whenever the filter combo has a selection; the mapping value travels alongside
                // them in the settings object.
                var loeFieldValue = textBoxLOETextFieldValue.Text;
                // Both names start empty, which is what the settings receive when the matching
                // option is not chosen.
                var loeFieldName = String.Empty;
                var loeFilterName = String.Empty;
                if (comboBoxLOEFilterName.SelectedItem != null)
                {
                    loeFilterName = comboBoxLOEFilterName.SelectedItem.ToString();
                }

                // Only one field name is sent; if both tests were true, the flag field, tested
                // second, would replace the text field name.
                if (radioButtonLOECustomTextField.IsChecked == true)
                {
                    loeFieldName = comboBoxLOETextFieldName.SelectedItem.ToString();
                }

                if (radioButtonLOECustomFlag.IsChecked == true)
                {
                    loeFieldName = comboBoxLOEFlagField.SelectedItem.ToString();
                }

                // Defaults mean no detail planning period and an open-ended end date. The
                // six-month option keeps DateTime.MaxValue as its end date, because only the
                // custom range reads the date picker.
                var planningPeriodType = DetailPlanningPeriod.NoPlanningPeriod;
                var planningPeriodDateTo = DateTime.MaxValue;

                // Calculate 6 Month Detailed Planning Period
                if (radioButtonDDP.IsChecked == true)
                {
                    // Choosing the six-month option changes only the period type passed to
                    // DCMATool.
                    planningPeriodType = DetailPlanningPeriod.SixMonthsFromStatus;
                }

                if (radioButtonDateRange.IsChecked == true)
                {
                    planningPeriodType = DetailPlanningPeriod.CustomDateRange;
                    // An empty date picker falls back to DateTime.MaxValue;
                    // radioButtonDateRange_Checked normally puts today's date into the picker when
                    // this option is chosen.
                    planningPeriodDateTo = this.dateTimePickerDPPTo.Value ?? DateTime.MaxValue;
                }

                // A new worker is created for every run, so handlers attached to an earlier run's
                // worker never fire for this one.
                this.backgroundWorker = new BackgroundWorkerEx();
                this.backgroundWorker.WorkerReportsProgress = true;
                // Cancellation support is switched on because buttonAnalyzeCancel_Click checks
                // CancellationPending and stops this worker.
                this.backgroundWorker.WorkerSupportsCancellation = true;

                // The three handlers are wired before RunWorkerAsync so no event from the run can
                // be missed.
                this.backgroundWorker.DoWork += this.backgroundWorker_DoWork;
                this.backgroundWorker.RunWorkerCompleted += this.backgroundWorker_RunWorkerCompleted;
                this.backgroundWorker.ProgressChanged += this.backgroundWorker_ProgressChanged;
                // The settings object becomes the worker argument, which backgroundWorker_DoWork
                // casts back to DCMASettings. The project is taken from the history selection at
                // the moment of the click.
                this.backgroundWorker.RunWorkerAsync(new DCMASettings()
                {
                    ProjectItem = projectHistoryControl.SelectedProject.ToProjectSetItem(),
                    ApplicationFolder = appDataFolder,
                    LOEMappingRelationship = loeMapping,
                    LOEFieldName = loeFieldName,
                    LOEFieldValue = loeFieldValue,
                    LOEFilterName = loeFilterName,
                    PlanningPeriod = planningPeriodType,
                    DetailPeriodEndDate = planningPeriodDateTo
                });                
            }
            finally
            {
                // Restoring the arrow in finally means the cursor is reset even if reading a
                // control or starting the worker throws.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets the type of the LOE mapping relationship.
        /// </summary>
        /// <returns></returns>
        private MappingRelationship GetRelationshipMapping()
        {
            // Each test may overwrite the result, so order decides if more than one were true:
            // CustomStringField, tested last, wins; None is returned when no option is checked.
            var result = MappingRelationship.None;
            if (radioButtonLOENotIdentified.IsChecked == true)
            {
                result = MappingRelationship.None;
            }

            if (radioButtonLOEFilter.IsChecked == true)
            {
                result = MappingRelationship.Filter;
            }

            if (radioButtonLOECustomFlag.IsChecked == true)
            {
                result = MappingRelationship.CustomBoolField;
            }

            if (radioButtonLOECustomTextField.IsChecked == true)
            {
                result = MappingRelationship.CustomStringField;
            }

            return result;
        }

        /// <summary>
        /// Called when Cancel button is clicked.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void buttonAnalyzeCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel acts once per run: the cancelling flag and CancellationPending block a second
            // StopImmediately call from repeated clicks, and a worker that is not busy is left
            // alone.
            if (this.backgroundWorker.IsBusy && !this.backgroundWorker.CancellationPending && !this.cancelling)
            {
                // Setting the flag also makes backgroundWorker_ProgressChanged ignore any reports
                // that still arrive after the request.
                this.cancelling = true;
                this.backgroundWorker.StopImmediately();
            }
        }

        /// <summary>
        /// Occurs when progress is made
        /// </summary>
        /// <param name="sender">The <see cref="System.Object" /> instance containing the event data.</param>
        /// <param name="e">The <see cref="ProgressChangedEventArgs" /> instance containing the event data.</param>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports are ignored once a cancel has been requested or the worker is no longer
            // busy, so a late report cannot overwrite the status text.
            if (!this.backgroundWorker.CancellationPending && !this.cancelling && this.backgroundWorker.IsBusy)
            {
                // A zero percentage leaves the bar where it is, which lets a report carry only a
                // status message.
                if (e.ProgressPercentage > 0)
                {
                    this.animatedProgressBar1.Value = e.ProgressPercentage;
                }

                // A report without user state keeps the current status text instead of blanking
                // it.
                if (e.UserState != null)
                {
                    this.labelStatusUpdate.Content = e.UserState;
                }
            }
        }
        
        /// <summary>
        /// Method called when the background worker has finished
        /// </summary>
        /// <param name="sender">The <see cref="System.Object" /> instance containing the event data.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs" /> instance containing the event data.</param>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The wait cursor covers building and writing the results page, which can take a
                // while for long task lists.
                this.Cursor = Cursors.Wait;

                // Error is tested before Cancelled, so a failure is reported as a failure even if
                // it happened during a cancel. On failure and on cancel the browser navigates to a
                // null Uri, which WebBrowserResults_Navigating explicitly allows.
                if (e.Error != null)
                {
                    this.labelStatusUpdate.Content = "Analysis Failed: " + e.Error.Message;
                    // The label shows only the short message, while the log keeps the full
                    // exception text with its stack trace.
                    this.log.WriteLogLine(LogType.Error, e.Error.ToString());
                    this.WebBrowserResults.Navigate((Uri)null);
                }
                else if (!e.Cancelled)
                {
                    this.labelStatusUpdate.Content = "Analysis Completed.";
                    // The return value of calculate arrives as e.Result and is converted to bool;
                    // false still produces the report header and any DCMATool messages, just
                    // without the metric sections.
                    this.DisplayResults(Convert.ToBoolean(e.Result));
                }
                else
                {
                    // A cancelled run shows no report, even a partial one.
                    this.labelStatusUpdate.Content = "Analysis Cancelled.";
                    this.WebBrowserResults.Navigate((Uri)null);
                }
            }
            finally
            {
                // The cursor is restored in finally so an exception in DisplayResults cannot leave
                // the wait cursor showing.
                this.Cursor = Cursors.Arrow;
            }

            // Change the "Cancel" button back into an "Analyze" button
            this.buttonAnalyze.Click += this.buttonAnalyze_Click;
            // Restoring the Analyze handler follows the finally block and runs for success,
            // failure and cancel alike, so the button works again in every case.
            this.buttonAnalyze.Click -= this.buttonAnalyzeCancel_Click;
            this.buttonAnalyze.Content = "Analyze";

            // The bar is shown full and then disabled, whatever the outcome; buttonAnalyze_Click
            // resets it on the next run.
            this.animatedProgressBar1.Value = 100;
            this.animatedProgressBar1.IsEnabled = false;
        }

        /// <summary>
        /// Method called to do the work for BackgroundWorker
        /// </summary>
        /// <param name="sender">The <see cref="System.Object" /> instance containing the event data.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The DCMATool is created inside the work handler and kept in the dcmaTool field,
            // which is how DisplayResults and the navigation handler later reach its scores and
            // task lists. It is given the worker whose ProgressChanged event is wired to
            // backgroundWorker_ProgressChanged.
            var settings = e.Argument as DCMASettings;
            this.dcmaTool = new DCMATool(settings, backgroundWorker);
            // The result goes out through e.Result so backgroundWorker_RunWorkerCompleted can pass
            // it to DisplayResults as the haveData flag.
            e.Result = this.dcmaTool.calculate();
        }

        /// <summary>
        /// Generates the output HTML file displayed by the web browser
        /// </summary>
        /// <param name="haveData">Is there print data to display.</param>
        private void DisplayResults(bool haveData)
        {
            // Nothing is shown if no analysis has created a DCMATool, because every value below is
            // read from it.
            if (this.dcmaTool == null)
            {
                return;
            }

            // These locals are reused by every metric section: score holds the metric value and
            // tasksCount a count; when isScoreApplicable is true btnClass becomes noncompliant
            // (red, bold), otherwise compliant (dark green, bold), both defined in the style block
            // below.
            float score;
            int tasksCount;
            string btnClass;
            bool isScoreApplicable;

            // The report goes into the application data folder, the same folder given to the log
            // and to DCMASettings.
            var printFolder = appDataFolder;
            var sb = new StringBuilder();

            // saved from url=(0014)about:internet
            // note that the data uri's will not work unless we
            // say that this is an internet file.  So this includes that
            // in the head of the HTML file.
            // Also note that UTF-8 encoding is necessary to pick up
            // these utf-8 content tags.
            sb.AppendLine(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");
            sb.AppendLine(@"<html xmlns=""http://www.w3.org/1999/xhtml"">");
            sb.AppendLine(@"<head>");
            sb.AppendLine(@"<meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />");
            sb.AppendLine(@"<title>Belrovel Project Analyzer - 14 Point Assessment</title>");
            // printPage and copy_to_clipboard are defined in the page because buttonPrint_Click
            // and buttonCopyToClipboard_Click call them by name through InvokeScript; renaming
            // either side breaks those buttons.
            sb.AppendLine(@"<script type=""text/javascript""> ");
            sb.AppendLine(@"function printPage() { window.print(); } ");
            sb.AppendLine(@"function copy_to_clipboard() ");
            sb.AppendLine(@"{ ");
            sb.AppendLine(@"document.execCommand(""SelectAll"") ");
            sb.AppendLine(@"document.execCommand(""Copy"") ");
            sb.AppendLine(@"document.execCommand(""Unselect"") ");
            sb.AppendLine(@"} ");
            sb.AppendLine(@"</script> ");
            // The style block defines a fixed-width container with a left sidebar for the contents
            // list and a main column for the metrics, plus the compliant and noncompliant classes
            // used for scores.
            sb.AppendLine(@"<style type=""text/css""> ");
            sb.AppendLine(@"<!-- ");
            sb.AppendLine(@"body  {font: 80% Verdana, Arial, Helvetica, sans-serif; background: white; margin: 0; padding: 0; text-align: center; color: #000000;}");
            sb.AppendLine(@".twoColElsLtHdr #container { width: 60em; background: #FFFFFF; margin: 0 auto; border: 1px solid #000000; text-align: left;} ");
            sb.AppendLine(@".twoColElsLtHdr #header { background: #DDDDDD; padding: 0 10px; } ");
            sb.AppendLine(@".twoColElsLtHdr #header h1 { margin: 0; padding: 10px 0; }");
            sb.AppendLine(@".twoColElsLtHdr #sidebar1 {	float: left; width: 18em; background: #EBEBEB; padding: 15px 0; }");
            sb.AppendLine(@".twoColElsLtHdr #sidebar1 h3, .twoColElsLtHdr #sidebar1 p {	margin-left: 10px; margin-right: 10px;}");
            sb.AppendLine(@".twoColElsLtHdr #mainContent {margin: 0 1.5em 0 19em; } ");
            sb.AppendLine(@".twoColElsLtHdr #footer { padding: 0 10px; background:#DDDDDD;} ");
            sb.AppendLine(@".twoColElsLtHdr #footer p {	margin: 0; padding: 10px 0; }");
            sb.AppendLine(@".fltrt { float: right;	margin-left: 8px;}");
            sb.AppendLine(@".fltlft { float: left;	margin-right: 8px;}");
            sb.AppendLine(@".clearfloat { clear:both; height:0; font-size: 1px; line-height: 0px;}");
            sb.AppendLine(@".style1 {color: #FF0000;font-weight: bold;}");
            sb.AppendLine(@".style2 {color: #990000}");
            sb.AppendLine(@".noncompliant {color: red; font-weight: bold; }");
            sb.AppendLine(@".compliant {color: DarkGreen; font-weight: bold; }");
            sb.AppendLine(@"--> ");
            sb.AppendLine(@"</style>");
            sb.AppendLine(@"<!-- saved from url=(0014)about:internet -->");
            sb.AppendLine(@"</head>");
            sb.AppendLine(@"<body class=""twoColElsLtHdr"">");
            sb.AppendLine(@"<div id=""container"">");
            sb.AppendLine(@" <div id=""header""><h1>14 Point Assessment</h1></div>");
            sb.AppendLine(@"<div id=""sidebar1""><h3>Contents</h3>");
            sb.AppendLine(@"<p>Report Details</p>");

            // The sidebar links point at the anchors, from ml to bei, that each metric section
            // writes below; they are emitted only with data, since the sections are too.
            if (haveData)
            {
                sb.AppendLine(@"<p>1: <a href=""#ml"">Missing Logic</a> </p>");
                sb.AppendLine(@"<p>2: <a href=""#haveleads"">Have Leads (Negative Lags)</a></p>");
                sb.AppendLine(@"<p>3: <a href=""#havelags"">Have Lags</a></p>");
                sb.AppendLine(@"<p>4: <a href=""#reltypes"">Relationship Types</a></p>");
                sb.AppendLine(@"<p>5: <a href=""#hc"">Hard Constraints</a></p>");
                sb.AppendLine(@"<p>6: <a href=""#hf"">High Float</a></p>");
                sb.AppendLine(@"<p>7: <a href=""#nf"">Negative Float</a></p>");
                sb.AppendLine(@"<p>8: <a href=""#hd"">High Duration</a></p>");
                sb.AppendLine(@"<p>9: <a href=""#id"">Invalid Dates</a></p>");
                sb.AppendLine(@"<p>10: <a href=""#nar"">No Assigned Resources</a></p>");
                sb.AppendLine(@"<p>11: <a href=""#mt"">Missed Tasks</a></p>");
                sb.AppendLine(@"<p>12: <a href=""#cpt"">Critical Path Test</a></p>");
                sb.AppendLine(@"<p>13: <a href=""#cpli"">Critical Path Length Index</a></p>");
                sb.AppendLine(@"<p>14: <a href=""#bei"">Baseline Execution Index</a></p>");
            }

            // The sidebar closes here and the main content column starts, whether or not there is
            // data.
            sb.AppendLine(@"</div>");
            sb.AppendLine(@"<div id=""mainContent"">");
            sb.AppendLine(@"<h2>Report Details</h2>");

            // The project name is HTML-encoded before it is inserted; the report date uses the
            // current culture's short date format.
            sb.AppendLine(@"<p>Date of Report: <strong>" + System.DateTime.Now.ToShortDateString() + @"</strong><br />Project File: <strong>" + System.Net.WebUtility.HtmlEncode(projectHistoryControl.SelectedProject.FriendlyName) + @"</strong></p>");
            // DCMATool messages are shown even when haveData is false, one table row per message,
            // so they appear even when no metric sections are produced.
            if (dcmaTool.messageCount() > 0)
            {
                var list = dcmaTool.Messages;
                sb.AppendLine(@"<table width=""90%"" border=""1"" cellspacing=""0"" cellpadding=""4"">");
                foreach (var i in list)
                {
                    sb.AppendLine(@"<tr><td>" + i + "</td></tr>");
                }

                sb.AppendLine(@"</table><br />&nbsp;<br />");
            }

            if (haveData)
            {
                // The summary table gives the task and link counts the percentage scores below are
                // measured against; each description cell states how that count is taken.
                sb.AppendLine(@"<table width=""90%"" border=""1"" cellspacing=""0"" cellpadding=""4"">");
                sb.AppendLine(@"<tr>");
                sb.AppendLine(@"<td valign=""top"">Total Tasks</td>");
                sb.AppendLine(@"<td valign=""top""><strong>" + dcmaTool.numTotalTasks() + "</strong></td>");
                sb.AppendLine(@"<td valign=""top"">Non-summary, non-subproject, non-LOE, non-milestone.</td>");
                sb.AppendLine(@"</tr>");

                sb.AppendLine(@"<tr>");
                sb.AppendLine(@"<td valign=""top"">Complete Tasks</td>");
                sb.AppendLine(@"<td valign=""top""><strong>" + dcmaTool.numCompleteTasks() + "</strong></td>");
                sb.AppendLine(@"<td valign=""top"">Of Total Tasks, tasks that are 100% complete.</td>");
                sb.AppendLine(@"</tr>");

                sb.AppendLine(@"<tr>");
                sb.AppendLine(@"<td valign=""top"">Incomplete Tasks</td>");
                sb.AppendLine(@"<td valign=""top""><strong>" + dcmaTool.numIncompleteTasks() + "</strong></td>");
                sb.AppendLine(@"<td valign=""top"">Of Total Tasks, tasks that are not 100% complete.</td>");
                sb.AppendLine(@"</tr>");

                sb.AppendLine(@"<tr>");
                sb.AppendLine(@"<td valign=""top"">Baselined as Complete Tasks</td>");
                sb.AppendLine(@"<td valign=""top""><strong>" + dcmaTool.numBaselineTasks() + "</strong></td>");
                sb.AppendLine(@"<td valign=""top"">Of Total Tasks, tasks that are baselined to finish on or before the status date.</td>");
                sb.AppendLine(@"</tr>");

                sb.AppendLine(@"<tr>");
                sb.AppendLine(@"<td valign=""top"">Relationship Count</td>");
                sb.AppendLine(@"<td valign=""top""><strong>" + dcmaTool.numTotalLinks() + "</strong></td>");
                sb.AppendLine(@"<td valign=""top"">Of Total Tasks that are incomplete, the number of dependencies between tasks.</td>");
                sb.AppendLine(@"</tr>");

                sb.AppendLine(@"</table>");

                sb.AppendLine(@"<a name=""ml"">");
                sb.AppendLine(@"<h2>1. Missing Logic</h2>");
                sb.AppendLine(@"This metric helps you see how well the tasks in the schedule are linked together.  A schedule with more than 5% of its tasks missing predecessors or successors may indicate problems with its logic.<p>");
                sb.AppendLine(@"The links should be examined to make sure that they make sense.<p>");
                sb.AppendLine(@"Score: ");

                // Example: a score of 6.25 prints as 6.25% in red; exactly 5.00 stays green,
                // because the test is strictly greater than 5. The f2 format always shows two
                // decimals.
                score = dcmaTool.MissingLogicScore;
                isScoreApplicable = (score > 5.0f);
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2"));
                sb.AppendLine(@"%</span>");
                sb.AppendLine(@"<p>");

                // The task link jumps to the mltasks anchor in the Flagged Tasks section, which is
                // written only when this same list is non-empty. The data: link carries metric
                // code 1, which WebBrowserResults_Navigating maps back to MissingLogicTasks.
                if (dcmaTool.MissingLogicTasks.Count > 0)
                {
                    sb.Append(@"Missing Logic: <a href=""#mltasks"">" + dcmaTool.MissingLogicTasks.Count);
                    // The plural is chosen from the count: 1 gives "1 Task", 3 gives "3 Tasks".
                    sb.AppendLine(" Task" + (dcmaTool.MissingLogicTasks.Count == 1 ? string.Empty : "s") + @"</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,1"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("Missing Logic: 0 Tasks");
                }

                sb.AppendLine(@"<a name=""haveleads"" />");
                sb.AppendLine(@"<h2>2. Have Leads (Negative Lag)</h2>");
                sb.AppendLine(@"Having leads (negative lag) in a schedule makes it harder to analyze the critical path, distorts the total float in a schedule, and may cause resource conflicts. For these reasons, using leads in a schedule is not encouraged and the goal is 0%.<p>");

                sb.AppendLine(@"Score: ");
                // Leads differ from the other sections: colour and the zero branch use
                // numTotalLeads, a link count, while the link text shows how many tasks are in
                // HaveLeadTasks. Any lead at all makes the section red.
                var leadTasksCount = dcmaTool.HaveLeadTasks.Count;
                tasksCount = dcmaTool.numTotalLeads();
                isScoreApplicable = (tasksCount > 0);
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                // The printed value is the link count followed by the percentage in brackets, for
                // example "2 (1.50%)".
                sb.Append(tasksCount + " (");
                score = dcmaTool.HaveLeadScore;
                sb.Append(score.ToString("f2"));
                sb.Append("%)");

                sb.AppendLine(@"</span><p>");

                if (tasksCount == 0)
                {
                    sb.AppendLine("Have Leads: 0 links");
                }
                else
                {
                    sb.Append(@"Have Leads: <a href=""#haveleadtasks"">" + leadTasksCount);
                    sb.AppendLine(" Task" + (leadTasksCount == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,2"">Filter in Project</a>");
                }

                sb.AppendLine(@"<a name=""havelags"" />");
                sb.AppendLine(@"<h2>3. Have Lags</h2>");
                sb.AppendLine(@"Having lags in a schedule makes it harder to analyze the critical path and can be used to manipulate float or constrain the schedule.  The goal is 5% or less.<p>");
                sb.AppendLine(@"Score: ");

                // Lags also print the link count with the percentage, but here the colour follows
                // the score: red only above 5%, so a few lags can still be green.
                var lagTasksCount = dcmaTool.HaveLagTasks.Count;
                tasksCount = dcmaTool.numTotalLags();
                score = dcmaTool.HaveLagScore;
                isScoreApplicable = score > 5;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(tasksCount + " (");
                sb.Append(score.ToString("f2"));
                sb.AppendLine(@"%)</span>");
                sb.AppendLine(@"<p>");

                // The zero branch depends on the link count, while the task link text uses the
                // number of tasks in HaveLagTasks.
                if (tasksCount == 0)
                {
                    sb.AppendLine("Have Lags: 0 Links");
                }
                else
                {
                    sb.Append(@"Have Lags: <a href=""#havelagtasks"">" + lagTasksCount);
                    sb.AppendLine(" Task" + (lagTasksCount == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,3"">Filter in Project</a>");
                }

                sb.AppendLine(@"<a name=""reltypes"" />");
                sb.AppendLine(@"<h2>4. Relationship Types</h2>");
                sb.AppendLine(@"The Finish-to-Start relationship should account for at least 90% of the links ");
                sb.AppendLine(@"between tasks.  Finish-to-Finish and Start-to-Start relationships should be used sparingly (goal: < 10% combined). ");
                sb.AppendLine(@"Start-to-Finish relationship types should only be used with good justification (goal: 0%).<p>");
                sb.AppendLine(@"Scores:<p>");

                // FS needs at least 90% and is red below it; FF and SS share one score cell
                // spanning both rows through rowspan, red above 10; any SF score above 0 is red.
                // getLinksByType is called with each two-letter code.
                sb.AppendLine(@"<table border=""1"" cellspacing=""0"" cellpadding=""2"">");
                sb.AppendLine(@"<tr>");
                sb.AppendLine(@"<td align=""left"" valign=""middle"">FS Links</td>");
                sb.AppendLine(@"<td align=""right"" valign=""middle"">" + dcmaTool.getLinksByType("FS") + "</td>");
                sb.AppendLine(@"<td align=""right"" valign=""middle"">");

                score = dcmaTool.FSScore;
                // Example: an FS score of 89.99 is red, 90.00 is green.
                isScoreApplicable = score < 90;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2") + "</span></td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align=\"left\" valign=\"middle\">FF Links</td>");
                sb.Append("<td align=\"right\" valign=\"middle\">" + dcmaTool.getLinksByType("FF") + "</td>");
                // This cell spans the FF and SS rows, so the SS row below writes only two cells.
                sb.Append("<td rowspan=\"2\" align=\"right\" valign=\"middle\">");

                score = dcmaTool.FFSSScore;
                isScoreApplicable = score > 10;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2") + "</span></td>");
                sb.Append("</tr>");

                sb.Append("<tr>");
                sb.Append("<td align=\"left\" valign=\"middle\">SS Links</td>");
                sb.Append("<td align=\"right\" valign=\"middle\">" + dcmaTool.getLinksByType("SS") + "</td>");
                sb.Append("</tr>");
                // The SF score and class are computed before its row is started; the row below
                // then uses them.
                score = dcmaTool.SFScore;
                isScoreApplicable = score > 0;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";

                sb.AppendLine(@"<tr>");
                sb.AppendLine(@"<td align=""left"" valign=""middle"">SF Links</td>");
                sb.AppendLine(@"<td align=""right"" valign=""middle"">" + dcmaTool.getLinksByType("SF") + "</td>");
                sb.AppendLine(@"<td align=""right"" valign=""middle"">");
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2") + "</span></td>");
                sb.Append("</tr>");

                sb.Append("</table><p>");

                // Relationship-type tasks link to reltypetasks and use metric code 4 for the
                // project filter.
                if (dcmaTool.RelTypeTasks.Count > 0)
                {
                    sb.Append(@"Relationship Type: <a href=""#reltypetasks"">" + dcmaTool.RelTypeTasks.Count);
                    sb.AppendLine(" Task" + (dcmaTool.RelTypeTasks.Count == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,4"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("Relationship Type: 0 Tasks");
                }

                sb.AppendLine(@"<a name=""hc"" />");
                sb.AppendLine(@"<h2>5. Hard Constraints</h2>");
                sb.AppendLine(@"The use of Hard Constraints prevent the schedule from being driven by links and should only be used with good justification.  The number of tasks with hard constraints should not exceed 5%.<p>");
                sb.AppendLine(@"Score: ");

                // Hard constraints follow the same pattern as Missing Logic: red above 5%, a task
                // link and a filter link with code 5.
                score = dcmaTool.HardConstraintScore;
                isScoreApplicable = score > 5;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2"));
                sb.AppendLine(@"%</span>");
                sb.AppendLine(@"<p>");

                if (dcmaTool.HardConstraintTasks.Count > 0)
                {
                    sb.Append(@"Hard Constraints: <a href=""#hctasks"">" + dcmaTool.HardConstraintTasks.Count);
                    sb.AppendLine(" Task" + (dcmaTool.HardConstraintTasks.Count == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,5"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("Hard Constraints: 0 Tasks");
                }

                // The breakdown counts the four constraint types separately through
                // getCountByConstraint and is shown whether or not any task was flagged.
                sb.AppendLine(@"<p>Must Start On: " + dcmaTool.getCountByConstraint(ConstraintType.MSO) + " task(s).<br />");
                sb.AppendLine(@"Must Finish On: " + dcmaTool.getCountByConstraint(ConstraintType.MFO) + " task(s).<br />");
                sb.AppendLine(@"Start No Later Than: " + dcmaTool.getCountByConstraint(ConstraintType.SNLT) + " task(s).<br />");
                sb.AppendLine(@"Finish No Later Than: " + dcmaTool.getCountByConstraint(ConstraintType.FNLT) + " task(s).<br />");

                sb.AppendLine(@"<a name=""hf"" />");
                sb.AppendLine(@"<h2>6. High Float</h2>");
                sb.AppendLine(@"If more than 5% of tasks have float higher than 44 working days, the network might not have the proper logic.<p>");
                sb.AppendLine(@"Score: ");

                // Sections 6 to 8 repeat the pattern: red above 5%, a link to the flagged-task
                // table and a Filter in Project link whose code is the section number.
                score = dcmaTool.HighFloatScore;
                isScoreApplicable = score > 5;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2"));
                sb.AppendLine(@"%</span>");
                sb.AppendLine(@"<p>");

                if (dcmaTool.HighFloatTasks.Count > 0)
                {
                    sb.Append(@"High Float: <a href=""#hftasks"">" + dcmaTool.HighFloatTasks.Count);
                    sb.AppendLine(" Task" + (dcmaTool.HighFloatTasks.Count == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,6"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("High Float: 0 Tasks");
                }

                sb.AppendLine(@"<a name=""nf"" />");
                sb.AppendLine(@"<h2>7. Negative Float</h2>");
                sb.AppendLine(@"If more than 5% of tasks have negative float (less than 0 working days), there should be a corrective action plan to mitigate the negative float.<p>");
                sb.AppendLine(@"Score: ");

                // Negative float uses code 7 and the nftasks anchor.
                score = dcmaTool.NegativeFloatScore;
                isScoreApplicable = score > 5;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2"));
                sb.AppendLine(@"%</span>");
                sb.AppendLine(@"<p>");

                if (dcmaTool.NegativeFloatTasks.Count > 0)
                {
                    sb.Append(@"Negative Float: <a href=""#nftasks"">" + dcmaTool.NegativeFloatTasks.Count);
                    sb.AppendLine(" Task" + (dcmaTool.NegativeFloatTasks.Count == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,7"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("Negative Float: 0 Tasks");
                }

                sb.AppendLine(@"<a name=""hd"" />");
                sb.AppendLine(@"<h2>8. High Duration</h2>");
                sb.AppendLine(@"If more than 5% of tasks have a duration of greater than 44 days, the project may be difficult to manage.  The tasks should be broken up into two or more discrete tasks.<p>");
                sb.AppendLine(@"Score: ");

                // High duration uses code 8 and the hdtasks anchor.
                score = dcmaTool.HighDurationScore;
                isScoreApplicable = score > 5;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2"));
                sb.AppendLine(@"%</span>");
                sb.AppendLine(@"<p>");

                if (dcmaTool.HighDurationTasks.Count > 0)
                {
                    sb.Append(@"High Duration: <a href=""#hdtasks"">" + dcmaTool.HighDurationTasks.Count);
                    sb.AppendLine(" Task" + (dcmaTool.HighDurationTasks.Count == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,8"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("High Duration: 0 Tasks");
                }

                sb.AppendLine(@"<a name=""id"" />");
                sb.AppendLine(@"<h2>9. Invalid Dates</h2>");
                sb.AppendLine(@"Tasks that haven't yet started should not have projected start or finish dates before the status date.  If they do, we know already that they're wrong.  For the same reason, there should not be any actual start dates after the status date. The goal for both metrics is 0%<p>");
                sb.AppendLine(@"Scores:<p>");

                // Invalid dates has two sub-metrics, each coloured by its task count rather than
                // its score, so a single task turns it red. Their codes 9f and 9a let the
                // navigation handler tell forecast from actual dates.
                tasksCount = dcmaTool.InvalidForecastDatesTasks.Count;
                isScoreApplicable = tasksCount > 0;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.AppendLine("Invalid Forecast Dates: ");
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(" (" + dcmaTool.InvalidForecastDatesScore.ToString("f2") + "%)");
                sb.AppendLine("</span>&nbsp;&nbsp;&nbsp;");
                if (tasksCount == 0)
                {
                    // With no tasks a fixed green 0.0% follows the score already printed in
                    // brackets.
                    sb.AppendLine("0 Tasks <span class=\"compliant\">(0.0%)</span>");
                }
                else
                {
                    sb.Append("<a href=\"#ifdtasks\">" + tasksCount + " Task" + (tasksCount == 1 ? string.Empty : "s") + @"</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,9f"">Filter in Project</a>");
                }

                // The same locals are reused for the actual-dates sub-metric, so nothing from the
                // forecast part carries over.
                tasksCount = dcmaTool.InvalidActualDatesTasks.Count;
                isScoreApplicable = tasksCount > 0;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";

                sb.AppendLine(@"<br />Invalid Actual Dates: ");
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(" (" + dcmaTool.InvalidActualDatesScore.ToString("f2") + "%)");
                sb.AppendLine("</span>&nbsp;&nbsp;&nbsp;");

                if (tasksCount == 0)
                {
                    sb.AppendLine("0 Tasks <span class=\"compliant\">(0.0%)</span>");
                }
                else
                {
                    sb.Append("<a href=\"#iadtasks\">" + tasksCount + " Task" + (tasksCount == 1 ? string.Empty : "s") + @"</a>");
                    // The paragraph tag is appended only in the branch with tasks.
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,9a"">Filter in Project</a><p>");
                }

                sb.AppendLine(@"<a name=""nar"" />");
                sb.AppendLine(@"<h2>10. No Assigned Resources</h2>");
                sb.AppendLine(@"Tasks that have at least one day of duration should have baseline work and/or cost assigned.  Otherwise, cost projections for the project will not be valid.  The goal is 0%.<p>");
                sb.AppendLine(@"Score: ");

                // No Assigned Resources is also coloured by count: any flagged task is red
                // whatever the percentage.
                tasksCount = dcmaTool.NoAssignedResourcesTasks.Count;
                score = dcmaTool.NoAssignedResourcesScore;
                isScoreApplicable = tasksCount > 0;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2"));
                sb.AppendLine(@"%</span>");
                sb.AppendLine(@"<p>");

                if (tasksCount > 0)
                {
                    sb.Append(@"No Assigned Resources: <a href=""#nartasks"">" + tasksCount);
                    sb.AppendLine(" Task" + (tasksCount == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,10"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("No Assigned Resources: 0 Tasks");
                }

                sb.AppendLine(@"<a name=""mt"" />");
                sb.AppendLine(@"<h2>11. Missed Tasks</h2>");
                sb.AppendLine(@"If more than 5% of tasks were missed, the schedule is not adequately meeting the baseline plan. Missed tasks are indicated with a Finish Variance greater than 0.<p>");
                sb.AppendLine(@"Score: ");

                // Missed tasks are red above 5% and use code 11 and the mtasks anchor.
                score = dcmaTool.MissedTasksScore;
                isScoreApplicable = score > 5;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f2"));
                sb.AppendLine(@"%</span>");
                sb.AppendLine(@"<p>");

                if (dcmaTool.MissedTasks.Count > 0)
                {
                    sb.Append(@"Missed Tasks: <a href=""#mtasks"">" + dcmaTool.MissedTasks.Count);
                    sb.AppendLine(" Task" + (dcmaTool.MissedTasks.Count == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,11"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("Missed Tasks: 0 Tasks");
                }

                // The critical path test is fixed instruction text; no DCMATool value appears in
                // it.
                sb.AppendLine(@"<a name=""cpt"" />");
                sb.AppendLine(@"<h2>12. Critical Path Test</h2>");
                sb.AppendLine(@"This test must be run manually, using instructions shown below.<p>");
                sb.AppendLine(@"The purpose of the test is to check the integrity of the critical path by ");
                sb.AppendLine(@"making sure a delay introduced into the path has the appropriate impact on ");
                sb.AppendLine(@"the end date.<p>");
                sb.AppendLine(@"<strong>Instructions:<br></strong>");
                sb.AppendLine(@"<ol>");
                sb.AppendLine(@"<li>Use the Trace Tool to calculate the longest chain of tasks from the ");
                sb.AppendLine(@"status date to the project completion date (or a major project milestone.</li>");
                sb.AppendLine(@"<li>Make a note of the Early Finish date of the task at the end of the longest path.</li>");
                sb.AppendLine(@"<li><i>On a copy of the project schedule</i>, select a task at the beginning ");
                sb.AppendLine(@"of the longest path and add 600 days to the Remaining Duration.</li>");
                sb.AppendLine(@"<li>Compare the new value of the Early Finish date on the last task in the longest path and ");
                sb.AppendLine(@"verify that it slipped by 600 days.</li>");
                sb.AppendLine(@"</ol>");
                sb.AppendLine(@"If the task slipped by 600 days, the critical path is sound and this test passes.  If it did not slip by 600 days,");
                sb.AppendLine(@"it is likely that there are one or more problems affecting the integrity of the critical path. ");

                sb.AppendLine(@"<a name=""cpli"" />");
                sb.AppendLine(@"<h2>13. Critical Path Length Index (CPLI)</h2>");
                sb.AppendLine(@"The CPLI gives you an indicator on the likelihood of completing the schedule on time.  ");
                sb.AppendLine(@"It is the critical path length plus the float divided by the critical path length.");
                sb.AppendLine(@"The method of calculating the critical path length as recommended by DCMA is to insert a new ""dummy"" task ");
                sb.AppendLine(@"that extends until the latest critical finish date and using the duration of that task.");
                sb.AppendLine(@"The goal is to have a CPLI of 0.95 or greater.");
                sb.AppendLine(@"<p>");
                // The latest finish date and the task that owns it come from dcmaTool; the task
                // name is HTML-encoded and the date written as month/day/year.
                sb.AppendLine("Latest Finish Date: " + dcmaTool.LatestFinish.ToString("MM/dd/yyyy") + @"<br>");
                sb.AppendLine("Task With Latest Finish Date: " + System.Net.WebUtility.HtmlEncode(dcmaTool.LatestFinishTask.Name) + @"<br>");

                var cpliLengthInDays = dcmaTool.CpliLengthInDays;
                var cpliFloatInDays = dcmaTool.CpliFloatInDays;
                // Length is shown with two decimals and float with three, both in days.
                sb.AppendLine("Critical Path Length: " + cpliLengthInDays.ToString("f2") + @" days<br>");
                sb.AppendLine("Total Float: " + cpliFloatInDays.ToString("f3") + @" days<p>");

                sb.AppendLine("CPLI: ");
                // Three outcomes: a positive CpliLength prints the score to six decimals, red
                // below 0.95; a CpliScore of -1 prints CPLIErrorText as the reason; anything else
                // prints only the fixed message. Example: 0.948 is red, 0.950000 is green.
                if (dcmaTool.CpliLength > 0)
                {
                    score = dcmaTool.CpliScore;
                    isScoreApplicable = score < 0.95f;
                    btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                    sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                    sb.Append(score.ToString("f6"));
                    sb.AppendLine("</span>");
                    sb.AppendLine(@"<p>");
                }
                else if (dcmaTool.CpliScore == -1)
                {
                    sb.AppendLine("could not be calculated." + @"<p>" + dcmaTool.CPLIErrorText + @"</p>");
                }
                else
                {
                    sb.AppendLine("could not be calculated.");
                }

                sb.AppendLine(@"<a name=""bei"" />");
                sb.AppendLine(@"<h2>14. Baseline Execution Index (BEI)</h2>");
                sb.AppendLine(@"The Baseline Execution Index measures the tasks that were completed as a percentage of the tasks that <i>should have</i> been completed per the original (baseline) plan. The goal is to have a BEI of 0.95 or greater.<p>");
                sb.AppendLine(@"Scores: <p>");
                sb.AppendLine(@"Tasks that Finished / Tasks That Should Have Finished: ");
                // Both BEI variants use the 0.95 threshold and three decimals; the traditional and
                // revised task lists get separate links with codes 14t and 14r.
                score = dcmaTool.TraditionalBEIScore;
                isScoreApplicable = score < 0.95f;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f3"));
                sb.AppendLine(@"</span>");

                sb.AppendLine(@"<br />");
                sb.AppendLine(@"Revised formula, penalizing for no Baseline Finish: ");
                // The revised score is computed by DCMATool; only its value and colour are handled
                // here.
                score = dcmaTool.RevisedBEIScore;
                isScoreApplicable = score < 0.95f;
                btnClass = isScoreApplicable ? "noncompliant" : "compliant";
                sb.Append(string.Format("<span class=\"{0}\">", btnClass));
                sb.Append(score.ToString("f3"));
                sb.AppendLine(@"</span>");
                sb.AppendLine(@"<p>");

                if (dcmaTool.TraditionalBEITasks.Count > 0)
                {
                    sb.Append(@"Baseline Execution Index (BEI): <a href=""#traditionalbeitasks"">" + dcmaTool.TraditionalBEITasks.Count);
                    sb.AppendLine(" Task" + (dcmaTool.TraditionalBEITasks.Count == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,14t"">Filter in Project</a><br />");
                }
                else
                {
                    sb.AppendLine("Baseline Execution Index (BEI): 0 Tasks<br />");
                }

                if (dcmaTool.RevisedBEITasks.Count > 0)
                {
                    sb.Append(@"Revised Baseline Execution Index (BEI): <a href=""#revisedbeitasks"">" + dcmaTool.RevisedBEITasks.Count);
                    sb.AppendLine(" Task" + (dcmaTool.RevisedBEITasks.Count == 1 ? string.Empty : "s") + "</a>");
                    sb.AppendLine(@"&nbsp;&nbsp;&nbsp;<a href=""data:text/html;charset=utf-8,14r"">Filter in Project</a>");
                }
                else
                {
                    sb.AppendLine("Revised Baseline Execution Index (BEI): 0 Tasks");
                }

                // The Flagged Tasks section follows the metric order and writes each anchor only
                // when its list has tasks, matching the task links above; drawTable renders each
                // list.
                sb.AppendLine(@"<h2 class=""style2"">Flagged Tasks</h2>");

                if (dcmaTool.MissingLogicTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""mltasks""><strong>Missing Logic:</strong></p>");
                    drawTable(sb, dcmaTool.MissingLogicTasks);
                }

                if (dcmaTool.HaveLeadTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""haveleadtasks""><strong>Have Leads (Negative Lag):</strong></p>");
                    drawTable(sb, dcmaTool.HaveLeadTasks);
                }

                if (dcmaTool.HaveLagTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""havelagtasks""><strong>Have Lags:</strong></p>");
                    drawTable(sb, dcmaTool.HaveLagTasks);
                }

                if (dcmaTool.RelTypeTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""reltypetasks""><strong>Relationship Type:</strong></p>");
                    drawTable(sb, dcmaTool.RelTypeTasks);
                }
                if (dcmaTool.HardConstraintTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""hctasks""><strong>Hard Constraint:</strong></p>");
                    drawTable(sb, dcmaTool.HardConstraintTasks);
                }

                if (dcmaTool.HighFloatTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""hftasks""><strong>High Float:</strong></p>");
                    drawTable(sb, dcmaTool.HighFloatTasks);
                }

                if (dcmaTool.NegativeFloatTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""nftasks""><strong>Negative Float:</strong></p>");
                    drawTable(sb, dcmaTool.NegativeFloatTasks);
                }

                if (dcmaTool.HighDurationTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""hdtasks""><strong>High Duration:</strong></p>");
                    drawTable(sb, dcmaTool.HighDurationTasks);
                }

                if (dcmaTool.InvalidForecastDatesTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""ifdtasks""><strong>Invalid Forecast Dates:</strong></p>");
                    drawTable(sb, dcmaTool.InvalidForecastDatesTasks);
                }

                if (dcmaTool.InvalidActualDatesTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""iadtasks""><strong>Invalid Actual Dates:</strong></p>");
                    drawTable(sb, dcmaTool.InvalidActualDatesTasks);
                }

                if (dcmaTool.NoAssignedResourcesTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""nartasks""><strong>No Assigned Resources:</strong></p>");
                    drawTable(sb, dcmaTool.NoAssignedResourcesTasks);
                }

                if (dcmaTool.MissedTasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""mtasks""><strong>Missed Tasks:</strong></p>");
                    drawTable(sb, dcmaTool.MissedTasks);
                }

                if (dcmaTool.TraditionalBEITasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""traditionalbeitasks""><strong>Baseline Execution Index (BEI) Tasks:</strong></p>");
                    drawTable(sb, dcmaTool.TraditionalBEITasks);
                }

                if (dcmaTool.RevisedBEITasks.Count > 0)
                {
                    sb.AppendLine(@"<p><a name=""revisedbeitasks""><strong>Revised Baseline Execution Index (BEI) Tasks:</strong></p>");
                    drawTable(sb, dcmaTool.RevisedBEITasks);
                }
            }

            // These closing tags end the main column, the container and the page, and are written
            // whether or not there was data.
            sb.AppendLine(@"<p><br class=""clearfloat"" />");
            sb.AppendLine(@"</div>");
            sb.AppendLine(@"</div>");
            sb.AppendLine(@"</BODY>");
            sb.AppendLine(@"</HTML>");

            // The file name is fixed, so each analysis overwrites the previous report in the same
            // folder.
            var path = printFolder + "\\14ptAssessment.html";
            using (var output = new StreamWriter(path))
            {
                try
                {
                    // The whole StringBuilder is written in one call; a write failure shows a
                    // message and returns before the browser is pointed at the file and before
                    // Print and Copy are enabled.
                    output.WriteLine(sb);
                }
                catch (Exception)
                {
                    MessageBox.Show("Could not write to the 14 Point Assessment results file.");
                    return;
                }
            }

            // Loading by file path gives the page an address containing .html, which is the kind
            // of non-data address WebBrowserResults_Navigating lets through.
            WebBrowserResults.Source = new Uri(path);
            buttonPrint.IsEnabled = true;
            buttonCopyToClipboard.IsEnabled = true;
        }

        /// <summary>
        /// Draws the table in the HTML given the arguments passed
        /// </summary>
        /// <param name="sb">string builder to add output</param>
        /// <param name="tasks">The tasks to display</param>
        private void drawTable(StringBuilder sb, Dictionary<string, IBelrovelTask> tasks)
        {
            // Each flagged-task table has the same four columns: name, ID, UID and finish date.
            sb.AppendLine(@"<table width=""90%"" border=""1"" cellspacing=""0"" cellpadding=""4"">");
            sb.AppendLine(@"<tr><td><strong>Task</strong></td><td align=""center""><strong>ID</strong></td><td align=""center""><strong>UID</strong></td><td><strong>Finish</strong></td></tr>");
            // One row per dictionary value; the keys are not printed, but they are the IDs the
            // navigation handler passes to the task filter. Task names are HTML-encoded, ID and
            // UniqueID are written as they are.
            foreach (var task in tasks.Values)
            {
                sb.AppendLine(@"<tr>");
                sb.AppendLine("<td>" + System.Net.WebUtility.HtmlEncode(task.Name) + "</td>");
                sb.AppendLine(@"<td align=""center"">" + task.ID + "</td>");
                sb.AppendLine(@"<td align=""center"">" + task.UniqueID + "</td>");
                var date = task.Finish;
                // The finish date uses the same month/day/year pattern as the latest finish date
                // in the CPLI section.
                sb.AppendLine("<td>" + date.ToString("MM/dd/yyyy") + "</td>");
                sb.AppendLine(@"</tr>");
            }

            sb.AppendLine(@"</table>");
        }

        /// <summary>
        /// Called when Print button is clicked.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            // Runs the printPage script in the generated page, so it works only after
            // DisplayResults has loaded the report, which is also when this button is enabled.
            this.WebBrowserResults.InvokeScript("printPage");
        }

        /// <summary>
        /// Called when CopyToClipboard button is clicked.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void buttonCopyToClipboard_Click(object sender, RoutedEventArgs e)
        {
            // Runs copy_to_clipboard in the page, which selects the whole document, copies it and
            // clears the selection.
            this.WebBrowserResults.InvokeScript("copy_to_clipboard");
        }

        /// <summary>
        /// Called when Help button is clicked.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The help file path is resolved by Win32Helper; any failure is written to the log
                // and is not shown to the user.
                var file = Win32Helper.GetLocalPath(@"help\tools\14ptassessment\default.htm");
                System.Windows.Forms.Help.ShowHelp(null, file);
            }
            catch (Exception ex)
            {
                log.WriteLogLine(LogType.Error, "Exception in ButtonHelp_Click");
                log.WriteLogLine(LogType.Error, ex.Message);
                log.WriteLogLine(LogType.Error, ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves the settings when dialog closed.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The control's current history replaces the stored list and is saved, so the next
            // opening starts from it in Window_Loaded.
            Properties.Settings.Default.DCMAHistory = new ProjectHistoryList { HistoryItems = this.projectHistoryControl.GetMRU() };
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Radio button not identified clicked.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void radioButtonLOENotIdentified_Click(object sender, RoutedEventArgs e)
        {
            // Each LOE option's click handler only re-runs UpdateControls, so the matching combo
            // box becomes the only one enabled.
            this.UpdateControls();
        }

        /// <summary>
        /// Handles the Click event of the radioButtonLOECustomFlag control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void radioButtonLOECustomFlag_Click(object sender, RoutedEventArgs e)
        {
            this.UpdateControls();
        }

        /// <summary>
        /// Handles the Click event of the radioButtonLOECustomTextField control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void radioButtonLOECustomTextField_Click(object sender, RoutedEventArgs e)
        {
            this.UpdateControls();
        }

        /// <summary>
        /// Handles the Click event of the radioButtonLOEFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void radioButtonLOEFilter_Click(object sender, RoutedEventArgs e)
        {
            this.UpdateControls();
        }

        /// <summary>
        /// Handles the Navigating event of the WebBrowserResults control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NavigatingCancelEventArgs"/> instance containing the event data.</param>
        private void WebBrowserResults_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Every navigation of the results browser passes through here. A null target is
            // allowed, which is what a failed or cancelled run uses.
            this.log.WriteLogLine(LogType.Verbose, "14pt Analysis: Navigation requested");
            if (e.Uri == null)
            {
                this.log.WriteLogLine(LogType.Verbose, "14pt Analysis: e.Uri is null");
                e.Cancel = false;
                return;
            }

            var uri = e.Uri;
            var url = uri.OriginalString;
            
            this.log.WriteLogLine(LogType.Verbose, "uri.OriginalString: " + url);

            // Anything that is neither a data: URL nor an address containing .html is refused, so
            // links to other pages do not open in the results browser.
            if (!url.StartsWith("data") && !url.Contains(".html"))
            {
                this.log.WriteLogLine(LogType.Verbose, "this is not a good Url, does not start with data and does not contain .html");
                e.Cancel = true;
                return;
            }

            // Addresses containing .html, such as the report file loaded by DisplayResults,
            // navigate normally.
            if (!url.StartsWith("data"))
            {
                this.log.WriteLogLine(LogType.Verbose, "does not start with data, so allow navigation to proceed as normal.");
                e.Cancel = false;
                return;
            }
            
            // The metric code follows the 29-character prefix data:text/html;charset=utf-8, that
            // every Filter in Project link uses. Example: data:text/html;charset=utf-8,9f yields
            // 9f, the invalid forecast dates code.
            var metric = url.Substring(29);
            this.log.WriteLogLine(LogType.Verbose, "Metric: " + metric);            
            
            List<string> uids;
            // Each code picks one DCMATool task dictionary and its keys become the ID list; an
            // unknown code gives an empty list, which is still passed to the filter.
            switch (metric)
            {
                case "1":
                    uids = this.dcmaTool.MissingLogicTasks.Select(p => p.Key).ToList();
                    break;
                case "2":
                    uids = this.dcmaTool.HaveLeadTasks.Select(p => p.Key).ToList();
                    break;
                case "3":
                    uids = this.dcmaTool.HaveLagTasks.Select(p => p.Key).ToList();
                    break;
                case "4":
                    uids = this.dcmaTool.RelTypeTasks.Select(p => p.Key).ToList();
                    break;
                case "5":
                    uids = this.dcmaTool.HardConstraintTasks.Select(p => p.Key).ToList();
                    break;
                case "6":
                    uids = this.dcmaTool.HighFloatTasks.Select(p => p.Key).ToList();
                    break;
                case "7":
                    uids = this.dcmaTool.NegativeFloatTasks.Select(p => p.Key).ToList();
                    break;
                case "8":
                    uids = this.dcmaTool.HighDurationTasks.Select(p => p.Key).ToList();
                    break;
                case "9f":
                    uids = this.dcmaTool.InvalidForecastDatesTasks.Select(p => p.Key).ToList();
                    break;
                case "9a":
                    uids = this.dcmaTool.InvalidActualDatesTasks.Select(p => p.Key).ToList();
                    break;
                case "10":
                    uids = this.dcmaTool.NoAssignedResourcesTasks.Select(p => p.Key).ToList();
                    break;
                case "11":
                    uids = this.dcmaTool.MissedTasks.Select(p => p.Key).ToList();
                    break;
                case "14t":
                    uids = this.dcmaTool.TraditionalBEITasks.Select(p => p.Key).ToList();
                    break;
                case "14r":
                    uids = this.dcmaTool.RevisedBEITasks.Select(p => p.Key).ToList();
                    break;
                default:
                    uids = new List<string>();
                    break;
            }

            // The filter goes to the first task provider in the plugin list, not to the provider
            // looked up in BuildLOEFields.
            var taskProviderList = TaskProviderPluginManager.Instance.GetTaskProviderList();
            try
            {
                this.Cursor = Cursors.Wait;
                this.log.WriteLogLine(LogType.Verbose, "14 pt Analysis: Performing filter on tasks");
                // Navigation is cancelled after the filter call so the browser keeps showing the
                // report instead of opening the data: page.
                taskProviderList[0].PerformFilterOnTasks(uids);
                e.Cancel = true;
            }
            finally
            {
                // The arrow cursor comes back in finally, even if the filter call throws.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Handles the Checked event of the radioButtonDateRange control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void radioButtonDateRange_Checked(object sender, RoutedEventArgs e)
        {
            // A chosen date range with no end date gets today's date, so buttonAnalyze_Click reads
            // a real date instead of falling back to DateTime.MaxValue.
            if (!this.dateTimePickerDPPTo.Value.HasValue)
            {
                this.dateTimePickerDPPTo.Value = DateTime.Today;
            }
        }

        /// <summary>
        /// Handles the Checked event of the radioButtonLOECustomFlag control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void radioButtonLOECustomFlag_Checked(object sender, RoutedEventArgs e)
        {
            // Choosing the flag option selects the first flag field if none is selected, so
            // buttonAnalyze_Click finds a SelectedItem to read the field name from.
            if (this.comboBoxLOEFlagField.SelectedIndex < 0)
            {
                this.comboBoxLOEFlagField.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the Checked event of the radioButtonLOECustomTextField control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void radioButtonLOECustomTextField_Checked(object sender, RoutedEventArgs e)
        {
            // The same rule applies to the text field combo, whose selection buttonAnalyze_Click
            // reads for the text-field mapping.
            if (this.comboBoxLOETextFieldName.SelectedIndex < 0)
            {
                this.comboBoxLOETextFieldName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the Checked event of the radioButtonLOEFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void radioButtonLOEFilter_Checked(object sender, RoutedEventArgs e)
        {
            // The filter combo also gets its first entry, which becomes the filter name sent in
            // DCMASettings.
            if (this.comboBoxLOEFilterName.SelectedIndex < 0)
            {
                this.comboBoxLOEFilterName.SelectedIndex = 0;
            }
        }

        #endregion
    }
}
