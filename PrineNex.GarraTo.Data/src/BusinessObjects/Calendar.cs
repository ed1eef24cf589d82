/*
 * A persisted calendar record that holds an id, a name and an optional imported flag, plus working
 * days and days off kept in memory and built on first access. Property setters raise cancellable
 * changing events and then changed events, but only while the object is attached and the value
 * really differs. The working days, as weekday plus time intervals, are turned by
 * GetWorkingDayTimeSpans into sorted boundary lists per DayOfWeek, and Equals compares two
 * calendars by those intervals. Lists of days off filled from BusinessObjectCache copy every
 * insert or removal into the DataModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;


namespace PrineNex.GarraTo.Data.BusinessObjects
{

[Serializable()]
[DoNotObfuscateType]
[TableInfo(typeof(Calendar))]
public class Calendar : BusinessObjectBase, IComparable<Calendar>
{
	/// <summary>
	/// The primary key; every constructor that chains to the parameterless one assigns a fresh
	/// random Guid here.
	/// </summary>
	[PropertyName(CALENDARID_PROPERTYNAME)]
	[ColumnInfo(forcePrimaryKey:true)]
	private Guid _calendarId;
	public const string CALENDARID_PROPERTYNAME = "CalendarId";

	[PropertyName(NAME_PROPERTYNAME)]
	[ColumnInfo]
	private string _name;
	public const string NAME_PROPERTYNAME = "Name";

	[PropertyName(IMPORTED_PROPERTYNAME)]
	[ColumnInfo(allowColumnClipping:true)]
	private Nullable<Boolean> _imported;
	public const string IMPORTED_PROPERTYNAME = "Imported";

	/// <summary>
	/// A new calendar never starts with one of the well-known ids below; only SetPrimaryKeyValue,
	/// as in GetInternal24HoursCalendar, gives it one.
	/// </summary>
	public Calendar()
	{
		_calendarId = Guid.NewGuid();
	}

	/// <summary>
	/// Runs the parameterless constructor first, so the new Guid exists before the parent is
	/// linked.
	/// </summary>
	public Calendar(BusinessObject parent) : this()
	{
		SetParentBusinessObject(parent);
	}

	public Calendar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
	{
		// Explicitly mark as clean, business entities in deserialized state must not be dirty
		ObjectState = PrineNex.Common.Data.BusinessObjects.BusinessObjectState.Clean; 
	}

	/// <summary>
	/// Creates a new GarraToPMModel on every call and returns its loader for calendars.
	/// </summary>
	public static BusinessObjectDataLoader<Calendar> GetLoader()
	{
		return new GarraToPMModel().GetLoader<Calendar>();
	}

	[FieldName("_calendarId")]
	[PromptName(CALENDARID_PROPERTYNAME, null, false, false)]
	[ColumnInfo(forcePrimaryKey : true)]
	public virtual Guid CalendarId
	{
		get { return _calendarId; }
		// The setter is private; like the other setters, a handler can veto the change through
		// eh.Cancel, and then the field keeps its old value.
		private set
		{
			Guid oldValue = _calendarId;
        
			// A detached object, or an assignment of the same value, updates the field silently
			// with no events.
			if ( IsAttached && oldValue != value )
			{
				BusinessObjectPropertyValueChangingEventArgs eh = new BusinessObjectPropertyValueChangingEventArgs(CALENDARID_PROPERTYNAME, oldValue, value);
				OnPropertyValueChanging(eh);
				if ( eh.Cancel )
				{
					// Abort the assignment operation here:
					return;
				}
			}

			_calendarId = value;
        
			if ( IsAttached && oldValue != value )
			{
				BusinessObjectPropertyValueChangedEventArgs eh = new BusinessObjectPropertyValueChangedEventArgs(CALENDARID_PROPERTYNAME, oldValue, value);
				OnPropertyValueChanged(eh);
			}
		}
	}

	[FieldName("_name")]
	[PromptName(NAME_PROPERTYNAME, null, false, false)]
	[ColumnInfo(length : 255)]
	public virtual string Name
	{
		get { return _name; }
		set
		{
			string oldValue = _name;
        
			if ( IsAttached && oldValue != value )
			{
				BusinessObjectPropertyValueChangingEventArgs eh = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
				OnPropertyValueChanging(eh);
				if ( eh.Cancel )
				{
					// Abort the assignment operation here:
					return;
				}
			}

			_name = value;
        
			if ( IsAttached && oldValue != value )
			{
				BusinessObjectPropertyValueChangedEventArgs eh = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
				OnPropertyValueChanged(eh);
			}
		}
	}

	[FieldName("_imported")]
	[PromptName(IMPORTED_PROPERTYNAME, null, false, false)]
	[ColumnInfo(allowColumnClipping : true)]
	public virtual Nullable<Boolean> Imported
	{
		get { return _imported; }
		set
		{
			Nullable<Boolean> oldValue = _imported;
        
			if ( IsAttached && oldValue != value )
			{
				BusinessObjectPropertyValueChangingEventArgs eh = new BusinessObjectPropertyValueChangingEventArgs(IMPORTED_PROPERTYNAME, oldValue, value);
				OnPropertyValueChanging(eh);
				if ( eh.Cancel )
				{
					// Abort the assignment operation here:
					return;
				}
			}

			_imported = value;
        
			if ( IsAttached && oldValue != value )
			{
				BusinessObjectPropertyValueChangedEventArgs eh = new BusinessObjectPropertyValueChangedEventArgs(IMPORTED_PROPERTYNAME, oldValue, value);
				OnPropertyValueChanged(eh);
			}
		}
	}

	/// <summary>
	/// IsDefault and IsDefault24 compare only the id, so a copy with another id is never the
	/// default, even with equal working times.
	/// </summary>
	public bool IsDefault => this.CalendarId == DefaultCalendarId;
	public bool IsDefault24 => this.CalendarId == Default24HourCalendarId;

	/// <summary>
	/// If the cache yields null for DefaultCalendarId, this returns a plain new calendar with a
	/// random id, so IsDefault is false on the fallback.
	/// </summary>
	public static Calendar GetDefaultCalendar()
	{
		var defaultCalendar = BusinessObjectCache.Calendars[DefaultCalendarId];

		if (defaultCalendar == null)
			defaultCalendar = new Calendar();

		return defaultCalendar;
	}

	/// <summary>
	/// Builds an uncached calendar with the fixed internal id and seven working days, each covering
	/// the whole day; nothing is added to the DataModel.
	/// </summary>
	public static Calendar GetInternal24HoursCalendar()
	{
		var defaultCalendar = new Calendar();
		defaultCalendar.SetPrimaryKeyValue(Internal24HourCalendarId);
		defaultCalendar._workingDays = new BusinessObjectList<WorkingTimeDay>();

		// set the working days
		var days = Enum.GetValues(typeof(DayOfWeek));
		foreach (int weekDay in days)
		{
			// The days get Guid.Empty as their calendar reference rather than this calendar's id.
			var workingDay = new WorkingTimeDay(Guid.Empty, weekDay);
			workingDay.Add24HourWorkingTime();

			defaultCalendar._workingDays.Add(workingDay);
		}

		return defaultCalendar;
	}

	/// <summary>
	/// Queries the Planning loader on each access; true when at least one planning refers to this
	/// CalendarId.
	/// </summary>
	public bool IsCalendarUsed => DataModel.GetLoader<Planning>().Count(planning => planning.CalendarId == CalendarId) > 0;

	/// <summary>
	/// The first read creates one WorkingTimeDay per DayOfWeek, seven in all, linked to this
	/// CalendarId; if AddWorkingDay or CopyHook set the list first, this fill is skipped.
	/// </summary>
	public BusinessObjectList<WorkingTimeDay> WorkingDays
	{
		get
		{
			if (_workingDays == null)
			{
				_workingDays = new BusinessObjectList<WorkingTimeDay>();

				var days = Enum.GetValues(typeof(DayOfWeek));
				foreach (int weekDay in days)
				{
					_workingDays.Add(new WorkingTimeDay(CalendarId, weekDay));
				}
			}

			return _workingDays;
		}
	}

	public BusinessObjectList<WorkingTimeDayOff> NonWorkingTimes
	{
		get
		{
			if (_nonWorkingTimes == null)
			{
				// Takes only days off that are not global and belong to this calendar; the event
				// hooks are attached once, when the list is built.
				_nonWorkingTimes = BusinessObjectCache.NonWorkingTimes.FindAll(nonWorkingTimes => !nonWorkingTimes.IsGlobal && nonWorkingTimes.CalendarId == CalendarId);
				_nonWorkingTimes.Inserted += _nonWorkingTimes_Inserted;
				_nonWorkingTimes.Removed += _nonWorkingTimes_Removed;
			}

			return _nonWorkingTimes;
		}
	}

	/// <summary>
	/// Loaded once from the cache and not refreshed afterwards, so global days off added later do
	/// not show up on this instance.
	/// </summary>
	public BusinessObjectList<WorkingTimeDayOff> GlobalNonWorkingTimes
	{
		get
		{
			if (_globalNonWorkingTimes == null)
			{
				_globalNonWorkingTimes = BusinessObjectCache.NonWorkingTimes.FindAll(nonWorkingTimes => nonWorkingTimes.IsGlobal);
			}

			return _globalNonWorkingTimes;
		}
	}

	/// <summary>
	/// True as soon as one work day has an interval of positive length; days not marked as work
	/// days are ignored even if they hold times.
	/// </summary>
	public bool HasWorkingTime
	{
		get
		{
			foreach (var weekDay in WorkingDays)
			{
				if (weekDay.IsWorkDay)
				{
					foreach (var workingTime in weekDay.WorkingTimes)
					{
						if (workingTime.EndTime - workingTime.StartTime > TimeSpan.Zero)
						{
							return true;
						}
					}
				}
			}

			return false;
		}
	}

	#region Non DB-Table members

	/// <summary>
	/// Null until WorkingDays, AddWorkingDay, CopyHook or GetInternal24HoursCalendar sets it.
	/// </summary>
	private BusinessObjectList<WorkingTimeDay> _workingDays;

	private BusinessObjectList<WorkingTimeDayOff> _nonWorkingTimes;

	private BusinessObjectList<WorkingTimeDayOff> _globalNonWorkingTimes;

	/// <summary>
	/// Well-known ids that IsDefault, IsDefault24, GetDefaultCalendar and
	/// GetInternal24HoursCalendar compare against or assign.
	/// </summary>
	public static Guid DefaultCalendarId = new Guid("2b389035-8083-499b-a46b-561e1269f817");
	public static Guid Default24HourCalendarId = new Guid("f72e7ee2-7638-4a28-b26f-3d7fef8c3e05");
	public static Guid Internal24HourCalendarId = new Guid("80CD516E-F9B3-4529-B981-0ACCEDCC1DD2");

	public static Guid DefaultWeekendCalendarId = new Guid("715E81E3-8ABD-4C56-B8CC-3E84F129CE7F");
	#endregion

	#region Methods

	public static void ToLocalDateTime(TimeSpan utcOffset)
	{
	}


	/// <summary>
	/// Removing an item from NonWorkingTimes also deletes it from the DataModel.
	/// </summary>
	private void _nonWorkingTimes_Removed(object sender, Common.Collections.Generics.ObserverListRemoveEventArgs<WorkingTimeDayOff> e)
	{
		// Delete this non-working time from data model
		DataModel.Delete(e.Item);
	}

	/// <summary>
	/// Stamps the inserted item with this CalendarId before adding it, so the stored record points
	/// to this calendar.
	/// </summary>
	private void _nonWorkingTimes_Inserted(object sender, Common.Collections.Generics.ObserverListInsertEventArgs<WorkingTimeDayOff> e)
	{
		// Reference the calendar object in this non-working-time
		e.Item.CalendarId = CalendarId;

		// Persist this non-working-time in the data model
		DataModel.Add(e.Item);
	}

	/// <summary>
	/// After the base copy, rebuilds the working days under this calendar's own id instead of
	/// sharing the source's day objects.
	/// </summary>
	public override void CopyHook<T>(T sourceObject)
	{
		base.CopyHook(sourceObject);

		var sourceCalendar = sourceObject as Calendar;
		// Any list already here is replaced, not merged; reading sourceCalendar.WorkingDays may
		// first fill seven empty days on the source.
		_workingDays = new BusinessObjectList<WorkingTimeDay>();

		foreach (var workingDay in sourceCalendar.WorkingDays)
		{
			var newDay = new WorkingTimeDay(CalendarId, workingDay.WeekDay);
			foreach (var working in workingDay.WorkingTimes)
			{
				// Each interval is copied and the copy registered in the DataModel, so both
				// calendars own their own WorkingTime records.
				var newWorking = working.Copy<WorkingTime>();
				newDay.WorkingTimes.Add(newWorking);
				DataModel.Add(newWorking);
			}
			_workingDays.Add(newDay);
		}
	}

	/// <summary>
	/// Registers every working time of the day in the DataModel; the day itself is only added to
	/// the list.
	/// </summary>
	public void AddWorkingDay(WorkingTimeDay day)
	{
		// Creating an empty list here stops WorkingDays from later filling in the seven default
		// days.
		if (_workingDays == null)
		{
			_workingDays = new BusinessObjectList<WorkingTimeDay>();
		}
		_workingDays.Add(day);

		foreach (var wt in day.WorkingTimes)
		{
			DataModel.Add(wt);
		}
	}

	/// <summary>
	/// Compares only working days and their intervals; Name, Imported and the id are not checked.
	/// Two days that are both non-work days count as equal whatever times they hold.
	/// </summary>
	public bool Equals(Calendar calendar)
	{


		var noEquals = false;

		// 1. Check the current and calendar have the same week days, week day working time accordingly

		var days = Enum.GetValues(typeof(DayOfWeek));
		foreach (int weekDay in days)
		{
			// GetWorkingTimeDay goes through WorkingDays, so a calendar whose list is still unset
			// gets its seven default days here.
			var wType1 = GetWorkingTimeDay(weekDay);
			var wType2 = calendar.GetWorkingTimeDay(weekDay);

			// Not both null
			if ((wType1 == null && wType2 != null) || (wType1 != null && wType2 == null))
			{
				noEquals = true;
				break;
			}

			// At least one exists
			if (wType1 != null || wType2 != null)
			{
				// At least one is working time
				if (wType1.IsWorkDay || wType2.IsWorkDay)
				{
					// Not the same type
					if ((wType1.IsWorkDay && !wType2.IsWorkDay) || (wType1.IsWorkDay == false && wType2.IsWorkDay))
					{
						noEquals = true;
						break;
					}
					if (wType1.WorkingTimes.Count != wType2.WorkingTimes.Count)
					{
						noEquals = true;
						break;
					}

					// Each interval of this calendar must have one with equal start and end in the
					// other; together with the equal counts this decides the match.
					foreach (var wwt1 in wType1.WorkingTimes)
					{
						var found = false;
						foreach (var wt2 in wType2.WorkingTimes)
						{
							if (wwt1.StartTime == wt2.StartTime && wwt1.EndTime == wt2.EndTime)
							{
								found = true;
								break;
							}
						}
						if (found == false)
						{
							noEquals = true;
							break;
						}
					}
				}
			}
		}

		if (noEquals == false)
			return true;
		return false;
	}

	/// <summary>
	/// Returns the first day with that weekday number, or null if none exists.
	/// </summary>
	private WorkingTimeDay GetWorkingTimeDay(int weekDayNumber)
	{
		foreach (var day in WorkingDays)
		{
			if (day.WeekDay == weekDayNumber)
			{
				return day;
			}
		}

		return null;
	}

	/// <summary>
	/// Result per weekday: sorted boundaries where pairs of values mark working intervals. Adjacent
	/// intervals merge, e.g. 8:00–12:00 and 12:00–16:00 give [8,12,12,16], both 12:00 entries are
	/// dropped, and [8:00,16:00] remains.
	/// </summary>
	internal Dictionary<DayOfWeek, List<TimeSpan>> GetWorkingDayTimeSpans()
	{
		var workingTimes = new Dictionary<int, List<TimeSpan>>();

		foreach (var workingDay in WorkingDays)
		{
			if (workingDay != null && workingDay.IsWorkDay)
			{
				foreach (var workingTime in workingDay.WorkingTimes)
				{
					// Only the time of day is kept; the date part and anything below seconds are
					// dropped.
					var startTimeSpan = new TimeSpan(workingTime.StartTime.Hour, workingTime.StartTime.Minute, workingTime.StartTime.Second);
					var endTimeSpan = new TimeSpan(workingTime.EndTime.Hour, workingTime.EndTime.Minute, workingTime.EndTime.Second);

					List<TimeSpan> dayTimes = null;
					if (!workingTimes.TryGetValue(workingDay.WeekDay, out dayTimes))
					{
						dayTimes = new List<TimeSpan>();
						workingTimes.Add(workingDay.WeekDay, dayTimes);
					}

					
					// An end that is not after the start is an interval past midnight and is split
					// across two weekdays.
					if (startTimeSpan < endTimeSpan)
					{
						dayTimes.Add(startTimeSpan);
						dayTimes.Add(endTimeSpan);
					}
					else
					{
						// With a positive standard UTC offset the tail moves to the next day;
						// otherwise the head moves to the previous day. E.g. 22:00–06:00 on Monday
						// gives Monday [22:00, 1 day] and Tuesday [0:00, 6:00] in the first case,
						// and Monday [0:00, 6:00] and Sunday [22:00, 1 day] in the second.
						if (TimeZoneInfo.Local.BaseUtcOffset > TimeSpan.Zero)
						{
							// 4:00 - 2:00 => 4:00 - 23:59 and 00:00 - 2:00
							dayTimes.Add(startTimeSpan);
							dayTimes.Add(TimeSpan.FromDays(1));

							// Saturday (6) wraps to Sunday (0), matching DayOfWeek numbering.
							var nextDay = workingDay.WeekDay < 6 ? workingDay.WeekDay + 1 : 0;
							List<TimeSpan> nextDayTimes = null;
							if (!workingTimes.TryGetValue(nextDay, out nextDayTimes))
							{
								nextDayTimes = new List<TimeSpan>();
								workingTimes.Add(nextDay, nextDayTimes);
							}
							nextDayTimes.Add(TimeSpan.Zero);
							nextDayTimes.Add(endTimeSpan);
						}
						else
						{
							// 4:00 - 2:00 => 4:00 - 0:00 and 00:00 - 2:00
							dayTimes.Add(TimeSpan.Zero);
							dayTimes.Add(endTimeSpan);


							// Sunday (0) wraps back to Saturday (6).
							var prevDay = workingDay.WeekDay > 0 ? workingDay.WeekDay - 1 : 6;
							List<TimeSpan> prevDayTimes = null;
							if (!workingTimes.TryGetValue(prevDay, out prevDayTimes))
							{
								prevDayTimes = new List<TimeSpan>();
								workingTimes.Add(prevDay, prevDayTimes);
							}
							prevDayTimes.Add(startTimeSpan);
							prevDayTimes.Add(TimeSpan.FromDays(1));
						}
					}
				}
			}
		}

		var result = new Dictionary<DayOfWeek, List<TimeSpan>>();

		// Sort and remove duplicates
		lock (this)
		{
			foreach (var workingDay in workingTimes)
			{
				// Boundaries are sorted before the duplicate scan, because the scan only compares
				// neighbours.
				var workingDayTemp = workingDay.Value.OrderBy(w => w).ToList();

				// Scans from the end so that removals do not shift the entries still to be
				// checked.
				for (var i = workingDayTemp.Count - 1; i >= 1; i--)
				{
					if (workingDayTemp[i] == workingDayTemp[i - 1])
					{
						workingDayTemp.Remove(workingDayTemp[i]);
						workingDayTemp.Remove(workingDayTemp[i - 1]);
					}
				}

				result.Add((DayOfWeek)workingDay.Key, workingDayTemp);
			}
		}


		return result;
	}
	#endregion


	/// <summary>
	/// A null other sorts first. A null own Name sorts before any other Name and equals another
	/// null Name.
	/// </summary>
	int IComparable<Calendar>.CompareTo(Calendar obj)
	{
		if (obj == null)
		{
			return 1;
		}

		if (Name == null)
		{
			return obj.Name == null ? 0 : -1;
		}

		// Uses the culture-sensitive string comparison; a null Name on the other calendar sorts it
		// before this one.
		return Name.CompareTo(obj.Name);
	}
}
}
