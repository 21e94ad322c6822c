namespace ApacheHBaseConnector {
using System;
using System.Data;
using System.Data.Common;
using EvdeFen.Sql;

internal class QueryEvaluator: EvdeFen.Sql.IQueryEvaluation {
  public IQueryEvaluationResult CanExecute(SQLQuery query) {
		EvaluationResult result = new EvaluationResult();
		QueryExecutor executor = new QueryExecutor();

		ResultInfo info = executor.CanExecute(query).GetResultInfo();
		SqlQueryStatement select = query.GetQuery().GetSelect();
		ColumnSet schema = null;

		FilterTranslator translator = new FilterTranslator();
		translator.SetEvaluationResult(result);

		ColumnMap columns = new ColumnMap();
		if (info == ResultInfo.Complete && (query.GetQuery().GetStatementType() == EvdeFen.Sql.StatementType.SELECT)) {
			if (schema == null) {
				schema = GetTableSchema(select);
			}

			translator.BuildFilter(select, null, schema, columns);
		} else {
			result.ResultInfo = info;
		}

		if (query.GetQuery().GetStatement().IsJoinQuery()) {
			if (schema == null) {
				schema = GetTableSchema(select);
			}

			SqlCollection<SqlJoin> joins = query.GetQuery().GetSelect().GetJoins();
			for (int index = 0; index < joins.Size(); index++) {
				translator.BuildFilterExpression(joins.Get(index).GetCondition(), false, null, schema, columns, null, false);
			}
		}

    if (this.connection.GetBoolProperty("UseSQLFiltering", false)) {
			result.ResultInfo = ResultInfo.None;
      return result;
		} else {
			return result;
		}
	}

	// Get the table schema for the current query.
	private ColumnSet GetTableSchema(SqlQueryStatement select) {
		try {
  		StringMap<string, ColumnSet> schemas = connection.ExtractSchema(select);
  		return schemas.Get(select.GetTableName().ToLower());
		} catch (Exception ex) {
      throw new TableSchemaException("Get table schema failed, " + ValueHelper.GetMessage(ex));
		}
	}

  public IDataConnection GetConnection() {
		return this.connection;
	}

  public void SetConnection(IDataConnection value) {
		this.connection = (HBaseConnection) value;
	}

  private HBaseConnection connection;
}

}
