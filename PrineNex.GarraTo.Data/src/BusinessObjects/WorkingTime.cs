/*
 * Holds one calendar's working-time entry for a single weekday: which calendar it belongs to, the
 * weekday number, the start and end, whether the day is a work day, and an optional position.
 * Every settable property uses the same pattern. When the object is attached and the value really
 * differs, a cancellable changing event is raised before the field is written and a changed event
 * after it. Static helpers use a cached hours-per-day figure to turn raw durations into
 * working-day units, and format a duration as localized text. Instances sort by weekday.
 */
#region

using System;
using System.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(WorkingTime))]
    public class WorkingTime : BusinessObjectBase, IComparable<WorkingTime>
    {
        #region Constructors

        /// <summary>
        /// Each new instance gets a fresh Guid as its key. The deserialization constructor does not
        /// chain here, so a deserialized object keeps its stored id.
        /// </summary>
        public WorkingTime()
        {
            _workingTimeId = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the id already exists before the parent link
        /// is set.
        /// </summary>
        public WorkingTime(BusinessObject parent) : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// After the base restores the fields, the object is marked Unchanged so a deserialized
        /// entry is not seen as new or edited.
        /// </summary>
        public WorkingTime(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        #region Basic Data Access

        /// <summary>
        /// Builds a fresh model on each call and asks it for the typed loader.
        /// </summary>
        public static BusinessObjectDataLoader<WorkingTime> GetLoader()
        {
            var model = new GarraToPMModel(); // no UserContext here! GetLoader can be called by the ORM.
            return model.GetLoader<WorkingTime>();
        }

        public const string WORKINGTIMEID_PROPERTYNAME = "WorkingTimeId";


        [ColumnInfo(true, false)] 
        [PropertyName(WORKINGTIMEID_PROPERTYNAME)]
        private Guid _workingTimeId;

        [FieldName("_workingTimeId")]
        [PromptName(WORKINGTIMEID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid WorkingTimeId
        {
            // The setter is private, so the key can only be written from inside this class. Events
            // fire only when IsAttached is true and the old and new Guids differ. If a changing
            // handler sets Cancel, the method returns before the field is written and no changed
            // event is raised.
            private set
            {
                Guid previousValue = _workingTimeId;

                if (IsAttached && ((previousValue == null && value != null) || (previousValue != null && !previousValue.Equals(value))))
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(WORKINGTIMEID_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _workingTimeId = value;

                if (IsAttached && ((previousValue == null && value != null) || (previousValue != null && !previousValue.Equals(value))))
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(WORKINGTIMEID_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _workingTimeId; }
        }

        public const string CALENDARID_PROPERTYNAME = "CalendarId";


        [ColumnInfo(false, false)] 
        [PropertyName(CALENDARID_PROPERTYNAME)]
        private Guid _calendarId;

        [FieldName("_calendarId")]
        [PromptName(CALENDARID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid CalendarId
        {
            // Follows the same pattern. If a handler cancels, the entry stays with its previous
            // calendar.
            set
            {
                Guid previousValue = _calendarId;

                if (IsAttached && ((previousValue == null && value != null) || (previousValue != null && !previousValue.Equals(value))))
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CALENDARID_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _calendarId = value;

                if (IsAttached && ((previousValue == null && value != null) || (previousValue != null && !previousValue.Equals(value))))
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CALENDARID_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _calendarId; }
        }

        public const string WEEKDAY_PROPERTYNAME = "WeekDay";

        [ColumnInfo(false, false)] 
        [PropertyName(WEEKDAY_PROPERTYNAME)]
        private int _weekDay;

        [FieldName("_weekDay")]
        [PromptName(WEEKDAY_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int WeekDay
        {
            // The value is read as a DayOfWeek number (0 Sunday through 6 Saturday) by
            // WeekdayName. CompareTo also orders entries by it. No range check is made here.
            set
            {
                int previousValue = _weekDay;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(WEEKDAY_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _weekDay = value;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(WEEKDAY_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _weekDay; }
        }

        public const string STARTTIME_PROPERTYNAME = "StartTime";

        [ColumnInfo(false, false)] 
        [PropertyName(STARTTIME_PROPERTYNAME)]
        private DateTime _startTime;

        [FieldName("_startTime")]
        [PromptName(STARTTIME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime StartTime
        {
            // StartTime and EndTime are set independently, and Is24Hour reads their difference.
            set
            {
                DateTime previousValue = _startTime;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(STARTTIME_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _startTime = value;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(STARTTIME_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _startTime; }
        }

        public const string ENDTIME_PROPERTYNAME = "EndTime";

        [ColumnInfo(false, false)] 
        [PropertyName(ENDTIME_PROPERTYNAME)]
        private DateTime _endTime;

        [FieldName("_endTime")]
        [PromptName(ENDTIME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime EndTime
        {
            set
            {
                DateTime previousValue = _endTime;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ENDTIME_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _endTime = value;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ENDTIME_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _endTime; }
        }

        public const string ISWORKDAY_PROPERTYNAME = "IsWorkDay";

        [ColumnInfo(false, false)] 
        [PropertyName(ISWORKDAY_PROPERTYNAME)]
        private bool _isWorkDay;

        [FieldName("_isWorkDay")]
        [PromptName(ISWORKDAY_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool IsWorkDay
        {
            // Same guarded pattern. Assigning the current value raises no events.
            set
            {
                bool previousValue = _isWorkDay;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISWORKDAY_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _isWorkDay = value;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISWORKDAY_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _isWorkDay; }
        }

        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

        /// <summary>
        /// Nullable, so an entry can exist without a position.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        private int? _ordinalPosition;

        [FieldName("_ordinalPosition")]
        [PromptName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual int? OrdinalPosition
        {
             // Lifted nullable comparison: null to 3 counts as a change and raises events, while
             // null to null does not.
             set
             {
          	var previousValue = _ordinalPosition;

                  if (IsAttached && (previousValue != value))
                  {
                      var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, previousValue, value);
                      OnPropertyValueChanging(eventArgs);
                      if (eventArgs.Cancel)
                          return;
                  }

                _ordinalPosition = value;

                  if (IsAttached && (previousValue != value))
                  {
                      var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, previousValue, value);
                      OnPropertyValueChanged(eventArgs);
                  }
              }
           get { return _ordinalPosition; }
        }

        public const string IS24HOUR_PROPERTYNAME = "Is24Hour";


        public const string WEEKDAYNAME_PROPERTYNAME = "WeekdayName";


        /// <summary>
        /// Read from the shared cache on every access, so all instances and the FromDuration
        /// helpers see the same value.
        /// </summary>
        public static int WorkingHoursPerDay
        {
            get
            {
                return BusinessObjectCache.WorkingHoursPerDay;
            }
        }

        public string WeekdayName
        {
            get
            {
                // Enum.GetName maps 1 to "Monday". For a number outside 0–6 it returns null, and
                // the lookup key becomes just the "WEEKDAY_" prefix.
                string weekdayName = Enum.GetName(typeof (DayOfWeek), _weekDay);

                return ResourceManager.GetString("WEEKDAY_" + weekdayName);
            }
        }

        public bool Is24Hour
        {
            // True only when the full DateTime difference is exactly 24 hours. For example, 00:00
            // to 00:00 on the next date gives true, while 08:00 to 17:00 gives false.
            get { return (EndTime - StartTime == TimeSpan.FromHours(24)); }
        }

        #endregion

        #region public static TimeSpan FromDuration(double duration)

        /// <summary>
        /// Treats the number as clock hours. Values outside the range TimeSpan can hold, or NaN
        /// (every comparison fails), give TimeSpan.Zero. Example with 8 working hours per day: 27.5
        /// becomes 1.03:30, which the overload below turns into 3.03:30.
        /// </summary>
        public static TimeSpan FromDuration(double duration)
        {
            return ((duration <= TimeSpan.MaxValue.TotalHours) && (duration >= TimeSpan.MinValue.TotalHours)) ? FromDuration(TimeSpan.FromHours(duration)) : TimeSpan.Zero;
        }

        #endregion

        #region public static TimeSpan FromDuration(TimeSpan duration)

        /// <summary>
        /// Re-expresses clock time as working days, hours and minutes. Seconds and milliseconds are
        /// dropped.
        /// </summary>
        public static TimeSpan FromDuration(TimeSpan duration)
        {
            // When the cache reports zero hours per day, the duration is returned unchanged, which
            // also avoids a division by zero below.
            if (WorkingTime.WorkingHoursPerDay == 0)
                return duration;

            // Whole clock hours are split into working days plus the remainder. Example with 8
            // hours per day: 1 day 3 hours is 27 hours, which gives 3 days and 3 hours. Integer
            // division truncates toward zero, so -10 hours gives -1 day and -2 hours.
            int days = (duration.Days*24 + duration.Hours)/WorkingTime.WorkingHoursPerDay;
            int hours = (duration.Days*24 + duration.Hours)%WorkingTime.WorkingHoursPerDay;
            int minutes = duration.Minutes;

            return new TimeSpan(days, hours, minutes, 0);
        }

        #endregion

        #region public static string GetDurationString(TimeSpan duration)

        /// <summary>
        /// Builds text such as "2 &lt;days&gt; 1 &lt;hour&gt; 5 &lt;minutes&gt;" from whatever
        /// parts are positive. A zero or negative duration yields an empty string, and seconds are
        /// ignored.
        /// </summary>
        public static string GetDurationString(TimeSpan duration)
        {
            var days = duration.Days;
            var hours = duration.Hours;
            var minutes = duration.Minutes;

            var result = String.Empty;
            var seperator = String.Empty;

            // The day part comes first, so the separator is empty for it and becomes a space for
            // any later part.
            if (days > 0)
            {
                // The plural label is used only for counts above 1, so exactly 1 takes the
                // singular resource.
                string durationDayString = days > 1 ? IQResourceManager.StringResources.GetString("PrineNex.GarraToAddIn.Views.ProjectPlanningUserControl.Tooltip.lblDays_Text") : IQResourceManager.StringResources.GetString("PrineNex.GarraToAddIn.Views.ProjectPlanningUserControl.Tooltip.lblDay_Text");
                result = String.Format("{0} {1}", days, durationDayString);
                seperator = " ";
            }
            // The hour part uses the same singular/plural rule. A separator is prepended only when
            // a day part came before it.
            if (hours > 0)
            {
                string durationHoursString = hours > 1 ? IQResourceManager.StringResources.GetString("PrineNex.GarraToAddIn.Views.ProjectPlanningUserControl.Tooltip.lblHours_Text") : IQResourceManager.StringResources.GetString("PrineNex.GarraToAddIn.Views.ProjectPlanningUserControl.Tooltip.lblHour_Text");
                result += seperator + String.Format("{0} {1}", hours, durationHoursString);
                seperator = " ";
            }
            // The minute part is last, so the separator is not updated afterwards.
            if (minutes > 0)
            {
                string durationMinutesString = minutes > 1 ? IQResourceManager.StringResources.GetString("PrineNex.GarraToAddIn.Views.ProjectPlanningUserControl.Tooltip.lblMinutes_Text") : IQResourceManager.StringResources.GetString("PrineNex.GarraToAddIn.Views.ProjectPlanningUserControl.Tooltip.lblMinute_Text");
                result += seperator + String.Format("{0} {1}", minutes, durationMinutesString);
            }
            return result;
        }

        #endregion

        #region IComparable<WorkingTime> Members

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through
        /// IComparable&lt;WorkingTime&gt;, for example by a default sort. Equal weekdays compare as
        /// 0, so their relative order depends on the sort.
        /// </summary>
        int IComparable<WorkingTime>.CompareTo(WorkingTime obj)
        {
            if (obj == null)
                return 1; // Return here that this instance is later as the other one...

            // Comparison is only relevant on the weekday property for calendar daytimes.
            return this.WeekDay.CompareTo(obj.WeekDay);
        }

        #endregion
    }
}
