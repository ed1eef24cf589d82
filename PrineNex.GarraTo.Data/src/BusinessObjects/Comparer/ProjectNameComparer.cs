/*
 * Orders projects by Name using string.Compare, and treats the pair as equal when either one is
 * null.
 */
#region

using System.Collections.Generic;
using System.Linq.Expressions;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects.Comparer
{
    public class ProjectNameComparer : IComparer<Project>
    {
        #region IComparer<Project> Members

        public int Compare(Project x, Project y)
        {
            Project first = x;
            Project second = y;
            if (first != null && second != null)
            {
                return string.Compare(first.Name, second.Name);
            }

            return 0;
        }

        #endregion
    }
}
