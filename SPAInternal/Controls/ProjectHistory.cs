using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SPACommon;
using SPACommon.Objects;
using SPAInternal.Objects;

namespace SPAInternal.Controls
{
    /// <summary>
    /// The schedule chooser of the tool windows: the history list, and a Browse button that adds schedules
    /// chosen through the first task provider at the top of the list.
    /// </summary>
    public class ProjectHistory : UserControl
    {
        private readonly ObservableCollection<ProjectHistoryItem> items = new ObservableCollection<ProjectHistoryItem>();
        /// <summary>
        /// DisplayMemberPath names ProjectHistoryItem.FriendlyName as text, so renaming that
        /// property leaves the rows blank.
        /// </summary>
        private readonly ListBox list = new ListBox { DisplayMemberPath = "FriendlyName", Height = 80 };

        /// <summary>
        /// Initializes a new instance of the ProjectHistory class.
        /// </summary>
        public ProjectHistory()
        {
            var browse = new Button { Content = "Browse...", MinWidth = 75, Margin = new Thickness(4, 0, 0, 0), VerticalAlignment = VerticalAlignment.Top };
            browse.Click += Browse_Click;
            // The button must be added before the list, because a DockPanel gives its remaining
            // space to its last child.
            DockPanel.SetDock(browse, Dock.Right);
            list.ItemsSource = items;
            // Every change is forwarded with no data, including those made by LoadMRU and Browse.
            // Handlers read SelectedProject.
            list.SelectionChanged += (sender, e) => SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            Content = new DockPanel { Children = { browse, list } };
        }

        /// <summary>
        /// Raised when another schedule is selected
        /// </summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>
        /// The selected schedule, or null
        /// </summary>
        public ProjectHistoryItem SelectedProject
        {
            get { return list.SelectedItem as ProjectHistoryItem; }
        }

        /// <summary>
        /// Shows the history list, the most recent schedule selected.
        /// </summary>
        public void LoadMRU(List<ProjectHistoryItem> historyItems)
        {
            items.Clear();
            historyItems.ForEach(items.Add);
            // Index 0 is the most recent schedule. An empty history clears the selection.
            list.SelectedIndex = items.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Gets the history list, the most recent schedule first.
        /// </summary>
        public List<ProjectHistoryItem> GetMRU()
        {
            // A copy is returned, so callers cannot change the displayed list.
            return items.ToList();
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            // Browse always uses the first provider in the list, whatever the selected schedule's
            // provider is.
            ITaskProvider provider = TaskProviderPluginManager.Instance.GetTaskProviderList()[0];
            var projects = new List<ProjectItemData>();
            // Nothing is added unless SelectProjects returns true.
            if (provider.SelectProjects(ref projects))
            {
                foreach (ProjectItemData project in projects)
                {
                    // Each schedule goes in at the top, so the last one chosen ends up first.
                    // Entries already listed are not removed.
                    items.Insert(0, new ProjectHistoryItem { FriendlyName = provider.RenderItemShortName(project), TaskProviderId = provider.Id, FileName = project.FileName });
                }

                // This raises SelectedItemChanged for the newly added schedule.
                list.SelectedIndex = 0;
            }
        }
    }
}
