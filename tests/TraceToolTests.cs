/*
 * Runs the Trace Tool's CriticalPath on copies of small schedules and checks the longest paths it
 * finds, and checks the link networks that ToolUtils builds. CriticalPath takes a project set, its
 * ProjectInformation and a data folder. ShowOnePath and UseBaseline are set before calculatePath,
 * which returns 0 on success or -1 with CalcError. The paths it gives are lists of unique ids. For
 * ToolUtils, buildData comes before buildSuccessors, and buildSuccessors comes before linkType and
 * linkLag are read. Its buffered lines pass through a job file in the data folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using SAL;
using SPA.Tools;
using SPA.Tools.criticalpath;
using SPACommon;
using SPACommon.Objects;
using SPAInternal;
using SPAInternal.Objects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Trace Tool's CriticalPath and the networks ToolUtils builds for it and for the Circular Dependency Checker.
    /// </summary>
    public class TraceToolTests
    {
        [Fact]
        public void LongestPathsRunFromTheProjectStartToItsFinish()
        {
            CriticalPath cp = Trace(Schedules.Copy("trace.xml"), false, false);

            // trace.xml has two tied 7-day paths, A-B-E and A-C-E. Each path is a list of unique
            // ids, joined here with slashes.
            Assert.Equal(7, cp.LongestPathLengthInDays);
            Assert.Equal(2, cp.TotalPaths);
            Assert.Equal(new[] { "1/2/5", "1/3/5" }, cp.CriticalPaths.Select(p => string.Join("/", p)));
            // taskListFromPath turns a path's ids back into tasks, in path order.
            Assert.Equal(new[] { "A", "B", "E" }, cp.taskListFromPath(cp.CriticalPaths[0]).Select(t => t.Name));
        }

        [Fact]
        public void ShowOnePathOnlyKeepsOneOfTheTiedPaths()
        {
            CriticalPath cp = Trace(Schedules.Copy("trace.xml"), false, true);

            Assert.Equal(7, cp.LongestPathLengthInDays);
            Assert.Equal(1, cp.TotalPaths);
            // Of the two tied paths, the one through B is the one kept.
            Assert.Equal(new[] { "1/2/5" }, cp.CriticalPaths.Select(p => string.Join("/", p)));
        }

        [Fact]
        public void UseBaselineFollowsTheBaselineDatesAndDurations()
        {
            CriticalPath cp = Trace(Schedules.Copy("trace.xml"), true, false);

            // By the baseline, the path through C (unique id 3) is the longest, at 6 days.
            Assert.Equal(6, cp.LongestPathLengthInDays);
            Assert.Equal(new[] { "1/3/5" }, cp.CriticalPaths.Select(p => string.Join("/", p)));
        }

        [Fact]
        public void PathEndsAtTheTaskSelectedInProject()
        {
            ProjectHistoryItem schedule = Schedules.Copy("trace.xml");
            ProjectSetItem projectSet = schedule.ToProjectSetItem();
            ITaskProvider provider = Schedules.Provider;
            ProjectInformation projectInfo = provider.GetProjectInformation(projectSet.ProjectFiles[0].CreateProjectItemData());
            // Row 4 is selected in Project, and GetSelectedTask below reads that selection.
            new Application().SelectRow(Row: 4, RowRelative: false);

            var cp = new CriticalPath(projectSet, projectInfo, Schedules.DataFolder(), null);
            // This calculatePath overload takes a task instead of an end date and ends the path at
            // that task: 1 to 4, 3 days.
            Assert.Equal(0, cp.calculatePath(projectInfo.StartDate, provider.GetSelectedTask()));

            Assert.Equal(3, cp.LongestPathLengthInDays);
            Assert.Equal(new[] { "1/4" }, cp.CriticalPaths.Select(p => string.Join("/", p)));
        }

        [Fact]
        public void PathLengthCountsOnlyTheWorkInsideTheChosenDates()
        {
            // B and C run past the end date: the path is 29 clock hours of work, 29 / 24 * 5 / 7 * 480 minutes
            ProjectSetItem projectSet = Schedules.Copy("trace.xml").ToProjectSetItem();
            ProjectInformation projectInfo = Schedules.Provider.GetProjectInformation(projectSet.ProjectFiles[0].CreateProjectItemData());
            var cp = new CriticalPath(projectSet, projectInfo, Schedules.DataFolder(), null);
            // The window runs from noon on 6 March to 17:00 on 7 March, and only the work inside
            // it counts.
            Assert.Equal(0, cp.calculatePath(new System.DateTime(2024, 3, 6, 12, 0, 0), new System.DateTime(2024, 3, 7, 17, 0, 0)));
            // 29 / 24 * 5 / 7 * 480 is about 414.3, and the length comes back as 414 whole
            // minutes.
            Assert.Equal(414, cp.LongestPathLength);

            // by the baseline C ends on 11 March: its last 9 clock hours (128 minutes) lead E's 480
            projectSet = Schedules.Copy("trace.xml", "<Finish>2024-03-08T17:00:00</Finish><Duration>PT24H0M0S</Duration></Baseline>", "<Finish>2024-03-11T17:00:00</Finish><Duration>PT24H0M0S</Duration></Baseline>").ToProjectSetItem();
            // projectInfo comes from the earlier copy. This copy differs only in C's baseline
            // finish.
            cp = new CriticalPath(projectSet, projectInfo, Schedules.DataFolder(), null);
            cp.UseBaseline = true;
            // Starting at 08:00 on Monday 11 March leaves only C's last 9 clock hours in the
            // window: 9 / 24 * 5 / 7 * 480 is about 128.6, giving 128.
            Assert.Equal(0, cp.calculatePath(new System.DateTime(2024, 3, 11, 8, 0, 0), projectInfo.FinishDate));
            Assert.Equal(608, cp.LongestPathLength);
            // The path is C then E, and 128 + 480 gives the 608 above.
            Assert.Equal(new[] { "3/5" }, cp.CriticalPaths.Select(p => string.Join("/", p)));
        }

        [Fact]
        public void AScheduleThatCannotBeReadGivesItsErrorAndNoPath()
        {
            ProjectHistoryItem missing = Schedules.Copy("trace.xml");
            // Deleting the copy leaves a file name in a real folder with no file behind it.
            File.Delete(missing.FileName);
            var cp = new CriticalPath(missing.ToProjectSetItem(), new ProjectInformation(), Schedules.DataFolder(), null);

            // With the schedule unreadable, calculatePath returns -1 and puts an error naming the
            // file in CalcError.
            Assert.Equal(-1, cp.calculatePath(System.DateTime.MinValue, System.DateTime.MaxValue));
            Assert.Contains("trace.xml", cp.CalcError);
        }

        [Fact]
        public void LinkTypesAndLagsSetThePathLength()
        {
            List<IBelrovelTask> tasks = Tasks(Schedules.Copy("links.xml"));
            var toolUtils = new ToolUtils(tasks, true, Schedules.DataFolder());
            toolUtils.buildData();
            toolUtils.buildSuccessors();

            // linkType and linkLag take the from and to unique ids. Lags are in minutes: 480 is
            // one 8-hour day, -240 half a day and 120 two hours.
            Assert.Equal("SS", toolUtils.linkType("1", "2"));
            Assert.Equal(480, toolUtils.linkLag("1", "2"));
            Assert.Equal("FF", toolUtils.linkType("2", "3"));
            Assert.Equal(-240, toolUtils.linkLag("2", "3"));
            Assert.Equal("SF", toolUtils.linkType("3", "4"));
            Assert.Equal(120, toolUtils.linkLag("3", "4"));
            Assert.Equal("FS", toolUtils.linkType("4", "5"));
            Assert.Equal(0, toolUtils.linkLag("4", "5"));

            // A LinkLag of 4800 in the file gave 480 minutes and 7200 gives 720, so the file's lag
            // is in tenths of a minute.
            toolUtils = new ToolUtils(Tasks(Schedules.Copy("links.xml", "<LinkLag>4800</LinkLag>", "<LinkLag>7200</LinkLag>")), true, Schedules.DataFolder());
            toolUtils.buildData();
            toolUtils.buildSuccessors();
            Assert.Equal(720, toolUtils.linkLag("1", "2"));

            // P 960, Q (SS) 960 - 960 + 1440 + 480, R (FF) 1920 - 240, S (SF) 1680 + 120, T (FS) 1800 + 480
            CriticalPath cp = Trace(Schedules.Copy("links.xml"), false, false);
            // T finishes at 1800 + 480 = 2280, so the path runs through all five tasks.
            Assert.Equal(2280, cp.LongestPathLength);
            Assert.Equal(new[] { "1/2/3/4/5" }, cp.CriticalPaths.Select(p => string.Join("/", p)));
        }

        [Fact]
        public void SuccessorInAnotherProjectKeepsItsLinkTypeAndLag()
        {
            // A successor in an inserted project is written as that project's file path followed
            // by the task's ID, link type and lag. The second task has ID 5 and unique id 7.
            var tasks = new List<IBelrovelTask>
            {
                new MasterTask { UniqueID = "1", ID = 1, Project = "Master", Successors = @"C:\Plans\Other.mpp\5SS+2 days" },
                new MasterTask { UniqueID = "7", ID = 5, Project = "Other" }
            };
            var toolUtils = new ToolUtils(tasks, false, Schedules.DataFolder());
            toolUtils.buildData();

            // buildSuccessors resolves ID 5 in the other project to unique id 7.
            Assert.Equal(new[] { "7" }, toolUtils.buildSuccessors()["1"]);
            Assert.Equal("SS", toolUtils.linkType("1", "7"));
            // A lag of 2 days becomes 960 minutes with 8-hour days.
            Assert.Equal(960, toolUtils.linkLag("1", "7"));
        }

        [Fact]
        public void CheckerNetworksHoldTheLoopAndItsJobFileGivesBackItsLines()
        {
            string folder = Schedules.DataFolder();
            var toolUtils = new ToolUtils(Tasks(Schedules.Copy("loop.xml")), false, folder);
            toolUtils.buildData();

            Dictionary<string, List<string>> successors = toolUtils.buildSuccessors();
            Dictionary<string, List<string>> predecessors = toolUtils.buildPredecessors();

            // 4 leads back to 2 and 2 lists 4 among its predecessors, so the link that closes the
            // loop is in both maps.
            Assert.Equal(5, toolUtils.TotalNodes);
            Assert.Equal(new[] { "2", "5" }, successors["4"]);
            Assert.Empty(successors["5"]);
            Assert.Equal(new[] { "1", "4" }, predecessors["2"]);
            // A task with no successors gets an empty list (5 above), but a task with no
            // predecessors gets no key at all.
            Assert.False(predecessors.ContainsKey("1"));

            // Lines are read back in the order they were written, and writing may go on after
            // reading.
            toolUtils.bufferedWriteLine("0");
            toolUtils.bufferedWriteLine("/");
            Assert.Equal("0", toolUtils.bufferedReadLine());
            Assert.Equal("/", toolUtils.bufferedReadLine());
            toolUtils.bufferedWriteLine("2");
            toolUtils.bufferedWriteLine("/0/1/");
            Assert.Equal("2", toolUtils.bufferedReadLine());
            Assert.Equal("/0/1/", toolUtils.bufferedReadLine());
            // Once every written line has been read, bufferedReadLine gives null.
            Assert.Null(toolUtils.bufferedReadLine());
            // The job file is named from the folder, JobNumber and a 0 suffix, and it no longer
            // exists after all its lines are read.
            Assert.False(File.Exists(folder + "\\job-" + toolUtils.JobNumber + "-0.dat"));
        }

        /// <summary>
        /// Calculates the path from the project's start to its finish, as the Trace Tool's window does.
        /// </summary>
        private static CriticalPath Trace(ProjectHistoryItem schedule, bool useBaseline, bool showOnePath)
        {
            ProjectSetItem projectSet = schedule.ToProjectSetItem();
            ProjectInformation projectInfo = Schedules.Provider.GetProjectInformation(projectSet.ProjectFiles[0].CreateProjectItemData());
            var cp = new CriticalPath(projectSet, projectInfo, Schedules.DataFolder(), null);
            // Both options are set before calculatePath, which reads them.
            cp.ShowOnePath = showOnePath;
            cp.UseBaseline = useBaseline;
            // calculatePath runs over the whole project, from its start date to its finish date.
            Assert.Equal(0, cp.calculatePath(projectInfo.StartDate, projectInfo.FinishDate));
            return cp;
        }

        /// <summary>
        /// The schedule's tasks, as the Circular Dependency Checker extracts them.
        /// </summary>
        private static List<IBelrovelTask> Tasks(ProjectHistoryItem schedule)
        {
            var tasks = new Dictionary<ExtractedTaskInformation, List<IBelrovelTask>>();
            // A single schedule gives a single entry in the dictionary.
            Assert.True(new TaskAbstracter().ExtractTasks(tasks, new Dictionary<string, ProjectInformation>(), new List<ProjectSetItem> { schedule.ToProjectSetItem() }));
            return tasks.Values.Single();
        }

        /// <summary>
        /// A task of a master schedule whose successors may lie in its inserted projects, as Project shows them.
        /// </summary>
        private class MasterTask : IBelrovelTask
        {
            public string UniqueID { get; set; }
            public int ID { get; set; }
            public string Name { get; set; }
            public string Project { get; set; }
            /// <summary>
            /// Members without a setter keep their defaults (empty strings, an empty dictionary,
            /// zero, false and DateTime.MinValue). Only the properties with setters are given
            /// values by the tests.
            /// </summary>
            public string Subproject { get; } = "";
            public bool Summary { get; }
            public bool Milestone { get; }
            public bool ExternalTask { get; }
            public double Duration { get; }
            public double TotalSlack { get; }
            public double BaselineDuration { get; }
            public double BaselineWork { get; }
            public double BaselineCost { get; }
            public double FinishVariance { get; }
            public System.DateTime Start { get; }
            public System.DateTime Finish { get; }
            public System.DateTime EarlyStart { get; }
            public System.DateTime EarlyFinish { get; }
            public System.DateTime ActualStart { get; }
            public System.DateTime ActualFinish { get; }
            public System.DateTime BaselineStart { get; }
            public System.DateTime BaselineFinish { get; }
            public ConstraintType ConstraintType { get; }
            public string Successors { get; set; } = "";
            public string UniqueIDPredecessors { get; } = "";
            public string UniqueIDSuccessors { get; } = "";
            public Dictionary<string, string> CustomFieldValues { get; } = new Dictionary<string, string>();
        }
    }
}
