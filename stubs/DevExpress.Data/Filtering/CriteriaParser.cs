// Stands in for DevExpress.Data (not available): the reader of the criteria text language behind
// CriteriaOperator.Parse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Thrown when a criteria string can't be read; the message names the position.
    /// </summary>
    [Serializable]
    public class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Recursive descent over the criteria text. Precedence, loosest first: Or, And, Not,
    /// comparisons (= &lt;&gt; &lt; &gt; &lt;= &gt;= Like, Is [Not] Null, [Not] In, [Not] Between),
    /// + -, * / %, unary minus, then terms: (..), [Property], bare names, ?, 'text', 'c'c, #date#,
    /// {guid}, numbers (suffixes L m f), True, False, null and function calls.
    /// </summary>
    internal class CriteriaParser
    {
        private readonly string _text;
        private readonly object[] _parameters;
        private int _position;
        private int _parameterIndex;

        public CriteriaParser(string text, object[] parameters)
        {
            _text = text;
            _parameters = parameters ?? new object[0];
        }

        public CriteriaOperator ParseAll()
        {
            var result = ParseOr();
            SkipBlanks();
            if (_position < _text.Length)
            {
                throw Error("unexpected '" + _text.Substring(_position) + "'");
            }
            return result;
        }

        private CriteriaOperator ParseOr()
        {
            var operands = new List<CriteriaOperator> { ParseAnd() };
            while (TryKeyword("Or") || TrySymbol("||"))
            {
                operands.Add(ParseAnd());
            }
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands);
        }

        private CriteriaOperator ParseAnd()
        {
            var operands = new List<CriteriaOperator> { ParseNot() };
            while (TryKeyword("And") || TrySymbol("&&"))
            {
                operands.Add(ParseNot());
            }
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands);
        }

        private CriteriaOperator ParseNot()
        {
            if (TryKeyword("Not") || TrySymbolNotFollowedBy("!", '='))
            {
                return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            }
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            var left = ParseAdditive();

            if (TryKeyword("Is"))
            {
                var negate = TryKeyword("Not");
                Expect(TryKeyword("Null"), "Null");
                CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return negate ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }

            var start = _position;
            var not = TryKeyword("Not");
            if (TryKeyword("In"))
            {
                Expect(TrySymbol("("), "(");
                var operands = new List<CriteriaOperator>();
                if (!TrySymbol(")"))
                {
                    do
                    {
                        operands.Add(ParseAdditive());
                    }
                    while (TrySymbol(","));
                    Expect(TrySymbol(")"), ")");
                }
                CriteriaOperator inOperator = new InOperator(left, operands.ToArray());
                return not ? new UnaryOperator(UnaryOperatorType.Not, inOperator) : inOperator;
            }
            if (TryKeyword("Between"))
            {
                Expect(TrySymbol("("), "(");
                var begin = ParseAdditive();
                Expect(TrySymbol(","), ",");
                var end = ParseAdditive();
                Expect(TrySymbol(")"), ")");
                CriteriaOperator between = new BetweenOperator(left, begin, end);
                return not ? new UnaryOperator(UnaryOperatorType.Not, between) : between;
            }
            if (TryKeyword("Like"))
            {
                CriteriaOperator like = new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Like);
                return not ? new UnaryOperator(UnaryOperatorType.Not, like) : like;
            }
            if (not)
            {
                _position = start;
                return left;
            }

            BinaryOperatorType type;
            if (TrySymbol("==") || TrySymbol("="))
                type = BinaryOperatorType.Equal;
            else if (TrySymbol("<>") || TrySymbol("!="))
                type = BinaryOperatorType.NotEqual;
            else if (TrySymbol("<="))
                type = BinaryOperatorType.LessOrEqual;
            else if (TrySymbol(">="))
                type = BinaryOperatorType.GreaterOrEqual;
            else if (TrySymbol("<"))
                type = BinaryOperatorType.Less;
            else if (TrySymbol(">"))
                type = BinaryOperatorType.Greater;
            else
                return left;

            return new BinaryOperator(left, ParseAdditive(), type);
        }

        private CriteriaOperator ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (TrySymbol("+"))
                    left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Plus);
                else if (TrySymbol("-"))
                    left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.Minus);
                else if (TrySymbolNotFollowedBy("|", '|'))
                    left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.BitwiseOr);
                else if (TrySymbol("^"))
                    left = new BinaryOperator(left, ParseMultiplicative(), BinaryOperatorType.BitwiseXor);
                else
                    return left;
            }
        }

        private CriteriaOperator ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (TrySymbol("*"))
                    left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Multiply);
                else if (TrySymbol("/"))
                    left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Divide);
                else if (TrySymbol("%"))
                    left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.Modulo);
                else if (TrySymbolNotFollowedBy("&", '&'))
                    left = new BinaryOperator(left, ParseUnary(), BinaryOperatorType.BitwiseAnd);
                else
                    return left;
            }
        }

        private CriteriaOperator ParseUnary()
        {
            SkipBlanks();
            if (TrySymbol("-"))
            {
                var operand = ParseUnary();
                var value = operand as ConstantValue;
                if (value != null && value.Value != null && IsNumber(value.Value))
                {
                    return new ConstantValue(Negate(value.Value));
                }
                return new UnaryOperator(UnaryOperatorType.Minus, operand);
            }
            if (TrySymbol("+"))
            {
                return new UnaryOperator(UnaryOperatorType.Plus, ParseUnary());
            }
            if (TrySymbol("~"))
            {
                return new UnaryOperator(UnaryOperatorType.BitwiseNot, ParseUnary());
            }
            return ParsePrimary();
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipBlanks();
            if (_position >= _text.Length)
            {
                throw Error("an operand is missing");
            }

            var c = _text[_position];
            if (c == '(')
            {
                _position++;
                var inner = ParseOr();
                Expect(TrySymbol(")"), ")");
                return inner;
            }
            if (c == '[')
            {
                var end = _text.IndexOf(']', _position);
                if (end < 0)
                {
                    throw Error("']' is missing");
                }
                var name = _text.Substring(_position + 1, end - _position - 1).Trim();
                _position = end + 1;
                return new OperandProperty(name);
            }
            if (c == '?')
            {
                _position++;
                if (_parameterIndex >= _parameters.Length)
                {
                    throw Error("no parameter is given for '?' number " + (_parameterIndex + 1));
                }
                return new OperandValue(_parameters[_parameterIndex++]);
            }
            if (c == '\'')
            {
                var text = ReadString();
                if (text.Length == 1 && _position < _text.Length && _text[_position] == 'c'
                    && (_position + 1 == _text.Length || !char.IsLetterOrDigit(_text[_position + 1])))
                {
                    _position++;
                    return new ConstantValue(text[0]);
                }
                return new ConstantValue(text);
            }
            if (c == '#')
            {
                var end = _text.IndexOf('#', _position + 1);
                if (end < 0)
                {
                    throw Error("closing '#' is missing");
                }
                var dateText = _text.Substring(_position + 1, end - _position - 1).Trim();
                _position = end + 1;
                DateTime date;
                if (!DateTime.TryParse(dateText, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    throw Error("'" + dateText + "' is no date");
                }
                return new ConstantValue(date);
            }
            if (c == '{')
            {
                var end = _text.IndexOf('}', _position);
                if (end < 0)
                {
                    throw Error("'}' is missing");
                }
                var guidText = _text.Substring(_position + 1, end - _position - 1);
                _position = end + 1;
                Guid guid;
                if (!Guid.TryParse(guidText, out guid))
                {
                    throw Error("'" + guidText + "' is no Guid");
                }
                return new ConstantValue(guid);
            }
            if (char.IsDigit(c) || (c == '.' && _position + 1 < _text.Length && char.IsDigit(_text[_position + 1])))
            {
                return new ConstantValue(ReadNumber());
            }
            if (char.IsLetter(c) || c == '_')
            {
                var name = ReadName();
                if (string.Equals(name, "True", StringComparison.OrdinalIgnoreCase))
                    return new ConstantValue(true);
                if (string.Equals(name, "False", StringComparison.OrdinalIgnoreCase))
                    return new ConstantValue(false);
                if (string.Equals(name, "null", StringComparison.OrdinalIgnoreCase))
                    return new ConstantValue(null);

                if (TrySymbol("("))
                {
                    var arguments = new List<CriteriaOperator>();
                    if (!TrySymbol(")"))
                    {
                        do
                        {
                            arguments.Add(ParseOr());
                        }
                        while (TrySymbol(","));
                        Expect(TrySymbol(")"), ")");
                    }
                    return CreateFunction(name, arguments);
                }
                return new OperandProperty(name);
            }
            throw Error("unexpected '" + c + "'");
        }

        private CriteriaOperator CreateFunction(string name, List<CriteriaOperator> arguments)
        {
            if (string.Equals(name, "IsNull", StringComparison.OrdinalIgnoreCase) && arguments.Count == 1)
            {
                return new UnaryOperator(UnaryOperatorType.IsNull, arguments[0]);
            }
            FunctionOperatorType type;
            if (!Enum.TryParse(name, true, out type) || char.IsDigit(name[0]))
            {
                throw Error("unknown function '" + name + "'");
            }
            return new FunctionOperator(type, arguments.ToArray());
        }

        private string ReadString()
        {
            var builder = new StringBuilder();
            _position++;
            while (true)
            {
                if (_position >= _text.Length)
                {
                    throw Error("closing quote is missing");
                }
                var c = _text[_position++];
                if (c == '\'')
                {
                    if (_position < _text.Length && _text[_position] == '\'')
                    {
                        builder.Append('\'');
                        _position++;
                        continue;
                    }
                    break;
                }
                builder.Append(c);
            }
            return builder.ToString();
        }

        private object ReadNumber()
        {
            var start = _position;
            while (_position < _text.Length && (char.IsDigit(_text[_position]) || _text[_position] == '.'))
            {
                _position++;
            }
            if (_position < _text.Length && (_text[_position] == 'e' || _text[_position] == 'E'))
            {
                _position++;
                if (_position < _text.Length && (_text[_position] == '+' || _text[_position] == '-'))
                {
                    _position++;
                }
                while (_position < _text.Length && char.IsDigit(_text[_position]))
                {
                    _position++;
                }
            }
            var number = _text.Substring(start, _position - start);
            var suffix = _position < _text.Length ? char.ToLowerInvariant(_text[_position]) : '\0';
            try
            {
                switch (suffix)
                {
                    case 'm':
                        _position++;
                        return decimal.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                    case 'f':
                        _position++;
                        return float.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                    case 'l':
                        _position++;
                        return long.Parse(number, NumberStyles.Integer, CultureInfo.InvariantCulture);
                }
                if (number.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0)
                {
                    return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                int intValue;
                if (int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
                {
                    return intValue;
                }
                return long.Parse(number, NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw Error("'" + number + "' is no number");
            }
            catch (OverflowException)
            {
                throw Error("'" + number + "' is too large");
            }
        }

        private string ReadName()
        {
            var start = _position;
            while (_position < _text.Length && (char.IsLetterOrDigit(_text[_position]) || _text[_position] == '_' || _text[_position] == '.'))
            {
                _position++;
            }
            return _text.Substring(start, _position - start);
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is double || value is decimal || value is float;
        }

        private static object Negate(object value)
        {
            switch (value)
            {
                case int i: return -i;
                case long l: return -l;
                case double d: return -d;
                case decimal m: return -m;
                default: return -(float)value;
            }
        }

        private void SkipBlanks()
        {
            while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
            {
                _position++;
            }
        }

        private bool TrySymbol(string symbol)
        {
            SkipBlanks();
            if (string.CompareOrdinal(_text, _position, symbol, 0, symbol.Length) == 0)
            {
                _position += symbol.Length;
                return true;
            }
            return false;
        }

        private bool TrySymbolNotFollowedBy(string symbol, char next)
        {
            SkipBlanks();
            var after = _position + symbol.Length;
            if (after < _text.Length && _text[after] == next)
            {
                return false;
            }
            return TrySymbol(symbol);
        }

        /// <summary>
        /// Takes a keyword, case-insensitive, only when it stands as a whole word.
        /// </summary>
        private bool TryKeyword(string keyword)
        {
            SkipBlanks();
            if (_position + keyword.Length > _text.Length
                || string.Compare(_text, _position, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }
            var after = _position + keyword.Length;
            if (after < _text.Length && (char.IsLetterOrDigit(_text[after]) || _text[after] == '_'))
            {
                return false;
            }
            _position = after;
            return true;
        }

        private void Expect(bool found, string what)
        {
            if (!found)
            {
                throw Error("'" + what + "' expected");
            }
        }

        private CriteriaParserException Error(string problem)
        {
            return new CriteriaParserException("Criteria '" + _text + "' at " + _position + ": " + problem + ".");
        }
    }
}
