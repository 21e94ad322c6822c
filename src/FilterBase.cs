namespace ApacheHBaseConnector {
internal abstract class FilterBase {
  // Get JSON for this filter.
  public abstract string ToJson();

	internal string FilterValue;

	public FilterBase() {
	}

	public void SetFilterValue(string value) {
		FilterValue = value;
	}
}
}
