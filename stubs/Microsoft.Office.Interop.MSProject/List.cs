// Stand-in for Microsoft Project's List object (see Application.cs).
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// A list of names, such as the task filters of a project
    /// </summary>
    public class List : IEnumerable
    {
        private readonly List<string> items;

        internal List(List<string> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
