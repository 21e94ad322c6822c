namespace ApacheHBaseConnector {
internal sealed class FilterList: FilterBase {
	public FilterList() {
		Filters = new ArrayList<FilterBase>();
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
		XmlBuilder json = new XmlBuilder();
		if (Filters.Size() > 1) {
			json.Append("{\"type\":\"FilterList\",\"op\":\"").Append(GetOperatorName()).Append("\",\"filters\":[");
		}

		for (int index = 0; index < Filters.Size(); index++) {
			json.Append(Filters.Get(index).ToJson());
			if (index < Filters.Size() - 1) {
				json.Append(",");
			}
		}

		if (Filters.Size() > 1) {
			json.Append("]}");
		}

		return json.ToString();
	}

	internal ArrayList<FilterBase> Filters;
	internal int Operator;
}
}
