/*
 * Reads the HBase REST server's protobuf replies by hand with Google.Protobuf's CodedInputStream.
 * Messages.Fields returns the raw bytes of each length-delimited field with a given number, and
 * the parsers nest calls to it, one level per embedded message. GetParser returns a blank
 * instance, and its ParseFrom builds and returns a new filled object rather than filling itself.
 */
namespace ApacheHBaseConnector {
using System.Collections.Generic;
using Google.Protobuf;

// The HBase REST server's protobuf answers: TableList, StorageClusterStatus and CellSet.
internal class TableNamesResponse {
	private readonly List<string> names = new List<string>();

	public List<string> GetNames() { return names; }

	public static TableNamesResponse GetParser() { return new TableNamesResponse(); }

	public TableNamesResponse ParseFrom(byte[] bytes) {
		TableNamesResponse result = new TableNamesResponse();
		// Null input is read as an empty message and yields no names.
		CodedInputStream input = new CodedInputStream(bytes ?? new byte[0]);
		uint tag;
		// ReadTag returns 0 at the end of the input, which ends the loop.
		while ((tag = input.ReadTag()) != 0) {
			// The tag shifted right by three is the field number, and its low three bits are the
			// wire type.
			if (tag >> 3 == 1) {
				result.names.Add(input.ReadString());
			} else {
				// Fields of any other number are skipped, so extra fields in the reply are passed
				// over.
				input.SkipLastField();
			}
		}
		return result;
	}
}

internal class ClusterStatusResponse {
	private readonly List<ClusterStatus.LiveNode> liveNodes = new List<ClusterStatus.LiveNode>();

	public List<ClusterStatus.LiveNode> GetLiveNodes() { return liveNodes; }

	public static ClusterStatusResponse GetParser() { return new ClusterStatusResponse(); }

	public ClusterStatusResponse ParseFrom(byte[] bytes) {
		ClusterStatusResponse result = new ClusterStatusResponse();
		foreach (byte[] node in Messages.Fields(bytes, 1)) {
			ClusterStatus.LiveNode live = new ClusterStatus.LiveNode();
			// Field 6 of a node holds its regions, and field 1 of a region holds its name.
			foreach (byte[] region in Messages.Fields(node, 6)) {
				ClusterStatus.Region r = new ClusterStatus.Region();
				foreach (byte[] name in Messages.Fields(region, 1)) {
					// When a field repeats, the last occurrence wins.
					r.Name = ByteString.Wrap(name);
				}
				live.Regions.Add(r);
			}
			result.liveNodes.Add(live);
		}
		return result;
	}

	internal static class ClusterStatus {
		internal class LiveNode {
			internal readonly List<Region> Regions = new List<Region>();
			public List<Region> GetRegions() { return Regions; }
		}

		internal class Region {
			internal ByteString Name = ByteString.Empty;
			public ByteString GetName() { return Name; }
		}
	}
}

internal class ScanResponse {
	private readonly List<Row> rows = new List<Row>();

	public List<Row> GetRows() { return rows; }

	public static ScanResponse GetParser() { return new ScanResponse(); }

	public ScanResponse ParseFrom(byte[] bytes) {
		ScanResponse result = new ScanResponse();
		// Field 1 of a row is its key and field 2 its cells; in a cell, field 2 is the column and
		// field 4 the value.
		foreach (byte[] row in Messages.Fields(bytes, 1)) {
			Row r = new Row();
			foreach (byte[] key in Messages.Fields(row, 1)) {
				r.Key = ByteString.Wrap(key);
			}
			foreach (byte[] cell in Messages.Fields(row, 2)) {
				Cell c = new Cell();
				foreach (byte[] column in Messages.Fields(cell, 2)) {
					c.Column = ByteString.Wrap(column);
				}
				foreach (byte[] data in Messages.Fields(cell, 4)) {
					c.Value = ByteString.Wrap(data);
				}
				r.Cells.Add(c);
			}
			result.rows.Add(r);
		}
		return result;
	}

	internal class Row {
		/// <summary>
		/// A field the reply leaves out stays ByteString.Empty rather than null.
		/// </summary>
		internal ByteString Key = ByteString.Empty;
		internal readonly List<Cell> Cells = new List<Cell>();
		public ByteString GetKey() { return Key; }
		public List<Cell> GetCells() { return Cells; }
	}

	internal class Cell {
		internal ByteString Column = ByteString.Empty;
		internal ByteString Value = ByteString.Empty;
		public ByteString GetColumn() { return Column; }
		public ByteString GetValue() { return Value; }
	}
}

internal static class Messages {
	// The bytes of every length-delimited field with the given number.
	internal static List<byte[]> Fields(byte[] bytes, int number) {
		List<byte[]> fields = new List<byte[]>();
		CodedInputStream input = new CodedInputStream(bytes ?? new byte[0]);
		uint tag;
		while ((tag = input.ReadTag()) != 0) {
			// Wire type 2 means length-delimited; a field with the right number but another wire
			// type is skipped.
			if (tag >> 3 == number && (tag & 7) == 2) {
				fields.Add(input.ReadBytes().ToByteArray());
			} else {
				input.SkipLastField();
			}
		}
		return fields;
	}
}
}
