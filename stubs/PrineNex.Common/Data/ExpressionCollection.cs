// Stands in for the maker's framework PrineNex.Common (not available): a list of filter conditions joined by AND or OR.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PrineNex.Common.Data
{
    public enum ExpressionOperation
    {
        And = 0,
        AND = And,
        Or = 1,
        OR = Or
    }

    public class ExpressionCollection<T> : List<Expression<Func<T, bool>>>
    {
        public ExpressionOperation Operation { get; set; }

        /// <summary>
        /// The conditions joined into one predicate; null when there are none.
        /// </summary>
        public Expression<Func<T, bool>> Combine()
        {
            if (Count == 0)
                return null;

            var parameter = Expression.Parameter(typeof(T), "x");
            Expression body = null;
            foreach (var condition in this)
            {
                var part = new ParameterReplacer(condition.Parameters[0], parameter).Visit(condition.Body);
                body = body == null ? part
                    : Operation == ExpressionOperation.Or ? Expression.OrElse(body, part) : Expression.AndAlso(body, part);
            }
            return Expression.Lambda<Func<T, bool>>(body, parameter);
        }

        private sealed class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                return node == _from ? _to : base.VisitParameter(node);
            }
        }
    }
}
