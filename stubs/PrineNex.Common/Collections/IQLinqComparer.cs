// Stands in for the maker's framework PrineNex.Common (not available): compares objects by a key taken from each.
using System;
using System.Collections.Generic;

namespace PrineNex.Common.Collections.Comparer
{
    /// <summary>Orders objects by the key the selector takes from them (default comparer; nulls first).</summary>
    public class IQLinqComparer<T> : IComparer<T>
    {
        private readonly Func<T, object> _keySelector;

        public IQLinqComparer(Func<T, object> keySelector)
        {
            if (keySelector == null)
                throw new ArgumentNullException("keySelector");
            _keySelector = keySelector;
        }

        public int Compare(T x, T y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;
            return System.Collections.Comparer.Default.Compare(_keySelector(x), _keySelector(y));
        }
    }
}
