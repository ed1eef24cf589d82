// Stands in for Devart dotConnect for MySQL (not available): turns EF6 command trees (query,
// insert, update, delete, function) into MariaDB SQL. Every name is quoted with backticks and
// every value becomes a parameter.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using MySqlConnector;

namespace Devart.Data.MySql.Entity
{
	internal sealed partial class SqlGenerator
	{
		private sealed class VarBinding
		{
			public string Alias;
			public Dictionary<string, string> Columns;
		}

		private readonly Dictionary<string, VarBinding> _vars = new Dictionary<string, VarBinding>();
		private int _aliasCount;
		internal readonly List<MySqlParameter> Parameters = new List<MySqlParameter>();
		/// <summary>True when the text is a procedure's name, called as a stored procedure so its out parameters come back.</summary>
		internal bool IsStoredProcedure;

		#region Names and types

		internal static string Quote(string name)
		{
			return "`" + name.Replace("`", "``") + "`";
		}

		private string NewAlias()
		{
			return "t" + (_aliasCount++).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>The flat output columns of a row, entity or primitive type: nested members are named "a.b".</summary>
		internal static List<KeyValuePair<string, TypeUsage>> FlatNames(TypeUsage type)
		{
			var result = new List<KeyValuePair<string, TypeUsage>>();
			if (IsStructural(type))
				AddFlat(type, null, result);
			else
				result.Add(new KeyValuePair<string, TypeUsage>("C1", type));
			return result;
		}

		private static void AddFlat(TypeUsage type, string prefix, List<KeyValuePair<string, TypeUsage>> result)
		{
			foreach (var member in GetProperties(type))
			{
				string name = prefix == null ? member.Name : prefix + "." + member.Name;
				if (IsStructural(member.TypeUsage))
					AddFlat(member.TypeUsage, name, result);
				else
					result.Add(new KeyValuePair<string, TypeUsage>(name, member.TypeUsage));
			}
		}

		internal static bool IsStructural(TypeUsage type)
		{
			return type.EdmType is StructuralType;
		}

		private static IEnumerable<EdmMember> GetProperties(TypeUsage type)
		{
			var row = type.EdmType as RowType;
			if (row != null)
				return row.Properties;
			var entity = type.EdmType as EntityType;
			if (entity != null)
				return entity.Properties;
			var complex = type.EdmType as ComplexType;
			if (complex != null)
				return complex.Properties;
			throw new NotSupportedException("The MariaDB provider cannot flatten type '" + type.EdmType.FullName + "'.");
		}

		private static TypeUsage ElementType(TypeUsage collection)
		{
			return ((CollectionType)collection.EdmType).TypeUsage;
		}

		internal static PrimitiveTypeKind Kind(TypeUsage type)
		{
			var primitive = type.EdmType as PrimitiveType;
			if (primitive == null)
				throw new NotSupportedException("The MariaDB provider expected a primitive type, not '" + type.EdmType.FullName + "'.");
			return primitive.PrimitiveTypeKind;
		}

		internal static Type ClrType(TypeUsage type)
		{
			var primitive = type.EdmType as PrimitiveType;
			return primitive == null ? null : primitive.ClrEquivalentType;
		}

		internal static DbType ToDbType(PrimitiveTypeKind kind)
		{
			switch (kind)
			{
				case PrimitiveTypeKind.Binary: return DbType.Binary;
				case PrimitiveTypeKind.Boolean: return DbType.Boolean;
				case PrimitiveTypeKind.Byte: return DbType.Byte;
				case PrimitiveTypeKind.SByte: return DbType.SByte;
				case PrimitiveTypeKind.DateTime: return DbType.DateTime;
				case PrimitiveTypeKind.DateTimeOffset: return DbType.DateTimeOffset;
				case PrimitiveTypeKind.Decimal: return DbType.Decimal;
				case PrimitiveTypeKind.Double: return DbType.Double;
				case PrimitiveTypeKind.Single: return DbType.Single;
				case PrimitiveTypeKind.Guid: return DbType.Guid;
				case PrimitiveTypeKind.Int16: return DbType.Int16;
				case PrimitiveTypeKind.Int32: return DbType.Int32;
				case PrimitiveTypeKind.Int64: return DbType.Int64;
				case PrimitiveTypeKind.String: return DbType.String;
				case PrimitiveTypeKind.Time: return DbType.Time;
				default: throw new NotSupportedException("The MariaDB provider cannot pass values of type " + kind + ".");
			}
		}

		internal static MySqlParameter CreateParameter(string name, TypeUsage type, object value)
		{
			var parameter = new MySqlParameter { ParameterName = name, DbType = ToDbType(Kind(type)), Value = value ?? DBNull.Value };
			int maxLength;
			if (MySqlProviderManifest.TryGetInt(type, "MaxLength", out maxLength))
				parameter.Size = maxLength;
			return parameter;
		}

		private string AddValue(object value, TypeUsage type)
		{
			string name = "p" + Parameters.Count.ToString(CultureInfo.InvariantCulture);
			Parameters.Add(CreateParameter(name, type, value));
			return "@" + name;
		}

		internal static string TableName(EntitySetBase set)
		{
			MetadataProperty table;
			if (set.MetadataProperties.TryGetValue("Table", false, out table) && table.Value is string && !string.IsNullOrEmpty((string)table.Value))
				return (string)table.Value;
			return set.Name;
		}

		internal static string DefiningQuery(EntitySetBase set)
		{
			MetadataProperty query;
			if (set.MetadataProperties.TryGetValue("DefiningQuery", false, out query) && query.Value is string && !string.IsNullOrEmpty((string)query.Value))
				return (string)query.Value;
			return null;
		}

		#endregion

		#region Query trees

		internal string GenerateQuery(DbQueryCommandTree tree, out Type[] columnTypes)
		{
			var select = VisitRelational(tree.Query);
			columnTypes = FlatNames(select.ElementType).Select(c => ClrType(c.Value)).ToArray();
			return select.ToSql();
		}

		private void BindVar(string name, SqlSelect source)
		{
			if (source.Columns == null)
				_vars[name] = new VarBinding { Alias = source.SourceAlias };
			else
				_vars[name] = new VarBinding { Columns = source.Columns.ToDictionary(c => c.Name, c => c.Sql) };
		}

		/// <summary>Makes the input a derived table (or keeps its table) so a new clause starts a new SELECT.</summary>
		private SqlSelect Wrap(SqlSelect input)
		{
			if (input.IsTable)
				return input;
			string alias = NewAlias();
			return new SqlSelect { From = "(" + input.ToSql() + ") AS " + Quote(alias), SourceAlias = alias, ElementType = input.ElementType };
		}

		/// <summary>Visits a binding's input, merges into it when <paramref name="canMerge"/> allows, else wraps it; binds the variable.</summary>
		private SqlSelect Bind(DbExpressionBinding binding, Func<SqlSelect, bool> canMerge)
		{
			return Bind(binding.Expression, binding.VariableName, canMerge, null);
		}

		private SqlSelect Bind(DbExpression expression, string variable, Func<SqlSelect, bool> canMerge, string groupVariable)
		{
			var input = VisitRelational(expression);
			if (input.SetOperation != null || !canMerge(input))
				input = Wrap(input);
			BindVar(variable, input);
			if (groupVariable != null)
				BindVar(groupVariable, input);
			return input;
		}

		private SqlSelect VisitRelational(DbExpression e)
		{
			switch (e.ExpressionKind)
			{
				case DbExpressionKind.Scan:
					{
						var set = ((DbScanExpression)e).Target;
						string alias = NewAlias();
						string definingQuery = DefiningQuery(set);
						string source = definingQuery != null ? "(" + definingQuery + ")" : Quote(TableName(set));
						return new SqlSelect { From = source + " AS " + Quote(alias), SourceAlias = alias, ElementType = ElementType(e.ResultType) };
					}
				case DbExpressionKind.Filter:
					{
						var filter = (DbFilterExpression)e;
						var select = Bind(filter.Input, s => s.GroupBy == null && !s.Distinct && s.Limit == null && s.Offset == null);
						select.Where.Add(Visit(filter.Predicate));
						return select;
					}
				case DbExpressionKind.Project:
					{
						var project = (DbProjectExpression)e;
						var select = Bind(project.Input, s => !s.Distinct);
						select.Columns = Structural(project.Projection).ToList();
						select.ElementType = ElementType(e.ResultType);
						return select;
					}
				case DbExpressionKind.Sort:
					{
						var sort = (DbSortExpression)e;
						var select = Bind(sort.Input, s => !s.Distinct && s.Limit == null && s.Offset == null);
						select.OrderBy = SortKeys(sort.SortOrder);
						select.ElementType = ElementType(e.ResultType);
						return select;
					}
				case DbExpressionKind.Skip:
					{
						var skip = (DbSkipExpression)e;
						var select = Bind(skip.Input, s => !s.Distinct && s.Limit == null && s.Offset == null);
						select.OrderBy = SortKeys(skip.SortOrder);
						select.Offset = Visit(skip.Count);
						select.ElementType = ElementType(e.ResultType);
						return select;
					}
				case DbExpressionKind.Limit:
					{
						var limit = (DbLimitExpression)e;
						if (limit.WithTies)
							throw new NotSupportedException("The MariaDB provider does not support LIMIT WITH TIES.");
						var select = VisitRelational(limit.Argument);
						if (select.SetOperation != null || select.Limit != null)
							select = Wrap(select);
						select.Limit = Visit(limit.Limit);
						return select;
					}
				case DbExpressionKind.Distinct:
					{
						var select = VisitRelational(((DbDistinctExpression)e).Argument);
						if (select.SetOperation != null || select.Limit != null || select.Offset != null || select.OrderBy != null)
							select = Wrap(select);
						select.Distinct = true;
						return select;
					}
				case DbExpressionKind.GroupBy:
					return VisitGroupBy((DbGroupByExpression)e);
				case DbExpressionKind.InnerJoin:
				case DbExpressionKind.LeftOuterJoin:
				case DbExpressionKind.FullOuterJoin:
					return VisitJoin((DbJoinExpression)e);
				case DbExpressionKind.CrossJoin:
					return VisitCrossJoin((DbCrossJoinExpression)e);
				case DbExpressionKind.CrossApply:
				case DbExpressionKind.OuterApply:
					throw new NotSupportedException("The MariaDB provider cannot translate this query: Entity Framework built it with APPLY (a correlated subquery in FROM, e.g. First()/Take() per row or a projected collection), and MariaDB has no LATERAL joins. Rewrite the query, e.g. load the related rows separately.");
				case DbExpressionKind.UnionAll:
					return VisitSetOperation((DbBinaryExpression)e, " UNION ALL ");
				case DbExpressionKind.Intersect:
					return VisitSetOperation((DbBinaryExpression)e, " INTERSECT ");
				case DbExpressionKind.Except:
					return VisitSetOperation((DbBinaryExpression)e, " EXCEPT ");
				case DbExpressionKind.NewInstance:
					return VisitCollectionConstructor((DbNewInstanceExpression)e);
				default:
					throw new NotSupportedException("The MariaDB provider does not support the query expression '" + e.ExpressionKind + "' as a row source.");
			}
		}

		private List<string> SortKeys(IEnumerable<DbSortClause> keys)
		{
			return keys.Select(k => Visit(k.Expression) + (k.Ascending ? " ASC" : " DESC")).ToList();
		}

		private SqlSelect VisitGroupBy(DbGroupByExpression e)
		{
			var select = Bind(e.Input.Expression, e.Input.VariableName, s => s.GroupBy == null && !s.Distinct && s.Limit == null && s.Offset == null && s.OrderBy == null, e.Input.GroupVariableName);
			var rowType = (RowType)ElementType(e.ResultType).EdmType;
			var columns = new List<SqlColumn>();
			var keys = new List<string>();
			int i = 0;
			foreach (var key in e.Keys)
			{
				if (IsStructural(key.ResultType))
					throw new NotSupportedException("The MariaDB provider cannot group by a structured value.");
				string sql = Visit(key);
				keys.Add(sql);
				columns.Add(new SqlColumn(rowType.Properties[i++].Name, sql));
			}
			foreach (var aggregate in e.Aggregates)
				columns.Add(new SqlColumn(rowType.Properties[i++].Name, Aggregate(aggregate)));
			select.GroupBy = keys;
			select.Columns = columns;
			select.ElementType = ElementType(e.ResultType);
			return select;
		}

		private string Aggregate(DbAggregate aggregate)
		{
			var function = aggregate as DbFunctionAggregate;
			if (function == null)
				throw new NotSupportedException("The MariaDB provider supports function aggregates only.");
			string name;
			switch (function.Function.Name)
			{
				case "Count":
				case "BigCount": name = "COUNT"; break;
				case "Sum": name = "SUM"; break;
				case "Avg": name = "AVG"; break;
				case "Min": name = "MIN"; break;
				case "Max": name = "MAX"; break;
				case "StDev": name = "STDDEV_SAMP"; break;
				case "StDevP": name = "STDDEV_POP"; break;
				case "Var": name = "VAR_SAMP"; break;
				case "VarP": name = "VAR_POP"; break;
				default: throw new NotSupportedException("The MariaDB provider does not support the aggregate '" + function.Function.FullName + "'.");
			}
			var argument = function.Arguments[0];
			// COUNT(*) comes as COUNT of a constant; a constant needs no parameter here.
			string argumentSql = argument.ExpressionKind == DbExpressionKind.Constant && name == "COUNT" ? "*" : Visit(argument);
			return name + "(" + (function.Distinct ? "DISTINCT " : "") + argumentSql + ")";
		}

		/// <summary>The FROM text of a join input: a table or a plain join is used as it is, anything else becomes a derived table.</summary>
		private string JoinInput(DbExpressionBinding binding, bool nullable, bool parenthesize)
		{
			var input = VisitRelational(binding.Expression);
			// A computed column (e.g. a constant) on the null-extended side would not turn NULL, so
			// only column references are substituted there.
			bool substitutable = input.IsPlain && (input.Columns == null || !nullable || input.Columns.All(c => IsColumnReference(c.Sql)));
			if (!substitutable)
				input = Wrap(input);
			BindVar(binding.VariableName, input);
			bool isJoin = input.From.IndexOf(" JOIN ", StringComparison.Ordinal) >= 0 && !input.From.StartsWith("(", StringComparison.Ordinal);
			return parenthesize && isJoin ? "(" + input.From + ")" : input.From;
		}

		private static bool IsColumnReference(string sql)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(sql, "^`[^`]+`\\.`(``|[^`])+`$");
		}

