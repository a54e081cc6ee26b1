namespace SPA.Tools
{
    using System;
    using System.Windows;
    using System.Windows.Interop;
    using Renderers;
    using SPA.Tools.criticalpath;
    using SPAInternal;

    /// <summary>
    /// Starts the program with the tool its command line names: 14pt (the default), trace or circular.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Creates the program's data folder and opens the tool over a hidden main window; the program ends when the tool closes.
        /// </summary>
        /// <param name="args">The tool's name</param>
        [STAThread]
        public static void Main(string[] args)
        {
            Globals.Log.WriteLogLine(LogType.Debug, "Starting " + string.Join(" ", args));
            // Each tool keeps its files here, under the user's roaming application data, in a
            // folder named by organization and then by title.
            string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Globals.Organization + "\\" + Globals.ApplicationTitle;
            var app = new Application();
            // the main window the tool opens over (its Owner): never shown, but with the handle an owner needs
            new WindowInteropHelper(new Window()).EnsureHandle();
            Window tool;
            // Only the first argument counts. With no argument, or one not listed here, the 14
            // point assessment opens.
            switch (args.Length > 0 ? args[0] : "14pt")
            {
                case "trace":
                    tool = new LongestPath(new LongestPathSettings { ApplicationFolder = dataFolder, ApplicationTitle = Globals.ApplicationTitle, LongestPathUseProjectStart = true, LongestPathUseProjectEnd = true });
                    break;
                case "circular":
                    tool = new CircularDependencyChecker(dataFolder, Globals.ApplicationTitle);
                    break;
                default:
                    tool = new DCMA14ptAssessment(dataFolder, Globals.ApplicationTitle);
                    break;
            }

            // The hidden window never closes, so the default shutdown on closing the last window
            // would never fire. Closing the tool has to end the program itself.
            tool.Closed += (sender, e) => app.Shutdown();
            app.Run(tool);
        }
    }
}
