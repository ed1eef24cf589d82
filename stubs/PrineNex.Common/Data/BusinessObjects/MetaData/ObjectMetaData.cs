// Stands in for the maker's framework PrineNex.Common (not available): the fields and properties of any type, read once per type.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PrineNex.Common.Data.BusinessObjects.MetaData
{
    public class ObjectMetaData
    {
        private static readonly ConcurrentDictionary<Type, List<FieldInfo>> _fields = new ConcurrentDictionary<Type, List<FieldInfo>>();
        private static readonly ConcurrentDictionary<Type, List<PropertyInfo>> _properties = new ConcurrentDictionary<Type, List<PropertyInfo>>();

        public ObjectMetaData(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            Type = type;
        }

        public Type Type { get; private set; }

        /// <summary>
        /// The instance fields of the type and its base types (public or not), most derived first;
        /// none for a value that holds no objects (primitive, enum, string, decimal, DateTime...).
        /// </summary>
        public List<FieldInfo> FieldInfos
        {
            get { return _fields.GetOrAdd(Type, ReadFields); }
        }

        /// <summary>The public instance properties, one per name (the most derived).</summary>
        public IEnumerable<PropertyInfo> PropertyInfos
        {
            get
            {
                return _properties.GetOrAdd(Type, t => t.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .GroupBy(p => p.Name).Select(g => g.First()).ToList());
            }
        }

        private static List<FieldInfo> ReadFields(Type type)
        {
            var fields = new List<FieldInfo>();
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                return fields;

            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields;
        }
    }
}
