namespace ApacheHBaseConnector {
using System;
using System.Globalization;
using EvdeFen.Sql;

// A table's columns, found by name without regard to case.
internal class ColumnSet {
	private ColumnInfo[] columns;

	public ColumnSet(ColumnInfo[] columns) {
		this.columns = columns ?? new ColumnInfo[0];
	}

	public ColumnInfo[] GetColumns() {
		return columns;
	}

	// The name of the table that the column at the index belongs to.
	public string GetTableName(int index) {
		return columns.Length > index ? columns[index].GetTableName() : null;
	}

	public int Size() {
		return columns.Length;
	}

	public ColumnInfo GetColumn(int index) {
		return columns[index];
	}

	public string GetColumnName(int index) {
		return columns[index].GetColumnName();
	}

	// The position of the named column, or -1.
	public int IndexOf(string name, string table) {
		return Array.FindIndex(columns, c => string.Equals(c.GetColumnName(), name, StringComparison.OrdinalIgnoreCase));
	}

	public bool IsKey(int index) {
		return columns[index].GetIsKey();
	}

	// True when the column at the index refers to another table's column.
	public bool HasReference(int index) {
		return !string.IsNullOrEmpty(columns[index].GetReference());
	}

	// Keeps the columns whose field matches the pattern; 5 is LIKE, anything else is equality.
	public void KeepMatching(int op, string pattern, string field) {
		MetadataCollection<ColumnInfo> kept = new MetadataCollection<ColumnInfo>();
		kept.AddRange(columns);
		kept.KeepMatching(op, pattern, field);
		columns = kept.ToArray();
	}

	public bool Exists(string name) {
		return GetColumn(name) != null;
	}

	public ColumnInfo GetColumn(string name) {
		return Array.Find(columns, c => string.Equals(c.GetColumnName(), name, StringComparison.OrdinalIgnoreCase));
	}

	public string GetColumnAttribute(string name, string attribute) {
		ColumnInfo column = GetColumn(name);
		return column == null ? null : column.GetExtraInfo(attribute);
	}

	public int GetSchemaType(string name) {
		ColumnInfo column = GetColumn(name);
		return column == null ? DataType.STRING : column.GetDataType();
	}

	public int GetTextFormat(string name) {
		ColumnInfo column = GetColumn(name);
		return column == null ? 0 : column.GetSubType();
	}
}

// The column types that a scan of rows detects: each value widens its column's type.
internal class SchemaTypeMap {
	private readonly StringMap<string, string> types = new StringMap<string, string>();
	private readonly StringMap<string, string> samples = new StringMap<string, string>();

	public SchemaTypeMap(bool detectBoolean, bool detectLong, bool detectInt, bool detectDouble, bool detectDecimal, bool detectDate, bool detectString) {
	}

	public void Add(string name, string type) {
		types.Put(name, type);
	}

	public bool Contains(string name) {
		return types.ContainsKey(name);
	}

	// Widens the column's type to one that also holds the value.
	public void Update(string name, string value) {
		string type = Guess(value);
		string current = types.Get(name);
		if (current == null || current == type) {
			types.Put(name, type);
		} else if ((current == "int" || current == "double") && (type == "int" || type == "double")) {
			types.Put(name, "double");
		} else {
			types.Put(name, "string");
		}
	}

	public ArrayList<string> GetKeys() {
		return types.GetKeys();
	}

	public string GetTypeName(string name) {
		return types.Get(name);
	}

	public void SetProperty(string name, string value) {
		samples.Put(name, value);
	}

	public string GuessType(string name) {
		return Guess(samples.Get(name));
	}

	private static string Guess(string value) {
		if (string.IsNullOrEmpty(value)) {
			return "string";
		}
		bool flag;
		int number;
		double real;
		DateTime date;
		if (bool.TryParse(value, out flag)) {
			return "boolean";
		}
		if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) {
			return "int";
		}
		if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out real)) {
			return "double";
		}
		if (value.Length >= 10 && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) {
			return "datetime";
		}
		return "string";
	}
}
}
