namespace SPA.Tools.dcma
{
    using Microsoft.Office.Interop.MSProject;
    using pculib;
    using SAL;
    using SPAInternal;
    using SPAInternal.Objects;
    using SPACommon;
    using SPACommon.Extensions;
    using SPACommon.Objects;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;

    /// <summary>
    ///  DCMATool class represents the 14 Point Assessment that needs to be carried out before 
    ///  analyzing a schedule. It contains methods meant for scheduling parametes analysis.
    /// </summary>
    internal class DCMATool
    {
        /// <summary>
        /// The list of messages that gets generated with all relevant
        /// information.
        /// </summary>
        private List<string> messages;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of total tasks.
        /// </summary>
        private Dictionary<string, IBelrovelTask> totalTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of  complete tasks.
        /// </summary>
        private Dictionary<string, IBelrovelTask> completeTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of incomplete tasks.
        /// </summary>
        private Dictionary<string, IBelrovelTask> incompleteTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks completed as baseline.
        /// </summary>
        private Dictionary<string, IBelrovelTask> baselinedAsCompleteTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that are missing logic.
        /// </summary>
        private Dictionary<string, IBelrovelTask> missingLogicTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have leads.
        /// </summary>
        private Dictionary<string, IBelrovelTask> haveLeadTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have Lags.
        /// </summary>
        private Dictionary<string, IBelrovelTask> haveLagTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have relation type.
        /// </summary>
        private Dictionary<string, IBelrovelTask> relTypeTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have hard constraint.
        /// </summary>
        private Dictionary<string, IBelrovelTask> hardConstraintTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have high float.
        /// </summary>
        private Dictionary<string, IBelrovelTask> highFloatTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have negative float.
        /// </summary>
        private Dictionary<string, IBelrovelTask> negativeFloatTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have high duration.
        /// </summary>
        private Dictionary<string, IBelrovelTask> highDurationTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have invalid forecasting dates.
        /// </summary>
        private Dictionary<string, IBelrovelTask> invalidForecastDatesTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have invalid actual dates.
        /// </summary>
        private Dictionary<string, IBelrovelTask> invalidActualDatesTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have zero resource.
        /// </summary>
        private Dictionary<string, IBelrovelTask> noAssignedResourcesTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks that have missed.
        /// </summary>
        private Dictionary<string, IBelrovelTask> missedTasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks of traditional BIEScore.
        /// </summary>
        private Dictionary<string, IBelrovelTask> traditionalBEITasks;

        /// <summary>
        /// The dictionary of IBelrovelTask that keeps track of tasks of real BIEScore.
        /// </summary>
        private Dictionary<string, IBelrovelTask> revisedBEITasks;

        /// <summary>
        /// The fslinks.
        /// </summary>
        private int fslinks;

        /// <summary>
        /// The fflinks.
        /// </summary>
        private int fflinks;

        /// <summary>
        /// The sflinks.
        /// </summary>
        private int sflinks;

        /// <summary>
        /// The sslinks.
        /// </summary>
        private int sslinks;

        /// <summary>
        /// The number of total links.
        /// </summary>
        private int totalLinks;

        /// <summary>
        /// The number of total leads.
        /// </summary>
        private int totalLeads;

        /// <summary>
        /// The number of total lags.
        /// </summary>
        private int totalLags;

        /// <summary>
        /// The MFO task count.
        /// </summary>
        private int mfotasks;

        /// <summary>
        /// The MSO task count.
        /// </summary>
        private int msotasks;

        /// <summary>
        /// The SNLT task count.
        /// </summary>
        private int snlttasks;

        /// <summary>
        /// The FNLT task count.
        /// </summary>
        private int fnlttasks;

        /// <summary>
        /// The score for missing logic threshold.
        /// </summary>
        private float missingLogicScore;

        /// <summary>
        /// The score for have lag threshold.
        /// </summary>
        private float haveLagScore;

        /// <summary>
        /// The score for have lead threshold.
        /// </summary>
        private float haveLeadScore;

        /// <summary>
        /// The score for hardconstraint  threshold.
        /// </summary>
        private float hardConstraintScore;

        /// <summary>
        /// The score for high float threshold.
        /// </summary>
        private float highFloatScore;

        /// <summary>
        /// The score for negative float threshold.
        /// </summary>
        private float negativeFloatScore;

        /// <summary>
        /// The score for high duration threshold.
        /// </summary>
        private float highDurationScore;

        /// <summary>
        /// The score for invalid forecast dates threshold.
        /// </summary>
        private float invalidForecastDatesScore;

        /// <summary>
        /// The score for invalid actual dates threshold.
        /// </summary>
        private float invalidActualDatesScore;

        /// <summary>
        /// The score for no assigned resources threshold.
        /// </summary>
        private float noAssignedResourcesScore;

        /// <summary>
        /// The score for missed tasks threshold.
        /// </summary>
        private float missedTasksScore;

        /// <summary>
        ///  The score for traditional BIEompletedasbaseline threshold.
        /// </summary>
        private float traditionalBEIScore;

        /// <summary>
        /// The score for real BIEompletedasbaseline threshold.
        /// </summary>
        private float revisedBEIScore;

        /// <summary>
        /// The score for FS relation intregrity threshold.
        /// </summary>
        private float fsScore;

        /// <summary>
        /// The score for FF/SS relation intregrity threshold.
        /// </summary>
        private float ffssScore;

        /// <summary>
        /// The score for SF relation intregrity threshold.
        /// </summary>
        private float sfScore;

        /// <summary>
        /// The score for CPLI.
        /// </summary>
        private float cpliScore;

        /// <summary>
        /// The length of CPLI float.
        /// </summary>
        private int cpliFloat;

        /// <summary>
        /// The length of CPLI length.
        /// </summary>
        private int cpliLength;

