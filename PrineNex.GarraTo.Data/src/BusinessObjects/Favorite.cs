using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Runtime.Serialization;
#if MONOTOUCH
using MonoTouch.Foundation;
#endif


namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region class Favorite : BusinessObjectBase

    [global::System.Serializable()]
    [DoNotObfuscateType()]
    [TableInfo(typeof(Favorite))]
    public class Favorite : BusinessObjectBase
    {
        #region Factory Methods

        public static BusinessObjectDataLoader<Favorite> GetLoader()
        {
            return new GarraToPMModel().GetLoader<Favorite>();
        }

        #endregion

        #region Primitive Properties

        public const string FAVORITEID_PROPERTYNAME = "FavoriteId";
        [PropertyName(FAVORITEID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _favoriteId;
        [FieldName("_favoriteId")]
        [PromptName(FAVORITEID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid FavoriteId
        {
            get { return _favoriteId; }
            private set
            {
                var oldValue = _favoriteId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(FAVORITEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _favoriteId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(FAVORITEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string BUSINESSOBJECTID_PROPERTYNAME = "BusinessObjectId";
        [PropertyName(BUSINESSOBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _businessObjectId;
        [FieldName("_businessObjectId")]
        [PromptName(BUSINESSOBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid BusinessObjectId
        {
            get { return _businessObjectId; }
            set
            {
                var oldValue = _businessObjectId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUSINESSOBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _businessObjectId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(BUSINESSOBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _projectId;
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? ProjectId
        {
            get { return _projectId; }
            set
            {
                var oldValue = _projectId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _projectId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _createdByContactId;
        [FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                var oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _createdByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private DateTime? _createdDate;
        [FieldName("_createdDate")]
        [PromptName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual DateTime? CreatedDate
        {
            get { return _createdDate; }
            set
            {
                var oldValue = _createdDate;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _createdDate = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #endregion

        #region Reference Properties

        public const string PROJECTVIEW_PROPERTYNAME = "ProjectView";
        private ProjectView _projectView;
        [FieldName("_projectView")]
        [NavigationInfo(PROJECTVIEW_PROPERTYNAME)]
        public virtual ProjectView ProjectView
        {
            get { return _projectView; }
            set
            {
                var oldValue = _projectView;
                if (IsAttached && !ReferenceEquals(oldValue, value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTVIEW_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _projectView = value;
                if (IsAttached && !ReferenceEquals(oldValue, value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTVIEW_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(e);
                }
            }
        }

        public const string DOCUMENTVIEW_PROPERTYNAME = "DocumentView";
        private DocumentView _documentView;
        [FieldName("_documentView")]
        [NavigationInfo(DOCUMENTVIEW_PROPERTYNAME)]
        public virtual DocumentView DocumentView
        {
            get { return _documentView; }
            set
            {
                var oldValue = _documentView;
                if (IsAttached && !ReferenceEquals(oldValue, value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTVIEW_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }
                _documentView = value;
                if (IsAttached && !ReferenceEquals(oldValue, value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTVIEW_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(e);
                }
            }
        }

        #endregion

        #region Collection Properties

        #endregion

        #region Constructors

        public Favorite() : base()
        {
            _favoriteId = Guid.NewGuid();
        }

        public Favorite(BusinessObject parent) : this()
        {
            SetParentBusinessObject(parent);
        }

        public Favorite(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        #region Deciding Functions for Data Binding

        #endregion

    }

    #endregion
}
