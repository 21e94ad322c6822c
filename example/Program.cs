// The README example: creates a table, writes, reads, changes and deletes rows, lists the tables
// and columns, drops the table, and shows the error a missing table gives.
using System;
using System.Data;
using System.Data.CData.ApacheHBase;

class Program {
  static void Main(string[] args) {
    string port = args.Length > 0 ? args[0] : "8080";
    ApacheHBaseConnectionStringBuilder builder = new ApacheHBaseConnectionStringBuilder();
    builder.ConnectionString = "Server=http://localhost;Port=" + port;
    using (ApacheHBaseConnection connection = new ApacheHBaseConnection(builder)) {
      connection.Open();
      Run(connection, "CREATE TABLE people (info)");
      // Each array holds the row key, name and age, in the order the three parameters below read
      // them.
      foreach (string[] person in new[] { new[] { "p1", "Ada", "36" }, new[] { "p2", "Alan", "41" }, new[] { "p3", "Grace", "85" } }) {
        // A new command for each row, so each one carries only its own three parameters.
        ApacheHBaseCommand insert = new ApacheHBaseCommand("INSERT INTO people (RowKey, [info:name], [info:age]) VALUES (@key, @name, @age)", connection);
        insert.Parameters.AddWithValue("@key", person[0]);
        insert.Parameters.AddWithValue("@name", person[1]);
        insert.Parameters.AddWithValue("@age", person[2]);
        Console.WriteLine("Inserted " + insert.ExecuteNonQuery() + " row: " + person[0]);
      }
      // LIKE 'A%' matches Ada and Alan, so only rows p1 and p2 print.
      Print(connection, "SELECT RowKey, [info:name], [info:age] FROM people WHERE [info:name] LIKE 'A%' ORDER BY RowKey");
      Run(connection, "UPDATE people SET [info:age] = '37' WHERE RowKey = 'p1'");
      Run(connection, "DELETE FROM people WHERE RowKey = 'p2'");
      // After the update and delete, this prints p1 with age 37 and p3.
      Print(connection, "SELECT * FROM people");
      Print(connection, "SELECT TableName FROM sys_tables");
      Print(connection, "SELECT ColumnName, DataTypeName FROM sys_tablecolumns WHERE TableName = 'people'");
      Run(connection, "DROP TABLE people");
      // The table is gone now, so this select fails and the catch prints the error instead of
      // ending the program.
      try {
        Print(connection, "SELECT * FROM people");
      } catch (Exception ex) {
        Console.WriteLine("Error: " + ex.Message);
      }
    }
  }

  static void Run(ApacheHBaseConnection connection, string sql) {
    // Prints the statement and the count ExecuteNonQuery returns.
    Console.WriteLine(sql + " -> " + new ApacheHBaseCommand(sql, connection).ExecuteNonQuery());
  }

  static void Print(ApacheHBaseConnection connection, string sql) {
    Console.WriteLine(sql);
    using (IDataReader reader = new ApacheHBaseCommand(sql, connection).ExecuteReader()) {
      while (reader.Read()) {
        string[] values = new string[reader.FieldCount];
        for (int i = 0; i < values.Length; i++) {
          // Each row prints as name=value pairs in column order.
          values[i] = reader.GetName(i) + "=" + reader.GetValue(i);
        }
        Console.WriteLine("  " + string.Join(", ", values));
      }
    }
  }
}
