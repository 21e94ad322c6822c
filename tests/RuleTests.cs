// The rules the jobs rest on: filter JSON from WHERE clauses, base URLs, connection settings, type
// detection, local evaluation of what the server cannot filter, and the error paths.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.CData.ApacheHBase;
using ApacheHBaseConnector;
using EvdeFen.Sql;
using NUnit.Framework;

[TestFixture]
public class RuleTests {
  /// <summary>
  /// Parses a whole SELECT to reach its WHERE clause, then translates it with no parameters and an
  /// empty column map, returning the HBase filter as JSON.
  /// </summary>
  private static string Filter(string where) {
    SqlQueryStatement select = SqlCommandInfo.Parse("SELECT * FROM t WHERE " + where).GetSelect();
    return new FilterTranslator().BuildFilter(select, new QueryParameterCollection(), null, new ColumnMap()).ToJson();
  }

  // The filter for NOT (where), and'ed with the condition also when one is given.
  private static string Negated(string where, string also = null) {
    SqlExpression criteria = new SqlConditionNot(SqlCommandInfo.Parse("SELECT * FROM t WHERE " + where).GetSelect().GetCriteria());
    if (also != null) {
      criteria = new SqlCondition(criteria, SqlLogicalOperator.And, SqlCommandInfo.Parse("SELECT * FROM t WHERE " + also).GetSelect().GetCriteria());
    }
    return new FilterTranslator().BuildFilterExpression(criteria, false, new QueryParameterCollection(), null, new ColumnMap(), null, false).ToJson();
  }

  [Test]
  public void WhereClausesBecomeServerFilters() {
    // Filter values and column names are base64 encoded; a key equality becomes a RowFilter with a
    // BinaryComparator.
    Assert.AreEqual("{\"type\":\"RowFilter\",\"op\":\"EQUAL\",\"comparator\":{\"type\":\"BinaryComparator\",\"value\":\"YQ==\"}}", Filter("RowKey = 'a'"));
    // A LIKE with only a trailing % becomes a PrefixFilter on the key instead of a comparison.
    Assert.AreEqual("{\"type\":\"PrefixFilter\",\"value\":\"YWI=\"}", Filter("RowKey LIKE 'ab%'"));
    // AND of column conditions becomes a MUST_PASS_ALL list whose entries carry family and
    // qualifier separately; IN becomes a MUST_PASS_ONE list.
    string and = Filter("[cf:a] = 'x' AND [cf:b] > '5'");
    StringAssert.StartsWith("{\"type\":\"FilterList\",\"op\":\"MUST_PASS_ALL\"", and);
    StringAssert.Contains("\"op\":\"GREATER\",\"family\":\"Y2Y=\",\"qualifier\":\"Yg==\"", and);
    StringAssert.StartsWith("{\"type\":\"FilterList\",\"op\":\"MUST_PASS_ONE\"", Filter("[cf:a] IN ('x', 'y')"));
    StringAssert.Contains("\"op\":\"NOT_EQUAL\"", Filter("[cf:a] <> 'x'"));
    // Negation is pushed into each comparison by flipping its operator, e.g. NOT (RowKey < 'b')
    // becomes GREATER_OR_EQUAL.
    StringAssert.Contains("\"op\":\"NOT_EQUAL\"", Negated("[cf:a] = 'x'"));
    StringAssert.Contains("\"op\":\"GREATER_OR_EQUAL\"", Negated("RowKey < 'b'"));
    // NOT IN becomes a MUST_PASS_ALL of not-equal tests, so no EQUAL comparison may remain.
    string notIn = Negated("[cf:a] IN ('x', 'y')");
    StringAssert.StartsWith("{\"type\":\"FilterList\",\"op\":\"MUST_PASS_ALL\"", notIn);
    StringAssert.DoesNotContain("\"op\":\"EQUAL\"", notIn);
    // For NOT (x OR y) AND z, the outer MUST_PASS_ALL's first member must itself be the
    // MUST_PASS_ALL built from the negated OR.
    string notOr = Negated("[cf:a] = 'x' OR [cf:a] = 'y'", "[cf:b] = 'z'");
    StringAssert.StartsWith("{\"type\":\"FilterList\",\"op\":\"MUST_PASS_ALL\",\"filters\":[{\"type\":\"FilterList\",\"op\":\"MUST_PASS_ALL\"", notOr);
  }