        /// <summary>
        /// The progress amount completed so far.
        /// </summary>
        private int amountCompleted;

        /// <summary>
        /// The application data folder.
        /// </summary>
        private string appDataFolder;

        /// <summary>
        /// This task placeholder holds latestfinishtask info.
        /// </summary>
        private IBelrovelTask latestFinishTask;

        /// <summary>
        /// The current project information.
        /// </summary>
        private ProjectInformation projectInformation;

        /// <summary>
        /// List of tasks parsed from the current project file.
        /// </summary>
        private List<IBelrovelTask> tasks;

        /// <summary>
        /// Used in reporting progress to support threaded operations.
        /// </summary>
        private BackgroundWorkerEx worker;

        /// <summary>
        /// Used in controlling the operation of the class
        /// </summary>
        private DCMASettings settings;

        /// <summary>
        /// The filtered loetasks.
        /// </summary>
        private List<string> filteredLOETasks;

        /// <summary>
        /// The latest finish date.
        /// </summary>
        private DateTime latestFinish = DateTime.MinValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="DCMATool"/> class.
        /// </summary>
        /// <param name="settings">
        /// The option settings for the calculations.
        /// </param>
        /// <param name="worker">
        /// The worker.
        /// </param>
        public DCMATool(DCMASettings settings, BackgroundWorkerEx worker)
        {
            this.settings = settings;
            this.worker = worker;
            this.appDataFolder = settings.ApplicationFolder;
        }

        /// <summary>
        /// Gets the CPLI error text.
        /// </summary>
        public string CPLIErrorText { get; set; }

        /// <summary>
        /// Updates or retrieves the last error that was encountered.
        /// </summary>
        public string LastError { get; set; }

