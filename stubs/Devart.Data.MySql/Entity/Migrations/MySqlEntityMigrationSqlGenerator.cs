// Stands in for Devart dotConnect for MySQL (not available): the Code First migrations SQL
// generator for MariaDB (tables, columns, keys, indexes and given SQL). MariaDB runs DDL outside
// transactions, so each statement is final once executed.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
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
			var renameColumn = operation as RenameColumnOperation;
			if (renameColumn != null)
			{
				yield return "ALTER TABLE " + Table(renameColumn.Table) + " RENAME COLUMN " + SqlGenerator.Quote(renameColumn.Name) + " TO " + SqlGenerator.Quote(renameColumn.NewName);
				yield break;
			}
			var renameTable = operation as RenameTableOperation;
			if (renameTable != null)
			{
				yield return "RENAME TABLE " + Table(renameTable.Name) + " TO " + Table(renameTable.NewName);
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
			var dropPrimaryKey = operation as DropPrimaryKeyOperation;
			if (dropPrimaryKey != null)
			{
				yield return "ALTER TABLE " + Table(dropPrimaryKey.Table) + " DROP PRIMARY KEY";
				yield break;
			}
			var addForeignKey = operation as AddForeignKeyOperation;
			if (addForeignKey != null)
			{
				yield return "ALTER TABLE " + Table(addForeignKey.DependentTable) + " ADD CONSTRAINT " + SqlGenerator.Quote(DdlBuilder.Name(addForeignKey.Name))
					+ " FOREIGN KEY (" + Columns(addForeignKey.DependentColumns) + ") REFERENCES " + Table(addForeignKey.PrincipalTable)
					+ " (" + Columns(addForeignKey.PrincipalColumns) + ")" + (addForeignKey.CascadeDelete ? " ON DELETE CASCADE" : "");
				yield break;
			}
			var dropForeignKey = operation as DropForeignKeyOperation;
			if (dropForeignKey != null)
			{
				yield return "ALTER TABLE " + Table(dropForeignKey.DependentTable) + " DROP FOREIGN KEY " + SqlGenerator.Quote(DdlBuilder.Name(dropForeignKey.Name));
				yield break;
			}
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
			var sb = new StringBuilder(SqlGenerator.Quote(column.Name)).Append(' ').Append(ColumnType(column));
			sb.Append(column.IsNullable == false || column.IsIdentity ? " NOT NULL" : " NULL");
			if (column.IsIdentity && IsInteger(column.Type))
				sb.Append(" AUTO_INCREMENT");
			if (column.DefaultValue != null)
				sb.Append(" DEFAULT ").Append(Literal(column.DefaultValue));
			else if (!string.IsNullOrWhiteSpace(column.DefaultValueSql))
				sb.Append(" DEFAULT (").Append(column.DefaultValueSql).Append(')');
			return sb.ToString();
		}

		private static bool IsInteger(PrimitiveTypeKind kind)
		{
			return kind == PrimitiveTypeKind.Byte || kind == PrimitiveTypeKind.Int16 || kind == PrimitiveTypeKind.Int32 || kind == PrimitiveTypeKind.Int64;
		}

		private static string ColumnType(ColumnModel column)
		{
			switch ((column.StoreType ?? string.Empty).ToLowerInvariant())
			{
				case "": break;
				case "guid": return "CHAR(36)";
				case "bool": return "TINYINT(1)";
				case "longtext": return "LONGTEXT";
				case "longblob": return "LONGBLOB";
				case "varchar": return "VARCHAR(" + (column.MaxLength ?? 255) + ")";
				case "datetime": return "DATETIME(6)";
				case "time": return "TIME(6)";
				case "tinyint": return "TINYINT UNSIGNED";
				default:
					if (column.StoreType.IndexOf('(') >= 0 || (column.Type != PrimitiveTypeKind.String && column.Type != PrimitiveTypeKind.Decimal && column.Type != PrimitiveTypeKind.Binary))
						return column.StoreType;
					break;
			}
			switch (column.Type)
			{
				case PrimitiveTypeKind.Guid: return "CHAR(36)";
				case PrimitiveTypeKind.Boolean: return "TINYINT(1)";
				case PrimitiveTypeKind.Byte: return "TINYINT UNSIGNED";
				case PrimitiveTypeKind.Int16: return "SMALLINT";
				case PrimitiveTypeKind.Int32: return "INT";
				case PrimitiveTypeKind.Int64: return "BIGINT";
				case PrimitiveTypeKind.Single: return "FLOAT";
				case PrimitiveTypeKind.Double: return "DOUBLE";
				case PrimitiveTypeKind.Decimal: return "DECIMAL(" + (column.Precision ?? 18) + "," + (column.Scale ?? 4) + ")";
				case PrimitiveTypeKind.DateTime: return "DATETIME(" + Math.Min((int)(column.Precision ?? 6), 6) + ")";
				case PrimitiveTypeKind.Time: return "TIME(" + Math.Min((int)(column.Precision ?? 6), 6) + ")";
				case PrimitiveTypeKind.String:
					if (column.MaxLength.HasValue && column.MaxLength.Value <= MySqlProviderManifest.MaxVarcharLength)
						return (column.IsFixedLength == true ? "CHAR(" : "VARCHAR(") + column.MaxLength.Value + ")";
					return "LONGTEXT";
				case PrimitiveTypeKind.Binary: return "LONGBLOB";
				default: throw new NotSupportedException("The MariaDB migration SQL generator has no column type for " + column.Type + ".");
			}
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
