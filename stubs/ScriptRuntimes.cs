// Stand-ins for the two script runtimes JetController calls: UnityScript's Array and Boo's
// RuntimeServices. No registry serves either; written for this project from its callers.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    // A growable list. Reading past either end gives null, and writing past the end grows it.
    public class Array : CollectionBase
    {
        public Array() { }

        public Array(int length)
        {
            for (int i = 0; i < length; i++) InnerList.Add(null);
        }

        public int length { get { return Count; } }

        public object this[int index]
        {
            get { return index >= 0 && index < Count ? InnerList[index] : null; }
            set
            {
                while (Count <= index) InnerList.Add(null);
                InnerList[index] = value;
            }
        }

        public int Push(object value)
        {
            InnerList.Add(value);
            return Count;
        }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Numbers compare by value whatever their types; anything else by Equals.
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == null && rhs == null;
            if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            return lhs.Equals(rhs);
        }

        static bool IsNumber(object o)
        {
            return o is int || o is long || o is short || o is byte || o is float || o is double || o is decimal || o is uint;
        }

        public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
        public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
        public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }

        // The value as the type asked for: null stays null, a value of that type is kept, and a
        // convertible value is converted; anything else cannot be cast.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
            throw new InvalidCastException("Cannot cast from '" + value.GetType() + "' to '" + toType + "'.");
        }
    }
}
