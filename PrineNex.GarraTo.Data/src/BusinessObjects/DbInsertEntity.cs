using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Text;
using PrineNex.Common;
using PrineNex.Common.Data.SQL;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    ///     Represents an entity for inserts.
    /// </summary>
    internal class DbInsertEntity : DbEntity
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DbInsertEntity" /> class.
        /// </summary>
        /// <param name="entity">The object to add.</param>
        /// <param name="dbType">Destination database type.</param>
        public DbInsertEntity(DbEntityEntry entity, DBMSType dbType)
            : base(entity, dbType)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DbInsertEntity" /> class.
        /// </summary>
        /// <param name="tableName">Table name of the business object type.</param>
        /// <param name="dbType">Destination database type.</param>
        public DbInsertEntity(string tableName, DBMSType dbType)
            : base(tableName, dbType)
        {
        }

        /// <summary>
        ///     Gets the sql command.
        /// </summary>
        /// <returns>Returns a sql command string.</returns>
        internal override StringBuilder GetSqlCommand()
        {
            // Table and column names are wrapped in $...$ markers, which must be replaced with the
            // engine's identifier quoting before execution.
            StringBuilder sb = new StringBuilder();
            //Insert-Statement
            sb.AppendFormat("INSERT INTO ${0}$ (", this._tableName);
            //Insert columns
            sb.Append(string.Join(", ", this._columns.Select(c => string.Format("${0}$", c.Key))));
            sb.Append(") VALUES (");
            //Insert values
            sb.Append(string.Join(", ", this._columns.Select(c => string.Format("{0}", c.Value))));
            // The trailing "; " lets several statements be appended into one batch.
            sb.Append("); ");

            return sb;
        }
    }
}
