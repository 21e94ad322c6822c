/*
 * Runs SQL through the connector: ExecuteTable copies the parameters into a
 * QueryParameterCollection, runs the text on the open connection's inner HBaseConnection, reads
 * every row at once and loads them into a DataTable whose column types come from the values. The
 * reader, non-query and scalar entry points all go through ExecuteTable, so each one runs the
 * statement fully and keeps all of its rows in memory. Parameters live in a list whose name
 * lookups ignore case.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using EvdeFen.Sql;

namespace System.Data.CData.ApacheHBase {
  /// <summary>
  /// One SQL statement with @name parameters, run on an open ApacheHBaseConnection. Results come
  /// back in a DataTable-backed reader.
  /// </summary>
  public sealed class ApacheHBaseCommand : DbCommand {
    private readonly ApacheHBaseParameterCollection parameters = new ApacheHBaseParameterCollection();

    public ApacheHBaseCommand() {
    }

    public ApacheHBaseCommand(string commandText, ApacheHBaseConnection connection) {
      CommandText = commandText;
      DbConnection = connection;
    }

    public override string CommandText { get; set; }
    public override int CommandTimeout { get; set; }
    public override CommandType CommandType { get; set; }
    public override bool DesignTimeVisible { get; set; }
    public override UpdateRowSource UpdatedRowSource { get; set; }
    protected override DbConnection DbConnection { get; set; }
    protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
    protected override DbTransaction DbTransaction { get; set; }

    public new ApacheHBaseParameterCollection Parameters { get { return parameters; } }

    public override void Cancel() {
    }

    public override void Prepare() {
    }

    protected override DbParameter CreateDbParameter() {
      return new ApacheHBaseParameter();
    }

    // Runs the statement and reads all of its rows into a table.
    public DataTable ExecuteTable() {
      ApacheHBaseConnection connection = (ApacheHBaseConnection) DbConnection;
      // This check runs on every execution: a command with no connection, or with a connection not
      // yet opened or already closed, fails here before anything reaches the server.
      if (connection == null || connection.State != ConnectionState.Open) {
        throw new InvalidOperationException("The command needs an open connection.");
      }
      QueryParameterCollection values = new QueryParameterCollection();
      // Each parameter goes over under its name as written, together with its raw Value, in
      // collection order.
      foreach (ApacheHBaseParameter p in parameters) {
        values.Add(new QueryParameter(p.ParameterName, p.Value));
      }
      ResultSet result = ResultSet.ReadAll(connection.Inner.ExecuteQuery(CommandText, values));
      DataTable table = new DataTable();
      for (int i = 0; i < result.Columns.Length; i++) {
        // String is the start value. The first non-null value sets the column's type, and a later
        // value of another type turns it to Object, which then stays: a column of ints gives
        // Int32, Int32 followed by Int64 gives Object, and an all-null column stays String.
        Type type = typeof(string);
        foreach (object[] row in result.Rows) {
          if (row[i] != null) {
            type = type == typeof(string) || type == row[i].GetType() ? row[i].GetType() : typeof(object);
          }
        }
        // The alias wins over the column name; if two result columns end up with the same name,
        // DataTable throws a DuplicateNameException.
        table.Columns.Add(result.Columns[i].GetAlias() ?? result.Columns[i].GetColumnName(), type);
      }
      foreach (object[] row in result.Rows) {
        // DataTable marks missing cells with DBNull.Value, so null cells are swapped for it.
        table.Rows.Add(Array.ConvertAll(row, v => v ?? DBNull.Value));
      }
      return table;
    }

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) {
      return ExecuteTable().CreateDataReader();
    }

    public override int ExecuteNonQuery() {
      // Returns the number of rows in the statement's result, read through the same path as a
      // query.
      return ExecuteTable().Rows.Count;
    }

    public override object ExecuteScalar() {
      DataTable table = ExecuteTable();
      // Returns null when the result has no rows or no columns; a null first cell comes back as
      // DBNull.Value, since that is what the table stores.
      return table.Rows.Count == 0 || table.Columns.Count == 0 ? null : table.Rows[0][0];
    }
  }

  public sealed class ApacheHBaseParameter : DbParameter {
    public ApacheHBaseParameter() {
    }

    public ApacheHBaseParameter(string name, object value) {
      ParameterName = name;
      Value = value;
    }

    public override DbType DbType { get; set; }
    public override ParameterDirection Direction { get; set; }
    public override bool IsNullable { get; set; }
    public override string ParameterName { get; set; }
    public override int Size { get; set; }
    public override string SourceColumn { get; set; }
    public override bool SourceColumnNullMapping { get; set; }
    public override object Value { get; set; }

    public override void ResetDbType() {
    }
  }

  public sealed class ApacheHBaseParameterCollection : DbParameterCollection {
    private readonly List<ApacheHBaseParameter> items = new List<ApacheHBaseParameter>();

    public ApacheHBaseParameter AddWithValue(string name, object value) {
      ApacheHBaseParameter parameter = new ApacheHBaseParameter(name, value);
      items.Add(parameter);
      return parameter;
    }

    public override int Count { get { return items.Count; } }
    public override object SyncRoot { get { return ((ICollection) items).SyncRoot; } }
    /// <summary>
    /// A value that is not an ApacheHBaseParameter throws InvalidCastException; the returned index
    /// is the new item's place at the end of the list.
    /// </summary>
    public override int Add(object value) { items.Add((ApacheHBaseParameter) value); return items.Count - 1; }
    public override void AddRange(Array values) { foreach (object v in values) Add(v); }
    public override void Clear() { items.Clear(); }
    public override bool Contains(object value) { return items.Contains(value as ApacheHBaseParameter); }
    public override bool Contains(string value) { return IndexOf(value) >= 0; }
    public override void CopyTo(Array array, int index) { ((ICollection) items).CopyTo(array, index); }
    public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    public override int IndexOf(object value) { return items.IndexOf(value as ApacheHBaseParameter); }
    /// <summary>
    /// Matches names without regard to case and returns -1 when the name is absent, which makes the
    /// name-based RemoveAt, GetParameter and SetParameter throw ArgumentOutOfRangeException from
    /// the list.
    /// </summary>
    public override int IndexOf(string parameterName) { return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
    public override void Insert(int index, object value) { items.Insert(index, (ApacheHBaseParameter) value); }
    public override void Remove(object value) { items.Remove(value as ApacheHBaseParameter); }
    public override void RemoveAt(int index) { items.RemoveAt(index); }
    public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
    protected override DbParameter GetParameter(int index) { return items[index]; }
    protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
    protected override void SetParameter(int index, DbParameter value) { items[index] = (ApacheHBaseParameter) value; }
    protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (ApacheHBaseParameter) value; }
  }
}
