// Stand-in for Odysseus.EL.Tree.Impl (an expression language library that no registry serves): the
// parser of "${...}" expressions and the nodes that evaluate them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Javax.EL;

namespace Odysseus.EL.Tree.Impl
{
    /// <summary>
    /// Reads one "${expr}" (or plain text, which is a literal). Precedence, lowest first:
    /// or ||, and &amp;&amp;, == != eq ne, &lt; &gt; &lt;= &gt;= lt gt le ge, + -, * / div % mod, then not ! and -.
    /// </summary>
    internal class Parser
    {
        private readonly string _text;
        private readonly bool _varargs;
        private int _pos;

        public Parser(string text, bool varargs)
        {
            _text = text;
            _varargs = varargs;
        }

        /// <summary>
        /// Only a text that is wholly one "${...}" expression is parsed; Odysseus.EL also accepts
        /// text mixed with expressions and "#{...}" deferred expressions, which here give an error
        /// or a plain literal.
        /// </summary>
        public Node Parse()
        {
            if (!_text.StartsWith("${", StringComparison.Ordinal))
            {
                if (_text.Contains("${"))
                {
                    throw Error("text mixed with an expression is not supported");
                }
                return new Literal(_text);
            }
            _pos = 2;
            var tree = ParseOr();
            if (!Take("}"))
            {
                throw Error("'}' expected");
            }
            SkipSpace();
            if (_pos != _text.Length)
            {
                throw Error("text after the expression");
            }
            return tree;
        }

        private Node ParseOr()
        {
            var left = ParseAnd();
            while (Take("||") || TakeWord("or"))
            {
                left = new Binary("or", left, ParseAnd());
            }
            return left;
        }

        private Node ParseAnd()
        {
            var left = ParseEquality();
            while (Take("&&") || TakeWord("and"))
            {
                left = new Binary("and", left, ParseEquality());
            }
            return left;
        }

        private Node ParseEquality()
        {
            var left = ParseRelational();
            while (true)
            {
                if (Take("==") || TakeWord("eq")) left = new Binary("==", left, ParseRelational());
                else if (Take("!=") || TakeWord("ne")) left = new Binary("!=", left, ParseRelational());
                else return left;
            }
        }

        private Node ParseRelational()
        {
            var left = ParseAdditive();
            while (true)
            {
                if (Take("<=") || TakeWord("le")) left = new Binary("<=", left, ParseAdditive());
                else if (Take(">=") || TakeWord("ge")) left = new Binary(">=", left, ParseAdditive());
                else if (Take("<") || TakeWord("lt")) left = new Binary("<", left, ParseAdditive());
                else if (Take(">") || TakeWord("gt")) left = new Binary(">", left, ParseAdditive());
                else return left;
            }
        }

