// Stands in for the maker's framework PrineNex.Common (not available): a choice list with the selected entry.
using System;
using System.Collections.Generic;

namespace PrineNex.Common.Utils
{
    [Serializable]
    public class IQList
    {
        public string SelectedItem { get; set; }

        public override string ToString()
        {
            return SelectedItem ?? string.Empty;
        }
    }
}
