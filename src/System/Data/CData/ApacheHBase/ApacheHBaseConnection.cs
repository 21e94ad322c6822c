/*
 * Open copies the builder's settings into a key/value list for a new HBaseConnection and publishes
 * that connection only once its TESTCONNECTION run returns. Close sends DISCONNECT and drops it,
 * and between the two, commands reach the server through Inner.
 */
using System.Collections.Generic;
using System.Data.Common;
using ApacheHBaseConnector;

namespace System.Data.CData.ApacheHBase {
  /// <summary>
  /// A connection to the HBase REST server that the connection string's Server and Port name.
  /// Open asks the server for its table list (TESTCONNECTION); Close runs DISCONNECT.
  /// </summary>
  public sealed class ApacheHBaseConnection : DbConnection {
    private string connectionString = "";
    private ConnectionState state = ConnectionState.Closed;
    internal HBaseConnection Inner;

    public ApacheHBaseConnection() {
    }

    public ApacheHBaseConnection(string connectionString) {
      ConnectionString = connectionString;
    }

    public ApacheHBaseConnection(ApacheHBaseConnectionStringBuilder builder) : this(builder.ConnectionString) {
    }

    public override string ConnectionString {
      get { return connectionString; }
      // Null becomes an empty string, so Open always has some text to parse.
      set { connectionString = value ?? ""; }
    }

    public override string Database { get { return "ApacheHBase"; } }
    public override string DataSource { get { return Inner == null ? null : Inner.GetConnectionProperty("Server"); } }
    public override string ServerVersion { get { return ""; } }
    public override ConnectionState State { get { return state; } }

    public override void ChangeDatabase(string databaseName) {
      throw new NotSupportedException("Apache HBase has one database.");
    }

    public override void Open() {
      ApacheHBaseConnectionStringBuilder builder = new ApacheHBaseConnectionStringBuilder();
      builder.ConnectionString = connectionString;
      List<KeyValuePair<string, string>> settings = new List<KeyValuePair<string, string>>();
      foreach (string key in builder.Keys) {
        string lowerCaseKey = key.ToLowerInvariant();
        // Only keys the builder reports as worth serializing become settings, looked up in lower
        // case; values are turned to text with the invariant culture so that numbers do not depend
        // on the machine's locale.
        if (builder.ShouldSerialize(lowerCaseKey)) {
          settings.Add(new KeyValuePair<string, string>(key, Convert.ToString(builder[lowerCaseKey], Globalization.CultureInfo.InvariantCulture)));
        }
      }
      HBaseConnection inner = new HBaseConnection(settings);
      inner.Run("TESTCONNECTION", null, null, null);
      // These are set only after TESTCONNECTION returns, so a failing test leaves the connection
      // Closed and Inner as it was.
      Inner = inner;
      state = ConnectionState.Open;
    }

    public override void Close() {
      // Closing a closed connection does nothing; if DISCONNECT throws, the connection stays Open
      // and keeps Inner.
      if (state == ConnectionState.Open) {
        Inner.Run("DISCONNECT", null, null, null);
        Inner = null;
        state = ConnectionState.Closed;
      }
    }

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) {
      throw new NotSupportedException("Apache HBase does not support transactions.");
    }

    protected override DbCommand CreateDbCommand() {
      return new ApacheHBaseCommand(null, this);
    }
  }
}
