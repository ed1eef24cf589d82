// Stands in for Devart dotConnect for MySQL (not available): one SELECT statement being built
// by the query generator, merged with the next tree node where SQL clause order allows.
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;

namespace Devart.Data.MySql.Entity
{
	internal sealed class SqlColumn
	{
		public SqlColumn(string name, string sql)
		{
			Name = name;
			Sql = sql;
		}

		public string Name { get; private set; }
		public string Sql { get; private set; }
	}

	internal sealed class SqlSelect
	{
		/// <summary>FROM clause text (a table or derived table with its alias, or a join); null for a SELECT without FROM.</summary>
		public string From;
		/// <summary>Alias of the single source when <see cref="Columns"/> is null (the rows are the source's rows).</summary>
		public string SourceAlias;
		/// <summary>Explicit output columns by flat name; null means the source's own columns.</summary>
		public List<SqlColumn> Columns;
		public readonly List<string> Where = new List<string>();
		/// <summary>Non-null once the statement aggregates (an empty list aggregates without GROUP BY).</summary>
		public List<string> GroupBy;
		public List<string> OrderBy;
		public string Limit;
		public string Offset;
		public bool Distinct;
		/// <summary>A complete set operation (UNION ALL, INTERSECT, EXCEPT); the other clauses are unused.</summary>
		public string SetOperation;
		public TypeUsage ElementType;

		/// <summary>No clause restricts or reshapes the rows: the FROM text can be joined to directly.</summary>
		public bool IsPlain
		{
			get { return SetOperation == null && Where.Count == 0 && GroupBy == null && OrderBy == null && Limit == null && Offset == null && !Distinct && From != null; }
		}

		public bool IsTable
		{
			get { return IsPlain && Columns == null; }
		}

		public string ToSql(IList<string> names = null, string onlyColumn = null)
		{
			if (SetOperation != null)
				return SetOperation;
			var flat = names ?? SqlGenerator.FlatNames(ElementType).Select(c => c.Key).ToList();
			var sb = new StringBuilder("SELECT ");
			if (Distinct)
				sb.Append("DISTINCT ");
			var columns = new List<string>();
			if (Columns == null)
			{
				var own = SqlGenerator.FlatNames(ElementType).Select(c => c.Key).ToList();
				for (int i = 0; i < own.Count; i++)
				{
					if (onlyColumn == null || onlyColumn == own[i])
						columns.Add(SqlGenerator.Quote(SourceAlias) + "." + SqlGenerator.Quote(own[i]) + " AS " + SqlGenerator.Quote(flat[i]));
				}
			}
			else
			{
				for (int i = 0; i < Columns.Count; i++)
				{
					if (onlyColumn == null || onlyColumn == Columns[i].Name)
						columns.Add(Columns[i].Sql + " AS " + SqlGenerator.Quote(names == null ? Columns[i].Name : flat[i]));
				}
			}
			sb.Append(columns.Count == 0 ? "1 AS `C1`" : string.Join(", ", columns));
			if (From != null)
				sb.Append(" FROM ").Append(From);
			else if (Where.Count > 0)
				sb.Append(" FROM DUAL");
			if (Where.Count > 0)
				sb.Append(" WHERE ").Append(string.Join(" AND ", Where));
			if (GroupBy != null && GroupBy.Count > 0)
				sb.Append(" GROUP BY ").Append(string.Join(", ", GroupBy));
			if (OrderBy != null && OrderBy.Count > 0)
				sb.Append(" ORDER BY ").Append(string.Join(", ", OrderBy));
			if (Limit != null || Offset != null)
			{
				sb.Append(" LIMIT ").Append(Limit ?? "18446744073709551615");
				if (Offset != null)
					sb.Append(" OFFSET ").Append(Offset);
			}
			return sb.ToString();
		}
	}
}
