namespace ApacheHBaseConnector {
using System;

internal sealed class SingleColumnValueFilter: FilterBase {
	public SingleColumnValueFilter() {
	}

	public void SetColumn(string column) {
		string[] parts = ValueHelper.Split(column, true, ":");
		Family = parts[0];
		if (parts.Length > 1) {
			Qualifier = parts[1];
		}
	}

	public void SetCompareOpName(string value) {
		CompareOp = value;
	}

	public void SetComparatorNameValue(string value) {
		ComparatorName = value;
	}

	public void SetIfMissingFlag(bool value) {
		IfMissing = value;
	}

  public override string ToJson() {
		return "{\"type\":\"SingleColumnValueFilter\",\"op\":\"" + CompareOp + "\",\"family\":\"" + ValueHelper.ToBase64(Family) + "\",\"qualifier\":\"" + ValueHelper.ToBase64(Qualifier) + "\",\"ifMissing\":" + IfMissing.ToString().ToLower() + "," + "\"latestVersion\":" + LatestVersion.ToString().ToLower() + ",\"comparator\":{\"type\":\"" + ComparatorName + "\",\"value\":\"" + (ComparatorName.Equals("SubstringComparator") || ComparatorName.Equals("RegexStringComparator") ? EscapeJsonString(FilterValue) : ValueHelper.ToBase64(FilterValue)) + "\"}}";
	}

	private static string EscapeJsonString(string value) {
		if (value == null) {
			return value;
		}

		System.Text.StringBuilder escaped = new System.Text.StringBuilder(value.Length);
		foreach (char c in value) {
			if (c == '"' || c == '\\') {
				escaped.Append('\\').Append(c);
			} else if (c < ' ' || c == '\u2028' || c == '\u2029') {
				escaped.Append("\\u").Append(((int) c).ToString("x4"));
			} else {
				escaped.Append(c);
			}
		}

		return escaped.ToString();
	}

  internal string Family;
	internal string Qualifier;
	internal string CompareOp;
	internal string ComparatorName;
	internal bool IfMissing = true;
	internal bool LatestVersion = true;
}
}
