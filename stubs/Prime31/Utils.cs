// Stand-in for Prime31.Utils (logObject: logs an object's contents with Debug.Log).
using System.Collections;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			StringBuilder sb = new StringBuilder();
			Append(sb, obj);
			Debug.Log(sb.ToString());
		}

		static void Append(StringBuilder sb, object obj)
		{
			if (obj == null)
				sb.Append("null");
			else if (obj is string || obj.GetType().IsPrimitive || obj is System.Enum)
				sb.Append(obj);
			else if (obj is IDictionary)
			{
				sb.Append("{");
				string sep = "";
				foreach (DictionaryEntry e in (IDictionary)obj)
				{
					sb.Append(sep).Append(e.Key).Append(": ");
					Append(sb, e.Value);
					sep = ", ";
				}
				sb.Append("}");
			}
			else if (obj is IEnumerable)
			{
				sb.Append("[");
				string sep = "";
				foreach (object o in (IEnumerable)obj)
				{
					sb.Append(sep);
					Append(sb, o);
					sep = ", ";
				}
				sb.Append("]");
			}
			else
			{
				sb.Append(obj.GetType().Name).Append(" {");
				string sep = "";
				foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					sb.Append(sep).Append(f.Name).Append(": ");
					Append(sb, f.GetValue(obj));
					sep = ", ";
				}
				sb.Append("}");
			}
		}
	}
}
