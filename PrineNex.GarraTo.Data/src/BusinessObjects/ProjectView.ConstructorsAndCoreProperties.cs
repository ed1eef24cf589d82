/*
 * Holds the core of the ProjectView business object: its constructors, a static loader factory,
 * and one property per column, each backed by a private field. Every setter follows the same
 * sequence. If the object is attached and the value really changes, it first raises a changing
 * notification that handlers can cancel. It then stores the value and raises a changed
 * notification carrying the old and new values. While the object is not attached, setters just
 * store the value with no notifications. Identity lives in ProjectId, which gets a fresh Guid on
 * normal construction and can only be reassigned from inside the class.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using PrineNex.GarraTo.Data;
    using PrineNex.GarraTo.Data.Security;
    using PrineNex.Common.Data.BusinessObjects;
    using System.Runtime.Serialization;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    
    
    [MemberVisibilityAttribute(PrineNex.Common.Data.BusinessObjects.Section.Undefined, new string[] {
            "Private",
            "Note"})]
    public partial class ProjectView : BusinessObjectBase, IPermissionObject, System.IDisposable
    {
        
        // Writes the new Guid straight into the backing field rather than through the ProjectId
        // setter, so constructing an instance never raises a changing or changed notification for
        // its identity.
        public ProjectView()
        {
            this._projectId = System.Guid.NewGuid();
        }
        
        // Chains to the parameterless constructor first, so the new Guid is already in place
        // before SetParentBusinessObject links the parent.
        public ProjectView(PrineNex.Common.Data.BusinessObjects.BusinessObject parent) : 
                this()
        {
            SetParentBusinessObject(parent);
        }
        
        // Chains only to the base serialization constructor and not to this(), so a deserialized
        // object is not given a newly generated Guid here.
        public ProjectView(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
            // Sets ObjectState to Idle after the base constructor has run, overriding whatever
            // state the base left.
            this.ObjectState = PrineNex.Common.Data.BusinessObjects.BusinessObjectState.Idle;
        }
        
        // Builds a new GarraToPMModel on every call and asks it for a ProjectView loader, so
        // callers that keep the returned loader avoid creating a model per load.
        public static PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<PrineNex.GarraTo.Data.BusinessObjects.ProjectView> GetLoader()
        {
            return new GarraToPMModel().GetLoader<ProjectView>();
        }
        
        // ProjectId is the only property here whose ColumnInfoAttribute first argument is true.
        // Its second argument is false, as for every non-nullable value type in the class (Guid,
        // int, DateTime, bool), while each string and Nullable property passes true.
        [FieldNameAttribute("_projectId")]
        [PromptNameAttribute("ProjectId", (string)null, false, false)]
        [ColumnInfoAttribute(true, false)]
        public virtual System.Guid ProjectId
        {
            get
            {
                return this._projectId;
            }
            // Private, so only code inside ProjectView can replace the identity; outside callers
            // can read it but never assign it.
            private set
            {
                System.Guid oldValue = this._projectId;
                // Two Guids are unequal when any of their 16 bytes differ, so only a real change
                // of identity on an attached object reaches the changing notification; assigning
                // the current value skips it.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    // A handler that sets Cancel vetoes the assignment: returning here leaves the
                    // field as it was and no changed notification is raised.
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                // Runs whenever the changing step did not cancel, which includes every assignment
                // on a detached object and every assignment of an equal value; the latter rewrites
                // the same content silently.
                this._projectId = value;
                // oldValue was captured before the store, so this repeats the earlier test. Unless
                // IsAttached changes during the changing notification, the changed notification
                // fires exactly when a changing notification fired and was not cancelled.
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // First of the public setters, which follow the same cancel-then-store-then-notify
        // sequence as ProjectId; the ColumnInfoAttribute third argument is 255 here.
        [FieldNameAttribute("_name")]
        [PromptNameAttribute("Name", (string)null, false, false)]
        [ColumnInfoAttribute(false, true, 255)]
        public virtual string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                string oldValue = this._name;
                // String inequality compares contents ordinally, so "Alpha" over "Alpha" raises
                // nothing, "Alpha" over "alpha" counts as a change, and null over "" also counts
                // as a change.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                // A null or empty name is stored as given; the setter applies no trimming or
                // validation.
                this._name = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // Same sequence as Name, with 50 as the ColumnInfoAttribute third argument, as for
        // NumberSuffix and Number.
        [FieldNameAttribute("_numberPrefix")]
        [PromptNameAttribute("NumberPrefix", (string)null, false, false)]
        [ColumnInfoAttribute(false, true, 50)]
        public virtual string NumberPrefix
        {
            get
            {
                return this._numberPrefix;
            }
            set
            {
                string oldValue = this._numberPrefix;
                // Changing notifications pass oldValue and value as given, so handlers may see
                // null on either side.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NUMBERPREFIX_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._numberPrefix = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NUMBERPREFIX_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // Nullable int, so the field starts as null until something assigns it.
        [FieldNameAttribute("_numberIncremential")]
        [PromptNameAttribute("NumberIncremential", (string)null, false, false)]
        [ColumnInfoAttribute(false, true)]
        public virtual System.Nullable<int> NumberIncremential
        {
            get
            {
                return this._numberIncremential;
            }
            set
            {
                System.Nullable<int> oldValue = this._numberIncremential;
                // Uses the lifted inequality operator: null over null is equal and raises nothing,
                // 3 over 3 is equal, while 0 over null is a change and raises both notifications.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NUMBERINCREMENTIAL_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._numberIncremential = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NUMBERINCREMENTIAL_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // Same string rules as Name: comparison is ordinal and case-sensitive, and null differs
        // from an empty string.
        [FieldNameAttribute("_numberSuffix")]
        [PromptNameAttribute("NumberSuffix", (string)null, false, false)]
        [ColumnInfoAttribute(false, true, 50)]
        public virtual string NumberSuffix
        {
            get
            {
                return this._numberSuffix;
            }
            set
            {
                string oldValue = this._numberSuffix;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NUMBERSUFFIX_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._numberSuffix = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NUMBERSUFFIX_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // Same pattern and the same length argument as NumberPrefix and NumberSuffix, which hold
        // separate values that this class never combines into Number.
        [FieldNameAttribute("_number")]
        [PromptNameAttribute("Number", (string)null, false, false)]
        [ColumnInfoAttribute(false, true, 50)]
        public virtual string Number
        {
            get
            {
                return this._number;
            }
            set
            {
                string oldValue = this._number;
                // Assigning Number does not touch NumberPrefix, NumberIncremential or
                // NumberSuffix, and their setters do not touch Number; each is notified on its
                // own.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NUMBER_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._number = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NUMBER_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // ClientId, DivisionId and ProjectStatusId are nullable Guids, so each can be cleared by
        // assigning null, which counts as a change when a value was set.
        [FieldNameAttribute("_clientId")]
        [PromptNameAttribute("ClientId", (string)null, false, false)]
        [ColumnInfoAttribute(false, true)]
        public virtual System.Nullable<System.Guid> ClientId
        {
            get
            {
                return this._clientId;
            }
            set
            {
                System.Nullable<System.Guid> oldValue = this._clientId;
                // With the lifted operator, null over null is equal; a Guid over null, or one Guid
                // over a different Guid, is a change.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CLIENTID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._clientId = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CLIENTID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        [FieldNameAttribute("_divisionId")]
        [PromptNameAttribute("DivisionId", (string)null, false, false)]
        [ColumnInfoAttribute(false, true)]
        public virtual System.Nullable<System.Guid> DivisionId
        {
            get
            {
                return this._divisionId;
            }
            set
            {
                System.Nullable<System.Guid> oldValue = this._divisionId;
                // Each id property raises notifications under its own property name constant, so
                // handlers tell ClientId, DivisionId and ProjectStatusId changes apart by the name
                // in the event arguments.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._divisionId = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(DIVISIONID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        [FieldNameAttribute("_projectStatusId")]
        [PromptNameAttribute("ProjectStatusId", (string)null, false, false)]
        [ColumnInfoAttribute(false, true)]
        public virtual System.Nullable<System.Guid> ProjectStatusId
        {
            get
            {
                return this._projectStatusId;
            }
            set
            {
                System.Nullable<System.Guid> oldValue = this._projectStatusId;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTSTATUSID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._projectStatusId = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTSTATUSID_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // The setter is public, so the stored progress is whatever was last assigned; nothing here
        // recomputes or limits it to a range.
        [FieldNameAttribute("_computedProgress")]
        [PromptNameAttribute("ComputedProgress", (string)null, false, false)]
        [ColumnInfoAttribute(false, true)]
        public virtual System.Nullable<double> ComputedProgress
        {
            get
            {
                return this._computedProgress;
            }
            set
            {
                System.Nullable<double> oldValue = this._computedProgress;
                // A NaN value compares unequal to itself, so assigning NaN over NaN on an attached
                // object still counts as a change and raises both notifications each time; 0.5
                // over 0.5 raises nothing.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(COMPUTEDPROGRESS_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._computedProgress = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(COMPUTEDPROGRESS_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // Note is one of the names listed in the class's MemberVisibilityAttribute, and unlike the
        // other string properties its ColumnInfoAttribute has no length argument.
        [FieldNameAttribute("_note")]
        [PromptNameAttribute("Note", (string)null, false, false)]
        [ColumnInfoAttribute(false, true)]
        public virtual string Note
        {
            get
            {
                return this._note;
            }
            set
            {
                string oldValue = this._note;
                // Same string comparison as Name: ordinal, and null differs from an empty string.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NOTE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._note = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NOTE_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // Nullable like NumberIncremential; null means no priority has been assigned, and no range
        // is enforced on the stored number.
        [FieldNameAttribute("_priority")]
        [PromptNameAttribute("Priority", (string)null, false, false)]
        [ColumnInfoAttribute(false, true)]
        public virtual System.Nullable<int> Priority
        {
            get
            {
                return this._priority;
            }
            set
            {
                System.Nullable<int> oldValue = this._priority;
                // 1 over null is a change, null over null is not; the lifted operator decides.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PRIORITY_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._priority = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PRIORITY_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // A plain int, so an unset LockMode reads as 0, and assigning 0 to a fresh object raises
        // nothing because the values are equal.
        [FieldNameAttribute("_lockMode")]
        [PromptNameAttribute("LockMode", (string)null, false, false)]
        [ColumnInfoAttribute(false, false)]
        public virtual int LockMode
        {
            get
            {
                return this._lockMode;
            }
            set
            {
                int oldValue = this._lockMode;
                // Any int is accepted; the setter does not restrict the value to a known set.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(LOCKMODE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._lockMode = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(LOCKMODE_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // A non-nullable DateTime, so before any assignment it reads as DateTime.MinValue rather
        // than null.
        [FieldNameAttribute("_startDate")]
        [PromptNameAttribute("StartDate", (string)null, false, false)]
        [ColumnInfoAttribute(false, false)]
        public virtual System.DateTime StartDate
        {
            get
            {
                return this._startDate;
            }
            set
            {
                System.DateTime oldValue = this._startDate;
                // DateTime inequality compares Ticks only and ignores Kind. Assigning the same
                // instant with a different Kind counts as equal, raises nothing, yet still
                // overwrites the field with the new Kind.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(STARTDATE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._startDate = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(STARTDATE_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // EndDate is set independently of StartDate; nothing in this setter compares the two, so
        // their order is not checked here.
        [FieldNameAttribute("_endDate")]
        [PromptNameAttribute("EndDate", (string)null, false, false)]
        [ColumnInfoAttribute(false, false)]
        public virtual System.DateTime EndDate
        {
            get
            {
                return this._endDate;
            }
            set
            {
                System.DateTime oldValue = this._endDate;
                // Same Ticks-only comparison as StartDate, so a Kind-only difference is stored
                // without any notification.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ENDDATE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._endDate = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ENDDATE_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // A bool starts as false, so only an assignment of true raises notifications on a fresh
        // attached object.
        [FieldNameAttribute("_backwardScheduling")]
        [PromptNameAttribute("BackwardScheduling", (string)null, false, false)]
        [ColumnInfoAttribute(false, false)]
        public virtual bool BackwardScheduling
        {
            get
            {
                return this._backwardScheduling;
            }
            set
            {
                bool oldValue = this._backwardScheduling;
                // For a bool the test reduces to a toggle: only true over false or false over true
                // reaches the notifications.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(BACKWARDSCHEDULING_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                this._backwardScheduling = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BACKWARDSCHEDULING_PROPERTYNAME, oldValue, value));
                }
            }
        }
        
        // Nullable, unlike StartDate and EndDate, so a planned start can be absent.
        [FieldNameAttribute("_plannedStartDate")]
        [PromptNameAttribute("PlannedStartDate", (string)null, false, false)]
        [ColumnInfoAttribute(false, true)]
        public virtual System.Nullable<System.DateTime> PlannedStartDate
        {
            get
            {
                return this._plannedStartDate;
            }
            set
            {
                System.Nullable<System.DateTime> oldValue = this._plannedStartDate;
                // The lifted operator treats null over null as equal and null against any date as
                // a change. When both values are set, it compares Ticks only, so a Kind-only
                // difference is stored silently.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDSTARTDATE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                    {
                        return;
                    }
                }
                // Last property in this part; it stores the value in the same place in the
                // sequence as every other setter, after the cancel check and before the changed
                // notification.
                this._plannedStartDate = value;
                if (this.IsAttached && oldValue != value)
                {
                    this.OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNEDSTARTDATE_PROPERTYNAME, oldValue, value));
                }
            }
        }
    }
}