		private SqlSelect JoinResult(string from, IEnumerable<DbExpressionBinding> inputs, TypeUsage resultType)
		{
			var columns = new List<SqlColumn>();
			foreach (var input in inputs)
			{
				foreach (var column in Structural(input.Variable))
					columns.Add(new SqlColumn(input.VariableName + "." + column.Name, column.Sql));
			}
			return new SqlSelect { From = from, Columns = columns, ElementType = ElementType(resultType) };
		}

		private SqlSelect VisitJoin(DbJoinExpression e)
		{
			if (e.ExpressionKind == DbExpressionKind.FullOuterJoin)
				throw new NotSupportedException("The MariaDB provider cannot translate this query: it needs a FULL OUTER JOIN, which MariaDB does not have.");
			bool left = e.ExpressionKind == DbExpressionKind.LeftOuterJoin;
			string leftSql = JoinInput(e.Left, false, false);
			string rightSql = JoinInput(e.Right, left, true);
			string condition = Visit(e.JoinCondition);
			string from = leftSql + (left ? " LEFT OUTER JOIN " : " INNER JOIN ") + rightSql + " ON " + condition;
			return JoinResult(from, new[] { e.Left, e.Right }, e.ResultType);
		}

		private SqlSelect VisitCrossJoin(DbCrossJoinExpression e)
		{
			var parts = new List<string>();
			foreach (var input in e.Inputs)
				parts.Add(JoinInput(input, false, parts.Count > 0));
			return JoinResult(string.Join(" CROSS JOIN ", parts), e.Inputs, e.ResultType);
		}

