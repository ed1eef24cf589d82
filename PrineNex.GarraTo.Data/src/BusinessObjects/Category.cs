using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.Resources;
using TableInfoAttribute = PrineNex.Common.Data.BusinessObjects.MetaData.TableInfoAttribute;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Defines a category, that can be assigned to a project
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(Category))]
    public class Category : BusinessObjectBase, IComparable<Category>
    {
        #region Attributes

        public const string CATEGORYID_PROPERTYNAME = "CategoryId";
        [PropertyName(CATEGORYID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _categoryId;

        public const string NAME_PROPERTYNAME = "Name";
        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo()]
        private string _name;

        #endregion

        #region Constructors

        public Category()
        {
            // Every new category gets a fresh ID at once, so it is never the empty Guid.
            _categoryId = Guid.NewGuid();
        }

        public Category(BusinessObject parent)
            : this()
        {
            // The ID is assigned first by the default constructor, then the parent is set.
            SetParentBusinessObject(parent);
        }

        public Category(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // An object restored from serialized data is marked unchanged, so it is not taken as a
            // new or edited record.
            this.ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        /// <summary>
        /// returns a new data loader for the current type
        /// </summary>
        /// <returns>the data loader</returns>
        public static BusinessObjectDataLoader<Category> GetLoader()
        {
            return new GarraToPMModel().GetLoader<Category>();
        }
        
        #region Properties

        [FieldName("_categoryId")]
        [PromptName(CATEGORYID_PROPERTYNAME)]
        [ColumnInfo(true)]
        public virtual Guid CategoryId
        {
            get { return _categoryId; }
            private set
            {
                Guid oldValue = _categoryId;
                // Events fire only while attached and only when the value really differs; a
                // detached object takes the value silently.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CATEGORYID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(propertyValueChangingEventArgs);

                    // A cancelled change returns before the field is written, so the old ID stays
                    // and no changed event is raised.
                    if (propertyValueChangingEventArgs.Cancel)
                        return;
                }
                _categoryId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CATEGORYID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(propertyValueChangedEventArgs);
                }
            }
        }

        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME)]
        [ColumnInfo(size: 255)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                string oldValue = _name;
                // Strings are compared by value here, so assigning an equal name raises no events.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(propertyValueChangingEventArgs);

                    // When a handler cancels, the rename is dropped and the old name is kept.
                    if (propertyValueChangingEventArgs.Cancel)
                        return;
                }
                _name = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(propertyValueChangedEventArgs);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the specific icon of this business object.
        /// </summary>
        /// <param name="size">Size of the icon.</param>
        /// <returns>The icon.</returns>
        public override Image GetMemberIcon(Size size)
        {
            // The shared category icon is resized to the requested size on every call.
            return ImageUtils.ResizeImage((Image)BusinessObjectIcons.categories, size, true);
        }

        /// <summary>
        /// raised when the business object state has changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            // The base handler runs first, so the state change is applied before the related
            // project links are removed.
            base.OnStateChanged(e);
            if (e.CurrentState == BusinessObjectState.Deleted)
            {
                // delete all project relations that this category is assigned to
                var categoryRelations = DataModel.GetLoader<ProjectCategoryRelation>().Where(relation => relation.CategoryId == CategoryId);
                DataModel.Delete(categoryRelations);
            }
        }

        public static string GetCategoryNames(BusinessObjectList<Category> list)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var category in list)
            {
                // A null name still appends the separator, so a null between "A" and "B" yields
                // "A, , B".
                sb.Append(", " + category.Name);
            }
            string returnValue = sb.ToString();
            // A single category gives ", Name", so stripping the leading two characters leaves
            // "Name"; two categories "A" and "B" give ", A, B" and then "A, B". An empty list
            // gives an empty string, since the length check skips the substring.
            if (returnValue.Length > 2)
            {
                returnValue = returnValue.Substring(2);
            }
            return returnValue;
        }

        /// <summary>
        /// Compares two categories by name
        /// </summary>
        /// <param name="obj"> the other comparison object</param>
        /// <returns> 1 if this instance is greater (alphabetically) than the given category, 0 if both are equal, -1 if this instance is lesser (alphabetically) than the given category</returns>
        public int CompareTo(Category obj)
        {
            // Any category sorts after null, so null entries come first in an ascending sort.
            if (obj == null)
                return 1;

            // A null Name on either category sorts before any non-null name.
            return string.Compare(Name, obj.Name);
        }
    }
}
