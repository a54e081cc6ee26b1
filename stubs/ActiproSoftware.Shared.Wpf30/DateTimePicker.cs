// Stand-in for Actipro's WPF controls (see AnimatedProgressBar.cs).
using System;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Calendar
{
    /// <summary>
    /// A date picker whose value may be empty
    /// </summary>
    public class DateTimePicker : DatePicker
    {
        /// <summary>
        /// The chosen date, or null
        /// </summary>
        public DateTime? Value
        {
            get { return SelectedDate; }
            set { SelectedDate = value; }
        }
    }
}
