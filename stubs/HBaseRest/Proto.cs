// Stand-in for the Apache HBase REST server: the protobuf answers (TableList, StorageClusterStatus,
// CellSet) and the JSON or XML CellSet bodies that row writes carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;
using Google.Protobuf;

namespace HBaseRest
{
	static class Proto
	{
		public static byte[] TableList(List<string> names)
		{
			return Write(o => { foreach (string n in names) { o.WriteTag(1, WireFormat.WireType.LengthDelimited); o.WriteString(n); } });
		}

		// One live node holding one region for each table.
		public static byte[] ClusterStatus(string nodeName, List<string> tables)
		{
			byte[] node = Write(o => {
				o.WriteTag(1, WireFormat.WireType.LengthDelimited); o.WriteString(nodeName);
				foreach (string t in tables)
				{
					byte[] region = Write(r => { r.WriteTag(1, WireFormat.WireType.LengthDelimited); r.WriteBytes(ByteString.CopyFromUtf8(t + ",,1")); });
					o.WriteTag(6, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(region));
				}
			});
			// Only node names, region names and the region count are written; the real
			// StorageClusterStatus also reports each node's start code, heap sizes and request
			// counts, the average load and any dead nodes.
			return Write(o => {
				o.WriteTag(1, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(node));
				o.WriteTag(3, WireFormat.WireType.Varint); o.WriteInt32(tables.Count);
			});
		}

		public static byte[] CellSet(IEnumerable<KeyValuePair<string, SortedDictionary<string, Cell>>> rows)
		{
			return Write(o => {
				foreach (KeyValuePair<string, SortedDictionary<string, Cell>> row in rows)
				{
					byte[] r = Write(w => {
						w.WriteTag(1, WireFormat.WireType.LengthDelimited); w.WriteBytes(ByteString.CopyFromUtf8(row.Key));
						foreach (KeyValuePair<string, Cell> cell in row.Value)
						{
							byte[] c = Write(x => {
								x.WriteTag(1, WireFormat.WireType.LengthDelimited); x.WriteBytes(ByteString.CopyFromUtf8(row.Key));
								x.WriteTag(2, WireFormat.WireType.LengthDelimited); x.WriteBytes(ByteString.CopyFromUtf8(cell.Key));
								x.WriteTag(3, WireFormat.WireType.Varint); x.WriteInt64(cell.Value.Timestamp);
								x.WriteTag(4, WireFormat.WireType.LengthDelimited); x.WriteBytes(ByteString.CopyFrom(cell.Value.Value));
							});
							w.WriteTag(2, WireFormat.WireType.LengthDelimited); w.WriteBytes(ByteString.CopyFrom(c));
						}
					});
					o.WriteTag(1, WireFormat.WireType.LengthDelimited); o.WriteBytes(ByteString.CopyFrom(r));
				}
			});
		}

		static byte[] Write(Action<CodedOutputStream> body)
		{
			MemoryStream stream = new MemoryStream();
			CodedOutputStream output = new CodedOutputStream(stream);
			body(output);
			output.Flush();
			return stream.ToArray();
		}
	}

	// Reads a CellSet body in JSON ({"Row":[{"key":..,"Cell":[{"column":..,"$":..}]}]}) or XML, all base64.
	static class CellSetBody
	{
		/// <summary>
		/// Only XML and JSON bodies are read, and any per-cell timestamp is dropped; the real
		/// server also accepts protobuf bodies and keeps a timestamp the client gives.
		/// </summary>
		public static List<KeyValuePair<string, List<KeyValuePair<string, byte[]>>>> Parse(string body)
		{
			List<KeyValuePair<string, List<KeyValuePair<string, byte[]>>>> rows = new List<KeyValuePair<string, List<KeyValuePair<string, byte[]>>>>();
			if (body.TrimStart().StartsWith("<"))
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml(body);
				foreach (System.Xml.XmlElement row in doc.GetElementsByTagName("Row"))
				{
					List<KeyValuePair<string, byte[]>> cells = new List<KeyValuePair<string, byte[]>>();
					foreach (System.Xml.XmlElement cell in row.GetElementsByTagName("Cell"))
						cells.Add(new KeyValuePair<string, byte[]>(Filter.Decode(cell.GetAttribute("column")), Convert.FromBase64String(cell.InnerText)));
					rows.Add(new KeyValuePair<string, List<KeyValuePair<string, byte[]>>>(Filter.Decode(row.GetAttribute("key")), cells));
				}
				return rows;
			}
			Dictionary<string, object> set = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(body);
			foreach (Dictionary<string, object> row in (object[])set["Row"])
			{
				List<KeyValuePair<string, byte[]>> cells = new List<KeyValuePair<string, byte[]>>();
				if (row.ContainsKey("Cell"))
				{
					foreach (Dictionary<string, object> cell in (object[])row["Cell"])
						cells.Add(new KeyValuePair<string, byte[]>(Filter.Decode((string)cell["column"]), Convert.FromBase64String((string)cell["$"])));
				}
				rows.Add(new KeyValuePair<string, List<KeyValuePair<string, byte[]>>>(Filter.Decode((string)row["key"]), cells));
			}
			return rows;
		}
	}
}
