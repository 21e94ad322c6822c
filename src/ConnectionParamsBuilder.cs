namespace ApacheHBaseConnector {
using System;
using System.Data.Common;
using EvdeFen.Sql;

internal class ConnectionParamsBuilder {
	// Initialize connection properties.
  public static void ApplyConnectionProperties(ExecutionContext context, MetadataRow row) {
		IDataConnection connection = (IDataConnection) (context.eZ("connection"));

		string server = connection.GetConnectionProperty("Server");
		string port = StringUtil.bM(connection.GetConnectionProperty("Port"), "");

		if (!StringUtil.Dp(server)) {
			if (
          ((server.StartsWith("http://") &&  port.Equals("80")) ||
           (server.StartsWith("https://") && port.Equals("443")))
         ) {
				port = "";
			}

			row.hi("Server", server);
		}

		if (!StringUtil.Dp(port)) {
			row.hi("Port", port);
		}

		if (!StringUtil.Dp(connection.GetConnectionProperty("AuthScheme"))) {
			string authScheme = connection.GetConnectionProperty("authscheme").ToUpper();
			row.hi("authscheme", authScheme);
		}

		if (StringUtil.Dp(row.Jc("kerberostoken")) && !StringUtil.Dp(connection.GetConnectionProperty("KerberosToken"))) {
			row.hi("kerberostoken", connection.GetConnectionProperty("KerberosToken"));
		}

		if (StringUtil.Dp(row.Jc("user")) && !StringUtil.Dp(connection.GetConnectionProperty("User"))) {
			row.hi("user", connection.GetConnectionProperty("User"));
			if (StringUtil.Dp(row.Jc(Fcg.Tt)) || (row.Jc(Fcg.Tt).ToUpper()).Equals("NONE")) {
				row.hi("authscheme", "BASIC");
			}
		}

		if (StringUtil.Dp(row.Jc("password")) && !StringUtil.Dp(connection.GetConnectionProperty("Password"))) {
			row.hi("password", connection.GetConnectionProperty("Password"));
		}

		if (!StringUtil.Dp(connection.GetConnectionProperty("PageSize"))) {
			row.hi("PageSize", connection.GetConnectionProperty("PageSize"));
		}

		if (!StringUtil.Dp(connection.GetConnectionProperty("TypeDetectionScheme"))) {
			row.hi("TypeDetectionScheme", connection.GetConnectionProperty("TypeDetectionScheme"));
		}

		if (!StringUtil.Dp(connection.GetConnectionProperty("RowScanDepth"))) {
			row.hi("RowScanDepth", connection.GetConnectionProperty("RowScanDepth"));
		}

		if (!StringUtil.Dp(connection.GetConnectionProperty("RetrieveSelectedColumnsOnly"))) {
			row.hi("RetrieveSelectedColumnsOnly", connection.GetConnectionProperty("RetrieveSelectedColumnsOnly"));
		}

    if (!StringUtil.Dp(connection.GetConnectionProperty("ResetTableMetadataOnDelete"))) {
      row.hi("ResetTableMetadataOnDelete", connection.GetConnectionProperty("ResetTableMetadataOnDelete"));
		}

		if (!StringUtil.Dp(connection.GetConnectionProperty("IncludeDisabledTables"))) {
			row.hi("IncludeDisabledTables", connection.GetConnectionProperty("IncludeDisabledTables"));
		}

		if (!StringUtil.Dp(connection.GetConnectionProperty("UseSQLFiltering"))) {
			row.hi("UseSQLFiltering", connection.GetConnectionProperty("UseSQLFiltering"));
		}

		if (!StringUtil.Dp(connection.GetConnectionProperty("connectionobject"))) {
			row.hi("connectionobject", connection.GetConnectionProperty("connectionobject"));
		}

		ConnectionConfigurer.Q(row, connection);

		row.hi("PostDataAfterNegotiate", "false");
	}
}

}
