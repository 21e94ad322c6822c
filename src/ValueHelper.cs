namespace ApacheHBaseConnector {
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

// Conversions between the text values that settings and rows hold and the values the operations need.
internal static class ValueHelper {
	public static bool IsEmpty(string value) {
		return string.IsNullOrEmpty(value);
	}

	// True when the filter is missing or is a LIKE pattern; else writes its plain text into the
	// builder, emptied first, and returns false.
	public static bool IsPatternOrNull(string filter, XmlBuilder plain) {
		if (filter == null || filter.IndexOf('%') >= 0) {
			return true;
		}
		if (plain != null) {
			plain.Clear();
			plain.Append(filter);
		}
		return false;
	}

	// The LIKE pattern as a regular expression: % is any text, _ any one character.
	public static System.Text.RegularExpressions.Regex LikeToRegex(string pattern) {
		string body = System.Text.RegularExpressions.Regex.Escape(pattern ?? "").Replace("%", ".*").Replace("_", ".");
		return new System.Text.RegularExpressions.Regex("^" + body + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
	}

	public static string GetString(string value, string defaultValue) {
		return IsEmpty(value) ? defaultValue : value;
	}

	public static bool ToBool(string value, bool defaultValue) {
		if (IsEmpty(value)) {
			return defaultValue;
		}
		string text = value.Trim().ToLowerInvariant();
		return text == "true" || text == "1" || text == "yes" || text == "on";
	}

	public static int ToInt(string value, int defaultValue) {
		int result;
		return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
	}

	public static int ParseInt(string value) {
		return int.Parse(value, CultureInfo.InvariantCulture);
	}

	public static string UrlEncode(string value) {
		return Uri.EscapeDataString(value ?? "");
	}

	public static string XmlEncode(string value) {
		return System.Security.SecurityElement.Escape(value ?? "");
	}

	public static byte[] Base64ToBytes(string value) {
		return IsEmpty(value) ? null : Convert.FromBase64String(value);
	}

	public static string BytesToBase64(byte[] value) {
		return value == null ? "" : Convert.ToBase64String(value);
	}

	// Base64 of the UTF-8 bytes: how the HBase REST server carries row keys, columns, cell values
	// and the binary values of its filters.
	public static string ToBase64(string value) {
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? ""));
	}

	public static string GetMessage(Exception ex) {
		return ex.Message;
	}

	public static string[] Split(string value, bool keepEmpty, string separator) {
		return value == null ? new string[0] : value.Split(new[] { separator }, keepEmpty ? StringSplitOptions.None : StringSplitOptions.RemoveEmptyEntries);
	}

	public static string[] Sort(string[] values) {
		string[] sorted = (string[]) values.Clone();
		Array.Sort(sorted, StringComparer.OrdinalIgnoreCase);
		return sorted;
	}

	// Copies every value of one row into another; with replace false the target keeps what it has.
	public static void CopyRow(RowBuilder source, RowBuilder target, bool replace) {
		if (source == target) {
			return;
		}
		if (replace) {
			target.Clear("*");
		}
		foreach (KeyValuePair<string, string> entry in source.Entries) {
			target.AddProperty(entry.Key, entry.Value);
		}
	}
}

internal static class StringHelper {
	public static bool EqualsIgnoreCase(string a, string b) {
		return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
	}

	public static string Substring(string value, int start) {
		return value.Substring(start);
	}

	public static string Substring(string value, int start, int end) {
		return value.Substring(start, end - start);
	}
}

// Builds text piece by piece.
internal class XmlBuilder {
	private readonly StringBuilder text = new StringBuilder();

	public XmlBuilder Append(string value) {
		text.Append(value);
		return this;
	}

	public void Clear() {
		text.Clear();
	}

	public int Length() {
		return text.Length;
	}

	public override string ToString() {
		return text.ToString();
	}
}
}
