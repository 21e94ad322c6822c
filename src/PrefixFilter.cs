namespace ApacheHBaseConnector {
internal sealed class PrefixFilter: FilterBase {
  public PrefixFilter(string prefix) {
		FilterValue = prefix;
	}

	public override string ToJson() {
		return "{\"type\":\"PrefixFilter\",\"value\":\"" + ValueHelper.ToBase64(FilterValue) + "\"}";
	}
}
}
