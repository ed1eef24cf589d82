// Stands in for the maker's framework PrineNex.Common (not available): a choice list with the selected entry.
using System;
using System.Collections.Generic;

namespace PrineNex.Common.Utils
{
    [Serializable]
    public class IQList
    {
        private readonly List<string> _items = new List<string>();

        public List<string> Items
        {
            get { return _items; }
        }

        public string SelectedItem { get; set; }

        public override string ToString()
        {
            return SelectedItem ?? string.Empty;
        }
    }
}
