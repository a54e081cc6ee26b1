// Stand-in for Actipro's WPF controls (ActiproSoftware.Shared.Wpf30), which no registry serves: small controls
// built on WPF's own, with just the members the tool windows use.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls
{
    /// <summary>
    /// The state of an operation a progress bar shows
    /// </summary>
    public enum OperationState
    {
        /// <summary>
        /// The operation runs normally
        /// </summary>
        Normal
    }

    /// <summary>
    /// A progress bar with an operation state
    /// </summary>
    public class AnimatedProgressBar : ProgressBar
    {
        /// <summary>
        /// The state of the operation the bar shows
        /// </summary>
        public OperationState State { get; set; }
    }
}
