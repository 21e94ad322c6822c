// Stand-in for the outside SQL framework EvdeFen.Sql: the provider's option keys and settings.
using System;
using System.Collections.Generic;

namespace EvdeFen.Sql {
	public static class DbOptions {
		public const string FlexibleSchema = "FlexibleSchema";
		public const string ResultsIncludeSchema = "ResultsIncludeSchema";
		public const string QueryEvaluation = "QueryEvaluation";
		public const string NormalizationOptions = "NormalizationOptions";
		public const string ExpandAsteriskColumn = "ExpandAsteriskColumn";
		public const string IsBulkModeSupport = "IsBulkModeSupport";
		public const string CustomizedSysTables = "CustomizedSysTables";
		public const string CustomizedSysTableColumns = "CustomizedSysTableColumns";
		public const string CustomizedSysViews = "CustomizedSysViews";
		public const string CustomizedSysViewColumns = "CustomizedSysViewColumns";
		public const string SortTables = "SortTables";
		public const string SupportTransaction = "SupportTransaction";
		public const string SupportsMultipleCatalogs = "SupportsMultipleCatalogs";
		public const string SupportsMultipleSchemas = "SupportsMultipleSchemas";
		public const string Dialect = "Dialect";
		public const string DDLCapabilities = "DDLCapabilities";
		public const string DMLCapabilities = "DMLCapabilities";
		public const string IdentifierOpenQuote = "IdentifierOpenQuote";
		public const string IdentifierCloseQuote = "IdentifierCloseQuote";
		public const string IdentifierPattern = "IdentifierPattern";
		public const string KeyProperties = "KeyProperties";
		public const string NumericFunctions = "NumericFunctions";
		public const string StringFunctions = "StringFunctions";
		public const string TimeDateFunctions = "TimeDateFunctions";
		public const string ReplicationSkipTables = "ReplicationSkipTables";
		public const string ReplicationTimeCheckColumns = "ReplicationTimeCheckColumns";
	}

	// The options a provider registers, read back by key.
	public class DbOptionBuilder {
		private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public void Config(string key, object value) {
			values[key] = value;
		}

		public object GetConfigAsObject(string key) {
			object value;
			values.TryGetValue(key, out value);
			return value;
		}

		public bool GetConfigAsBoolean(string key) {
			return GetConfigAsBoolean(key, false);
		}

		public bool GetConfigAsBoolean(string key, bool defaultValue) {
			object value = GetConfigAsObject(key);
			return value == null ? defaultValue : Convert.ToBoolean(value);
		}

		public string GetConfigAsString(string key) {
			return GetConfigAsString(key, null);
		}

		public string GetConfigAsString(string key, string defaultValue) {
			object value = GetConfigAsObject(key);
			return value == null ? defaultValue : Convert.ToString(value);
		}

		public string[] GetConfigAsStringArray(string key) {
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
	}
}
