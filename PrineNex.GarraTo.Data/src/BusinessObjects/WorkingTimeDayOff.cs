/*
 * Holds a named day-off period for a calendar, with a start, an end and a global flag. Its
 * properties follow the guarded pattern: a cancellable changing event, then the write, then a
 * changed event, with events only when attached and the value differs. A loader comes from a
 * freshly built model. Instances sort by start time.
 */
#region

using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(WorkingTimeDayOff))]
    public class WorkingTimeDayOff : BusinessObjectBase, IComparable<WorkingTimeDayOff>
    {
        #region Constructors

        /// <summary>
        /// Assigns a new Guid so every fresh instance has its own key. The deserialization
        /// constructor skips this, so stored ids are kept.
        /// </summary>
        public WorkingTimeDayOff()
        {
            _workingTimeDayOffId = Guid.NewGuid();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the key exists before the parent is
        /// attached.
        /// </summary>
        public WorkingTimeDayOff(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Marks a deserialized instance Unchanged so it is not treated as new or modified.
        /// </summary>
        public WorkingTimeDayOff(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        #region Basic Data Access

        /// <summary>
        /// A new model is created per call, and the loader is requested for this type.
        /// </summary>
        public static BusinessObjectDataLoader<WorkingTimeDayOff> GetLoader()
        {
            var model = new GarraToPMModel(); // no UserContext here! GetLoader can be called by the ORM.
            return model.GetLoader<WorkingTimeDayOff>();
        }

        public const string WORKINGTIMEDAYOFFID_PROPERTYNAME = "WorkingTimeDayOffId";


        [ColumnInfo(true, false)]
        [PropertyName(WORKINGTIMEDAYOFFID_PROPERTYNAME)]
        private Guid _workingTimeDayOffId;

        [FieldName("_workingTimeDayOffId")]
        [PromptName(WORKINGTIMEDAYOFFID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid WorkingTimeDayOffId
        {
            // Private setter: the key cannot be reassigned from outside. Events are raised only
            // for an attached object whose Guid actually changes, and a cancelled changing event
            // leaves the field as it was.
            private set
            {
                Guid previousValue = _workingTimeDayOffId;

                if (IsAttached && ((previousValue == null && value != null) || (previousValue != null && !previousValue.Equals(value))))
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(WORKINGTIMEDAYOFFID_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _workingTimeDayOffId = value;

                if (IsAttached && ((previousValue == null && value != null) || (previousValue != null && !previousValue.Equals(value))))
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(WORKINGTIMEDAYOFFID_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _workingTimeDayOffId; }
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
            // Same guarded pattern. A cancelled change keeps the period tied to its current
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

        public const string NAME_PROPERTYNAME = "Name";


        [ColumnInfo(false, false)]
        [PropertyName(NAME_PROPERTYNAME)]
        private string _name;

        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false, 200)]
        public virtual string Name
        {
            // String != compares by value, so assigning an equal string raises no events. Going
            // from null to an empty string does count as a change.
            set
            {
                string previousValue = _name;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _name = value;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _name; }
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
            // Start and end are validated neither here nor in EndTime, so each can be set
            // independently of the other. CompareTo sorts by this value.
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
            // Same guarded pattern as StartTime. A cancelled change keeps the previous end.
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

        public const string ISGLOBAL_PROPERTYNAME = "IsGlobal";


        [ColumnInfo(false, false)]
        [PropertyName(ISGLOBAL_PROPERTYNAME)]
        private bool _isGlobal;

        [FieldName("_isGlobal")]
        [PromptName(ISGLOBAL_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool IsGlobal
        {
            // Same guarded pattern for the global flag. Assigning the current value raises
            // nothing.
            set
            {
                bool previousValue = _isGlobal;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISGLOBAL_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                        return;
                }

                _isGlobal = value;

                if (IsAttached && previousValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISGLOBAL_PROPERTYNAME, previousValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
            get { return _isGlobal; }
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Chronological order by StartTime. For example, a period starting on the 3rd sorts before
        /// one starting on the 10th, and identical start times compare as 0. The other entry is
        /// dereferenced without a null check.
        /// </summary>
        public int CompareTo(WorkingTimeDayOff other)
        {
            return StartTime.CompareTo(other.StartTime);
        }

        #endregion
    }
}
