/*
 * Groups a LongestPathSettings object, a folder path, an end-date flag and a project history item
 * as plain auto-properties with no validation; unset references stay null and the flag stays
 * false.
 */
using SPAInternal;
using SPAInternal.Objects;

namespace SPA.Tools
{
    public class LPSettings
    {
        public SPA.Tools.criticalpath.LongestPathSettings Settings
        {
            get;
            set;
        }

        public string ApplicationFolder
        {
            get;
            set;
        }

        public bool UseSettingsEndDate
        {
            get;
            set;
        }

        public ProjectHistoryItem ProjectItem
        {
            get;
            set;
        }
    }
}
