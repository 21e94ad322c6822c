namespace ApacheHBaseConnector {
using System;
using System.Collections.Generic;
using System.Reflection;
using EvdeFen.Sql;

// A list of metadata items that a LIKE pattern on one of their fields can narrow.
internal class MetadataCollection<T> : List<T> {
	public int Size() {
		return Count;
	}

	public T Get(int index) {
		return this[index];
	}

	// Keeps the items whose field (read through its Get method) matches the pattern; 5 is LIKE,
	// anything else is equality.
	public void KeepMatching(int op, string pattern, string field) {
		MethodInfo getter = typeof(T).GetMethod("Get" + field, Type.EmptyTypes);
		RemoveAll(item => {
			string value = Convert.ToString(getter.Invoke(item, null));
			return !(op == 5 ? PatternMatcher.IsMatch(value, ValueHelper.LikeToRegex(pattern)) : StringHelper.EqualsIgnoreCase(value, pattern));
		});
	}
}

internal class TableInfoCollection : MetadataCollection<TableInfo> {
	public void SortByName() {
		Sort((a, b) => string.Compare(a.GetTableName(), b.GetTableName(), StringComparison.OrdinalIgnoreCase));
	}
}

internal class IndexInfoCollection : MetadataCollection<IndexInfo> {
}

internal class ProcedureInfoCollection : MetadataCollection<SpInfo> {
}

internal class ProcedureParameterCollection : MetadataCollection<SpParameterInfo> {
}

// The connection properties as rows of sys_connection_props, ten strings a property.
internal class PropertyMetadataTable {
	public static readonly string[] Columns = { "Name", "ShortDescription", "Type", "Values", "Default", "Category", "Required", "Value", "IsSessionProperty", "PropertyName" };

	private readonly RowBatch<RowBuilder> rows = new RowBatch<RowBuilder>();

	public PropertyMetadataTable(string[] values) {
		for (int i = 0; i + Columns.Length <= values.Length; i += Columns.Length) {
			string[] record = new string[Columns.Length];
			Array.Copy(values, i, record, 0, Columns.Length);
			AddRow(record, Columns);
		}
	}

	public int Size() { return rows.Count(); }
	public RowBuilder Get(int index) { return rows[index]; }

	public void AddRow(string[] values, string[] layout) {
		RowBuilder row = new RowBuilder();
		for (int i = 0; i < layout.Length; i++) {
			row.SetProperty(layout[i], values[i]);
		}
		rows.Add(row);
	}

	// Orders the rows by name once every property is in.
	public void SortByName() {
		rows.Sort((a, b) => string.Compare(a.GetProperty("Name"), b.GetProperty("Name"), StringComparison.OrdinalIgnoreCase));
	}

	public RowBatch<RowBuilder> GetRows() { return rows; }
}

// A running or finished query, as sys_querystats lists it.
internal class QueryProcess {
	public string Id, ConnectionId, Sql;
	public bool IsRunning;
	public DateStamp StartTime;
	public int AffectedRows;
}

// A time that formats itself with a Java-style pattern.
internal class DateStamp {
	private readonly DateTime value;

	public DateStamp(DateTime value) { this.value = value; }

	public string Format(string format) {
		return value.ToString(format.Replace("'", ""), System.Globalization.CultureInfo.InvariantCulture);
	}
}

// The queries this process runs; the provider records none.
internal static class ProcessRegistry {
	public static QueryProcess[] GetProcesses(string connectionId, string queryId) {
		return new QueryProcess[0];
	}
}

// The top of a data access chain.
internal class QueryRoot : IDataNode {
	public IDataNode GetParent() { return null; }
}

internal static class ErrorFactory {
	public static HBaseException Create(int code, string message) {
		return new HBaseException(code.ToString(), message);
	}
}

internal static class MessageFormatter {
	public static string Format(string format, object[] args) {
		return string.Format(format, args);
	}
}

// The type flags of a metadata request; 2 asks for the layout alone.
internal static class FlagChecker {
	public static bool IsSchemaOnly(int type) {
		return (type & 2) != 0;
	}
}

internal static class PatternMatcher {
	public static bool IsMatch(string value, System.Text.RegularExpressions.Regex pattern) {
		return value != null && pattern.IsMatch(value);
	}
}

internal static class NodeIdentifier {
	public static string GetNodeId() {
		return Environment.MachineName;
	}
}

internal class PseudoColumnName {
	public string Table, Column;
}

// Column descriptions for the metadata tables, and the type names HBase rows are read as.
internal static class MetadataColumnFactory {
	private static readonly string[] Names = { "string", "int", "double", "boolean", "datetime" };
	private static readonly int[] Codes = { DataType.STRING, DataType.INTEGER, DataType.DOUBLE, DataType.BOOLEAN, DataType.DATETIME };

	public static int GetDataType(string alias) {
		int index = Array.IndexOf(Names, ValueHelper.GetString(alias, "string").ToLower());
		return index < 0 ? DataType.STRING : Codes[index];
	}

	public static string GetDataTypeAlias(int dataType) {
		int index = Array.IndexOf(Codes, dataType);
		return index < 0 ? "string" : Names[index];
	}

	public static ColumnInfo CreateColumn(string catalog, string schema, string table, string name, string size, int ordinal, string type, bool isKey, bool isNullable, string description, string a, string b, string c, bool isReadonly, string reference, bool isHidden) {
		return CreateColumn(catalog, schema, table, name, size, ordinal, type, isKey, isNullable, description, a, b, c, isReadonly, reference, isHidden, false, null, null);
	}

	public static ColumnInfo CreateColumn(string catalog, string schema, string table, string name, string size, int ordinal, string type, bool isKey, bool isNullable, string description, string a, string b, string c, bool isReadonly, string reference, bool isHidden, bool isPseudo, string d, ColumnMap validValues) {
		ColumnInfo column = new ColumnInfo(name, GetDataType(type), ValueHelper.ToInt(size, 255));
		column.CatalogName = catalog;
		column.SchemaName = schema;
		column.TableName = table;
		column.Ordinal = ordinal;
		column.DataTypeName = type;
		column.IsKey = isKey;
		column.IsNullable = isNullable;
		column.Description = description;
		column.IsReadonly = isReadonly;
		column.Reference = reference;
		column.IsHidden = isHidden;
		return column;
	}

	// The PseudoColumns setting: table=column pairs split by commas, for the named table or '*'.
	public static RowBatch<PseudoColumnName> GetPseudoColumns(string setting, string table) {
		RowBatch<PseudoColumnName> names = new RowBatch<PseudoColumnName>();
		foreach (string pair in ValueHelper.Split(setting, true, ",")) {
			string[] parts = pair.Split('=');
			if (parts.Length == 2 && (parts[0].Trim() == "*" || StringHelper.EqualsIgnoreCase(parts[0].Trim(), table))) {
				names.Add(new PseudoColumnName { Table = parts[0].Trim(), Column = parts[1].Trim() });
			}
		}
		return names;
	}

	public static bool IsRequested(RowBatch<PseudoColumnName> names, string column) {
		return names.Exists(n => StringHelper.EqualsIgnoreCase(n.Column, column));
	}
}
}
namespace ApacheHBaseConnector {
using System;
using System.Collections.Generic;
using EvdeFen.Sql;

internal static class SqlExpressionParser {
	// Parses one expression from the tokens, such as a column's reference list.
	public static SqlExpression ParseExpression(SqlTokenizer tokens, SqlStatement statement) {
		return new SqlParser(tokens).ParseExpression();
	}

