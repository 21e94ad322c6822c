/*
 * Static lookup data for one database provider: a keyword test, an operator list, the names of
 * secret settings, a sync-category lookup and a table describing every connection setting. The
 * keyword dictionary is built on the first IsSupportedKeyword call, under a lock on SyncRoot. The
 * operator array is built on the first GetOperators call and then reused.
 * GetSensitivePropertyNames and GetPropertyMetadata build new results on every call. The sensitive
 * names match key entries in the metadata records. No method depends on another having run first.
 */
using System.Data.Common;

namespace ApacheHBaseConnector {
	/// <summary>
	/// Every member is static. Apart from the public fields, the only state kept between calls is
	/// the keyword dictionary and the operator array, each created on first use.
	/// </summary>
	internal sealed class ProviderDefinitions {
		
	
		/// <summary>
		/// Lowercases the argument and reports whether it is a key of the keyword dictionary. For
		/// example, "Select" becomes "select" and returns true, while "MERGE" becomes "merge" and
		/// returns false. The first call fills the dictionary.
		/// </summary>
		public static bool IsSupportedKeyword(
			string keyword
		) {
			bool result;
			// The lock on SyncRoot means that when several threads make the first call at once,
			// only the thread that finds the field still null creates and fills the dictionary.
			// The rest see the filled instance.
			lock (SyncRoot) {
				if(supportedKeywords == null) {
					// Keys must be lowercase because the lookup lowercases its input. A key
					// written as "Select" could never match. Every value is true and the lookup
					// reads only key presence, so the values carry no meaning.
					supportedKeywords = new System.Collections.Generic.Dictionary<string, bool>();
					
					// Dictionary.Add throws ArgumentException on a duplicate key. Listing a
					// keyword twice would make the first IsSupportedKeyword call throw while it
					// fills the table.
					supportedKeywords.Add("transactions", true);
					supportedKeywords.Add("jsonextract", true);
					supportedKeywords.Add("xmlextract", true);
					supportedKeywords.Add("like", true);
					supportedKeywords.Add("select", true);
					supportedKeywords.Add("insert", true);
					supportedKeywords.Add("update", true);
					supportedKeywords.Add("upsert", true);
					supportedKeywords.Add("delete", true);
				}
			}
	
			// A null keyword makes ToLowerInvariant throw NullReferenceException.
			result = supportedKeywords.ContainsKey(keyword.ToLowerInvariant());
			return result;
		}
		
		/// <summary>
		/// Holds the operator array once built. It stays null until GetOperators first runs.
		/// </summary>
		private static string[] operators;
		/// <summary>
		/// Builds the list only when the cache is null and stores it as an array. Every later call
		/// returns that same array instance, so a caller that writes into it changes what all later
		/// callers get. No lock is taken here.
		/// </summary>
		public static string[] GetOperators() {
			if(operators == null) {
				var list = new System.Collections.Generic.List<string>();
				
				
				// Symbols are stored exactly as matched text. Both "<>" and "!=" appear as
				// separate entries.
				list.Add("=");
				list.Add(">");
				list.Add("<");
				list.Add(">=");
				list.Add("<=");
				list.Add("<>");
				list.Add("!=");
				// Word operators are stored in uppercase only, and this method folds no case,
				// unlike IsSupportedKeyword.
				list.Add("AND");
				list.Add("OR");
				list.Add("LIKE");
				// Negated forms are single entries with one space between the words, not two
				// operators.
				list.Add("NOT LIKE");
				list.Add("IN");
				list.Add("NOT IN");
				// ToArray copies the list into a new array, which becomes the cached result.
				operators = list.ToArray();
			}
			
			return operators;
		}
	
		/// <summary>
		/// Returns a new three-element array on every call, so callers may change it without
		/// affecting later calls.
		/// </summary>
		public static string[] GetSensitivePropertyNames() {
			var list = new System.Collections.Generic.List<string>();
			
			// These names match the last slot of the records in GetPropertyMetadata, such as
			// "FirewallPassword", and not the spaced display names such as "Firewall Password".
			list.Add("FirewallPassword");
			list.Add("Password");
			list.Add("ProxyPassword");
	
			return list.ToArray();
		}
	
