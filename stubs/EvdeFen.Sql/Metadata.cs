// Stand-in for the outside SQL framework EvdeFen.Sql: table, index, schema and procedure
// descriptions, the SQL dialects and the builder that writes a parsed statement back as SQL text.
using System;
using System.Collections.Generic;
using System.Text;

namespace EvdeFen.Sql {
	public class TableInfo {
		private readonly Dictionary<string, string> extra = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public string CatalogName, SchemaName, TableName, TableType = "TABLE", Remark;

		public string GetCatalogName() { return CatalogName; }
		public string GetSchemaName() { return SchemaName; }
		public string GetTableName() { return TableName; }
		public string GetTableType() { return TableType; }
		public string GetRemark() { return Remark; }

		public string GetExtraInfo(string key) {
			string value;
			extra.TryGetValue(key, out value);
			return value;
		}
	}

	public class SchemaInfo {
		public string CatalogName, SchemaName;

		public string GetCatalogName() { return CatalogName; }
		public string GetSchemaName() { return SchemaName; }
	}

	public class IndexInfo {
		public string CatalogName, SchemaName, TableName, IndexName, ColumnName, SortOrder;
		public bool IsUnique, IsPrimary;
		public int Type, Ordinal;

		public string GetCatalogName() { return CatalogName; }
		public string GetSchemaName() { return SchemaName; }
		public string GetTableName() { return TableName; }
		public string GetIndexName() { return IndexName; }
		public string GetColumnName() { return ColumnName; }
		public bool GetIsUnique() { return IsUnique; }
		public bool GetIsprimary() { return IsPrimary; }
		public new int GetType() { return Type; }
		public string GetSortOrder() { return SortOrder; }
		public int GetOrdinal() { return Ordinal; }
	}

	public class SpInfo {
		public string CatalogName, SchemaName, ProcedureName, Description, ProcedureType;

		public string GetCatalogName() { return CatalogName; }
		public string GetSchemaName() { return SchemaName; }
		public string GetProcedureName() { return ProcedureName; }
		public string GetDescription() { return Description; }
		public string GetProcedureType() { return ProcedureType; }
	}

	public class SpParameterInfo : SpInfo {
		public string ParameterName, DataTypeName;
		public int ParamType, DataType, Precision, ColumnSize, Scale, Ordinal;
		public bool IsNullable, IsRequired;

		public string GetParameterName() { return ParameterName; }
		public int GetParamType() { return ParamType; }
		public int GetDataType() { return DataType; }
		public string GetDataTypeName() { return DataTypeName; }
		public int GetPrecision() { return Precision; }
		public int GetColumnSize() { return ColumnSize; }
		public int GetScale() { return Scale; }
		public bool GetIsNullable() { return IsNullable; }
		public bool GetIsRequired() { return IsRequired; }
		public int GetOrdinal() { return Ordinal; }
	}

	// How a dialect quotes names and limits rows; the base is SQLite's.
	public class Dialect {
		public virtual string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }
		public virtual string Limit(string select, int limit) { return select + " LIMIT " + limit; }
	}

	public class MySQLDialect : Dialect {
		public override string Quote(string name) { return "`" + name.Replace("`", "``") + "`"; }
	}

	public class OracleDialect : Dialect {
		public override string Limit(string select, int limit) { return select + " FETCH FIRST " + limit + " ROWS ONLY"; }
	}

	public class RebuildOptions {
		public bool QuoteIdentifiers = true;

		public static readonly RebuildOptions SQLite = new RebuildOptions();
		public static readonly RebuildOptions MySQL = new RebuildOptions();
		public static readonly RebuildOptions Oracle = new RebuildOptions();

		public RebuildOptions Clone() { return (RebuildOptions) MemberwiseClone(); }
	}

	// Writes a parsed SELECT back as SQL text in the builder's dialect.
	public class SqlBuilder {
		public const string DEFAULT_DIALECT = "SQLite";
		public const string MYSQL_DIALECT = "MySQL";
		public const string ORACLE_DIALECT = "Oracle";

		private readonly Dialect dialect;
		private RebuildOptions options = new RebuildOptions();

		public SqlBuilder(Dialect dialect) { this.dialect = dialect ?? new Dialect(); }

		public void SetBuildOptions(RebuildOptions value) { options = value; }
		public virtual string GetDialect() { return DEFAULT_DIALECT; }
		public virtual SqlBuilder Clone() { return new SqlBuilder(dialect); }

		public string Build(SqlQueryStatement select) {
			StringBuilder sql = new StringBuilder("SELECT ");
			List<string> columns = select.GetColumns().ConvertAll(c => c is SqlWildcardColumn ? "*" : Name(c.GetColumnName()) + (c.GetAlias() != c.GetColumnName() ? " AS " + Name(c.GetAlias()) : ""));
			sql.Append(columns.Count == 0 ? "*" : string.Join(", ", columns)).Append(" FROM ").Append(Name(select.GetTableName()));
			if (select.GetCriteria() != null) {
				sql.Append(" WHERE ").Append(Expression(select.GetCriteria()));
			}
			if (select.OrderBy.Count > 0) {
				sql.Append(" ORDER BY ").Append(string.Join(", ", select.OrderBy.ConvertAll(o => Name(o.Column.GetColumnName()) + (o.Descending ? " DESC" : ""))));
			}
			return select.Limit >= 0 ? dialect.Limit(sql.ToString(), select.Limit) : sql.ToString();
		}

		private string Name(string name) {
			return options.QuoteIdentifiers ? dialect.Quote(name) : name;
		}

		private string Expression(SqlExpression e) {
			if (e is SqlCondition) {
				SqlCondition c = (SqlCondition) e;
				return "(" + Expression(c.GetLeft()) + (c.GetLogicOp() == SqlLogicalOperator.And ? " AND " : " OR ") + Expression(c.GetRight()) + ")";
			}
			if (e is SqlConditionNot) {
				return "NOT " + Expression(((SqlConditionNot) e).GetCondition());
			}
			if (e is SqlCriteria) {
				SqlCriteria c = (SqlCriteria) e;
				return c.GetOperatorAsString().StartsWith("IS") ? Expression(c.GetLeft()) + " " + c.GetOperatorAsString() : Expression(c.GetLeft()) + " " + c.GetOperatorAsString() + " " + Expression(c.GetRight());
			}
			if (e is SqlExpressionList) {
				return "(" + string.Join(", ", Array.ConvertAll(((SqlExpressionList) e).GetExprList(), Expression)) + ")";
			}
			if (e is SqlColumn) {
				return Name(((SqlColumn) e).GetColumnName());
			}
			SqlValueExpression v = (SqlValueExpression) e;
			return v.IsParameter() ? v.GetParameterName() : v.ToString();
		}
	}
}
