// Stand-in for the Unity engine: the UnityScript and Boo runtime helpers that the converted UnityScript code
// calls (UnityScript.Lang.Array, Extensions, UnityBuiltins, UnityRuntimeServices, Boo's RuntimeServices), and
// the UnityEngine.SocialPlatforms namespace that two files import.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	// UnityScript's untyped growing list.
	public class Array : CollectionBase, ICoercible
	{
		public Array() { }

		public static implicit operator Array(System.Array a)
		{
			Array result = new Array();
			foreach (object o in a) result.InnerList.Add(o);
			return result;
		}

		public int length { get { return InnerList.Count; } }

		// Setting past the end grows the list, as in UnityScript.
		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				while (InnerList.Count <= index) InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public void Add(object value) { InnerList.Add(value); }
		public int push(object value) { InnerList.Add(value); return InnerList.Count; }
		public void clear() { InnerList.Clear(); }
		public void Remove(object obj) { InnerList.Remove(obj); }

		public void Splice(int start, int deleteCount, params object[] items)
		{
			InnerList.RemoveRange(start, Math.Min(deleteCount, InnerList.Count - start));
			InnerList.InsertRange(start, items);
		}

		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, InnerList.Count);
			for (int i = 0; i < InnerList.Count; i++) result.SetValue(RuntimeServices.Coerce(InnerList[i], type), i);
			return result;
		}

		public object Coerce(Type toType)
		{
			if (toType.IsArray) return ToBuiltin(toType.GetElementType());
			return this;
		}

		public override string ToString()
		{
			string[] parts = new string[InnerList.Count];
			for (int i = 0; i < parts.Length; i++) parts[i] = InnerList[i] == null ? "null" : InnerList[i].ToString();
			return string.Join(",", parts);
		}
	}

	public static class Extensions
	{
		public static int get_length(this string s) { return s.Length; }
		public static int get_length(this System.Array a) { return a.Length; }
	}

	public class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}

	public class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			IEnumerable e = obj as IEnumerable;
			return e != null ? e.GetEnumerator() : new object[] { obj }.GetEnumerator();
		}

		// For value types changed while iterated; the engine's enumerables hold references, so nothing to do.
		public static void Update(IEnumerator e, object newValue) { }
	}
}

namespace Boo.Lang.Runtime
{
	public interface ICoercible
	{
		object Coerce(Type to);
	}

	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, rhs); }

		// Boo's ==: null-safe (asking the non-null side, so a destroyed engine object equals null), numbers
		// compared by value across types, arrays element by element, else Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null) return rhs.Equals(lhs);
			if (rhs == null) return lhs.Equals(rhs);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (lhs is double || lhs is float || rhs is double || rhs is float || lhs is decimal || rhs is decimal)
					return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				return Convert.ToInt64(lhs, CultureInfo.InvariantCulture) == Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
			}
			if (lhs is System.Array && rhs is System.Array) return op_Equality((System.Array)lhs, (System.Array)rhs);
			return lhs.Equals(rhs);
		}

		public static bool op_Equality(System.Array lhs, System.Array rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null || rhs == null || lhs.Length != rhs.Length) return false;
			for (int i = 0; i < lhs.Length; i++)
				if (!EqualityOperator(lhs.GetValue(i), rhs.GetValue(i))) return false;
			return true;
		}

		// Boo's conversion: the value itself if it fits, ICoercible, numeric conversion, a user-defined
		// implicit/explicit operator; else the value unchanged (the caller's cast then fails as in Boo).
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			ICoercible coercible = value as ICoercible;
			if (coercible != null) return coercible.Coerce(toType);
			if (IsNumber(value) && (toType.IsPrimitive || toType == typeof(decimal))) return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			foreach (Type t in new Type[] { toType, value.GetType() })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						return m.Invoke(null, new object[] { value });
			return value;
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }

		private static bool IsNumber(object o)
		{
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32:
				case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}
			return false;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Imported by two files and otherwise unused; a namespace needs a type to exist.
	public interface ILocalUser { }
}
