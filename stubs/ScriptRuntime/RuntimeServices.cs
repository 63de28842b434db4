// Stand-in for Boo.Lang.Runtime.RuntimeServices (the Boo runtime's late-bound operators): op_Addition as the
// converted UnityScript calls it, a string on either side concatenates, two numbers add.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs)
        {
            return lhs + rhs;
        }

        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }

        public static string op_Addition(object lhs, string rhs)
        {
            return lhs + rhs;
        }

        /// <summary>
        /// Only strings and built-in numeric types are handled here, so operands of any other type,
        /// such as two Vector3 values, throw InvalidOperationException. The Boo runtime instead
        /// looks for the operands' own op_Addition operator.
        /// </summary>
        public static object op_Addition(object lhs, object rhs)
        {
            if (lhs is string || rhs is string)
            {
                return string.Concat(lhs, rhs);
            }
            if (lhs == null || rhs == null)
            {
                throw new ArgumentNullException(lhs == null ? "lhs" : "rhs");
            }
            TypeCode a = Type.GetTypeCode(lhs.GetType());
            TypeCode b = Type.GetTypeCode(rhs.GetType());
            if (!IsNumber(a) || !IsNumber(b))
            {
                throw new InvalidOperationException("Operator '+' cannot be used with " + lhs.GetType() + " and " + rhs.GetType());
            }
            if (a == TypeCode.Decimal || b == TypeCode.Decimal)
            {
                return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) + Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
            }
            if (a == TypeCode.Double || b == TypeCode.Double)
            {
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) + Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            }
            if (a == TypeCode.Single || b == TypeCode.Single)
            {
                return Convert.ToSingle(lhs, CultureInfo.InvariantCulture) + Convert.ToSingle(rhs, CultureInfo.InvariantCulture);
            }
            if (a == TypeCode.UInt64 || b == TypeCode.UInt64)
            {
                return Convert.ToUInt64(lhs, CultureInfo.InvariantCulture) + Convert.ToUInt64(rhs, CultureInfo.InvariantCulture);
            }
            if (a == TypeCode.Int64 || b == TypeCode.Int64 || a == TypeCode.UInt32 || b == TypeCode.UInt32)
            {
                return Convert.ToInt64(lhs, CultureInfo.InvariantCulture) + Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
            }
            return Convert.ToInt32(lhs, CultureInfo.InvariantCulture) + Convert.ToInt32(rhs, CultureInfo.InvariantCulture);
        }

        private static bool IsNumber(TypeCode code)
        {
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }
    }
}
