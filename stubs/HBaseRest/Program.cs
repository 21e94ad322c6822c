// Stand-in for the Apache HBase REST server: an in-memory server that answers the requests this
// provider sends (table list, cluster status, table schema, scanners with filters, rows and cells).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Google.Protobuf;

namespace HBaseRest
{
	public class Program
	{
		static int Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : (Environment.GetEnvironmentVariable("HBASE_REST_PORT") ?? "8080");
			Server server = new Server(int.Parse(port));
			server.Start();
			Console.WriteLine("HBase REST stand-in listening on http://localhost:" + port + "/");
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
			return 0;
		}
	}

	// One stored table: its column families and its rows, each row a sorted map of column to value.
	public class Table
	{
		public string Name;
		public List<string> Families = new List<string>();
		public SortedDictionary<string, SortedDictionary<string, Cell>> Rows = new SortedDictionary<string, SortedDictionary<string, Cell>>(StringComparer.Ordinal);
	}

	public class Cell
	{
		public long Timestamp;
		public byte[] Value;
	}

	class Scanner
	{
		public Table Table;
		public List<string> Keys;
		public List<string> Columns;
		public int Position;
	}

	public class Server
	{
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();
		readonly Dictionary<string, Scanner> scanners = new Dictionary<string, Scanner>();
		readonly int port;
		int nextScanner;
		long clock;

		public Server(int port)
		{
			this.port = port;
			listener.Prefixes.Add("http://localhost:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			new System.Threading.Thread(Loop) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; }
				try
				{
					// Requests are served one at a time under this single lock, unlike the real
					// HBase REST server, which handles them concurrently.
					lock (tables) { Handle(ctx); }
				}
				catch (Exception ex)
				{
					Reply(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
				}
			}
		}

		static void Reply(HttpListenerContext ctx, int status, string type, byte[] body)
		{
			ctx.Response.StatusCode = status;
			if (type != null) ctx.Response.ContentType = type;
			if (body != null && body.Length > 0) ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		static void Status(HttpListenerContext ctx, int status, string text)
		{
			Reply(ctx, status, "text/plain", Encoding.UTF8.GetBytes(text));
		}

		void Handle(HttpListenerContext ctx)
		{
			string method = ctx.Request.HttpMethod;
			string[] parts = ctx.Request.Url.AbsolutePath.Trim('/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
			string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
			bool protobuf = (ctx.Request.Headers["Accept"] ?? "").Contains("protobuf");

			if (parts.Length == 0)
			{
				List<string> names = tables.Keys.OrderBy(n => n, StringComparer.Ordinal).ToList();
				if (protobuf) { Reply(ctx, 200, "application/x-protobuf", Proto.TableList(names)); return; }
				Reply(ctx, 200, "text/plain", Encoding.UTF8.GetBytes(string.Join("\n", names) + "\n"));
				return;
			}
			if (parts.Length == 2 && parts[0] == "status" && parts[1] == "cluster")
			{
				// Always answers protobuf, whatever the Accept header asks; the real server also
				// serves the cluster status as text, XML or JSON.
				Reply(ctx, 200, "application/x-protobuf", Proto.ClusterStatus("localhost:" + port, tables.Keys.OrderBy(n => n, StringComparer.Ordinal).ToList()));
				return;
			}

			string tableName = parts[0];
			Table table;
			tables.TryGetValue(tableName, out table);

			if (parts.Length >= 2 && parts[1] == "schema")
			{
				HandleSchema(ctx, method, tableName, table, body);
				return;
			}
			if (table == null) { Status(ctx, 404, "Not found"); return; }
			if (parts.Length >= 2 && parts[1] == "scanner")
			{
				HandleScanner(ctx, method, table, parts, body);
				return;
			}
			if (parts.Length < 2) { Status(ctx, 400, "Bad request"); return; }
			HandleRow(ctx, method, table, parts, body, protobuf);
		}

		void HandleSchema(HttpListenerContext ctx, string method, string name, Table table, string body)
		{
			if (method == "GET")
			{
				if (table == null) { Status(ctx, 404, "Not found"); return; }
				// Answers JSON whatever the Accept header asks, where the real server also gives
				// XML or protobuf, and lists only family names without family settings such as
				// versions or compression.
				string json = new JavaScriptSerializer().Serialize(new Dictionary<string, object> {
					{ "name", table.Name },
					{ "ColumnSchema", table.Families.Select(f => new Dictionary<string, object> { { "name", f } }).ToArray() } });
				Reply(ctx, 200, "application/json", Encoding.UTF8.GetBytes(json));
				return;
			}
			if (method == "DELETE")
			{
				if (table == null) { Status(ctx, 404, "Not found"); return; }
				tables.Remove(name);
				Status(ctx, 200, "OK");
				return;
			}
			// PUT replaces the table's families, POST adds to them; both create a missing table.
			List<string> families = new List<string>();
			Dictionary<string, object> schema = body.TrimStart().StartsWith("<") ? null : new JavaScriptSerializer().DeserializeObject(body) as Dictionary<string, object>;
			if (schema != null && schema.ContainsKey("ColumnSchema"))
			{
				foreach (object c in (object[])schema["ColumnSchema"])
				{
					families.Add((string)((Dictionary<string, object>)c)["name"]);
				}
			}
			else if (schema == null)
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml(body);
				foreach (System.Xml.XmlElement c in doc.GetElementsByTagName("ColumnSchema")) families.Add(c.GetAttribute("name"));
			}
			bool created = table == null;
			if (created)
			{
				table = new Table { Name = name };
				tables[name] = table;
			}
			if (method == "PUT") table.Families.Clear();
			foreach (string f in families) if (!table.Families.Contains(f)) table.Families.Add(f);
			Status(ctx, created ? 201 : 200, "OK");
		}

		void HandleScanner(HttpListenerContext ctx, string method, Table table, string[] parts, string body)
		{
			// The scanner's startRow, endRow, batch and time attributes are not read, so every row
			// the filter accepts is returned; the real server honours them.
			if (parts.Length == 2 && (method == "POST" || method == "PUT"))
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml(body);
				List<string> columns = new List<string>();
				foreach (System.Xml.XmlElement c in doc.GetElementsByTagName("column")) columns.Add(c.InnerText);
				System.Xml.XmlNodeList filterNodes = doc.GetElementsByTagName("filter");
				Filter filter = filterNodes.Count > 0 ? Filter.Parse(new JavaScriptSerializer().DeserializeObject(filterNodes[0].InnerText)) : null;
				List<string> keys = new List<string>();
				foreach (KeyValuePair<string, SortedDictionary<string, Cell>> row in table.Rows)
				{
					if (filter == null || filter.Accept(row.Key, row.Value)) keys.Add(row.Key);
				}
				string id = (++nextScanner).ToString();
				scanners[id] = new Scanner { Table = table, Keys = keys, Columns = columns };
				ctx.Response.AddHeader("Location", "http://localhost:" + port + "/" + Uri.EscapeDataString(table.Name) + "/scanner/" + id);
				Status(ctx, 201, "Created");
				return;
			}
			Scanner scanner;
			if (parts.Length != 3 || !scanners.TryGetValue(parts[2], out scanner)) { Status(ctx, 404, "Not found"); return; }
			if (method == "DELETE")
			{
				scanners.Remove(parts[2]);
				Status(ctx, 200, "OK");
				return;
			}
			int n = int.Parse(ctx.Request.QueryString["n"] ?? "1");
			List<KeyValuePair<string, SortedDictionary<string, Cell>>> batch = new List<KeyValuePair<string, SortedDictionary<string, Cell>>>();
			while (batch.Count < n && scanner.Position < scanner.Keys.Count)
			{
				string key = scanner.Keys[scanner.Position++];
				SortedDictionary<string, Cell> cells;
				if (!scanner.Table.Rows.TryGetValue(key, out cells)) continue;
				if (scanner.Columns.Count > 0)
				{
					cells = new SortedDictionary<string, Cell>(cells.Where(c => scanner.Columns.Any(col => c.Key == col || (!col.Contains(":") && c.Key.StartsWith(col + ":")))).ToDictionary(c => c.Key, c => c.Value), StringComparer.Ordinal);
				}
				batch.Add(new KeyValuePair<string, SortedDictionary<string, Cell>>(key, cells));
			}
			if (batch.Count == 0) { Reply(ctx, 204, null, null); return; }
			Reply(ctx, 200, "application/x-protobuf", Proto.CellSet(batch));
		}

		void HandleRow(HttpListenerContext ctx, string method, Table table, string[] parts, string body, bool protobuf)
		{
			string key = parts[1];
			string column = parts.Length > 2 ? parts[2] : null;
			SortedDictionary<string, Cell> row;
			table.Rows.TryGetValue(key, out row);
			if (method == "GET")
			{
				if (row == null) { Status(ctx, 404, "Not found"); return; }
				SortedDictionary<string, Cell> cells = column == null ? row : new SortedDictionary<string, Cell>(row.Where(c => column.Split(',').Any(col => c.Key == col || c.Key.StartsWith(col + ":"))).ToDictionary(c => c.Key, c => c.Value), StringComparer.Ordinal);
				if (cells.Count == 0) { Status(ctx, 404, "Not found"); return; }
				// Protobuf whatever the Accept header asks; the real server also returns XML, JSON
				// or raw cell bytes.
				Reply(ctx, 200, "application/x-protobuf", Proto.CellSet(new[] { new KeyValuePair<string, SortedDictionary<string, Cell>>(key, cells) }));
				return;
			}
			if (method == "DELETE")
			{
				if (row != null)
				{
					if (column == null) table.Rows.Remove(key);
					else foreach (string c in row.Keys.Where(c => c == column || c.StartsWith(column + ":")).ToList()) row.Remove(c);
				}
				Status(ctx, 200, "OK");
				return;
			}
			if (method != "PUT" && method != "POST") { Status(ctx, 405, "Method not allowed"); return; }
			List<KeyValuePair<string, List<KeyValuePair<string, byte[]>>>> rows = CellSetBody.Parse(body);
			foreach (KeyValuePair<string, List<KeyValuePair<string, byte[]>>> r in rows)
			{
				foreach (KeyValuePair<string, byte[]> c in r.Value)
				{
					string family = c.Key.Split(':')[0];
					if (!table.Families.Contains(family)) { Status(ctx, 404, "Column family " + family + " does not exist in table " + table.Name); return; }
				}
			}
			foreach (KeyValuePair<string, List<KeyValuePair<string, byte[]>>> r in rows)
			{
				SortedDictionary<string, Cell> target;
				if (!table.Rows.TryGetValue(r.Key, out target))
				{
					target = new SortedDictionary<string, Cell>(StringComparer.Ordinal);
					table.Rows[r.Key] = target;
				}
				// Each write replaces the column's one stored cell and is stamped from a counter,
				// where HBase stamps server time in milliseconds and keeps older versions up to
				// the family's limit.
				foreach (KeyValuePair<string, byte[]> c in r.Value) target[c.Key] = new Cell { Timestamp = ++clock, Value = c.Value };
			}
			Status(ctx, 200, "OK");
		}
	}
}
