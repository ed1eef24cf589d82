/*
 * Maps one row of a read-only database view that joins each action to its project, exposing the
 * project's recycled, archived and request flags alongside the action's id and its start and end
 * times. Each column is backed by a private field tagged with its property name. Each public
 * property wraps that field with a setter that raises cancellable changing and changed
 * notifications, but only while the object is attached. Duration is worked out on each read from
 * the two time properties rather than stored. Instances come from the static loader or the
 * constructors, and the serialization constructor marks restored objects as unchanged.
 */
using System;
using System.Runtime.Serialization;

using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The view's SQL uses an inner join, so an action whose ProjectId has no matching project
    /// produces no row here; only the seven selected columns feed the mapped fields below.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ActionDurationView), readOnlyProperties: true)]
    [ViewMetaData(@"
                VIEW $ActionDurationView$ AS SELECT $Project$.$IsRecycled$, $Project$.$IsArchived$, 
                $Project$.$IsRequest$, $Project$.$ProjectId$, $Action$.$ActionId$, $Action$.$StartDateTime$, $Action$.$EndDateTime$
                FROM $Action$ INNER JOIN
                $Project$ ON $Action$.$ProjectId$ = $Project$.$ProjectId$")]
    [ExpandTableName("CustomExpand", typeof(Action))]
    public class ActionDurationView : BusinessObjectBase
    {
        #region Properties

        #region IsRecycled

        /// <summary>
        /// Each *_PROPERTYNAME constant is shared by its field's PropertyName attribute and by the
        /// event arguments its setter raises, so both uses stay on the same string.
        /// </summary>
        public const String ISRECYCLED_PROPERTYNAME = "IsRecycled";
        /// <summary>
        /// This is the only nullable field and the only one whose ColumnInfo takes a second true
        /// argument, matching the ColumnInfo on the IsRecycled property.
        /// </summary>
        [PropertyName(ISRECYCLED_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Boolean? _isRecycled;
        #endregion
        #region IsArchived

        public const String ISARCHIVED_PROPERTYNAME = "IsArchived";
        [PropertyName(ISARCHIVED_PROPERTYNAME)]
        [ColumnInfo()]
        private Boolean _isArchived;
        #endregion
        #region IsRequest

        public const String ISREQUEST_PROPERTYNAME = "IsRequest";
        [PropertyName(ISREQUEST_PROPERTYNAME)]
        [ColumnInfo()]
        private Boolean _isRequest;
        #endregion
        #region ProjectId

        public const String PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo()]
        private Guid _projectId;
        #endregion
        #region ActionId

        public const String ACTIONID_PROPERTYNAME = "ActionId";
        /// <summary>
        /// ActionId is the only field marked ColumnInfo(true), and its property setter is private,
        /// so outside code cannot reassign it once a constructor has set it.
        /// </summary>
        [PropertyName(ACTIONID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _actionId;
        #endregion
        #region StartDateTime

        public const String STARTDATETIME_PROPERTYNAME = "StartDateTime";
        [PropertyName(STARTDATETIME_PROPERTYNAME)]
        [ColumnInfo()]
        private DateTime _startDateTime;
        #endregion
        #region EndDateTime

        public const String ENDDATETIME_PROPERTYNAME = "EndDateTime";
        [PropertyName(ENDDATETIME_PROPERTYNAME)]
        [ColumnInfo()]
        private DateTime _endDateTime;
        #endregion
        
        [FieldName("_isRecycled"), PromptName("IsRecycled"), ColumnInfo(false, true)]
        public virtual Nullable<Boolean> IsRecycled
        {
            get
            {
                return this._isRecycled;
            }
            // Every setter in this class follows the same order: capture the old value, raise a
            // cancellable changing event, assign, then raise the changed event.
            set
            {
                // The old value is captured before assignment so that both events can report it
                // next to the new one.
                Boolean? oldValue = this._isRecycled;

                // Events fire only when attached and the value really differs; for this nullable,
                // null to false counts as a change because null != false is true, while false to
                // false raises nothing.
                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    // When a handler sets Cancel, the setter returns before assignment, so the
                    // field keeps its old value and no changed event is raised.
                    if (e.Cancel) return;
                }

                // When the object is not attached, the assignment happens silently with no events
                // at all.
                this._isRecycled = value;

                // The test is repeated after assignment. Because oldValue and value are locals,
                // the outcome matches the first test unless IsAttached changed inside the changing
                // handler.
                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
            }
        }
        [FieldName("_isArchived"), PromptName("IsArchived"), ColumnInfo()]
        public virtual Boolean IsArchived
        {
            get
            {
                return this._isArchived;
            }
            set
            {
                Boolean oldValue = this._isArchived;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                this._isArchived = value;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
            }
        }
        [FieldName("_isRequest"), PromptName("IsRequest"), ColumnInfo()]
        public virtual Boolean IsRequest
        {
            get
            {
                return this._isRequest;
            }
            set
            {
                Boolean oldValue = this._isRequest;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                this._isRequest = value;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
            }
        }
        [FieldName("_projectId"), PromptName("ProjectId"), ColumnInfo()]
        public virtual Guid ProjectId
        {
            get
            {
                return this._projectId;
            }
            set
            {
                Guid oldValue = this._projectId;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                this._projectId = value;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
            }
        }
        [FieldName("_actionId"), PromptName("ActionId"), ColumnInfo(true)]
        public virtual Guid ActionId
        {
            get
            {
                return this._actionId;
            }
            // This setter is callable only inside the class, yet it still goes through the same
            // notification steps as the public setters.
            private set
            {
                Guid oldValue = this._actionId;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                this._actionId = value;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ACTIONID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
            }
        }
        [FieldName("_startDateTime"), PromptName("StartDateTime"), ColumnInfo()]
        public virtual DateTime StartDateTime
        {
            get
            {
                return this._startDateTime;
            }
            set
            {
                DateTime oldValue = this._startDateTime;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                this._startDateTime = value;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
            }
        }
        [FieldName("_endDateTime"), PromptName("EndDateTime"), ColumnInfo()]
        public virtual DateTime EndDateTime
        {
            get
            {
                return this._endDateTime;
            }
            set
            {
                DateTime oldValue = this._endDateTime;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                this._endDateTime = value;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(e);
                }
            }
        }
        /// <summary>
        /// Duration has no field or ColumnInfo, so it is never loaded as a column; it is recomputed
        /// through SubtractUTCDateTime on every read and follows any later change to either time.
        /// </summary>
        public TimeSpan Duration { get { return EndDateTime.SubtractUTCDateTime(StartDateTime); } }

        #endregion

        /// <summary>
        /// Only this constructor, and the parent constructor that chains to it, generates an id.
        /// </summary>
        public ActionDurationView()
            : base()
        {
            // Each new instance gets a fresh random ActionId, so objects built this way start with
            // distinct ids before any loading.
            this._actionId = Guid.NewGuid();
        }
        /// <summary>
        /// Chaining to this() assigns the new ActionId before the parent link is set.
        /// </summary>
        public ActionDurationView(BusinessObject parent)
            : this()
        {
            this.SetParentBusinessObject(parent);
        }
        /// <summary>
        /// This constructor does not chain to the parameterless one, so no new ActionId is
        /// generated here.
        /// </summary>
        public ActionDurationView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The state is set after the base has restored the object, so a deserialized instance
            // starts out in the Unchanged state.
            this.ObjectState = BusinessObjectState.Unchanged;
        }
        /// <summary>
        /// A new model is created on every call, and the loader it returns is typed for this view.
        /// </summary>
        public static BusinessObjectDataLoader<ActionDurationView> GetLoader()
        {
            GarraToPMModel model = new GarraToPMModel();
            return model.GetLoader<ActionDurationView>();
        }
    }
}
