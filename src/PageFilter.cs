namespace ApacheHBaseConnector {
internal sealed class PageFilter: FilterBase {
	public PageFilter(int pageSize) {
		FilterValue = pageSize.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	public override string ToJson() {
		return "{\"type\":\"PageFilter\",\"value\":\"" + FilterValue + "\"}";
	}
}
}
