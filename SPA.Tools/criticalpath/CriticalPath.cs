/*
 * Finds the longest chains of linked tasks in one project set, measured in task durations clipped
 * to a user date window, and counts and lists every chain tied for longest. A calculatePath
 * overload loads the tasks, checks baseline values when UseBaseline is set, then calls
 * doCalculation. doCalculation asks ToolUtils for successor and predecessor maps and peels off
 * tasks with no remaining predecessors layer by layer. colorSuccessors pushes path lengths,
 * back-references and path counts forward into cplen, cpref and cpstats. CriticalPaths,
 * calcSmallestSlack and taskListFromPath read those maps, so a calculation must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SAL;
using System.Text;
using System.Linq;
using SPAInternal;
using SPAInternal.Objects;
using SPACommon;
using SPACommon.Objects;

namespace SPA.Tools.criticalpath
{
	class CriticalPath
	{
		/// <summary>
		/// Accumulates one line per task across every taskListFromPath call and is never cleared,
		/// so path.txt grows with each call.
		/// </summary>
		readonly StringBuilder sbPathDebug = new StringBuilder();

		/// <summary>
		/// Best path length ending at each task uid; every uid in cpref also has an entry here.
		/// </summary>
		private Dictionary<String, int> cplen;
		/// <summary>
		/// Back-references per task: the predecessors that give its best length, where "0" marks
		/// the start of a chain.
		/// </summary>
		private Dictionary<String, List<String>> cpref;
		private SPLog log;
		private long totalPaths;
		private List<String> longestNodes;

		/// <summary>
		/// Number of distinct longest paths that end at each task, summed over tied predecessors.
		/// </summary>
		Dictionary<String, long> cpstats;
		private int longestPathLength = 0;
		private bool useBaseline;

		private DateTime userStart;
		private DateTime userFinish;

		private String status;
		private int processCount = 0;
		private int totalProcessCount = 0;
		private String calcError;

		/// <summary>
		/// Filled lazily by CriticalPaths and only appended to, never reset.
		/// </summary>
		private List<List<String>> criticalPaths = new List<List<String>>();

		int smallestSlack = 100000;
		bool excludeSummaries = true;

		ToolUtils toolUtils;

		/// <summary>
		/// Both maps shrink during doCalculation as eraseNode removes processed tasks.
		/// </summary>
		Dictionary<String, List<String>> successors;
		Dictionary<String, List<String>> predecessors;

		BackgroundWorkerEx worker;
		bool showOnePath;

		private ProjectSetItem projectSetItem;
		private List<SAL.IBelrovelTask> tasks;
		private string appDataFolder;
		private ProjectInformation projectInfo;
		/// <summary>
		/// Working set of partial paths shared by buildPath and the recursive process calls.
		/// </summary>
		private List<List<String>> paths;

		/// <summary>
		/// Only stores its inputs and opens cp.log in appDataFolder; tasks are loaded on the first
		/// calculation.
		/// </summary>
		public CriticalPath(ProjectSetItem projectSet, ProjectInformation projectInfo, string appDataFolder, BackgroundWorkerEx worker)
		{
			projectSetItem = projectSet;
			log = new SPLog(appDataFolder, "cp.log");
			this.worker = worker;
			this.projectInfo = projectInfo;
			this.appDataFolder = appDataFolder;
		}

		public int calculatePath()
		{
			if (!useBaseline)
			{
				return calculatePath(projectInfo.StartDate, projectInfo.FinishDate);
			}
			else
			{
				// Reading the baseline dates is a test: if either getter throws, the calculation
				// stops with an error instead of using unset dates.
				try
				{
					DateTime bs = projectInfo.BaselineStartDate;
					DateTime bf = projectInfo.BaselineFinishDate;
				}
				catch (Exception)
				{
					calcError = "The project baseline start or finish date was not set.";
					return -1;
				}
				return calculatePath(projectInfo.BaselineStartDate, projectInfo.BaselineFinishDate);
			}
		}

		public int calculatePath(DateTime s, DateTime f)
		{
			if (tasks == null)
			{
				LoadTasks();
				if (tasks == null)
				{
					return -1;
				}
			}

			if (useBaseline)
			{
				if (!goodBaseline())
				{
					return -1;
				}
			}

			doCalculation(s, f);

			try
			{
				// Selects the end tasks with the greatest length. With lengths A=10 and B=10, both
				// are kept when showOnePath is false; when it is true, the equal case takes the
				// else branch, so only the task enumerated last survives.
				foreach (String finish in cplen.Keys)
				{
					if (cplen[finish] >= longestPathLength)
					{
						if (!showOnePath && cplen[finish] == longestPathLength)
						{
							longestNodes.Add(finish);
						}
						else
						{
							longestPathLength = cplen[finish];
							longestNodes.Clear();
							longestNodes.Add(finish);
						}
					}
				}
			}
			catch (Exception e)
			{
				log.WriteLogLine(LogType.WARN, "Exception locating longest path");
				log.WriteLogLine(LogType.WARN, e.Message);
				log.WriteLogLine(LogType.WARN, e.StackTrace);
			}

			// Each tied end task contributes its own path count, so ends with counts 2 and 3 give
			// 5.
			totalPaths = 0;
			foreach (String n in longestNodes)
			{
				totalPaths += cpstats[n];
			}

			return 0;
		}

		/// <summary>
		/// Uses only the chosen task's length, and the window ends at that task's (baseline) finish
		/// rather than the project finish.
		/// </summary>
		public int calculatePath(DateTime s, IBelrovelTask finishTask)
		{
			String finish = finishTask.UniqueID;
			DateTime f = DateTime.MaxValue;

			if (tasks == null)
			{
				LoadTasks();
				if (tasks == null)
				{
					return -1;
				}
			}

			if (useBaseline)
			{
				if (!goodBaseline())
				{
					return -1;
				}
				f = finishTask.BaselineFinish;
			}
			else
			{
				f = finishTask.Finish;
			}

			doCalculation(s, f);

			if (cplen.ContainsKey(finish))
			{
				longestPathLength = cplen[finish];
				longestNodes.Add(finish);
				totalPaths = cpstats[finish];
			}
			else
			{
				calcError = "A longest path could not be calculated for the selected task.";
				return -1;
			}

			return 0;
		}

		private void LoadTasks()
		{
			TaskAbstracter taskAbstracter = new TaskAbstracter();
			Dictionary<ExtractedTaskInformation, List<IBelrovelTask>> tasksByExtractedInfo =
				new Dictionary<ExtractedTaskInformation, List<IBelrovelTask>>();
			Dictionary<string, ProjectInformation> projectInformationByFilePath =
				new Dictionary<string, ProjectInformation>();
			if (taskAbstracter.ExtractTasks(tasksByExtractedInfo, projectInformationByFilePath,
											new List<ProjectSetItem>{ projectSetItem }))
			{
				// Only the first extracted project's task list is used; if extraction succeeds but
				// yields nothing, tasks stays null and the caller returns -1.
				tasks = tasksByExtractedInfo.Values.FirstOrDefault();
				toolUtils = new ToolUtils(tasks, excludeSummaries, appDataFolder);
			}
			else
			{
				// Every extraction error is appended to calcError, separated by spaces.
				taskAbstracter.ErrorList.ForEach(p => { calcError = calcError + p + " "; });
			}
		}

		/// <summary>
		/// A task is an entry once it has no predecessor entry left; with includeNoSucc false,
		/// tasks without successors are left out because they have nothing to propagate.
		/// </summary>
		private List<String> buildEntryNodes(bool includeNoSucc)
		{
			List<String> entries = new List<String>();
			foreach (String n in successors.Keys)
			{
				if (!predecessors.ContainsKey(n))
				{
					if (includeNoSucc || successors[n].Count > 0)
					{
						entries.Add(n);
					}
				}
			}
			return entries;
		}

		private void eraseNode(String targetuid)
		{
			// Removing the task from both maps releases its successors, which become entries once
			// their last predecessor is gone.
			successors.Remove(targetuid);
			
			foreach (String n in successors.Keys)
			{
				List<String> uidlist = successors[n];
				if (uidlist.Contains(targetuid))
				{
					uidlist.Remove(targetuid);
				}
			}

			predecessors.Remove(targetuid);

			// Emptied predecessor lists are collected first because removing keys while
			// enumerating predecessors.Keys would throw.
			List<String> eraselist = new List<String>();

			foreach (String n in predecessors.Keys)
			{
				List<String> uidlist = predecessors[n];

				if (uidlist.Contains(targetuid))
				{
					uidlist.Remove(targetuid);
					if (uidlist.Count == 0)
					{
						eraselist.Add(n);
					}
				}
			}

			foreach (String n in eraselist)
			{ 
				predecessors.Remove(n);
			}
		}

		private void doCalculation(DateTime s, DateTime f)
		{
			longestPathLength = 0;
			userStart = s;
			userFinish = f;

			cplen = new Dictionary<String, int>();
			cpref = new Dictionary<String, List<String>>();
			cpstats = new Dictionary<String, long>();
			longestNodes = new List<String>();

			toolUtils.buildData();
			successors = toolUtils.buildSuccessors();
			totalProcessCount = successors.Keys.Count;

			predecessors = toolUtils.buildPredecessors();

			// The first pass includes isolated tasks so that every starting task, even one with no
			// links, gets its own duration, a "0" back-reference and a path count of 1.
			List<String> entryNodes = buildEntryNodes(true);

			foreach (String node in entryNodes)
			{
				cplen[node] = getDuration(node);
				List<String> referenceList = new List<String>();
				referenceList.Add("0");
				cpref[node] = referenceList;
				cpstats[node] = 1;
			}

			entryNodes.Clear();
			entryNodes = buildEntryNodes(false);

			// Each pass handles one layer of entry tasks. Tasks caught in a dependency cycle
			// always keep a predecessor, so they never become entries and the loop ends without
			// them.
			while (haveSuccessors(entryNodes))
			{

				// The remaining key count is reported as progress, so it falls toward zero as
				// layers are erased.
				status = successors.Keys.Count + " nodes to process.";
				processCount = successors.Keys.Count;
				if(worker != null)
					worker.ReportProgress(processCount, status);

				foreach (String node in entryNodes)
				{
					colorSuccessors(node);
					eraseNode(node);
				}
				entryNodes.Clear();
				entryNodes = buildEntryNodes(false);
			}
		}

		private bool haveSuccessors(List<String> nodes)
		{
			foreach (String n in nodes)
			{
				if (successors[n].Count > 0)
				{
					return true;
				}
			}
			return false;
		}

		/*
		 * uid is a node that has been completely processed, meaning that
		 * colorSuccessors has been run on every predecessor of uid.
		 *
		 * For each successor of uid the length of the path through uid is
		 * calculated from the link type and lag. If it is at least as long
		 * as the path already known for the successor, cplen, cpref and
		 * cpstats are updated for that successor.
		 */
		private void colorSuccessors(String uid)
		{
			List<String> sucuids = successors[uid];

			foreach (String onesucuid in sucuids)
			{
				int uidlen = cplen[uid];
				String linktype = toolUtils.linkType(uid, onesucuid);
				int linklag = toolUtils.linkLag(uid, onesucuid);

				int treelength = 0;
				Actions cpactions = Actions.append;
				
				// FS: 480 through uid, successor 240, lag 0 gives 720. SS measures from uid's
				// start: 480 - 240 + 120 + 0 = 360. An unmatched link type leaves the length at 0
				// with append.
				switch (linktype)
				{
					case "FS":
						treelength = uidlen + getDuration(onesucuid) + linklag;
						if (cplen.ContainsKey(onesucuid) && treelength < cplen[onesucuid])
						{
							continue;
						}
						break;
					case "SS":
						treelength = uidlen - getDuration(uid) + getDuration(onesucuid) + linklag;
						if (cplen.ContainsKey(onesucuid) && treelength < cplen[onesucuid])
						{
							continue;
						}
						break;
					// When the successor alone outlasts the chain plus lag (uid 100, lag 0,
					// successor 300), the chain restarts at the successor with length 300, and
					// replace makes its back-reference "0".
					case "FF":
						if (getDuration(onesucuid) > uidlen + linklag)
						{
							treelength = getDuration(onesucuid);
							if (cplen.ContainsKey(onesucuid) && treelength < cplen[onesucuid])
							{
								continue;
							}
							else
							{
								cpactions = Actions.replace;
							}
						}
						else
						{
							treelength = uidlen + linklag;
							if (cplen.ContainsKey(onesucuid) && treelength < cplen[onesucuid])
							{
								continue;
							}
						}
						break;
					case "SF":
						treelength = uidlen + linklag;
						if (cplen.ContainsKey(onesucuid) && treelength < cplen[onesucuid])
						{
							continue;
						}
						break;
				}
				

				IBelrovelTask t = toolUtils.task(onesucuid);

				// A successor that finishes before the window starts counts as length 0, whatever
				// the link gave.
				if (ProjectUtils.ParseProjectDate(useBaseline ? t.BaselineFinish : t.Finish) < userStart)
				{
					treelength = 0;
				}

				if (!cplen.ContainsKey(onesucuid))
				{
					cplen.Add(onesucuid, treelength);
					List<String> relist = new List<String>();
					// A successor outside the window gets only "0", so backtracking in process
					// stops at it; its path count is copied from uid in either case.
					string refvalue = cpactions == Actions.append ? uid : "0";
					relist.Add(refvalue);
					if (inUserRange(onesucuid))
					{
						cpref[onesucuid] = relist;
					}
					else
					{
						List<String> nr = new List<String>();
						nr.Add("0");
						cpref[onesucuid] = nr;
					}
					cpstats[onesucuid] = cpstats[uid];
				}
				else if (treelength >= cplen[onesucuid])
				{
					// On a tie, the path count is recomputed as the sum over all non-"0"
					// back-references, for example refs A (2) and B (3) give 5.
					if (!showOnePath && treelength == cplen[onesucuid])
					{
						if (cpactions == Actions.append && inUserRange(onesucuid))
						{
							cpref[onesucuid].Add(uid);
						}

						/* this is a shaky way to deal with replaced nodes */
						if (cpactions == Actions.replace)
						{
							cpref[onesucuid].Add("0");
						}

						long pathCountMax = 0;
						foreach (String d in cpref[onesucuid])
						{
							if (!d.Equals("0"))
							{
								pathCountMax += cpstats[d];
							}
						}
						cpstats[onesucuid] = pathCountMax;
					}
					else if (treelength > cplen[onesucuid])
					{
						cplen.Remove(onesucuid);
						cplen.Add(onesucuid, treelength);

						// A strictly longer path discards the old references only for in-range
						// tasks, and keeps the previous count when the new reference is "0".
						String refvalue = cpactions == Actions.append ? uid : "0";

						if (inUserRange(onesucuid))
						{
							cpref[onesucuid].Clear();
							cpref[onesucuid].Add(refvalue);
						}

						if (!refvalue.Equals("0"))
						{
							cpstats[onesucuid] = cpstats[refvalue];
						}
					}
				}
			}

		}

		public void debugTaskList(String name, List<IBelrovelTask> taskList)
		{

			foreach (IBelrovelTask t in taskList)
			{
			}
		}

		/// <summary>
		/// Returns the task's (baseline) duration when it lies wholly inside the window, 0 when it
		/// lies wholly outside, and otherwise the length of the overlap from calculateDuration. If
		/// a getter throws, the error is logged and the last duration read is returned (0 if none).
		/// </summary>
		public int getDuration(String uid)
		{
			IBelrovelTask t = toolUtils.task(uid);

			int duration = 0;

			try
			{
				DateTime start = t.Start;
				DateTime finish = t.Finish;
				duration = (int)t.Duration;

				if (useBaseline)
				{
					start = t.BaselineStart;
					finish = t.BaselineFinish;
					duration = (int)t.BaselineDuration;
				}

				if (start >= userStart && finish <= userFinish)
				{
					return duration;
				}
				if (finish < userStart)
				{
					return 0;
				}
				if (start > userFinish)
				{
					return 0;
				}
				if (start < userStart && finish > userFinish)
				{
					return calculateDuration(userStart, userFinish);
				}
				if (start < userStart && finish <= userFinish)
				{
					return calculateDuration(userStart, finish);
					
				}
				if (start >= userStart && finish > userFinish)
				{
					return calculateDuration(start, userFinish);
				}
			}
			catch (Exception e)
			{
				log.WriteLogLine(LogType.WARN, "Exception in getDuration(): ");
				log.WriteLogLine(LogType.WARN, e.Message);
				log.WriteLogLine(LogType.WARN, e.StackTrace);
			}

			return duration;
		}

		public int calcSmallestSlack()
		{
			// 100000 is returned unchanged when there are no critical paths; reading CriticalPaths
			// builds them if needed.
			smallestSlack = 100000;

			try
			{
				foreach (List<String> path in CriticalPaths)
				{
					foreach (String uid in path)
					{
						int s = toolUtils.slack(uid);
						if (s < smallestSlack)
						{
							smallestSlack = s;
						}
					}
				}
			}
			catch (Exception e)
			{
				log.WriteLogLine(LogType.WARN, "Exception in calcSmallestSlack: ");
				log.WriteLogLine(LogType.WARN, e.Message);
				log.WriteLogLine(LogType.WARN, e.StackTrace);
			}

			return smallestSlack;
		}

		public int slackOfTask(IBelrovelTask t)
		{
			// Returns 0 when the slack lookup throws.
			int slack = 0;
			try
			{
				slack = toolUtils.slack(t.UniqueID);
			}
			catch (Exception e)
			{
				log.WriteLogLine(LogType.WARN, "Exception in slackOfTask: ");
				log.WriteLogLine(LogType.WARN, e.Message);
				log.WriteLogLine(LogType.WARN, e.StackTrace);
			}
			
			return slack;
		}

		/// <summary>
		/// Converts elapsed clock time to an integer length, truncated: 7 days × 0.7142857142857143
		/// × 8 × 60 = 2400.
		/// </summary>
		private static int calculateDuration(DateTime start, DateTime finish)
		{
			long ticks = finish.Ticks - start.Ticks;
			TimeSpan clockDuration = new TimeSpan(ticks);
			double workDuration = clockDuration.TotalDays * 0.7142857142857143 * 8 * 60;

			return (int)workDuration;
		}

		/// <summary>
		/// Each uid must come from a finished calculation, since cplen[uid] is read; path.txt in
		/// appDataFolder is overwritten on every call.
		/// </summary>
		public List<IBelrovelTask> taskListFromPath(List<String> path)
		{
			List<IBelrovelTask> l = new List<IBelrovelTask>();

			foreach (String uid in path)
			{
				l.Add(toolUtils.task(uid));
				sbPathDebug.AppendLine(uid + "\t" + getDuration(uid) + "\t" + cplen[uid]);
			}

			System.IO.File.WriteAllText(Path.Combine(appDataFolder, "path.txt"), sbPathDebug.ToString());

			return l;
		}

		public List<List<String>> CriticalPaths
		{
			get
			{
				// pre-req: a calculation has been performed and
				// so there are longestNodes that we can use to build
				// our paths.

				if (criticalPaths.Count != totalPaths)
				{
					foreach (String n in longestNodes)
					{
						buildPath(n);
						criticalPaths.AddRange(paths);
					}
				}

				return criticalPaths;
			}
		}

		/// <summary>
		/// Starts one path per back-reference of the end task, extends each backwards through
		/// process, then reverses each path so it runs from first task to endNode; a "0" reference
		/// yields just [endNode].
		/// </summary>
		private void buildPath(String endNode)
		{
			paths = new List<List<string>>();

			foreach (String n in cpref[endNode])
			{
				List<String> endpath = new List<String>();
				endpath.Add(endNode);
				paths.Add(endpath);
				process(n, endpath);
			}

			foreach (List<String> p in paths)
			{
				p.Reverse();
			}
		}

		private void process(String node, List<String> inList)
		{
			/* 0 is a termination point, otherwise proceed normally */
			if (node == "0" || !inUserRange(node))
			{
				return;
			}
			
			inList.Add(node);

			// With one reference the same list is extended in place. With several, a copy is made
			// for each branch and the original is removed by reference, so [E, D] with D referring
			// to B and C becomes two paths through B and through C.
			if (cpref[node].Count == 1)
			{
				process(cpref[node][0], inList);
			}
			else
			{
				foreach (String n in cpref[node])
				{
					List<String> newlist = new List<String>(inList);
					paths.Add(newlist);
					process(n, newlist);
				}
				paths.Remove(inList);
			}
		}

		/// <summary>
		/// Each baseline value is checked by reading it and catching the throw; null tasks,
		/// subproject tasks and, when excludeSummaries is set, summary tasks are skipped. The first
		/// failure names the task's uid and name in calcError.
		/// </summary>
		private bool goodBaseline()
		{
			try
			{
				DateTime baselineStart = projectInfo.BaselineStartDate;
			}
			catch (Exception)
			{
				calcError = "Calculation cannot be performed for baseline values.\r\n";
				calcError += "The project baseline start date was not set.";
				return false;
			}

			try
			{
				DateTime baselineFinish = projectInfo.BaselineFinishDate;
			}
			catch (Exception)
			{
				calcError = "Calculation cannot be performed for baseline values.\r\n";
				calcError += "The project baseline finish date was not set.";
				return false;
			}

			/* make sure each task has values for baseline start, finish, duration */
			foreach (IBelrovelTask t in tasks)
			{
				if (t == null || t.Subproject.Length > 0) continue;
				if (excludeSummaries && t.Summary == true) continue;

				try
				{
					DateTime c = t.BaselineStart;
					DateTime d = t.BaselineFinish;
					double dur = t.BaselineDuration;
				}
				catch (Exception)
				{
					calcError = "Calculation cannot be performed for baseline values.\r\n";
					calcError += "At least one task is missing a baseline value.\r\n";
					calcError += "Task: (uid = " + t.UniqueID + ") " + t.Name;
					return false;
				}
			}

			return true;
		}

		public bool UseBaseline
		{
			set { this.useBaseline = value; }
			get { return useBaseline; }
		}

		public bool ShowOnePath
		{
			set { this.showOnePath = value; }
			get { return showOnePath; }
		}

		/// <summary>
		/// True when the task's (baseline) interval overlaps the window at all, touching ends
		/// included: a finish equal to userStart counts. False when it lies wholly outside or a
		/// date getter throws.
		/// </summary>
		private bool inUserRange(String uid)
		{
			IBelrovelTask t = toolUtils.task(uid);

			try
			{
				DateTime start = t.Start;
				DateTime finish = t.Finish;

				if (useBaseline)
				{
					start = t.BaselineStart;
					finish = t.BaselineFinish;
				}

				if (start >= userStart && finish <= userFinish)
				{
					return true;
				}
				if (finish < userStart)
				{
					return false;
				}
				if (start > userFinish)
				{
					return false;
				}
				if (start < userStart && finish > userFinish)
				{
					return true;
				}
				if (start < userStart && finish <= userFinish)
				{
					return true;
				}
				if (start >= userStart && finish > userFinish)
				{
					return true;
				}
			}
			catch (Exception e)
			{
				log.WriteLogLine(LogType.WARN, "Exception in inUserRange(): ");
				log.WriteLogLine(LogType.WARN, e.Message);
				log.WriteLogLine(LogType.WARN, e.StackTrace);
			}
			return false;
		}

		public int LongestPathLength
		{
			get { return longestPathLength; }
		}

		public float LongestPathLengthInDays
		{
			get
			{
				// With DayDuration 8, a length of 960 gives 2.0.
				return longestPathLength / ((float)(projectInfo.DayDuration * 60.0));
			}
		}

		public int SmallestSlack
		{
			get { return smallestSlack; }
		}

		public string Status
		{
			get { return status; }
		}

		public int ProcessCount
		{
			get { return processCount; }
		}

		public int TotalProcessCount
		{
			get { return totalProcessCount; }
		}

		public long TotalPaths
		{
			get { return totalPaths; }
		}

		public string CalcError
		{
			get { return calcError; }
		}

		/// <summary>
		/// Decides what a successor refers back to: append points to the predecessor, while replace
		/// records "0" so the chain restarts at the successor.
		/// </summary>
		private enum Actions
		{
			append,
			replace
		}
	}
}
