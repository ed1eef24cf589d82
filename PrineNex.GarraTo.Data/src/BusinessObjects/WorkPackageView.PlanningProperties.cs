/*
 * Defines fourteen planning properties of the WorkPackageView partial class, each a virtual
 * property over a private backing field named in its FieldName attribute. Every setter follows one
 * pattern. It reads the current field value. Only when the object reports IsAttached and the new
 * value differs does it pass a changing-event argument object to OnPropertyValueChanging. If that
 * argument's Cancel flag is then set, the setter returns and keeps the old value; otherwise it
 * stores the value and passes a changed-event argument with the same old and new values to
 * OnPropertyValueChanged. Detached objects take values silently, equal values raise no
 * notification, and getters just return the field.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class WorkPackageView : BusinessObjectBase, ISynchronizable, Contractors.ICalendarContractor
    {
        /// <summary>
        /// The attribute strings name the backing field and the prompt, while the events use the
        /// separate class constant STARTDATETIME_PROPERTYNAME. The attributes, the constant and the
        /// field name are therefore kept in step by hand.
        /// </summary>
        [FieldName("_startDateTime")]
        [PromptName("StartDateTime")]
        [ColumnInfo(false, true)]
        public virtual DateTime? StartDateTime
        {
            get
            {
                return this._startDateTime;
            }
            set
            {
                // The old value is captured before any notification, so the same value is reported
                // to both events and used for both comparisons below.
                DateTime? oldValue = this._startDateTime;
                // DateTime? comparison is lifted: null and null count as equal, null and a date
                // differ, and two dates compare by value. Example: on a detached object, null to a
                // date skips this block and is simply stored.
                if (this.IsAttached && (oldValue != value))
                {
                    // Old and new values are boxed to object, so one argument type serves every
                    // property type in this class, whether int?, Guid?, DateTime? or string.
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.STARTDATETIME_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    // A handler reached through OnPropertyValueChanging can veto the change by
                    // setting Cancel. Returning here leaves _startDateTime untouched and raises no
                    // changed event.
                    if (xArgsx.Cancel)
                        return;
                }
                // The assignment runs even when the value is equal or the object is detached; only
                // the notifications are skipped in those cases.
                this._startDateTime = value;
                // This repeats the first test on the captured oldValue and value, so a change that
                // was announced as changing is also announced as changed.
                if (this.IsAttached && (oldValue != value))
                {
                    // The changed event receives the same old and new pair the changing event saw.
                    // Example: attached, date A replaced by date B gives old A and new B in both
                    // arguments.
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.STARTDATETIME_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// The setter places no ordering rule between EndDateTime and StartDateTime. Any value is
        /// stored unless a changing handler cancels it, including null or one earlier than the
        /// start.
        /// </summary>
        [FieldName("_endDateTime")]
        [PromptName("EndDateTime")]
        [ColumnInfo(false, true)]
        public virtual DateTime? EndDateTime
        {
            get
            {
                return this._endDateTime;
            }
            set
            {
                DateTime? oldValue = this._endDateTime;
                // This is the same attached-and-different guard as StartDateTime. While the object
                // is not attached, EndDateTime changes reach no handler at all.
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.ENDDATETIME_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    // On cancellation EndDateTime keeps its previous value, including null if it
                    // had none.
                    if (xArgsx.Cancel)
                        return;
                }
                this._endDateTime = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.ENDDATETIME_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// This string property's ColumnInfo carries a third number, as Location and PSPCode do.
        /// The setter itself neither trims nor limits the string.
        /// </summary>
        [FieldName("_planningReservationStatusName")]
        [PromptName("PlanningReservationStatusName")]
        [ColumnInfo(false, true, 255)]
        public virtual string PlanningReservationStatusName
        {
            get
            {
                return this._planningReservationStatusName;
            }
            set
            {
                string oldValue = this._planningReservationStatusName;
                // For strings, != compares content ordinally rather than references, so assigning
                // an equal string built elsewhere raises no events. Null and the empty string
                // count as different values.
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.PLANNINGRESERVATIONSTATUSNAME_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._planningReservationStatusName = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.PLANNINGRESERVATIONSTATUSNAME_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// This is a Guid? identifier. Null and Guid.Empty are distinct here, so switching between
        /// them raises both events on an attached object.
        /// </summary>
        [FieldName("_planningReservationStatusId")]
        [PromptName("PlanningReservationStatusId")]
        [ColumnInfo(false, true)]
        public virtual Guid? PlanningReservationStatusId
        {
            get
            {
                return this._planningReservationStatusId;
            }
            set
            {
                Guid? oldValue = this._planningReservationStatusId;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.PLANNINGRESERVATIONSTATUSID_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._planningReservationStatusId = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.PLANNINGRESERVATIONSTATUSID_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// MindMapNodeId follows the same pattern and stores the Guid as given, without checking
        /// what it refers to.
        /// </summary>
        [FieldName("_mindMapNodeId")]
        [PromptName("MindMapNodeId")]
        [ColumnInfo(false, true)]
        public virtual Guid? MindMapNodeId
        {
            get
            {
                return this._mindMapNodeId;
            }
            set
            {
                Guid? oldValue = this._mindMapNodeId;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.MINDMAPNODEID_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._mindMapNodeId = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.MINDMAPNODEID_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// PlanningTypeId is nullable like the other identifiers. Clearing it to null is a real
        /// change that is announced and can be cancelled.
        /// </summary>
        [FieldName("_planningTypeId")]
        [PromptName("PlanningTypeId")]
        [ColumnInfo(false, true)]
        public virtual Guid? PlanningTypeId
        {
            get
            {
                return this._planningTypeId;
            }
            set
            {
                Guid? oldValue = this._planningTypeId;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.PLANNINGTYPEID_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._planningTypeId = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.PLANNINGTYPEID_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// Location uses the same ordinal string comparison, so a change in letter case alone
        /// counts as a change and raises both events.
        /// </summary>
        [FieldName("_location")]
        [PromptName("Location")]
        [ColumnInfo(false, true, 255)]
        public virtual string Location
        {
            get
            {
                return this._location;
            }
            set
            {
                string oldValue = this._location;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.LOCATION_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._location = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.LOCATION_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// PSPCode has the smallest third ColumnInfo number among the strings. As with the others,
        /// the setter stores longer strings unchanged.
        /// </summary>
        [FieldName("_pSPCode")]
        [PromptName("PSPCode")]
        [ColumnInfo(false, true, 50)]
        public virtual string PSPCode
        {
            get
            {
                return this._pSPCode;
            }
            set
            {
                string oldValue = this._pSPCode;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.PSPCODE_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._pSPCode = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.PSPCODE_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// ColorFlag is an int? compared with the lifted operator. Example: attached, 0 to null
        /// differ and raise both events, while 3 to 3 raises none and just reassigns.
        /// </summary>
        [FieldName("_colorFlag")]
        [PromptName("ColorFlag")]
        [ColumnInfo(false, true)]
        public virtual int? ColorFlag
        {
            get
            {
                return this._colorFlag;
            }
            set
            {
                int? oldValue = this._colorFlag;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.COLORFLAG_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._colorFlag = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.COLORFLAG_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// PlanningCustomColor stores any int, negative values included, with no range check in the
        /// setter.
        /// </summary>
        [FieldName("_planningCustomColor")]
        [PromptName("PlanningCustomColor")]
        [ColumnInfo(false, true)]
        public virtual int? PlanningCustomColor
        {
            get
            {
                return this._planningCustomColor;
            }
            set
            {
                int? oldValue = this._planningCustomColor;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.PLANNINGCUSTOMCOLOR_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._planningCustomColor = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.PLANNINGCUSTOMCOLOR_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// PlanningProgress accepts any int. Values such as 150 or -1 are stored unless a changing
        /// handler cancels them.
        /// </summary>
        [FieldName("_planningProgress")]
        [PromptName("PlanningProgress")]
        [ColumnInfo(false, true)]
        public virtual int? PlanningProgress
        {
            get
            {
                return this._planningProgress;
            }
            set
            {
                int? oldValue = this._planningProgress;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.PLANNINGPROGRESS_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                // Example: attached, 40 to 60 with no cancel stores 60, then the changed event
                // reports old 40 and new 60.
                this._planningProgress = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.PLANNINGPROGRESS_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// CalendarId is a nullable Guid and follows the same cancel, then store, then notify
        /// order.
        /// </summary>
        [FieldName("_calendarId")]
        [PromptName("CalendarId")]
        [ColumnInfo(false, true)]
        public virtual Guid? CalendarId
        {
            get
            {
                return this._calendarId;
            }
            set
            {
                Guid? oldValue = this._calendarId;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.CALENDARID_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._calendarId = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.CALENDARID_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// ConstraintType is stored as a raw int? rather than an enum, so the setter accepts any
        /// number as it is.
        /// </summary>
        [FieldName("_constraintType")]
        [PromptName("ConstraintType")]
        [ColumnInfo(false, true)]
        public virtual int? ConstraintType
        {
            get
            {
                return this._constraintType;
            }
            set
            {
                int? oldValue = this._constraintType;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.CONSTRAINTTYPE_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                this._constraintType = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.CONSTRAINTTYPE_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
        /// <summary>
        /// Within this setter ConstraintDate is independent of ConstraintType; either can be set or
        /// cleared without touching the other.
        /// </summary>
        [FieldName("_constraintDate")]
        [PromptName("ConstraintDate")]
        [ColumnInfo(false, true)]
        public virtual DateTime? ConstraintDate
        {
            get
            {
                return this._constraintDate;
            }
            set
            {
                DateTime? oldValue = this._constraintDate;
                // A date paired with null is a change, so clearing a set ConstraintDate on an
                // attached object goes through the veto step.
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangingEventArgs(WorkPackageView.CONSTRAINTDATE_PROPERTYNAME, (object)oldValue, (object)value);
                    this.OnPropertyValueChanging(xArgsx);
                    if (xArgsx.Cancel)
                        return;
                }
                // Past this point the change is committed. A handler of the changed event sees
                // _constraintDate already holding the new value.
                this._constraintDate = value;
                if (this.IsAttached && (oldValue != value))
                {
                    var xArgsx = new BusinessObjectPropertyValueChangedEventArgs(WorkPackageView.CONSTRAINTDATE_PROPERTYNAME, (object)oldValue, (object)value);
                    // This notification is the last step of the setter. A changed handler
                    // therefore observes the final stored state of ConstraintDate.
                    this.OnPropertyValueChanged(xArgsx);
                }
            }
        }
    }
}