		private SqlSelect VisitSetOperation(DbBinaryExpression e, string op)
		{
			var elementType = ElementType(e.ResultType);
			var names = FlatNames(elementType).Select(c => c.Key).ToList();
			string left = VisitRelational(e.Left).ToSql(names);
			string right = VisitRelational(e.Right).ToSql(names);
			return new SqlSelect { SetOperation = "(" + left + ")" + op + "(" + right + ")", ElementType = elementType };
		}

		private SqlSelect VisitCollectionConstructor(DbNewInstanceExpression e)
		{
			var elementType = ElementType(e.ResultType);
			var names = FlatNames(elementType).Select(c => c.Key).ToList();
			if (e.Arguments.Count == 0)
			{
				var columns = names.Select(n => "NULL AS " + Quote(n));
				return new SqlSelect { SetOperation = "SELECT " + string.Join(", ", columns) + " FROM DUAL WHERE 1 = 0", ElementType = elementType };
			}
			if (e.Arguments.Count == 1)
				return new SqlSelect { Columns = Structural(e.Arguments[0]).ToList(), ElementType = elementType };
			var rows = new List<string>();
			foreach (var argument in e.Arguments)
			{
				var values = Structural(argument).ToList();
				rows.Add("SELECT " + string.Join(", ", values.Select((v, i) => v.Sql + " AS " + Quote(names[i]))));
			}
			return new SqlSelect { SetOperation = string.Join(" UNION ALL ", rows), ElementType = elementType };
		}

