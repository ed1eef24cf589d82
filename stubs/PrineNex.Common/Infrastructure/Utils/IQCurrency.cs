// Stands in for the maker's framework PrineNex.Common (not available): an amount with its currency symbol.
using System;
using System.Globalization;

namespace PrineNex.Common.Utils
{
    [Serializable]
    public class IQCurrency
    {
        public IQCurrency(double value, string symbol)
        {
            Value = value;
            Symbol = symbol;
        }

        public double Value { get; set; }

        public string Symbol { get; set; }

        public override string ToString()
        {
            return Value.ToString("N2", CultureInfo.CurrentCulture) + (string.IsNullOrEmpty(Symbol) ? string.Empty : " " + Symbol);
        }
    }
}
