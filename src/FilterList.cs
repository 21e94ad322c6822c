namespace ApacheHBaseConnector {
internal sealed class FilterList: FilterBase {
	public FilterList() {
		Filters = new ItemList<FilterBase>();
		Operator = 0;
	}

	public void AddFilter(FilterBase filter) {
		if (filter != null) {
			Filters.Add(filter);
		}
	}

	public void SetOperator(int value) {
		Operator = value;
	}

  public string GetOperatorName() {
		if (Operator == 1) {
			return "MUST_PASS_ONE";
		}

		return "MUST_PASS_ALL";
	}

  public override string ToJson() {
		TextBuilder json = new TextBuilder();
		if (Filters.w() > 1) {
			json.JW("{\"type\":\"FilterList\",\"op\":\"").JW(GetOperatorName()).JW("\",\"filters\":[");
		}

		for (int index = 0; index < Filters.w(); index++) {
			json.JW(Filters.hR(index).ToJson());
			if (index < Filters.w() - 1) {
				json.JW(",");
			}
		}

		if (Filters.w() > 1) {
			json.JW("]}");
		}

		string result = json.ToString();
		return result;
	}

	internal ItemList<FilterBase> Filters;
	internal int Operator;
}
}
