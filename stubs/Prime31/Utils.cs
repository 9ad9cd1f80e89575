// Stand-in for Prime31.Utils: logObject prints an object through Debug.Log, dictionaries and lists written out readably.
using System.Collections;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			StringBuilder text = new StringBuilder();
			Describe(text, obj);
			Debug.Log(text.ToString());
		}

		static void Describe(StringBuilder text, object obj)
		{
			if (obj == null || obj is string)
			{
				text.Append(obj ?? "null");
				return;
			}
			IDictionary dict = obj as IDictionary;
			IEnumerable list = obj as IEnumerable;
			if (dict == null && list == null)
			{
				text.Append(obj);
				return;
			}
			text.Append(dict != null ? "{ " : "[ ");
			IEnumerator items = dict != null ? dict.GetEnumerator() : list.GetEnumerator();	// a dictionary's gives DictionaryEntry
			for (bool first = true; items.MoveNext(); first = false)
			{
				if (!first)
					text.Append(", ");
				if (dict != null)
				{
					DictionaryEntry entry = (DictionaryEntry)items.Current;
					text.Append(entry.Key).Append(": ");
					Describe(text, entry.Value);
				}
				else
					Describe(text, items.Current);
			}
			text.Append(dict != null ? " }" : " ]");
		}
	}
}
