/*
 * Holds the inputs for one DCMA check as settable properties: the application folder, the LOE
 * mapping relationship, field name, field value and filter name, the project to check, and the
 * detail planning period with its end date.
 */
using System;
using SPA.Tools.Properties;
using SPAInternal;
using SPAInternal.Objects;
using SPACommon.Objects;

namespace SPA.Tools
{
    public class DCMASettings
    {
        public string ApplicationFolder { get; set; }

        public MappingRelationship LOEMappingRelationship { get; set; }
        public string LOEFieldName { get; set; }
        public string LOEFieldValue { get; set; }
        public string LOEFilterName { get; set; }

        public ProjectSetItem ProjectItem { get; set; }

        public DetailPlanningPeriod PlanningPeriod { get; set; }
        public DateTime DetailPeriodEndDate { get; set; }

    }

    public enum DetailPlanningPeriod
    {
        NoPlanningPeriod,
        SixMonthsFromStatus,
        CustomDateRange
    }
}
