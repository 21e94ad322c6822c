// Stand-in for the outside SQL framework EvdeFen.Sql: the provider's option keys and settings.
using System;
using System.Collections.Generic;

namespace EvdeFen.Sql {
	public enum DbOptions {
		FlexibleSchema, ResultsIncludeSchema, QueryEvaluation, NormalizationOptions, ExpandAsteriskColumn, IsBulkModeSupport, CustomizedSysTables, CustomizedSysTableColumns, CustomizedSysViews, CustomizedSysViewColumns, SortTables, SupportTransaction, SupportsMultipleCatalogs, SupportsMultipleSchemas, Dialect, DDLCapabilities, DMLCapabilities, IdentifierOpenQuote, IdentifierCloseQuote, IdentifierPattern, KeyProperties, NumericFunctions, StringFunctions, TimeDateFunctions, ReplicationSkipTables, ReplicationTimeCheckColumns
	}

	// The options a provider registers, read back by key.
	public class DbOptionBuilder {
		private readonly Dictionary<DbOptions, object> values = new Dictionary<DbOptions, object>();

		public void Config(DbOptions key, object value) {
			values[key] = value;
		}

		public object GetConfigAsObject(DbOptions key) {
			object value;
			values.TryGetValue(key, out value);
			return value;
		}

		public bool GetConfigAsBoolean(DbOptions key) {
			return GetConfigAsBoolean(key, false);
		}

		public bool GetConfigAsBoolean(DbOptions key, bool defaultValue) {
			object value = GetConfigAsObject(key);
			return value == null ? defaultValue : Convert.ToBoolean(value);
		}

		public string GetConfigAsString(DbOptions key) {
			return GetConfigAsString(key, null);
		}

		public string GetConfigAsString(DbOptions key, string defaultValue) {
			object value = GetConfigAsObject(key);
			return value == null ? defaultValue : Convert.ToString(value);
		}

		public string[] GetConfigAsStringArray(DbOptions key) {
			object value = GetConfigAsObject(key);
			if (value is string[]) {
				return (string[]) value;
			}
			return value == null ? null : Convert.ToString(value).Split(',');
		}
	}

	public class NormalizationOption {
		public static readonly NormalizationOption[] DEFAULT_NORMALIZATIONS = new NormalizationOption[0];
	}

	public sealed class DataAccessOptions {
		public static readonly DataAccessOptions EnhancedQuery = new DataAccessOptions();
		public static readonly DataAccessOptions Default = new DataAccessOptions();
	}

	public enum StatementType { SELECT, INSERT, UPDATE, UPSERT, DELETE, CREATE, ALTER, DROP }

	public enum ResultInfo { Complete, Partial, None }

	public enum OperationRank { Filter, Order, Limit, Join }

	public enum SqlLogicalOperator { And, Or }

	public enum SqlValueType { NULL, STRING, NUMBER, BOOLEAN, DATETIME }

	// The column type codes the provider uses.
	public static class DataType {
		public const int BOOLEAN = 12;
		public const int DATETIME = 6;
		public const int DOUBLE = 8;
		public const int STRING = 16;
		public const int INTEGER = 10;

		// The value read as the type's .NET value; text that does not read as the type stays text.
		public static object Convert(object value, int dataType) {
			string text = value as string;
			if (text == null) {
				return value;
			}
			System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
			long l;
			double d;
			bool b;
			DateTime t;
			switch (dataType) {
				case INTEGER: return long.TryParse(text, System.Globalization.NumberStyles.Integer, inv, out l) ? (object) l : text;
				case DOUBLE: return double.TryParse(text, System.Globalization.NumberStyles.Float, inv, out d) ? (object) d : text;
				case BOOLEAN: return bool.TryParse(text, out b) ? (object) b : text;
				case DATETIME: return DateTime.TryParse(text, inv, System.Globalization.DateTimeStyles.None, out t) ? (object) t : text;
				default: return text;
			}
		}
	}
}
