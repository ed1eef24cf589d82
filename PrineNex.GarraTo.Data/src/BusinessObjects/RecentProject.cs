using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Recent project entity class. Extend with common methods and properties for recent project instances.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(RecentProject))]
	[IndexInfo("ProjectId", "RecentProjectId", "UserSid", "CreateDate")]
	public class RecentProject : BusinessObjectBase, IComparable
    {
        #region Constructors

		/// <summary>
		/// Each new instance gets a fresh key; loaded rows overwrite it through the field.
		/// </summary>
		public RecentProject()
		{
			_recentProjectId = Guid.NewGuid();
		}

		/// <summary>
		/// Constructs the class as a child object of a specified object.
		/// </summary>
		/// <param name="parent">The parent object.</param>
        public RecentProject(BusinessObject parent)
            :this()
		{
			SetParentBusinessObject(parent);
		}

        /// <summary>
        /// Special constructor used if an object is being deserialized. When an 
        /// object is deserialized the constructor is called instead of
        /// the default constructor.
        /// </summary>
        public RecentProject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A deserialized object matches stored data, so it starts as unchanged rather than
            // new.
            ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        #region Data Access

		/// <summary>
		/// Gets a data loader for the class.
		/// </summary>
		public static BusinessObjectDataLoader<RecentProject> GetLoader()
        {
            // Creates a new model for each call, so loaders do not share model state.
            return new GarraToPMModel().GetLoader<RecentProject>();
        }

        #endregion

        #region RecentProjectId

		/// <summary>
        /// RecentProjectId property name, used to join a list of all property names.
        /// </summary>
        public const string RECENTPROJECTID_PROPERTYNAME = "RecentProjectId";
        [PropertyName(RECENTPROJECTID_PROPERTYNAME)]
        [Common.Data.BusinessObjects.MetaData.ColumnInfo(true, false)]
        private Guid _recentProjectId;

		/// <summary>
		/// Read/write property holding the identifier for the object. Primary key marked with ColumnInfo(true).
		/// </summary>
        [FieldName("_recentProjectId")]
        [PromptName(RECENTPROJECTID_PROPERTYNAME)]
        [Common.Data.BusinessObjects.MetaData.ColumnInfo(true, false)]
        public virtual Guid RecentProjectId
        {
            get
            {
                return _recentProjectId;
            }
            private set
            {
                var oldValue = _recentProjectId;

                // Change events fire only for attached objects and only on a real change; a
                // handler can cancel, which leaves the old value in place.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(RECENTPROJECTID_PROPERTYNAME,
                                                                                        oldValue, value);

                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }

                // Assigned between the changing and changed events so handlers see the old value
                // first and the new value after.
                _recentProjectId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(RECENTPROJECTID_PROPERTYNAME,
                                                                                        oldValue, value);

                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #region ProjectId

		/// <summary>
        /// ProjectId property name, used to join a list of all property names.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [Common.Data.BusinessObjects.MetaData.ColumnInfo(false, false)]
        private Guid _projectId;

		/// <summary>
		/// Read/write property holding the reference to the linked object.
		/// </summary>
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [Common.Data.BusinessObjects.MetaData.ColumnInfo(false, false)]
        public virtual Guid ProjectId
        {
			get
			{
				return _projectId;
			}
            
            set
            {
                var oldValue = _projectId;

                // Same cancelable changing/changed sequence as RecentProjectId.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME,
                                                                                        oldValue, value);

                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }

                _projectId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME,
                                                                                        oldValue, value);

                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #region UserSid

		/// <summary>
        /// UserSid property name, used to join a list of all property names.
        /// </summary>
        public const string USERSID_PROPERTYNAME = "UserSid";
        [PropertyName(USERSID_PROPERTYNAME)]
        [Common.Data.BusinessObjects.MetaData.ColumnInfo(false, false)]
        private string _userSid;

		/// <summary>
		/// Read/write property holding the user SID.
		/// </summary>
        [FieldName("_userSid")]
        [PromptName(USERSID_PROPERTYNAME)]
        [Common.Data.BusinessObjects.MetaData.ColumnInfo(false, false, 255)]
        public virtual string UserSid
        {
			get
			{
				return _userSid;
			}
            
            set
            {
                var oldValue = _userSid;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(USERSID_PROPERTYNAME,
                                                                                        oldValue, value);

                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }

                _userSid = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(USERSID_PROPERTYNAME,
                                                                                        oldValue, value);

                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #region CreateDate

		/// <summary>
        /// CreateDate property name, used to join a list of all property names.
        /// </summary>
        public const string CREATEDATE_PROPERTYNAME = "CreateDate";
        [PropertyName(CREATEDATE_PROPERTYNAME)]
        [Common.Data.BusinessObjects.MetaData.ColumnInfo(false, false)]
        private DateTime _createDate;

		/// <summary>
		/// Read/write property holding the creation date.
		/// </summary>
        [FieldName("_createDate")]
        [PromptName(CREATEDATE_PROPERTYNAME)]
        [Common.Data.BusinessObjects.MetaData.ColumnInfo(false, false)]
        public virtual DateTime CreateDate
        {
			get
			{
				return _createDate;
			}
            
            set
            {
                var oldValue = _createDate;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDATE_PROPERTYNAME,
                                                                                        oldValue, value);

                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }

                _createDate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDATE_PROPERTYNAME,
                                                                                        oldValue, value);

                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Initializes the default values of the object.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // Stamps creation time in local time; CompareTo orders entries by this value.
            CreateDate = DateTime.Now;
        }
        #endregion


        /// <summary>
        /// Neither property has column metadata, so both are likely filled for display only and not
        /// persisted.
        /// </summary>
        public string ProjectNumber { get; set; }
        public string ProjectName { get; set; }

        /// <summary>
        /// Reversed comparison so sorting puts the most recent project first. A null or a different
        /// type sorts before this instance.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return 1;
            }

            var comp = (RecentProject)obj;

            // Equal dates compare as 0, so entries created at the same moment keep no guaranteed
            // relative order.
            return -(CreateDate.CompareTo(comp.CreateDate));
        }
    }
}
