// The system tables that MetadataDataAccess answers besides the table and column lists.
using System.Data;
using System.Data.CData.ApacheHBase;
using NUnit.Framework;

[TestFixture]
public class MetadataTests {
  [Test]
  public void SystemTablesAnswerFromTheConnection() {
    // Row Scan Depth is set only so that sys_connection_props can be checked to echo it back as
    // 50.
    using (ApacheHBaseConnection c = Server.Open("Row Scan Depth=50")) {
      JobTests.Fill(c, "meta_keys", 1);
      CollectionAssert.AreEqual(new[] { "ApacheHBase" }, JobTests.Column(JobTests.Query(c, "SELECT CatalogName FROM sys_catalogs"), "CatalogName"));
      CollectionAssert.AreEqual(new[] { "ApacheHBase" }, JobTests.Column(JobTests.Query(c, "SELECT SchemaName FROM sys_schemas"), "SchemaName"));
      CollectionAssert.AreEqual(new[] { "50" }, JobTests.Column(JobTests.Query(c, "SELECT Value FROM sys_connection_props WHERE Name = 'Row Scan Depth'"), "Value"));
      CollectionAssert.AreEqual(new[] { "[" }, JobTests.Column(JobTests.Query(c, "SELECT VALUE FROM sys_sqlinfo WHERE NAME = 'IDENTIFIER_QUOTE_OPEN_CHAR'"), "VALUE"));
      CollectionAssert.AreEqual(new[] { "RowKey" }, JobTests.Column(JobTests.Query(c, "SELECT ColumnName FROM sys_keycolumns WHERE TableName = 'meta_keys'"), "ColumnName"));
      Assert.AreEqual(0, JobTests.Query(c, "SELECT * FROM sys_procedures").Rows.Count);
      // These tables only have to answer without error; their rows are not checked.
      foreach (string table in new[] { "sys_identity", "sys_information", "sys_options", "sys_indexes", "sys_views", "sys_tablesviews", "sys_querystats" }) {
        Assert.DoesNotThrow(() => JobTests.Query(c, "SELECT * FROM " + table), table);
      }
      // An unknown system table must fail with a message that names it.
      StringAssert.Contains("sys_nothing", Assert.Catch(() => JobTests.Query(c, "SELECT * FROM sys_nothing")).Message);
    }
  }
}
