/*
 * Orders schedule chart resources by name, with null entries last. The resource whose name equals
 * the localized exchange calendar name also goes last, just before the nulls. For example, "Beta",
 * that calendar and "Alpha" sort as "Alpha", "Beta", then the calendar. Objects that are not
 * IResource compare as equal.
 */
#region

using System;
using System.Collections;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects.Comparer
{
    public class ScheduleChartNameComparer : IComparer
    {
        private string _exchangeCalenderName;

        public ScheduleChartNameComparer(string exchangeCalenderName)
        {
            _exchangeCalenderName = exchangeCalenderName;
        }

        public ScheduleChartNameComparer()
        {
        }

        private string ExchangeCalenderName
        {
            get
            {
                // The name comes from the constructor or, when none was given, from the string
                // resource, which is read once and then kept.
                if (_exchangeCalenderName == null)
                {
                    _exchangeCalenderName = PrineNex.Common.Resources.IQResourceManager.StringResources.GetString("EXCHANGECALENDER");
                }
                return _exchangeCalenderName;
            }
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Nulls sort after every non-null object, and two nulls are equal.
            if (x == null && y == null)
                return 0;
            if (x == null)
                return 1;
            if (y == null)
                return -1;

            IResource first = x as IResource;
            IResource second = y as IResource;

            if (first != null && second != null)
            {
                var isFirstExchangeCalendarEntry = first.Name == ExchangeCalenderName ? true : false;
                var isSecondExchangeCalendarEntry = second.Name == ExchangeCalenderName ? true : false;

                // The exchange calendar entry ranks after any other resource, so this check runs
                // before the plain name comparison.
                if (isFirstExchangeCalendarEntry && isSecondExchangeCalendarEntry)
                    return 0;

                if (isFirstExchangeCalendarEntry)
                    return 1;

                if (isSecondExchangeCalendarEntry)
                    return -1;

                return String.Compare(first.Name, second.Name);
            }

            return 0;
        }

        #endregion
    }
}
