// Stand-in for the runtime of UnityScript (UnityScript.Lang.Array), which no registry serves: only
// what the scripts in src/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items;

		public Array(IEnumerable values)
		{
			items = values.Cast<object>().ToList();
		}

		public int length => items.Count;

		public object this[int index] => items[index];

		public void Push(object value)
		{
			items.Add(value);
		}

		// A typed array of the items, such as string[] for typeof(string).
		public System.Array ToBuiltin(Type type)
		{
			System.Array builtin = System.Array.CreateInstance(type, items.Count);
			System.Array.Copy(items.ToArray(), builtin, items.Count);
			return builtin;
		}
	}
}
