using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Text;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.Configuration;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    ///     The base class for all entities but not for adding new objects without primary key values.
    /// </summary>
    public class DbEntity
    {
        /// <summary>
        ///     Table name of the entity.
        /// </summary>
        protected readonly string _tableName;

        /// <summary>
        ///     Database to work with.
        /// </summary>
        protected DBMSType _dbType;

        /// <summary>
        ///     Parameters of the parameterized sql query
        /// </summary>
        protected Dictionary<string, object> _parameters = new Dictionary<string, object>();

        /// <summary>
        ///     The columns to insert.
        /// </summary>
        protected Dictionary<string, string> _columns = new Dictionary<string, string>();


        /// <summary>
        ///     Initializes a new instance of the <see cref="DbEntity" /> class.
        /// </summary>
        /// <param name="entity">The object to add.</param>
        /// <param name="dbType">Destination database type.</param>
        public DbEntity(DbEntityEntry entity, DBMSType dbType)
        {
            // The cast result is held as object, so any Entity that is not a BusinessObject
            // becomes null and is rejected below.
            object busObject = entity.Entity as BusinessObject;
            if (busObject == null)
            {
                throw new ArgumentException("Entity not type of business object");
            }
            // The table name comes from the runtime type's metadata, so a derived business object
            // maps to its own table.
            BusinessObjectMetaData metaData = new BusinessObjectMetaData(busObject.GetType());

            _tableName = metaData.TableName;
            _dbType = dbType;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DbEntity" /> class.
        /// </summary>
        /// <param name="tableName">Table name of the business object type.</param>
        /// <param name="dbType">Destination database type.</param>
        public DbEntity(string tableName, DBMSType dbType)
        {
            // The choice to lower-case follows the current connection's engine, not the dbType
            // argument, so the two can disagree. For example, "Project" becomes "project" only
            // when that connection is MySql.
            if (GarraToPMModelConnection.Current.DbType == DBMSType.MySql)
            {
                tableName = tableName.ToLower();
            }
            _tableName = tableName;
            _dbType = dbType;
        }


        /// <summary>
        ///     Add columns to insert statement
        /// </summary>
        /// <param name="name">Name of the column.</param>
        /// <param name="value">Value of the column.</param>
        internal void AddColumn(string name, object value)
        {
            // Null values are skipped, so the column is left out of the statement entirely and the
            // database default applies on insert. Adding the same column name twice throws from
            // Dictionary.Add.
            if (value == null)
            {
                return;
            }

            // Every column gets a fresh GUID-based name, so names never collide within or across
            // the statements of a batch.
            string parameterName = GetParameterName();
            _columns.Add(name, parameterName);
            _parameters.Add(parameterName, value);
        }

        /// <summary>
        ///     Gets the name of the parameter.
        /// </summary>
        /// <returns>Returns a unique parameter name.</returns>
        protected string GetParameterName()
        {
            if (DbType == DBMSType.Oracle)
            {
                // Oracle names are cut to ":a" plus 29 hex characters, 31 in all. The full
                // 32-character hex form would exceed that length.
                return ":a" + Guid.NewGuid().ToString().Replace("-", string.Empty).Substring(0,29);
            }
            // Other engines get "@" plus 32 hex characters, for example "@3f2a...9c" with 33
            // characters.
            return "@" + Guid.NewGuid().ToString().Replace("-", string.Empty);
        }

        /// <summary>
        ///     Gets the parameters for the parameterized command.
        /// </summary>
        /// <returns>Returns the parameters of the sql command.</returns>
        internal Dictionary<string, object> GetParameters()
        {
            return _parameters;
        }

        /// <summary>
        ///     Gets the sql command.
        /// </summary>
        /// <returns>Returns a sql command string.</returns>
        internal virtual StringBuilder GetSqlCommand()
        {
            // The base produces no statement. Callers must use one of the insert, update or delete
            // subclasses.
            return null;
        }


        /// <summary>
        ///     Gets the database type.
        /// </summary>
        /// <value>The database type.</value>
        #region DbType

        protected DBMSType DbType
        {
            get { return _dbType; }
        }

        #endregion
    }
}
