using System;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Text;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    ///     Represents an entity for update
    /// </summary>
    public class DbUpdateEntity : DbEntity
    {
        /// <summary>
        ///     The primary key value
        /// </summary>
        internal readonly Guid _primaryKeyValue;

        /// <summary>
        ///     The name of the primary key column.
        /// </summary>
        private readonly string _primaryKeyName;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DbUpdateEntity" /> class.
        /// </summary>
        /// <param name="entity">The object to add.</param>
        /// <param name="dbType">Destination database type.</param>
        public DbUpdateEntity(DbEntityEntry entity, DBMSType dbType)
            : base(entity, dbType)
        {
            // The base constructor has already thrown for a non-BusinessObject, so busObject is
            // non-null here.
            BusinessObject busObject = entity.Entity as BusinessObject;
            BusinessObjectMetaData metaData = new BusinessObjectMetaData(busObject.GetType());

            this._primaryKeyName = metaData.PrimaryKeyName;
            // The key is read at construction time, so later key changes on the entity are not
            // reflected.
            this._primaryKeyValue = busObject.PrimaryKeyValue;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DbUpdateEntity" /> class.
        /// </summary>
        /// <param name="tableName">Table name of the business object type.</param>
        /// <param name="primaryKeyName">Name of the primary key.</param>
        /// <param name="primaryKeyValue">The primary key value.</param>
        /// <param name="dbType">Destination database type.</param>
        public DbUpdateEntity(string tableName, string primaryKeyName, Guid primaryKeyValue, DBMSType dbType) : base(tableName, dbType)
        {
            this._primaryKeyName = primaryKeyName;
            this._primaryKeyValue = primaryKeyValue;
        }

        /// <summary>
        ///     Gets the sql command.
        /// </summary>
        /// <returns>Returns a sql command string.</returns>
        internal override StringBuilder GetSqlCommand()
        {
            StringBuilder sb = new StringBuilder();

            //Primary key parameter name
            string paramPk = GetParameterName();
            // The key parameter is added on every call, so calling GetSqlCommand twice adds a
            // second, unused key parameter.
            _parameters.Add(paramPk, _primaryKeyValue);

            //Update-Statement
            sb.AppendFormat("UPDATE ${0}$ SET ", this._tableName);
            //Columns to set ...
            sb.Append(string.Join(", ", this._columns.Select(c => string.Format("${0}$ = {1}", c.Key, c.Value))));
            //where the primary key matches.
            sb.AppendFormat(" WHERE ${0}$ = {1}; ", this._primaryKeyName, paramPk);

            return sb;
        }
    }
}
