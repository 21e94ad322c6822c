// Stand-in for the outside SQL framework EvdeFen.Sql: the data access chain that runs a parsed
// query, and what the provider can answer of it. Whatever the provider's evaluation says the source
// could not apply (ResultInfo not Complete), the chain applies to the returned rows itself, along
// with ORDER BY, LIMIT and the column list.
using System;
using System.Collections.Generic;

namespace EvdeFen.Sql {
	// What the framework asks of the provider's connection.
	public interface IDataConnection {
		string GetConnectionProperty(string name);
		DbOptionBuilder GetDbOptions();
		ColumnInfo[] GetColumns(string catalogName, string schemaName, string tableName);
		IResultSet Execute(SQLQuery query, QueryParameterCollection parameters);
	}

	public interface IResultSet {
		ColumnInfo[] GetMetadata();
		bool Next();
		object GetValue(int index, int dataType);
		void Close();
	}

	// Rows held in memory, read forward once.
	public class ResultSet : IResultSet {
		public readonly ColumnInfo[] Columns;
		public readonly List<object[]> Rows;
		private int position = -1;

		public ResultSet(ColumnInfo[] columns, List<object[]> rows) {
			Columns = columns;
			Rows = rows;
		}

		public ColumnInfo[] GetMetadata() { return Columns; }
		public bool Next() { return ++position < Rows.Count; }
		public object GetValue(int index, int dataType) { return DataType.Convert(Rows[position][index], dataType); }
		public void Close() { position = Rows.Count; }

		public static ResultSet ReadAll(IResultSet source) {
			if (source is ResultSet) {
				return (ResultSet) source;
			}
			ColumnInfo[] columns = source.GetMetadata();
			List<object[]> rows = new List<object[]>();
			while (source.Next()) {
				object[] row = new object[columns.Length];
				for (int i = 0; i < columns.Length; i++) {
					row[i] = source.GetValue(i, columns[i].GetDataType());
				}
				rows.Add(row);
			}
			source.Close();
			return new ResultSet(columns, rows);
		}
	}

	public class SQLQuery {
		private readonly SqlCommandInfo query;

		public SQLQuery(SqlCommandInfo query) { this.query = query; }

		public SqlCommandInfo GetQuery() { return query; }
	}

	public interface IQueryEvaluationResult {
		SQLQuery GetExecutableQuery();
		ResultInfo GetResultInfo();
	}

	public interface IQueryEvaluation {
		IQueryEvaluationResult CanExecute(SQLQuery query);
		IDataConnection GetConnection();
		void SetConnection(IDataConnection value);
	}

	public class PartialEvaluationResult : IQueryEvaluationResult {
		private readonly ResultInfo info;

		public PartialEvaluationResult(ResultInfo info) { this.info = info; }

		public SQLQuery GetExecutableQuery() { return null; }
		public ResultInfo GetResultInfo() { return info; }
	}

	// What a single-table source can answer: everything but joins, which are done here.
	public class QueryExecutor {
		public IQueryEvaluationResult CanExecute(SQLQuery query) {
			return new PartialEvaluationResult(query.GetQuery().GetStatement().IsJoinQuery() ? ResultInfo.Partial : ResultInfo.Complete);
		}
	}

	public interface IDataNode {
		IDataNode GetParent();
	}

	public interface IDataAccess : IDataNode {
		void SetConnection(IDataConnection connection);
		ColumnInfo[] GetColumns(string catalogName, string schemaName, string tableName);
		IResultSet ExecuteQuery(SQLQuery query, QueryParameterCollection parameters, int type);
		IDataAccess GetNext();
		void SetParent(IDataNode parent);
	}

	// Hands every call to the next node of the chain.
	public class ProxyIDataAccess : IDataAccess {
		protected readonly IDataAccess next;
		protected IDataConnection connection;
		private IDataNode parent;

		public ProxyIDataAccess(IDataAccess next) {
			this.next = next;
			if (next != null) {
				next.SetParent(this);
			}
		}