		#endregion

		#region Scalar and structured values

		/// <summary>The flat columns (name relative to the value, SQL) of a structured or primitive value.</summary>
		private IEnumerable<SqlColumn> Structural(DbExpression e)
		{
			if (!IsStructural(e.ResultType))
				return new[] { new SqlColumn("C1", Visit(e)) };
			switch (e.ExpressionKind)
			{
				case DbExpressionKind.VariableReference:
					{
						var name = ((DbVariableReferenceExpression)e).VariableName;
						return FlatNames(e.ResultType).Select(c => new SqlColumn(c.Key, Resolve(name, c.Key))).ToList();
					}
				case DbExpressionKind.Property:
					{
						var property = (DbPropertyExpression)e;
						string prefix = property.Property.Name + ".";
						return Structural(property.Instance).Where(c => c.Name.StartsWith(prefix, StringComparison.Ordinal))
							.Select(c => new SqlColumn(c.Name.Substring(prefix.Length), c.Sql)).ToList();
					}
				case DbExpressionKind.NewInstance:
					{
						var result = new List<SqlColumn>();
						var newInstance = (DbNewInstanceExpression)e;
						var members = GetProperties(e.ResultType).ToList();
						for (int i = 0; i < members.Count; i++)
						{
							var argument = newInstance.Arguments[i];
							if (IsStructural(argument.ResultType))
								result.AddRange(Structural(argument).Select(c => new SqlColumn(members[i].Name + "." + c.Name, c.Sql)));
							else
								result.Add(new SqlColumn(members[i].Name, Visit(argument)));
						}
						return result;
					}
				case DbExpressionKind.Null:
					return FlatNames(e.ResultType).Select(c => new SqlColumn(c.Key, "NULL")).ToList();
				case DbExpressionKind.Case:
					{
						var @case = (DbCaseExpression)e;
						var whens = @case.When.Select(Visit).ToList();
						var thens = @case.Then.Select(t => Structural(t).ToDictionary(c => c.Name, c => c.Sql)).ToList();
						var @else = Structural(@case.Else).ToDictionary(c => c.Name, c => c.Sql);
						return FlatNames(e.ResultType).Select(c =>
						{
							var sb = new StringBuilder("CASE");
							for (int i = 0; i < whens.Count; i++)
								sb.Append(" WHEN ").Append(whens[i]).Append(" THEN ").Append(thens[i][c.Key]);
							sb.Append(" ELSE ").Append(@else[c.Key]).Append(" END");
							return new SqlColumn(c.Key, sb.ToString());
						}).ToList();
					}
				case DbExpressionKind.Element:
					{
						var select = VisitRelational(((DbElementExpression)e).Argument);
						var flat = FlatNames(e.ResultType).Select(c => c.Key).ToList();
						return flat.Select(n => new SqlColumn(n, "(" + select.ToSql(null, n) + ")")).ToList();
					}
				default:
					throw new NotSupportedException("The MariaDB provider does not support the structured expression '" + e.ExpressionKind + "'.");
			}
		}

