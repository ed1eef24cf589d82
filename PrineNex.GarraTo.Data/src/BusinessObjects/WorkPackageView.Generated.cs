/*
 * Holds one row of work-package data as a partial business object whose properties all follow the
 * same setter protocol. A setter first reads the current backing field. If the object is attached
 * and the value differs, it raises a cancellable "changing" event. It then stores the value and,
 * under the same condition, raises a "changed" event. A detached object takes values silently, so
 * nothing can veto or observe those writes. The only state shared across members is the
 * per-property backing field plus the base class's IsAttached flag and event hooks.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using PrineNex.Common.Data;
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using PrineNex.GarraTo.Data.BusinessObjects;
    using PrineNex.GarraTo.Data.Utils;

    #region WorkPackageView

    public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, Contractors.ICalendarContractor
    {
        //Can be null
        [PromptName("PlanningId")]
        [ColumnInfo(false, true)]
        [FieldName("_planningId")]
        public virtual Nullable<Guid> PlanningId
        {
            // Reads return the backing field directly and raise no event, so only writes pass
            // through the changing/changed protocol.
            get { return _planningId; }
            set
            {
                // The old value is captured before any handler runs, so both event args report the
                // value that was in place when this set began.
                Nullable<Guid> oldValue = _planningId;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    // Nullable<Guid> uses lifted comparison: null to null counts as no change,
                    // while null to a Guid counts as a change. When attached, assigning null twice
                    // in a row raises events only the first time.
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    // If a handler sets Cancel, the setter returns before assignment. _planningId
                    // keeps its old value and no changed event fires. Detached objects skip this
                    // check, so their writes cannot be vetoed.
                    if (e.Cancel)
                        return;
                }

                // The field is assigned whether or not the object is attached; for a detached
                // object this assignment is the setter's only effect.
                _planningId = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    // IsAttached is read a second time here rather than reused from the first
                    // check, so the changed event depends on its value after the changing handlers
                    // have run.
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// GroupId is a plain Guid, so its default is Guid.Empty rather than null. The second
        /// ColumnInfo argument is false on every non-nullable property in this class and true on
        /// every Nullable one.
        /// </summary>
        [PromptName("GroupId")]
        [ColumnInfo(false, false)]
        [FieldName("_groupId")]
        public virtual Guid GroupId
        {
            get { return _groupId; }
            set
            {
                Guid oldValue = _groupId;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    // The property-name constant is what tells handlers which property is
                    // changing. Pairing this setter with another property's constant would
                    // misreport the change.
                    var e = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Runs only when the value is unchanged, the object is detached, or no handler
                // cancelled. Example: attached, old Guid A, new Guid B, not cancelled, so the
                // field becomes B and a changed event carrying (A, B) follows.
                _groupId = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// CreatedByContactId is a non-nullable Guid, unlike AssignedByContactId further down,
        /// which accepts null.
        /// </summary>
        [PromptName("CreatedByContactId")]
        [ColumnInfo(false, false)]
        [FieldName("_createdByContactId")]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                // Same protocol as the other setters: capture the old value, ask handlers, assign,
                // then notify.
                Guid oldValue = _createdByContactId;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _createdByContactId = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("WorkPackageStartDateTime")]
        [ColumnInfo(false, true)]
        [FieldName("_workPackageStartDateTime")]
        public virtual Nullable<DateTime> WorkPackageStartDateTime
        {
            // DateTime equality compares ticks only and ignores Kind. Setting a value with the
            // same ticks but a different Kind counts as no change: no events fire, but the
            // assignment below still stores the new Kind.
            get { return _workPackageStartDateTime; }
            set
            {
                Nullable<DateTime> oldValue = _workPackageStartDateTime;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGESTARTDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Stored as given; no time zone conversion or rounding is applied.
                _workPackageStartDateTime = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGESTARTDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("WorkPackageEndDateTime")]
        [ColumnInfo(false, true)]
        [FieldName("_workPackageEndDateTime")]
        public virtual Nullable<DateTime> WorkPackageEndDateTime
        {
            // This setter never reads the start value, so an end earlier than the start, or an end
            // with no start, is accepted here.
            get { return _workPackageEndDateTime; }
            set
            {
                Nullable<DateTime> oldValue = _workPackageEndDateTime;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEENDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // As with the start date, null clears the value. When attached, a switch between
                // null and a date always raises both events.
                _workPackageEndDateTime = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEENDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// For a bool, only a real flip between true and false raises events; assigning the current
        /// value is a silent no-op apart from the redundant store.
        /// </summary>
        [PromptName("IsBillable")]
        [ColumnInfo(false, false)]
        [FieldName("_isBillable")]
        public virtual bool IsBillable
        {
            get { return _isBillable; }
            set
            {
                bool oldValue = _isBillable;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Stored without reference to IsBilled; the two flags are not kept consistent by
                // these setters.
                _isBillable = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// IsBilled is set independently of IsBillable, so IsBilled can become true while
        /// IsBillable is false.
        /// </summary>
        [PromptName("IsBilled")]
        [ColumnInfo(false, false)]
        [FieldName("_isBilled")]
        public virtual bool IsBilled
        {
            get { return _isBilled; }
            set
            {
                bool oldValue = _isBilled;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _isBilled = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("CostPerHour")]
        [ColumnInfo(false, true)]
        [FieldName("_costPerHour")]
        public virtual Nullable<double> CostPerHour
        {
            get { return _costPerHour; }
            set
            {
                // Nullable<double> comparison follows IEEE rules, and NaN != NaN is true. When
                // attached, reassigning NaN raises both events every time, while reassigning null
                // raises none.
                Nullable<double> oldValue = _costPerHour;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(COSTPERHOUR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Any double is accepted, including negative, infinite or NaN values; no range is
                // enforced here.
                _costPerHour = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(COSTPERHOUR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("SecondaryCostPerHour")]
        [ColumnInfo(false, true)]
        [FieldName("_secondaryCostPerHour")]
        public virtual Nullable<double> SecondaryCostPerHour
        {
            // Behaves like CostPerHour, including the NaN case, and is stored independently of it.
            get { return _secondaryCostPerHour; }
            set
            {
                Nullable<double> oldValue = _secondaryCostPerHour;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(SECONDARYCOSTPERHOUR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // The two rates are not tied together; changing one raises events only for its own
                // property name.
                _secondaryCostPerHour = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(SECONDARYCOSTPERHOUR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("CustomColor")]
        [ColumnInfo(false, true)]
        [FieldName("_customColor")]
        public virtual Nullable<Int32> CustomColor
        {
            // The Int32 is stored and compared as a plain number; the setter does not interpret or
            // validate it.
            get { return _customColor; }
            set
            {
                Nullable<Int32> oldValue = _customColor;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Example: attached, old null, new 0. Since null != 0 under lifted comparison,
                // this counts as a change and both events fire.
                _customColor = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("IsRead")]
        [ColumnInfo(false, true)]
        [FieldName("_isRead")]
        public virtual Nullable<bool> IsRead
        {
            // IsRead has three states: null, false and true. Moving from null to false counts as a
            // change and raises both events when attached.
            get { return _isRead; }
            set
            {
                Nullable<bool> oldValue = _isRead;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Cancelling in a changing handler leaves the earlier state, including null, in
                // place.
                _isRead = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("AssignedByContactId")]
        [ColumnInfo(false, true)]
        [FieldName("_assignedByContactId")]
        public virtual Nullable<Guid> AssignedByContactId
        {
            // AssignedByContactId accepts null, unlike CreatedByContactId, which always holds a
            // Guid.
            get { return _assignedByContactId; }
            set
            {
                Nullable<Guid> oldValue = _assignedByContactId;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ASSIGNEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Assignment is unconditional once the veto check passes or is skipped.
                _assignedByContactId = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ASSIGNEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("HasStartDate")]
        [ColumnInfo(false, true)]
        [FieldName("_hasStartDate")]
        public virtual Nullable<bool> HasStartDate
        {
            // HasStartDate is stored separately from WorkPackageStartDateTime; setting either one
            // leaves the other untouched.
            get { return _hasStartDate; }
            set
            {
                Nullable<bool> oldValue = _hasStartDate;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(HASSTARTDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Null, false and true are distinct states here, so each transition between them
                // raises events when attached.
                _hasStartDate = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(HASSTARTDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        //Can be null
        [PromptName("HasEndDate")]
        [ColumnInfo(false, true)]
        [FieldName("_hasEndDate")]
        public virtual Nullable<bool> HasEndDate
        {
            // HasEndDate is likewise independent of WorkPackageEndDateTime; no code here keeps the
            // two in agreement.
            get { return _hasEndDate; }
            set
            {
                Nullable<bool> oldValue = _hasEndDate;

                //If property is attached, try obtain edit lock
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(HASENDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                // Same ordering as every other setter: a cancelled change returns before this
                // line, and notification follows only after the stored value is updated.
                _hasEndDate = value;

                //If property is attached, notify change
                if ( IsAttached && oldValue != value )
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(HASENDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
    }
    #endregion
}
