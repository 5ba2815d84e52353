// A plain stand-in for the script runtime that compiled scripts call, written for this project's
// scripts; not the runtime itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items;

		public Array() { items = new List<object>(); }
		public Array(IEnumerable collection) { items = collection.Cast<object>().ToList(); }

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add(object value) { items.Add(value); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) { return ((IEnumerable)collection).GetEnumerator(); }
		// Writes a changed value back into the collection; the items here are objects, held by
		// reference, so there is nothing to write.
		public static void Update(IEnumerator enumerator, object newValue) { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// The values here already have the wanted type.
		public static object Coerce(object value, System.Type toType) { return value; }
	}
}