		/// <summary>
		/// Tries the two checks in order and returns at the first that passes: "Enterprise" for the
		/// "DataSyncVer" check, otherwise "Source" for the "DataSyncCat" check. If both would pass,
		/// only "Enterprise" is ever returned.
		/// </summary>
		public static string GetDataSyncCategory(string key) {
			if(StringHelper.EqualsIgnoreCase("DataSyncVer", key)) {
				return "Enterprise";
			}
			if(StringHelper.EqualsIgnoreCase("DataSyncCat", key)) {
				return "Source";
			}
	
			// Callers receive null, not an empty string, when neither check passes.
			return null;
		}
		
		/// <summary>
		/// Provider identity values are kept as public static strings. The product code is held as
		/// text and nothing here parses it.
		/// </summary>
		public static string ProductCode = "6883";
		public static string ProviderName = "ApacheHBase";
		public static string ProviderCode = "RHRDA";
		public static string ProviderInvariantName = "System.Data.CData.ApacheHBase";
		/// <summary>
		/// Builds a new flat list of strings on every call and passes it as an array to the
		/// PropertyMetadataTable constructor. Each setting takes ten consecutive strings, in this
		/// order: display name, description, type ("string" or "bool"), comma-separated allowed
		/// values (empty when free-form), default value, category (empty when none), a
		/// "true"/"false" flag, an empty string, "false", and the key name. Slot order is
		/// positional, so a record with a missing or extra string shifts every later record.
		/// </summary>
		public static PropertyMetadataTable GetPropertyMetadata() {
			
			// Worked record: "Auth Scheme" / its description / "string" / "NONE,BASIC,NEGOTIATE" /
			// "NONE" / "Authentication" / "false" / "" / "false" / "AuthScheme". That is ten adds,
			// ending on the key name.
			var connPropsAndDescriptions = new System.Collections.Generic.List<string>();
			
			connPropsAndDescriptions.Add("Auth Scheme");
			connPropsAndDescriptions.Add("The scheme used for authentication. Accepted entries are NONE, BASIC, and NEGOTIATE (Kerberos). NONE is the default.");
			connPropsAndDescriptions.Add("string");
			// Allowed values are one string with commas and no spaces. The default on the next
			// line, "NONE", is one of them.
			connPropsAndDescriptions.Add("NONE,BASIC,NEGOTIATE");
			connPropsAndDescriptions.Add("NONE");
			
			connPropsAndDescriptions.Add("Authentication");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			// The key is the display name with its spaces removed: "Auth Scheme" becomes
			// "AuthScheme".
			connPropsAndDescriptions.Add("AuthScheme");
			
			// For bool settings the allowed-values slot is empty and the default is a boolean word
			// stored as text.
			connPropsAndDescriptions.Add("Auto Cache");
			connPropsAndDescriptions.Add("Automatically caches the results of SELECT queries into a cache database specified by either CacheLocation or both of CacheConnection and CacheProvider . Configured with CacheQueryResult .");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Caching");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("AutoCache");
			
			connPropsAndDescriptions.Add("Cache Connection");
			connPropsAndDescriptions.Add("The connection string for the cache database. Always used in conjunction with CacheProvider . Setting both properties will override the value set for CacheLocation for caching data.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Caching");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("CacheConnection");
			
			connPropsAndDescriptions.Add("Cache Location");
			connPropsAndDescriptions.Add("Specifies the path to the cache when caching to a file.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Caching");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("CacheLocation");
			
			connPropsAndDescriptions.Add("Cache Metadata");
			connPropsAndDescriptions.Add("Whether or not to cache the table metadata to a file store.");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Caching");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("CacheMetadata");
			
			connPropsAndDescriptions.Add("Cache Provider");
			connPropsAndDescriptions.Add("The name of the provider to be used to cache data.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Caching");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("CacheProvider");
			
			connPropsAndDescriptions.Add("Cache Query Result");
			connPropsAndDescriptions.Add("With AutoCache set, caches each row read from a SELECT query's results. Without this, the provider will attempt to fully replicate the table before executing the actual query against the replication database.");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Caching");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("CacheQueryResult");
			
			// This record has no blank line between its groups but still has ten strings. It has
			// an empty category, and the default "0" is stored as text even though the setting
			// counts seconds.
			connPropsAndDescriptions.Add("Connection Life Time");
			connPropsAndDescriptions.Add("The maximum lifetime of a connection in seconds. Once the time has elapsed, the connection object is disposed.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("0");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("ConnectionLifeTime");
			
			// The default is a .NET custom date format: the quoted 'T' is a literal, fff adds
			// milliseconds and zzz adds the UTC offset with a colon.
			connPropsAndDescriptions.Add("Datetime Format");
			connPropsAndDescriptions.Add("The format used when inserting datetime values into the database.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("yyyy-MM-dd'T'HH:mm:ss.fffzzz");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("DatetimeFormat");
			
			// The key "FirewallPassword" appears in GetSensitivePropertyNames.
			connPropsAndDescriptions.Add("Firewall Password");
			connPropsAndDescriptions.Add("A password used to authenticate to a proxy-based firewall.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Firewall");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("FirewallPassword");
			
			connPropsAndDescriptions.Add("Firewall Port");
			connPropsAndDescriptions.Add("The TCP port for a proxy-based firewall.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Firewall");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("FirewallPort");
			
			connPropsAndDescriptions.Add("Firewall Server");
			connPropsAndDescriptions.Add("The name or IP address of a proxy-based firewall.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Firewall");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("FirewallServer");
			
			// The allowed values are four uppercase names, and the default "NONE" is the first of
			// them.
			connPropsAndDescriptions.Add("Firewall Type");
			connPropsAndDescriptions.Add("The protocol used by a proxy-based firewall.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("NONE,TUNNEL,SOCKS4,SOCKS5");
			connPropsAndDescriptions.Add("NONE");
			
			connPropsAndDescriptions.Add("Firewall");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("FirewallType");
			
			connPropsAndDescriptions.Add("Firewall User");
			connPropsAndDescriptions.Add("The user name to use to authenticate with a proxy-based firewall.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Firewall");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("FirewallUser");
			
			connPropsAndDescriptions.Add("Kerberos Keytab File");
			connPropsAndDescriptions.Add("The Keytab file containing your pairs of Kerberos principals and encrypted keys.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Kerberos");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("KerberosKeytabFile");
			
			connPropsAndDescriptions.Add("Kerberos SPN");
			connPropsAndDescriptions.Add("The Service Principal Name for the Kerberos Domain Controller.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Kerberos");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("KerberosSPN");
			
			// The display name has no spaces, so display name and key are the same string.
			connPropsAndDescriptions.Add("Location");
			connPropsAndDescriptions.Add("A path to the directory that contains the schema files defining tables, views, and stored procedures.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Schema");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Location");
			
			connPropsAndDescriptions.Add("Logfile");
			connPropsAndDescriptions.Add("A path to the log file.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Logging");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Logfile");
			
			connPropsAndDescriptions.Add("Max Log File Size");
			connPropsAndDescriptions.Add("A string specifying the maximum size in bytes for a log file (ex: 10MB).  When the limit is hit, a new log is created in the same folder with the date and time appended to the end.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("100MB");
			
			connPropsAndDescriptions.Add("Logging");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("MaxLogFileSize");
			
			// Numeric settings are typed "string" here, so the default "-1" is text. The empty
			// category in the sixth slot means the setting is listed under no group.
			connPropsAndDescriptions.Add("Max Rows");
			connPropsAndDescriptions.Add("Limits the number of rows returned rows when no aggregation or group by is used in the query.  This helps avoid performance issues at design time.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("-1");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("MaxRows");
			
			connPropsAndDescriptions.Add("Offline");
			connPropsAndDescriptions.Add("Use offline mode to get the data from the cache instead of the live source.");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Caching");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Offline");
			
			// The display name, key and description all sit in the same ten-slot layout as every
			// other setting, even though this entry describes hidden properties.
			connPropsAndDescriptions.Add("Other");
			connPropsAndDescriptions.Add("Hidden properties needed only in specific use cases.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Other");
			
			// The category is "Authentication", not a paging or connection group, and the default
			// is "10000" as text.
			connPropsAndDescriptions.Add("Page Size");
			connPropsAndDescriptions.Add("The number of results to return per page from Apache HBase.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("10000");
			
			connPropsAndDescriptions.Add("Authentication");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("PageSize");
			
			// The key "Password" appears in GetSensitivePropertyNames.
			connPropsAndDescriptions.Add("Password");
			connPropsAndDescriptions.Add("The password used to authenticate to Apache HBase.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Authentication");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Password");
			
			connPropsAndDescriptions.Add("Pool Idle Timeout");
			connPropsAndDescriptions.Add("The allowed idle time for a connection before it is closed.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("PoolIdleTimeout");
			
			connPropsAndDescriptions.Add("Pool Max Size");
			connPropsAndDescriptions.Add("The maximum connections in the pool.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("100");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("PoolMaxSize");
			
			connPropsAndDescriptions.Add("Pool Min Size");
			connPropsAndDescriptions.Add("The minimum number of connections in the pool.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("1");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("PoolMinSize");
			
			connPropsAndDescriptions.Add("Pool Wait Time");
			connPropsAndDescriptions.Add("The max seconds to wait for an available connection.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("PoolWaitTime");
			
			// Port and Server are the only two records whose seventh slot is "true". Every other
			// record has "false" there.
			connPropsAndDescriptions.Add("Port");
			connPropsAndDescriptions.Add("The port for the Apache HBase REST server.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("8080");
			
			connPropsAndDescriptions.Add("Authentication");
			connPropsAndDescriptions.Add("true");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Port");
			
			// The default "BASIC" is the first of the six allowed values.
			connPropsAndDescriptions.Add("Proxy Auth Scheme");
			connPropsAndDescriptions.Add("The authentication type to use to authenticate to the ProxyServer proxy.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("BASIC,DIGEST,NONE,NEGOTIATE,NTLM,PROPRIETARY");
			connPropsAndDescriptions.Add("BASIC");
			
			connPropsAndDescriptions.Add("Proxy");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("ProxyAuthScheme");
			
			// The default is "True" with a capital T. "Use Connection Pooling" uses "False", and
			// the other bool defaults are lowercase, so any comparison of these strings must
			// ignore case to treat them alike.
			connPropsAndDescriptions.Add("Proxy Auto Detect");
			connPropsAndDescriptions.Add("This indicates whether to use the system proxy settings or not. Set ProxyAutoDetect to FALSE to use custom proxy settings. This  takes precedence over other proxy settings.");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("True");
			
			connPropsAndDescriptions.Add("Proxy");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("ProxyAutoDetect");
			
			connPropsAndDescriptions.Add("Proxy Exceptions");
			connPropsAndDescriptions.Add("A semicolon separated list of hosts or IPs that will be exempt from connecting through the ProxyServer .");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Proxy");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("ProxyExceptions");
			
			// The key "ProxyPassword" is the third name in GetSensitivePropertyNames.
			connPropsAndDescriptions.Add("Proxy Password");
			connPropsAndDescriptions.Add("A password to be used to authenticate to the ProxyServer proxy.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Proxy");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("ProxyPassword");
			
			connPropsAndDescriptions.Add("Proxy Port");
			connPropsAndDescriptions.Add("The TCP port the ProxyServer proxy is running on.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("80");
			
			connPropsAndDescriptions.Add("Proxy");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("ProxyPort");
			
			connPropsAndDescriptions.Add("Proxy Server");
			connPropsAndDescriptions.Add("The hostname or IP address of a proxy to route HTTP traffic through.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Proxy");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("ProxyServer");
			
			connPropsAndDescriptions.Add("Proxy SSL Type");
			connPropsAndDescriptions.Add("The SSL type to use when connecting to the ProxyServer proxy.");
			connPropsAndDescriptions.Add("string");
			// The allowed values are uppercase, and the default "AUTO" is the first of them.
			connPropsAndDescriptions.Add("AUTO,ALWAYS,NEVER,TUNNEL");
			connPropsAndDescriptions.Add("AUTO");
			
			connPropsAndDescriptions.Add("Proxy");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("ProxySSLType");
			
			connPropsAndDescriptions.Add("Proxy User");
			connPropsAndDescriptions.Add("A user name to be used to authenticate to the ProxyServer proxy.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Proxy");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("ProxyUser");
			
			connPropsAndDescriptions.Add("Pseudo Columns");
			connPropsAndDescriptions.Add("Indicates whether or not to include pseudo columns as columns to the table.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("PseudoColumns");
			
			// A bool record with no category and a lowercase "false" default.
			connPropsAndDescriptions.Add("Readonly");
			connPropsAndDescriptions.Add("You can use this property to enforce read-only access to Apache HBase from the provider.");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Readonly");
			
			connPropsAndDescriptions.Add("Retrieve Selected Columns Only");
			connPropsAndDescriptions.Add("Specifies whether to retrieve selected columns only when executing a SELECT statement.");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("RetrieveSelectedColumnsOnly");
			
			connPropsAndDescriptions.Add("Row Scan Depth");
			connPropsAndDescriptions.Add("The number of rows to scan to determine columns for the table.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("100");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("RowScanDepth");
			
			// The display name and key are both "RTK", so no space removal applies.
			connPropsAndDescriptions.Add("RTK");
			connPropsAndDescriptions.Add("The runtime key used for licensing.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("RTK");
			
			// The second record with "true" in the seventh slot, alongside Port.
			connPropsAndDescriptions.Add("Server");
			connPropsAndDescriptions.Add("The host name or IP address of the Apache HBase REST server.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Authentication");
			connPropsAndDescriptions.Add("true");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Server");
			
			connPropsAndDescriptions.Add("SSL Server Cert");
			connPropsAndDescriptions.Add("The certificate to be accepted from the server when connecting using TLS/SSL.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			// The key joins the words and keeps the uppercase "SSL" from the display name "SSL
			// Server Cert".
			connPropsAndDescriptions.Add("SSLServerCert");
			
			connPropsAndDescriptions.Add("Support Enhanced SQL");
			connPropsAndDescriptions.Add("Enhances SQL functionality beyond what can be supported through the API directly, by enabling in-memory client-side processing.");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("true");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("SupportEnhancedSQL");
			
			connPropsAndDescriptions.Add("Tables");
			connPropsAndDescriptions.Add("Restrict the tables reported to a subset of the available tables. For example: Tables=TableA,TableB,TableC.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Schema");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Tables");
			
			connPropsAndDescriptions.Add("Timeout");
			connPropsAndDescriptions.Add("The value in seconds until the timeout error is thrown, canceling the operation.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("60");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Timeout");
			
			connPropsAndDescriptions.Add("Type Detection Scheme");
			connPropsAndDescriptions.Add("Determines how to determine the data type of columns.");
			connPropsAndDescriptions.Add("string");
			// The allowed values here are mixed-case ("None,RowScan"), unlike the uppercase lists
			// above, and the default "RowScan" matches one of them exactly.
			connPropsAndDescriptions.Add("None,RowScan");
			connPropsAndDescriptions.Add("RowScan");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("TypeDetectionScheme");
			
			connPropsAndDescriptions.Add("Use Connection Pooling");
			connPropsAndDescriptions.Add("Enables connection pooling.");
			connPropsAndDescriptions.Add("bool");
			connPropsAndDescriptions.Add("");
			// The default is "False" with a capital F, matching the casing of Proxy Auto Detect's
			// default and not the other bool records.
			connPropsAndDescriptions.Add("False");
			
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("UseConnectionPooling");
			
			connPropsAndDescriptions.Add("User");
			connPropsAndDescriptions.Add("The user who is authenticating to Apache HBase.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Authentication");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("User");
			
			connPropsAndDescriptions.Add("Verbosity");
			connPropsAndDescriptions.Add("The verbosity level that determines the amount of detail included in the log file.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("1");
			
			connPropsAndDescriptions.Add("Logging");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Verbosity");
			
			// This is the last record. Records run in alphabetical order of display name, ignoring
			// case; for example "Row Scan Depth" comes before "RTK" because "o" sorts before "t".
			connPropsAndDescriptions.Add("Views");
			connPropsAndDescriptions.Add("Restrict the views reported to a subset of the available tables. For example: Views=ViewsA,ViewsB,ViewsC.");
			connPropsAndDescriptions.Add("string");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("");
			
			connPropsAndDescriptions.Add("Schema");
			connPropsAndDescriptions.Add("false");
			connPropsAndDescriptions.Add("");
			connPropsAndDescriptions.Add("false");
			
			connPropsAndDescriptions.Add("Views");
			
			// Because every record is ten strings, the array length is always a multiple of ten,
			// and record n starts at index 10 × n.
			return new PropertyMetadataTable(connPropsAndDescriptions.ToArray());
		}
		/// <summary>
		/// A fixed descriptive string exposed as a public static field.
		/// </summary>
		public static string ProviderDescription = "ADO.NET Provider .NET 4.0";
		/// <summary>
		/// The lock object used only by IsSupportedKeyword. As a static field initializer, it is
		/// set before any method of the class first uses it.
		/// </summary>
		private static object SyncRoot = new object();
		/// <summary>
		/// Null until the first IsSupportedKeyword call. It is then filled inside the lock and kept
		/// for the life of the process.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, bool> supportedKeywords;
		/// <summary>
		/// Starts as true and, as a public static non-readonly field, can be reassigned by any
		/// code.
		/// </summary>
		public static bool IsEnabled = true;
	}
}
