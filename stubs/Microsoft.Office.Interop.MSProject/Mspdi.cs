// Stand-in for Microsoft Project (see Application.cs): reading the elements of Microsoft Project XML (MSPDI).
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    internal static class Mspdi
    {
        internal static readonly XNamespace Ns = "http://schemas.microsoft.com/project";

        internal static DateTime? Date(XElement parent, string name)
        {
            XElement element = parent.Element(Ns + name);
            return element == null ? (DateTime?)null : DateTime.Parse(element.Value, CultureInfo.InvariantCulture);
        }

        internal static double Number(XElement parent, string name, double none)
        {
            XElement element = parent.Element(Ns + name);
            return element == null ? none : double.Parse(element.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a duration such as PT16H0M0S, in minutes.
        /// </summary>
        internal static double Minutes(XElement parent, string name)
        {
            XElement element = parent.Element(Ns + name);
            return element == null ? 0 : XmlConvert.ToTimeSpan(element.Value).TotalMinutes;
        }
    }
}
