/*
 * Turns a sequence of entities into an IDataReader, so that bulk copy can read one row per entity.
 * The constructor reads the context's entity-to-table mapping once, fixing the schema, table and a
 * dense list of column ordinals, each tied to a property found on T. Read then moves through the
 * sequence, and every typed getter goes through GetValue, which reads the property by reflection
 * from the current entity. Schema and nested-reader members are not supported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;

namespace PrineNex.GarraTo.Data.BulkInsert
{
    /// <summary>
    /// A mapped column: the store column and the entity property it is filled from.
    /// </summary>
    class ColumnMapping
    {
        public string ColumnName { get; set; }

        public string PropertyName { get; set; }

        public Type Type { get; set; }
    }

    /// <summary>
    /// Reads entities row by row for SqlBulkCopy, one column per scalar property the model maps
    /// to the entity's table (read from the context's mapping metadata).
    /// </summary>
    class MappedDataReader<T> : IDataReader
    {
        /// <summary>
        /// Advanced only by Read; the getters read its current entity.
        /// </summary>
        private readonly IEnumerator<T> _enumerator;
        /// <summary>
        /// Shares its ordinals with Cols; both are filled together in ReadMapping.
        /// </summary>
        private readonly Dictionary<int, PropertyInfo> _properties = new Dictionary<int, PropertyInfo>();
        private bool _closed;

        public MappedDataReader(IEnumerable<T> entities, IEfBulkInsertProvider provider)
        {
            if (entities == null) throw new ArgumentNullException("entities");
            if (provider == null) throw new ArgumentNullException("provider");

            // Must exist before ReadMapping, which fills it.
            Cols = new Dictionary<int, ColumnMapping>();
            ReadMapping(((IObjectContextAdapter)provider.Context).ObjectContext.MetadataWorkspace);
            _enumerator = entities.GetEnumerator();
        }

        /// <summary>
        /// The mapped columns by ordinal.
        /// </summary>
        public Dictionary<int, ColumnMapping> Cols { get; private set; }

        public string SchemaName { get; private set; }

        public string TableName { get; private set; }

        private void ReadMapping(MetadataWorkspace workspace)
        {
            // Single throws unless the workspace holds exactly one container mapping.
            var container = workspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single();
            // Matches by simple type name only, either the mapped type or one of the
            // IsOfEntityTypes; the first match wins.
            var typeMapping = container.EntitySetMappings
                .SelectMany(set => set.EntityTypeMappings)
                .FirstOrDefault(m => (m.EntityType != null && m.EntityType.Name == typeof(T).Name)
                                     || m.IsOfEntityTypes.Any(t => t.Name == typeof(T).Name));
            if (typeMapping == null)
                throw new InvalidOperationException(string.Format("The model maps no table to {0}.", typeof(T).Name));

            // Only the first mapping fragment is read, so its table alone is the target.
            var fragment = typeMapping.Fragments.First();
            var table = fragment.StoreEntitySet;
            SchemaName = table.Schema;
            // Uses the table name from the store metadata when it is set, otherwise the entity set
            // name.
            TableName = table.Table ?? table.Name;

            // Ordinals stay dense: a mapped property that T lacks is skipped without using an
            // ordinal, e.g. mapped A, B, C with B missing gives ordinals 0 for A and 1 for C.
            int ordinal = 0;
            foreach (var mapping in fragment.PropertyMappings.OfType<ScalarPropertyMapping>())
            {
                var property = typeof(T).GetProperty(mapping.Property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (property == null)
                    continue;
                _properties[ordinal] = property;
                // Nullable types report their underlying type, e.g. int? reports int; a null value
                // is returned as DBNull by GetValue.
                Cols[ordinal] = new ColumnMapping
                {
                    ColumnName = mapping.Column.Name,
                    PropertyName = mapping.Property.Name,
                    Type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType
                };
                ordinal++;
            }
        }

        public bool Read()
        {
            // After Close, Read returns false even if entities remain.
            return !_closed && _enumerator.MoveNext();
        }

        public object GetValue(int i)
        {
            // A null property value becomes DBNull.Value, which is what IsDBNull tests against.
            var value = _properties[i].GetValue(_enumerator.Current, null);
            if (value == null)
                return DBNull.Value;
            // Enums are converted to their underlying integral type, e.g. an int-based enum value
            // 2 is returned as int 2.
            return value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value;
        }

        public int FieldCount
        {
            get { return Cols.Count; }
        }

        public int GetOrdinal(string name)
        {
            // Searches by exact column name; an unknown name gives -1.
            foreach (var col in Cols)
                if (col.Value.ColumnName == name)
                    return col.Key;
            return -1;
        }

        public string GetName(int i) { return Cols[i].ColumnName; }
        public Type GetFieldType(int i) { return Cols[i].Type; }
        public bool IsDBNull(int i) { return GetValue(i) == DBNull.Value; }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public int GetValues(object[] values)
        {
            // Fills no more than the array holds, e.g. a 3-element array with 5 columns gets
            // columns 0 to 2 and returns 3.
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public bool GetBoolean(int i) { return (bool)GetValue(i); }
        public byte GetByte(int i) { return (byte)GetValue(i); }
        public char GetChar(int i) { return (char)GetValue(i); }
        public DateTime GetDateTime(int i) { return (DateTime)GetValue(i); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public Guid GetGuid(int i) { return (Guid)GetValue(i); }
        public short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public string GetString(int i) { return (string)GetValue(i); }
        public string GetDataTypeName(int i) { return GetFieldType(i).Name; }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            // A null buffer asks for the total length; otherwise it copies at most length bytes
            // from fieldOffset, e.g. 10 bytes, offset 2, length 5 copies 5.
            var bytes = (byte[])GetValue(i);
            if (buffer == null)
                return bytes.Length;
            int count = (int)Math.Min(length, bytes.Length - fieldOffset);
            Array.Copy(bytes, fieldOffset, buffer, bufferoffset, count);
            return count;
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            // Same scheme as GetBytes, working on the string's characters.
            var chars = GetString(i).ToCharArray();
            if (buffer == null)
                return chars.Length;
            int count = (int)Math.Min(length, chars.Length - fieldoffset);
            Array.Copy(chars, fieldoffset, buffer, bufferoffset, count);
            return count;
        }

        public IDataReader GetData(int i) { throw new NotSupportedException(); }
        public DataTable GetSchemaTable() { throw new NotSupportedException(); }
        /// <summary>
        /// There is always exactly one result set.
        /// </summary>
        public bool NextResult() { return false; }
        public int Depth { get { return 0; } }
        public bool IsClosed { get { return _closed; } }
        public int RecordsAffected { get { return -1; } }

        public void Close()
        {
            // Only marks the reader closed; the enumerator stays open until Dispose.
            _closed = true;
        }

        public void Dispose()
        {
            Close();
            // Closes first so Read cannot advance a disposed enumerator.
            _enumerator.Dispose();
        }
    }
}
