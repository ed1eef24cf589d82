/*
 * Adapts a business Calendar to the Gantt library's work calendar. Construction copies the
 * calendar's weekly working-time spans into the base calendar and, unless told not to, its own and
 * global non-working periods. Two methods then move a start or end date by a span of working time.
 * Serialization stores only the inner calendar and the Gantt model; after deserialization the base
 * calendar is rebuilt from the inner calendar inside a schedule session of that model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Gantt;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.Common.Gantt.Data;
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.Gantt
{
    [Serializable]
    public class WorkCalendar : Common.Gantt.WorkCalendar, ISerializable, IDeserializationCallback
    {
        #region private fields

        /// <summary>
        /// Source of all loaded working times and of CalendarId.
        /// </summary>
        private Calendar _innerGarraToCalendar;
        /// <summary>
        /// Used by serialization and by the rebuild in OnDeserialization.
        /// </summary>
        private IGanttModel _ganttModel;

        #endregion // fields

        #region constructor

        public WorkCalendar(Calendar garratoCalendar) : this(garratoCalendar, true)
        {
        }

        /// <summary>
        /// garratoCalendar must not be null, because its Name is read in the base constructor call
        /// before InitBaseCalendar's null check runs.
        /// </summary>
        public WorkCalendar(Calendar garratoCalendar, bool loadNonWorkingTimes)
            : base(garratoCalendar.Name, null)
        {
            _innerGarraToCalendar = garratoCalendar;
            // load base working and non working time by garrato calendar
            // note: loaded calendars are not all handled as base calendars but all 
            // are added into the hierarchie list of parent calendars like project calendars.
            
           
            InitBaseCalendar(InnerGarraToCalendar,loadNonWorkingTimes);
        }

        #endregion // constructor

        #region public methods

        public PrineNex.GarraTo.Data.BusinessObjects.Calendar InnerGarraToCalendar
        {
            get { return _innerGarraToCalendar; }
        }

        public System.Guid CalendarId
        {
            get { return InnerGarraToCalendar.CalendarId; }
        }

        #endregion // public methods

        #region private methods

        /// <summary>
        /// Rebuild path used after deserialization; it always includes non-working times.
        /// </summary>
        private void InitBaseCalendar()
        {
            InitBaseCalendar(InnerGarraToCalendar, true);
        }

        private void InitBaseCalendar(Calendar garratoCalendar, bool loadNonWorkingTimes)
        {
            if (garratoCalendar != null)
            {
                InitBaseWorkingTimes(garratoCalendar);
                if(loadNonWorkingTimes)
                    InitBaseNonWorkingTimes(garratoCalendar);
            }
        }

        /// <summary>
        /// Each day's list is read as start/end pairs: 08:00, 12:00, 13:00, 17:00 give 08:00-12:00
        /// and 13:00-17:00. An odd trailing entry is ignored, and a single entry gives an empty
        /// array. A day that is missing or has an empty list is set non-working.
        /// </summary>
        private void InitBaseWorkingTimes(Calendar garratoCalendar)
        {
            Dictionary<DayOfWeek, List<TimeSpan>> dictionary = garratoCalendar.GetWorkingDayTimeSpans();
            // The indexes 0 to 6 cast to DayOfWeek cover Sunday through Saturday.
            for (int dayIndex = 0; dayIndex < 7; dayIndex++)
            {
                DayOfWeek weekDay = (DayOfWeek)dayIndex;
                List<TimeSpan> workingTimes = null;
                if (dictionary.TryGetValue(weekDay, out workingTimes) && workingTimes.Count > 0)
                {
                    List<Common.Gantt.WorkingTime> gmtimes = new List<Common.Gantt.WorkingTime>();
                    for (int i = 0; i < workingTimes.Count - 1; i += 2)
                    {
                        gmtimes.Add(new Common.Gantt.WorkingTime(workingTimes[i], workingTimes[i + 1]));
                    }
                    base.SetWorkingTimes(weekDay, gmtimes.ToArray());
                }
                else
                {
                    base.SetNonWorking(weekDay);
                }
            }
        }

        /// <summary>
        /// The calendar's own periods are applied first and the global ones second; a period that
        /// makes the base calendar throw is skipped, so the rest still load.
        /// </summary>
        private void InitBaseNonWorkingTimes(Calendar garratoCalendar)
        {
            for (int i = 0; i < garratoCalendar.NonWorkingTimes.Count; i++)
            {
                PrineNex.GarraTo.Data.BusinessObjects.WorkingTimeDayOff nonWorkingTime = garratoCalendar.NonWorkingTimes[i];
                try
                {
                    base.SetNonWorking(nonWorkingTime.StartTime, nonWorkingTime.EndTime);
                }
                catch
                {
                    // do not break calendar initialization when invalid day time period has been found
                }
            }

            for (int i = 0; i < garratoCalendar.GlobalNonWorkingTimes.Count; i++)
            {
                PrineNex.GarraTo.Data.BusinessObjects.WorkingTimeDayOff nonWorkingTime = garratoCalendar.GlobalNonWorkingTimes[i];
                try
                {
                    base.SetNonWorking(nonWorkingTime.StartTime, nonWorkingTime.EndTime);
                }
                catch
                {
                    // do not break calendar initialization when invalid day time period has been found
                }
            }
        }

        #endregion // private methods

        #region Completing functions

        /// <summary>
        /// Calculates the start date for a given end date and a given duration.
        /// </summary>
        /// <param name="end"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        public DateTime CalculateStartForEndDate(DateTime end, TimeSpan duration)
        {
            // The first guess treats the whole span as working time. Each pass moves start back by
            // the shortfall: if duration is 8h and WorkBetween returns 4h, start moves back
            // another 4h. The loop ends only when the result equals duration exactly.
            DateTime start = end.Subtract(duration);

            TimeSpan workTime = WorkBetween(start, end);

            // Decrease steps and recalculate worktime.
            while (workTime != duration)
            {
                TimeSpan step = duration.Subtract(workTime);
                start = start.Subtract(step);
                workTime = WorkBetween(start, end);
            }

            // Both bounds are inclusive, so a start exactly at a working time's end still counts
            // as inside.
            bool isWorkingDay = IsWorkingDay(start);
            bool isInWorkingTime = false;
            foreach (Common.Gantt.WorkingTime workingTime in GetWorkingTimes(start))
            {
                if (workingTime.StartTime <= start.TimeOfDay && workingTime.EndTime >= start.TimeOfDay)
                {
                    isInWorkingTime = true;
                    break;
                }
            }

            // Move to the previous working time if the start lies outside of it.
            if (!isWorkingDay || !isInWorkingTime)
                start = PreviousWorkingTime(start);

            return start;
        }

        /// <summary>
        /// Calculates the end date for a given start date and a given duration.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        public DateTime CalculateEndForStartDate(DateTime start, TimeSpan duration)
        {
            // Same stepping as CalculateStartForEndDate, but end moves forward by the remaining
            // gap on each pass.
            DateTime end = start.Add(duration);

            TimeSpan workTime = WorkBetween(start, end);

            // Increase steps and recalculate worktime.
            while (workTime != duration)
            {
                TimeSpan step = duration.Subtract(workTime);
                end = end.Add(step);
                workTime = WorkBetween(start, end);
            }

            bool isWorkingDay = IsWorkingDay(end);
            bool isInWorkingTime = false;
            foreach (Common.Gantt.WorkingTime workingTime in GetWorkingTimes(end))
            {
                if (workingTime.StartTime <= end.TimeOfDay && workingTime.EndTime >= end.TimeOfDay)
                {
                    isInWorkingTime = true;
                    break;
                }
            }

            if (!isWorkingDay || !isInWorkingTime)
                end = NextNonWorkingTime(end);

            return end;
        }

        #endregion // Completing functions

        #region serialization

        /// <summary>
        /// Restores only the inner calendar and the model and clears BaseCalendar; working times
        /// are not loaded until OnDeserialization calls InitBaseCalendar.
        /// </summary>
        public WorkCalendar(SerializationInfo info, StreamingContext context)
        {
            _innerGarraToCalendar = info.GetValue("InnerCalendar", typeof(Calendar)) as Calendar;
            _ganttModel = info.GetValue("GanttModel", typeof(SchedulingBaseModel)) as IGanttModel;       
            base.BaseCalendar = null;
        }

        /// <summary>
        /// The model is written together with the calendar; the keys must match those read by the
        /// deserialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("InnerCalendar", InnerGarraToCalendar);
            info.AddValue("GanttModel", GanttModel);
        }

        /// <summary>
        /// Rebuilds the times while the scheduling model, if there is one, is in a schedule session
        /// and marked as loading. The finally block ends the session and clears IsLoading even if
        /// the rebuild throws; the session ends before IsLoading is reset.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            SchedulingBaseModel schedulingModel = this.GanttModel as SchedulingBaseModel;
            try
            {
                if (schedulingModel != null)
                {
                    schedulingModel.BeginScheduleSession();
                    schedulingModel.IsLoading = true;
                }
                InitBaseCalendar();
            }
            finally
            {
                if (schedulingModel != null)
                {
                    schedulingModel.EndScheduleSession();
                    schedulingModel.IsLoading = false;
                }
            }
        }

        #endregion // serialization

        #region private Properties

        /// <summary>
        /// Sets an instance of the GantModel
        /// </summary>
        internal IGanttModel GanttModel
        {
            // If this is null when OnDeserialization runs, the rebuild happens without a schedule
            // session.
            get { return _ganttModel; }
            set { _ganttModel = value; }      
        }
    }

    #endregion // private Properties
}
