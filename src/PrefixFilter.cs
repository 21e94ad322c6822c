namespace ApacheHBaseConnector {
internal sealed class PrefixFilter: FilterBase {
  public PrefixFilter(string prefix) {
		FilterValue = prefix;
	}

	public override string ToJson() {
		string json = "{\"type\":\"PrefixFilter\",\"value\":\"" + StringUtil.XS(FilterValue) + "\"}";
		return json;
	}
}
}
