using System;

namespace SPA.Tools.criticalpath
{
	/// <summary>
	/// The Trace Tool's options: where the path starts and ends, and how it is calculated.
	/// </summary>
	public class LongestPathSettings
	{
		public string ApplicationFolder { get; set; }

		public string ApplicationTitle { get; set; }

		public bool LongestPathUseProjectStart { get; set; }

		public DateTime LongestPathStartDate { get; set; }

		public bool LongestPathUseProjectEnd { get; set; }

		public DateTime LongestPathEndDate { get; set; }

		public bool LongestPathUseSelectedTask { get; set; }

		public bool LongestPathUseBaseline { get; set; }

		public bool LongestPathShowOnePath { get; set; }
	}
}