  [Test]
  public void BaseUrlJoinsServerAndPort() {
    RowBuilder settings = new RowBuilder();
    settings.SetProperty("server", "localhost");
    settings.SetProperty("port", "8080");
    Assert.AreEqual("http://localhost:8080/", HBaseConnectorBase.BuildBaseUrl(settings));
    settings.SetProperty("server", "https://host/base");
    Assert.AreEqual("https://host:8080/base/", HBaseConnectorBase.BuildBaseUrl(settings));
    settings.SetProperty("port", "");
    Assert.AreEqual("https://host/base/", HBaseConnectorBase.BuildBaseUrl(settings));
  }

  [Test]
  public void ServerWithItsPortInTheUrlNeedsNoPortSetting() {
    // The port is carried in the Server URL with no Port setting, and the connection must still
    // reach the test server and create a table.
    using (ApacheHBaseConnection c = new ApacheHBaseConnection("Server=http://localhost:" + Server.Port)) {
      c.Open();
      JobTests.Exec(c, "CREATE TABLE rules_url (info)");
      CollectionAssert.Contains(JobTests.Column(JobTests.Query(c, "SELECT TableName FROM sys_tables"), "TableName"), "rules_url");
    }
  }

  [Test]
  public void RowReadsReturnTheColumnsAskedAndKeepTheRow() {
    using (ApacheHBaseConnection c = Server.Open()) {
      JobTests.Fill(c, "rules_row", 1);
      // Calls the select operation directly, without SQL, for one row key and one requested
      // column.
      RowBuilder read = new RowBuilder();
      read.SetProperty("server", "localhost");
      read.SetProperty("port", Server.Port.ToString());
      read.SetProperty("tablename", "rules_row");
      read.SetProperty("row_key", "k1");
      read.AddProperty("columns", "info:name");
      RowBuilder[] rows = new RequestContext(new RowBuilder(), new Dictionary<string, object>()).CallProcedure(new HBaseSelectOperation(), read);
      Assert.AreEqual("name1", rows[0].GetProperty("info:name"));
      // Only the requested column comes back, so info:n stays unset although the row holds it.
      Assert.IsNull(rows[0].GetProperty("info:n"));
      // A schemaonly call must leave the stored row as it was, which the read of info:name below
      // checks.
      read.SetProperty("schemaonly", "TRUE");
      new RequestContext(new RowBuilder(), new Dictionary<string, object>()).CallProcedure(new HBaseSelectOperation(), read);
      CollectionAssert.AreEqual(new[] { "name1" }, JobTests.Column(JobTests.Query(c, "SELECT [info:name] FROM rules_row"), "info:name"));
    }
  }

  [Test]
  public void ConnectionSettingsReachTheOperations() {
    // Connection keys map to operation properties: Page Size becomes PageSize, a user brings the
    // BASIC auth scheme, and Port 443 is not passed on as its own property.
    HBaseConnection connection = new HBaseConnection(new Dictionary<string, string> { { "Server", "https://h" }, { "Port", "443" }, { "User", "u" }, { "Page Size", "7" } });
    RowBuilder row = new RowBuilder();
    ConnectionParamsBuilder.ApplyConnectionProperties(new RequestContext(row, new Dictionary<string, object> { { "connection", connection } }), row);
    Assert.AreEqual("https://h", row.GetProperty("Server"));
    Assert.IsNull(row.GetProperty("Port"));
    Assert.AreEqual("BASIC", row.GetProperty("authscheme"));
    Assert.AreEqual("7", row.GetProperty("PageSize"));
  }

