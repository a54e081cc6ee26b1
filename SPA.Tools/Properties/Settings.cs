using System.Configuration;
using SPAInternal.Objects;

namespace SPA.Tools.Properties
{
    /// <summary>
    /// The tools' user settings: the history list of each tool.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// There is one shared instance, and Synchronized wraps it so that calls from several
        /// threads are serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The settings of the program
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The 14 Point Assessment's history list
        /// </summary>
        [UserScopedSetting]
        public ProjectHistoryList DCMAHistory
        {
            // The indexer key must match the property name exactly, or ApplicationSettingsBase
            // throws SettingsPropertyNotFoundException. The same holds for the other two lists.
            get { return (ProjectHistoryList)this["DCMAHistory"]; }
            set { this["DCMAHistory"] = value; }
        }

        /// <summary>
        /// The Trace Tool's history list
        /// </summary>
        [UserScopedSetting]
        public ProjectHistoryList LongestPathHistory
        {
            get { return (ProjectHistoryList)this["LongestPathHistory"]; }
            set { this["LongestPathHistory"] = value; }
        }

        /// <summary>
        /// The Circular Dependency Checker's history list
        /// </summary>
        [UserScopedSetting]
        public ProjectHistoryList CircularHistory
        {
            get { return (ProjectHistoryList)this["CircularHistory"]; }
            set { this["CircularHistory"] = value; }
        }
    }
}
