// Stand-in for Unity's UnityScript and Boo runtime: the few helpers that the converted scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public class List<T> : System.Collections.Generic.List<T> { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, type);
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>
	/// Indexer only, unlike UnityScript's Array, which also offers length and Push.
	/// </summary>
	public class Array : IEnumerable
	{
		readonly System.Collections.Generic.List<object> items;
		public Array(params object[] values) { items = new System.Collections.Generic.List<object>(values); }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityRuntimeServices
	{
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();
		public static IEnumerator GetEnumerator(object value)
		{
			if (value == null) return EmptyEnumerator;
			if (value is IEnumerable e) return e.GetEnumerator();
			return EmptyEnumerator;
		}
	}
}
