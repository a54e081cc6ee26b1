/*
 * Checks SPLog through the program's shared log and through a log of its own, and checks that
 * BackgroundWorkerEx.StopImmediately ends work that never finishes on its own.
 */
using System;
using System.IO;
using System.Threading;
using Renderers;
using SPAInternal;
using Xunit;

namespace Tests
{
    public class SPAInternalTests
    {
        [Fact]
        public void ProgramLogCreatesItsDataFolderAndWritesItsLines()
        {
            // The shared log's folder is the application data folder followed by
            // Globals.Organization and Globals.ApplicationTitle, joined as a Windows path.
            string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Globals.Organization + "\\" + Globals.ApplicationTitle;
            // The GUID makes the line unique, so finding it proves this write and not an earlier
            // run's.
            string line = "log test " + Guid.NewGuid();

            Globals.Log.WriteLogLine(LogType.Debug, line);

            Assert.Contains(line, File.ReadAllText(Path.Combine(dataFolder, "Renderers.log")));
        }

        [Fact]
        public void LogSkipsTheLinesBelowItsType()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // With WARN as the threshold, the Debug line below is dropped and the WARN and Error
            // lines are written.
            var log = new SPLog(folder, "test.log", LogType.WARN);

            log.WriteLogLine(LogType.Debug, "debug line");
            log.WriteLogLine(LogType.WARN, "warning line");
            log.WriteLogLine(LogType.Error, "error line");
            // Once LoggingEnabled is false, even an Error line is not written.
            log.LoggingEnabled = false;
            log.WriteLogLine(LogType.Error, "disabled line");

            string[] lines = File.ReadAllLines(Path.Combine(folder, "test.log"));
            Assert.Equal(2, lines.Length);
            // Only the end of each line is checked: the type name, a space and the message.
            Assert.EndsWith("WARN warning line", lines[0]);
            Assert.EndsWith("Error error line", lines[1]);
        }

        [Fact]
        public void StopImmediatelyEndsARunningWorkAsCancelled()
        {
            var worker = new BackgroundWorkerEx { WorkerSupportsCancellation = true };
            var started = new ManualResetEventSlim();
            var completed = new ManualResetEventSlim();
            bool cancelled = false;
            // The loop never checks CancellationPending, so only StopImmediately can end this
            // work.
            worker.DoWork += (sender, e) =>
            {
                started.Set();
                while (true)
                {
                    Thread.Sleep(10);
                }
            };
            worker.RunWorkerCompleted += (sender, e) =>
            {
                cancelled = e.Cancelled;
                completed.Set();
            };

            worker.RunWorkerAsync();
            // Waiting on started makes sure the work is running before it is stopped.
            Assert.True(started.Wait(5000));
            worker.StopImmediately();

            // RunWorkerCompleted still fires after StopImmediately, and it reports the work as
            // cancelled.
            Assert.True(completed.Wait(5000));
            Assert.True(cancelled);
        }
    }
}
