/*
 * Holds one named number of a series; the value is nullable, so an entry can exist with a name but
 * no number.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
        [Serializable()]
        public class BudgetCostSeries
        {
            /// <summary>
            /// Must match the property names below exactly, or the strings no longer name a real
            /// property.
            /// </summary>
            public const string SERIESNAME_PROPERTYNAME = "SeriesName";
            public const string SERIESVALUE_PROPERTYNAME = "SeriesValue";


            public BudgetCostSeries(string seriesName, double? seriesValue)
            {
                SeriesName = seriesName;
                SeriesValue = seriesValue;
            }

            public virtual string SeriesName { get; set; }
            public virtual double? SeriesValue { get; set; }
        }

}
