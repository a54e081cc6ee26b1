/*
 * Exercises the Microsoft Project task provider, found through the plugin manager, on fresh copies
 * of the schedules in Data. Tests either extract tasks and project figures through TaskAbstracter
 * or call the provider directly for filters and the selected task. SetActiveProject comes before
 * PerformFilterOnTasks and GetSelectedTask, which work on the active project. ShownTasks reads
 * back what Project currently shows, so the tests can check whether a filter stayed applied.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using SAL;
using SPACommon;
using SPACommon.Objects;
using SPAInternal;
using SPAInternal.Objects;
using Xunit;

namespace Tests
{
    public class ProviderTests
    {
        [Fact]
        public void PluginManagerFindsTheProviderInThePluginsFolder()
        {
            // Schedules.Provider looks the provider up by its id, and that same instance must be
            // the only entry in the plugin list.
            ITaskProvider provider = Schedules.Provider;

            Assert.Same(provider, TaskProviderPluginManager.Instance.GetTaskProviderList().Single());
            Assert.Equal("Microsoft Project", provider.ProviderName);
            // CodeBase gives the assembly's location as a file URI, and Uri.LocalPath turns it
            // into a path so that its folder name can be checked.
            string folder = Path.GetDirectoryName(new Uri(provider.GetType().Assembly.CodeBase).LocalPath);
            Assert.Equal("Plugins", Path.GetFileName(folder));
        }

        [Fact]
        public void ExtractTasksGivesTheScheduleTasksWithTheirValues()
        {
            ProjectSetItem item = Schedules.Copy("provider.xml").ToProjectSetItem();
            var tasker = new TaskAbstracter();
            int updates = 0;
            // Each TaskExtractionEvent is counted: four tasks give four events.
            tasker.TaskExtractionEvent += (sender, e) => updates++;
            // ExtractTasks fills both dictionaries passed to it and reports success through its
            // return value.
            var tasks = new Dictionary<ExtractedTaskInformation, List<IBelrovelTask>>();
            var projectInfo = new Dictionary<string, ProjectInformation>();

            Assert.True(tasker.ExtractTasks(tasks, projectInfo, new List<ProjectSetItem> { item }));

            // A single project set item gives a single entry in the task dictionary.
            List<IBelrovelTask> list = tasks.Values.Single();
            Assert.Equal(new[] { "Design", "Build", "Review", "Done" }, list.Select(t => t.Name));
            Assert.Equal(4, updates);
            IBelrovelTask design = list[0], build = list[1], review = list[2];
            // Successors names the linked tasks by ID (3, 4), while UniqueIDSuccessors names the
            // same links by unique id (12, 13). Both keep the link type and the lag, and the lag
            // is written in days.
            Assert.Equal("3FS+2 days,4SS", design.Successors);
            Assert.Equal("12FS+2 days,13SS", design.UniqueIDSuccessors);
            // These unique ids agree with the successor strings above: 10 is Design (the SS link),
            // 12 is Build and 13 is Review.
            Assert.Equal("10SS,12FS-1 day", review.UniqueIDPredecessors);
            Assert.Equal("13", list[3].UniqueIDPredecessors);
            Assert.Equal(new DateTime(2024, 1, 8, 8, 0, 0), build.ActualStart);
            // A date the schedule leaves unset comes back as DateTime.MinValue, not as null.
            Assert.Equal(DateTime.MinValue, build.ActualFinish);
            Assert.Equal(DateTime.MinValue, build.BaselineFinish);
            // Durations are in minutes with 8-hour days, as DayDuration shows. So 1440 is three
            // days and a FinishVariance of 480 is one day.
            Assert.Equal(1440, build.Duration);
            Assert.Equal(480, build.FinishVariance);
            Assert.Equal(ConstraintType.SNLT, build.ConstraintType);
            Assert.Equal(1440, design.BaselineWork);
            Assert.Equal(1200, design.BaselineCost);
            Assert.True(list[3].Milestone);
            Assert.Equal("", design.Subproject);
            // CustomFieldValues is keyed by the custom field's name. Build's dictionary is empty.
            Assert.Equal("Yes", design.CustomFieldValues["Flag1"]);
            Assert.Equal("LOE", design.CustomFieldValues["Text1"]);
            Assert.Empty(build.CustomFieldValues);

            // A new TaskAbstracter is enough for GetProjectInformation, and this one schedule
            // gives a single entry.
            ProjectInformation information = new TaskAbstracter().GetProjectInformation(item).Values.Single();
            Assert.Equal("provider.xml", information.ProjectName);
            Assert.Equal(new DateTime(2024, 1, 1, 8, 0, 0), information.StartDate);
            Assert.Equal(new DateTime(2024, 1, 12, 17, 0, 0), information.FinishDate);
            Assert.Equal(new DateTime(2024, 1, 5, 17, 0, 0), information.StatusDate);
            Assert.Equal(new DateTime(2024, 1, 11, 17, 0, 0), information.BaselineFinishDate);
            // 4800 minutes is ten 8-hour working days, Monday 1 January to Friday 12 January. The
            // baseline's 4320 minutes is nine days, ending on 11 January.
            Assert.Equal(4800, information.Duration);
            Assert.Equal(4320, information.BaselineDuration);
            Assert.Equal(8, information.DayDuration);
            Assert.Same(Schedules.Provider, information.TaskProvider);
            // ExtractTasks also filled projectInfo, keyed by the schedule's file name, with the
            // same figures.
            Assert.Equal(information.FinishDate, projectInfo[item.ProjectFiles[0].FileName].FinishDate);
        }

        [Fact]
        public void ExtractTasksOfAMissingFileFailsWithTheError()
        {
            // The file name points into a new, empty folder, so the file never exists.
            var item = new ProjectHistoryItem { TaskProviderId = Schedules.ProviderId, FileName = Path.Combine(Schedules.DataFolder(), "missing.xml") };
            var tasker = new TaskAbstracter();

            // The failure shows in the return value and in ErrorList, not as an exception, and the
            // single error names the file.
            Assert.False(tasker.ExtractTasks(new Dictionary<ExtractedTaskInformation, List<IBelrovelTask>>(), new Dictionary<string, ProjectInformation>(), new List<ProjectSetItem> { item.ToProjectSetItem() }));
            Assert.Contains("missing.xml", tasker.ErrorList.Single());
        }

        [Fact]
        public void RunFilterGivesTheTasksABuiltInFilterShows()
        {
            // CreateProjectItemData builds the ProjectItemData that the provider's calls take.
            ProjectItemData schedule = Schedules.Copy("provider.xml").ToProjectSetItem().ProjectFiles[0].CreateProjectItemData();

            Assert.Contains("Completed Tasks", Schedules.Provider.GetFilterList(schedule));
            // RunFilter returns the tasks that the named filter leaves shown, and only Design
            // passes Completed Tasks.
            Assert.Equal(new[] { "Design" }, Schedules.Provider.RunFilter(schedule, "Completed Tasks").Select(t => t.Name));
            // After RunFilter, all four tasks are still shown, so the filter is not left applied
            // in Project.
            Assert.Equal(4, ShownTasks().Count);
        }

        [Fact]
        public void AFileProjectCannotOpenHasNoFiltersAndRunsNoFilter()
        {
            string file = Path.Combine(Schedules.DataFolder(), "notes.mpp");
            // The file has an .mpp name but holds plain text that Project cannot open.
            File.WriteAllText(file, "not a schedule");

            // GetFilterList reports the failure as an empty list and sets LastError to a message
            // naming the file.
            Assert.Empty(Schedules.Provider.GetFilterList(new ProjectItemData { FileName = file }));
            Assert.Contains("notes.mpp", Schedules.Provider.LastError);

            // A readable schedule is made active first, so there is an active project when
            // RunFilter is given the unreadable file. RunFilter then throws rather than returning
            // an empty result.
            Assert.True(Schedules.Provider.SetActiveProject(Schedules.Copy("provider.xml").ToProjectSetItem().ProjectFiles[0].CreateProjectItemData()));
            Assert.Throws<InvalidOperationException>(() => Schedules.Provider.RunFilter(new ProjectItemData { FileName = file }, "Completed Tasks"));
        }

        [Fact]
        public void PerformFilterOnTasksLeavesProjectShowingJustThoseTasks()
        {
            ProjectItemData schedule = Schedules.Copy("provider.xml").ToProjectSetItem().ProjectFiles[0].CreateProjectItemData();
            Assert.True(Schedules.Provider.SetActiveProject(schedule));

            // The list holds unique ids, and 10 and 13 are Design and Review.
            Assert.True(Schedules.Provider.PerformFilterOnTasks(new List<string> { "10", "13" }));

            Assert.Equal(new[] { "Design", "Review" }, ShownTasks());
        }

        [Fact]
        public void SelectedTaskIsNullUntilATaskIsSelectedInProject()
        {
            ProjectItemData schedule = Schedules.Copy("provider.xml").ToProjectSetItem().ProjectFiles[0].CreateProjectItemData();
            Assert.True(Schedules.Provider.SetActiveProject(schedule));
            Assert.Null(Schedules.Provider.GetSelectedTask());

            // With RowRelative false, Row counts from the top of the view, so row 2 is Build,
            // whose unique id is 12.
            new Application().SelectRow(Row: 2, RowRelative: false);

            Assert.Equal("12", Schedules.Provider.GetSelectedTask().UniqueID);
        }

        /// <summary>
        /// Selecting every row and reading ActiveSelection.Tasks lists, in order, the tasks the
        /// active view shows.
        /// </summary>
        private static List<string> ShownTasks()
        {
            var app = new Application();
            app.SelectAll();
            // Task here is the Microsoft Project interop type. Cast is needed because the
            // selection's Tasks collection is not generic.
            return app.ActiveSelection.Tasks.Cast<Task>().Select(t => t.Name).ToList();
        }
    }
}
