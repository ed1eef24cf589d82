/*
 * Represents one row of a database view that pairs each recent-project record with columns from
 * its project, for reading and editing through the shared business-object base. Every property is
 * stored in a private field, and every setter runs the same sequence: when the object is attached
 * and the value really differs, a cancelable changing event fires, then the field is assigned,
 * then a changed event fires. Three constructors cover a new instance, a new instance under a
 * parent, and deserialization. GetLoader hands out a loader typed to this view.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using System.Runtime.Serialization;
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;

    /// <summary>
    /// The view SQL inner-joins Project to RecentProject on ProjectId, so a recent-project row with
    /// no matching project never appears here. It takes every RecentProject column and adds project
    /// columns; Name, Number and ImageId are renamed to ProjectName, ProjectNumber and
    /// ProjectImageId so they match the property-name constants below.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(RecentProjectView), false, true)]
    [ViewMetaData(
        @"
                VIEW $RecentProjectView$ AS SELECT 
                    $RecentProject$.*,  
                    $Project$.$Name$ AS $ProjectName$, 
                    $Project$.$Number$ AS $ProjectNumber$, 
                    $Project$.$IsRecycled$, 
                    $Project$.$IsArchived$, 
                    $Project$.$IsRequest$,
                    $Project$.$ImageId$ AS $ProjectImageId$
                    FROM $Project$ INNER JOIN $RecentProject$ ON
                $Project$.$ProjectId$ = $RecentProject$.$ProjectId$")]
    [ExpandTableName("CustomExpand", typeof(Project))]
    public class RecentProjectView : BusinessObjectBase
    {
        /// <summary>
        /// Each constant feeds the field's PropertyName, the property's PromptName and the event
        /// arguments, so renaming one property means keeping the constant, the FieldName string and
        /// the view column in agreement.
        /// </summary>
        public const string RECENTPROJECTID_PROPERTYNAME = "RecentProjectId";
        /// <summary>
        /// RecentProjectId is the only column marked with a true first ColumnInfo argument, here
        /// and on its property.
        /// </summary>
        [PropertyName(RECENTPROJECTID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _recentProjectId;

        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo]
        private Guid _projectId;

        /// <summary>
        /// Holds a string; the property's ColumnInfo adds 255 as a third argument, which this
        /// field's attribute does not repeat.
        /// </summary>
        public const string USERSID_PROPERTYNAME = "UserSid";
        [PropertyName(USERSID_PROPERTYNAME)]
        [ColumnInfo]
        private string _userSid;

        /// <summary>
        /// DateTime is a value type, so a new object that is never assigned a date keeps
        /// DateTime.MinValue rather than null.
        /// </summary>
        public const string CREATEDATE_PROPERTYNAME = "CreateDate";
        [PropertyName(CREATEDATE_PROPERTYNAME)]
        [ColumnInfo]
        private DateTime _createDate;

        public const string PROJECTNAME_PROPERTYNAME = "ProjectName";
        [PropertyName(PROJECTNAME_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private string _projectName;

        public const string PROJECTNUMBER_PROPERTYNAME = "ProjectNumber";
        [PropertyName(PROJECTNUMBER_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private string _projectNumber;

        /// <summary>
        /// Only IsRecycled is nullable among the three project flags; IsArchived and IsRequest are
        /// plain bool and default to false.
        /// </summary>
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
        [PropertyName(ISRECYCLED_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private bool? _isRecycled;
        
        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
        [PropertyName(ISARCHIVED_PROPERTYNAME)]
        [ColumnInfo]
        private bool _isArchived;

        public const string ISREQUEST_PROPERTYNAME = "IsRequest";
        [PropertyName(ISREQUEST_PROPERTYNAME)]
        [ColumnInfo]
        private bool _isRequest;

        /// <summary>
        /// Nullable, so a project without an image can be represented as null rather than
        /// Guid.Empty.
        /// </summary>
        public const string PROJECTIMAGEID_PROPERTYNAME = "ProjectImageId";
        [PropertyName(PROJECTIMAGEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _projectImageId;

        public RecentProjectView()
        {
            // A fresh Guid is generated for every new instance, so objects created in memory each
            // carry a distinct id before any save.
            _recentProjectId = Guid.NewGuid();
        }

        public RecentProjectView(BusinessObject parent)
            : this()
        {
            // Chaining to this() means the id is generated before the parent is set.
            SetParentBusinessObject(parent);
        }

        public RecentProjectView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The serialization path does not call this(), so the restored id from base(info,
            // context) is kept, and the object is marked Persistent so it is treated as already
            // stored rather than new.
            ObjectState = BusinessObjectState.Persistent;
        }

        public static BusinessObjectDataLoader<RecentProjectView> GetLoader()
        {
            // A new GarraToPMModel is created on each call; callers wanting one loader should keep
            // the returned instance.
            return new GarraToPMModel().GetLoader<RecentProjectView>();
        }

        [FieldName("_recentProjectId")]
        [PromptName(RECENTPROJECTID_PROPERTYNAME)]
        [ColumnInfo(true)]
        public virtual Guid RecentProjectId
        {
            get { return _recentProjectId; }
            // The setter is private, so code outside this class cannot replace the id after
            // construction; it changes only through this class or member access by field name.
            private set
            {
                var oldValue = _recentProjectId;
                // When not attached, or when the value is unchanged, no events are raised and the
                // field is simply written (or rewritten with the same value).
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(RECENTPROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    // A handler that sets Cancel stops the assignment: the field keeps its old
                    // value and no changed event is raised.
                    if (ea.Cancel)
                        return;
                }

                _recentProjectId = value;

                // The test reuses oldValue captured before assignment, so the changed event fires
                // only when the changing event was also raised and not canceled.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(RECENTPROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo]
        public virtual Guid ProjectId
        {
            get { return _projectId; }
            set
            {
                var oldValue = _projectId;
                // Guid comparison is by value; setting the same id again, e.g. from a reload,
                // raises no events.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel)
                        return;
                }

                _projectId = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_userSid")]
        [PromptName(USERSID_PROPERTYNAME)]
        [ColumnInfo(false, false, 255)]
        public virtual string UserSid
        {
            get { return _userSid; }
            set
            {
                var oldValue = _userSid;
                // String != compares contents, so assigning an equal string raises nothing, while
                // null versus "" counts as a change and raises both events.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(USERSID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel)
                        return;
                }

                _userSid = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(USERSID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_createDate")]
        [PromptName(CREATEDATE_PROPERTYNAME)]
        [ColumnInfo]
        public virtual DateTime CreateDate
        {
            get { return _createDate; }
            set
            {
                var oldValue = _createDate;
                // DateTime inequality compares ticks and ignores Kind, so replacing a local time
                // with a UTC time of the same ticks raises no events and the Kind is still
                // overwritten.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(CREATEDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel)
                        return;
                }

                _createDate = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(CREATEDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_projectName")]
        [PromptName(PROJECTNAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string ProjectName
        {
            get { return _projectName; }
            set
            {
                var oldValue = _projectName;
                // ProjectName comes from the joined Project row; setting it only changes this
                // object, and the cancel and event rules match the other setters.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel)
                        return;
                }

                _projectName = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_projectNumber")]
        [PromptName(PROJECTNUMBER_PROPERTYNAME)]
        [ColumnInfo(false, true, 50)]
        public virtual string ProjectNumber
        {
            get { return _projectNumber; }
            set
            {
                var oldValue = _projectNumber;
                // The property's ColumnInfo gives 50 as its third argument where ProjectName gives
                // 255; the setter itself does not check the string's length.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel)
                        return;
                }

                _projectNumber = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_isRecycled")]
        [PromptName(ISRECYCLED_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual bool? IsRecycled
        {
            get { return _isRecycled; }
            set
            {
                var oldValue = _isRecycled;
                // Lifted nullable comparison treats null as distinct from both true and false,
                // e.g. going from null to false raises both events, while null to null raises
                // none.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel)
                        return;
                }

                _isRecycled = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_isArchived")]
        [PromptName(ISARCHIVED_PROPERTYNAME)]
        [ColumnInfo]
        public virtual bool IsArchived
        {
            get { return _isArchived; }
            set
            {
                var oldValue = _isArchived;
                // Plain bool, so only a real flip between true and false raises the events.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel)
                        return;
                }

                _isArchived = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_isRequest")]
        [PromptName(ISREQUEST_PROPERTYNAME)]
        [ColumnInfo]
        public virtual bool IsRequest
        {
            get { return _isRequest; }
            set
            {
                var oldValue = _isRequest;
                // Same sequence as IsArchived; a canceled change leaves the earlier value in
                // place.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel)
                        return;
                }

                _isRequest = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }

        [FieldName("_projectImageId")]
        [PromptName(PROJECTIMAGEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? ProjectImageId
        {
            get { return _projectImageId; }
            set
            {
                var oldValue = _projectImageId;
                // Guid? comparison: null to Guid.Empty counts as a change, and two equal non-null
                // Guids do not.
                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(PROJECTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    // Returning here skips both the assignment and the changed event, which keeps
                    // listeners from seeing a value that was never stored.
                    if (ea.Cancel)
                        return;
                }

                _projectImageId = value;

                if (IsAttached && (oldValue != value))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(PROJECTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }
    }
}
