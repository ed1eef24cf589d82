/*
 * Models a serializable business object that links one category to one project through the Guid
 * fields _categoryId and _projectId, with its own Guid key _projectCategoryrelationId. Metadata
 * attributes pair each private field with a property-name constant and a public property.
 * Constructors cover a fresh object, an object attached to a parent, and deserialization. Each
 * property setter follows the same sequence: when the object is attached and the value really
 * changes, it raises a cancellable changing event, stores the value, then raises a changed event.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
namespace PrineNex.GarraTo.Data.BusinessObjects {
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectCategoryRelation))]
    public class ProjectCategoryRelation : BusinessObjectBase {
			
        /// <summary>
        /// Among the three fields, only the key field has true as the first ColumnInfo argument.
        /// </summary>
        public const string PROJECTCATEGORYRELATIONID_PROPERTYNAME = "ProjectCategoryrelationId";
        [PropertyName(PROJECTCATEGORYRELATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _projectCategoryrelationId;
				
        public const string CATEGORYID_PROPERTYNAME = "CategoryId";
        [PropertyName(CATEGORYID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _categoryId;
				
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _projectId;
				
        //===================================================================================================

        public ProjectCategoryRelation() {
            // Every relation built through this constructor gets a newly generated key, before any
            // parent is set.
            _projectCategoryrelationId = Guid.NewGuid();
        }
        public ProjectCategoryRelation(BusinessObject parent)
            : this() {
            // Chaining to this() means a relation created with a parent also gets a fresh key.
            SetParentBusinessObject(parent);
        }
        public ProjectCategoryRelation(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // The base constructor restores the fields first; the object is then marked Fixed
            // instead of keeping the state a newly built relation would have.
            ObjectState = BusinessObjectState.Fixed;
        }
        public static BusinessObjectDataLoader<ProjectCategoryRelation> GetLoader() {
            // Each call creates a new GarraToPMModel to obtain the loader.
            return new GarraToPMModel().GetLoader<ProjectCategoryRelation>();
        }

        #region Properties

        [FieldName("_projectCategoryrelationId")]
        [PromptName(PROJECTCATEGORYRELATIONID_PROPERTYNAME, (string)null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectCategoryrelationId {
            get { return _projectCategoryrelationId; }
            // The setter is private, so code outside this class cannot change the key.
            private set {
                Guid oldValue = _projectCategoryrelationId;
                // Detached objects, or assignments of the same value, raise no events at all.
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTCATEGORYRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    // A cancelled change returns before assignment, so the field keeps its old
                    // value and no changed event follows.
                    if(e.Cancel)
                        return;
                }
                _projectCategoryrelationId = value;
                // oldValue was captured before assignment, so this repeats the same check that
                // decided whether the changing event was raised.
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTCATEGORYRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_categoryId")]
        [PromptName(CATEGORYID_PROPERTYNAME, (string)null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid CategoryId {
            get { return _categoryId; }
            // Example: on an attached relation, setting CategoryId from A to B when a handler
            // cancels leaves A; without cancellation the field becomes B and a changed event
            // carries A and B.
            set {
                Guid oldValue = _categoryId;
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CATEGORYID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if(e.Cancel)
                        return;
                }
                _categoryId = value;
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CATEGORYID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME, (string)null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectId {
            get { return _projectId; }
            set {
                Guid oldValue = _projectId;
                // Same guard as the other setters: events are raised only when the object is
                // attached and the project id actually differs.
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if(e.Cancel)
                        return;
                }
                _projectId = value;
                if(IsAttached && oldValue != value) {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        #endregion
    }
}
