using System;

namespace SPACommon
{
    /// <summary>
    /// The project-level values of one schedule
    /// </summary>
    public class ProjectInformation
    {
        /// <summary>
        /// Name of the project
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Start date of the project
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Finish date of the project
        /// </summary>
        public DateTime FinishDate { get; set; }

        /// <summary>
        /// Status date of the project, DateTime.MinValue when none is set
        /// </summary>
        public DateTime StatusDate { get; set; }

        /// <summary>
        /// Baseline start date of the project
        /// </summary>
        public DateTime BaselineStartDate { get; set; }

        /// <summary>
        /// Baseline finish date of the project
        /// </summary>
        public DateTime BaselineFinishDate { get; set; }

        /// <summary>
        /// Duration of the project in minutes
        /// </summary>
        public double Duration { get; set; }

        /// <summary>
        /// Baseline duration of the project in minutes
        /// </summary>
        public double BaselineDuration { get; set; }

        /// <summary>
        /// Length of a working day in hours
        /// </summary>
        public double DayDuration { get; set; }

        /// <summary>
        /// The provider the schedule is read through
        /// </summary>
        public ITaskProvider TaskProvider { get; set; }
    }
}
