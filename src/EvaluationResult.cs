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
			this.UnsupportedElements = new ItemList<object>();
		}

		this.UnsupportedElements.Add(element);
		this.ResultInfo = EvdeFen.Sql.ResultInfo.Partial;
	}

  public ItemList<object> GetUnsupportedElements() {
		ItemList<object> elements = this.UnsupportedElements;
		return elements;
	}

  public ColumnSetMap<EvdeFen.Sql.OperationRank, ItemList<object>> GetUnsupportedOperations() {
		ColumnSetMap<EvdeFen.Sql.OperationRank, ItemList<object>> operations = null;
		return operations;
	}

  public EvdeFen.Sql.ResultInfo ResultInfo;
	public ItemList<object> UnsupportedElements;
}
}
