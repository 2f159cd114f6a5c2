// Stand-in for the SimpleJSON parser: JSON.Parse and JSONNode with the members the scripts call.
// A small recursive parser; a missing key or index gives an empty node (AsInt 0, AsBool false).
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly string value;
		readonly List<JSONNode> items = new List<JSONNode>();
		readonly Dictionary<string, JSONNode> fields = new Dictionary<string, JSONNode>();

		internal JSONNode(string value = null) { this.value = value; }

		/// <summary>
		/// Get only in this stub, unlike SimpleJSON, whose indexers can also set and add members.
		/// </summary>
		public JSONNode this[string key]
		{
			get { return fields.TryGetValue(key, out JSONNode n) ? n : new JSONNode(); }
		}

		/// <summary>
		/// On an object node this stub always gives an empty node, since members sit in fields;
		/// SimpleJSON's JSONObject gives its values by position.
		/// </summary>
		public JSONNode this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); }
		}

		public int Count { get { return fields.Count > 0 ? fields.Count : items.Count; } }

		public float AsFloat
		{
			get { return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0; }
		}

		public int AsInt { get { return (int)AsFloat; } }

		/// <summary>
		/// Text that is neither true nor false counts as true here only when it is a nonzero
		/// number, so "yes" gives false; SimpleJSON treats any non-empty value as true.
		/// </summary>
		public bool AsBool
		{
			get { return bool.TryParse(value, out bool b) ? b : AsInt != 0; }
		}

		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.value;
		}

		internal static JSONNode Read(string s, ref int i)
		{
			SkipSpace(s, ref i);
			char c = s[i];
			if (c == '{' || c == '[')
			{
				JSONNode node = new JSONNode();
				char close = c == '{' ? '}' : ']';
				i++;
				SkipSpace(s, ref i);
				while (s[i] != close)
				{
					if (c == '{')
					{
						string key = ReadString(s, ref i);
						SkipSpace(s, ref i);
						Expect(s, ref i, ':');
						node.fields[key] = Read(s, ref i);
					}
					else
						node.items.Add(Read(s, ref i));
					SkipSpace(s, ref i);
					if (s[i] == ',')
					{
						i++;
						SkipSpace(s, ref i);
					}
					else if (s[i] != close)
						throw new System.FormatException("JSON: ',' or '" + close + "' expected at " + i);
				}
				i++;
				return node;
			}
			if (c == '"')
				return new JSONNode(ReadString(s, ref i));
			int start = i;
			while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0)
				i++;
			string word = s.Substring(start, i - start);
			return new JSONNode(word == "null" ? null : word);
		}

		static string ReadString(string s, ref int i)
		{
			Expect(s, ref i, '"');
			StringBuilder sb = new StringBuilder();
			while (s[i] != '"')
			{
				if (s[i] == '\\')
				{
					i++;
					char e = s[i];
					if (e == 'u')
					{
						sb.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber));
						i += 4;
					}
					else
						sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e == 'r' ? '\r' : e == 'b' ? '\b' : e == 'f' ? '\f' : e);
				}
				else
					sb.Append(s[i]);
				i++;
			}
			i++;
			return sb.ToString();
		}

		static void SkipSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		static void Expect(string s, ref int i, char c)
		{
			if (s[i] != c)
				throw new System.FormatException("JSON: '" + c + "' expected at " + i);
			i++;
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			int i = 0;
			return JSONNode.Read(text, ref i);
		}
	}
}
