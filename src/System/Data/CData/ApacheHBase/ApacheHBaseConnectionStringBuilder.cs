/*
 * Holds the driver's connection settings as 52 typed properties. Each property keeps its live
 * value in a private field, and its setter also writes the value into the base
 * DbConnectionStringBuilder dictionary under the spaced display name. Reads and writes by keyword
 * go through the indexer to TryGetValue and TrySetValue. These strip whitespace from the key and
 * compare it without regard to case, so "Auth Scheme" and "authscheme" reach the same property. A
 * fixed list of extra lowercase keywords is also accepted; their values live only in a separate
 * dictionary and are appended when ConnectionString is read. Clear and Remove restore the same
 * defaults that the DefaultValue attributes declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Design;

namespace System.Data.CData.ApacheHBase {

  /// <summary>
  ///Provides a simple way to create and manage the contents of connection strings used by the ADO.NET objects.
  /// </summary>
  [TypeConverter(typeof(ApacheHBaseConnectionStringBuilderPropertySorter))]
  [DefaultProperty("Server")]
  public class ApacheHBaseConnectionStringBuilder : DbConnectionStringBuilder {
  #region Construction

    /// <summary>
    /// Chains to the string constructor with an empty string, so a new builder starts with every
    /// field at its default and no keyword recorded in the base dictionary.
    /// </summary>
    public ApacheHBaseConnectionStringBuilder() : this("") { }

  #endregion

    /// <summary>
    /// Cache of the display names that Keys returns. It is built on first access and then reused,
    /// because the set of names never changes for an instance.
    /// </summary>
    private System.Collections.ObjectModel.ReadOnlyCollection<string> _validKeyWords = null;
    /// <summary>
    /// Ordinal, case-insensitive comparison used for every documented-keyword match in Remove,
    /// ContainsKey, TryGetValue and TrySetValue. Culture plays no part, so "AUTHSCHEME" and
    /// "authscheme" match on any machine.
    /// </summary>
    private StringComparer _comparer = StringComparer.OrdinalIgnoreCase;

    /// <summary>
    /// Clear must run first. It fills every backing field with its default, and the
    /// ConnectionString setter then overwrites only the keywords present in connString. A null or
    /// empty connString leaves all defaults in place.
    /// </summary>
    public ApacheHBaseConnectionStringBuilder(string connString) {
      Clear();
      ConnectionString = connString;
    }
    /// <summary>
    /// Builds the text from two sources in a fixed order: first the documented keywords that have
    /// been assigned, then any extra keywords present in UndocumentedProperties. For example, after
    /// Server = "h" and Port = "9000" the writer receives port before server, because the pairs
    /// follow the order of Keys, not the order of assignment.
    /// </summary>
    public string ConnectionString {
      get {
        // The writer accumulates each pair added below; Build renders them into the single
        // returned string.
        ApacheHBaseConnector.ConnectionStringWriter v = new ApacheHBaseConnector.ConnectionStringWriter();
        // Keys yields only the 52 documented display names, so any other entry in the base
        // dictionary is not written by this loop.
        foreach (string key in Keys) {
          object val;
          // Keys are emitted in lowercase, e.g. "Kerberos SPN" becomes "kerberos spn". The space
          // survives into the text and does no harm on the way back in, because TrySetValue strips
          // whitespace before matching.
          string lowerCaseKey = key.ToLowerInvariant();
          // ShouldSerialize asks the base dictionary whether the keyword is present. That is true
          // once the property's setter has run SetValue, so a property still holding its Clear
          // default is left out. TryGetValue succeeds for all 52 names after whitespace stripping
          // and acts only as a guard here.
          if ( ShouldSerialize(lowerCaseKey) && TryGetValue(lowerCaseKey, out val) ) {
            // The value is fetched through the indexer and rendered with the invariant culture. A
            // bool becomes "True" or "False", a string passes through unchanged, and a null value
            // is added as null.
            v.Add(lowerCaseKey, this[lowerCaseKey] == null ? null : Convert.ToString(this[lowerCaseKey], System.Globalization.CultureInfo.InvariantCulture));
          }
        }
        // Extra keywords are emitted after the documented ones, in the order of the fixed list
        // rather than the order they were set.
        foreach (string key in ProviderUndocumentedPropertyList) {
          // The list entries are already lowercase, so lowering changes nothing. TrySetValue
          // stores an extra value only under a key exactly equal to a list entry, so this lookup
          // always finds what was stored.
          string lowerCaseKey = key.ToLowerInvariant();
          if ( UndocumentedProperties.ContainsKey(lowerCaseKey) ) {
            v.Add(lowerCaseKey, UndocumentedProperties[lowerCaseKey]);
          }
        }
        return v.Build();
      }
      // The text is not handed to the base parser directly. It is first read entry by entry and
      // re-emitted through the writer, and only that rebuilt string reaches the base setter.
      set {
        // A null or empty value goes straight to the base; no reader is created for it.
        if (String.IsNullOrEmpty(value)) {
          base.ConnectionString = value;
        } else {
          // Next returns one entry per call and null once the text is used up, which ends the loop
          // below.
          ApacheHBaseConnector.ConnectionStringReader k = new ApacheHBaseConnector.ConnectionStringReader(value);
          ApacheHBaseConnector.ConnectionStringEntry kvp;
          ApacheHBaseConnector.ConnectionStringWriter v = new ApacheHBaseConnector.ConnectionStringWriter();
          while ((kvp = k.Next()) != null){
            // Each key and value is copied exactly as the reader produced it; no keyword is
            // checked at this step.
            v.Add(kvp.Key, kvp.Value);
		  }
          // The base setter parses the rebuilt text and assigns each pair through this class's
          // overridden indexer. Every keyword therefore passes through TrySetValue, and an unknown
          // one throws ArgumentException from there.
          base.ConnectionString = v.Build();
        }
      }
    }

    /// <summary>
    /// The setter accepts any string. Nothing in this class checks the value against the
    /// CandidateValue list, so "none" or an unlisted scheme is stored verbatim. The default "NONE"
    /// must match the value that Clear and Remove restore.
    /// </summary>
    [DisplayName("Auth Scheme")]
    [Description("The scheme used for authentication. Accepted entries are NONE, BASIC, and NEGOTIATE (Kerberos). NONE is the default.")]
    [CandidateValue("NONE,BASIC,NEGOTIATE")]
    [Category("Authentication")]
    [DefaultValue("NONE")]
    [RefreshProperties(RefreshProperties.All)]
    [TypeConverter(typeof(System.Data.CData.ApacheHBase.ApacheHBaseConnectionStringBuilderConverter))]
    public string AuthScheme {
      // Reads the backing field, not the base dictionary, so the getter returns the Clear default
      // until something is assigned.
      get { return _AuthScheme; }
      set 
      { 
        _AuthScheme = value; 
        // Records the value under the spaced display name. The presence of this base entry is what
        // makes the keyword appear in ConnectionString.
        SetValue("Auth Scheme", value);
      }
    }
    /// <summary>
    /// Bool property. SetValue stores it in the base dictionary as "True" or "False", and
    /// TrySetValue turns incoming text back into a bool with Convert.ToBoolean.
    /// </summary>
    [DisplayName("Auto Cache")]
    [Description("Automatically caches the results of SELECT queries into a cache database specified by either CacheLocation or both of CacheConnection and CacheProvider . Configured with CacheQueryResult .")]
    [Category("Caching")]
    [DefaultValue(false)]
    [RefreshProperties(RefreshProperties.All)]
    public bool AutoCache {
      get { return _AutoCache; }
      set 
      { 
        _AutoCache = value; 
        SetValue("Auto Cache", value);
      }
    }
    /// <summary>
    /// Empty by default. An empty string assigned explicitly is still written to ConnectionString,
    /// because presence in the base dictionary, not the value, decides serialization.
    /// </summary>
    [DisplayName("Cache Connection")]
    [Description("The connection string for the cache database. Always used in conjunction with CacheProvider . Setting both properties will override the value set for CacheLocation for caching data.")]
    [Category("Caching")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string CacheConnection {
      get { return _CacheConnection; }
      set 
      { 
        _CacheConnection = value; 
        SetValue("Cache Connection", value);
      }
    }
    /// <summary>
    /// Plain path text. This class performs no file-system check, and Clear and Remove restore the
    /// empty string.
    /// </summary>
    [DisplayName("Cache Location")]
    [Description("Specifies the path to the cache when caching to a file.")]
    [Category("Caching")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string CacheLocation {
      get { return _CacheLocation; }
      set 
      { 
        _CacheLocation = value; 
        SetValue("Cache Location", value);
      }
    }
    /// <summary>
    /// Bool, default false. An explicit false still appears in ConnectionString once set, as
    /// "False".
    /// </summary>
    [DisplayName("Cache Metadata")]
    [Description("Whether or not to cache the table metadata to a file store.")]
    [Category("Caching")]
    [DefaultValue(false)]
    [RefreshProperties(RefreshProperties.All)]
    public bool CacheMetadata {
      get { return _CacheMetadata; }
      set 
      { 
        _CacheMetadata = value; 
        SetValue("Cache Metadata", value);
      }
    }
    [DisplayName("Cache Provider")]
    [Description("The name of the provider to be used to cache data.")]
    [Category("Caching")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string CacheProvider {
      get { return _CacheProvider; }
      set 
      { 
        _CacheProvider = value; 
        SetValue("Cache Provider", value);
      }
    }
    /// <summary>
    /// Bool, default false. It is stored independently of AutoCache; this class enforces no
    /// dependency between the two.
    /// </summary>
    [DisplayName("Cache Query Result")]
    [Description("With AutoCache set, caches each row read from a SELECT query's results. Without this, the provider will attempt to fully replicate the table before executing the actual query against the replication database.")]
    [Category("Caching")]
    [DefaultValue(false)]
    [RefreshProperties(RefreshProperties.All)]
    public bool CacheQueryResult {
      get { return _CacheQueryResult; }
      set 
      { 
        _CacheQueryResult = value; 
        SetValue("Cache Query Result", value);
      }
    }
    /// <summary>
    /// Held as a string even though it is described as a number of seconds. No parsing or range
    /// check happens here, so "0" (the default) and any other text are kept verbatim.
    /// </summary>
    [DisplayName("Connection Life Time")]
    [Description("The maximum lifetime of a connection in seconds. Once the time has elapsed, the connection object is disposed.")]
    [Category("")]
    [DefaultValue("0")]
    [RefreshProperties(RefreshProperties.All)]
    public string ConnectionLifeTime {
      get { return _ConnectionLifeTime; }
      set 
      { 
        _ConnectionLifeTime = value; 
        SetValue("Connection Life Time", value);
      }
    }
    /// <summary>
    /// The default format contains quote characters and colons. It is stored unchanged in the field
    /// and the base dictionary; quoting it inside the output text is left to the connection-string
    /// writer.
    /// </summary>
    [DisplayName("Datetime Format")]
    [Description("The format used when inserting datetime values into the database.")]
    [Category("")]
    [DefaultValue("yyyy-MM-dd'T'HH:mm:ss.fffzzz")]
    [RefreshProperties(RefreshProperties.All)]
    public string DatetimeFormat {
      get { return _DatetimeFormat; }
      set 
      { 
        _DatetimeFormat = value; 
        SetValue("Datetime Format", value);
      }
    }
    /// <summary>
    /// PasswordPropertyText affects only how the property grid displays the value. The text itself
    /// is held as given in the field, in the base dictionary and in the string that
    /// ConnectionString returns.
    /// </summary>
    [DisplayName("Firewall Password")]
    [Description("A password used to authenticate to a proxy-based firewall.")]
    [Category("Firewall")]
    [PasswordPropertyText(true)]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string FirewallPassword {
      get { return _FirewallPassword; }
      set 
      { 
        _FirewallPassword = value; 
        SetValue("Firewall Password", value);
      }
    }
    /// <summary>
    /// A string with an empty default, whereas ProxyPort defaults to "80". Clear and Remove restore
    /// the empty value.
    /// </summary>
    [DisplayName("Firewall Port")]
    [Description("The TCP port for a proxy-based firewall.")]
    [Category("Firewall")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string FirewallPort {
      get { return _FirewallPort; }
      set 
      { 
        _FirewallPort = value; 
        SetValue("Firewall Port", value);
      }
    }
    [DisplayName("Firewall Server")]
    [Description("The name or IP address of a proxy-based firewall.")]
    [Category("Firewall")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string FirewallServer {
      get { return _FirewallServer; }
      set 
      { 
        _FirewallServer = value; 
        SetValue("Firewall Server", value);
      }
    }
    /// <summary>
    /// Default "NONE". The same string appears in Clear and Remove, and the three must change
    /// together. The setter accepts values outside the CandidateValue list.
    /// </summary>
    [DisplayName("Firewall Type")]
    [Description("The protocol used by a proxy-based firewall.")]
    [Category("Firewall")]
    [CandidateValue("NONE,TUNNEL,SOCKS4,SOCKS5")]
    [DefaultValue("NONE")]
    [RefreshProperties(RefreshProperties.All)]
    [TypeConverter(typeof(System.Data.CData.ApacheHBase.ApacheHBaseConnectionStringBuilderConverter))]
    public string FirewallType {
      get { return _FirewallType; }
      set 
      { 
        _FirewallType = value; 
        SetValue("Firewall Type", value);
      }
    }
    [DisplayName("Firewall User")]
    [Description("The user name to use to authenticate with a proxy-based firewall.")]
    [Category("Firewall")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string FirewallUser {
      get { return _FirewallUser; }
      set 
      { 
        _FirewallUser = value; 
        SetValue("Firewall User", value);
      }
    }
    /// <summary>
    /// Path text stored as given; nothing here opens or validates the file.
    /// </summary>
    [DisplayName("Kerberos Keytab File")]
    [Description("The Keytab file containing your pairs of Kerberos principals and encrypted keys.")]
    [Category("Kerberos")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string KerberosKeytabFile {
      get { return _KerberosKeytabFile; }
      set 
      { 
        _KerberosKeytabFile = value; 
        SetValue("Kerberos Keytab File", value);
      }
    }
    /// <summary>
    /// The compact keyword is "kerberosspn", which TryGetValue and TrySetValue match once the space
    /// in "Kerberos SPN" is stripped.
    /// </summary>
    [DisplayName("Kerberos SPN")]
    [Description("The Service Principal Name for the Kerberos Domain Controller.")]
    [Category("Kerberos")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string KerberosSPN {
      get { return _KerberosSPN; }
      set 
      { 
        _KerberosSPN = value; 
        SetValue("Kerberos SPN", value);
      }
    }
    /// <summary>
    /// The Editor attribute attaches the FolderSelector editor to this property in the property
    /// grid. The stored value is whatever string that editor or a caller assigns.
    /// </summary>
    [DisplayName("Location")]
    [Description("A path to the directory that contains the schema files defining tables, views, and stored procedures.")]
    [Category("Schema")]
    [DefaultValue("")]
    [Editor(typeof(System.Data.CData.ApacheHBase.FolderSelector), typeof(System.Drawing.Design.UITypeEditor))]
    [RefreshProperties(RefreshProperties.All)]
    public string Location {
      get { return _Location; }
      set 
      { 
        _Location = value; 
        SetValue("Location", value);
      }
    }
    /// <summary>
    /// Uses the FileSelector editor in the grid. Like Location, the value is plain text with an
    /// empty default.
    /// </summary>
    [DisplayName("Logfile")]
    [Description("A path to the log file.")]
    [Category("Logging")]
    [DefaultValue("")]
    [Editor(typeof(System.Data.CData.ApacheHBase.FileSelector), typeof(System.Drawing.Design.UITypeEditor))]
    [RefreshProperties(RefreshProperties.All)]
    public string Logfile {
      get { return _Logfile; }
      set 
      { 
        _Logfile = value; 
        SetValue("Logfile", value);
      }
    }
    /// <summary>
    /// Kept as text with a unit suffix, such as the default "100MB". This class does not convert it
    /// to a byte count.
    /// </summary>
    [DisplayName("Max Log File Size")]
    [Description("A string specifying the maximum size in bytes for a log file (ex: 10MB).  When the limit is hit, a new log is created in the same folder with the date and time appended to the end.")]
    [Category("Logging")]
    [DefaultValue("100MB")]
    [RefreshProperties(RefreshProperties.All)]
    public string MaxLogFileSize {
      get { return _MaxLogFileSize; }
      set 
      { 
        _MaxLogFileSize = value; 
        SetValue("Max Log File Size", value);
      }
    }
    /// <summary>
    /// The default "-1" is text, not a number. DefaultValue, Clear and Remove all use the same
    /// string.
    /// </summary>
    [DisplayName("Max Rows")]
    [Description("Limits the number of rows returned rows when no aggregation or group by is used in the query.  This helps avoid performance issues at design time.")]
    [Category("")]
    [DefaultValue("-1")]
    [RefreshProperties(RefreshProperties.All)]
    public string MaxRows {
      get { return _MaxRows; }
      set 
      { 
        _MaxRows = value; 
        SetValue("Max Rows", value);
      }
    }
    /// <summary>
    /// Bool, default false. Setting it only records the flag; this class does not act on it.
    /// </summary>
    [DisplayName("Offline")]
    [Description("Use offline mode to get the data from the cache instead of the live source.")]
    [Category("Caching")]
    [DefaultValue(false)]
    [RefreshProperties(RefreshProperties.All)]
    public bool Offline {
      get { return _Offline; }
      set 
      { 
        _Offline = value; 
        SetValue("Offline", value);
      }
    }
    /// <summary>
    /// A documented keyword with its own field, held as one opaque string. It is unrelated to the
    /// extra keywords kept in UndocumentedProperties.
    /// </summary>
    [DisplayName("Other")]
    [Description("Hidden properties needed only in specific use cases.")]
    [Category("")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string Other {
      get { return _Other; }
      set 
      { 
        _Other = value; 
        SetValue("Other", value);
      }
    }
    /// <summary>
    /// The default "10000" is stored as text and is not parsed here.
    /// </summary>
    [DisplayName("Page Size")]
    [Description("The number of results to return per page from Apache HBase.")]
    [Category("Authentication")]
    [DefaultValue("10000")]
    [RefreshProperties(RefreshProperties.All)]
    public string PageSize {
      get { return _PageSize; }
      set 
      { 
        _PageSize = value; 
        SetValue("Page Size", value);
      }
    }
    /// <summary>
    /// As with the other password properties, masking applies only to the grid display.
    /// </summary>
    [DisplayName("Password")]
    [Description("The password used to authenticate to Apache HBase.")]
    [Category("Authentication")]
    [PasswordPropertyText(true)]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string Password {
      get { return _Password; }
      set 
      { 
        _Password = value; 
        SetValue("Password", value);
      }
    }
    /// <summary>
    /// Empty by default. Unlike PoolMaxSize and PoolMinSize, an unset idle timeout has no numeric
    /// default text.
    /// </summary>
    [DisplayName("Pool Idle Timeout")]
    [Description("The allowed idle time for a connection before it is closed.")]
    [Category("")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string PoolIdleTimeout {
      get { return _PoolIdleTimeout; }
      set 
      { 
        _PoolIdleTimeout = value; 
        SetValue("Pool Idle Timeout", value);
      }
    }
    /// <summary>
    /// The default is "100". The pool sizes are stored independently, with no comparison between
    /// minimum and maximum.
    /// </summary>
    [DisplayName("Pool Max Size")]
    [Description("The maximum connections in the pool.")]
    [Category("")]
    [DefaultValue("100")]
    [RefreshProperties(RefreshProperties.All)]
    public string PoolMaxSize {
      get { return _PoolMaxSize; }
      set 
      { 
        _PoolMaxSize = value; 
        SetValue("Pool Max Size", value);
      }
    }
    /// <summary>
    /// The default is "1". The value is kept as text and is not compared with PoolMaxSize.
    /// </summary>
    [DisplayName("Pool Min Size")]
    [Description("The minimum number of connections in the pool.")]
    [Category("")]
    [DefaultValue("1")]
    [RefreshProperties(RefreshProperties.All)]
    public string PoolMinSize {
      get { return _PoolMinSize; }
      set 
      { 
        _PoolMinSize = value; 
        SetValue("Pool Min Size", value);
      }
    }
    /// <summary>
    /// Empty by default, like PoolIdleTimeout.
    /// </summary>
    [DisplayName("Pool Wait Time")]
    [Description("The max seconds to wait for an available connection.")]
    [Category("")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string PoolWaitTime {
      get { return _PoolWaitTime; }
      set 
      { 
        _PoolWaitTime = value; 
        SetValue("Pool Wait Time", value);
      }
    }
    /// <summary>
    /// The default "8080" is stored as text. MyBrowsable appears only here and on Server.
    /// </summary>
    [DisplayName("Port")]
    [Description("The port for the Apache HBase REST server.")]
    [Category("Authentication")]
    [MyBrowsable]
    [DefaultValue("8080")]
    [RefreshProperties(RefreshProperties.All)]
    public string Port {
      get { return _Port; }
      set 
      { 
        _Port = value; 
        SetValue("Port", value);
      }
    }
    /// <summary>
    /// Defaults to "BASIC", whereas AuthScheme defaults to "NONE". Clear and Remove restore
    /// "BASIC".
    /// </summary>
    [DisplayName("Proxy Auth Scheme")]
    [Description("The authentication type to use to authenticate to the ProxyServer proxy.")]
    [Category("Proxy")]
    [CandidateValue("BASIC,DIGEST,NONE,NEGOTIATE,NTLM,PROPRIETARY")]
    [DefaultValue("BASIC")]
    [RefreshProperties(RefreshProperties.All)]
    [TypeConverter(typeof(System.Data.CData.ApacheHBase.ApacheHBaseConnectionStringBuilderConverter))]
    public string ProxyAuthScheme {
      get { return _ProxyAuthScheme; }
      set 
      { 
        _ProxyAuthScheme = value; 
        SetValue("Proxy Auth Scheme", value);
      }
    }
    /// <summary>
    /// One of only two bool properties whose default is true; the other is SupportEnhancedSQL.
    /// Because Clear sets it to true, a connection string that omits it leaves it true, and only an
    /// explicit false turns it off.
    /// </summary>
    [DisplayName("Proxy Auto Detect")]
    [Description("This indicates whether to use the system proxy settings or not. Set ProxyAutoDetect to FALSE to use custom proxy settings. This  takes precedence over other proxy settings.")]
    [Category("Proxy")]
    [DefaultValue(true)]
    [RefreshProperties(RefreshProperties.All)]
    public bool ProxyAutoDetect {
      get { return _ProxyAutoDetect; }
      set 
      { 
        _ProxyAutoDetect = value; 
        SetValue("Proxy Auto Detect", value);
      }
    }
    /// <summary>
    /// The whole semicolon-separated list is held as a single value. It is not split or checked
    /// here.
    /// </summary>
    [DisplayName("Proxy Exceptions")]
    [Description("A semicolon separated list of hosts or IPs that will be exempt from connecting through the ProxyServer .")]
    [Category("Proxy")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string ProxyExceptions {
      get { return _ProxyExceptions; }
      set 
      { 
        _ProxyExceptions = value; 
        SetValue("Proxy Exceptions", value);
      }
    }
    [DisplayName("Proxy Password")]
    [Description("A password to be used to authenticate to the ProxyServer proxy.")]
    [Category("Proxy")]
    [PasswordPropertyText(true)]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string ProxyPassword {
      get { return _ProxyPassword; }
      set 
      { 
        _ProxyPassword = value; 
        SetValue("Proxy Password", value);
      }
    }
    /// <summary>
    /// The default "80" is text. Clear and Remove both restore that exact string.
    /// </summary>
    [DisplayName("Proxy Port")]
    [Description("The TCP port the ProxyServer proxy is running on.")]
    [Category("Proxy")]
    [DefaultValue("80")]
    [RefreshProperties(RefreshProperties.All)]
    public string ProxyPort {
      get { return _ProxyPort; }
      set 
      { 
        _ProxyPort = value; 
        SetValue("Proxy Port", value);
      }
    }
    [DisplayName("Proxy Server")]
    [Description("The hostname or IP address of a proxy to route HTTP traffic through.")]
    [Category("Proxy")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string ProxyServer {
      get { return _ProxyServer; }
      set 
      { 
        _ProxyServer = value; 
        SetValue("Proxy Server", value);
      }
    }
    /// <summary>
    /// Default "AUTO". The setter does not check the value against the four candidates.
    /// </summary>
    [DisplayName("Proxy SSL Type")]
    [Description("The SSL type to use when connecting to the ProxyServer proxy.")]
    [Category("Proxy")]
    [CandidateValue("AUTO,ALWAYS,NEVER,TUNNEL")]
    [DefaultValue("AUTO")]
    [RefreshProperties(RefreshProperties.All)]
    [TypeConverter(typeof(System.Data.CData.ApacheHBase.ApacheHBaseConnectionStringBuilderConverter))]
    public string ProxySSLType {
      get { return _ProxySSLType; }
      set 
      { 
        _ProxySSLType = value; 
        SetValue("Proxy SSL Type", value);
      }
    }
    [DisplayName("Proxy User")]
    [Description("A user name to be used to authenticate to the ProxyServer proxy.")]
    [Category("Proxy")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string ProxyUser {
      get { return _ProxyUser; }
      set 
      { 
        _ProxyUser = value; 
        SetValue("Proxy User", value);
      }
    }
    /// <summary>
    /// Empty by default and stored as text, although its description reads like a yes/no choice.
    /// </summary>
    [DisplayName("Pseudo Columns")]
    [Description("Indicates whether or not to include pseudo columns as columns to the table.")]
    [Category("")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string PseudoColumns {
      get { return _PseudoColumns; }
      set 
      { 
        _PseudoColumns = value; 
        SetValue("Pseudo Columns", value);
      }
    }
    /// <summary>
    /// Bool, default false. Like every bool here, assigning it through the indexer goes through
    /// Convert.ToBoolean.
    /// </summary>
    [DisplayName("Readonly")]
    [Description("You can use this property to enforce read-only access to Apache HBase from the provider.")]
    [Category("")]
    [DefaultValue(false)]
    [RefreshProperties(RefreshProperties.All)]
    public bool Readonly {
      get { return _Readonly; }
      set 
      { 
        _Readonly = value; 
        SetValue("Readonly", value);
      }
    }
    /// <summary>
    /// Bool, default false; written as "False" once explicitly set.
    /// </summary>
    [DisplayName("Retrieve Selected Columns Only")]
    [Description("Specifies whether to retrieve selected columns only when executing a SELECT statement.")]
    [Category("")]
    [DefaultValue(false)]
    [RefreshProperties(RefreshProperties.All)]
    public bool RetrieveSelectedColumnsOnly {
      get { return _RetrieveSelectedColumnsOnly; }
      set 
      { 
        _RetrieveSelectedColumnsOnly = value; 
        SetValue("Retrieve Selected Columns Only", value);
      }
    }
    /// <summary>
    /// The default "100" is text. TypeDetectionScheme and this value are stored independently.
    /// </summary>
    [DisplayName("Row Scan Depth")]
    [Description("The number of rows to scan to determine columns for the table.")]
    [Category("")]
    [DefaultValue("100")]
    [RefreshProperties(RefreshProperties.All)]
    public string RowScanDepth {
      get { return _RowScanDepth; }
      set 
      { 
        _RowScanDepth = value; 
        SetValue("Row Scan Depth", value);
      }
    }
    /// <summary>
    /// Empty by default and stored verbatim like any other string keyword.
    /// </summary>
    [DisplayName("RTK")]
    [Description("The runtime key used for licensing.")]
    [Category("")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string RTK {
      get { return _RTK; }
      set 
      { 
        _RTK = value; 
        SetValue("RTK", value);
      }
    }
    /// <summary>
    /// The class-level DefaultProperty attribute names this property, so the property grid selects
    /// it first. Its default is empty.
    /// </summary>
    [DisplayName("Server")]
    [Description("The host name or IP address of the Apache HBase REST server.")]
    [Category("Authentication")]
    [MyBrowsable]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string Server {
      get { return _Server; }
      set 
      { 
        _Server = value; 
        SetValue("Server", value);
      }
    }
    /// <summary>
    /// MultilineStringEditor lets the grid accept text with line breaks. The value is stored with
    /// those breaks intact.
    /// </summary>
    [DisplayName("SSL Server Cert")]
    [Description("The certificate to be accepted from the server when connecting using TLS/SSL.")]
    [Category("")]
    [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor))]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string SSLServerCert {
      get { return _SSLServerCert; }
      set 
      { 
        _SSLServerCert = value; 
        SetValue("SSL Server Cert", value);
      }
    }
    /// <summary>
    /// Bool whose default is true, so Clear, Remove and DefaultValue all use true. Only an explicit
    /// false disables it.
    /// </summary>
    [DisplayName("Support Enhanced SQL")]
    [Description("Enhances SQL functionality beyond what can be supported through the API directly, by enabling in-memory client-side processing.")]
    [Category("")]
    [DefaultValue(true)]
    [RefreshProperties(RefreshProperties.All)]
    public bool SupportEnhancedSQL {
      get { return _SupportEnhancedSQL; }
      set 
      { 
        _SupportEnhancedSQL = value; 
        SetValue("Support Enhanced SQL", value);
      }
    }
    /// <summary>
    /// A comma-separated list held in one string; this class does not split it.
    /// </summary>
    [DisplayName("Tables")]
    [Description("Restrict the tables reported to a subset of the available tables. For example: Tables=TableA,TableB,TableC.")]
    [Category("Schema")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string Tables {
      get { return _Tables; }
      set 
      { 
        _Tables = value; 
        SetValue("Tables", value);
      }
    }
    /// <summary>
    /// The default "60" is stored as text. The keyword "timeout" is distinct from the extra keyword
    /// "connecttimeout", which lands in UndocumentedProperties.
    /// </summary>
    [DisplayName("Timeout")]
    [Description("The value in seconds until the timeout error is thrown, canceling the operation.")]
    [Category("")]
    [DefaultValue("60")]
    [RefreshProperties(RefreshProperties.All)]
    public string Timeout {
      get { return _Timeout; }
      set 
      { 
        _Timeout = value; 
        SetValue("Timeout", value);
      }
    }
    /// <summary>
    /// Its candidates are in mixed case, unlike the upper-case candidates elsewhere, and its
    /// default is "RowScan". No check is applied to the value.
    /// </summary>
    [DisplayName("Type Detection Scheme")]
    [Description("Determines how to determine the data type of columns.")]
    [Category("")]
    [CandidateValue("None,RowScan")]
    [DefaultValue("RowScan")]
    [RefreshProperties(RefreshProperties.All)]
    [TypeConverter(typeof(System.Data.CData.ApacheHBase.ApacheHBaseConnectionStringBuilderConverter))]
    public string TypeDetectionScheme {
      get { return _TypeDetectionScheme; }
      set 
      { 
        _TypeDetectionScheme = value; 
        SetValue("Type Detection Scheme", value);
      }
    }
    /// <summary>
    /// Bool, default false. The pool size and time properties are stored whether or not this is
    /// true.
    /// </summary>
    [DisplayName("Use Connection Pooling")]
    [Description("Enables connection pooling.")]
    [Category("")]
    [DefaultValue(false)]
    [RefreshProperties(RefreshProperties.All)]
    public bool UseConnectionPooling {
      get { return _UseConnectionPooling; }
      set 
      { 
        _UseConnectionPooling = value; 
        SetValue("Use Connection Pooling", value);
      }
    }
    /// <summary>
    /// TrySetValue matches the compact name "user" exactly, so the extra keyword "username" does
    /// not reach this property; it goes to UndocumentedProperties instead.
    /// </summary>
    [DisplayName("User")]
    [Description("The user who is authenticating to Apache HBase.")]
    [Category("Authentication")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string User {
      get { return _User; }
      set 
      { 
        _User = value; 
        SetValue("User", value);
      }
    }
    /// <summary>
    /// The default "1" is stored as text and is not parsed here.
    /// </summary>
    [DisplayName("Verbosity")]
    [Description("The verbosity level that determines the amount of detail included in the log file.")]
    [Category("Logging")]
    [DefaultValue("1")]
    [RefreshProperties(RefreshProperties.All)]
    public string Verbosity {
      get { return _Verbosity; }
      set 
      { 
        _Verbosity = value; 
        SetValue("Verbosity", value);
      }
    }
    /// <summary>
    /// Another comma-separated string, stored independently of Tables.
    /// </summary>
    [DisplayName("Views")]
    [Description("Restrict the views reported to a subset of the available tables. For example: Views=ViewsA,ViewsB,ViewsC.")]
    [Category("Schema")]
    [DefaultValue("")]
    [RefreshProperties(RefreshProperties.All)]
    public string Views {
      get { return _Views; }
      set 
      { 
        _Views = value; 
        SetValue("Views", value);
      }
    }
    /// <summary>
    /// Every keyword read and write by name lands here, including the base ConnectionString
    /// setter's per-pair assignments. An unknown keyword throws ArgumentException rather than
    /// returning a value.
    /// </summary>
    public override object this[string key] {
      get {
        object value = null;
        // For a listed extra keyword that was never set, TryGetValue succeeds with null, so this
        // getter returns null instead of throwing.
        if ( TryGetValue(key, out value) ) {
            return (value);
        } else {
          throw InvalidKeyword(key);
        }
      }
      set {
        // TrySetValue converts the value first. A bad value such as "yes" for a bool keyword
        // therefore surfaces as a FormatException from Convert.ToBoolean, not as the keyword
        // error.
        if (!TrySetValue(key, value)) {
          throw InvalidKeyword(key);
        }
      }
    }
    /// <summary>
    /// Empties the base dictionary and sets every backing field to the value named by its
    /// DefaultValue attribute. Remove hard-codes
    /// the same values, so the three places must change together whenever a default changes.
    /// </summary>
    public override void Clear() {
      base.Clear();
      _AuthScheme = "NONE";
      _AutoCache = false;
      _CacheConnection = "";
      _CacheLocation = "";
      _CacheMetadata = false;
      _CacheProvider = "";
      _CacheQueryResult = false;
      _ConnectionLifeTime = "0";
      _DatetimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fffzzz";
      _FirewallPassword = "";
      _FirewallPort = "";
      _FirewallServer = "";
      _FirewallType = "NONE";
      _FirewallUser = "";
      _KerberosKeytabFile = "";
      _KerberosSPN = "";
      _Location = "";
      _Logfile = "";
      _MaxLogFileSize = "100MB";
      _MaxRows = "-1";
      _Offline = false;
      _Other = "";
      _PageSize = "10000";
      _Password = "";
      _PoolIdleTimeout = "";
      _PoolMaxSize = "100";
      _PoolMinSize = "1";
      _PoolWaitTime = "";
      _Port = "8080";
      _ProxyAuthScheme = "BASIC";
      _ProxyAutoDetect = true;
      _ProxyExceptions = "";
      _ProxyPassword = "";
      _ProxyPort = "80";
      _ProxyServer = "";
      _ProxySSLType = "AUTO";
      _ProxyUser = "";
      _PseudoColumns = "";
      _Readonly = false;
      _RetrieveSelectedColumnsOnly = false;
      _RowScanDepth = "100";
      _RTK = "";
      _Server = "";
      _SSLServerCert = "";
      _SupportEnhancedSQL = true;
      _Tables = "";
      _Timeout = "60";
      _TypeDetectionScheme = "RowScan";
      _UseConnectionPooling = false;
      _User = "";
      _Verbosity = "1";
      _Views = "";
    
        // Setting the field to null is enough, because UndocumentedProperties creates a fresh
        // empty dictionary on its next access. The list of accepted extra names is kept.
        _undocumentedProperties = null;
    }
    
    /// <summary>
    /// Returns the 52 spaced display names only, never the compact forms or the extra keywords. The
    /// ConnectionString getter walks this list, so a documented keyword missing from it is never
    /// serialized.
    /// </summary>
    public override System.Collections.ICollection Keys {
      get {
        // Built once and cached in _validKeyWords. The read-only wrapper stops callers from
        // changing the cached names.
        if (_validKeyWords == null) {
          List<string> keys = new List<string>();
          keys.Add("Auth Scheme");
          keys.Add("Auto Cache");
          keys.Add("Cache Connection");
          keys.Add("Cache Location");
          keys.Add("Cache Metadata");
          keys.Add("Cache Provider");
          keys.Add("Cache Query Result");
          keys.Add("Connection Life Time");
          keys.Add("Datetime Format");
          keys.Add("Firewall Password");
          keys.Add("Firewall Port");
          keys.Add("Firewall Server");
          keys.Add("Firewall Type");
          keys.Add("Firewall User");
          keys.Add("Kerberos Keytab File");
          keys.Add("Kerberos SPN");
          keys.Add("Location");
          keys.Add("Logfile");
          keys.Add("Max Log File Size");
          keys.Add("Max Rows");
          keys.Add("Offline");
          keys.Add("Other");
          keys.Add("Page Size");
          keys.Add("Password");
          keys.Add("Pool Idle Timeout");
          keys.Add("Pool Max Size");
          keys.Add("Pool Min Size");
          keys.Add("Pool Wait Time");
          keys.Add("Port");
          keys.Add("Proxy Auth Scheme");
          keys.Add("Proxy Auto Detect");
          keys.Add("Proxy Exceptions");
          keys.Add("Proxy Password");
          keys.Add("Proxy Port");
          keys.Add("Proxy Server");
          keys.Add("Proxy SSL Type");
          keys.Add("Proxy User");
          keys.Add("Pseudo Columns");
          keys.Add("Readonly");
          keys.Add("Retrieve Selected Columns Only");
          keys.Add("Row Scan Depth");
          keys.Add("RTK");
          keys.Add("Server");
          keys.Add("SSL Server Cert");
          keys.Add("Support Enhanced SQL");
          keys.Add("Tables");
          keys.Add("Timeout");
          keys.Add("Type Detection Scheme");
          keys.Add("Use Connection Pooling");
          keys.Add("User");
          keys.Add("Verbosity");
          keys.Add("Views");
          // ToArray copies the names, so the wrapper does not share the temporary list.
          _validKeyWords = new System.Collections.ObjectModel.ReadOnlyCollection<string>(keys.ToArray());
        }
        return _validKeyWords;
      }
    }
    /// <summary>
    /// Matches only the spaced display name, case-insensitively and without stripping whitespace:
    /// Remove("AuthScheme") returns false, while Remove("auth scheme") works. A field is reset only
    /// when base.Remove also succeeds, meaning the keyword was present in the base dictionary.
    /// </summary>
    public override bool Remove(string key) {
      // The && short-circuits, so base.Remove runs only in the branch whose name matched. When the
      // keyword was never set, base.Remove fails, the later branches cannot match, and the method
      // ends with false.
      if ( _comparer.Compare(key, "Auth Scheme") == 0 && base.Remove(key)) {                
          // Resetting the field keeps the getter consistent with the removed entry. After
          // Remove("Auth Scheme"), AuthScheme reads "NONE" and ConnectionString omits it.
          _AuthScheme = "NONE";
          return true;
      }
      if ( _comparer.Compare(key, "Auto Cache") == 0 && base.Remove(key)) {                
          _AutoCache = false;
          return true;
      }
      if ( _comparer.Compare(key, "Cache Connection") == 0 && base.Remove(key)) {                
          _CacheConnection = "";
          return true;
      }
      if ( _comparer.Compare(key, "Cache Location") == 0 && base.Remove(key)) {                
          _CacheLocation = "";
          return true;
      }
      if ( _comparer.Compare(key, "Cache Metadata") == 0 && base.Remove(key)) {                
          _CacheMetadata = false;
          return true;
      }
      if ( _comparer.Compare(key, "Cache Provider") == 0 && base.Remove(key)) {                
          _CacheProvider = "";
          return true;
      }
      if ( _comparer.Compare(key, "Cache Query Result") == 0 && base.Remove(key)) {                
          _CacheQueryResult = false;
          return true;
      }
      if ( _comparer.Compare(key, "Connection Life Time") == 0 && base.Remove(key)) {                
          _ConnectionLifeTime = "0";
          return true;
      }
      if ( _comparer.Compare(key, "Datetime Format") == 0 && base.Remove(key)) {                
          _DatetimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fffzzz";
          return true;
      }
      if ( _comparer.Compare(key, "Firewall Password") == 0 && base.Remove(key)) {                
          _FirewallPassword = "";
          return true;
      }
      if ( _comparer.Compare(key, "Firewall Port") == 0 && base.Remove(key)) {                
          _FirewallPort = "";
          return true;
      }
      if ( _comparer.Compare(key, "Firewall Server") == 0 && base.Remove(key)) {                
          _FirewallServer = "";
          return true;
      }
      if ( _comparer.Compare(key, "Firewall Type") == 0 && base.Remove(key)) {                
          _FirewallType = "NONE";
          return true;
      }
      if ( _comparer.Compare(key, "Firewall User") == 0 && base.Remove(key)) {                
          _FirewallUser = "";
          return true;
      }
      if ( _comparer.Compare(key, "Kerberos Keytab File") == 0 && base.Remove(key)) {                
          _KerberosKeytabFile = "";
          return true;
      }
      if ( _comparer.Compare(key, "Kerberos SPN") == 0 && base.Remove(key)) {                
          _KerberosSPN = "";
          return true;
      }
      if ( _comparer.Compare(key, "Location") == 0 && base.Remove(key)) {                
          _Location = "";
          return true;
      }
      if ( _comparer.Compare(key, "Logfile") == 0 && base.Remove(key)) {                
          _Logfile = "";
          return true;
      }
      if ( _comparer.Compare(key, "Max Log File Size") == 0 && base.Remove(key)) {                
          _MaxLogFileSize = "100MB";
          return true;
      }
      if ( _comparer.Compare(key, "Max Rows") == 0 && base.Remove(key)) {                
          _MaxRows = "-1";
          return true;
      }
      if ( _comparer.Compare(key, "Offline") == 0 && base.Remove(key)) {                
          _Offline = false;
          return true;
      }
      if ( _comparer.Compare(key, "Other") == 0 && base.Remove(key)) {                
          _Other = "";
          return true;
      }
      if ( _comparer.Compare(key, "Page Size") == 0 && base.Remove(key)) {                
          _PageSize = "10000";
          return true;
      }
      if ( _comparer.Compare(key, "Password") == 0 && base.Remove(key)) {                
          _Password = "";
          return true;
      }
      if ( _comparer.Compare(key, "Pool Idle Timeout") == 0 && base.Remove(key)) {                
          _PoolIdleTimeout = "";
          return true;
      }
      if ( _comparer.Compare(key, "Pool Max Size") == 0 && base.Remove(key)) {                
          _PoolMaxSize = "100";
          return true;
      }
      if ( _comparer.Compare(key, "Pool Min Size") == 0 && base.Remove(key)) {                
          _PoolMinSize = "1";
          return true;
      }
      if ( _comparer.Compare(key, "Pool Wait Time") == 0 && base.Remove(key)) {                
          _PoolWaitTime = "";
          return true;
      }
      if ( _comparer.Compare(key, "Port") == 0 && base.Remove(key)) {                
          _Port = "8080";
          return true;
      }
      if ( _comparer.Compare(key, "Proxy Auth Scheme") == 0 && base.Remove(key)) {                
          _ProxyAuthScheme = "BASIC";
          return true;
      }
      if ( _comparer.Compare(key, "Proxy Auto Detect") == 0 && base.Remove(key)) {                
          _ProxyAutoDetect = true;
          return true;
      }
      if ( _comparer.Compare(key, "Proxy Exceptions") == 0 && base.Remove(key)) {                
          _ProxyExceptions = "";
          return true;
      }
      if ( _comparer.Compare(key, "Proxy Password") == 0 && base.Remove(key)) {                
          _ProxyPassword = "";
          return true;
      }
      if ( _comparer.Compare(key, "Proxy Port") == 0 && base.Remove(key)) {                
          _ProxyPort = "80";
          return true;
      }
      if ( _comparer.Compare(key, "Proxy Server") == 0 && base.Remove(key)) {                
          _ProxyServer = "";
          return true;
      }
      if ( _comparer.Compare(key, "Proxy SSL Type") == 0 && base.Remove(key)) {                
          _ProxySSLType = "AUTO";
          return true;
      }
      if ( _comparer.Compare(key, "Proxy User") == 0 && base.Remove(key)) {                
          _ProxyUser = "";
          return true;
      }
      if ( _comparer.Compare(key, "Pseudo Columns") == 0 && base.Remove(key)) {                
          _PseudoColumns = "";
          return true;
      }
      if ( _comparer.Compare(key, "Readonly") == 0 && base.Remove(key)) {                
          _Readonly = false;
          return true;
      }
      if ( _comparer.Compare(key, "Retrieve Selected Columns Only") == 0 && base.Remove(key)) {                
          _RetrieveSelectedColumnsOnly = false;
          return true;
      }
      if ( _comparer.Compare(key, "Row Scan Depth") == 0 && base.Remove(key)) {                
          _RowScanDepth = "100";
          return true;
      }
      if ( _comparer.Compare(key, "RTK") == 0 && base.Remove(key)) {                
          _RTK = "";
          return true;
      }
      if ( _comparer.Compare(key, "Server") == 0 && base.Remove(key)) {                
          _Server = "";
          return true;
      }
      if ( _comparer.Compare(key, "SSL Server Cert") == 0 && base.Remove(key)) {                
          _SSLServerCert = "";
          return true;
      }
      if ( _comparer.Compare(key, "Support Enhanced SQL") == 0 && base.Remove(key)) {                
          _SupportEnhancedSQL = true;
          return true;
      }
      if ( _comparer.Compare(key, "Tables") == 0 && base.Remove(key)) {                
          _Tables = "";
          return true;
      }
      if ( _comparer.Compare(key, "Timeout") == 0 && base.Remove(key)) {                
          _Timeout = "60";
          return true;
      }
      if ( _comparer.Compare(key, "Type Detection Scheme") == 0 && base.Remove(key)) {                
          _TypeDetectionScheme = "RowScan";
          return true;
      }
      if ( _comparer.Compare(key, "Use Connection Pooling") == 0 && base.Remove(key)) {                
          _UseConnectionPooling = false;
          return true;
      }
      if ( _comparer.Compare(key, "User") == 0 && base.Remove(key)) {                
          _User = "";
          return true;
      }
      if ( _comparer.Compare(key, "Verbosity") == 0 && base.Remove(key)) {                
          _Verbosity = "1";
          return true;
      }
      if ( _comparer.Compare(key, "Views") == 0 && base.Remove(key)) {                
          _Views = "";
          return true;
      }
      // Extra keywords are not handled here, so their entries in UndocumentedProperties remain
      // after Remove.
      return false;
    }
    /// <summary>
    /// Reports whether a keyword is recognized, not whether it has been set. Each documented name
    /// answers true in both its compact and its spaced form, e.g. "ProxySSLType" and "Proxy SSL
    /// Type". Other spacings such as "Proxy SSLType" do not match here, unlike in TryGetValue,
    /// which strips all whitespace.
    /// </summary>
    public override bool ContainsKey(string keyword) {
      if (_comparer.Compare(keyword, "AuthScheme") == 0  || _comparer.Compare(keyword, "Auth Scheme") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "AutoCache") == 0  || _comparer.Compare(keyword, "Auto Cache") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "CacheConnection") == 0  || _comparer.Compare(keyword, "Cache Connection") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "CacheLocation") == 0  || _comparer.Compare(keyword, "Cache Location") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "CacheMetadata") == 0  || _comparer.Compare(keyword, "Cache Metadata") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "CacheProvider") == 0  || _comparer.Compare(keyword, "Cache Provider") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "CacheQueryResult") == 0  || _comparer.Compare(keyword, "Cache Query Result") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ConnectionLifeTime") == 0  || _comparer.Compare(keyword, "Connection Life Time") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "DatetimeFormat") == 0  || _comparer.Compare(keyword, "Datetime Format") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "FirewallPassword") == 0  || _comparer.Compare(keyword, "Firewall Password") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "FirewallPort") == 0  || _comparer.Compare(keyword, "Firewall Port") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "FirewallServer") == 0  || _comparer.Compare(keyword, "Firewall Server") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "FirewallType") == 0  || _comparer.Compare(keyword, "Firewall Type") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "FirewallUser") == 0  || _comparer.Compare(keyword, "Firewall User") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "KerberosKeytabFile") == 0  || _comparer.Compare(keyword, "Kerberos Keytab File") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "KerberosSPN") == 0  || _comparer.Compare(keyword, "Kerberos SPN") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Location") == 0  || _comparer.Compare(keyword, "Location") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Logfile") == 0  || _comparer.Compare(keyword, "Logfile") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "MaxLogFileSize") == 0  || _comparer.Compare(keyword, "Max Log File Size") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "MaxRows") == 0  || _comparer.Compare(keyword, "Max Rows") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Offline") == 0  || _comparer.Compare(keyword, "Offline") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Other") == 0  || _comparer.Compare(keyword, "Other") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "PageSize") == 0  || _comparer.Compare(keyword, "Page Size") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Password") == 0  || _comparer.Compare(keyword, "Password") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "PoolIdleTimeout") == 0  || _comparer.Compare(keyword, "Pool Idle Timeout") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "PoolMaxSize") == 0  || _comparer.Compare(keyword, "Pool Max Size") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "PoolMinSize") == 0  || _comparer.Compare(keyword, "Pool Min Size") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "PoolWaitTime") == 0  || _comparer.Compare(keyword, "Pool Wait Time") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Port") == 0  || _comparer.Compare(keyword, "Port") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ProxyAuthScheme") == 0  || _comparer.Compare(keyword, "Proxy Auth Scheme") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ProxyAutoDetect") == 0  || _comparer.Compare(keyword, "Proxy Auto Detect") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ProxyExceptions") == 0  || _comparer.Compare(keyword, "Proxy Exceptions") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ProxyPassword") == 0  || _comparer.Compare(keyword, "Proxy Password") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ProxyPort") == 0  || _comparer.Compare(keyword, "Proxy Port") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ProxyServer") == 0  || _comparer.Compare(keyword, "Proxy Server") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ProxySSLType") == 0  || _comparer.Compare(keyword, "Proxy SSL Type") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "ProxyUser") == 0  || _comparer.Compare(keyword, "Proxy User") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "PseudoColumns") == 0  || _comparer.Compare(keyword, "Pseudo Columns") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Readonly") == 0  || _comparer.Compare(keyword, "Readonly") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "RetrieveSelectedColumnsOnly") == 0  || _comparer.Compare(keyword, "Retrieve Selected Columns Only") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "RowScanDepth") == 0  || _comparer.Compare(keyword, "Row Scan Depth") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "RTK") == 0  || _comparer.Compare(keyword, "RTK") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Server") == 0  || _comparer.Compare(keyword, "Server") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "SSLServerCert") == 0  || _comparer.Compare(keyword, "SSL Server Cert") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "SupportEnhancedSQL") == 0  || _comparer.Compare(keyword, "Support Enhanced SQL") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Tables") == 0  || _comparer.Compare(keyword, "Tables") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Timeout") == 0  || _comparer.Compare(keyword, "Timeout") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "TypeDetectionScheme") == 0  || _comparer.Compare(keyword, "Type Detection Scheme") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "UseConnectionPooling") == 0  || _comparer.Compare(keyword, "Use Connection Pooling") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "User") == 0  || _comparer.Compare(keyword, "User") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Verbosity") == 0  || _comparer.Compare(keyword, "Verbosity") == 0  ) {
        return true;
      }
      if (_comparer.Compare(keyword, "Views") == 0  || _comparer.Compare(keyword, "Views") == 0  ) {
        return true;
      }
      // Anything not named above is answered by the base dictionary lookup; UndocumentedProperties
      // is not consulted.
      return base.ContainsKey(keyword);
    }
    /// <summary>
    /// Returns the exception rather than throwing it, so callers write throw InvalidKeyword(key).
    /// The message carries the keyword exactly as the caller passed it, before any whitespace was
    /// stripped.
    /// </summary>
    private Exception InvalidKeyword(string keyword) {
	    return new ArgumentException(ApacheHBaseConnector.MessageFormatter.Format("Keyword not supported: '{0}'", new object[] {keyword}));
    }

    /// <summary>
    /// Writes through the base indexer directly, bypassing this class's overridden indexer. A
    /// non-null value is stored without keyword matching or type conversion, and control does not
    /// loop back into the property setter. Convert.ToString gives "True" or "False" for bools
    /// whatever the culture.
    /// </summary>
    private void SetValue(string key, object value) {
      base[key] = (value == null) ? null : Convert.ToString(value);
    }

    /// <summary>
    /// Shared by all instances. It removes every run of whitespace, so "Max  Log File Size" becomes
    /// "MaxLogFileSize".
    /// </summary>
    private static System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\s+");

    /// <summary>
    /// Deletes whitespace from the key, compares it case-insensitively with each compact name, and
    /// returns the current property value boxed as a string or bool. Values come from the getters,
    /// so an unset keyword still yields its default; for example, "port" yields "8080".
    /// </summary>
    public override bool TryGetValue(string key, out object value) {
      // Reassigning the parameter changes only this local copy; the caller's key is unaffected.
      key = regex.Replace(key, string.Empty);
      value = null;
      if (_comparer.Compare(key, "authscheme") == 0) {
        value = AuthScheme;
        return true;
      }
      if (_comparer.Compare(key, "autocache") == 0) {
        value = AutoCache;
        return true;
      }
      if (_comparer.Compare(key, "cacheconnection") == 0) {
        value = CacheConnection;
        return true;
      }
      if (_comparer.Compare(key, "cachelocation") == 0) {
        value = CacheLocation;
        return true;
      }
      if (_comparer.Compare(key, "cachemetadata") == 0) {
        value = CacheMetadata;
        return true;
      }
      if (_comparer.Compare(key, "cacheprovider") == 0) {
        value = CacheProvider;
        return true;
      }
      if (_comparer.Compare(key, "cachequeryresult") == 0) {
        value = CacheQueryResult;
        return true;
      }
      if (_comparer.Compare(key, "connectionlifetime") == 0) {
        value = ConnectionLifeTime;
        return true;
      }
      if (_comparer.Compare(key, "datetimeformat") == 0) {
        value = DatetimeFormat;
        return true;
      }
      if (_comparer.Compare(key, "firewallpassword") == 0) {
        value = FirewallPassword;
        return true;
      }
      if (_comparer.Compare(key, "firewallport") == 0) {
        value = FirewallPort;
        return true;
      }
      if (_comparer.Compare(key, "firewallserver") == 0) {
        value = FirewallServer;
        return true;
      }
      if (_comparer.Compare(key, "firewalltype") == 0) {
        value = FirewallType;
        return true;
      }
      if (_comparer.Compare(key, "firewalluser") == 0) {
        value = FirewallUser;
        return true;
      }
      if (_comparer.Compare(key, "kerberoskeytabfile") == 0) {
        value = KerberosKeytabFile;
        return true;
      }
      if (_comparer.Compare(key, "kerberosspn") == 0) {
        value = KerberosSPN;
        return true;
      }
      if (_comparer.Compare(key, "location") == 0) {
        value = Location;
        return true;
      }
      if (_comparer.Compare(key, "logfile") == 0) {
        value = Logfile;
        return true;
      }
      if (_comparer.Compare(key, "maxlogfilesize") == 0) {
        value = MaxLogFileSize;
        return true;
      }
      if (_comparer.Compare(key, "maxrows") == 0) {
        value = MaxRows;
        return true;
      }
      if (_comparer.Compare(key, "offline") == 0) {
        value = Offline;
        return true;
      }
      if (_comparer.Compare(key, "other") == 0) {
        value = Other;
        return true;
      }
      if (_comparer.Compare(key, "pagesize") == 0) {
        value = PageSize;
        return true;
      }
      if (_comparer.Compare(key, "password") == 0) {
        value = Password;
        return true;
      }
      if (_comparer.Compare(key, "poolidletimeout") == 0) {
        value = PoolIdleTimeout;
        return true;
      }
      if (_comparer.Compare(key, "poolmaxsize") == 0) {
        value = PoolMaxSize;
        return true;
      }
      if (_comparer.Compare(key, "poolminsize") == 0) {
        value = PoolMinSize;
        return true;
      }
      if (_comparer.Compare(key, "poolwaittime") == 0) {
        value = PoolWaitTime;
        return true;
      }
      if (_comparer.Compare(key, "port") == 0) {
        value = Port;
        return true;
      }
      if (_comparer.Compare(key, "proxyauthscheme") == 0) {
        value = ProxyAuthScheme;
        return true;
      }
      if (_comparer.Compare(key, "proxyautodetect") == 0) {
        value = ProxyAutoDetect;
        return true;
      }
      if (_comparer.Compare(key, "proxyexceptions") == 0) {
        value = ProxyExceptions;
        return true;
      }
      if (_comparer.Compare(key, "proxypassword") == 0) {
        value = ProxyPassword;
        return true;
      }
      if (_comparer.Compare(key, "proxyport") == 0) {
        value = ProxyPort;
        return true;
      }
      if (_comparer.Compare(key, "proxyserver") == 0) {
        value = ProxyServer;
        return true;
      }
      if (_comparer.Compare(key, "proxyssltype") == 0) {
        value = ProxySSLType;
        return true;
      }
      if (_comparer.Compare(key, "proxyuser") == 0) {
        value = ProxyUser;
        return true;
      }
      if (_comparer.Compare(key, "pseudocolumns") == 0) {
        value = PseudoColumns;
        return true;
      }
      if (_comparer.Compare(key, "readonly") == 0) {
        value = Readonly;
        return true;
      }
      if (_comparer.Compare(key, "retrieveselectedcolumnsonly") == 0) {
        value = RetrieveSelectedColumnsOnly;
        return true;
      }
      if (_comparer.Compare(key, "rowscandepth") == 0) {
        value = RowScanDepth;
        return true;
      }
      if (_comparer.Compare(key, "rtk") == 0) {
        value = RTK;
        return true;
      }
      if (_comparer.Compare(key, "server") == 0) {
        value = Server;
        return true;
      }
      if (_comparer.Compare(key, "sslservercert") == 0) {
        value = SSLServerCert;
        return true;
      }
      if (_comparer.Compare(key, "supportenhancedsql") == 0) {
        value = SupportEnhancedSQL;
        return true;
      }
      if (_comparer.Compare(key, "tables") == 0) {
        value = Tables;
        return true;
      }
      if (_comparer.Compare(key, "timeout") == 0) {
        value = Timeout;
        return true;
      }
      if (_comparer.Compare(key, "typedetectionscheme") == 0) {
        value = TypeDetectionScheme;
        return true;
      }
      if (_comparer.Compare(key, "useconnectionpooling") == 0) {
        value = UseConnectionPooling;
        return true;
      }
      if (_comparer.Compare(key, "user") == 0) {
        value = User;
        return true;
      }
      if (_comparer.Compare(key, "verbosity") == 0) {
        value = Verbosity;
        return true;
      }
      if (_comparer.Compare(key, "views") == 0) {
        value = Views;
        return true;
      }
	  // List<string>.Contains compares exactly, so an extra keyword must arrive in lowercase after
	  // whitespace removal: this["batchsize"] is recognized, but this["BatchSize"] is not.
	  if (ProviderUndocumentedPropertyList.Contains(key)) {
        // A recognized but unset extra keyword reports success with a null value.
        if (UndocumentedProperties.ContainsKey(key)) {
          value = UndocumentedProperties[key];
        } else {
          value = null;
        }
        return true;
      }
      return false;
    }
    
	
			/// <summary>
			/// Lazily created store for extra keyword values, keyed by the exact lowercase list
			/// name with the dictionary's default case-sensitive comparer. It is internal, so other
			/// code in the assembly can reach it. After Clear nulls the field, this getter supplies
			/// a fresh empty dictionary.
			/// </summary>
			internal Dictionary<string,string> UndocumentedProperties {
			get {
				if(_undocumentedProperties == null)
					     _undocumentedProperties = new Dictionary<string,string>();
							  
				return _undocumentedProperties;
			}
		}
		
		/// <summary>
		/// Per-instance list of accepted extra names, built on first use from
		/// GetDefaultUndocumentedPropertyList. Clear does not reset it.
		/// </summary>
		private List<string> ProviderUndocumentedPropertyList {
			get {
				if(_providerUndocumentedPropertyList == null)
					_providerUndocumentedPropertyList = GetDefaultUndocumentedPropertyList();
				return _providerUndocumentedPropertyList;
			}
		}
		
		/// <summary>
		/// Returns a new list on each call, so one builder's list is never shared with another. The
		/// names are lowercase without spaces, matching keys after whitespace is stripped. None
		/// equals a documented compact name; since the documented branches run first, such a name
		/// would never reach the list.
		/// </summary>
		private static List<string> GetDefaultUndocumentedPropertyList() {
			return new List<string>(new string[]{ "allowreadonlycolumnsinupdate",
"batchsize",
"booleanasbit",
"cachecommandtimeout",
"cachedriver",
"cacheoptions",
"cachestatusconnection",
"cachestatusprovider",
"cachetransactionsize",
"callbackurl",
"charset",
"checkpromptmode",
"clientculture",
"connectonopen",
"connecttimeout",
"contentbidiformatstr",
"convertdatetimetogmt",
"culture",
"defaultcolumnsize",
"defaultdecimalprecision",
"defaultdecimalscale",
"defaultdomain",
"defaulttimestampscale",
"directquerylimit",
"driver",
"enableforeignkeydetection",
"enablemultipesyncs",
"encalgo",
"enciv",
"enckey",
"enckeylen",
"excludeembeddedschemas",
"executestoredprocforschema",
"hideconnectionstringinlog",
"ignoretypeerrors",
"ignoretypes",
"includedualtable",
"kerberoskdc",
"kerberosrealm",
"limitkeysize",
"logprefix",
"maptoint",
"maptolongvarchar",
"maptowvarchar",
"maximumcolumnsize",
"maxprecision",
"maxthreads",
"metadatabidiformatstr",
"minimumdatetime",
"oauthtokenleasetime",
"odadriverclass",
"odajndiname",
"odapassword",
"odapropertyconfigid",
"odaurl",
"odauser",
"otherdatetimeformats",
"preloaddatalocation",
"prompt",
"querycache",
"replaceinvaliddateswithnull",
"replaceinvalidtypeswithnull",
"replicateignoredeletederrors",
"replicateinterval",
"replicatestartdate",
"returnschema",
"schemacacheduration",
"selectmethod",
"setbigstringtryclob",
"sslcert",
"supportaccesslinkedmode",
"throwskeynotfound",
"uppercaseidentifiers",
"url",
"usecacheinaccesslinkedmode",
"username",
"validatestoredprocedureparameters"});
		}
		
		
      /// <summary>
      /// Mirrors TryGetValue: it strips whitespace, matches the compact name case-insensitively,
      /// converts the value and assigns it through the property. The property setter updates both
      /// the field and the base dictionary. It returns false, making the indexer throw, for any
      /// name that is neither documented nor in the extra list.
      /// </summary>
      private bool TrySetValue(string key, object value) {
      key = regex.Replace(key, string.Empty);
      if (_comparer.Compare(key, "authscheme") == 0) {
        // Convert.ToString turns a null object into an empty string, so assigning null through the
        // indexer stores "" rather than null.
        AuthScheme = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "autocache") == 0) {
        // Convert.ToBoolean accepts a bool or the text "true"/"false" in any case; a null value
        // gives false. Other text, such as "1", throws FormatException, which propagates out of
        // the indexer.
        AutoCache = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "cacheconnection") == 0) {
        CacheConnection = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "cachelocation") == 0) {
        CacheLocation = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "cachemetadata") == 0) {
        CacheMetadata = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "cacheprovider") == 0) {
        CacheProvider = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "cachequeryresult") == 0) {
        CacheQueryResult = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "connectionlifetime") == 0) {
        ConnectionLifeTime = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "datetimeformat") == 0) {
        DatetimeFormat = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "firewallpassword") == 0) {
        FirewallPassword = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "firewallport") == 0) {
        FirewallPort = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "firewallserver") == 0) {
        FirewallServer = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "firewalltype") == 0) {
        FirewallType = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "firewalluser") == 0) {
        FirewallUser = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "kerberoskeytabfile") == 0) {
        KerberosKeytabFile = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "kerberosspn") == 0) {
        KerberosSPN = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "location") == 0) {
        Location = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "logfile") == 0) {
        Logfile = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "maxlogfilesize") == 0) {
        MaxLogFileSize = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "maxrows") == 0) {
        MaxRows = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "offline") == 0) {
        Offline = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "other") == 0) {
        Other = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "pagesize") == 0) {
        PageSize = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "password") == 0) {
        Password = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "poolidletimeout") == 0) {
        PoolIdleTimeout = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "poolmaxsize") == 0) {
        PoolMaxSize = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "poolminsize") == 0) {
        PoolMinSize = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "poolwaittime") == 0) {
        PoolWaitTime = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "port") == 0) {
        Port = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "proxyauthscheme") == 0) {
        ProxyAuthScheme = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "proxyautodetect") == 0) {
        ProxyAutoDetect = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "proxyexceptions") == 0) {
        ProxyExceptions = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "proxypassword") == 0) {
        ProxyPassword = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "proxyport") == 0) {
        ProxyPort = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "proxyserver") == 0) {
        ProxyServer = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "proxyssltype") == 0) {
        ProxySSLType = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "proxyuser") == 0) {
        ProxyUser = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "pseudocolumns") == 0) {
        PseudoColumns = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "readonly") == 0) {
        Readonly = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "retrieveselectedcolumnsonly") == 0) {
        RetrieveSelectedColumnsOnly = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "rowscandepth") == 0) {
        RowScanDepth = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "rtk") == 0) {
        RTK = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "server") == 0) {
        Server = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "sslservercert") == 0) {
        SSLServerCert = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "supportenhancedsql") == 0) {
        SupportEnhancedSQL = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "tables") == 0) {
        Tables = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "timeout") == 0) {
        Timeout = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "typedetectionscheme") == 0) {
        TypeDetectionScheme = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "useconnectionpooling") == 0) {
        UseConnectionPooling = Convert.ToBoolean(value);
        return true;
      }
      if (_comparer.Compare(key, "user") == 0) {
        User = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "verbosity") == 0) {
        Verbosity = Convert.ToString(value);
        return true;
      }
      if (_comparer.Compare(key, "views") == 0) {
        Views = Convert.ToString(value);
        return true;
      }
	  // An extra keyword is kept only in UndocumentedProperties and never in the base dictionary;
	  // the ConnectionString getter appends it separately.
	  if (ProviderUndocumentedPropertyList.Contains(key)) {
        // A repeated keyword replaces the earlier value. The else branch adds the first
        // occurrence, since Dictionary.Add throws on a duplicate key.
        if (UndocumentedProperties.ContainsKey(key)) {		
          UndocumentedProperties[key] = Convert.ToString(value);
		} else {
          UndocumentedProperties.Add(key, Convert.ToString(value));	
		}
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// Backing fields for the 52 properties. They hold the live values, while the base dictionary
    /// records which keywords have been assigned. Each starts as null or false until the
    /// constructor's Clear call gives it its default.
    /// </summary>
    private string _AuthScheme;
    private bool _AutoCache;
    private string _CacheConnection;
    private string _CacheLocation;
    private bool _CacheMetadata;
    private string _CacheProvider;
    private bool _CacheQueryResult;
    private string _ConnectionLifeTime;
    private string _DatetimeFormat;
    private string _FirewallPassword;
    private string _FirewallPort;
    private string _FirewallServer;
    private string _FirewallType;
    private string _FirewallUser;
    private string _KerberosKeytabFile;
    private string _KerberosSPN;
    private string _Location;
    private string _Logfile;
    private string _MaxLogFileSize;
    private string _MaxRows;
    private bool _Offline;
    private string _Other;
    private string _PageSize;
    private string _Password;
    private string _PoolIdleTimeout;
    private string _PoolMaxSize;
    private string _PoolMinSize;
    private string _PoolWaitTime;
    private string _Port;
    private string _ProxyAuthScheme;
    private bool _ProxyAutoDetect;
    private string _ProxyExceptions;
    private string _ProxyPassword;
    private string _ProxyPort;
    private string _ProxyServer;
    private string _ProxySSLType;
    private string _ProxyUser;
    private string _PseudoColumns;
    private bool _Readonly;
    private bool _RetrieveSelectedColumnsOnly;
    private string _RowScanDepth;
    private string _RTK;
    private string _Server;
    private string _SSLServerCert;
    private bool _SupportEnhancedSQL;
    private string _Tables;
    private string _Timeout;
    private string _TypeDetectionScheme;
    private bool _UseConnectionPooling;
    private string _User;
    private string _Verbosity;
    private string _Views;
/// <summary>
/// Null until UndocumentedProperties is first accessed, and null again after each Clear.
/// </summary>
private Dictionary<string,string> _undocumentedProperties;
      /// <summary>
      /// Null until ProviderUndocumentedPropertyList first runs; Clear leaves it unchanged.
      /// </summary>
      private List<string> _providerUndocumentedPropertyList;
        }
}
