// Stands in for Devart dotConnect for MySQL (not available): the Code First migrations SQL
// generator for MariaDB (tables, columns, keys, indexes and given SQL). MariaDB runs DDL outside
// transactions, so each statement is final once executed.
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Devart.Data.MySql.Entity.Migrations
{
	public class MySqlEntityMigrationSqlGenerator : MigrationSqlGenerator
	{
		public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
		{
			var statements = new List<MigrationStatement>();
			foreach (var operation in migrationOperations)
			{
				var sql = operation as SqlOperation;
				if (sql != null)
					statements.Add(new MigrationStatement { Sql = sql.Sql, SuppressTransaction = sql.SuppressTransaction });
				else
					statements.AddRange(Generate(operation).Select(s => new MigrationStatement { Sql = s }));
			}
			return statements;
		}

		private IEnumerable<string> Generate(MigrationOperation operation)
		{
			var createTable = operation as CreateTableOperation;
			if (createTable != null)
			{
				var columns = createTable.Columns.Select(ColumnDefinition).ToList();
				if (createTable.PrimaryKey != null && createTable.PrimaryKey.Columns.Count > 0)
					columns.Add("PRIMARY KEY (" + Columns(createTable.PrimaryKey.Columns) + ")");
				yield return "CREATE TABLE " + Table(createTable.Name) + " (\n  " + string.Join(",\n  ", columns) + "\n) ENGINE=InnoDB DEFAULT CHARSET=utf8";
				yield break;
			}
			var dropTable = operation as DropTableOperation;
			if (dropTable != null)
			{
				yield return "DROP TABLE " + Table(dropTable.Name);
				yield break;
			}
			var addColumn = operation as AddColumnOperation;
			if (addColumn != null)
			{
				yield return "ALTER TABLE " + Table(addColumn.Table) + " ADD COLUMN " + ColumnDefinition(addColumn.Column);
				yield break;
			}
			var alterColumn = operation as AlterColumnOperation;
			if (alterColumn != null)
			{
				yield return "ALTER TABLE " + Table(alterColumn.Table) + " MODIFY COLUMN " + ColumnDefinition(alterColumn.Column);
				yield break;
			}
			var dropColumn = operation as DropColumnOperation;
			if (dropColumn != null)
			{
				yield return "ALTER TABLE " + Table(dropColumn.Table) + " DROP COLUMN " + SqlGenerator.Quote(dropColumn.Name);
				yield break;
			}
			var createIndex = operation as CreateIndexOperation;
			if (createIndex != null)
			{
				yield return "CREATE " + (createIndex.IsUnique ? "UNIQUE " : "") + "INDEX " + SqlGenerator.Quote(DdlBuilder.Name(createIndex.Name))
					+ " ON " + Table(createIndex.Table) + " (" + Columns(createIndex.Columns) + ")";
				yield break;
			}
			var dropIndex = operation as DropIndexOperation;
			if (dropIndex != null)
			{
				yield return "DROP INDEX " + SqlGenerator.Quote(DdlBuilder.Name(dropIndex.Name)) + " ON " + Table(dropIndex.Table);
				yield break;
			}
			var addPrimaryKey = operation as AddPrimaryKeyOperation;
			if (addPrimaryKey != null)
			{
				yield return "ALTER TABLE " + Table(addPrimaryKey.Table) + " ADD PRIMARY KEY (" + Columns(addPrimaryKey.Columns) + ")";
				yield break;
			}
			// Any other migration operation, such as adding or dropping a foreign key or renaming
			// a table or column, throws NotSupportedException here, whereas the library's
			// generator turns such operations into SQL.
			throw new NotSupportedException("The MariaDB migration SQL generator does not support " + operation.GetType().Name + ".");
		}

		/// <summary>A table name; a schema prefix (e.g. "dbo.") is dropped, the connection's database holds the tables.</summary>
		private static string Table(string name)
		{
			int dot = name.LastIndexOf('.');
			return SqlGenerator.Quote(dot >= 0 ? name.Substring(dot + 1) : name);
		}

		private static string Columns(IEnumerable<string> columns)
		{
			return string.Join(", ", columns.Select(SqlGenerator.Quote));
		}

		private static string ColumnDefinition(ColumnModel column)
		{
			var storeType = MySqlProviderManifest.Instance.GetStoreType(column.TypeUsage);
			var sb = new StringBuilder(SqlGenerator.Quote(column.Name)).Append(' ').Append(MySqlProviderManifest.GetDdlType(storeType));
			sb.Append(column.IsNullable == false || column.IsIdentity ? " NOT NULL" : " NULL");
			if (column.IsIdentity && DdlBuilder.IsIntegerStoreType(storeType))
				sb.Append(" AUTO_INCREMENT");
			if (column.DefaultValue != null)
				sb.Append(" DEFAULT ").Append(Literal(column.DefaultValue));
			return sb.ToString();
		}

		private static string Literal(object value)
		{
			if (value is bool)
				return (bool)value ? "1" : "0";
			if (value is DateTime)
				return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'";
			if (value is TimeSpan)
				return "'" + ((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture) + "'";
			if (value is Guid)
				return "'" + value + "'";
			var bytes = value as byte[];
			if (bytes != null)
				return bytes.Length == 0 ? "''" : "0x" + BitConverter.ToString(bytes).Replace("-", "");
			var formattable = value as IFormattable;
			if (formattable != null && !(value is string))
				return formattable.ToString(null, CultureInfo.InvariantCulture);
			return "'" + value.ToString().Replace("\\", "\\\\").Replace("'", "''") + "'";
		}
	}
}
