using System;
using System.IO;
using Renderers;
using SPACommon;
using SPAInternal;
using SPAInternal.Objects;
using Xunit;

// the Microsoft Project stand-in is one running Project for the whole process, as Project is for the program
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The test schedules under Data, read through the Microsoft Project task provider as the program reads them.
    /// </summary>
    internal static class Schedules
    {
        /// <summary>
        /// This must match the id the Microsoft Project provider plugin reports.
        /// </summary>
        public const string ProviderId = "{0C55248B-1F8C-4422-8E7B-9D6D56BEEE7B}";

        /// <summary>
        /// The static constructor runs before Schedules is first used, so the log is written before
        /// any provider is loaded.
        /// </summary>
        static Schedules()
        {
            // as at the program's start: the data folder, where PluginLoader writes its log
            Globals.Log.WriteLogLine(LogType.Debug, "Tests started");
        }

        public static ITaskProvider Provider
        {
            get { return TaskProviderPluginManager.Instance.GetTaskProviderById(ProviderId); }
        }

        /// <summary>
        /// A history item for a fresh copy of a schedule, which Project has not opened yet; oldText, when given,
        /// is replaced by newText in the copy.
        /// </summary>
        public static ProjectHistoryItem Copy(string name, string oldText = null, string newText = null)
        {
            // The source schedules sit in Data beside the test binaries and are never changed.
            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name));
            // Each copy goes into a new folder, so no test sees a file another test or Project has
            // already opened.
            string file = Path.Combine(DataFolder(), name);
            // Replace changes every occurrence, and an oldText that does not occur leaves the copy
            // unchanged without error.
            File.WriteAllText(file, oldText == null ? text : text.Replace(oldText, newText));
            return new ProjectHistoryItem { FriendlyName = name, TaskProviderId = ProviderId, FileName = file };
        }

        /// <summary>
        /// A temporary folder for a tool's data files.
        /// </summary>
        public static string DataFolder()
        {
            // A new Guid gives a new folder on every call; the folders are not deleted.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }
    }
}