		private string Resolve(string variable, string flatName)
		{
			VarBinding binding;
			if (!_vars.TryGetValue(variable, out binding))
				throw new InvalidOperationException("The variable '" + variable + "' is not in scope.");
			if (binding.Columns != null)
			{
				string sql;
				if (!binding.Columns.TryGetValue(flatName, out sql))
					throw new InvalidOperationException("The column '" + flatName + "' of '" + variable + "' is unknown.");
				return IsColumnReference(sql) ? sql : "(" + sql + ")";
			}
			return binding.Alias == null ? Quote(flatName) : Quote(binding.Alias) + "." + Quote(flatName);
		}

		private string Visit(DbExpression e)
		{
			switch (e.ExpressionKind)
			{
				case DbExpressionKind.Constant:
					{
						var constant = (DbConstantExpression)e;
						return AddValue(constant.Value, e.ResultType);
					}
				case DbExpressionKind.Null:
					return "NULL";
				case DbExpressionKind.ParameterReference:
					return "@" + ((DbParameterReferenceExpression)e).ParameterName;
				case DbExpressionKind.VariableReference:
					return Resolve(((DbVariableReferenceExpression)e).VariableName, "C1");
				case DbExpressionKind.Property:
					{
						var property = (DbPropertyExpression)e;
						if (property.Instance.ExpressionKind == DbExpressionKind.NewInstance)
						{
							var members = GetProperties(property.Instance.ResultType).ToList();
							return Visit(((DbNewInstanceExpression)property.Instance).Arguments[members.FindIndex(m => m.Name == property.Property.Name)]);
						}
						var column = Structural(property.Instance).FirstOrDefault(c => c.Name == property.Property.Name);
						if (column == null)
							throw new InvalidOperationException("The property '" + property.Property.Name + "' is unknown.");
						return column.Sql;
					}
				case DbExpressionKind.Equals: return Binary(e, " = ");
				case DbExpressionKind.NotEquals: return Binary(e, " <> ");
				case DbExpressionKind.LessThan: return Binary(e, " < ");
				case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
				case DbExpressionKind.GreaterThan: return Binary(e, " > ");
				case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
				case DbExpressionKind.And: return Binary(e, " AND ");
				case DbExpressionKind.Or: return Binary(e, " OR ");
				case DbExpressionKind.Not: return "(NOT " + Visit(((DbNotExpression)e).Argument) + ")";
				case DbExpressionKind.Plus: return Arithmetic(e, " + ");
				case DbExpressionKind.Minus: return Arithmetic(e, " - ");
				case DbExpressionKind.Multiply: return Arithmetic(e, " * ");
				case DbExpressionKind.Divide: return Arithmetic(e, IsInteger(e.ResultType) ? " DIV " : " / ");
				case DbExpressionKind.Modulo: return Arithmetic(e, " % ");
				case DbExpressionKind.UnaryMinus: return "(-" + Visit(((DbArithmeticExpression)e).Arguments[0]) + ")";
				case DbExpressionKind.IsNull:
					{
						var argument = ((DbIsNullExpression)e).Argument;
						if (IsStructural(argument.ResultType))
							return "(" + string.Join(" AND ", Structural(argument).Select(c => c.Sql + " IS NULL")) + ")";
						return "(" + Visit(argument) + " IS NULL)";
					}
				case DbExpressionKind.Like:
					{
						var like = (DbLikeExpression)e;
						string sql = "(" + Visit(like.Argument) + " LIKE " + Visit(like.Pattern);
						if (like.Escape.ExpressionKind != DbExpressionKind.Null)
							sql += " ESCAPE " + Visit(like.Escape);
						return sql + ")";
					}
				case DbExpressionKind.In:
					{
						var @in = (DbInExpression)e;
						if (@in.List.Count == 0)
							return "(1 = 0)";
						return "(" + Visit(@in.Item) + " IN (" + string.Join(", ", @in.List.Select(Visit)) + "))";
					}
				case DbExpressionKind.Case:
					{
						var @case = (DbCaseExpression)e;
						var sb = new StringBuilder("(CASE");
						for (int i = 0; i < @case.When.Count; i++)
							sb.Append(" WHEN ").Append(Visit(@case.When[i])).Append(" THEN ").Append(Visit(@case.Then[i]));
						sb.Append(" ELSE ").Append(Visit(@case.Else)).Append(" END)");
						return sb.ToString();
					}
				case DbExpressionKind.Cast:
					{
						var argument = ((DbCastExpression)e).Argument;
						string sql = Visit(argument);
						// C# and EF truncate a fraction when casting to an integer; MariaDB would round.
						if (IsInteger(e.ResultType) && !IsInteger(argument.ResultType) && argument.ResultType.EdmType is PrimitiveType
							&& Kind(argument.ResultType) != PrimitiveTypeKind.String && Kind(argument.ResultType) != PrimitiveTypeKind.Boolean)
							sql = "TRUNCATE(" + sql + ", 0)";
						return Cast(sql, e.ResultType);
					}
				case DbExpressionKind.Function:
					return Function((DbFunctionExpression)e);
				case DbExpressionKind.Element:
					return "(" + VisitRelational(((DbElementExpression)e).Argument).ToSql() + ")";
				case DbExpressionKind.IsEmpty:
					return "(NOT EXISTS (" + VisitRelational(((DbIsEmptyExpression)e).Argument).ToSql() + "))";
				default:
					throw new NotSupportedException("The MariaDB provider does not support the expression '" + e.ExpressionKind + "'.");
			}
		}

