/*
 * The partial WorkPackageView class provides constructors that give each new instance its own
 * reservation Guid, optionally attach it to a parent, or rebuild it from serialized data in the
 * Loaded state. Each property keeps its value in a private field. Its setter compares the old and
 * new values, and only when the object is attached and the value really differs does it raise a
 * cancellable changing event before the write and a changed event after it. When the object is not
 * attached, values are stored silently, so loading or initial filling raises no events. The
 * attributes on each property name its field and prompt, and the class attribute lists member
 * names for the List section.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Data.Entity.Infrastructure;

    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using PrineNex.GarraTo.Data;
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;

    [MemberVisibility(Section.List, "EndReminderDateTime", "StartReminderDateTime", "IsCollapsed", "DurationTicks", "UnreadNotesCount", "CostPerHour", "SecondaryCostPerHour", "DivisionName", "FirstAdditionalContact", "FirstCustomer", "FirstManager", "FirstName", "FirstPartner", "FirstTeamMember", "GroupName", "LastName", "Location", "ContactDisplayName", "Address", "ContactImageId", "ContactName", "PositionOrderedByContact", "ClientName", "ClientNumber", "ProjectName", "ProjectNumber", "ProjectStatusName", "ProjectStatusProgress", "IsArchived", "IsRequest", "IsRecycled", "IsFixed", "IsProjectGrouping", "IsEndDateFixed", "ComputedProgress")]
    public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, Contractors.ICalendarContractor
    {
        /// <summary>
        /// default constructor
        /// </summary> 
        public WorkPackageView() : base()
        {
            // Writes the field directly rather than going through the private setter, so no
            // changing or changed events fire during construction. Every instance made with this
            // constructor, or with the parent constructor that chains to it, gets a different
            // Guid.
            _planningReservationId = Guid.NewGuid();
        }

        /// <summary>
        /// constructor with parent object
        /// </summary> 
        public WorkPackageView(BusinessObject parent) : this()
        {
            // Because this() runs first, the reservation id already exists by the time the parent
            // is assigned.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// serialization constructor
        /// </summary>
        public WorkPackageView(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // This constructor does not chain to this(), so no new Guid is generated here, and
            // whatever the object holds comes through base(info, context). The object is then
            // marked Loaded because it represents existing data, not a new one.
            ObjectState = BusinessObjectState.Loaded;
        }

        /// <summary>
        /// Returns a data loader proxy to load all specified properties
        /// </summary>
        /// <returns>data loader proxy object</returns>
        public static BusinessObjectDataLoader<WorkPackageView> GetLoader()
        {
            // A new GarraToPMModel is created on every call, and the loader it returns comes from
            // that model instance.
            return new GarraToPMModel().GetLoader<WorkPackageView>();
        }

        /// <summary>
        /// Across this file, the second ColumnInfo argument is true on every nullable or
        /// reference-typed property and false on every non-nullable one.
        /// </summary>
        [FieldName("_doneDate")]
        [PromptName("DoneDate")]
        [ColumnInfo(false, true)]
        public virtual DateTime? DoneDate
        {
            get
            {
                return _doneDate;
            }

            set
            {
                DateTime? oldValue = _doneDate;
                // For nullable values, an event fires only when exactly one side is null, or when
                // both have values that differ. For example, null to null raises nothing, null to
                // a date raises both events, and a date set to the same date raises nothing.
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    // A handler that cancels makes the setter return before the field is written,
                    // so the old value stays and no changed event follows.
                    if (e.Cancel) return;
                }
                // The write is unconditional once cancellation is past, so a detached object
                // stores the value with no events at all.
                _doneDate = value;
                // The check reuses the oldValue captured before the write, so it repeats the first
                // comparison rather than comparing the field with itself.
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_planningReservationId")]
        [PromptName("PlanningReservationId")]
        [ColumnInfo(true, false)]
        public virtual Guid PlanningReservationId
        {
            get
            {
                return _planningReservationId;
            }

            // Only code inside the class can call this setter. The constructor bypasses it
            // entirely by assigning the field.
            private set
            {
                Guid oldValue = _planningReservationId;
                // Guid comparison is by value, so assigning an equal Guid raises no events.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _planningReservationId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_workAmount")]
        [PromptName("WorkAmount")]
        [ColumnInfo(false, false)]
        public virtual Double WorkAmount
        {
            get
            {
                return _workAmount;
            }

            set
            {
                Double oldValue = _workAmount;
                // Double != follows IEEE rules. Assigning NaN over NaN counts as a change and
                // raises both events, while 0.0 replacing -0.0 counts as equal and raises none.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKAMOUNT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _workAmount = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(WORKAMOUNT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_isDone")]
        [PromptName("IsDone")]
        [ColumnInfo(false, true)]
        public virtual Boolean? IsDone
        {
            get
            {
                return _isDone;
            }

            set
            {
                Boolean? oldValue = _isDone;
                // The lifted != on Boolean? treats null as distinct from both true and false. So
                // null to false raises events, and false to false does not.
                if (IsAttached && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISDONE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _isDone = value;
                if (IsAttached && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISDONE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_name")]
        [PromptName("Name")]
        [ColumnInfo(false, true, 255)]
        public virtual String Name
        {
            get
            {
                return _name;
            }

            set
            {
                String oldValue = _name;
                // String != compares contents ordinally, not references. "abc" to "ABC" raises
                // events, and null and the empty string count as different values. The setter
                // itself performs no length check.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _name = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of StartReminderDateTime
        /// </summary>
        [FieldName("_startReminderDateTime")]
        [PromptName("StartReminderDateTime")]
        [ColumnInfo(false, true)]
        public virtual DateTime? StartReminderDateTime
        {
            get
            {
                return _startReminderDateTime;
            }

            set
            {
                DateTime? oldValue = _startReminderDateTime;
                // Same null-aware comparison as DoneDate. This setter does not check the value
                // against EndReminderDateTime, so any order of start and end is accepted.
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(STARTREMINDERDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _startReminderDateTime = value;
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(STARTREMINDERDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of EndReminderDateTime
        /// </summary>
        [FieldName("_endReminderDateTime")]
        [PromptName("EndReminderDateTime")]
        [ColumnInfo(false, true)]
        public virtual DateTime? EndReminderDateTime
        {
            get
            {
                return _endReminderDateTime;
            }

            set
            {
                DateTime? oldValue = _endReminderDateTime;
                // Independent of StartReminderDateTime. Setting one reminder never changes the
                // other.
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ENDREMINDERDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _endReminderDateTime = value;
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ENDREMINDERDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_projectId")]
        [PromptName("ProjectId")]
        [ColumnInfo(false, true)]
        public virtual Guid? ProjectId
        {
            get
            {
                return _projectId;
            }

            set
            {
                Guid? oldValue = _projectId;
                // Null-aware comparison as for the date properties: clearing a project id (Guid to
                // null) raises both events, while null to null raises none.
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _projectId = value;
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_contactId")]
        [PromptName("ContactId")]
        [ColumnInfo(false, true)]
        public virtual Guid? ContactId
        {
            get
            {
                return _contactId;
            }

            set
            {
                Guid? oldValue = _contactId;
                // Same rules as ProjectId. Changing the contact id here does not touch any other
                // property in this file.
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _contactId = value;
                if (IsAttached && ((oldValue == null) != (value == null) || (oldValue != null && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_changedDate")]
        [PromptName("ChangedDate")]
        [ColumnInfo(false, false)]
        public virtual DateTime ChangedDate
        {
            get
            {
                return _changedDate;
            }

            set
            {
                DateTime oldValue = _changedDate;
                // DateTime != compares only ticks and ignores Kind. If a value with equal ticks
                // but a different Kind is assigned, no events fire, yet the field is still
                // overwritten with the new Kind.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _changedDate = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_createdDate")]
        [PromptName("CreatedDate")]
        [ColumnInfo(false, false)]
        public virtual DateTime CreatedDate
        {
            get
            {
                return _createdDate;
            }

            set
            {
                DateTime oldValue = _createdDate;
                // Same tick-based comparison as ChangedDate. The setter places no restriction on
                // changing this value after the object exists.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _createdDate = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_positionNumber")]
        [PromptName("PositionNumber")]
        [ColumnInfo(false, false)]
        public virtual Int32 PositionNumber
        {
            get
            {
                return _positionNumber;
            }

            set
            {
                Int32 oldValue = _positionNumber;
                // Any Int32 is accepted, including zero and negatives. No range or uniqueness
                // check happens here.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(POSITIONNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _positionNumber = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(POSITIONNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        
        [FieldName("_cardPositionNumber")]
        [PromptName("CardPositionNumber")]
        [ColumnInfo(false, false)]
        public virtual Int32 CardPositionNumber
        {
            get
            {
                return _cardPositionNumber;
            }

            set
            {
                Int32 oldValue = _cardPositionNumber;
                // Kept separately from PositionNumber. Changing one never updates the other.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CARDPOSITIONNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _cardPositionNumber = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CARDPOSITIONNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        

        [FieldName("_positionOrderedByContact")]
        [PromptName("PositionOrderedByContact")]
        [ColumnInfo(false, true)]
        public virtual Int32? PositionOrderedByContact
        {
            get
            {
                return _positionOrderedByContact;
            }

            set
            {
                Int32? oldValue = _positionOrderedByContact;
                // The lifted != treats null as distinct from 0, so null to 0 raises both events,
                // while 5 to 5 raises none.
                if (IsAttached && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(POSITIONORDEREDBYCONTACT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _positionOrderedByContact = value;
                if (IsAttached && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(POSITIONORDEREDBYCONTACT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
    }
}
