/*
 * Holds a project cluster's id, name, creation date and creator contact id in fields, each exposed
 * through a property that raises change events. Each setter raises a cancellable changing event
 * before storing the value and a changed event after it, but only while the object is attached and
 * the new value really differs. A new instance gets a fresh Guid id. A deserialized instance is
 * marked Clean. Each property has a name constant, and that constant is the name passed in its
 * event args.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;  // For Expression<T>
    using System.Runtime.Serialization;
    using System.Threading.Tasks;  // For Task<T>
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using PrineNex.GarraTo.Data;
    using PrineNex.GarraTo.Data.Gantt;
    using PrineNex.GarraTo.Data.Security;

    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectCluster))]
    [Serializable]
    public partial class ProjectCluster : BusinessObjectBase
    {
        #region Fields

        [PropertyName("ProjectClusterId")]
        [ColumnInfo(true, false)]
        private System.Guid _projectClusterId;

        [PropertyName("Name")]
        [ColumnInfo(false, false)]
        private string _name;

        [PropertyName("CreatedDate")]
        [ColumnInfo(false, true)]
        private Nullable<System.DateTime> _createdDate;

        [PropertyName("CreatedByContactId")]
        [ColumnInfo(false, true)]
        private Nullable<System.Guid> _createdByContactId;

        #endregion

        #region Constructors

        public ProjectCluster()
        {
            // Each new cluster gets a random id as soon as it is constructed, so clusters created
            // in memory already have distinct keys before anything is saved. The parent
            // constructor chains here, so it gets one as well.
            this._projectClusterId = Guid.NewGuid();
        }
        
        public ProjectCluster(BusinessObject parent)
            : this()
        {
            // The id is already assigned by the chained constructor when the parent link is set.
            // ActiveProject in the other partial file reads this parent as a Project.
            this.SetParentBusinessObject(parent);
        }
        
        public ProjectCluster(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Forced to Clean after the base constructor restores the fields, so the deserialized
            // values are not treated as pending changes.
            this.ObjectState = BusinessObjectState.Clean;
        }

        public static BusinessObjectDataLoader<ProjectCluster> GetLoader()
        {
            // Each call creates a new GarraToPMModel and takes the loader from it.
            return new GarraToPMModel().GetLoader<ProjectCluster>();
        } 
        #endregion        

        #region Properties

        #region ProjectClusterId

        [FieldName("_projectClusterId")]
        [ColumnInfo(true, false)]
        [PromptName("ProjectClusterId", null, false, false)]
        public virtual System.Guid ProjectClusterId
        {
            get { return _projectClusterId; }
            // The setter is private, so only code inside the class can change the id.
            private set
            {
                System.Guid oldValue = this._projectClusterId;
                // Events fire only when attached and when the value changes. Assigning the same
                // id, or any id while detached, stores it without notifying anyone.
                if (this.IsAttached && oldValue != value)
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(PROJECTCLUSTERID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    // A cancelling handler makes the setter return before the assignment, so the
                    // field keeps its old value and no changed event is raised.
                    if (ea.Cancel) return;
                }

                this._projectClusterId = value;

                // The condition is repeated with the oldValue captured before the assignment, so
                // the changed event reports both the old and the new value.
                if (this.IsAttached && oldValue != value)
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(PROJECTCLUSTERID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }  
        
        /// <summary>
        /// Passed as the property name in the event args, so handlers can tell which property is
        /// changing.
        /// </summary>
        public const string PROJECTCLUSTERID_PROPERTYNAME = "ProjectClusterId";      
        

        #endregion
        #region Name

        [FieldName("_name")]
        [ColumnInfo(false, false, 255)]
        [PromptName("Name", null, false, false)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                string oldValue = this._name;
                // String inequality compares content, so a different instance with the same text
                // is not a change, while null versus an empty string is one.
                if (this.IsAttached && oldValue != value)
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel) return;
                }

                this._name = value;

                if (this.IsAttached && oldValue != value)
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }  
        
        public const string NAME_PROPERTYNAME = "Name";      
        

        #endregion
        #region CreatedDate

        [FieldName("_createdDate")]
        [ColumnInfo(false, true)]
        [PromptName("CreatedDate", null, false, false)]
        public virtual Nullable<System.DateTime> CreatedDate
        {
            get { return _createdDate; }
            set
            {
                Nullable<System.DateTime> oldValue = this._createdDate;
                // Counts as a change when exactly one side is null, or when both have values and
                // they differ. For example, null to null is no change, null to any date is a
                // change, and a date to the same date is no change.
                if (this.IsAttached && (oldValue.HasValue != value.HasValue || oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel) return;
                }

                this._createdDate = value;

                if (this.IsAttached && (oldValue.HasValue != value.HasValue || oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }  
        
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";      
        

        #endregion
        #region CreatedByContactId

        [FieldName("_createdByContactId")]
        [ColumnInfo(false, true)]
        [PromptName("CreatedByContactId", null, false, false)]
        public virtual Nullable<System.Guid> CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                Nullable<System.Guid> oldValue = this._createdByContactId;
                // The same null-aware comparison as CreatedDate, applied to the Guid: null versus
                // a Guid, or two different Guids, raise the events.
                if (this.IsAttached && (oldValue.HasValue != value.HasValue || oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    var ea = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(ea);
                    if (ea.Cancel) return;
                }

                this._createdByContactId = value;

                if (this.IsAttached && (oldValue.HasValue != value.HasValue || oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    var ea = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(ea);
                }
            }
        }  
        
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";      
        #endregion
        #endregion
    }
}
