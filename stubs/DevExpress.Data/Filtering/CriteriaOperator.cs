// Stands in for DevExpress.Data (not available): the criteria operator tree of
// DevExpress.Data.Filtering and its text form (ToString).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Base of every node of a filter criteria tree; ToString writes it in the criteria language.
    /// </summary>
    [Serializable]
    public abstract class CriteriaOperator
    {
        /// <summary>
        /// Joins two criteria with Or; a null side is left out.
        /// </summary>
        public static CriteriaOperator operator |(CriteriaOperator left, CriteriaOperator right)
        {
            return GroupOperator.Combine(GroupOperatorType.Or, left, right);
        }

        /// <summary>
        /// Writes an operand of a larger expression, in brackets unless it is a single term.
        /// </summary>
        internal static string ToOperandString(CriteriaOperator operand)
        {
            if (ReferenceEquals(operand, null))
            {
                return "null";
            }
            var text = operand.ToString();
            return operand is OperandProperty || operand is OperandValue || operand is GroupOperator
                ? text
                : "(" + text + ")";
        }
    }

    /// <summary>
    /// A property of the filtered object; a dotted name such as "Project.Name" follows references.
    /// </summary>
    [Serializable]
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }

        public override string ToString()
        {
            return "[" + PropertyName + "]";
        }
    }

    /// <summary>
    /// A value.
    /// </summary>
    [Serializable]
    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        /// <summary>
        /// Writes the value as a literal of the criteria language.
        /// </summary>
        public override string ToString()
        {
            return FormatValue(Value);
        }

        internal static string FormatValue(object value)
        {
            if (value == null)
            {
                return "null";
            }
            switch (value)
            {
                case string s:
                    return "'" + s.Replace("'", "''") + "'";
                case char c:
                    return "'" + (c == '\'' ? "''" : c.ToString()) + "'c";
                case bool b:
                    return b ? "True" : "False";
                case DateTime d:
                    return "#" + FormatDate(d) + "#";
                case Guid g:
                    return "{" + g.ToString("D") + "}";
                case int i:
                    return i.ToString(CultureInfo.InvariantCulture);
                case long l:
                    return l.ToString(CultureInfo.InvariantCulture) + "L";
                case decimal m:
                    return m.ToString(CultureInfo.InvariantCulture) + "m";
                case float f:
                    return f.ToString("R", CultureInfo.InvariantCulture) + "f";
                case double d:
                    var text = d.ToString("R", CultureInfo.InvariantCulture);
                    return text.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? text + ".0" : text;
                case Enum e:
                    return Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return "'" + value.ToString().Replace("'", "''") + "'";
            }
        }

        private static string FormatDate(DateTime date)
        {
            if (date.TimeOfDay == TimeSpan.Zero)
            {
                return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            if (date.Ticks % TimeSpan.TicksPerSecond == 0)
            {
                return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return date.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A constant written in the criteria itself.
    /// </summary>
    [Serializable]
    public class ConstantValue : OperandValue
    {
        public ConstantValue(object value) : base(value)
        {
        }
    }

    public enum BinaryOperatorType
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        LessOrEqual,
        GreaterOrEqual,
        Like,
        BitwiseAnd,
        BitwiseOr,
        BitwiseXor,
        Divide,
        Modulo,
        Multiply,
        Plus,
        Minus
    }

    /// <summary>
    /// A comparison or an arithmetic operation of two operands.
    /// </summary>
    [Serializable]
    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }

        public CriteriaOperator LeftOperand { get; set; }

        public CriteriaOperator RightOperand { get; set; }

        public BinaryOperatorType OperatorType { get; set; }

        public override string ToString()
        {
            return ToOperandString(LeftOperand) + " " + GetOperatorText(OperatorType) + " " + ToOperandString(RightOperand);
        }

        internal static string GetOperatorText(BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.Equal: return "=";
                case BinaryOperatorType.NotEqual: return "<>";
                case BinaryOperatorType.Greater: return ">";
                case BinaryOperatorType.Less: return "<";
                case BinaryOperatorType.LessOrEqual: return "<=";
                case BinaryOperatorType.GreaterOrEqual: return ">=";
                case BinaryOperatorType.Like: return "Like";
                case BinaryOperatorType.BitwiseAnd: return "&";
                case BinaryOperatorType.BitwiseOr: return "|";
                case BinaryOperatorType.BitwiseXor: return "^";
                case BinaryOperatorType.Divide: return "/";
                case BinaryOperatorType.Modulo: return "%";
                case BinaryOperatorType.Multiply: return "*";
                case BinaryOperatorType.Plus: return "+";
                case BinaryOperatorType.Minus: return "-";
                default: throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }

    public enum GroupOperatorType
    {
        And,
        Or
    }

    /// <summary>
    /// Joins any number of criteria with And or Or. An empty group filters nothing out.
    /// </summary>
    [Serializable]
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands = new List<CriteriaOperator>(operands ?? new CriteriaOperator[0]);
        }

        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
            : this(type, operands == null ? null : operands.ToArray())
        {
        }

        public GroupOperatorType OperatorType { get; set; }

        public List<CriteriaOperator> Operands { get; private set; }

        /// <summary>
        /// Joins the non-null operands; a single one is returned as it is, none gives null. Operands
        /// that are groups of the same type are merged, so "a | b | c" is one group of three.
        /// </summary>
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            var list = new List<CriteriaOperator>();
            foreach (var operand in operands ?? new CriteriaOperator[0])
            {
                if (ReferenceEquals(operand, null))
                {
                    continue;
                }
                var group = operand as GroupOperator;
                if (group != null && group.OperatorType == type)
                {
                    list.AddRange(group.Operands);
                }
                else
                {
                    list.Add(operand);
                }
            }
            if (list.Count == 0)
            {
                return null;
            }
            return list.Count == 1 ? list[0] : new GroupOperator(type, list);
        }

        public override string ToString()
        {
            var separator = OperatorType == GroupOperatorType.And ? " And " : " Or ";
            return "(" + string.Join(separator, Operands.Select(ToOperandString)) + ")";
        }
    }
}