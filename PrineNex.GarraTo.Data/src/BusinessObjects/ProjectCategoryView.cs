using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Data.SqlClient;
using PrineNex.Common;
using PrineNex.Common.Data;
using System.Data.Entity.SqlServer;
namespace PrineNex.GarraTo.Data.BusinessObjects {
    /// <summary>
    /// Represents the ProjectCategoryView Entity.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView), false, true)]
    [ViewMetaData(@"
                VIEW $ProjectCategoryView$ AS SELECT
                    $Project$.$IsArchived$,
                    $Project$.$IsRecycled$,
                    $ProjectCategoryRelation$.*,
                    $Category$.$Name$ FROM $Project$
                INNER JOIN $ProjectCategoryRelation$ ON
                $Project$.$ProjectId$ = $ProjectCategoryRelation$.$ProjectId$ INNER JOIN $Category$ ON
                $ProjectCategoryRelation$.$CategoryId$ = $Category$.$CategoryId$")]
    [ExpandTableName("CustomExpand", typeof(Project))]
    public class ProjectCategoryView : BusinessObjectBase {
        /// <summary>
        /// Represents the IsArchived property name. Recommended to use in LINQ expressions to avoid errors when renaming properties and fields. Example:
        /// customer.GetPropertyValue<bool>(PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView.ISARCHIVED_PROPERTYNAME);
        /// </summary>
        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
        /// <summary>
        /// Each field pairs its PropertyName with the matching constant below. If a name is changed
        /// on one side only, lookups by the constant would no longer match.
        /// </summary>
        [PropertyName("IsArchived")]
        [ColumnInfo(false, false)]
        private bool _isArchived;

        /// <summary>
        /// Represents the IsRecycled property name. Recommended to use in LINQ expressions to avoid errors when renaming properties and fields. Example:
        /// customer.GetPropertyValue<bool?>(PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView.ISRECYCLED_PROPERTYNAME);
        /// </summary>
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
        /// <summary>
        /// This is the only column flagged nullable in the view, which is why both the field and
        /// the property are bool?.
        /// </summary>
        [PropertyName("IsRecycled")]
        [ColumnInfo(false, true)]
        private bool? _isRecycled;

        /// <summary>
        /// Represents the ProjectCategoryrelationId property name. Recommended to use in LINQ expressions to avoid errors when renaming properties and fields. Example:
        /// customer.GetPropertyValue<System.Guid>(PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView.PROJECTCATEGORYRELATIONID_PROPERTYNAME);
        /// </summary>
        public const string PROJECTCATEGORYRELATIONID_PROPERTYNAME = "ProjectCategoryrelationId";
        /// <summary>
        /// This is the only field whose ColumnInfo starts with true, matching the relation id that
        /// the constructor fills in. The other columns come from the joined tables.
        /// </summary>
        [PropertyName("ProjectCategoryrelationId")]
        [ColumnInfo(true, false)]
        private System.Guid _projectCategoryrelationId;

        /// <summary>
        /// Represents the CategoryId property name. Recommended to use in LINQ expressions to avoid errors when renaming properties and fields. Example:
        /// customer.GetPropertyValue<System.Guid>(PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView.CATEGORYID_PROPERTYNAME);
        /// </summary>
        public const string CATEGORYID_PROPERTYNAME = "CategoryId";
        [PropertyName("CategoryId")]
        [ColumnInfo(false, false)]
        private System.Guid _categoryId;

        /// <summary>
        /// Represents the ProjectId property name. Recommended to use in LINQ expressions to avoid errors when renaming properties and fields. Example:
        /// customer.GetPropertyValue<System.Guid>(PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView.PROJECTID_PROPERTYNAME);
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName("ProjectId")]
        [ColumnInfo(false, false)]
        private System.Guid _projectId;

        /// <summary>
        /// Represents the Name property name. Recommended to use in LINQ expressions to avoid errors when renaming properties and fields. Example:
        /// customer.GetPropertyValue<string>(PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView.NAME_PROPERTYNAME);
        /// </summary>
        public const string NAME_PROPERTYNAME = "Name";
        /// <summary>
        /// The Name property's ColumnInfo carries a length of 255 that this field attribute does
        /// not. Both should be updated together if the column size changes.
        /// </summary>
        [PropertyName("Name")]
        [ColumnInfo(false, false)]
        private string _name;

        /// <summary>
        /// Initializes a new instance of the ProjectCategoryView class.
        /// </summary>
        public ProjectCategoryView() {
            // A fresh key is generated up front, so an unsaved instance never carries Guid.Empty
            // as its relation id. Loaded or deserialized rows overwrite or bypass this value.
            _projectCategoryrelationId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the ProjectCategoryView class.
        /// </summary>
        public ProjectCategoryView(BusinessObject parent)
            : this() {
            // This runs after the parameterless constructor, so the relation id already exists
            // before the object is linked to its parent.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        public ProjectCategoryView(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
            // Deserialized instances are marked Unchanged, so their restored field values do not
            // count as pending edits.
            ObjectState = BusinessObjectState.Unchanged;
        }

        /// <summary>
        /// Gets the BusinessObjectDataLoader for the ProjectCategoryView objects within the current model.
        /// </summary>
        public static BusinessObjectDataLoader<PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView> GetLoader() {
            // Each call builds a new GarraToPMModel, so loaders from separate calls do not share
            // a model instance.
            return new GarraToPMModel().GetLoader<PrineNex.GarraTo.Data.BusinessObjects.ProjectCategoryView>();
        }

        // Property Accessors
        /// <summary>
        /// Gets or sets the IsArchived property value.
        /// </summary>
        [FieldName("_isArchived")]
        [PromptName("IsArchived", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual bool IsArchived {
            get {
                return _isArchived;
            }
            set {
                bool oldValue = _isArchived;
                // Changing events fire only when the object is attached and the value really
                // differs, so reassigning the same value raises nothing. A detached object takes
                // the new value silently.
                if(IsAttached && oldValue != value) {
                    var changing = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changing);
                    // A handler that cancels leaves the field at its old value, and no changed
                    // event follows.
                    if(changing.Cancel) { return; }
                }

                // The field is written between the two notifications, so changing handlers still
                // see the old value and changed handlers see the new one.
                _isArchived = value;
                // The test is repeated after the write instead of reusing the earlier result. If a
                // changing handler detached the object, no changed event is raised.
                if(IsAttached && oldValue != value) {
                    var changed = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsRecycled property value.
        /// </summary>
        [FieldName("_isRecycled")]
        [PromptName("IsRecycled", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual bool? IsRecycled {
            get {
                return _isRecycled;
            }
            set {
                bool? oldValue = _isRecycled;
                // Lifted comparison on bool? treats null as a distinct value, so moving between
                // null and false counts as a change and raises events.
                if(IsAttached && oldValue != value) {
                    var changing = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changing);
                    if(changing.Cancel) { return; }
                }

                _isRecycled = value;
                if(IsAttached && oldValue != value) {
                    var changed = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ProjectCategoryrelationId property value.
        /// </summary>
        [FieldName("_projectCategoryrelationId")]
        [PromptName("ProjectCategoryrelationId", null, false, false)]
        [ColumnInfo(true, false)]
        public virtual System.Guid ProjectCategoryrelationId {
            get {
                return _projectCategoryrelationId;
            }
            // The key setter is private, so only this class can replace the relation id after
            // construction. It still notifies when attached, like the public setters.
            private set {
                System.Guid oldValue = _projectCategoryrelationId;
                if(IsAttached && oldValue != value) {
                    var changing = new BusinessObjectPropertyValueChangingEventArgs(PROJECTCATEGORYRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changing);
                    if(changing.Cancel) { return; }
                }

                _projectCategoryrelationId = value;
                if(IsAttached && oldValue != value) {
                    var changed = new BusinessObjectPropertyValueChangedEventArgs(PROJECTCATEGORYRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CategoryId property value.
        /// </summary>
        [FieldName("_categoryId")]
        [PromptName("CategoryId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual System.Guid CategoryId {
            get {
                return _categoryId;
            }
            set {
                System.Guid oldValue = _categoryId;
                if(IsAttached && oldValue != value) {
                    var changing = new BusinessObjectPropertyValueChangingEventArgs(CATEGORYID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changing);
                    if(changing.Cancel) { return; }
                }

                _categoryId = value;
                if(IsAttached && oldValue != value) {
                    var changed = new BusinessObjectPropertyValueChangedEventArgs(CATEGORYID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ProjectId property value.
        /// </summary>
        [FieldName("_projectId")]
        [PromptName("ProjectId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual System.Guid ProjectId {
            get {
                return _projectId;
            }
            set {
                System.Guid oldValue = _projectId;
                if(IsAttached && oldValue != value) {
                    var changing = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changing);
                    if(changing.Cancel) { return; }
                }

                _projectId = value;
                if(IsAttached && oldValue != value) {
                    var changed = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Name property value.
        /// </summary>
        [FieldName("_name")]
        [PromptName("Name", null, false, false)]
        [ColumnInfo(false, false, 255)]
        public virtual string Name {
            get {
                return _name;
            }
            set {
                string oldValue = _name;
                // String inequality here compares contents rather than references, so assigning an
                // equal string raises no events. Null to empty, or empty to null, counts as a
                // change.
                if(IsAttached && oldValue != value) {
                    var changing = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changing);
                    if(changing.Cancel) { return; }
                }

                _name = value;
                if(IsAttached && oldValue != value) {
                    var changed = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changed);
                }
            }
        }

    }
}
