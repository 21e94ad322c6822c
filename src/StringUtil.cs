namespace ApacheHBaseConnector {
using System;
using System.Text;

internal static class StringUtil {
	// Base64 of the UTF-8 bytes: how the REST server's filter JSON carries binary values.
	public static string XS(string value) {
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? ""));
	}

	public static string DF(int value) {
		return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	public static string DL(bool value) {
		return value.ToString();
	}

	public static string[] bF(string value, string separator) {
		return value == null ? new string[0] : value.Split(new[] { separator }, StringSplitOptions.None);
	}

	public static string w(string value, string find, string replacement) {
		return value.Replace(find, replacement);
	}

	public static string[] XZ(string[] values) {
		return ValueHelper.Sort(values);
	}
}

internal static class CaseInsensitiveCompare {
	public static bool F(string a, string b) {
		return StringHelper.EqualsIgnoreCase(a, b);
	}

	public static string M(string value, int start, int end) {
		return StringHelper.Substring(value, start, end);
	}
}

internal static class ExceptionText {
	public static string Format(Exception ex) {
		return ex.Message;
	}
}
}