  [Test]
  public void RowScanDetectsColumnTypes() {
    using (ApacheHBaseConnection c = Server.Open("TypeDetectionScheme=RowScan")) {
      JobTests.Fill(c, "rules_types", 2);
      DataTable columns = JobTests.Query(c, "SELECT ColumnName, DataTypeName FROM sys_tablecolumns WHERE TableName = 'rules_types' AND ColumnName = 'info:n'");
      // With row scanning, info:n holding 1 and 2 is detected as int, and a read gives back the
      // number 2 instead of text.
      CollectionAssert.AreEqual(new[] { "int" }, JobTests.Column(columns, "DataTypeName"));
      Assert.AreEqual(2L, JobTests.Query(c, "SELECT [info:n] FROM rules_types WHERE RowKey = 'k2'").Rows[0][0]);
    }
  }

  /// <summary>
  /// Runs once with default settings and once with SQL filtering; the table name is suffixed with
  /// the settings' length (0 and 28), so the two cases use separate tables.
  /// </summary>
  [TestCase("")]
  [TestCase("Other=\"UseSQLFiltering=true\"")]
  public void ConditionsTheServerCannotApplyAreAppliedLocally(string settings) {
    using (ApacheHBaseConnection c = Server.Open(settings)) {
      JobTests.Fill(c, "rules_local" + settings.Length, 5);
      JobTests.Exec(c, "INSERT INTO rules_local" + settings.Length + " (RowKey, [info:n]) VALUES ('k6', '6')");
      // k1..k5 have a name, and k6 has n 6 but no name. IS NULL keeps k6, NOT IN (1, 2, 3) keeps
      // k4 to k6, excluding k5 leaves k4 and k6, and DESC with LIMIT 2 gives k6, k4.
      DataTable rows = JobTests.Query(c, "SELECT RowKey FROM rules_local" + settings.Length + " WHERE ([info:name] IS NULL OR NOT [info:n] IN (@p0, '2', '3')) AND RowKey <> 'k5' ORDER BY RowKey DESC LIMIT 2", "1");
      CollectionAssert.AreEqual(new[] { "k6", "k4" }, JobTests.Column(rows, "RowKey"));
      // NOT LIKE 'k1%' drops k1, NOT LIKE '%6%' drops k6, and name NOT LIKE '%e5' drops name5's
      // row, leaving k2, k3 and k4.
      rows = JobTests.Query(c, "SELECT RowKey FROM rules_local" + settings.Length + " WHERE RowKey NOT LIKE 'k1%' AND RowKey NOT LIKE '%6%' AND [info:name] NOT LIKE '%e5'");
      CollectionAssert.AreEquivalent(new[] { "k2", "k3", "k4" }, JobTests.Column(rows, "RowKey"));
    }
  }

  [Test]
  public void ModifyErrorsNameTheirCause() {
    using (ApacheHBaseConnection c = Server.Open()) {
      JobTests.Fill(c, "rules_errors", 1);
      // Each failure must carry its cause: a key that is already present, a missing RowKey, an
      // update of an absent row, an OR in a DELETE, a table created twice, and an ALTER of a
      // missing table.
      StringAssert.Contains("already exists", Assert.Catch(() => JobTests.Exec(c, "INSERT INTO rules_errors (RowKey, [info:n]) VALUES ('k1', '1')")).Message);
      StringAssert.Contains("A RowKey must be specified", Assert.Catch(() => JobTests.Exec(c, "INSERT INTO rules_errors ([info:n]) VALUES ('1')")).Message);
      StringAssert.Contains("does not exist", Assert.Catch(() => JobTests.Exec(c, "UPDATE rules_errors SET [info:n] = '2' WHERE RowKey = 'nope'")).Message);
      StringAssert.Contains("Invalid use of OR operator", Assert.Catch(() => JobTests.Exec(c, "DELETE FROM rules_errors WHERE RowKey = 'k1' OR [info:n] = '1'")).Message);
      StringAssert.Contains("already exists", Assert.Catch(() => JobTests.Exec(c, "CREATE TABLE rules_errors (info)")).Message);
      StringAssert.Contains("cannot be updated", Assert.Catch(() => JobTests.Exec(c, "ALTER TABLE rules_missing ADD x")).Message);
      // A placeholder with no bound value must fail with a message naming it.
      StringAssert.Contains("@p0", Assert.Catch(() => JobTests.Query(c, "SELECT * FROM rules_errors WHERE [info:n] = @p0")).Message);
    }
  }
}
