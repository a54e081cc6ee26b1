using System;
using System.Collections.Generic;
using System.Linq;
using PluginManager;
using SPACommon;

namespace SPAInternal
{
    /// <summary>
    /// The task providers: the ITaskProvider plug-ins in the Plugins folder, loaded once.
    /// </summary>
    public class TaskProviderPluginManager
    {
        /// <summary>
        /// Lazy's default mode builds the manager only once, even when threads race. Plug-ins load
        /// when Instance is first read, and an exception thrown there is rethrown on every later
        /// read.
        /// </summary>
        private static readonly Lazy<TaskProviderPluginManager> instance = new Lazy<TaskProviderPluginManager>(() => new TaskProviderPluginManager());

        private readonly List<ITaskProvider> providers;

        private TaskProviderPluginManager()
        {
            providers = new PluginLoader().GetPluginList<ITaskProvider>(typeof(ITaskProvider));
        }

        /// <summary>
        /// The one manager of the program
        /// </summary>
        public static TaskProviderPluginManager Instance
        {
            get { return instance.Value; }
        }

        /// <summary>
        /// Gets the task providers found.
        /// </summary>
        public List<ITaskProvider> GetTaskProviderList()
        {
            // This is the list itself, not a copy, so a caller's change affects every later
            // lookup.
            return providers;
        }

        /// <summary>
        /// Gets the task provider with the given id, or null.
        /// </summary>
        public ITaskProvider GetTaskProviderById(string id)
        {
            // Ids match ordinally and case-sensitively. With duplicate ids the first in the list
            // wins, and null comes back when none matches.
            return providers.FirstOrDefault(p => p.Id == id);
        }
    }
}