		public IDataNode GetParent() { return parent; }
		public void SetParent(IDataNode value) { parent = value; }
		public IDataAccess GetNext() { return next; }

		public virtual void SetConnection(IDataConnection connection) {
			this.connection = connection;
			if (next != null) {
				next.SetConnection(connection);
			}
		}

		public virtual ColumnInfo[] GetColumns(string catalogName, string schemaName, string tableName) {
			return next.GetColumns(catalogName, schemaName, tableName);
		}

		public virtual IResultSet ExecuteQuery(SQLQuery query, QueryParameterCollection parameters, int type) {
			return next.ExecuteQuery(query, parameters, type);
		}
	}

	// The end of the chain: the provider's connection runs the statement.
	public class BaseDataAccess : ProxyIDataAccess {
		public BaseDataAccess(IDataAccess next) : base(next) { }

		public override ColumnInfo[] GetColumns(string catalogName, string schemaName, string tableName) {
			return next != null ? next.GetColumns(catalogName, schemaName, tableName) : connection.GetColumns(catalogName, schemaName, tableName);
		}

		public override IResultSet ExecuteQuery(SQLQuery query, QueryParameterCollection parameters, int type) {
			return next != null ? next.ExecuteQuery(query, parameters, type) : connection.Execute(query, parameters);
		}
	}

	// Passes statements through to the source unchanged.
	public class NativeDataAccess : ProxyIDataAccess {
		public NativeDataAccess(IDataAccess next) : base(next) { }
	}

	// Binds the command's @name parameters into the statement before it runs.
	public class LocalQueryParameterDataAccess : ProxyIDataAccess {
		public LocalQueryParameterDataAccess(IDataAccess next) : base(next) { }

		public override IResultSet ExecuteQuery(SQLQuery query, QueryParameterCollection parameters, int type) {
			query.GetQuery().Bind(parameters);
			return next.ExecuteQuery(query, parameters, type);
		}
	}

	// Asks the provider's evaluation what the source applies, runs the query, then finishes a SELECT
	// here: the WHERE clause when the evaluation is not Complete, joins, ORDER BY, LIMIT and the
	// column list.
	public class QueryPlanDataAccess : ProxyIDataAccess {
		public QueryPlanDataAccess(IDataAccess next) : base(next) { }

		public override IResultSet ExecuteQuery(SQLQuery query, QueryParameterCollection parameters, int type) {
			SqlQueryStatement select = query.GetQuery().GetSelect();
			if (select == null) {
				return next.ExecuteQuery(query, parameters, type);
			}
			IQueryEvaluation evaluation = FindEvaluation();
			evaluation.SetConnection(connection);
			ResultInfo info = evaluation.CanExecute(query).GetResultInfo();
			ResultSet rows = ResultSet.ReadAll(next.ExecuteQuery(query, parameters, type));
			foreach (SqlJoin join in select.GetJoins()) {
				SqlCommandInfo other = SqlCommandInfo.Parse("SELECT * FROM [" + join.GetTable().GetName() + "]");
				ResultSet right = ResultSet.ReadAll(next.ExecuteQuery(new SQLQuery(other), parameters, type));
				rows = LocalQuery.Join(rows, select.GetTable(), right, join);
			}
			return LocalQuery.Finish(rows, select, info != ResultInfo.Complete);
		}

		// The nearest evaluation down the chain, else the one the provider registered.
		private IQueryEvaluation FindEvaluation() {
			for (IDataAccess node = next; node != null; node = node.GetNext()) {
				if (node is IQueryEvaluation) {
					return (IQueryEvaluation) node;
				}
			}
			return (IQueryEvaluation) connection.GetDbOptions().GetConfigAsObject(DbOptions.QueryEvaluation);
		}
	}

