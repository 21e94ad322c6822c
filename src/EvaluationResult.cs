namespace ApacheHBaseConnector {
using EvdeFen.Sql;

internal class EvaluationResult: IQueryEvaluationResult {
  public SQLQuery GetExecutableQuery() {
		SQLQuery query = null;
		return query;
	}

  public EvdeFen.Sql.ResultInfo GetResultInfo() {
		EvdeFen.Sql.ResultInfo info = this.ResultInfo;
		return info;
	}

  protected internal void AddUnsupportedElement(object element) {
		if (this.UnsupportedElements == null) {
			this.UnsupportedElements = new ArrayList<object>();
		}

		this.UnsupportedElements.Add(element);
		this.ResultInfo = EvdeFen.Sql.ResultInfo.Partial;
	}

  public ArrayList<object> GetUnsupportedElements() {
		ArrayList<object> elements = this.UnsupportedElements;
		return elements;
	}

  public StringMap<EvdeFen.Sql.OperationRank, ArrayList<object>> GetUnsupportedOperations() {
		StringMap<EvdeFen.Sql.OperationRank, ArrayList<object>> operations = null;
		return operations;
	}

  public EvdeFen.Sql.ResultInfo ResultInfo;
	public ArrayList<object> UnsupportedElements;
}
}
