using System;
using Microsoft.Office.Interop.MSProject;

namespace SPAInternal
{
    /// <summary>
    /// Helpers for Microsoft Project's object model
    /// </summary>
    public static class ProjectUtils
    {
        /// <summary>
        /// Opens a schedule in Microsoft Project (an open schedule becomes active).
        /// </summary>
        /// <returns>False when the schedule could not be opened</returns>
        public static bool TryOpenFile(Application app, string fileName, bool readOnly)
        {
            try
            {
                // Any exception from the COM call, such as for a missing file, becomes false, and
                // its cause is lost.
                return app.FileOpenEx(Name: fileName, ReadOnly: readOnly);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a number Project gives; its "NA" reads as 0.
        /// </summary>
        public static double ParseProjectDouble(object value)
        {
            return "NA".Equals(value) ? 0.0 : Convert.ToDouble(value);
        }

        /// <summary>
        /// Reads a date Project gives; its "NA" reads as DateTime.MinValue.
        /// </summary>
        public static DateTime ParseProjectDate(object value)
        {
            // Null also gives DateTime.MinValue, the same as "NA".
            return "NA".Equals(value) ? DateTime.MinValue : Convert.ToDateTime(value);
        }
    }
}
