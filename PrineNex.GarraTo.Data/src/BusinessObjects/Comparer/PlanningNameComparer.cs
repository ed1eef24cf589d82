/*
 * Orders plannings by Name using string.Compare.
 */
using System.Collections.Generic;

namespace PrineNex.GarraTo.Data.BusinessObjects.Comparer
{
    public class PlanningNameComparer : IComparer<Planning>
    {
        public int Compare(Planning x, Planning y)
        {
            Planning first = x;
            Planning second = y;
            // If either argument is null, the pair counts as equal.
            if (first != null && second != null)
            {
                return string.Compare(first.Name, second.Name);
            }
            return 0;
        }
    }
}
