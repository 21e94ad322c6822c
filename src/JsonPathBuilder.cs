/*
 * Builds JSON text from slash-separated paths. Add walks or creates nested nodes and lists along a
 * path and sets a string value at its end, and ToString writes the tree out. Members keep the
 * order they were added in, so the output follows the order of Add calls. The helper classes after
 * it create rows, append log text, and read the timeout and WHERE-clause values used by an
 * operation.
 */
namespace ApacheHBaseConnector {
using System.Collections.Generic;
using System.Text;

internal enum JsonValueKind {
	Text
}

// Builds a JSON document from paths such as /json/Row[0]/Cell[1]/column and their values.
internal class JsonPathBuilder {
	private readonly Node root = new Node();

	private class Node {
		public readonly List<KeyValuePair<string, object>> Members = new List<KeyValuePair<string, object>>();

		/// <summary>
		/// Linear search returning the first member with that name, or null.
		/// </summary>
		public object Find(string name) {
			foreach (KeyValuePair<string, object> member in Members) {
				if (member.Key == name) {
					return member.Value;
				}
			}
			return null;
		}
	}

	public void Add(string path, string value, JsonValueKind kind) {
		// "/json/Row[0]/Cell[1]/column" splits into json, Row[0], Cell[1] and column.
		string[] steps = path.TrimStart('/').Split('/');
		Node node = root;
		// The first step names the document itself.
		for (int i = 1; i < steps.Length; i++) {
			string name = steps[i];
			int index = -1;
			int bracket = name.IndexOf('[');
			if (bracket > 0) {
				// "Cell[1]" gives index 1 and name "Cell"; the text from after '[' to the
				// character before the last is parsed.
				index = int.Parse(name.Substring(bracket + 1, name.Length - bracket - 2));
				name = name.Substring(0, bracket);
			}
			bool last = i == steps.Length - 1;
			if (index < 0) {
				if (last) {
					// A plain last step is always appended, so adding the same path twice writes
					// the key twice.
					node.Members.Add(new KeyValuePair<string, object>(name, value));
				} else {
					// A member with this name that holds a string is not a Node, so a second
					// member of the same name is added.
					Node child = node.Find(name) as Node;
					if (child == null) {
						child = new Node();
						node.Members.Add(new KeyValuePair<string, object>(name, child));
					}
					node = child;
				}
				continue;
			}
			List<Node> list = node.Find(name) as List<Node>;
			if (list == null) {
				list = new List<Node>();
				node.Members.Add(new KeyValuePair<string, object>(name, list));
			}
			// Pads the list with empty nodes: adding Row[2] first gives three entries, and the
			// unfilled ones are written as {}.
			while (list.Count <= index) {
				list.Add(new Node());
			}
			node = list[index];
		}
	}

	public override string ToString() {
		StringBuilder json = new StringBuilder();
		Write(json, root);
		return json.ToString();
	}

	private static void Write(StringBuilder json, object value) {
		Node node = value as Node;
		List<Node> list = value as List<Node>;
		if (node != null) {
			json.Append('{');
			for (int i = 0; i < node.Members.Count; i++) {
				if (i > 0) {
					json.Append(',');
				}
				WriteString(json, node.Members[i].Key);
				json.Append(':');
				Write(json, node.Members[i].Value);
			}
			json.Append('}');
		} else if (list != null) {
			json.Append('[');
			for (int i = 0; i < list.Count; i++) {
				if (i > 0) {
					json.Append(',');
				}
				Write(json, list[i]);
			}
			json.Append(']');
		} else {
			// Leaf values are strings, and a null is written as "".
			WriteString(json, (string) value);
		}
	}

	private static void WriteString(StringBuilder json, string value) {
		json.Append('"');
		foreach (char c in value ?? "") {
			if (c == '"' || c == '\\') {
				json.Append('\\').Append(c);
			} else if (c < ' ') {
				json.Append("\\u").Append(((int) c).ToString("x4"));
			} else {
				json.Append(c);
			}
		}
		json.Append('"');
	}
}

internal static class RowHelper {
	// A new row for a result that waits until the schema has been pushed.
	public static RowBuilder CreateRow(IRequestContext context, RowBuilder template, bool empty) {
		// With empty set, the context supplies a fresh row; otherwise the template is copied.
		return empty ? context.CreateRow() : template.Copy();
	}
}

// Appends exchanged data to the log file that the Logfile setting names.
internal class FileLogger {
	private readonly string path;

	private FileLogger(string path) {
		this.path = path;
	}

	public static FileLogger Open(string path) {
		return new FileLogger(path);
	}

	public void Write(int verbosity, string text, object source, bool flush) {
		// Each call appends the text as given to the file at path.
		System.IO.File.AppendAllText(path, text);
	}
}

internal static class ConnectionConfigurer {
	// Hands the connection's request timeout on to an operation's inputs.
	public static void ApplyTimeout(RowBuilder row, EvdeFen.Sql.IDataConnection connection) {
		string timeout = connection.GetConnectionProperty("Timeout");
		if (!ValueHelper.IsEmpty(timeout)) {
			row.SetProperty("timeout", timeout);
		}
	}

	// The value compared with the named column in the WHERE clause's AND-ed criteria: by = alone,
	// or also by LIKE when the pattern is wanted.
	public static EvdeFen.Sql.SqlExpression GetComparedValue(EvdeFen.Sql.SqlExpression criteria, string name, bool withPattern) {
		// AND branches are searched left first, and the first match wins; any other condition is
		// tested as a single comparison.
		if (criteria is EvdeFen.Sql.SqlCondition && ((EvdeFen.Sql.SqlCondition) criteria).GetLogicOp() == EvdeFen.Sql.SqlLogicalOperator.And) {
			EvdeFen.Sql.SqlCondition condition = (EvdeFen.Sql.SqlCondition) criteria;
			return GetComparedValue(condition.GetLeft(), name, withPattern) ?? GetComparedValue(condition.GetRight(), name, withPattern);
		}
		EvdeFen.Sql.SqlCriteria found = criteria as EvdeFen.Sql.SqlCriteria;
		// Only comparisons with the column on the left count: "age = 5" matches but "5 = age" does
		// not.
		if (found != null && found.GetLeft() is EvdeFen.Sql.SqlColumn && StringHelper.EqualsIgnoreCase(found.GetResolvedLeftName(), name)
				&& (found.GetOperatorAsString() == "=" || withPattern && found.GetOperatorAsString() == "LIKE")) {
			return found.GetRight();
		}
		return null;
	}

	public static EvdeFen.Sql.QueryParameter FindParameter(EvdeFen.Sql.QueryParameterCollection parameters, string name) {
		// A null collection gives null.
		return parameters == null ? null : parameters.Find(name);
	}
}
}
