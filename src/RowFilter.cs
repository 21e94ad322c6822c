namespace ApacheHBaseConnector {
internal sealed class RowFilter: FilterBase {
  public RowFilter(string value) {
		FilterValue = value;
	}

	public void SetCompareOperator(string value) {
		CompareOperator = value;
	}

	public void SetComparatorType(string value) {
		ComparatorType = value;
	}

  public override string ToJson() {
		return "{\"type\":\"RowFilter\",\"op\":\"" + CompareOperator + "\",\"comparator\":{\"type\":\"" + ComparatorType + "\",\"value\":\"" + GetComparatorValue() + "\"}}";
	}

  private string GetComparatorValue() {
		if (ComparatorType == "SubstringComparator" || ComparatorType == "RegexStringComparator") {
			return EscapeJsonString(FilterValue);
		} else {
			return ValueHelper.ToBase64(FilterValue);
		}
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

  internal string CompareOperator;
	internal string ComparatorType;
}
}
