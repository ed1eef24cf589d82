// Stands in for DevExpress.Data (not available): the IQueryable extension methods of
// DevExpress.Data.Linq.Helpers that filter and project a query by criteria.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DevExpress.Data.Filtering;

namespace DevExpress.Data.Linq.Helpers
{
    public static class CriteriaQueryExtensions
    {
        /// <summary>
        /// Appends Where(criteria) to the query; a null criteria leaves the query as it is.
        /// </summary>
        public static IQueryable AppendWhere(this IQueryable queryable, CriteriaToExpressionConverter converter, CriteriaOperator filterCriteria)
        {
            if (queryable == null)
            {
                throw new ArgumentNullException(nameof(queryable));
            }
            if (ReferenceEquals(filterCriteria, null))
            {
                return queryable;
            }
            var predicate = converter.ConvertToPredicate(queryable.ElementType, filterCriteria);
            var where = Expression.Call(typeof(Queryable), "Where", new[] { queryable.ElementType }, queryable.Expression, Expression.Quote(predicate));
            return queryable.Provider.CreateQuery(where);
        }

        /// <summary>
        /// Selects the given criteria (usually OperandProperty columns) of every element; each row
        /// comes back as an object array in the order of the columns. The projection runs in the
        /// query provider, so only these columns are read from a database. The rows are read at
        /// once, so callers may enumerate them again or query while going through them.
        /// </summary>
        public static IEnumerable<object[]> DoSelectSeveral(this IQueryable queryable, CriteriaToExpressionConverter converter, params CriteriaOperator[] columns)
        {
            if (queryable == null)
            {
                throw new ArgumentNullException(nameof(queryable));
            }
            if (columns == null || columns.Length == 0)
            {
                throw new ArgumentException("No column to select.", nameof(columns));
            }

            var parameter = Expression.Parameter(queryable.ElementType, "x");
            var values = columns.Select(c => converter.Convert(parameter, c)).ToList();
            var row = BuildRow(values, 0);
            var select = Expression.Call(typeof(Queryable), "Select", new[] { queryable.ElementType, row.Type },
                queryable.Expression, Expression.Quote(Expression.Lambda(row, parameter)));
            var projected = queryable.Provider.CreateQuery(select);
            return ReadRows(projected, columns.Length).ToList();
        }

        private static IEnumerable<object[]> ReadRows(IQueryable projected, int count)
        {
            foreach (SelectRow row in projected)
            {
                var values = new object[count];
                row.CopyTo(values, 0);
                yield return values;
            }
        }

        /// <summary>
        /// new SelectRow&lt;T0, SelectRow&lt;T1, ...&gt;&gt; { Value = .., Rest = new ... }: a chain of
        /// member initialisations, which Entity Framework accepts in a projection (it refuses
        /// object arrays and casts to object).
        /// </summary>
        private static Expression BuildRow(IList<Expression> values, int index)
        {
            var value = values[index];
            if (index == values.Count - 1)
            {
                var lastType = typeof(SelectRow<>).MakeGenericType(value.Type);
                return Expression.MemberInit(Expression.New(lastType), Expression.Bind(lastType.GetProperty("Value"), value));
            }
            var rest = BuildRow(values, index + 1);
            var type = typeof(SelectRow<,>).MakeGenericType(value.Type, rest.Type);
            return Expression.MemberInit(Expression.New(type),
                Expression.Bind(type.GetProperty("Value"), value),
                Expression.Bind(type.GetProperty("Rest"), rest));
        }
    }

    /// <summary>
    /// One projected row: a value and the rest of the row.
    /// </summary>
    public abstract class SelectRow
    {
        internal abstract void CopyTo(object[] target, int index);
    }

    public class SelectRow<T> : SelectRow
    {
        public T Value { get; set; }

        internal override void CopyTo(object[] target, int index)
        {
            target[index] = Value;
        }
    }

    public class SelectRow<T, TRest> : SelectRow where TRest : SelectRow
    {
        public T Value { get; set; }

        public TRest Rest { get; set; }

        internal override void CopyTo(object[] target, int index)
        {
            target[index] = Value;
            Rest.CopyTo(target, index + 1);
        }
    }
}
