// Stands in for DevExpress.Data (not available): CriteriaToExpressionConverter of
// DevExpress.Data.Linq, which turns a criteria tree into a System.Linq.Expressions tree that
// LINQ to Objects and Entity Framework both run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DevExpress.Data.Filtering;

namespace DevExpress.Data.Linq
{
    /// <summary>
    /// Converts criteria into expressions over a parameter. Values are passed as closure members,
    /// so Entity Framework sends them as SQL parameters; string tests are guarded against null so
    /// the same tree runs in memory.
    /// </summary>
    public class CriteriaToExpressionConverter
    {
        private static readonly Type[] NumericOrder =
        {
            typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint),
            typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal)
        };

        /// <summary>
        /// Returns the expression of the criteria over the given parameter.
        /// </summary>
        public Expression Convert(ParameterExpression thisParameter, CriteriaOperator criteria)
        {
            if (thisParameter == null)
            {
                throw new ArgumentNullException(nameof(thisParameter));
            }
            return Visit(thisParameter, criteria, null);
        }

        /// <summary>
        /// Returns a predicate lambda for Where; a nullable bool result counts null as false.
        /// </summary>
        public LambdaExpression ConvertToPredicate(Type elementType, CriteriaOperator criteria)
        {
            var parameter = Expression.Parameter(elementType, "x");
            var body = Convert(parameter, criteria);
            if (body.Type == typeof(bool?))
            {
                body = Expression.Equal(body, Expression.Constant(true, typeof(bool?)));
            }
            if (body.Type != typeof(bool))
            {
                throw new InvalidOperationException("The criteria '" + criteria + "' is no condition.");
            }
            return Expression.Lambda(body, parameter);
        }

        private Expression Visit(ParameterExpression parameter, CriteriaOperator criteria, Type expectedType)
        {
            switch (criteria)
            {
                case null:
                    return Expression.Constant(null, expectedType ?? typeof(object));
                case OperandProperty property:
                    return GetProperty(parameter, property.PropertyName);
                case OperandValue value:
                    return GetValue(value.Value, expectedType);
                case GroupOperator group:
                    return VisitGroup(parameter, group);
                case BinaryOperator binary:
                    return VisitBinary(parameter, binary);
                // Any other criteria kind, such as a unary Not, In, Between or a function, throws
                // here in this stub, unlike the DevExpress converter, which handles those kinds.
                default:
                    throw new NotSupportedException("The criteria kind " + criteria.GetType().Name + " can't be converted.");
            }
        }

        /// <summary>
        /// Follows a dotted path of properties or fields; a name is first matched exactly, then
        /// ignoring case. A null reference on the way gives null (x.A == null ? null : x.A.B), so
        /// the path also runs in memory.
        /// </summary>
        private static Expression GetProperty(Expression instance, string path)
        {
            var names = path.Split('.');
            return GetPath(instance, names, 0, path);
        }

        private static Expression GetPath(Expression instance, string[] names, int index, string path)
        {
            var member = GetMember(instance, names[index], path);
            if (index == names.Length - 1)
            {
                return member;
            }
            var rest = GetPath(member, names, index + 1, path);
            if (member.Type.IsValueType)
            {
                return rest;
            }
            var resultType = rest.Type.IsValueType && Nullable.GetUnderlyingType(rest.Type) == null
                ? typeof(Nullable<>).MakeGenericType(rest.Type)
                : rest.Type;
            return Expression.Condition(
                Expression.Equal(member, Expression.Constant(null, member.Type)),
                Expression.Constant(null, resultType),
                ConvertTo(rest, resultType));
        }

        private static Expression GetMember(Expression instance, string name, string path)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            MemberInfo member = (MemberInfo)instance.Type.GetProperty(name, flags) ?? instance.Type.GetField(name, flags);
            if (member == null)
            {
                member = (MemberInfo)instance.Type.GetProperty(name, flags | BindingFlags.IgnoreCase)
                         ?? instance.Type.GetField(name, flags | BindingFlags.IgnoreCase);
            }
            if (member == null)
            {
                throw new ArgumentException("The type " + instance.Type.Name + " has no property '" + name + "' (criteria property '" + path + "').");
            }
            return Expression.MakeMemberAccess(instance, member);
        }

        /// <summary>
        /// A value of the expected type, read from a closure so that a query provider parameterises
        /// it; null stays a typed null constant.
        /// </summary>
        private static Expression GetValue(object value, Type expectedType)
        {
            var type = expectedType ?? (value == null ? typeof(object) : value.GetType());
            if (value == null)
            {
                if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                {
                    type = typeof(Nullable<>).MakeGenericType(type);
                }
                return Expression.Constant(null, type);
            }
            var converted = ChangeType(value, type);
            var holderType = typeof(ValueHolder<>).MakeGenericType(type);
            var holder = Activator.CreateInstance(holderType, converted);
            return Expression.Property(Expression.Constant(holder), "Value");
        }

        private static object ChangeType(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                var text = value as string;
                return text != null ? Enum.Parse(target, text, true) : Enum.ToObject(target, value);
            }
            if (target == typeof(Guid))
            {
                return value is string ? Guid.Parse((string)value) : new Guid((byte[])value);
            }
            if (target == typeof(string))
            {
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (target == typeof(DateTimeOffset) && value is DateTime)
            {
                return new DateTimeOffset((DateTime)value);
            }
            if (target == typeof(TimeSpan) && value is string)
            {
                return TimeSpan.Parse((string)value, CultureInfo.InvariantCulture);
            }
            if (target == typeof(object))
            {
                return value;
            }
            return System.Convert.ChangeType(value is Enum ? System.Convert.ToInt64(value) : value, target, CultureInfo.InvariantCulture);
        }

        private Expression VisitGroup(ParameterExpression parameter, GroupOperator group)
        {
            var operands = group.Operands.Where(o => !ReferenceEquals(o, null)).ToList();
            if (operands.Count == 0)
            {
                return Expression.Constant(true);
            }
            Expression result = null;
            foreach (var operand in operands)
            {
                var condition = AsCondition(Visit(parameter, operand, typeof(bool)));
                result = result == null
                    ? condition
                    : group.OperatorType == GroupOperatorType.And
                        ? Expression.AndAlso(result, condition)
                        : Expression.OrElse(result, condition);
            }
            return result;
        }

        private Expression VisitBinary(ParameterExpression parameter, BinaryOperator binary)
        {
            Expression left;
            Expression right;
            // The value side takes the type of the other side, e.g. 'A' against a Guid property.
            if (binary.LeftOperand is OperandValue && !(binary.RightOperand is OperandValue))
            {
                right = Visit(parameter, binary.RightOperand, null);
                left = Visit(parameter, binary.LeftOperand, right.Type);
            }
            else
            {
                left = Visit(parameter, binary.LeftOperand, null);
                right = Visit(parameter, binary.RightOperand, binary.RightOperand is OperandValue ? left.Type : null);
            }

            switch (binary.OperatorType)
            {
                case BinaryOperatorType.Equal:
                case BinaryOperatorType.NotEqual:
                case BinaryOperatorType.Greater:
                case BinaryOperatorType.Less:
                case BinaryOperatorType.LessOrEqual:
                case BinaryOperatorType.GreaterOrEqual:
                    return Compare(left, right, binary.OperatorType);
                case BinaryOperatorType.Like:
                    return Like(left, binary.RightOperand);
                default:
                    return Arithmetic(left, right, binary.OperatorType);
            }
        }

        private static Expression Compare(Expression left, Expression right, BinaryOperatorType type)
        {
            Unify(ref left, ref right);
            var operandType = Nullable.GetUnderlyingType(left.Type) ?? left.Type;

            if (type != BinaryOperatorType.Equal && type != BinaryOperatorType.NotEqual)
            {
                if (operandType == typeof(string))
                {
                    // string has no < operator: string.Compare(a, b) is compared with 0.
                    left = Expression.Call(typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) }), left, right);
                    right = Expression.Constant(0);
                }
                else if (operandType.IsEnum)
                {
                    var underlying = Enum.GetUnderlyingType(operandType);
                    var target = left.Type == operandType ? underlying : typeof(Nullable<>).MakeGenericType(underlying);
                    left = Expression.Convert(left, target);
                    right = Expression.Convert(right, target);
                }
            }

            switch (type)
            {
                case BinaryOperatorType.Equal: return Expression.Equal(left, right);
                case BinaryOperatorType.NotEqual: return Expression.NotEqual(left, right);
                case BinaryOperatorType.Greater: return Expression.GreaterThan(left, right);
                case BinaryOperatorType.Less: return Expression.LessThan(left, right);
                case BinaryOperatorType.LessOrEqual: return Expression.LessThanOrEqual(left, right);
                default: return Expression.GreaterThanOrEqual(left, right);
            }
        }

        private static Expression Arithmetic(Expression left, Expression right, BinaryOperatorType type)
        {
            if (type == BinaryOperatorType.Plus && (left.Type == typeof(string) || right.Type == typeof(string)))
            {
                var concat = typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string) });
                return Expression.Call(concat, ToStringType(left), ToStringType(right));
            }
            Unify(ref left, ref right);
            switch (type)
            {
                case BinaryOperatorType.Plus: return Expression.Add(left, right);
                case BinaryOperatorType.Minus: return Expression.Subtract(left, right);
                case BinaryOperatorType.Multiply: return Expression.Multiply(left, right);
                case BinaryOperatorType.Divide: return Expression.Divide(left, right);
                case BinaryOperatorType.Modulo: return Expression.Modulo(left, right);
                case BinaryOperatorType.BitwiseAnd: return Expression.And(left, right);
                case BinaryOperatorType.BitwiseOr: return Expression.Or(left, right);
                default: return Expression.ExclusiveOr(left, right);
            }
        }

        private static Expression ToStringType(Expression expression)
        {
            return expression.Type == typeof(string)
                ? expression
                : Expression.Call(Expression.Convert(expression, typeof(object)), typeof(object).GetMethod("ToString"));
        }

        /// <summary>
        /// SQL Like patterns of the forms 'x', 'x%', '%x' and '%x%' become equality, StartsWith,
        /// EndsWith and Contains; other wildcards are refused.
        /// </summary>
        private Expression Like(Expression left, CriteriaOperator pattern)
        {
            var value = pattern as OperandValue;
            var text = value == null ? null : value.Value as string;
            if (text == null)
            {
                throw new NotSupportedException("Like needs a text pattern.");
            }
            var starts = text.StartsWith("%");
            var ends = text.EndsWith("%") && text.Length > 1;
            var core = text.Substring(starts ? 1 : 0, text.Length - (starts ? 1 : 0) - (ends ? 1 : 0));
            if (core.IndexOfAny(new[] { '%', '_', '[' }) >= 0)
            {
                throw new NotSupportedException("The Like pattern '" + text + "' can't be converted.");
            }
            if (!starts && !ends)
            {
                return Compare(left, GetValue(core, typeof(string)), BinaryOperatorType.Equal);
            }
            var method = starts && ends ? "Contains" : starts ? "EndsWith" : "StartsWith";
            return StringTest(left, method, GetValue(core, typeof(string)));
        }

        /// <summary>
        /// text != null &amp;&amp; text.Method(part): a null text never matches.
        /// </summary>
        private static Expression StringTest(Expression text, string method, Expression part)
        {
            var call = Expression.Call(text, typeof(string).GetMethod(method, new[] { typeof(string) }), part);
            return Expression.AndAlso(Expression.NotEqual(text, Expression.Constant(null, typeof(string))), call);
        }

        private static Expression AsCondition(Expression expression)
        {
            if (expression.Type == typeof(bool))
            {
                return expression;
            }
            if (expression.Type == typeof(bool?))
            {
                return Expression.Equal(expression, Expression.Constant(true, typeof(bool?)));
            }
            throw new InvalidOperationException("The expression " + expression + " is no condition.");
        }

        /// <summary>
        /// Brings both sides to one type: numbers to the wider one, and to Nullable when one side
        /// is nullable.
        /// </summary>
        private static void Unify(ref Expression left, ref Expression right)
        {
            if (left.Type == right.Type)
            {
                return;
            }
            var leftBase = Nullable.GetUnderlyingType(left.Type) ?? left.Type;
            var rightBase = Nullable.GetUnderlyingType(right.Type) ?? right.Type;
            var nullable = left.Type != leftBase || right.Type != rightBase
                           || IsNullConstant(left) || IsNullConstant(right);

            Type common;
            if (leftBase == rightBase)
            {
                common = leftBase;
            }
            else if (IsNullConstant(left))
            {
                common = rightBase;
            }
            else if (IsNullConstant(right))
            {
                common = leftBase;
            }
            else
            {
                var leftRank = Array.IndexOf(NumericOrder, leftBase);
                var rightRank = Array.IndexOf(NumericOrder, rightBase);
                if (leftRank < 0 || rightRank < 0)
                {
                    throw new InvalidOperationException("The types " + left.Type.Name + " and " + right.Type.Name + " can't be compared.");
                }
                common = NumericOrder[Math.Max(leftRank, rightRank)];
            }

            var target = nullable && common.IsValueType ? typeof(Nullable<>).MakeGenericType(common) : common;
            left = ConvertTo(left, target);
            right = ConvertTo(right, target);
        }

        private static bool IsNullConstant(Expression expression)
        {
            var constant = expression as ConstantExpression;
            return constant != null && constant.Value == null;
        }

        private static Expression ConvertTo(Expression expression, Type type)
        {
            if (expression.Type == type)
            {
                return expression;
            }
            if (IsNullConstant(expression))
            {
                return Expression.Constant(null, type);
            }
            return Expression.Convert(expression, type);
        }

        /// <summary>
        /// Holds one value so that the expression reads it as a member, not as a literal.
        /// </summary>
        private class ValueHolder<T>
        {
            public ValueHolder(T value)
            {
                Value = value;
            }

            public T Value { get; private set; }
        }
    }
}
