/*
 * Moves references from one contact to another during setup, limited to the tables and columns
 * listed in a map from table name to column names. When that map is null, the base class rules
 * apply unchanged. Instead of writing each change directly, every affected row is collected once
 * in ChangedEntities, keyed by its primary key value. Each row records the column names that must
 * now point to the target contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects.Migration
{
    public class SetupContactMigrator : ContactMigrator
    {
        private readonly Dictionary<string, List<string>> _dbMetaData;
        private readonly Dictionary<Guid, DbUpdateEntity> _changedEntities;

        public Dictionary<Guid, DbUpdateEntity> ChangedEntities
        {
            get { return _changedEntities; }
        }

        public SetupContactMigrator(GarraToPMModel dataModel, Dictionary<string, List<string>> dbMetaData)
            : base(dataModel)
        {
            _dbMetaData = dbMetaData;

            _changedEntities = new Dictionary<Guid, DbUpdateEntity>();
        }

        /// <summary>
        /// Left empty, so user permissions are not moved during this migration.
        /// </summary>
        protected override void SetUserPermission(Contact sourceContact, Contact targetContact)
        {
        }

        protected override bool IsExcludeTable(BusinessObjectMetaData table)
        {
            // With a map, any table that is not a key in it is skipped before the base rules are
            // checked.
            if (_dbMetaData != null)
            {
                if (!_dbMetaData.Keys.Contains(table.TableName))
                    return true;
            }
            return base.IsExcludeTable(table);
        }

        /// <summary>
        /// Returns only the columns contained in the table columns, see CreateDatabase.UpdateDbMetaData
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="contactColumns"></param>
        /// <returns></returns>
        protected override List<MemberMetaData> FilterColumns(string tableName,
            List<MemberMetaData> contactColumns)
        {
            if (_dbMetaData != null)
            {
                // On MySQL the lookup uses the lower-case table name; other databases look up the
                // name as given.
                if (_dataModel.DataConfiguration.DbType == PrineNex.Common.Data.SQL.DBMSType.MySQL)
                {
                    tableName = tableName.ToLower();
                }
                var dbColumns = _dbMetaData.FirstOrDefault(t => t.Key == tableName).Value;

                // Only contact columns whose ColumnName is listed for the table are kept.
                return contactColumns.Where(c => dbColumns.Contains(c.ColumnName)).ToList();
            }
            return contactColumns;
        }

        protected override void AddEntitySet(Contact targetContact,
            BusinessObjectBase item, PropertyInfo columnInfo, BusinessObjectMetaData table)
        {
            DbUpdateEntity changedEntity = null;
            // The first reference to a row creates its DbUpdateEntity; later columns of the same
            // row are added to that entity, so a row referenced through two columns gives one
            // entry with two columns, both set to the target ContactId.
            if (!_changedEntities.TryGetValue(item.PrimaryKeyValue, out changedEntity))
            {
                changedEntity = new DbUpdateEntity(table.TableName, table.PrimaryKeyPropertyInfo.Name,
                    item.PrimaryKeyValue, _dataModel.DataConfiguration.DbType);
                _changedEntities.Add(changedEntity._primaryKeyValue, changedEntity);
            }
            changedEntity.AddColumn(columnInfo.Name, targetContact.ContactId);
        }
    }
}
