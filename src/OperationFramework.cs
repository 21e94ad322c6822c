namespace ApacheHBaseConnector {
using System;
using System.Collections.Generic;

internal interface IOperation {
	void Execute(IRequestContext context);
}

// An operation that is handed each row that a called procedure saves.
internal interface IFinishable {
	void OnResponse(RowBuilder row);
}

internal interface IRequestEventSink {
}

internal interface IResponseEventSink {
}

// What an operation runs in: its input settings, the row it is building, the rows it has saved
// and the result sets handed back to the caller.
internal interface IRequestContext {
	RowBuilder GetSettings();
	string GetString(string name);
	int GetValueCount(string name);
	string GetValue(string name, int index);
	object Get(string name);
	RowBuilder GetRow();
	RowBuilder CreateRow();
	void AddValue(string name, string value);
	void AddRow(string name, string value);
	void SaveRows();
	void AddResultSet();
	RowBuilder[] CallProcedure(IOperation operation, RowBuilder inputs);
	RowBuilder[] CallProcedure(IOperation operation, RowBuilder inputs, IFinishable finisher);
}

internal class RequestContext : IRequestContext {
	private readonly RowBuilder settings;
	private readonly Dictionary<string, object> items;
	private RowBuilder row = new RowBuilder();
	internal readonly List<RowBuilder> saved = new List<RowBuilder>();
	private IFinishable finisher;

	// The result sets: each row that AddResultSet hands back to the caller.
	public readonly List<RowBuilder> Results = new List<RowBuilder>();

	public RequestContext(RowBuilder settings, Dictionary<string, object> items) {
		this.settings = settings;
		this.items = items;
	}

	public RowBuilder GetSettings() { return settings; }
	public string GetString(string name) { return settings.GetProperty(name); }
	public int GetValueCount(string name) { return settings.GetCount(name); }
	public string GetValue(string name, int index) { return settings.GetProperty(name, index); }

	public object Get(string name) {
		object value;
		items.TryGetValue(name, out value);
		return value;
	}

	public RowBuilder GetRow() { return row; }
	public RowBuilder CreateRow() { return new RowBuilder(); }
	public void AddValue(string name, string value) { row.AddValue(name, value); }
	public void AddRow(string name, string value) { row.SetProperty(name, value); }

	// Saves a copy of the row being built, which stays current; a finisher gets each saved row in turn.
	public void SaveRows() {
		RowBuilder done = row.Copy();
		saved.Add(done);
		if (finisher != null) {
			finisher.OnResponse(done);
		}
	}

	public void AddResultSet() {
		Results.Add(row.Copy());
	}

	public RowBuilder[] CallProcedure(IOperation operation, RowBuilder inputs) {
		return CallProcedure(operation, inputs, null);
	}

	public RowBuilder[] CallProcedure(IOperation operation, RowBuilder inputs, IFinishable finisher) {
		RequestContext child = new RequestContext(inputs, items);
		if (finisher != null) {
			child.finisher = new Forward(this, finisher);
		}
		operation.Execute(child);
		return child.saved.ToArray();
	}

	// Makes each row the called procedure saves the caller's current row before its finisher runs.
	private class Forward : IFinishable {
		private readonly RequestContext parent;
		private readonly IFinishable target;

		public Forward(RequestContext parent, IFinishable target) {
			this.parent = parent;
			this.target = target;
		}

		public void OnResponse(RowBuilder row) {
			parent.row = row.Copy();
			target.OnResponse(parent.row);
		}
	}
}

// The state every command shares: its inputs, its context, the parsed SQL and the connection.
internal class OperationBase {
	protected internal RowBuilder cmdProperties;
	protected internal IRequestContext context;
	protected internal EvdeFen.Sql.SqlCommandInfo command;
	protected internal HBaseConnection apacheHBaseConnection;
	protected internal FilterTranslator queryHelper;
	protected internal EvdeFen.Sql.QueryParameterCollection keyColumn;

	protected void Initialize(IRequestContext requestContext) {
		context = requestContext;
		cmdProperties = requestContext.GetSettings();
		command = (EvdeFen.Sql.SqlCommandInfo) requestContext.Get("command");
		apacheHBaseConnection = (HBaseConnection) requestContext.Get("connection");
		keyColumn = (EvdeFen.Sql.QueryParameterCollection) requestContext.Get("parameters");
		queryHelper = new FilterTranslator();
		queryHelper.SetConnection(apacheHBaseConnection);
	}

	// The text the REST server stores for a value of the column's type; dates use the DatetimeFormat setting.
	public static string EvaluateExpression(int dataType, EvdeFen.Sql.SqlValue value, int textFormat, HBaseConnection connection) {
		if (value == null || value.IsNull()) {
			return null;
		}
		if (dataType == EvdeFen.Sql.DataType.DATETIME && value.GetValue() is DateTime) {
			string format = connection == null ? null : connection.GetConnectionProperty("DatetimeFormat");
			return ((DateTime) value.GetValue()).ToString(ValueHelper.GetString(format, "yyyy-MM-dd'T'HH:mm:ss.fffzzz"), System.Globalization.CultureInfo.InvariantCulture);
		}
		return value.GetValueAsString((string) null, System.Globalization.CultureInfo.InvariantCulture);
	}
}

internal class FilterTranslatorBase {
}
}