        /// <summary>
        /// Performs the calculation of the various metrics used for the 14 point assessment.
        /// </summary>
        /// <returns>
        /// The calculate.
        /// </returns>
        public bool calculate()
        {
            int badbaselines = 0;
            fslinks = 0;
            fflinks = 0;
            sslinks = 0;
            sflinks = 0;
            mfotasks = 0;
            msotasks = 0;
            snlttasks = 0;
            fnlttasks = 0;
            // minimumtotalslack starts at double.MaxValue so the first qualifying float replaces
            // it.
            DateTime latestfinish = DateTime.MinValue;
            double minimumtotalslack = double.MaxValue;

            // These counters and the collections below are reset so that a second call on the same
            // instance starts from zero.
            this.LastError = string.Empty;
            // make sure any structures we're going to use are reset
            if (this.messages != null) { this.messages.Clear(); } else { this.messages = new System.Collections.Generic.List<string>(); }
            if (this.totalTasks != null) { this.totalTasks.Clear(); } else { this.totalTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.completeTasks != null) { this.completeTasks.Clear(); } else { this.completeTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.incompleteTasks != null) { this.incompleteTasks.Clear(); } else { this.incompleteTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.baselinedAsCompleteTasks != null) { this.baselinedAsCompleteTasks.Clear(); } else { this.baselinedAsCompleteTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.missingLogicTasks != null) { this.missingLogicTasks.Clear(); } else { this.missingLogicTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.haveLeadTasks != null) { this.haveLeadTasks.Clear(); } else { this.haveLeadTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.haveLagTasks != null) { this.haveLagTasks.Clear(); } else { this.haveLagTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.relTypeTasks != null) { this.relTypeTasks.Clear(); } else { this.relTypeTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.hardConstraintTasks != null) { this.hardConstraintTasks.Clear(); } else { this.hardConstraintTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.highFloatTasks != null) { this.highFloatTasks.Clear(); } else { this.highFloatTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.negativeFloatTasks != null) { this.negativeFloatTasks.Clear(); } else { this.negativeFloatTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.highDurationTasks != null) { this.highDurationTasks.Clear(); } else { this.highDurationTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.invalidForecastDatesTasks != null) { this.invalidForecastDatesTasks.Clear(); } else { this.invalidForecastDatesTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.invalidActualDatesTasks != null) { this.invalidActualDatesTasks.Clear(); } else { this.invalidActualDatesTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.noAssignedResourcesTasks != null) { this.noAssignedResourcesTasks.Clear(); } else { this.noAssignedResourcesTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.missedTasks != null) { this.missedTasks.Clear(); } else { this.missedTasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.traditionalBEITasks != null) { this.traditionalBEITasks.Clear(); } else { this.traditionalBEITasks = new Dictionary<string, IBelrovelTask>(); }
            if (this.revisedBEITasks != null) { this.revisedBEITasks.Clear(); } else { this.revisedBEITasks = new Dictionary<string, IBelrovelTask>(); }

            TaskAbstracter tasker = new TaskAbstracter();

            // first, retrieve the project information
           this.UpdateProgress(0, "Retrieving Project Information");
#pragma warning disable 435
#pragma warning disable 472
            this.projectInformation = tasker.GetProjectInformation(this.settings.ProjectItem).Values.FirstOrDefault();
#pragma warning restore 472
#pragma warning restore 435

            // now extract tasks
            tasker.TaskExtractionEvent += this.TaskExtractionUpdate;

            var result = new Dictionary<ExtractedTaskInformation, List<IBelrovelTask>>();
            var projectInformationmap = new Dictionary<string, ProjectInformation>();
            var pilist = new List<ProjectSetItem> { this.settings.ProjectItem };
            if (tasker.ExtractTasks(result, projectInformationmap, pilist))
            {
                this.tasks = result.Values.FirstOrDefault();
            }
            else
            {
                // Extraction errors are joined with spaces into LastError.
                tasker.ErrorList.ForEach(p=> LastError += p +" ");
                return false;
            }

            if (this.settings.LOEMappingRelationship == SPAInternal.MappingRelationship.Filter)
            {
                // The filter result is needed before the task loop, since IsLOETask reads it in
                // Filter mode.
                this.BuildFilteredLOETaskList();
            }

            this.amountCompleted = 10;
            this.UpdateProgress(this.amountCompleted);

            // for the metrics, we need a valid status date - actually, make that two valid dates.  One is the Project Status
            // date, and the second is used as an end-date on a window for planning.
            if (this.projectInformation.StatusDate == DateTime.MinValue)
            {
                this.messages.Add("The project does not have a status date, so the 14 Point Assessment would not be valid.<p>Recommendation: set the status date (in Project Properties) and run the tool again.");
                return false;
            }

            DateTime planningFence;

            // for the planning period, there are basically 3 options - required by the spec.
            bool noPlanningPeriodRequired = this.settings.PlanningPeriod == DetailPlanningPeriod.NoPlanningPeriod;
            bool sixMonths = this.settings.PlanningPeriod == DetailPlanningPeriod.SixMonthsFromStatus;

            // the first is there is no date and we fake it out with null
            if (noPlanningPeriodRequired)
            {
                // MaxValue lets every baseline start pass the isWithinThreshold test.
                planningFence = DateTime.MaxValue;
            }

                // the next is we have 6 months - actually it is "full" months but that is fine(est)
            else if (sixMonths)
            {
                // AddMonths works in calendar months and clamps to the month's last day. Example:
                // 31 August becomes the last day of February.
                planningFence = this.projectInformation.StatusDate.AddMonths(6);
            }

                // and finally, the easy one - we have a planning period end date selected for us by the user.
            else
            {
                planningFence = this.settings.DetailPeriodEndDate;
            }

            // analyze the tasks found.
            this.amountCompleted = 20;
            this.UpdateProgress(this.amountCompleted);
            int taskCounter = 0;
            int totalTaskCount = this.tasks.Count;
            int lastProgress = 0;
            foreach (var task in this.tasks)
            {
                // Cancelling returns false with no message or LastError.
                if (this.worker != null && this.worker.CancellationPending)
                {
                    return false;
                }

                bool takeIt = false;
                bool isIncomplete = false;
                bool baselinedAsComplete = false;
                string linkType = string.Empty;

                // activate and update the progress bar - since we're in "incremental mode", we have to generate percentage ourselves.  try to do this
                // in a smart way that allows the user to know that we're moving but doesn't generate a lot of update traffic.
                taskCounter++;
                decimal percentCalc = ((taskCounter).Percent(totalTaskCount));
                percentCalc = percentCalc * 0.6m;
                int newprogress = ((int)(percentCalc * 100));
                newprogress += 20;
                // Progress is reported only when the integer value changes, which keeps report
                // traffic down on large schedules.
                if (newprogress != lastProgress)
                {
                    this.UpdateProgress(newprogress, string.Format("Analyzing tasks: {0} tasks analyzed so far.", taskCounter));
                    lastProgress = newprogress;
                }

                // ok let's get to work.
                if (task != null && task.Subproject.Length <= 0)
                {
                    #region local variables
                    // you'll want some local variables for this iteration.  Note, we're using Float as a generic, it's "Total Slack" when API provided
                    // or a calculated result for other sources.  This is not guarenteed to be free float, which depends on the PM tool used
                    // and the logic in its CPM engine.
                    bool summary = task.Summary;
                    bool milestone = task.Milestone;
                    int duration = (int)task.Duration;
                    DateTime actualStartDate = task.ActualStart;
                    DateTime earlyStart = task.EarlyStart;
                    DateTime actualFinishDate = task.ActualFinish;
                    bool startMissing = actualStartDate == DateTime.MinValue;
                    DateTime baselineStartDate = task.BaselineStart;
                    DateTime baselineFinishDate = task.BaselineFinish;

                    // simple scheduling metrics
                    double taskFloat = task.TotalSlack;

                    bool isLOEWorkPackage = this.IsLOETask(task);

                    // check to remove summary tasks, milestones, that are 0 duration and with no dates and those tasks that are
                    // LOE
                    if (!summary && duration > 0 && isLOEWorkPackage == false)
                    {
                        takeIt = true;
                        this.totalTasks.Add(task.UniqueID, task);
                    }
                    else
                    {
                        takeIt = false;
                    }

                    if (takeIt)
                    {
                        // A task counts as complete only when it has an actual finish.
                        if (actualFinishDate != DateTime.MinValue)
                        {
                            this.completeTasks.Add(task.UniqueID, task);
                            isIncomplete = false;
                        }
                        else
                        {
                            this.incompleteTasks.Add(task.UniqueID, task);
                            isIncomplete = true;
                        }
                    }

                    // first, look for tasks that don't have the baseline saved - we have to have that.
                    // (these will also be unlucky enough to fail some other tests, potentially).
                    var hasBaselineFinish = false;
                    if (takeIt)
                    {
                        if (baselineFinishDate == DateTime.MinValue)
                        {
                            badbaselines++;
                        }
                        else
                        {
                            hasBaselineFinish = true;
                        }

                        // Baselined as complete means the baseline finish falls on or before the
                        // status date.
                        if (hasBaselineFinish && baselineFinishDate <= this.projectInformation.StatusDate)
                        {
                            this.baselinedAsCompleteTasks.Add(task.UniqueID, task);
                            baselinedAsComplete = true;
                        }
                        else
                        {
                            baselinedAsComplete = false;
                        }
                    }

                    // Logic needs both a predecessor and a successor; either one missing flags the
                    // task.
                    bool hasLogic = !(task.UniqueIDPredecessors.Length == 0 || task.UniqueIDSuccessors.Length == 0);

                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            if (hasLogic == false)
                            {
                                this.missingLogicTasks.Add(task.UniqueID, task);
                            }
                        }
                    }

                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            // Each "-" in the predecessor string counts as one lead. Example:
                            // "12FS-2d,15" gives 1.
                            int count = Regex.Matches(task.UniqueIDPredecessors, "-").Count;
                            bool haveLead = count > 0;
                            if (haveLead)
                            {
                                this.haveLeadTasks.Add(task.UniqueID, task);
                                this.totalLeads += count;
                            }
                        }
                    }

                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            // Each "+" counts as one lag. Example: "12FS+1d,15SS+2d" gives 2.
                            int count = Regex.Matches(task.UniqueIDPredecessors, @"\+").Count;
                            bool haveLag = count > 0;
                            if (haveLag)
                            {
                                this.haveLagTasks.Add(task.UniqueID, task);
                                this.totalLags += count;
                            }
                        }
                    }

                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            if (task.UniqueIDPredecessors.Length > 0)
                            {
                                string pred = task.UniqueIDPredecessors;
                                // Each comma-separated entry is upper-cased and scanned for the
                                // first F or S before its last character; that letter and the next
                                // one form the link type. Example: "15SS+2d" gives "SS", while
                                // "15" gives the default "FS". Stopping one short of the end keeps
                                // index + 1 in range.
                                string[] preds = pred.Split(',');
                                bool haveOtherRelType = false;
                                foreach (string p in preds)
                                {
                                    bool relFound = false;
                                    string relType = p.ToUpper();
                                    int index;
                                    for (index = 0; index < relType.Length - 1; index++)
                                    {
                                        if (relType[index] == 'F' || relType[index] == 'S')
                                        {
                                            relFound = true;
                                            break;
                                        }
                                    }

                                    linkType = "FS";
                                    if (relFound)
                                    {
                                        linkType = relType[index] + relType[index + 1].ToString();
                                    }

                                    switch (linkType)
                                    {
                                        case "FS":
                                            this.fslinks++;
                                            break;

                                        case "FF":
                                            this.fflinks++;
                                            break;

                                        case "SS":
                                            this.sslinks++;
                                            break;

                                        case "SF":
                                            this.sflinks++;
                                            break;
                                    }

                                    // Any entry whose type is not FS flags the task, including
                                    // pairs that match none of the four cases above.
                                    haveOtherRelType |= linkType != "FS";
                                }

                                if (takeIt)
                                {
                                    if (isIncomplete && haveOtherRelType)
                                    {
                                        this.relTypeTasks.Add(task.UniqueID, task);
                                    }
                                }
                            }
                        }
                    }

                    if (takeIt)
                    {
                        // isIncomplete is tested first, so haveHardConstraint, and with it the
                        // per-type counters, only runs for taken, incomplete tasks.
                        if (isIncomplete && this.haveHardConstraint(task))
                        {
                            this.hardConstraintTasks.Add(task.UniqueID, task);
                        }
                    }

                    bool isNegativeFloat = taskFloat < 0.0;
                    // The threshold is 44 days in minutes. Example: DayDuration 8 gives 44 × 8 ×
                    // 60 = 21120.
                    bool isHighFloat = taskFloat > 44.0 * this.projectInformation.DayDuration * 60;
                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            if (isHighFloat)
                            {
                                this.highFloatTasks.Add(task.UniqueID, task);
                            }
                        }
                    }

                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            if (isNegativeFloat)
                            {
                                this.negativeFloatTasks.Add(task.UniqueID, task);
                            }
                        }
                    }

                    bool isWithinThreshold = baselineStartDate <= planningFence;
                    // Uses the same 44-day threshold as float, and applies only to tasks whose
                    // baseline start is on or before the planning fence. A missing baseline start
                    // (MinValue) always passes the fence.
                    bool isTooLong = duration > 44.0 * this.projectInformation.DayDuration * 60;
                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            if (isWithinThreshold)
                            {
                                if (isTooLong)
                                {
                                    this.highDurationTasks.Add(task.UniqueID, task);
                                }
                            }
                        }
                    }

                    // invalid forecast dates
                    bool badForecasts = startMissing && earlyStart < this.projectInformation.StatusDate;
                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            if (badForecasts)
                            {
                                this.invalidForecastDatesTasks.Add(task.UniqueID, task);
                            }
                        }
                    }

                    // invalid actual dates
                    bool badActuals = actualStartDate > this.projectInformation.StatusDate;
                    // && binds tighter than ||. The test reads as (taken, incomplete, actual start
                    // after the status date) or (taken, actual finish after the status date).
                    if (takeIt && isIncomplete != false && badActuals != false || takeIt && actualFinishDate > this.projectInformation.StatusDate)
                    {
                        this.invalidActualDatesTasks.Add(task.UniqueID, task);
                    }
                    // takeIt already requires duration > 0, so for counted tasks hasResources
                    // depends on baseline work or cost alone.
                    bool nonMileEnoughTask = duration >= 0;

                    // no resources
                    double work = task.BaselineWork;
                    double cost = task.BaselineCost;

                    // need to find tasks that have a baseline cost and work of 0 or less
                    bool hasResources = nonMileEnoughTask && (work > 0.0 || cost > 0.0);
                    if (takeIt)
                    {
                        if (isIncomplete)
                        {
                            if (hasResources == false)
                            {
                                this.noAssignedResourcesTasks.Add(task.UniqueID, task);
                            }
                        }
                    }

                    // missed tasks
                    double variance = task.FinishVariance;
                    // Finish variance is checked whether or not the task is complete.
                    bool missedAsCompleted = baselinedAsComplete && variance > 0.0;
                    if (takeIt && missedAsCompleted)
                    {
                        // missed as completed
                        this.missedTasks.Add(task.UniqueID, task);
                    }

                    // latest finish date
                    if (!summary)
                    {
                        // takeIt is not required here, so LOE and zero-duration tasks with a link
                        // and float of 0 or less also set the latest finish and the minimum float
                        // used by the CPLI.
                        if (task.UniqueIDPredecessors.Length > 0 || task.UniqueIDSuccessors.Length > 0)
                        {
                            if (taskFloat <= 0.0)
                            {
                                DateTime ef = task.EarlyFinish;
                                if (ef > latestfinish)
                                {
                                    latestfinish = ef;
                                    this.latestFinish = latestfinish;
                                    this.latestFinishTask = task;
                                }

                                if (taskFloat < minimumtotalslack)
                                {
                                    minimumtotalslack = taskFloat;
                                }
                            }
                        }
                    }

                    // beis
                    bool traditionalBEI = actualFinishDate != DateTime.MinValue && actualFinishDate <= this.projectInformation.StatusDate;
                    if (baselinedAsComplete && !traditionalBEI)
                    {
                        this.traditionalBEITasks.Add(task.UniqueID, task);
                    }

                    if ((baselinedAsComplete && !traditionalBEI) || (takeIt && !hasBaselineFinish))
                    {
                        this.revisedBEITasks.Add(task.UniqueID, task);
                    }
                    #endregion
                }
            }

            #region Scoring
            this.amountCompleted = 80;
            this.UpdateProgress(this.amountCompleted, "Analysis completed, computing results.");

            // With no counted tasks this is 0/0, a NaN; NaN > 0 is false, so no message is added.
            float percent = (float)badbaselines / this.totalTasks.Count * 100f;
            if (percent > 0)
            {
                this.messages.Add(+badbaselines + " tasks (" + percent.ToString("f1") + "% of Total Tasks) were missing a baseline finish value required for correct calculation of some of the metrics.  The Planned dates were used instead. Where baseline values are missing, the results are not valid.<p>Recommendation: Save a baseline and run the tool again.");
            }

            // compute some basic results
            this.amountCompleted = 90;
            this.UpdateProgress(this.amountCompleted, "Tallying scores");

            this.totalLinks = this.fslinks + this.fflinks + this.sslinks + this.sflinks;
            // The link shares divide by totalLinks, and 0/0 gives NaN when no links were counted.
            // The FSScore-style getters pass the value through IsANumber before returning it.
            this.fsScore = (float)this.fslinks / this.totalLinks * 100f;
            this.ffssScore = (float)(this.fflinks + this.sslinks) / this.totalLinks * 100f;
            this.sfScore = (float)this.sflinks / this.totalLinks * 100f;

            // missing logic
            this.missingLogicScore = (float)this.missingLogicTasks.Count / this.incompleteTasks.Count * 100f;
            this.haveLagScore = (float)this.totalLags / this.totalLinks * 100f;
            this.haveLeadScore = (float)this.totalLeads / this.totalLinks * 100f;
            this.hardConstraintScore = (float)this.hardConstraintTasks.Count / this.incompleteTasks.Count * 100f;
            this.highFloatScore = (float)this.highFloatTasks.Count / this.incompleteTasks.Count * 100f;
            this.negativeFloatScore = (float)this.negativeFloatTasks.Count / this.incompleteTasks.Count * 100f;
            this.highDurationScore = (float)this.highDurationTasks.Count / this.incompleteTasks.Count * 100f;
            // Divided by twice the task count. Example: 3 of 10 incomplete tasks give 15.
            this.invalidForecastDatesScore = this.invalidForecastDatesTasks.Count / (this.incompleteTasks.Count * 2.0f) * 100f;
            this.invalidActualDatesScore = this.invalidActualDatesTasks.Count / (this.totalTasks.Count * 2.0f) * 100f;
            this.noAssignedResourcesScore = (float)this.noAssignedResourcesTasks.Count / this.incompleteTasks.Count * 100f;
            this.missedTasksScore = (float)this.missedTasks.Count / this.baselinedAsCompleteTasks.Count * 100f;
            // The BEI scores are ratios, not percentages. Example: 8 complete over 10 baselined
            // gives 0.8; with 2 bad baselines the revised score is 8/12, about 0.667.
            this.traditionalBEIScore = (float)this.completeTasks.Count / this.baselinedAsCompleteTasks.Count;
            this.revisedBEIScore = this.completeTasks.Count / ((float)this.baselinedAsCompleteTasks.Count + badbaselines);
            #endregion

            #region Critical Path length index calculation 
            object oMissing = Missing.Value;
            this.cpliScore = -1.0f;
            // check - if the status date is past the latest finish, we can't compute the CPLI.
            if (this.projectInformation.StatusDate > latestfinish)
            {
                this.CPLIErrorText = "Status date cannot be greater than the last end date.";
                return true;
            }

            bool modificationSuccess = false;

            // we'll use Project only right now - although this could expand given enough knowledge of the various
            // tools' APIs.  The CPM engine itself should be pretty consistent.
            if (this.projectInformation.TaskProvider.Id == "{0C55248B-1F8C-4422-8E7B-9D6D56BEEE7B}" || this.projectInformation.TaskProvider.Id == "E42E8CE9-86BB-4e9a-9241-A5DA8D04CCD7")
            {
                var launcher = new PCUtil();
                var app = launcher.LaunchProject();
                ProjectUtils.TryOpenFile(app, this.settings.ProjectItem.ProjectFiles.FirstOrDefault().FileName, false);
                var project = app.ActiveProject;

                if (!project.ReadOnly)
                {
                    // setup a task we can use to evaluate this.
                    Microsoft.Office.Interop.MSProject.Task dummyTask = project.Tasks.Add("SPA DUMMY TASK", oMissing);
                    // The constraint pins the temporary task's start to the status date, so its
                    // early finish can be compared with latestfinish.
                    dummyTask.ConstraintType = "Start No Earlier Than";
                    dummyTask.ConstraintDate = this.projectInformation.StatusDate;

                    // set the duration to the whole project length
                    double durationNeeded = 0.0;
                    // With no slack on the temporary task, its duration starts as the whole days
                    // from the status date to latestfinish, in minutes. Example: 20 days with
                    // DayDuration 8 gives 9600. Otherwise it starts as the slack plus one day.
                    if (ProjectUtils.ParseProjectDouble(dummyTask.TotalSlack) == 0.0)
                    {
                        // i.e., it's not driven by the latest end date, then set the duration
                        // to enough for the whole jor to finish (including negative slack, if we have it).
                        durationNeeded = ((latestfinish - this.projectInformation.StatusDate).Days * (60 * this.projectInformation.DayDuration));
                    }
                    else
                    {
                        durationNeeded = ProjectUtils.ParseProjectDouble(dummyTask.TotalSlack) + (60 * this.projectInformation.DayDuration);
                    }

                    dummyTask.Duration = (int)(durationNeeded);

                    // Each pass takes one day (DayDuration × 60 minutes) off until the early
                    // finish no longer passes latestfinish.
                    while ((DateTime)dummyTask.EarlyFinish > latestfinish)
                    {
                        durationNeeded -= (this.projectInformation.DayDuration * 60);
                        dummyTask.Duration = (int)(durationNeeded);
                    }

                    this.cpliFloat = (int)minimumtotalslack;
                    this.cpliLength = (int)durationNeeded;
                    // CPLI is (length + minimum float) / length. Example: length 9600 with float
                    // -480 gives 0.95.
                    this.cpliScore = (float)((this.cpliLength + minimumtotalslack) / this.cpliLength);
                    // The temporary task is deleted again once its values have been read.
                    dummyTask.Delete();
                    modificationSuccess = true;
                }
            }

            #endregion

            if (modificationSuccess == false)
            {
                this.CPLIErrorText =
                    "For this calculation, Belrovel Project Analyzer needs to direct your Project Management Platform to create a new task. That operation was not successful. &nbsp;This is typically caused when the file is read-only or you do not have permission to add a task.  To correct the problem, please make sure that Belrovel has the ability to modify the selected schedule.";
            }
            return true;
        }

        /// <summary>
        /// This method is called whenever the overall task extraction status updates.  It's only purpose is to funnel the
        /// data back through in case we're doing a threaded operation
        /// </summary>
        /// <param name="sender">
        ///     The object that generated the event
        /// </param>
        /// <param name="e">
        ///     The task extraction arguments (includes progress and status text if appropriate.
        /// </param>
        private void TaskExtractionUpdate(object sender, TaskExtractionArgs e)
        {
            // Only extraction events that report a task are forwarded, always with progress 0.
            if (e.TaskExtracted)
            {
                this.UpdateProgress(0, e.StatusText);
            }
        }

        /// <summary>
        /// The build filtered loe task list.
        /// </summary>
        private void BuildFilteredLOETaskList()
        {
            ITaskProvider provider = TaskProviderPluginManager.Instance.GetTaskProviderById(this.projectInformation.TaskProvider.Id);
            this.filteredLOETasks = provider.RunFilter(this.settings.ProjectItem.ProjectFiles.FirstOrDefault().CreateProjectItemData(), this.settings.LOEFilterName).Select(p => p.UniqueID).ToList();
        }

        /// <summary>
        /// The is loe task.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        /// <returns>
        /// The is loe task.
        /// </returns>
        private bool IsLOETask(IBelrovelTask task)
        {
            // None: no task is LOE. Filter: membership in the filtered list. Any other mode: a
            // field match, read as a boolean for CustomBoolField and otherwise by exact string
            // equality.
            if (this.settings.LOEMappingRelationship == SPAInternal.MappingRelationship.None)
            {
                return false;
            }

            bool funcResult = false;
            if (this.settings.LOEMappingRelationship != SPAInternal.MappingRelationship.Filter)
            {
                var b = this.ValueMatches(
                    task,
                    this.settings.LOEFieldName,
                    this.settings.LOEMappingRelationship == SPAInternal.MappingRelationship.CustomBoolField,
                    this.settings.LOEFieldValue);
                if (b)
                {
                    funcResult = true;
                }
            }
            else
            {
                if (this.filteredLOETasks != null && this.filteredLOETasks.Contains(task.UniqueID))
                {
                    funcResult = true;
                }
            }

            return funcResult;
        }

        /// <summary>
        /// The value matches.
        /// </summary>
        /// <param name="task">
        /// The task.
        /// </param>
        /// <param name="fieldName">
        /// The field name.
        /// </param>
        /// <param name="flagField">
        /// The flag field.
        /// </param>
        /// <param name="textComparison">
        /// The text comparison.
        /// </param>
        /// <returns>
        /// The value matches.
        /// </returns>
        private bool ValueMatches(IBelrovelTask task, string fieldName, bool flagField, string textComparison)
        {
            SPACommon.CriteriaUtils util = new CriteriaUtils();

            // Enum.Parse throws if fieldName is not a CriteriaFieldType member name; the match is
            // case-sensitive.
            var crit = (CriteriaFieldType)(Enum.Parse(typeof(CriteriaFieldType), fieldName));

            double _numericValue = 0.0;
            bool _booleanValue = false;
            string _stringValue = string.Empty;
            int _intValue = 0;
            DateTime _dateValue = DateTime.MinValue;
            bool solution = false;
            util.GetFieldValue(crit, task, out _numericValue, out _stringValue, out _booleanValue, out _intValue, out _dateValue);

            if (flagField)
            {
                solution = _booleanValue;
            }
            else
            {
                if (_stringValue == textComparison)
                {
                    solution = true;
                }
            }

            return solution;
        }

        /// <summary>
        /// Updates the progress without status text.
        /// </summary>
        /// <param name="progress">
        /// The progress.
        /// </param>
        private void UpdateProgress(int progress)
        {
            this.UpdateProgress(progress, null);
        }

        /// <summary>
        /// Updates the UI with progressbar amount and a string if present.
        /// </summary>
        /// <param name="progress">
        /// The progress.
        /// </param>
        /// <param name="info">
        /// The info.
        /// </param>
        private void UpdateProgress(int progress, string info)
        {
            if (this.worker != null)
            {
                this.worker.ReportProgress(progress, info);
            }
        }

        /// <summary>
        /// Does this task have a hard constraint?
        /// </summary>
        /// <param name="task">The task</param>
        /// <returns>TRUE of the task has a hard constraint</returns>
        private bool haveHardConstraint(IBelrovelTask task)
        {
            // MFO, MSO, SNLT and FNLT count as hard. Each match also bumps that type's counter, so
            // calling this twice for one task counts it twice.
            switch (task.ConstraintType)
            {
                case ConstraintType.MFO: mfotasks++; return true;
                case ConstraintType.MSO: msotasks++; return true;
                case ConstraintType.SNLT: snlttasks++; return true;
                case ConstraintType.FNLT: fnlttasks++; return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the number of tasks in the schedule.
        /// </summary>
        /// <returns>
        /// The number of tasks in the schedule.
        /// </returns>
        public int numTotalTasks()
        {
            if (this.totalTasks != null)
            {
                return this.totalTasks.Count;
            }

            return 0;
        }

        /// <summary>
        /// Gets the number of complete tasks in the schedule.
        /// </summary>
        /// <returns>
        /// The number of complete tasks in the schedule.
        /// </returns>
        public int numCompleteTasks()
        {
            if (this.completeTasks != null)
            {
                return this.completeTasks.Count;
            }

            return 0;
        }

        /// <summary>
        /// Gets the number of incomplete tasks in the schedule.
        /// </summary>
        /// <returns>
        /// The number of incomplete tasks in the schedule.
        /// </returns>
        public int numIncompleteTasks()
        {
            if (this.incompleteTasks != null)
            {
                return this.incompleteTasks.Count;
            }

            return 0;
        }

        /// <summary>
        /// Gets the number of tasks with a baseline.
        /// </summary>
        /// <returns>
        /// The number of tasks in the schedule.
        /// </returns>
        public int numBaselineTasks()
        {
            if (this.baselinedAsCompleteTasks != null)
            {
                return this.baselinedAsCompleteTasks.Count;
            }

            return 0;
        }

        /// <summary>
        /// The num total links.
        /// </summary>
        /// <returns>
        /// The num total links.
        /// </returns>
        public int numTotalLinks()
        {
            return this.totalLinks;
        }

        /// <summary>
        /// The num total leads.
        /// </summary>
        /// <returns>
        /// The num total leads.
        /// </returns>
        public int numTotalLeads()
        {
            return this.totalLeads;
        }

        /// <summary>
        /// The num total lags.
        /// </summary>
        /// <returns>
        /// The num total lags.
        /// </returns>
        public int numTotalLags()
        {
            return this.totalLags;
        }

        /// <summary>
        /// Gets the number of messages
        /// </summary>
        /// <returns>
        /// The number or messages created by the calculation.
        /// </returns>
        public int messageCount()
        {
            if (this.messages == null)
            {
                return 0;
            }

            return this.messages.Count;
        }
        /// <summary>
        /// The messages.
        /// </summary>
        public List<string> Messages
        {
            get { return this.messages; }
        }

        /// <summary>
        /// The missing logic score.
        /// </summary>
        public float MissingLogicScore
        {
            get
            {
                return this.missingLogicScore;
            }
        }

        /// <summary>
        /// The missing logic tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> MissingLogicTasks
        {
            get { return this.missingLogicTasks; }
        }

        /// <summary>
        /// The have lead tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> HaveLeadTasks
        {
            get { return this.haveLeadTasks; }
        }

        /// <summary>
        /// The have lag tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> HaveLagTasks
        {
            get { return this.haveLagTasks; }
        }

        /// <summary>
        /// The have lag score.
        /// </summary>
        public float HaveLagScore
        {
            get
            {
                return this.haveLagScore;
            }
        }

        /// <summary>
        /// The have lead score.
        /// </summary>
        public float HaveLeadScore
        {
            get
            {
                return this.haveLeadScore;
            }
        }

        /// <summary>
        /// The rel type tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> RelTypeTasks
        {
            get { return this.relTypeTasks; }
        }

        /// <summary>
        /// The get links by type.
        /// </summary>
        /// <param name="linkType">
        /// The link type.
        /// </param>
        /// <returns>
        /// The get links by type.
        /// </returns>
        public int getLinksByType(string linkType)
        {
            // Only the exact upper-case codes match; any other text returns 0.
            switch (linkType)
            {
                case "FS":
                    return this.fslinks;

                case "FF":
                    return this.fflinks;

                case "SS":
                    return this.sslinks;

                case "SF":
                    return this.sflinks;
            }

            return 0;
        }

        /// <summary>
        /// The get count by constraint.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// The get count by constraint.
        /// </returns>
        public int getCountByConstraint(ConstraintType type)
        {
            switch (type)
            {
                case ConstraintType.MFO:
                    return this.mfotasks;

                case ConstraintType.MSO:
                    return this.msotasks;

                case ConstraintType.SNLT:
                    return this.snlttasks;

                case ConstraintType.FNLT:
                    return this.fnlttasks;
            }

            return 0;
        }

        /// <summary>
        /// The FS score.
        /// </summary>
        public float FSScore
        {
            get
            {
                return this.fsScore.IsANumber() ? this.fsScore : 0.0f;
            }
        }

        /// <summary>
        /// The FFSS score.
        /// </summary>
        public float FFSSScore
        {
            get
            {
                return this.ffssScore.IsANumber() ? this.ffssScore : 0.0f;
            }
        }

        /// <summary>
        /// The SF score.
        /// </summary>
        public float SFScore
        {
            get
            {
                return this.sfScore.IsANumber() ? this.sfScore : 0.0f;
            }
        }

        /// <summary>
        /// The hard constraint tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> HardConstraintTasks
        {
            get { return this.hardConstraintTasks; }
        }

        /// <summary>
        /// The hard constraint score.
        /// </summary>
        public float HardConstraintScore
        {
            get
            {
                return this.hardConstraintScore.IsANumber() ? this.hardConstraintScore : 0.0f;
            }
        }

        /// <summary>
        /// The high float tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> HighFloatTasks
        {
            get { return this.highFloatTasks; }
        }

        /// <summary>
        /// The negative float tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> NegativeFloatTasks
        {
            get { return this.negativeFloatTasks; }
        }

        /// <summary>
        /// The high float score.
        /// </summary>
        public float HighFloatScore
        {
            get
            {
                return this.highFloatScore.IsANumber() ? this.highFloatScore : 0.0f;
            }
        }

        /// <summary>
        /// The negative float score.
        /// </summary>
        public float NegativeFloatScore
        {
            get
            {
                return this.negativeFloatScore.IsANumber() ? this.negativeFloatScore : 0.0f;
            }
        }

        /// <summary>
        /// The high duration tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> HighDurationTasks
        {
            get { return this.highDurationTasks; }
        }

        /// <summary>
        /// The high duration score.
        /// </summary>
        public float HighDurationScore
        {
            get
            {
                return this.highDurationScore;
            }
        }

        /// <summary>
        /// The invalid forecast dates tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> InvalidForecastDatesTasks
        {
            get { return this.invalidForecastDatesTasks; }
        }

        /// <summary>
        /// The invalid actual dates tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> InvalidActualDatesTasks
        {
            get { return this.invalidActualDatesTasks; }
        }

        /// <summary>
        /// The invalid forecast dates score.
        /// </summary>
        public float InvalidForecastDatesScore
        {
            get
            {
                return this.invalidForecastDatesScore.IsANumber() ? this.invalidForecastDatesScore : 0.0f;
            }
        }

        /// <summary>
        /// The invalid actual dates score.
        /// </summary>
        public float InvalidActualDatesScore
        {
            get
            {
                return this.invalidActualDatesScore.IsANumber() ? this.invalidActualDatesScore : 0.0f;
            }
        }

        /// <summary>
        /// The no assigned resources tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> NoAssignedResourcesTasks
        {
            get { return this.noAssignedResourcesTasks; }
        }

        /// <summary>
        /// The no assigned resources score.
        /// </summary>
        public float NoAssignedResourcesScore
        {
            get
            {
                return this.noAssignedResourcesScore.IsANumber() ? this.noAssignedResourcesScore : 0.0f;
            }
        }

        /// <summary>
        /// The missed tasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> MissedTasks
        {
            get { return this.missedTasks; }
        }

        /// <summary>
        /// The missed tasks score.
        /// </summary>
        public float MissedTasksScore
        {
            get
            {
                return this.missedTasksScore.IsANumber() ? this.missedTasksScore : 0.0f;
            }
        }

        /// <summary>
        /// The traditional beitasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> TraditionalBEITasks
        {
            get { return this.traditionalBEITasks; }
        }

        /// <summary>
        /// The real beitasks.
        /// </summary>
        public Dictionary<string, IBelrovelTask> RevisedBEITasks
        {
            get { return this.revisedBEITasks; }
        }

        /// <summary>
        /// The traditional BEI score.
        /// </summary>
        public float TraditionalBEIScore
        {
            get
            {
                return this.traditionalBEIScore.IsANumber() ? this.traditionalBEIScore : 0.0f;
            }
        }

        /// <summary>
        /// The revised BEI score.
        /// </summary>
        public float RevisedBEIScore
        {
            get
            {
                return this.revisedBEIScore.IsANumber() ? this.revisedBEIScore : 0.0f;
            }
        }

        /// <summary>
        /// Gets the progress amount completed so far.
        /// </summary>
        public int AmountCompleted
        {
            get
            {
                return this.amountCompleted;
            }
        }

        /// <summary>
        /// Gets the critical path length index
        /// </summary>
        public float CpliScore
        {
            get
            {
                return this.cpliScore.IsANumber() ? this.cpliScore : 0.0f;
            }
        }

        /// <summary>
        /// Gets the critical path float
        /// </summary>
        public int CpliFloat
        {
            get
            {
                return this.cpliFloat;
            }
        }

        /// <summary>
        /// Gets the critical path float in days.
        /// </summary>
        public float CpliFloatInDays
        {
            get
            {
                float result = 0.0f;
                if (this.projectInformation.DayDuration != 0)
                {
                    // Minutes are converted to days at DayDuration × 60 per day. Example: 960 with
                    // DayDuration 8 gives 2.
                    result = (float)(this.cpliFloat / (60 * this.projectInformation.DayDuration));
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the critical path length
        /// </summary>
        public int CpliLength
        {
            get
            {
                return this.cpliLength;
            }
        }

        /// <summary>
        /// Gets the critical path length in days
        /// </summary>
        public float CpliLengthInDays
        {
            get
            {
                float result = 0.0f;
                if (this.projectInformation.DayDuration != 0)
                {
                    result = (float)(this.cpliLength / (60 * this.projectInformation.DayDuration));
                }
                return result;
            }
        }

        /// <summary>
        /// The latest finish.
        /// </summary>
        public DateTime LatestFinish
        {
            get
            {
                return this.latestFinish;
            }
        }

        public IBelrovelTask LatestFinishTask
        {
            get { return this.latestFinishTask; }
        }
    }
}