	// Filtering, joining, ordering, limiting and projecting rows in memory.
	public static class LocalQuery {
		public static int IndexOf(ColumnInfo[] columns, SqlColumn column) {
			string table = column is SqlGeneralColumn ? ((SqlGeneralColumn) column).GetTableName() : null;
			for (int i = 0; i < columns.Length; i++) {
				if (string.Equals(columns[i].GetColumnName(), column.GetColumnName(), StringComparison.OrdinalIgnoreCase)
						&& (table == null || string.Equals(table, columns[i].GetTableName(), StringComparison.OrdinalIgnoreCase) || string.Equals(table, columns[i].GetAlias(), StringComparison.OrdinalIgnoreCase))) {
					return i;
				}
			}
			return -1;
		}

		private static RowLookup Lookup(ColumnInfo[] columns, object[] row) {
			return column => {
				int index = IndexOf(columns, column);
				if (index < 0) {
					throw new SqlException("'" + column.GetColumnName() + "' is not a valid column.");
				}
				return row[index];
			};
		}

		public static ResultSet Join(ResultSet left, SqlTable leftTable, ResultSet right, SqlJoin join) {
			ColumnInfo[] columns = new ColumnInfo[left.Columns.Length + right.Columns.Length];
			for (int i = 0; i < columns.Length; i++) {
				bool isLeft = i < left.Columns.Length;
				ColumnInfo c = isLeft ? left.Columns[i] : right.Columns[i - left.Columns.Length];
				SqlTable owner = isLeft ? leftTable : join.GetTable();
				columns[i] = new ColumnInfo(c.GetColumnName(), c.GetDataType(), c.GetColumnSize()) { TableName = isLeft && c.TableName != null ? c.TableName : owner.GetName(), Alias = owner.GetAlias() };
			}
			List<object[]> rows = new List<object[]>();
			foreach (object[] a in left.Rows) {
				foreach (object[] b in right.Rows) {
					object[] row = new object[columns.Length];
					a.CopyTo(row, 0);
					b.CopyTo(row, a.Length);
					if (SqlValue.ToTruth(join.GetCondition().Evaluate(Lookup(columns, row))) == true) {
						rows.Add(row);
					}
				}
			}
			return new ResultSet(columns, rows);
		}

		public static ResultSet Finish(ResultSet source, SqlQueryStatement select, bool filter) {
			ColumnInfo[] columns = source.Columns;
			List<object[]> rows = source.Rows;
			if (filter && select.GetCriteria() != null) {
				rows = rows.FindAll(r => SqlValue.ToTruth(select.GetCriteria().Evaluate(Lookup(columns, r))) == true);
			}
			for (int k = select.OrderBy.Count - 1; k >= 0; k--) {
				SqlOrderBy order = select.OrderBy[k];
				int index = IndexOf(columns, order.Column);
				if (index < 0) {
					throw new SqlException("'" + order.Column.GetColumnName() + "' is not a valid column.");
				}
				List<object[]> sorted = new List<object[]>(rows);
				int sign = order.Descending ? -1 : 1;
				rows = new List<object[]>(System.Linq.Enumerable.OrderBy(sorted, r => r, Comparer<object[]>.Create((x, y) => sign * SqlValue.CompareNullsFirst(SqlValue.FromObject(x[index]), SqlValue.FromObject(y[index])))));
			}
			if (select.Limit >= 0 && rows.Count > select.Limit) {
				rows = rows.GetRange(0, select.Limit);
			}
			if (select.IsAsteriskQuery()) {
				return new ResultSet(columns, rows);
			}
			List<int> picks = new List<int>();
			List<ColumnInfo> picked = new List<ColumnInfo>();
			foreach (SqlColumn column in select.GetColumns()) {
				int index = IndexOf(columns, column);
				ColumnInfo info = index < 0 ? new ColumnInfo(column.GetColumnName(), DataType.STRING, 255) : columns[index];
				picks.Add(index);
				picked.Add(new ColumnInfo(column.GetAlias(), info.GetDataType(), info.GetColumnSize()) { TableName = info.GetTableName() });
			}
			List<object[]> projected = rows.ConvertAll(r => picks.ConvertAll(i => i < 0 ? null : r[i]).ToArray());
			return new ResultSet(picked.ToArray(), projected);
		}
	}
}
