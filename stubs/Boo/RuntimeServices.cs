// Stand-in for Boo.Lang.Runtime.RuntimeServices (the Boo runtime helpers that compiled UnityScript calls for
// dynamic operations): string concatenation, coercion, Boo equality and truthiness, unboxing.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs)
        {
            return string.Concat(lhs, rhs);
        }

        public static string op_Addition(string lhs, object rhs)
        {
            return string.Concat(lhs, ToText(rhs));
        }

        public static string op_Addition(object lhs, string rhs)
        {
            return string.Concat(ToText(lhs), rhs);
        }

        /// <summary>
        /// Numbers are formatted in the invariant culture here, while Boo's op_Addition
        /// concatenates through the object's own ToString in the current culture, so 1.5 reads
        /// "1.5" here but can read "1,5" in Boo.
        /// </summary>
        private static string ToText(object o)
        {
            return o == null ? string.Empty : Convert.ToString(o, CultureInfo.InvariantCulture);
        }

        // Converts value to toType: kept when already one; numbers and bools between each other; anything
        // to string; arrays and lists element by element to a typed array; else through a user-defined
        // implicit/explicit operator. Otherwise the value is handed back unchanged (the caller's cast fails).
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType == typeof(object) || toType.IsInstanceOfType(value))
            {
                return value;
            }
            if (toType == typeof(string))
            {
                return ToText(value);
            }
            Type target = Nullable.GetUnderlyingType(toType) ?? toType;
            if (IsNumericOrBool(target) && value is IConvertible && (IsNumericOrBool(value.GetType()) || value is string))
            {
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            if (target.IsEnum && value is IConvertible && IsNumericOrBool(value.GetType()))
            {
                return Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (target.IsArray && value is IEnumerable && !(value is string))
            {
                Type elementType = target.GetElementType();
                ArrayList items = new ArrayList();
                foreach (object item in (IEnumerable)value)
                {
                    items.Add(Coerce(item, elementType));
                }
                Array result = Array.CreateInstance(elementType, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    result.SetValue(items[i], i);
                }
                return result;
            }
            MethodInfo conversion = FindConversion(target, value.GetType(), target) ?? FindConversion(value.GetType(), value.GetType(), target);
            if (conversion != null)
            {
                return conversion.Invoke(null, new object[] { value });
            }
            return value;
        }

        private static MethodInfo FindConversion(Type declaring, Type from, Type to)
        {
            foreach (MethodInfo m in declaring.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
            {
                if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        private static bool IsNumericOrBool(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean:
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
            }
            return false;
        }

        private static bool IsNumeric(object o)
        {
            return o != null && !(o is bool) && IsNumericOrBool(o.GetType());
        }

        // Boo's ==: same reference; null against an object asks the object (a destroyed UnityEngine.Object
        // equals null); numbers by value across types; arrays item by item; else Equals either way.
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == rhs)
            {
                return true;
            }
            if (lhs == null)
            {
                return rhs.Equals(null);
            }
            if (rhs == null)
            {
                return lhs.Equals(null);
            }
            if (IsNumeric(lhs) && IsNumeric(rhs))
            {
                if (lhs is decimal || rhs is decimal)
                {
                    return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
                }
                if (lhs is float || lhs is double || rhs is float || rhs is double)
                {
                    return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
                }
                if (lhs is ulong || rhs is ulong)
                {
                    return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
                }
                return Convert.ToInt64(lhs, CultureInfo.InvariantCulture) == Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
            }
            Array la = lhs as Array;
            Array ra = rhs as Array;
            if (la != null && ra != null)
            {
                return op_Equality(la, ra);
            }
            return lhs.Equals(rhs) || rhs.Equals(lhs);
        }

        public static bool op_Equality(Array lhs, Array rhs)
        {
            if (lhs == rhs)
            {
                return true;
            }
            if (lhs == null || rhs == null || lhs.Length != rhs.Length)
            {
                return false;
            }
            for (int i = 0; i < lhs.Length; i++)
            {
                if (!EqualityOperator(lhs.GetValue(i), rhs.GetValue(i)))
                {
                    return false;
                }
            }
            return true;
        }

        // Boo/UnityScript truthiness: null, false, zero and the empty string are false; an object with an
        // implicit bool conversion (UnityEngine.Object: destroyed is false) answers through it; else true.
        public static bool ToBool(object value)
        {
            if (value == null)
            {
                return false;
            }
            if (value is bool)
            {
                return (bool)value;
            }
            string s = value as string;
            if (s != null)
            {
                return s.Length != 0;
            }
            if (IsNumeric(value))
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0.0;
            }
            MethodInfo conversion = FindConversion(value.GetType(), value.GetType(), typeof(bool));
            if (conversion != null)
            {
                return (bool)conversion.Invoke(null, new object[] { value });
            }
            return true;
        }

        public static int UnboxInt32(object value)
        {
            return value is int ? (int)value : Convert.ToInt32(Coerce(value, typeof(int)), CultureInfo.InvariantCulture);
        }

        public static float UnboxSingle(object value)
        {
            return value is float ? (float)value : Convert.ToSingle(Coerce(value, typeof(float)), CultureInfo.InvariantCulture);
        }

        public static double UnboxDouble(object value)
        {
            return value is double ? (double)value : Convert.ToDouble(Coerce(value, typeof(double)), CultureInfo.InvariantCulture);
        }

        public static bool UnboxBoolean(object value)
        {
            return value is bool ? (bool)value : Convert.ToBoolean(Coerce(value, typeof(bool)), CultureInfo.InvariantCulture);
        }
    }
}