	public static bool IsParameter(SqlExpression expression) {
		return expression is SqlValueExpression && ((SqlValueExpression) expression).IsParameter();
	}
}

// The layouts of the tables a statement reads, as the planner found them.
internal interface IStatementContext {
	ColumnSet GetSchema(string tableName);
}

internal class StatementPlanner : IStatementContext {
	private readonly HBaseConnection connection;
	private StringMap<string, ColumnSet> schemas = new StringMap<string, ColumnSet>();

	public StatementPlanner(HBaseConnection connection) {
		this.connection = connection;
	}

	// Takes the layouts the statement's tables have.
	public void Plan(SqlCommandInfo command, StringMap<string, ColumnSet> layouts) {
		schemas = layouts;
	}

	public ColumnSet GetSchema(string tableName) {
		return tableName == null ? null : schemas.Get(tableName.ToLower());
	}
}

// Checks that each column the statement selects is in its table's layout.
internal class StatementVisitor : ISqlVisitor {
	private readonly IStatementContext context;
	private readonly string tableName;

	public StatementVisitor(HBaseConnection connection, IStatementContext context, string catalogName, string schemaName, string tableName, StringMap<string, ColumnSet> layouts) {
		this.context = context;
		this.tableName = tableName;
	}

	public void Visit(SqlStatement statement) {
		ColumnSet schema = context.GetSchema(tableName);
		foreach (SqlColumn column in statement.GetColumns()) {
			if (schema != null && column is SqlGeneralColumn && !schema.Exists(column.GetColumnName())) {
				throw new HBaseException("", MessageFormatter.Format("'{0}' is not a valid column of [{1}].", new object[] { column.GetColumnName(), tableName }));
			}
		}
	}
}

// The rows a metadata table builds, read through the table's layout.
internal class MetadataResultSet : IResultSet {
	private readonly ColumnInfo[] columns;
	private readonly RowBatch<RowBuilder> rows;
	private int position = -1;
	private int maxRows = -1;

	public MetadataResultSet(RowBatch<RowBuilder> rows, SqlStatement statement, HBaseConnection connection, QueryRoot root) {
		this.rows = rows;
		columns = statement.GetTableName() == null ? new ColumnInfo[0] : new MetadataDataAccess().GetColumns(null, null, statement.GetTableName());
	}

	// The most rows to read; -1 reads them all.
	public void SetMaxRows(int value) {
		maxRows = value;
	}

	public ColumnInfo[] GetMetadata() { return columns; }

	public bool Next() {
		position++;
		return position < rows.Count() && (maxRows < 0 || position < maxRows);
	}

	public object GetValue(int index, int dataType) {
		return DataType.Convert(rows[position].GetProperty(columns[index].GetColumnName()), dataType);
	}

	public void Close() {
		position = rows.Count();
	}
}

// The replication runs recorded at a cache location; this provider records none, so it reads no
// entries.
internal class SyncStatusReader {
	public static SyncStatusReader Open(HBaseConnection connection, string location) {
		return new SyncStatusReader();
	}

	public void SetQuery(string query) { }
	public bool Next() { return false; }
	public string GetQuery() { return null; }
	public string GetSource() { return null; }
	public string GetDestination() { return null; }
	public string GetOther() { return null; }
	public DateStamp GetLastModTime() { return null; }
	public DateStamp GetLastRunTime() { return null; }
	public int GetAffectedRows() { return 0; }
	public string GetInfo() { return null; }
	public string GetStatus() { return null; }
}
}
