// Stand-in for DevExpress XPO criteria (not served by any registry): the criteria language the code writes
// ("A = ?", "B.C <> 'x'", "... AND ..."), parsed and evaluated against objects.
using System.Globalization;
using System.Text.RegularExpressions;
using DevExpress.Xpo;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        static readonly Regex Term = new Regex(@"^\s*([A-Za-z_][\w.]*)\s*(=|<>|!=)\s*(\?|'(?:[^']|'')*'|-?\d+(?:\.\d+)?|true|false|null)\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// XPO's Parse reads the whole criteria language, with OR, ordering comparisons, functions
        /// and parentheses. This stub accepts only AND-joined terms made of a dotted member, =,
        /// &lt;&gt; or != and one value, and throws ArgumentException for anything else.
        /// </summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            parameters ??= new object[] { null };
            var terms = new List<BinaryOperator>();
            int next = 0;
            foreach (var part in Regex.Split(criteria, @"\s+and\s+", RegexOptions.IgnoreCase))
            {
                var m = Term.Match(part);
                if (!m.Success) throw new ArgumentException($"Criteria not supported: {criteria}");
                string token = m.Groups[3].Value;
                object value = token switch
                {
                    "?" => parameters[next++],
                    _ when token.StartsWith("'") => token[1..^1].Replace("''", "'"),
                    _ when token.Equals("true", StringComparison.OrdinalIgnoreCase) => true,
                    _ when token.Equals("false", StringComparison.OrdinalIgnoreCase) => false,
                    _ when token.Equals("null", StringComparison.OrdinalIgnoreCase) => null,
                    _ => decimal.Parse(token, CultureInfo.InvariantCulture),
                };
                terms.Add(new BinaryOperator(m.Groups[1].Value, value) { notEqual = m.Groups[2].Value != "=" });
            }
            return terms.Count == 1 ? terms[0] : new GroupOperator(terms);
        }

        internal abstract bool Fit(object obj);

        internal static object ReadPath(object obj, string path)
        {
            foreach (var name in path.Split('.'))
            {
                if (obj == null) return null;
                var type = obj.GetType();
                var prop = type.GetProperty(name);
                obj = prop != null ? prop.GetValue(obj) : type.GetField(name)?.GetValue(obj) ?? throw new ArgumentException($"{type.Name} has no member {name}");
            }
            return obj;
        }

        internal static bool AreEqual(object left, object right)
        {
            if (left is XPLiteObject l && right is not XPLiteObject) left = l.KeyValue;
            if (right is XPLiteObject r && left is not XPLiteObject) right = r.KeyValue;
            if (left == null || right == null) return left == null && right == null;
            if (left is Enum) left = Convert.ToInt64(left);
            if (right is Enum) right = Convert.ToInt64(right);
            if (left is bool lb && right is not bool) return lb == (Convert.ToDecimal(right) != 0);
            if (right is bool rb && left is not bool) return rb == (Convert.ToDecimal(left) != 0);
            if (IsNumber(left) && IsNumber(right)) return Convert.ToDecimal(left) == Convert.ToDecimal(right);
            if (left is string ls && right is string rs) return string.Equals(ls.TrimEnd(), rs.TrimEnd(), StringComparison.OrdinalIgnoreCase);
            if (left is Guid && right is string gs) return Guid.TryParse(gs, out var g) && g.Equals(left);
            if (right is Guid && left is string gl) return Guid.TryParse(gl, out var g2) && g2.Equals(right);
            return left.Equals(right);
        }

        static bool IsNumber(object v) => v is int or long or short or byte or decimal or double or float or uint or ulong or ushort or sbyte;
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        internal override bool Fit(object obj) => throw new NotSupportedException("A value is not a condition");
    }

    public class BinaryOperator : CriteriaOperator
    {
        readonly string property;
        readonly object value;
        internal bool notEqual;

        public BinaryOperator(string propertyName, object value)
        {
            property = propertyName;
            this.value = value;
        }

        /// <summary>
        /// XPO's BinaryOperator also takes an operator type. Here every operator is an equality
        /// test, negated only when Parse saw &lt;&gt; or !=.
        /// </summary>
        internal override bool Fit(object obj) => AreEqual(ReadPath(obj, property), value) != notEqual;
    }

    public class GroupOperator : CriteriaOperator
    {
        readonly List<BinaryOperator> operands;
        internal GroupOperator(List<BinaryOperator> operands) { this.operands = operands; }
        internal override bool Fit(object obj) => operands.All(o => o.Fit(obj));
    }
}
