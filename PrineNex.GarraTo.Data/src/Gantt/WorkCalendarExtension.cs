/*
 * Extension methods that snap a date to a working day's boundary: GetEndOfDay searches forward for
 * a working day and uses the weekday's last working end time. GetStartOfDay searches backward and
 * uses the first working start time.
 */
using PrineNex.Common.Gantt;
using System;

namespace PrineNex.GarraTo.Data.Gantt
{
    public static class WorkCalendarExtension
    {
        #region Public Methods

        public static DateTime GetEndOfDay(this WorkCalendar calendar, DateTime currentDate)
        {
            DateTime workingDay = currentDate;
            // The search is capped at 365 steps; if no working day turns up, the date 365 days
            // later is used anyway.
            int maxDays = 365;
            while (!calendar.IsWorkingDay(workingDay) && maxDays > 0)
            {
                workingDay = workingDay.AddDays(1);
                maxDays--;
            }

            DayOfWeek currentWeekDay = workingDay.DayOfWeek;
            WorkingTime[] times = calendar.GetWorkingTimes(currentWeekDay);
            if (times.Length > 0)
            {
                // Uses the last entry's EndTime, so spans 08:00-12:00 and 13:00-17:00 give 17:00
                // on that date. Milliseconds are dropped, and a weekday with no spans gives
                // midnight.
                TimeSpan lastEndTime = times[times.Length - 1].EndTime;
                workingDay = new DateTime(workingDay.Year, workingDay.Month, workingDay.Day, lastEndTime.Hours, lastEndTime.Minutes, lastEndTime.Seconds);
            }
            else
            {
                workingDay = new DateTime(workingDay.Year, workingDay.Month, workingDay.Day, 0, 0, 0);
            }

            return workingDay;
        }

        public static DateTime GetStartOfDay(this WorkCalendar calendar, DateTime currentDate)
        {
            DateTime workingDay = currentDate;
            // Same 365-step cap as GetEndOfDay, but stepping backward.
            int maxDays = 365;
            while (!calendar.IsWorkingDay(workingDay) && maxDays > 0)
            {
                workingDay = workingDay.AddDays(-1);
                maxDays--;
            }

            DayOfWeek currentWeekDay = workingDay.DayOfWeek;
            WorkingTime[] times = calendar.GetWorkingTimes(currentWeekDay);            
            if (times.Length > 0)
            {
                // Uses the first entry's StartTime, so the same spans give 08:00; a weekday with
                // no spans again gives midnight.
                TimeSpan firstStartTime = times[0].StartTime;
                workingDay = new DateTime(workingDay.Year, workingDay.Month, workingDay.Day, firstStartTime.Hours, firstStartTime.Minutes, firstStartTime.Seconds);
            }
            else
            {
                workingDay = new DateTime(workingDay.Year, workingDay.Month, workingDay.Day, 0, 0, 0);
            }

            return workingDay;
        }

        #endregion // Public Methods
    }
}
