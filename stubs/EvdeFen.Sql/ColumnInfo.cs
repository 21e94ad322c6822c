// Stand-in for the outside SQL framework EvdeFen.Sql: a column's description.
using System;
using System.Collections.Generic;

namespace EvdeFen.Sql {
	public class ColumnInfo {
		private readonly Dictionary<string, string> extra = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public string CatalogName;
		public string SchemaName;
		public string TableName;
		public string ColumnName;
		public string Alias;
		public int DataType;
		public string DataTypeName;
		public int SubType;
		public int ColumnSize;
		public int Precision;
		public int Scale;
		public int Ordinal;
		public bool IsKey;
		public bool IsNullable = true;
		public bool IsReadonly;
		public bool IsHidden;
		public bool IsAutoIncrement;
		public bool IsDbGenerated;
		public string Description;
		public string Reference;

		public ColumnInfo(string columnName, int dataType, int columnSize) {
			ColumnName = columnName;
			DataType = dataType;
			ColumnSize = columnSize;
		}

		public string GetCatalogName() { return CatalogName; }
		public string GetSchemaName() { return SchemaName; }
		public string GetTableName() { return TableName; }
		public string GetColumnName() { return ColumnName; }
		public string GetAlias() { return Alias; }
		public int GetDataType() { return DataType; }
		public string GetDataTypeName() { return DataTypeName; }
		public int GetSubType() { return SubType; }
		public int GetColumnSize() { return ColumnSize; }
		public int GetPrecision() { return Precision; }
		public int GetScale() { return Scale; }
		public int GetOrdinal() { return Ordinal; }
		public bool GetIsKey() { return IsKey; }
		public bool GetIsNullable() { return IsNullable; }
		public bool GetIsReadonly() { return IsReadonly; }
		public bool GetIsHidden() { return IsHidden; }
		public bool GetIsAutoIncrement() { return IsAutoIncrement; }
		public bool GetIsDbGenerated() { return IsDbGenerated; }
		public string GetDescription() { return Description; }
		public string GetReference() { return Reference; }

		public string GetExtraInfo(string key) {
			string value;
			extra.TryGetValue(key, out value);
			return value;
		}

		public void SetExtraInfo(string key, string value) {
			extra[key] = value;
		}
	}

	// A value in a statement or a parameter, with its type.
	public class SqlValue {
		private readonly SqlValueType type;
		private readonly object value;

		public SqlValue(SqlValueType type, object value) {
			this.type = type;
			this.value = value;
		}

		public SqlValueType GetValueType() { return type; }
		public object GetValue() { return value; }
		public bool IsNull() { return type == SqlValueType.NULL || value == null; }

		public string GetValueAsString(string defaultValue) {
			return GetValueAsString(defaultValue, System.Globalization.CultureInfo.InvariantCulture);
		}

		public string GetValueAsString(string defaultValue, IFormatProvider culture) {
			return IsNull() ? defaultValue : Convert.ToString(value, culture);
		}

		public static SqlValue FromObject(object value) {
			if (value == null || value is DBNull) {
				return new SqlValue(SqlValueType.NULL, null);
			}
			if (value is bool) {
				return new SqlValue(SqlValueType.BOOLEAN, value);
			}
			if (value is DateTime) {
				return new SqlValue(SqlValueType.DATETIME, value);
			}
			if (value is string) {
				return new SqlValue(SqlValueType.STRING, value);
			}
			return new SqlValue(SqlValueType.NUMBER, value);
		}

		// Compares as numbers when both sides read as numbers, else as text.
		public static int Compare(SqlValue a, SqlValue b) {
			System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
			string x = a.GetValueAsString(null), y = b.GetValueAsString(null);
			decimal m, n;
			if (decimal.TryParse(x, System.Globalization.NumberStyles.Float, inv, out m) && decimal.TryParse(y, System.Globalization.NumberStyles.Float, inv, out n)) {
				return m.CompareTo(n);
			}
			return string.Compare(x, y, StringComparison.Ordinal);
		}

		// NULL sorts before every value.
		public static int CompareNullsFirst(SqlValue a, SqlValue b) {
			return a.IsNull() || b.IsNull() ? (b.IsNull() ? 1 : 0) - (a.IsNull() ? 1 : 0) : Compare(a, b);
		}

		// True, false, or null when the value is NULL.
		public static bool? ToTruth(SqlValue value) {
			if (value.IsNull()) {
				return null;
			}
			return value.GetValue() is bool ? (bool) value.GetValue() : Convert.ToBoolean(value.GetValue(), System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	// A named command parameter.
	public class QueryParameter {
		private readonly string name;
		private readonly object value;

		public QueryParameter(string name, object value) {
			this.name = name;
			this.value = value;
		}

		public string GetName() { return name; }
		public object GetValue() { return value; }

		public string GetValueAsString() {
			return value == null || value is DBNull ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public class QueryParameterCollection {
		private readonly List<QueryParameter> items = new List<QueryParameter>();

		public void Add(QueryParameter parameter) { items.Add(parameter); }
		public int Size() { return items.Count; }
		public QueryParameter Get(int index) { return items[index]; }

		// The parameter named with or without its leading '@', or null.
		public QueryParameter Find(string name) {
			string bare = name.TrimStart('@');
			return items.Find(p => string.Equals(p.GetName().TrimStart('@'), bare, StringComparison.OrdinalIgnoreCase));
		}
	}
}
