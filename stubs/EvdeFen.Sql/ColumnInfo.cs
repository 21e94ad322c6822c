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

	public interface IDataConnection {
		string GetConnectionProperty(string name);
	}
}
