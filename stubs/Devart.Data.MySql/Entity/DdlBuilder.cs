// Stands in for Devart dotConnect for MySQL (not available): CREATE TABLE and FOREIGN KEY
// statements for the tables of a store model (SSDL).
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;

namespace Devart.Data.MySql.Entity
{
	internal static class DdlBuilder
	{
		/// <summary>Entity sets that are tables: not views (store:Type="Views") and without a defining query.</summary>
		private static IEnumerable<EntitySet> TableSets(StoreItemCollection items)
		{
			return items.GetItems<EntityContainer>()
				.SelectMany(c => c.BaseEntitySets.OfType<EntitySet>())
				.Where(IsTable);
		}

		private static bool IsTable(EntitySet set)
		{
			if (SqlGenerator.DefiningQuery(set) != null)
				return false;
			return !set.MetadataProperties.Any(p => (p.Name == "Type" || p.Name.EndsWith(":Type", StringComparison.Ordinal))
				&& string.Equals(p.Value as string, "Views", StringComparison.OrdinalIgnoreCase));
		}

		internal static IEnumerable<string> Tables(StoreItemCollection items)
		{
			return TableSets(items).Select(SqlGenerator.TableName);
		}

		internal static string ColumnDefinition(EdmProperty property)
		{
			var sb = new StringBuilder(SqlGenerator.Quote(property.Name)).Append(' ').Append(MySqlProviderManifest.GetDdlType(property.TypeUsage));
			sb.Append(property.Nullable ? " NULL" : " NOT NULL");
			if (property.StoreGeneratedPattern == StoreGeneratedPattern.Identity && IsIntegerStoreType(property.TypeUsage))
				sb.Append(" AUTO_INCREMENT");
			return sb.ToString();
		}

		internal static bool IsIntegerStoreType(TypeUsage type)
		{
			switch (type.EdmType.Name.ToLowerInvariant())
			{
				case "tinyint":
				case "smallint":
				case "int":
				case "bigint":
					return true;
				default:
					return false;
			}
		}

		internal static string Name(string name)
		{
			// MariaDB identifiers are at most 64 characters.
			return name.Length <= 64 ? name : name.Substring(0, 55) + "_" + ((uint)name.GetHashCode()).ToString("x8");
		}

		internal static List<string> CreateStatements(StoreItemCollection items)
		{
			var statements = new List<string>();
			var tables = new HashSet<EntitySetBase>();
			foreach (var set in TableSets(items))
			{
				tables.Add(set);
				var columns = set.ElementType.Properties.Select(ColumnDefinition).ToList();
				var keys = set.ElementType.KeyMembers.Select(k => SqlGenerator.Quote(k.Name)).ToList();
				if (keys.Count > 0)
					columns.Add("PRIMARY KEY (" + string.Join(", ", keys) + ")");
				statements.Add("CREATE TABLE " + SqlGenerator.Quote(SqlGenerator.TableName(set)) + " (\n  " + string.Join(",\n  ", columns) + "\n) ENGINE=InnoDB DEFAULT CHARSET=utf8");
			}
			foreach (var association in items.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<AssociationSet>()))
			{
				var constraint = association.ElementType.ReferentialConstraints.FirstOrDefault();
				if (constraint == null)
					continue;
				var principal = association.AssociationSetEnds[constraint.FromRole.Name].EntitySet;
				var dependent = association.AssociationSetEnds[constraint.ToRole.Name].EntitySet;
				if (!tables.Contains(principal) || !tables.Contains(dependent))
					continue;
				var principalEnd = constraint.FromRole as AssociationEndMember;
				statements.Add("ALTER TABLE " + SqlGenerator.Quote(SqlGenerator.TableName(dependent))
					+ " ADD CONSTRAINT " + SqlGenerator.Quote(Name(association.Name))
					+ " FOREIGN KEY (" + string.Join(", ", constraint.ToProperties.Select(p => SqlGenerator.Quote(p.Name))) + ")"
					+ " REFERENCES " + SqlGenerator.Quote(SqlGenerator.TableName(principal))
					+ " (" + string.Join(", ", constraint.FromProperties.Select(p => SqlGenerator.Quote(p.Name))) + ")"
					+ (principalEnd != null && principalEnd.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : ""));
			}
			return statements;
		}
	}
}
