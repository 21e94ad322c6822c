namespace ApacheHBaseConnector {
internal sealed class PageFilter: FilterBase {
	public PageFilter(int pageSize) {
		FilterValue = StringUtil.DF(pageSize);
	}

	public override string ToJson() {
		string json = "{\"type\":\"PageFilter\",\"value\":\"" + FilterValue + "\"}";
		return json;
	}
}
}
