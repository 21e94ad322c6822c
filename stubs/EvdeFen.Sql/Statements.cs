// Stand-in for the outside SQL framework EvdeFen.Sql: the parsed statement model and its evaluation
// against a row.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace EvdeFen.Sql {
	public class SqlCollection<T> : List<T> {
		public int Size() { return Count; }
		public T Get(int index) { return this[index]; }
	}

	// Finds a column's value in the row being evaluated; null when no row is given.
	public delegate object RowLookup(SqlColumn column);

	public abstract class SqlExpression {
		public SqlValue Evaluate() { return Evaluate(null); }
		public abstract SqlValue Evaluate(RowLookup row);
	}

	public abstract class SqlConditionNode : SqlExpression {
	}

	public class SqlCondition : SqlConditionNode {
		private readonly SqlExpression left, right;
		private readonly SqlLogicalOperator op;

		public SqlCondition(SqlExpression left, SqlLogicalOperator op, SqlExpression right) {
			this.left = left;
			this.op = op;
			this.right = right;
		}

		public SqlExpression GetLeft() { return left; }
		public SqlExpression GetRight() { return right; }
		public SqlLogicalOperator GetLogicOp() { return op; }

		public override SqlValue Evaluate(RowLookup row) {
			bool? a = SqlValue.ToTruth(left.Evaluate(row)), b = SqlValue.ToTruth(right.Evaluate(row));
			bool? result = op == SqlLogicalOperator.And
				? (a == false || b == false ? false : (a == null || b == null ? (bool?) null : true))
				: (a == true || b == true ? true : (a == null || b == null ? (bool?) null : false));
			return result == null ? new SqlValue(SqlValueType.NULL, null) : new SqlValue(SqlValueType.BOOLEAN, result.Value);
		}
	}

	public class SqlConditionNot : SqlConditionNode {
		private readonly SqlExpression condition;

		public SqlConditionNot(SqlExpression condition) { this.condition = condition; }

		public SqlExpression GetCondition() { return condition; }

		public override SqlValue Evaluate(RowLookup row) {
			bool? a = SqlValue.ToTruth(condition.Evaluate(row));
			return a == null ? new SqlValue(SqlValueType.NULL, null) : new SqlValue(SqlValueType.BOOLEAN, !a.Value);
		}
	}

	// A comparison: left op right, where op is =, !=, <, <=, >, >=, LIKE, NOT LIKE, IN, NOT IN,
	// IS NULL or IS NOT NULL.
	public class SqlCriteria : SqlConditionNode {
		private readonly SqlExpression left, right;
		private readonly string op;

		public SqlCriteria(SqlExpression left, string op, SqlExpression right) {
			this.left = left;
			this.op = op;
			this.right = right;
		}

		public SqlExpression GetLeft() { return left; }
		public SqlExpression GetRight() { return right; }
		public string GetOperatorAsString() { return op; }
		public string GetResolvedLeftName() { return left is SqlColumn ? ((SqlColumn) left).GetColumnName() : null; }
		public string GetResolvedRightName() { return right is SqlColumn ? ((SqlColumn) right).GetColumnName() : null; }

		public override SqlValue Evaluate(RowLookup row) {
			SqlValue a = left.Evaluate(row);
			if (op == "IS NULL" || op == "IS NOT NULL") {
				return new SqlValue(SqlValueType.BOOLEAN, a.IsNull() == (op == "IS NULL"));
			}
			if (op == "IN" || op == "NOT IN") {
				if (a.IsNull()) {
					return new SqlValue(SqlValueType.NULL, null);
				}
				bool found = false;
				foreach (SqlExpression item in ((SqlExpressionList) right).GetExprList()) {
					found |= SqlValue.Compare(a, item.Evaluate(row)) == 0;
				}
				return new SqlValue(SqlValueType.BOOLEAN, found == (op == "IN"));
			}
			SqlValue b = right.Evaluate(row);
			if (a.IsNull() || b.IsNull()) {
				return new SqlValue(SqlValueType.NULL, null);
			}
			bool result;
			if (op.EndsWith("LIKE")) {
				string pattern = "^" + Regex.Escape(b.GetValueAsString(null)).Replace("%", ".*").Replace("_", ".") + "$";
				result = Regex.IsMatch(a.GetValueAsString(null), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline) == (op == "LIKE");
			} else {
				int c = SqlValue.Compare(a, b);
				switch (op) {
					case "=": result = c == 0; break;
					case "!=": result = c != 0; break;
					case "<": result = c < 0; break;
					case "<=": result = c <= 0; break;
					case ">": result = c > 0; break;
					case ">=": result = c >= 0; break;
					default: throw new SqlException("Unsupported operator " + op + ".");
				}
			}
			return new SqlValue(SqlValueType.BOOLEAN, result);
		}
	}

	public class SqlExpressionList : SqlExpression {
		private readonly SqlExpression[] items;

		public SqlExpressionList(SqlExpression[] items) { this.items = items; }

		public SqlExpression[] GetExprList() { return items; }

		public override SqlValue Evaluate(RowLookup row) {
			return items.Length == 1 ? items[0].Evaluate(row) : new SqlValue(SqlValueType.NULL, null);
		}
	}

	// A literal, or an @name parameter that the command's parameters bind.
	public class SqlValueExpression : SqlExpression {
		private readonly string text;
		private SqlValue value;
		private readonly string parameterName;
		private object parameterValue;

		public SqlValueExpression(SqlValue value) : this(null, value) { }

		public SqlValueExpression(string text, SqlValue value) {
			this.text = text;
			this.value = value;
		}

		public SqlValueExpression(string parameterName) {
			this.parameterName = parameterName;
		}

		public bool IsParameter() { return parameterName != null; }
		public string GetParameterName() { return parameterName; }
		public object GetParameterValue() { return parameterValue; }

		public string GetParameterValueAsString() {
			return parameterValue == null || parameterValue is DBNull ? null : Convert.ToString(parameterValue, CultureInfo.InvariantCulture);
		}

		// Binds the parameter from the collection.
		public void Bind(QueryParameterCollection parameters) {
			QueryParameter found = parameters == null ? null : parameters.Find(parameterName);
			if (found == null) {
				throw new SqlException("Parameter " + parameterName + " was not found in the parameter collection.");
			}
			parameterValue = found.GetValue();
			value = SqlValue.FromObject(parameterValue);
		}

		public override SqlValue Evaluate(RowLookup row) {
			if (value == null) {
				throw new SqlException("Parameter " + parameterName + " was not found in the parameter collection.");
			}
			return value;
		}

		public override string ToString() { return text; }
	}

	public class SqlTable {
		private readonly string catalog, schema, name, alias;

		public SqlTable(string catalog, string schema, string name, string alias) {
			this.catalog = catalog;
			this.schema = schema;
			this.name = name;
			this.alias = alias;
		}

		public string GetCatalog() { return catalog; }
		public string GetSchema() { return schema; }
		public string GetName() { return name; }
		public string GetAlias() { return alias; }
	}

	public abstract class SqlColumn : SqlExpression {
		protected string name, alias;
		protected SqlExpression valueExpr;

		public string GetColumnName() { return name; }
		public string GetAlias() { return alias ?? name; }
		public void SetAlias(string value) { alias = value; }
		public SqlExpression GetValueExpr() { return valueExpr; }
		public SqlValue EvaluateValue() { return valueExpr.Evaluate(); }
	}

	// A named column, with the table it is qualified by and, in INSERT and UPDATE, the value set.
	public class SqlGeneralColumn : SqlColumn {
		private readonly SqlTable table;

		public SqlGeneralColumn(string name) : this(name, (SqlExpression) null) { }

		public SqlGeneralColumn(string name, SqlExpression valueExpr) {
			this.name = name;
			this.valueExpr = valueExpr;
		}

		public SqlGeneralColumn(SqlTable table, string name) : this(name) {
			this.table = table;
		}

		public SqlTable GetTable() { return table; }
		public string GetTableName() { return table == null ? null : table.GetName(); }

		public override SqlValue Evaluate(RowLookup row) {
			return row == null ? new SqlValue(SqlValueType.NULL, null) : SqlValue.FromObject(row(this));
		}
	}

	public class SqlWildcardColumn : SqlColumn {
		public SqlWildcardColumn() { name = "*"; }

		public override SqlValue Evaluate(RowLookup row) { return new SqlValue(SqlValueType.NULL, null); }
	}

	public class SqlJoin {
		private readonly SqlTable table;
		private readonly SqlExpression condition;

		public SqlJoin(SqlTable table, SqlExpression condition) {
			this.table = table;
			this.condition = condition;
		}

		public SqlTable GetTable() { return table; }
		public SqlExpression GetCondition() { return condition; }
	}

	public class SqlOrderBy {
		public SqlColumn Column;
		public bool Descending;
	}

	public interface ISqlVisitor {
		void Visit(SqlStatement statement);
	}

	public abstract class SqlStatement {
		protected SqlTable table;
		protected SqlConditionNode criteria;
		protected SqlCollection<SqlColumn> columns = new SqlCollection<SqlColumn>();
		protected SqlCollection<SqlJoin> joins = new SqlCollection<SqlJoin>();

		public SqlTable GetTable() { return table; }
		public string GetTableName() { return table == null ? null : table.GetName(); }
		public SqlConditionNode GetCriteria() { return criteria; }
		public SqlCollection<SqlColumn> GetColumns() { return columns; }
		public bool IsJoinQuery() { return joins.Count > 0; }
		public void Accept(ISqlVisitor visitor) { visitor.Visit(this); }

		// The columns named either way.
		public SqlCollection<SqlColumn> GetColumns(string name, string alias) {
			SqlCollection<SqlColumn> found = new SqlCollection<SqlColumn>();
			found.AddRange(columns.FindAll(c => string.Equals(c.GetColumnName(), name, StringComparison.OrdinalIgnoreCase) || string.Equals(c.GetAlias(), alias, StringComparison.OrdinalIgnoreCase)));
			return found;
		}

		// Each column name the statement reads, once.
		public SqlCollection<string> GetColumnNames() {
			SqlCollection<string> names = new SqlCollection<string>();
			foreach (SqlColumn column in columns) {
				if (column is SqlGeneralColumn && !names.Exists(n => string.Equals(n, column.GetColumnName(), StringComparison.OrdinalIgnoreCase))) {
					names.Add(column.GetColumnName());
				}
			}
			return names;
		}

		// Every @name parameter in the statement, so the command's parameters can be bound.
		internal readonly List<SqlValueExpression> Parameters = new List<SqlValueExpression>();

		internal void Set(SqlTable table, SqlConditionNode criteria) {
			this.table = table;
			this.criteria = criteria;
		}
	}

	public class SqlQueryStatement : SqlStatement {
		public readonly List<SqlOrderBy> OrderBy = new List<SqlOrderBy>();
		public int Limit = -1;

		public SqlCollection<SqlJoin> GetJoins() { return joins; }

		public bool IsAsteriskQuery() {
			return columns.Count == 0 || columns.Exists(c => c is SqlWildcardColumn);
		}
	}

	public class SqlSelectStatement : SqlQueryStatement {
		private readonly Dialect dialect;

		public SqlSelectStatement(Dialect dialect) { this.dialect = dialect; }
	}

	// INSERT, UPDATE, UPSERT and DELETE: the columns set, and the SELECT that feeds them, if any.
	public class SqlModifyStatement : SqlStatement {
		protected SqlQueryStatement select;

		public SqlQueryStatement GetSelect() { return select; }

		internal void SetSelect(SqlQueryStatement value) { select = value; }
	}

	public class SqlInsertStatement : SqlModifyStatement { }
	public class SqlUpdateStatement : SqlModifyStatement { }
	public class SqlUpsertStatement : SqlModifyStatement { }
	public class SqlDeleteStatement : SqlModifyStatement { }

	// CREATE TABLE, ALTER TABLE ... ADD and DROP TABLE: the table and the columns named.
	public class SqlTableStatement : SqlStatement { }

	// One parsed command: its type and its statement.
	public class SqlCommandInfo {
		private readonly StatementType type;
		private readonly SqlStatement statement;

		public SqlCommandInfo(StatementType type, SqlStatement statement) {
			this.type = type;
			this.statement = statement;
		}

		public static SqlCommandInfo Parse(string sql) {
			return new SqlParser(sql).ParseCommand();
		}

		public StatementType GetStatementType() { return type; }
		public SqlStatement GetStatement() { return statement; }
		public SqlQueryStatement GetSelect() { return statement as SqlQueryStatement; }
		public SqlInsertStatement GetInsert() { return statement as SqlInsertStatement; }
		public SqlUpdateStatement GetUpdate() { return statement as SqlUpdateStatement; }
		public SqlUpsertStatement GetUpsert() { return statement as SqlUpsertStatement; }
		public SqlDeleteStatement GetDelete() { return statement as SqlDeleteStatement; }

		// Binds the @name parameters, in the statement and in any SELECT it holds.
		public void Bind(QueryParameterCollection parameters) {
			foreach (SqlValueExpression p in statement.Parameters) {
				p.Bind(parameters);
			}
		}
	}

	public class SqlException : Exception {
		public SqlException(string message) : base(message) { }
	}
}
