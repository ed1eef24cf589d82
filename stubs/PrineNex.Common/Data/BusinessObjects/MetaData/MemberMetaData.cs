// Stands in for the maker's framework PrineNex.Common (not available): one mapped column of a business object, read from its attributes.
using System;
using System.Reflection;

namespace PrineNex.Common.Data.BusinessObjects.MetaData
{
    public class MemberMetaData
    {
        public MemberMetaData(PropertyInfo property, FieldInfo field, ColumnInfoAttribute columnInfo)
        {
            Property = property;
            Field = field;
            ColumnInfo = columnInfo;
        }

        public PropertyInfo Property { get; private set; }
        public FieldInfo Field { get; private set; }
        public ColumnInfoAttribute ColumnInfo { get; private set; }

        public string ColumnName { get { return Property.Name; } }
        public bool IsPrimaryKey { get { return ColumnInfo.IsPrimaryKey; } }

        /// <summary>Nullable when the attribute says so or the property's type is a Nullable&lt;T&gt;.</summary>
        public bool IsNullable
        {
            get { return !IsPrimaryKey && (ColumnInfo.IsNullable || Nullable.GetUnderlyingType(Property.PropertyType) != null); }
        }

        public int ColumnSize { get { return ColumnInfo.MaxLength; } }
    }
}
