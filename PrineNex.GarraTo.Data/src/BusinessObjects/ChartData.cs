using System;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	[Serializable()]
	public class ChartData : IComparable<ChartData>
	{
		public const string AMOUNT_PROPERTYNAME = "Amount";
		public const string PROVISIONDATE_PROPERTYNAME = "ProvisionDate";

		public double? Amount { get; set; }

        public DateTime ProvisionDate { get; set; }

		public string DisplayName { get; set; }

		public ChartData( DateTime date, double value )
		{
			ProvisionDate = date;
			Amount = value;
		}

		public ChartData( string name, double value )
		{
			DisplayName = name;
			Amount = value;
		}

		/// <summary>
		/// Compares the current instance with another object of the same type.
		/// </summary>
		/// <param name="chartData">
		/// An object to compare with this instance.
		/// </param>
		/// <returns>
		/// The return value has the following meanings:
		/// Value Meaning
		/// Less than zero This instance precedes <paramref name="chartData"/> in the sort order.
		/// Zero This instance occurs in the same position in the sort order as <paramref name="chartData"/>.
		/// Greater than zero This instance follows <paramref name="chartData"/> in the sort order.
		/// </returns>
		public int CompareTo( ChartData chartData )
		{
			// A null argument sorts after every instance, so nulls collect at the end of an
			// ascending sort.
			if ( chartData == null )
			{
				return -1;
			}
			// Only the date is compared; items built with the name constructor all keep the
			// default date and compare equal.
			return ( ProvisionDate.CompareTo( chartData.ProvisionDate ));
		}
	}
}
