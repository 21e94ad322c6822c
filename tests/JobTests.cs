// One test per job the provider offers, run through the public ADO.NET classes against the stand-in.
using System;
using System.Data;
using System.Data.CData.ApacheHBase;
using System.Linq;
using NUnit.Framework;

[TestFixture]
public class JobTests {
  /// <summary>
  /// Returns the affected-row count the provider reports, which the tests below compare with the
  /// number of rows they expect to change.
  /// </summary>
  public static int Exec(ApacheHBaseConnection c, string sql, params object[] values) {
    return Command(c, sql, values).ExecuteNonQuery();
  }

  public static DataTable Query(ApacheHBaseConnection c, string sql, params object[] values) {
    DataTable table = new DataTable();
    using (IDataReader reader = Command(c, sql, values).ExecuteReader()) {
      table.Load(reader);
    }
    return table;
  }

  private static ApacheHBaseCommand Command(ApacheHBaseConnection c, string sql, object[] values) {
    ApacheHBaseCommand command = new ApacheHBaseCommand(sql, c);
    for (int i = 0; i < values.Length; i++) {
      command.Parameters.AddWithValue("@p" + i, values[i]);
    }
    return command;
  }

  /// <summary>
  /// Convert.ToString turns every cell into text, and DBNull into an empty string, so asserts
  /// compare strings even for typed columns such as IsKey, which reads as True or False.
  /// </summary>
  public static string[] Column(DataTable table, string name) {
    return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[name])).ToArray();
  }

  // A table with rows k1..kn, info:n holding the number and info:name a name.
  public static void Fill(ApacheHBaseConnection c, string table, int rows) {
    // Only the family info is declared; the qualifiers n and name appear through the inserts. Each
    // row is one INSERT with three bound values, e.g. i = 3 binds k3, "3" and name3 to @p0, @p1
    // and @p2.
    Exec(c, "CREATE TABLE " + table + " (info)");
    for (int i = 1; i <= rows; i++) {
      Exec(c, "INSERT INTO " + table + " (RowKey, [info:n], [info:name]) VALUES (@p0, @p1, @p2)", "k" + i, i.ToString(), "name" + i);
    }
  }

  [Test]
  public void OpenAndCloseRunAgainstTheServer() {
    ApacheHBaseConnection c = Server.Open();
    Assert.AreEqual(ConnectionState.Open, c.State);
    c.Close();
    Assert.AreEqual(ConnectionState.Closed, c.State);
    ApacheHBaseConnection nowhere = new ApacheHBaseConnection("Server=http://localhost;Port=1");
    // Opening against a port where the test expects no listener must fail;
    // Is.InstanceOf<Exception> accepts any exception type.
    Assert.Throws(Is.InstanceOf<Exception>(), () => nowhere.Open());
  }

  [Test]
  public void CreateTableThenInsertAndSelectWithParameters() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Fill(c, "jobs_select", 3);
      // With n from 1 to 3, the condition n >= "2" keeps k2 and k3; AreEquivalent ignores order
      // because no ORDER BY is given.
      DataTable rows = Query(c, "SELECT RowKey, [info:name] FROM jobs_select WHERE [info:n] >= @p0", "2");
      CollectionAssert.AreEquivalent(new[] { "k2", "k3" }, Column(rows, "RowKey"));
      CollectionAssert.AreEquivalent(new[] { "name2", "name3" }, Column(rows, "info:name"));
    }
  }

  [Test]
  public void JoinMatchesRowsOfTwoTables() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Fill(c, "jobs_left", 3);
      Fill(c, "jobs_right", 2);
      // jobs_left holds n 1..3 and jobs_right 1..2, so only n 1 and 2 match and k3 drops out of
      // the inner join; b's name is read under the alias other.
      DataTable rows = Query(c, "SELECT a.RowKey, b.[info:name] AS other FROM jobs_left a JOIN jobs_right b ON a.[info:n] = b.[info:n] ORDER BY a.RowKey");
      CollectionAssert.AreEqual(new[] { "k1", "k2" }, Column(rows, "RowKey"));
      CollectionAssert.AreEqual(new[] { "name1", "name2" }, Column(rows, "other"));
    }
  }

  [Test]
  public void UpdateChangesOneRowOrEachRowTheKeysName() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Fill(c, "jobs_update", 3);
      // The count is the number of rows changed: one for a key equality, two below for IN (k1,
      // k3).
      Assert.AreEqual(1, Exec(c, "UPDATE jobs_update SET [info:name] = @p0 WHERE RowKey = @p1", "changed", "k2"));
      DataTable rows = Query(c, "SELECT [info:name] FROM jobs_update ORDER BY RowKey");
      CollectionAssert.AreEqual(new[] { "name1", "changed", "name3" }, Column(rows, "info:name"));
      Assert.AreEqual(2, Exec(c, "UPDATE jobs_update SET [info:name] = @p0 WHERE RowKey IN (@p1, @p2)", "both", "k1", "k3"));
      rows = Query(c, "SELECT [info:name] FROM jobs_update ORDER BY RowKey");
      CollectionAssert.AreEqual(new[] { "both", "changed", "both" }, Column(rows, "info:name"));
      // The test expects sys_identity to hold only the keys of the latest modification, so k2 from
      // the first update is absent.
      DataTable identity = Query(c, "SELECT Id, Operation FROM sys_identity");
      CollectionAssert.AreEquivalent(new[] { "k1", "k3" }, Column(identity, "Id"));
      CollectionAssert.AreEqual(new[] { "UPDATED", "UPDATED" }, Column(identity, "Operation"));
    }
  }

  [Test]
  public void DeleteRemovesOneRow() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Fill(c, "jobs_delete", 2);
      Assert.AreEqual(1, Exec(c, "DELETE FROM jobs_delete WHERE RowKey = 'k1'"));
      CollectionAssert.AreEqual(new[] { "k2" }, Column(Query(c, "SELECT * FROM jobs_delete"), "RowKey"));
      // Deleted keys are expected in sys_identity with Operation DELETED.
      CollectionAssert.AreEqual(new[] { "k1" }, Column(Query(c, "SELECT Id FROM sys_identity WHERE Operation = 'DELETED'"), "Id"));
    }
  }

  [Test]
  public void UpsertWritesTheRowItNames() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Fill(c, "jobs_upsert", 1);
      // Unlike INSERT, which fails with already exists on a present key (see RuleTests), UPSERT
      // overwrites k1's cell.
      Exec(c, "UPSERT INTO jobs_upsert (RowKey, [info:name]) VALUES ('k1', 'again')");
      CollectionAssert.AreEqual(new[] { "again" }, Column(Query(c, "SELECT [info:name] FROM jobs_upsert"), "info:name"));
    }
  }

  [Test]
  public void InsertSelectCopiesTheSelectedRows() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Fill(c, "jobs_source", 3);
      Exec(c, "CREATE TABLE jobs_copy (info)");
      // Of k1..k3, the condition drops k2, so two rows are copied and two are reported, both as
      // INSERTED in sys_identity.
      Assert.AreEqual(2, Exec(c, "INSERT INTO jobs_copy (RowKey, [info:name]) SELECT RowKey, [info:name] FROM jobs_source WHERE RowKey <> 'k2'"));
      CollectionAssert.AreEquivalent(new[] { "k1", "k3" }, Column(Query(c, "SELECT RowKey FROM jobs_copy"), "RowKey"));
      CollectionAssert.AreEquivalent(new[] { "k1", "k3" }, Column(Query(c, "SELECT Id FROM sys_identity WHERE Operation = 'INSERTED'"), "Id"));
    }
  }

  [Test]
  public void AlterTableAddsAColumnFamily() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Exec(c, "CREATE TABLE jobs_alter (info)");
      Exec(c, "ALTER TABLE jobs_alter ADD extra");
      // The insert into extra:x relies on the ALTER having added the family extra; the table was
      // created with info only.
      Exec(c, "INSERT INTO jobs_alter (RowKey, [extra:x]) VALUES ('r', 'v')");
      CollectionAssert.AreEqual(new[] { "v" }, Column(Query(c, "SELECT [extra:x] FROM jobs_alter"), "extra:x"));
    }
  }

  [Test]
  public void DropTableRemovesItAndAMissingTableIsAnError() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Exec(c, "CREATE TABLE jobs_drop (info)");
      // DROP reports one affected row. Dropping again must fail, and so must a select, each with
      // its own message.
      Assert.AreEqual(1, Exec(c, "DROP TABLE jobs_drop"));
      CollectionAssert.DoesNotContain(Column(Query(c, "SELECT TableName FROM sys_tables"), "TableName"), "jobs_drop");
      Exception ex = Assert.Catch(() => Exec(c, "DROP TABLE jobs_drop"));
      StringAssert.Contains("Table does not exist", ex.Message);
      ex = Assert.Catch(() => Query(c, "SELECT * FROM jobs_drop"));
      StringAssert.Contains("Get table schema failed", ex.Message);
    }
  }

  [Test]
  public void SysTablesAndSysTableColumnsListWhatTheServerHolds() {
    using (ApacheHBaseConnection c = Server.Open()) {
      Fill(c, "jobs_meta", 1);
      CollectionAssert.Contains(Column(Query(c, "SELECT TableName FROM sys_tables"), "TableName"), "jobs_meta");
      DataTable columns = Query(c, "SELECT ColumnName, IsKey FROM sys_tablecolumns WHERE TableName = @p0", "jobs_meta");
      CollectionAssert.AreEquivalent(new[] { "RowKey", "info:n", "info:name" }, Column(columns, "ColumnName"));
      CollectionAssert.AreEquivalent(new[] { "True", "False", "False" }, Column(columns, "IsKey"));
    }
  }

  [Test]
  public void SelectReadsEveryPageOfTheScan() {
    // With PageSize=2, five rows span pages of 2, 2 and 1; the count of 5 fails if any page after
    // the first is lost.
    using (ApacheHBaseConnection c = Server.Open("PageSize=2")) {
      Fill(c, "jobs_pages", 5);
      Assert.AreEqual(5, Query(c, "SELECT * FROM jobs_pages").Rows.Count);
    }
  }
}
