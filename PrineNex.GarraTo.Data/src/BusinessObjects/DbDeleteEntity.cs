using System;
using System.Data.Entity.Infrastructure;
using System.Text;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    ///     Represents an entity for delete
    /// </summary>
    internal class DbDeleteEntity : DbEntity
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
        ///     Initializes a new instance of the <see cref="DbDeleteEntity" /> class.
        /// </summary>
        /// <param name="entity">The object to add.</param>
        /// <param name="dbType">Destination database type.</param>
        public DbDeleteEntity(DbEntityEntry entity, DBMSType dbType)
            : base(entity, dbType)
        {
            // The base constructor has already rejected non-BusinessObjects, so the cast succeeds
            // here.
            BusinessObject busObject = entity.Entity as BusinessObject;
            BusinessObjectMetaData metaData = new BusinessObjectMetaData(busObject.GetType());

            this._primaryKeyName = metaData.PrimaryKeyName;
            this._primaryKeyValue = busObject.PrimaryKeyValue;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DbDeleteEntity" /> class.
        /// </summary>
        /// <param name="tableName">Table name of the business object type.</param>
        /// <param name="primaryKeyName">Name of the primary key.</param>
        /// <param name="primaryKeyValue">The primary key value.</param>
        /// <param name="dbType">Destination database type.</param>
        public DbDeleteEntity(string tableName, string primaryKeyName, Guid primaryKeyValue, DBMSType dbType)
            : base(tableName, dbType)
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
            //Primary key parameter
            string paramPk = GetParameterName();

            // Each call adds a fresh key parameter to the shared dictionary, so the parameters
            // must be read after this call.
            _parameters.Add(paramPk, _primaryKeyValue);
            //Delete-Statement
            sb.AppendFormat("DELETE FROM ${0}$ ", this._tableName);
            //Where the primary key ...
            sb.AppendFormat("WHERE ${0}$ = {1}; ", this._primaryKeyName, paramPk);

            return sb;
        }
    }
}