        private Node ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (Take("+")) left = new Binary("+", left, ParseMultiplicative());
                else if (Take("-")) left = new Binary("-", left, ParseMultiplicative());
                else return left;
            }
        }

        private Node ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (Take("*")) left = new Binary("*", left, ParseUnary());
                else if (Take("/") || TakeWord("div")) left = new Binary("/", left, ParseUnary());
                else if (Take("%") || TakeWord("mod")) left = new Binary("%", left, ParseUnary());
                else return left;
            }
        }

        private Node ParseUnary()
        {
            if (Take("!") || TakeWord("not")) return new Unary("not", ParseUnary());
            if (Take("-")) return new Unary("-", ParseUnary());
            return ParsePrimary();
        }

        /// <summary>
        /// There is no property or index access (a.b, a[b]), no ?: conditional and no empty or
        /// instanceof operator, all of which Odysseus.EL parses; such text ends in a parse error
        /// here.
        /// </summary>
        private Node ParsePrimary()
        {
            SkipSpace();
            if (_pos >= _text.Length)
            {
                throw Error("unexpected end");
            }
            char c = _text[_pos];
            if (Take("("))
            {
                var inner = ParseOr();
                if (!Take(")")) throw Error("')' expected");
                return inner;
            }
            if (c == '\'' || c == '"')
            {
                return new Literal(ReadString(c));
            }
            if (char.IsDigit(c))
            {
                return new Literal(ReadNumber());
            }
            if (!IsIdentifierStart(c))
            {
                throw Error(string.Format("unexpected '{0}'", c));
            }
            string name = ReadIdentifier();
            switch (name)
            {
                case "true": return new Literal(true);
                case "false": return new Literal(false);
                case "null": return new Literal(null);
            }
            string prefix = null;
            int afterName = _pos;
            if (Take(":"))
            {
                SkipSpace();
                if (_pos < _text.Length && IsIdentifierStart(_text[_pos]))
                {
                    prefix = name;
                    name = ReadIdentifier();
                }
                else
                {
                    _pos = afterName;
                }
            }
            if (Take("("))
            {
                var args = new List<Node>();
                if (!Take(")"))
                {
                    do
                    {
                        args.Add(ParseOr());
                    } while (Take(","));
                    if (!Take(")")) throw Error("')' expected");
                }
                return new Function(prefix, name, args, _varargs);
            }
            if (prefix != null)
            {
                throw Error("'(' expected");
            }
            return new Variable(name);
        }

        private string ReadString(char quote)
        {
            var sb = new StringBuilder();
            for (_pos++; _pos < _text.Length; _pos++)
            {
                char c = _text[_pos];
                if (c == quote)
                {
                    _pos++;
                    return sb.ToString();
                }
                // Only \\, \' and \" are escapes; any other backslash stays as it is.
                if (c == '\\' && _pos + 1 < _text.Length && "\\'\"".IndexOf(_text[_pos + 1]) >= 0)
                {
                    c = _text[++_pos];
                }
                sb.Append(c);
            }
            throw Error("unterminated string");
        }

        private object ReadNumber()
        {
            int start = _pos;
            while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
            {
                _pos++;
            }
            if (_pos < _text.Length && (_text[_pos] == 'e' || _text[_pos] == 'E'))
            {
                _pos++;
                if (_pos < _text.Length && (_text[_pos] == '+' || _text[_pos] == '-')) _pos++;
                while (_pos < _text.Length && char.IsDigit(_text[_pos])) _pos++;
            }
            string number = _text.Substring(start, _pos - start);
            if (number.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0)
            {
                return double.Parse(number, CultureInfo.InvariantCulture);
            }
            return long.Parse(number, CultureInfo.InvariantCulture);
        }

        private string ReadIdentifier()
        {
            int start = _pos;
            while (_pos < _text.Length && IsIdentifierPart(_text[_pos]))
            {
                _pos++;
            }
            return _text.Substring(start, _pos - start);
        }

        private static bool IsIdentifierStart(char c) => char.IsLetter(c) || c == '_' || c == '$';

        private static bool IsIdentifierPart(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';

        private void SkipSpace()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
            {
                _pos++;
            }
        }

        private bool Take(string symbol)
        {
            SkipSpace();
            if (string.CompareOrdinal(_text, _pos, symbol, 0, symbol.Length) == 0)
            {
                _pos += symbol.Length;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A keyword operator counts only as a whole word, so "order" is not "or".
        /// </summary>
        private bool TakeWord(string word)
        {
            SkipSpace();
            int end = _pos + word.Length;
            if (string.CompareOrdinal(_text, _pos, word, 0, word.Length) == 0
                && (end >= _text.Length || !IsIdentifierPart(_text[end])))
            {
                _pos = end;
                return true;
            }
            return false;
        }

        private ELException Error(string message)
        {
            return new ELException(string.Format("Error parsing '{0}' at {1}: {2}", _text, _pos, message));
        }
    }

    internal class Literal : Node
    {
        private readonly object _value;

        public Literal(object value)
        {
            _value = value;
        }

        public override object Eval(Evaluation evaluation) => _value;
    }

    internal class Variable : Node
    {
        private readonly string _name;

        public Variable(string name)
        {
            _name = name;
        }

        public override object Eval(Evaluation evaluation)
        {
            var expression = evaluation.Context.GetVariable(_name);
            if (expression == null)
            {
                throw new ELException(string.Format("Cannot resolve identifier '{0}'", _name));
            }
            return expression.getValue(evaluation.Context);
        }
    }

    internal class Unary : Node
    {
        private readonly string _op;
        private readonly Node _operand;

        public Unary(string op, Node operand)
        {
            _op = op;
            _operand = operand;
        }

        public override object Eval(Evaluation e)
        {
            object value = _operand.Eval(e);
            if (_op == "not") return !e.ToBool(value);
            if (Evaluation.IsFloating(value, null)) return -e.ToDouble(value);
            return -e.ToLong(value);
        }
    }

    internal class Binary : Node
    {
        private readonly string _op;
        private readonly Node _left;
        private readonly Node _right;

        public Binary(string op, Node left, Node right)
        {
            _op = op;
            _left = left;
            _right = right;
        }

        public override object Eval(Evaluation e)
        {
            // and/or look at the right side only when the left does not decide.
            if (_op == "and") return e.ToBool(_left.Eval(e)) && e.ToBool(_right.Eval(e));
            if (_op == "or") return e.ToBool(_left.Eval(e)) || e.ToBool(_right.Eval(e));

            object a = _left.Eval(e);
            object b = _right.Eval(e);
            switch (_op)
            {
                case "==": return AreEqual(e, a, b);
                case "!=": return !AreEqual(e, a, b);
                case "<": return Compare(e, a, b) < 0;
                case ">": return Compare(e, a, b) > 0;
                case "<=": return Compare(e, a, b) <= 0;
                case ">=": return Compare(e, a, b) >= 0;
                // Two null sides give 0.0 / 0.0, which is NaN; EL gives the long 0 in that case.
                case "/": return e.ToDouble(a) / e.ToDouble(b);
            }
            if (Evaluation.IsFloating(a, b))
            {
                double x = e.ToDouble(a), y = e.ToDouble(b);
                switch (_op)
                {
                    case "+": return x + y;
                    case "-": return x - y;
                    case "*": return x * y;
                    default: return x % y;
                }
            }
            long m = e.ToLong(a), n = e.ToLong(b);
            switch (_op)
            {
                case "+": return m + n;
                case "-": return m - n;
                case "*": return m * n;
                // Two null sides give 0 % 0, which throws DivideByZeroException; EL gives the long
                // 0 in that case.
                default: return m % n;
            }
        }

        private static bool AreEqual(Evaluation e, object a, object b)
        {
            if (a == null || b == null) return a == b;
            if (Evaluation.IsNumber(a) || Evaluation.IsNumber(b))
            {
                return Evaluation.IsFloating(a, b) ? e.ToDouble(a) == e.ToDouble(b) : e.ToLong(a) == e.ToLong(b);
            }
            if (a is bool || b is bool) return e.ToBool(a) == e.ToBool(b);
            if (a is string || b is string) return e.ToText(a) == e.ToText(b);
            return a.Equals(b);
        }

        /// <summary>
        /// A null side is coerced to 0 or "", so null &lt; 1 gives true, and two nulls throw; EL
        /// gives false when one side is null, and for two nulls true with &lt;= and &gt;= and false
        /// with &lt; and &gt;.
        /// </summary>
        private static int Compare(Evaluation e, object a, object b)
        {
            if (Evaluation.IsNumber(a) || Evaluation.IsNumber(b))
            {
                return Evaluation.IsFloating(a, b) ? e.ToDouble(a).CompareTo(e.ToDouble(b)) : e.ToLong(a).CompareTo(e.ToLong(b));
            }
            if (a is string || b is string) return string.CompareOrdinal(e.ToText(a), e.ToText(b));
            if (a is IComparable) return ((IComparable)a).CompareTo(b);
            throw new ELException(string.Format("Cannot compare {0} and {1}", a, b));
        }
    }

    internal class Function : Node
    {
        private readonly string _prefix;
        private readonly string _name;
        private readonly List<Node> _args;
        private readonly bool _varargs;

        public Function(string prefix, string name, List<Node> args, bool varargs)
        {
            _prefix = prefix;
            _name = name;
            _args = args;
            _varargs = varargs;
        }

        public override object Eval(Evaluation e)
        {
            MethodInfo method = e.Context.GetFunction(_prefix, _name);
            if (method == null)
            {
                throw new ELException(string.Format("Function '{0}' is not mapped", _name));
            }
            var parameters = method.GetParameters();
            int last = parameters.Length - 1;
            // With VARARGS, the arguments from a params parameter on are packed into its array.
            bool packed = _varargs && last >= 0 && parameters[last].IsDefined(typeof(ParamArrayAttribute), false);
            int fixedCount = packed ? last : parameters.Length;
            if (_args.Count < fixedCount || (!packed && _args.Count != parameters.Length))
            {
                throw new ELException(string.Format("Function '{0}' takes {1} arguments, not {2}", _name, parameters.Length, _args.Count));
            }

            var values = new object[parameters.Length];
            for (int i = 0; i < fixedCount; i++)
            {
                values[i] = e.Converter.convert(_args[i].Eval(e), parameters[i].ParameterType);
            }
            if (packed)
            {
                Type elementType = parameters[last].ParameterType.GetElementType();
                var array = Array.CreateInstance(elementType, _args.Count - fixedCount);
                for (int i = fixedCount; i < _args.Count; i++)
                {
                    array.SetValue(e.Converter.convert(_args[i].Eval(e), elementType), i - fixedCount);
                }
                values[last] = array;
            }
            try
            {
                return method.Invoke(null, values);
            }
            catch (TargetInvocationException ex)
            {
                throw new ELException(string.Format("Function '{0}' failed", _name), ex.InnerException);
            }
        }
    }
}
