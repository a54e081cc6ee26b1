/*
 * Checks that each sal code list accepts only its own codes and gives each one a description. Also
 * checks that Date.Empty is the earliest date and that Set refuses an item it already holds.
 */
using System;
using sal;
using sal.code;
using Xunit;

namespace Tests
{
    public class SalTests
    {
        [Fact]
        public void CodeValuesAreCheckedAgainstTheirCodeList()
        {
            // Creating a code checks the value against that type's own list.
            var code = new LimitedScheduleTaskTimingConstraintTypeCode("MSON");
            Assert.Equal("MSON", code.Value);
            Assert.Equal("Must start on given date", code.Description);
            Assert.Equal("Labor", new CostCategoryCode("LAB").Description);
            // Validate on the cost category list rejects a code from the constraint type list.
            // Assert.Throws<Exception> matches only System.Exception itself, not a derived type.
            Assert.Throws<Exception>(() => CostCategoryCodeModel.Model.Validate("MSON"));
            // The value Validate returns for a valid code throws when compared with a plain
            // string.
            Assert.Throws<Exception>(() => ((IComparable)CostCategoryCodeModel.Model.Validate("LAB")).CompareTo("LAB"));
        }

        [Fact]
        public void EveryCodeListRefusesACodeItDoesNotHold()
        {
            // Each constructor is given a code its list does not hold, and each must throw exactly
            // System.Exception.
            Assert.Throws<Exception>(() => new CostCategoryCode("XX"));
            Assert.Throws<Exception>(() => new CostManagementTypeCode("XX"));
            Assert.Throws<Exception>(() => new CostReportingTypeCode("XX"));
            Assert.Throws<Exception>(() => new DurationMeasureCode("XX"));
            Assert.Throws<Exception>(() => new EarnedValueMethodCode("XX"));
            Assert.Throws<Exception>(() => new LimitedScheduleTaskTimingConstraintTypeCode("XX"));
            Assert.Throws<Exception>(() => new PlanMeasureTypeCode("XX"));
            Assert.Throws<Exception>(() => new ProjectScheduleTaskRelationshipTypeCode("XX"));
            Assert.Throws<Exception>(() => new ProjectScheduleTaskTypeCode("XX"));
            Assert.Throws<Exception>(() => new WorkDayCode("XX"));
        }

        [Fact]
        public void EmptyDateIsTheEarliestDate()
        {
            // Date.Empty holds DateTime.MinValue, so any real date compares greater than it.
            Assert.Equal(DateTime.MinValue, Date.Empty.Value);
            Assert.True(((IComparable)new Date(2024, 2, 1)).CompareTo(Date.Empty) > 0);
            // Comparing with null throws rather than ordering null first.
            Assert.Throws<Exception>(() => ((IComparable)Date.Empty).CompareTo(null));
        }

        [Fact]
        public void SetRefusesADuplicate()
        {
            var tasks = new Set<ProjectScheduleTask>();
            var task = new ProjectScheduleTask();
            // Two separately created tasks are both accepted.
            tasks.Add(task);
            tasks.Add(new ProjectScheduleTask());

            // Adding the first instance again throws and leaves the count at two.
            Assert.Throws<Exception>(() => tasks.Add(task));
            Assert.Equal(2, tasks.Count);
        }
    }
}
