/*
 * Represents one weekday of a working calendar, keyed by calendar id and day number. On first
 * access it builds its working periods from the shared business object cache, sorted by start
 * time. Each period later inserted is stamped with this day's weekday, calendar id and work-day
 * flag. Add24HourWorkingTime replaces the list with one period from midnight to midnight.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	[Serializable()]
	public class WorkingTimeDay : BusinessObjectBase
	{
		private BusinessObjectList<WorkingTime> _workingTimes = null;

		#region Constants. 

		public const string CALENDARID_PROPERTYNAME = "CalendarId";
		[PropertyName( CALENDARID_PROPERTYNAME )]
		private Guid _calendarId;

		public const string WEEKDAY_PROPERTYNAME = "WeekDay";
		[PropertyName( WEEKDAY_PROPERTYNAME )]
		private int _weekDay;

		public const string ISWORKDAY_PROPERTYNAME = "IsWorkDay";
		public const string WORKINGTIMESSTRING_PROPERTYNAME = "WorkingTimesString";
		public const string WEEKDAYNAME_PROPERTYNAME = "WeekdayName";

		#endregion

		public WorkingTimeDay()
		{
		}

		public WorkingTimeDay( Guid calendarId, int weekday )
		{
			_calendarId = calendarId;
			_weekDay = weekday;
		}

		#region Serialization 

		public WorkingTimeDay( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

		#endregion

		[PromptName(CALENDARID_PROPERTYNAME)]
		[FieldName("_calendarId")]
		public virtual Guid CalendarId { get { return _calendarId; } }

		[PromptName(WEEKDAY_PROPERTYNAME)]
		[FieldName("_weekDay")]
		public virtual int WeekDay { get { return _weekDay; } }

		[PromptName(ISWORKDAY_PROPERTYNAME)]
		public bool IsWorkDay
		{
			// Only the first period's flag counts, and a day with no periods is never a work day.
			get { return WorkingTimes.Count > 0 &&  WorkingTimes[0].IsWorkDay; }
		}

		[PromptName( WEEKDAYNAME_PROPERTYNAME )]
		public string WeekdayName
		{
			get
			{
				// _weekDay is read as a DayOfWeek number from 0 (Sunday) to 6 (Saturday), so 1
				// gives the key WEEKDAY_MONDAY.
				var resWorkingTimeName = "WEEKDAY_"+Enum.GetName( typeof( DayOfWeek ), _weekDay ).ToUpper();
				return ResourceManager.GetString( resWorkingTimeName );
			}
		}

		public BusinessObjectList<WorkingTime> WorkingTimes
		{
			get
			{
				if ( _workingTimes == null )
				{
					var wkt = BusinessObjectCache.WorkingTimes.FindAll( workingTimes => workingTimes.CalendarId == CalendarId
						&& workingTimes.WeekDay == WeekDay );

					foreach ( var wktDay in wkt )
					{
						// Items take this day as parent only while a data model is set. Each
						// item's model is then cleared, and this day's model is cleared after the
						// list is built.
						if ( _dataModel != null )
						{
						   wktDay.SetParentBusinessObject( this );
						}
						wktDay.SetDataModel(null);
					}
                    var sortedList = from weekDay in wkt orderby weekDay.StartTime select weekDay;
                    _workingTimes = new BusinessObjectList<WorkingTime>( sortedList );

					( ( ObserverList<WorkingTime> )_workingTimes ).Inserted += _workingTimes_Inserted;
					_dataModel = null;
				}
				return _workingTimes;
			}
		}

		[PromptName( WORKINGTIMESSTRING_PROPERTYNAME )]
		public string WorkingTimesString
		{
			get
			{
				if ( WorkingTimes.Count > 0 && IsWorkDay )
				{
					// Each period uses the short time pattern; under a 24-hour culture this gives,
					// for example, 08:00-12:00; 13:00-17:00.
					return string.Join( "; ", ( from wt in WorkingTimes select string.Format("{0:t}",wt.StartTime) + "-" + string.Format("{0:t}",wt.EndTime) ) );
				}
				return string.Empty;
			}
		}

		void _workingTimes_Inserted( object sender, ObserverListInsertEventArgs<WorkingTime> e )
		{
			e.Item.WeekDay = WeekDay;
			e.Item.CalendarId = CalendarId;
			e.Item.IsWorkDay = IsWorkDay;
		}

	    internal void Add24HourWorkingTime()
	    {
            // Change Workingtime of this day to 24 hours.
            WorkingTime workingTime = new WorkingTime();
            workingTime.IsWorkDay = true;
            // The 1900 date carries only the time of day; ending at the next midnight makes the
            // period span a full 24 hours.
            workingTime.StartTime = new DateTime(1900, 1, 1, 0, 0, 0);
            workingTime.EndTime = new DateTime(1900, 1, 2, 0, 0, 0);

            // Replaces any cached list and subscribes before Add, so the new period is stamped
            // with this day's weekday and calendar id.
            _workingTimes = new BusinessObjectList<WorkingTime>();
            ((ObserverList<WorkingTime>)_workingTimes).Inserted += _workingTimes_Inserted;
            _workingTimes.Add(workingTime);
	    }
	}
}
