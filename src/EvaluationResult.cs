namespace ApacheHBaseConnector {
using EvdeFen.Sql;

internal class EvaluationResult: IQueryEvaluationResult {
  public SQLQuery GetExecutableQuery() {
		return null;
	}

  public EvdeFen.Sql.ResultInfo GetResultInfo() {
		return this.ResultInfo;
	}

  protected internal void AddUnsupportedElement(object element) {
		if (this.UnsupportedElements == null) {
			this.UnsupportedElements = new ArrayList<object>();
		}

		this.UnsupportedElements.Add(element);
		this.ResultInfo = EvdeFen.Sql.ResultInfo.Partial;
	}

  public ArrayList<object> GetUnsupportedElements() {
		return this.UnsupportedElements;
	}

  public StringMap<EvdeFen.Sql.OperationRank, ArrayList<object>> GetUnsupportedOperations() {
		return null;
	}

  public EvdeFen.Sql.ResultInfo ResultInfo;
	public ArrayList<object> UnsupportedElements;
}
}
