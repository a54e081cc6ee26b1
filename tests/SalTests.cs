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
            var code = new LimitedScheduleTaskTimingConstraintTypeCode("MSON");
            Assert.Equal("MSON", code.Value);
            Assert.Equal("Must start on given date", code.Description);
            Assert.Equal("Labor", new CostCategoryCode("LAB").Description);
            Assert.Null(CostCategoryCodeModel.Model.Validate("MSON"));
        }

        [Fact]
        public void SetRefusesADuplicate()
        {
            var tasks = new Set<ProjectScheduleTask>();
            var task = new ProjectScheduleTask();
            tasks.Add(task);
            tasks.Add(new ProjectScheduleTask());

            Assert.Throws<Exception>(() => tasks.Add(task));
            Assert.Equal(2, tasks.Count);
        }
    }
}
