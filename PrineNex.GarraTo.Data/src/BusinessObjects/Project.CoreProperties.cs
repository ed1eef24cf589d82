/*
 * Defines the core stored properties of the Project business object: names and numbering text,
 * client, division and status links, progress, priority, lock mode, dates, scheduling flags and
 * creation details. Every property reads and writes one private backing field, and its attributes
 * tie it to a field name, a prompt name and column information. Every setter follows the same
 * pattern. When the object is attached and the value really differs, it raises a cancellable
 * changing event, stores the value, and then raises a changed event. The IsAttached state from the
 * base class decides whether any event is raised.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;

    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using PrineNex.Common.Windows.Outlook.UI;
    using PrineNex.GarraTo.Data.Gantt;
    using PrineNex.GarraTo.Data.Security;

    [MemberVisibility(Section.Details, new[]
    {
        "ActivityCostAmount",
        "Note"
    })]
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_name")]
        [PromptName("Name", null, false, false)]
        [ColumnInfo(false, true, 255)]
        public virtual string Name
        {
            // Returns the backing field directly, with no attachment check and no event, so
            // reading Name has no side effects.
            get
            {
                return this._name;
            }
            // The setter works in three steps: it notifies listeners that a change is pending,
            // stores the value, and then notifies them that the change happened. A detached
            // object, or a value equal to the current one, skips both notifications but still
            // reaches the assignment.
            set
            {
                // The value before the change is captured once. It serves both the equality test
                // and the old value carried by both event arguments, so listeners see the value
                // from before any handler ran.
                string old_value = this._name;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    // The changing arguments pair the property name constant with the old and
                    // proposed values, so one shared handler can tell which property is about to
                    // change.
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    // A handler that sets Cancel makes the setter return before the assignment.
                    // The field keeps its old value and no changed event follows.
                    if (args.Cancel) return;
                }

                // The assignment is unconditional once cancellation has been ruled out. Setting
                // the same string again, or setting a value while detached, still writes the
                // field, silently.
                this._name = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    // IsAttached is read again here rather than reused from the first check. If a
                    // changing handler detaches the object, the value is stored but the changed
                    // event is skipped.
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, old_value, value);
                    // The changed event fires only after the field is updated, so handlers that
                    // read Name back get the new value.
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_numberPrefix")]
        [PromptName("NumberPrefix", null, false, false)]
        [ColumnInfo(false, true, 50)]
        public virtual string NumberPrefix
        {
            // Returns the stored prefix as is. Nothing here joins it with the incremental value or
            // the suffix.
            get
            {
                return this._numberPrefix;
            }
            // String inequality compares contents, not references. Going from null to an empty
            // string counts as a change (null != "" is true), so both events fire. Assigning an
            // equal string that is a different instance fires neither.
            set
            {
                string old_value = this._numberPrefix;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBERPREFIX_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    // Cancellation leaves the prefix untouched and ends the setter, so callers
                    // cannot tell from the setter alone that the value was refused.
                    if (args.Cancel) return;
                }

                this._numberPrefix = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBERPREFIX_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_numberIncremential")]
        [PromptName("NumberIncremential", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual int? NumberIncremential
        {
            get
            {
                return this._numberIncremential;
            }
            // The comparison on int? is lifted. Null against null is equal, so no events fire.
            // Setting 0 over null counts as a change (null != 0), so a first assignment of zero
            // still raises both events.
            set
            {
                int? old_value = this._numberIncremential;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    // The nullable old and new values are passed into the event arguments. A
                    // nullable with no value becomes a null reference there, so handlers receive
                    // null rather than a default 0.
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBERINCREMENTIAL_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._numberIncremential = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBERINCREMENTIAL_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_numberSuffix")]
        [PromptName("NumberSuffix", null, false, false)]
        [ColumnInfo(false, true, 50)]
        public virtual string NumberSuffix
        {
            get
            {
                return this._numberSuffix;
            }
            // Setting the suffix while the object is detached, for example during loading, stores
            // the value without consulting or notifying any handler.
            set
            {
                string old_value = this._numberSuffix;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBERSUFFIX_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._numberSuffix = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBERSUFFIX_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_number")]
        [PromptName("Number", null, false, false)]
        [ColumnInfo(false, true, 50)]
        public virtual string Number
        {
            get
            {
                return this._number;
            }
            // Number has its own field and follows the same pattern. Changing the prefix,
            // incremental value or suffix does not update Number here.
            set
            {
                string old_value = this._number;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBER_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._number = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBER_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_clientId")]
        [PromptName("ClientId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? ClientId
        {
            get
            {
                return this._clientId;
            }
            // Guid? comparison tells Guid.Empty apart from null. Assigning Guid.Empty over null
            // raises both events, and assigning null over Guid.Empty does too.
            set
            {
                Guid? old_value = this._clientId;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CLIENTID_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    // Returning here keeps the previous client link, so a handler can veto moving
                    // the project to another client.
                    if (args.Cancel) return;
                }

                this._clientId = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CLIENTID_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_divisionId")]
        [PromptName("DivisionId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? DivisionId
        {
            get
            {
                return this._divisionId;
            }
            // The same lifted comparison applies: the events fire only when the stored Guid? and
            // the new one differ in presence or value.
            set
            {
                Guid? old_value = this._divisionId;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONID_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._divisionId = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONID_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_projectStatusId")]
        [PromptName("ProjectStatusId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? ProjectStatusId
        {
            get
            {
                return this._projectStatusId;
            }
            // Only the identifier is stored. No status object is looked up or checked in this
            // setter.
            set
            {
                Guid? old_value = this._projectStatusId;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTSTATUSID_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._projectStatusId = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTSTATUSID_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_computedProgress")]
        [PromptName("ComputedProgress", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual double? ComputedProgress
        {
            get
            {
                return this._computedProgress;
            }
            // double? inequality follows floating-point rules. NaN never equals itself, so
            // assigning NaN over a stored NaN still raises both events each time. For the same
            // reason, 0.0 and -0.0 compare equal and raise none.
            set
            {
                double? old_value = this._computedProgress;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(COMPUTEDPROGRESS_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                // Any double, including values outside 0 to 100 or below zero, is stored as given.
                // The setter applies no range check.
                this._computedProgress = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(COMPUTEDPROGRESS_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_note")]
        [PromptName("Note", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual string Note
        {
            get
            {
                return this._note;
            }
            // Note is one of the members listed in the MemberVisibility attribute for the Details
            // section on this class. Its setter behaves like the others.
            set
            {
                string old_value = this._note;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NOTE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._note = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NOTE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_priority")]
        [PromptName("Priority", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual int? Priority
        {
            get
            {
                return this._priority;
            }
            // A null priority and a zero priority are distinct values, so switching between them
            // raises the changing and changed events.
            set
            {
                int? old_value = this._priority;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PRIORITY_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._priority = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PRIORITY_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is not Nullable.
        /// </summary>
        [FieldName("_lockMode")]
        [PromptName("LockMode", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int LockMode
        {
            get
            {
                return this._lockMode;
            }
            // LockMode is a plain int, so its comparison is direct. Until it is assigned, it holds
            // the default of 0.
            set
            {
                int old_value = this._lockMode;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(LOCKMODE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    // Cancelling leaves the previous lock mode in place. Code that sets LockMode
                    // and then relies on the new value must read it back.
                    if (args.Cancel) return;
                }

                this._lockMode = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(LOCKMODE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is not Nullable.
        /// </summary>
        [FieldName("_startDate")]
        [PromptName("StartDate", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual DateTime StartDate
        {
            get
            {
                return this._startDate;
            }
            // DateTime inequality compares ticks only and ignores Kind. Setting a Utc value whose
            // ticks match the stored Local value raises no events.
            set
            {
                DateTime old_value = this._startDate;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(STARTDATE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                // Even when no events fire, the assignment still runs, so in that case the Kind of
                // the stored StartDate silently changes.
                this._startDate = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(STARTDATE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is not Nullable.
        /// </summary>
        [FieldName("_endDate")]
        [PromptName("EndDate", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual DateTime EndDate
        {
            get
            {
                return this._endDate;
            }
            // Nothing here compares EndDate with StartDate, so either date can be set first, and
            // an end before the start is stored as given.
            set
            {
                DateTime old_value = this._endDate;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ENDDATE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    // A cancelled change keeps the old end date. Any other properties already
                    // changed in the same edit are not rolled back by this setter.
                    if (args.Cancel) return;
                }

                this._endDate = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ENDDATE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is not Nullable.
        /// </summary>
        [FieldName("_backwardScheduling")]
        [PromptName("BackwardScheduling", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual bool BackwardScheduling
        {
            get
            {
                return this._backwardScheduling;
            }
            // A bool has only two values, so the events fire only when the flag actually flips.
            set
            {
                bool old_value = this._backwardScheduling;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(BACKWARDSCHEDULING_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._backwardScheduling = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(BACKWARDSCHEDULING_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_plannedStartDate")]
        [PromptName("PlannedStartDate", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual DateTime? PlannedStartDate
        {
            get
            {
                return this._plannedStartDate;
            }
            // The lifted DateTime? comparison treats null and a value as different. Between two
            // values it again compares ticks only, so Kind differences raise no events.
            set
            {
                DateTime? old_value = this._plannedStartDate;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDSTARTDATE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._plannedStartDate = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDSTARTDATE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_plannedEndDate")]
        [PromptName("PlannedEndDate", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual DateTime? PlannedEndDate
        {
            get
            {
                return this._plannedEndDate;
            }
            // The planned end date is independent of EndDate and of the planned start. Clearing it
            // to null raises both events when a value was stored.
            set
            {
                DateTime? old_value = this._plannedEndDate;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDENDDATE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._plannedEndDate = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDENDDATE_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is not Nullable.
        /// </summary>
        [FieldName("_isEndDateFixed")]
        [PromptName("IsEndDateFixed", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual bool IsEndDateFixed
        {
            get
            {
                return this._isEndDateFixed;
            }
            // The flag is stored and reported like the other properties. No date is adjusted when
            // it changes in this setter.
            set
            {
                bool old_value = this._isEndDateFixed;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISENDDATEFIXED_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._isEndDateFixed = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISENDDATEFIXED_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_createdByName")]
        [PromptName("CreatedByName", null, false, false)]
        [ColumnInfo(false, true, 100)]
        public virtual string CreatedByName
        {
            get
            {
                return this._createdByName;
            }
            // The creator name is an ordinary settable property. The setter itself does nothing to
            // keep it unchanged after the first assignment.
            set
            {
                string old_value = this._createdByName;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYNAME_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._createdByName = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYNAME_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This property is Nullable.
        /// </summary>
        [FieldName("_createdDateTime")]
        [PromptName("CreatedDateTime", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual DateTime? CreatedDateTime
        {
            get
            {
                return this._createdDateTime;
            }
            // A null creation time and a set one differ, so filling it in on an attached object
            // raises both events. Assigning it while detached raises none.
            set
            {
                DateTime? old_value = this._createdDateTime;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                this._createdDateTime = value;

                // Avoid unnecessary OnPropertyValueChanged calls
                if (this.IsAttached && old_value != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, old_value, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

    }
}
