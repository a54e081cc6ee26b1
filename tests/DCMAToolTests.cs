using System;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using SAL;
using SPA.Tools;
using SPA.Tools.dcma;
using SPAInternal;
using SPAInternal.Objects;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The 14 Point Assessment on Data/dcma.xml, whose expected values are worked out by hand in the comments.
    /// </summary>
    public class DCMAToolTests
    {
        [Fact]
        public void AssessmentFindsEveryMetricOfTheSchedule()
        {
            ProjectHistoryItem schedule = Schedules.Copy("dcma.xml");

            DCMATool tool = Calculate(schedule, s =>
            {
                s.LOEMappingRelationship = MappingRelationship.CustomBoolField;
                s.LOEFieldName = "Flag1";
            });

            // Design and Build are complete; Test, Integrate, Document, Train, Rollout, Deploy and Orphan are not;
            // the summary task, the milestone and the LOE task Support are left out
            Assert.Equal(9, tool.numTotalTasks());
            // Design and Build are complete and the other seven are not, so 2 + 7 gives the 9
            // total tasks.
            Assert.Equal(2, tool.numCompleteTasks());
            Assert.Equal(7, tool.numIncompleteTasks());
            Assert.Equal(3, tool.numBaselineTasks());
            Assert.Equal(7, tool.numTotalLinks());
            // The one task without a baseline finish out of 9 total tasks is 1 / 9 = 11.1%.
            Assert.StartsWith("1 tasks (11.1% of Total Tasks) were missing a baseline finish", tool.Messages.Single());

            // 1 of 7 incomplete tasks each: Orphan has no logic, Document has a lead and MSO, Test a lag,
            // Train high float, Document negative float
            Assert.Equal(new[] { "11" }, tool.MissingLogicTasks.Keys);
            // Each of these scores is 1 of the 7 incomplete tasks: 1 / 7 = 14.29%.
            Assert.Equal("14.29", tool.MissingLogicScore.ToString("f2"));
            Assert.Equal(new[] { "6" }, tool.HaveLeadTasks.Keys);
            Assert.Equal(1, tool.numTotalLeads());
            Assert.Equal("14.29", tool.HaveLeadScore.ToString("f2"));
            Assert.Equal(new[] { "4" }, tool.HaveLagTasks.Keys);
            Assert.Equal(1, tool.numTotalLags());
            Assert.Equal("14.29", tool.HaveLagScore.ToString("f2"));
            Assert.Equal(new[] { "6" }, tool.HardConstraintTasks.Keys);
            Assert.Equal(1, tool.getCountByConstraint(ConstraintType.MSO));
            Assert.Equal(0, tool.getCountByConstraint(ConstraintType.MFO));
            Assert.Equal("14.29", tool.HardConstraintScore.ToString("f2"));
            Assert.Equal(new[] { "7" }, tool.HighFloatTasks.Keys);
            Assert.Equal("14.29", tool.HighFloatScore.ToString("f2"));
            Assert.Equal(new[] { "6" }, tool.NegativeFloatTasks.Keys);
            Assert.Equal("14.29", tool.NegativeFloatScore.ToString("f2"));

            // links of the incomplete tasks: FS 4 (Document, Rollout twice, Deploy), SS Test, FF Integrate, SF Train
            Assert.Equal(4, tool.getLinksByType("FS"));
            Assert.Equal(1, tool.getLinksByType("SS"));
            Assert.Equal(1, tool.getLinksByType("FF"));
            Assert.Equal(1, tool.getLinksByType("SF"));
            // Scores are shares of the 7 links: FS 4 / 7 = 57.14%, FF plus SS 2 / 7 = 28.57%, SF 1
            // / 7 = 14.29%.
            Assert.Equal("57.14", tool.FSScore.ToString("f2"));
            Assert.Equal("28.57", tool.FFSSScore.ToString("f2"));
            Assert.Equal("14.29", tool.SFScore.ToString("f2"));
            // A task counts here when any of its links is not finish-to-start, which gives Test,
            // Integrate and Train.
            Assert.Equal(new[] { "4", "5", "7" }, tool.RelTypeTasks.Keys);

            // Train and Deploy last 50 days; Integrate has not started before the status date; Rollout started after it;
            // Integrate and Orphan have no baseline work or cost
            Assert.Equal(new[] { "7", "9" }, tool.HighDurationTasks.Keys);
            // 2 of the 7 incomplete tasks: 2 / 7 = 28.57%.
            Assert.Equal("28.57", tool.HighDurationScore.ToString("f2"));
            Assert.Equal(new[] { "5" }, tool.InvalidForecastDatesTasks.Keys);
            // 1 / 14 = 7.14%, a denominator twice the 7 incomplete tasks.
            Assert.Equal("7.14", tool.InvalidForecastDatesScore.ToString("f2"));
            Assert.Equal(new[] { "8" }, tool.InvalidActualDatesTasks.Keys);
            // 1 / 18 = 5.56%, a denominator twice the 9 total tasks.
            Assert.Equal("5.56", tool.InvalidActualDatesScore.ToString("f2"));
            Assert.Equal(new[] { "5", "11" }, tool.NoAssignedResourcesTasks.Keys);
            Assert.Equal("28.57", tool.NoAssignedResourcesScore.ToString("f2"));

            // Design, Build and Test were baselined to finish by the status date; Build and Test finish late,
            // Test is not finished, and Orphan has no baseline finish
            Assert.Equal(new[] { "3", "4" }, tool.MissedTasks.Keys);
            // 2 of the 3 tasks baselined to finish by the status date were missed: 2 / 3 = 66.67%.
            Assert.Equal("66.67", tool.MissedTasksScore.ToString("f2"));
            Assert.Equal(new[] { "4" }, tool.TraditionalBEITasks.Keys);
            // 2 of the 3 baselined tasks finished give 2 / 3 = 0.667.
            Assert.Equal("0.667", tool.TraditionalBEIScore.ToString("f3"));
            Assert.Equal(new[] { "4", "11" }, tool.RevisedBEITasks.Keys);
            // Counting Orphan, which has no baseline finish, as due gives 2 / 4 = 0.500.
            Assert.Equal("0.500", tool.RevisedBEIScore.ToString("f3"));

            // CPLI: the dummy task runs 281 days from the status date to the latest critical finish, and the
            // least float on the critical path is Document's -2 days
            Assert.Equal("Finish", tool.LatestFinishTask.Name);
            Assert.Equal(new DateTime(2024, 11, 8, 17, 0, 0), tool.LatestFinish);
            Assert.Equal("281.00", tool.CpliLengthInDays.ToString("f2"));
            Assert.Equal("-2.000", tool.CpliFloatInDays.ToString("f3"));
            // (281 + -2) / 281 = 279 / 281 = 0.992883.
            Assert.Equal("0.992883", tool.CpliScore.ToString("f6"));
            Assert.Null(tool.CPLIErrorText);
            // The dummy task added for the CPLI must be gone from the project once the assessment
            // ends.
            Assert.DoesNotContain(new Application().ActiveProject.Tasks.Cast<Task>(), t => t != null && t.Name == "SPA DUMMY TASK");
        }

        [Fact]
        public void TaskWithAnyLinkOtherThanFinishToStartCountsInTheRelationshipTypes()
        {
            // Rollout's first predecessor becomes start-to-start; its last stays finish-to-start
            ProjectHistoryItem schedule = Schedules.Copy("dcma.xml", "<PredecessorUID>6</PredecessorUID><Type>1</Type>", "<PredecessorUID>6</PredecessorUID><Type>3</Type>");

            // One link other than finish-to-start is enough, so Rollout (8) joins although its
            // other link stays FS.
            Assert.Equal(new[] { "4", "5", "7", "8" }, Calculate(schedule, s => { }).RelTypeTasks.Keys);
        }

        [Fact]
        public void LevelOfEffortTasksAreLeftOut()
        {
            ProjectHistoryItem schedule = Schedules.Copy("dcma.xml");

            // With no mapping every task counts; Flag1 or Text1 set to LOE leaves out Support
            // only, and a value no task holds leaves out none.
            Assert.Equal(10, Calculate(schedule, s => s.LOEMappingRelationship = MappingRelationship.None).numTotalTasks());
            Assert.Equal(9, Calculate(schedule, s =>
            {
                s.LOEMappingRelationship = MappingRelationship.CustomBoolField;
                s.LOEFieldName = "Flag1";
            }).numTotalTasks());
            Assert.Equal(9, Calculate(schedule, s =>
            {
                s.LOEMappingRelationship = MappingRelationship.CustomStringField;
                s.LOEFieldName = "Text1";
                s.LOEFieldValue = "LOE";
            }).numTotalTasks());
            Assert.Equal(10, Calculate(schedule, s =>
            {
                s.LOEMappingRelationship = MappingRelationship.CustomStringField;
                s.LOEFieldName = "Text1";
                s.LOEFieldValue = "Other";
            }).numTotalTasks());

            DCMATool byFilter = Calculate(schedule, s =>
            {
                s.LOEMappingRelationship = MappingRelationship.Filter;
                s.LOEFilterName = "Completed Tasks";
            });
            // The filter marks the completed Design and Build as level of effort, leaving 10 - 2 =
            // 8 tasks and none complete.
            Assert.Equal(8, byFilter.numTotalTasks());
            Assert.Equal(0, byFilter.numCompleteTasks());
        }

        [Fact]
        public void PlanningPeriodLimitsTheHighDurationTasks()
        {
            ProjectHistoryItem schedule = Schedules.Copy("dcma.xml");

            // Without a planning period both 50-day tasks count; six months from the status date
            // keep Train alone, and an end on 15 February keeps neither.
            Assert.Equal(2, Calculate(schedule, s => s.PlanningPeriod = DetailPlanningPeriod.NoPlanningPeriod).HighDurationTasks.Count);
            Assert.Equal(new[] { "7" }, Calculate(schedule, s => s.PlanningPeriod = DetailPlanningPeriod.SixMonthsFromStatus).HighDurationTasks.Keys);
            Assert.Empty(Calculate(schedule, s =>
            {
                s.PlanningPeriod = DetailPlanningPeriod.CustomDateRange;
                s.DetailPeriodEndDate = new DateTime(2024, 2, 15);
            }).HighDurationTasks);
        }

        [Fact]
        public void ScheduleWithoutStatusDateIsNotAssessed()
        {
            // Removing the status date element leaves the schedule without one, so calculate must
            // return false.
            ProjectHistoryItem schedule = Schedules.Copy("dcma.xml", "<StatusDate>2024-02-01T17:00:00</StatusDate>", "");

            DCMATool tool = Calculate(schedule, s => { }, false);

            Assert.Contains("set the status date", tool.Messages.Single());
        }

        [Fact]
        public void CpliIsNotComputedWhenTheStatusDateIsPastTheLatestCriticalFinish()
        {
            // A status date of 2 December lies after the latest critical finish of 8 November.
            ProjectHistoryItem schedule = Schedules.Copy("dcma.xml", "<StatusDate>2024-02-01T17:00:00</StatusDate>", "<StatusDate>2024-12-02T17:00:00</StatusDate>");

            DCMATool tool = Calculate(schedule, s => { });

            Assert.Equal("Status date cannot be greater than the last end date.", tool.CPLIErrorText);
            // -1 marks a CPLI that was not computed.
            Assert.Equal(-1, tool.CpliScore);
        }

        /// <summary>
        /// Runs the assessment as the window does, on the schedule of a history item.
        /// </summary>
        private static DCMATool Calculate(ProjectHistoryItem schedule, Action<DCMASettings> options, bool expected = true)
        {
            // Defaults with no LOE mapping and no planning period, so each test changes only what
            // its options set.
            var settings = new DCMASettings
            {
                ProjectItem = schedule.ToProjectSetItem(),
                ApplicationFolder = Schedules.DataFolder(),
                LOEMappingRelationship = MappingRelationship.None,
                PlanningPeriod = DetailPlanningPeriod.NoPlanningPeriod,
                DetailPeriodEndDate = DateTime.MaxValue
            };
            // Options are applied before the tool is built, because the tool is given the settings
            // at construction.
            options(settings);
            var tool = new DCMATool(settings, null);
            // calculate's result is checked here, so a test expecting failure must pass false.
            Assert.Equal(expected, tool.calculate());
            return tool;
        }
    }
}