		private string Binary(DbExpression e, string op)
		{
			var binary = (DbBinaryExpression)e;
			return "(" + Visit(binary.Left) + op + Visit(binary.Right) + ")";
		}

		private string Arithmetic(DbExpression e, string op)
		{
			var arguments = ((DbArithmeticExpression)e).Arguments;
			return "(" + Visit(arguments[0]) + op + Visit(arguments[1]) + ")";
		}

		private static bool IsInteger(TypeUsage type)
		{
			var primitive = type.EdmType as PrimitiveType;
			if (primitive == null)
				return false;
			switch (primitive.PrimitiveTypeKind)
			{
				case PrimitiveTypeKind.Byte:
				case PrimitiveTypeKind.SByte:
				case PrimitiveTypeKind.Int16:
				case PrimitiveTypeKind.Int32:
				case PrimitiveTypeKind.Int64:
					return true;
				default:
					return false;
			}
		}

		private static string Cast(string sql, TypeUsage type)
		{
			int precision, scale;
			switch (Kind(type))
			{
				case PrimitiveTypeKind.Byte:
				case PrimitiveTypeKind.SByte:
				case PrimitiveTypeKind.Int16:
				case PrimitiveTypeKind.Int32:
				case PrimitiveTypeKind.Int64:
				case PrimitiveTypeKind.Boolean:
					return "CAST(" + sql + " AS SIGNED)";
				case PrimitiveTypeKind.Decimal:
					if (!MySqlProviderManifest.TryGetInt(type, "Precision", out precision))
						precision = 38;
					if (!MySqlProviderManifest.TryGetInt(type, "Scale", out scale))
						scale = 10;
					return "CAST(" + sql + " AS DECIMAL(" + precision + "," + scale + "))";
				case PrimitiveTypeKind.Double: return "CAST(" + sql + " AS DOUBLE)";
				case PrimitiveTypeKind.Single: return "CAST(" + sql + " AS FLOAT)";
				case PrimitiveTypeKind.String: return "CAST(" + sql + " AS CHAR)";
				case PrimitiveTypeKind.Guid: return "CAST(" + sql + " AS CHAR(36))";
				case PrimitiveTypeKind.DateTime: return "CAST(" + sql + " AS DATETIME(6))";
				case PrimitiveTypeKind.Time: return "CAST(" + sql + " AS TIME(6))";
				case PrimitiveTypeKind.Binary: return "CAST(" + sql + " AS BINARY)";
				default: throw new NotSupportedException("The MariaDB provider cannot cast to " + Kind(type) + ".");
			}
		}

		#endregion
	}
}
