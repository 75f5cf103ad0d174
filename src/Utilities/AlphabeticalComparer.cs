using System;
using System.Collections;

namespace TalreLin.Geometry.Utilities
{
    /// <summary>
    /// Compares the keys' text in alphabetical order.
    /// </summary>
    public class AlphabeticalComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return string.Compare(x?.ToString(), y?.ToString(), StringComparison.InvariantCulture);
        }
    }
}
