namespace ApacheHBaseConnector {
using System;
using System.Collections.Generic;
using EvdeFen.Sql;

// One open connection to the HBase REST server: its settings, the commands it runs through the
// registry, the table layouts it has read and the local rows a statement hands to the next.
internal class HBaseConnection : IDataConnection {
	private readonly StringMap<string, string> properties = new StringMap<string, string>();
	private readonly StringMap<string, ColumnInfo[]> layouts = new StringMap<string, ColumnInfo[]>();
	private readonly LocalDataStore store = new LocalDataStore();
	private ModifyStatus lastModify;

	public HBaseConnection(IEnumerable<KeyValuePair<string, string>> settings) {
		foreach (KeyValuePair<string, string> setting in settings) {
			properties.Put(setting.Key.Replace(" ", ""), setting.Value);
		}
		// Other holds the hidden settings (UseSQLFiltering, IncludeDisabledTables, ...) as name=value pairs.
		foreach (string pair in ValueHelper.GetString(properties.Get("Other"), "").Split(new[] { ';', '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
			int equals = pair.IndexOf('=');
			if (equals > 0) {
				properties.Put(pair.Substring(0, equals).Trim(), pair.Substring(equals + 1).Trim());
			}
		}
	}

	public string GetConnectionProperty(string name) {
		return properties.Get(name.Replace(" ", ""));
	}

	public ArrayList<string> ListConnectionPropertyNames() {
		return properties.GetKeys();
	}

	public bool GetBoolProperty(string name, bool defaultValue) {
		return ValueHelper.ToBool(GetConnectionProperty(name), defaultValue);
	}

	public DbOptionBuilder GetDbOptions() {
		return ApacheHBaseRegistry.DbOptions;
	}

	public string GetCatalogName() { return "ApacheHBase"; }
	public string GetSchemaName() { return "ApacheHBase"; }

	// The data access chain that statements run through.
	public IDataAccess CreateDataAccess() {
		IDataAccess access = ApacheHBaseRegistry.CreateDataAccess(GetBoolProperty("SupportEnhancedSQL", true) ? DataAccessOptions.EnhancedQuery : DataAccessOptions.Default);
		access.SetConnection(this);
		return access;
	}

	// Parses the SQL and runs it through the data access chain that the registry picks for it.
	public IResultSet ExecuteQuery(string sql, QueryParameterCollection parameters) {
		SQLQuery query = new SQLQuery(SqlCommandInfo.Parse(sql));
		IDataAccess access = ApacheHBaseRegistry.IsMetadataTable(query.GetQuery()) ? ApacheHBaseRegistry.CreateMetadataAccess() : CreateDataAccess();
		access.SetConnection(this);
		return access.ExecuteQuery(query, parameters, 0);
	}

	// Runs one registered command with the connection's settings and the given inputs, and returns
	// the rows it hands back.
	public RowBuilder[] Run(string name, RowBuilder inputs, SqlCommandInfo command, QueryParameterCollection parameters) {
		RowBuilder settings = new RowBuilder();
		Dictionary<string, object> items = new Dictionary<string, object>();
		items["connection"] = this;
		items["command"] = command;
		items["parameters"] = parameters ?? new QueryParameterCollection();
		RequestContext context = new RequestContext(settings, items);
		ConnectionParamsBuilder.ApplyConnectionProperties(context, settings);
		if (inputs != null) {
			foreach (KeyValuePair<string, string> entry in inputs.Entries) {
				settings.AddProperty(entry.Key, entry.Value);
			}
		}
		ApacheHBaseRegistry.CreateCommand(name).Execute(context);
		return (context.Results.Count > 0 ? context.Results : context.saved).ToArray();
	}

	// Runs a statement on the server through the command the registry maps it to.
	public IResultSet Execute(SQLQuery query, QueryParameterCollection parameters) {
		SqlCommandInfo command = query.GetQuery();
		SqlStatement statement = command.GetStatement();
		string name = ApacheHBaseRegistry.GetCommandName(command);
		if (name == "SELECT") {
			return Select(command, parameters);
		}
		RowBuilder inputs = new RowBuilder();
		if (name == "MODIFY") {
			store.DropTable("LastResultInfo");
			SqlQueryStatement source = ((SqlModifyStatement) statement).GetSelect();
			if (source != null) {
				FillFromSelect(source, statement.GetColumns(), parameters);
			}
		} else {
			inputs.SetProperty("TableName", statement.GetTableName());
			foreach (SqlColumn column in statement.GetColumns()) {
				inputs.AddProperty("ColumnFamily#", column.GetColumnName());
			}
			if (command.GetStatementType() != StatementType.DROP) {
				inputs.SetProperty("operation", command.GetStatementType() == StatementType.CREATE ? "INSERT" : "UPDATE");
			}
		}
		RowBuilder[] rows = Run(name, inputs, command, parameters);
		layouts.Remove(statement.GetTableName());
		if (name == "MODIFY") {
			// sys_identity and the count read the rows the statement wrote, one per key, from LastResultInfo.
			lastModify = new ModifyStatus(statement.GetTable(), null, command);
			rows = store.Select("LastResultInfo");
		}
		List<object[]> results = new List<object[]>();
		foreach (RowBuilder row in rows) {
			results.Add(new object[] { row.GetProperty("Success") });
		}
		return new ResultSet(new[] { new ColumnInfo("Success", DataType.STRING, 5) }, results);
	}

	// Runs INSERT ... SELECT's query and keeps its rows, named by the INSERT's columns, for the
	// MODIFY command to read from the local store.
	private void FillFromSelect(SqlQueryStatement source, SqlCollection<SqlColumn> targets, QueryParameterCollection parameters) {
		IDataAccess access = CreateDataAccess();
		ResultSet rows = ResultSet.ReadAll(access.ExecuteQuery(new SQLQuery(new SqlCommandInfo(StatementType.SELECT, source)), parameters, 0));
		store.DropTable(source.GetTableName());
		foreach (object[] values in rows.Rows) {
			RowBuilder row = new RowBuilder();
			for (int i = 0; i < values.Length; i++) {
				string name = i < targets.Size() ? targets.Get(i).GetColumnName() : rows.Columns[i].GetColumnName();
				row.SetProperty(name, values[i] == null ? null : Convert.ToString(values[i], System.Globalization.CultureInfo.InvariantCulture));
			}
			store.Insert(source.GetTableName(), row);
		}
	}

	// Reads every page of the scan that the SELECT command starts, following rows@next.
	private IResultSet Select(SqlCommandInfo command, QueryParameterCollection parameters) {
		List<RowBuilder> rows = new List<RowBuilder>();
		RowBuilder inputs = null;
		while (true) {
			RowBuilder[] page = Run("SELECT", inputs, command, parameters);
			if (page.Length == 0) {
				break;
			}
			rows.AddRange(page);
			string next = page[page.Length - 1].GetProperty("rows@next");
			if (ValueHelper.IsEmpty(next)) {
				break;
			}
			inputs = new RowBuilder();
			inputs.SetProperty("rows@next", next);
		}
		List<ColumnInfo> columns = new List<ColumnInfo>(GetColumns(null, null, command.GetSelect().GetTableName()));
		foreach (RowBuilder row in rows) {
			foreach (string key in row.GetKeysAsArray()) {
				if (key != "url" && key != "rows@next" && !columns.Exists(c => StringHelper.EqualsIgnoreCase(c.GetColumnName(), key))) {
					columns.Add(new ColumnInfo(key, DataType.STRING, 255));
				}
			}
		}
		List<object[]> values = rows.ConvertAll(r => columns.ConvertAll(c => DataType.Convert(r.GetProperty(c.GetColumnName()), c.GetDataType())).ToArray());
		return new ResultSet(columns.ToArray(), values);
	}

	// The table's columns as SYSTABLECOLUMNS reads them from its first rows, kept until the table changes.
	public ColumnInfo[] GetColumns(string catalogName, string schemaName, string tableName) {
		ColumnInfo[] columns = layouts.Get(tableName);
		if (columns != null) {
			return columns;
		}
		RowBuilder inputs = new RowBuilder();
		inputs.SetProperty("TableName", tableName);
		List<ColumnInfo> list = new List<ColumnInfo>();
		foreach (RowBuilder row in Run("SYSTABLECOLUMNS", inputs, null, null)) {
			ColumnInfo column = new ColumnInfo(row.GetProperty("ColumnName"), MetadataColumnFactory.GetDataType(row.GetProperty("SystemDataType")), 255);
			column.TableName = row.GetProperty("TableName");
			column.CatalogName = GetCatalogName();
			column.SchemaName = GetSchemaName();
			column.IsKey = ValueHelper.ToBool(row.GetProperty("IsKey"), false);
			column.DataTypeName = row.GetProperty("SystemDataType");
			column.Ordinal = list.Count;
			column.Description = row.GetProperty("Description");
			column.SetExtraInfo("other:sourcefield", row.GetProperty("other:sourcefield"));
			list.Add(column);
		}
		columns = list.ToArray();
		layouts.Put(tableName, columns);
		return columns;
	}

	public void ResetTableMetadata(string catalogName, string schemaName, string tableName) {
		layouts.Remove(tableName);
	}

	// The layouts of the tables a SELECT reads, by lowercased table name.
	public StringMap<string, ColumnSet> ExtractSchema(SqlQueryStatement select) {
		StringMap<string, ColumnSet> schemas = new StringMap<string, ColumnSet>();
		schemas.Put(select.GetTableName().ToLower(), new ColumnSet(GetColumns(null, null, select.GetTableName())));
		foreach (SqlJoin join in select.GetJoins()) {
			schemas.Put(join.GetTable().GetName().ToLower(), new ColumnSet(GetColumns(null, null, join.GetTable().GetName())));
		}
		return schemas;
	}

	public LocalDataStore ExecuteDS() {
		return store;
	}

	public ModifyStatus GetLastModify() {
		return lastModify;
	}

	public string[] GetCatalogs() {
		return new[] { GetCatalogName() };
	}

	public SchemaInfo[] GetSchemas(string catalogName) {
		return new[] { new SchemaInfo { CatalogName = GetCatalogName(), SchemaName = GetSchemaName() } };
	}

	// The tables SYSTABLES lists, or only the one named.
	public TableInfoCollection GetTables(string catalogName, string schemaName, string tableName) {
		TableInfoCollection tables = new TableInfoCollection();
		RowBuilder inputs = new RowBuilder();
		inputs.SetProperty("Tables", GetConnectionProperty("Tables"));
		if (ValueHelper.IsEmpty(inputs.GetProperty("Tables"))) {
			inputs.Clear("Tables");
		}
		foreach (RowBuilder row in Run("SYSTABLES", inputs, null, null)) {
			string name = row.GetProperty("TableName");
			if (tableName == null || StringHelper.EqualsIgnoreCase(name, tableName)) {
				tables.Add(new TableInfo { CatalogName = GetCatalogName(), SchemaName = GetSchemaName(), TableName = name });
			}
		}
		return tables;
	}

	// HBase has no views.
	public TableInfoCollection GetViews(string catalogName, string schemaName, string tableName) {
		return new TableInfoCollection();
	}

	public TableInfoCollection GetTablesAndViews(string catalogName, string schemaName, string tableName, bool viewsOnly) {
		return GetTables(catalogName, schemaName, tableName);
	}

	// HBase keeps no indexes but the row key.
	public IndexInfoCollection GetIndexes(string catalogName, string schemaName, string tableName) {
		return new IndexInfoCollection();
	}

	// The columns of the named table, or of every table.
	public ColumnSet GetTableColumns(string catalogName, string schemaName, string tableName) {
		List<ColumnInfo> columns = new List<ColumnInfo>();
		if (tableName != null) {
			columns.AddRange(GetColumns(catalogName, schemaName, tableName));
		} else {
			TableInfoCollection tables = GetTables(catalogName, schemaName, null);
			for (int i = 0; i < tables.Size(); i++) {
				columns.AddRange(GetColumns(catalogName, schemaName, tables.Get(i).GetTableName()));
			}
		}
		return new ColumnSet(columns.ToArray());
	}

	// The columns sys_keycolumns reads: HBase keeps no keys but the row key, which the table's
	// columns mark.
	public ColumnSet GetKeyColumns(string catalogName, string schemaName, string tableName) {
		return GetTableColumns(catalogName, schemaName, tableName);
	}

	// HBase has no stored procedures.
	public ProcedureInfoCollection GetProcedures(string catalogName, string schemaName, string procedureName, bool withParameters) {
		return new ProcedureInfoCollection();
	}

	public ProcedureParameterCollection GetProcedureParameters(string catalogName, string schemaName, string procedureName) {
		return new ProcedureParameterCollection();
	}

	public string GetCacheLocation() {
		return GetConnectionProperty("CacheLocation");
	}
}

// The last INSERT, UPDATE or DELETE, for sys_identity; with no rows it reads LastResultInfo.
internal class ModifyStatus {
	private readonly SqlTable table;
	private readonly RowBuilder[] rows;
	private readonly SqlCommandInfo command;

	public ModifyStatus(SqlTable table, RowBuilder[] rows, SqlCommandInfo command) {
		this.table = table;
		this.rows = rows;
		this.command = command;
	}

	public SqlTable GetTable() { return table; }
	public RowBuilder[] GetRows() { return rows; }
	public string GetBatchName() { return null; }
	public SqlCommandInfo GetCommand() { return command; }
}

// Named tables of rows held in memory for the length of a connection.
internal class LocalDataStore {
	private readonly StringMap<string, List<RowBuilder>> tables = new StringMap<string, List<RowBuilder>>();

	public RowBuilder[] Select(string table) {
		List<RowBuilder> rows = tables.Get(table);
		return rows == null ? new RowBuilder[0] : rows.ToArray();
	}

	public void DropTable(string table) {
		tables.Remove(table);
	}

	// Rows are kept by name, so a table needs no columns declared before its first Insert.
	public void CreateTable(ColumnInfo[] columns) {
	}

	public void Insert(string table, RowBuilder row) {
		if (!tables.ContainsKey(table)) {
			tables.Put(table, new List<RowBuilder>());
		}
		tables.Get(table).Add(row);
	}

	public IResultSet Query(string table) {
		List<ColumnInfo> columns = new List<ColumnInfo>();
		RowBuilder[] rows = Select(table);
		foreach (RowBuilder row in rows) {
			foreach (string key in row.GetKeysAsArray()) {
				if (!columns.Exists(c => StringHelper.EqualsIgnoreCase(c.GetColumnName(), key))) {
					columns.Add(new ColumnInfo(key, DataType.STRING, 255));
				}
			}
		}
		return new ResultSet(columns.ToArray(), new List<RowBuilder>(rows).ConvertAll(r => columns.ConvertAll(c => (object) r.GetProperty(c.GetColumnName())).ToArray()));
	}
}
}
