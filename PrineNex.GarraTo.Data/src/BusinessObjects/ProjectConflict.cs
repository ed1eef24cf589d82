using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Conflict between two quantities.
    /// </summary>
    public class ProjectConflict : BusinessObjectBase
    {
        private string _fieldText;
        private string _propertyName;

        /// <summary>
        /// Name of the <see cref="OldValueText"/> property.
        /// </summary>
        public const string OLDVALUETEXT_PROPERTYNAME = "OldValueText";
        /// <summary>
        /// Name of the <see cref="NewValueText"/> property.
        /// </summary>
        public const string NEWVALUETEXT_PROPERTYNAME = "NewValueText";
        /// <summary>
        /// Name of the <see cref="Apply"/> property.
        /// </summary>
        public const string APPLY_PROPERTYNAME = "Apply";
        /// <summary>
        /// Name of the <see cref="FieldText"/> property.
        /// </summary>
        public const string FIELDTEXT_PROPERTYNAME = "FieldText";


        /// <summary>
        /// Create conflict by FieldInfo.
        /// </summary>
        public ProjectConflict(FieldInfo field, object oldValue, object newValue)
            : this(field.Name, oldValue, newValue)
        {
            Field = field;
        }

        /// <summary>
        /// Create conflict by string.
        /// </summary>
        public ProjectConflict(string fieldName, object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
            FieldName = fieldName;

            // Conflicts built from values start as selected for applying.
            Apply = true;
        }

        /// <summary>
        /// Create empty (but dirty) conflict.
        /// </summary>
        public ProjectConflict()
        {
            // Marked dirty so an empty conflict is still treated as changed.
            ObjectState = BusinessObjectState.Dirty;
        }

        /// <summary>
        /// Initializes a new instance (do not use this!).
        /// </summary>
        /// <param name="parent"></param>
        public ProjectConflict(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }


        /// <summary>
        /// Init from Serialization.
        /// </summary>
        public ProjectConflict(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A deserialized conflict is likewise marked dirty.
            ObjectState = BusinessObjectState.Dirty;
        }


        /// <summary>
        /// The old project quantity
        /// </summary>
        public object OldValue { get; private set; }


        /// <summary>
        /// The new project quantity.
        /// </summary>
        [PromptName("NewValue", null, false, false)]
        public object NewValue { get; private set; }


        /// <summary>
        /// String representation of old value.
        /// </summary>
        [PromptName("OldValueText", null, false, false)]
        public object OldValueText
        {
            get { return GetValueText(OldValue); }
        }


        /// <summary>
        /// String representation of new value.
        /// </summary>
        [PromptName("NewValueText", null, false, false)]
        public object NewValueText
        {
            get { return GetValueText(NewValue); }
        }


        /// <summary>
        /// The name of the project quantity.
        /// </summary>
        public string PropertyName
        {
            get
            {
                // Resolved lazily and cached: the field name is used unless the field carries a
                // PropertyNameAttribute, whose name then wins.
                if (_propertyName == null)
                {
                    _propertyName = FieldName;
                    if (Field != null)
                    {
                        PropertyNameAttribute attr = Attribute.GetCustomAttribute(Field, typeof(PropertyNameAttribute))
                            as PropertyNameAttribute;
                        if (attr != null)
                            _propertyName = attr.Name;
                    }
                }
                return _propertyName;
            }
        }


        /// <summary>
        /// The field name
        /// </summary>
        public string FieldName { get; private set; }


        /// <summary>
        /// The field info
        /// </summary>
        public FieldInfo Field { get; private set; }


        /// <summary>
        /// Indicates weather to apply coflict or not.
        /// </summary>
        [PromptName("Apply", null, false, false)]
        public bool Apply { get; set; }


        /// <summary>
        /// The name of the project quantity.
        /// </summary>
        [PromptName("FieldText", null, false, false)]
        public string FieldText
        {
            get
            {
                // Computed once and cached; later changes to the property name or old value are
                // not reflected.
                if (_fieldText == null)
                {
                    _fieldText = string.Empty;
                    // Custom expand conflicts take their label from the old value's own display
                    // name, so a null or non-CustomExpand old value leaves the text empty.
                    if (PropertyName == "CustomExpand")
                    {
                        CustomExpand custExp = OldValue as CustomExpand;
                        if (custExp != null)
                            _fieldText = custExp.DisplayName;
                    }
                    else if (PropertyName != null)
                    {
                        // The resource key is built from the property name, so renaming a field
                        // through its attribute also changes which label is looked up.
                        string key = "Reporting.Label.Field." + PropertyName;
                        // Inserts a space before every capital letter and trims the leading one,
                        // so a resource text "ProjectStatus" shows as "Project Status".
                        _fieldText = Regex.Replace(ResourceManager.GetString(key), "([A-Z])", " $1", RegexOptions.Compiled).Trim();
                    }
                }
                return _fieldText;
            }
        }


        private object GetValueText(object value)
        {
            // Id properties are shown by loading the referenced record and returning its name, so
            // the value must be a non-null Guid.
            if (PropertyName == "DivisionId")
            {
                Guid id = (Guid)value;
                return Division.GetLoader().LoadSingle(id).DisplayName;
            }
            else if (PropertyName == "ClientId")
            {
                Guid id = (Guid)value;
                return Client.GetLoader().LoadSingle(id).DisplayName;
            }
            else if (PropertyName == "ProjectStatusId")
            {
                Guid id = (Guid)value;
                return ProjectStatus.GetLoader().LoadSingle(id).Name;
            }
            else if (PropertyName == "CustomExpand")
            {
                CustomExpand value2 = value as CustomExpand;
                if (value2 == null)
                    return string.Empty;
                // Memo types read their raw string value; every other type goes through GetValue.
                var value3 = value2.Type != DataTypes.TECHS_Memo ? (object)value2.GetValue() : value2.StringValue;
                // Booleans are turned into a localized word by looking up "TRUE" or "FALSE" as a
                // resource key.
                if (value3 is bool)
                    return ResourceManager.GetString(value3.ToString().ToUpper());
                if (value3 == null)
                    return string.Empty;
                return value3.ToString();
            }
            else if (value is DateTime)
                return ((DateTime)value).ToShortDateTimeString();
            else if (value is System.Drawing.Bitmap)
                return ImageUtils.ResizeImage((System.Drawing.Image)value, new System.Drawing.Size(75, 75), true);
            else if (value is byte[])
                return ImageUtils.ResizeImage(BinaryUtils.DeserializeImage(value as byte[]), new System.Drawing.Size(75, 75), true);
            else if (value == null)
                return string.Empty;
            else return value.ToString();
        }
    }
}
