/*
 * Sorts preset positions in ascending OrdinalPosition, so 2 against 5 returns -1 and equal
 * positions return 0.
 */
using System.Collections.Generic;

namespace PrineNex.GarraTo.Data.BusinessObjects.Comparer
{
    public class PresetPositionOrdinalPositionComparer : IComparer<PresetPosition>
    {
        public int Compare(PresetPosition x, PresetPosition y)
        {
            PresetPosition first = x;
            PresetPosition second = y;

            // If either argument is null, the pair counts as equal.
            if (first != null && second != null)
            {
                if (first.OrdinalPosition < second.OrdinalPosition)
                { return -1; }

                if (first.OrdinalPosition == second.OrdinalPosition)
                { return 0; }

                return 1;
            }

            return 0;
        }
    }
}
