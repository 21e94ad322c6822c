namespace ApacheHBaseConnector {
using System;
using System.Data.Common;
using EvdeFen.Sql;

internal class ConnectionParamsBuilder {
	// Initialize connection properties.
  public static void ApplyConnectionProperties(IRequestContext context, RowBuilder row) {
		IDataConnection connection = (IDataConnection) (context.Get("connection"));

		string server = connection.GetConnectionProperty("Server");
		string port = ValueHelper.GetString(connection.GetConnectionProperty("Port"), "");

		if (!ValueHelper.IsEmpty(server)) {
			if (
          ((server.StartsWith("http://") &&  port.Equals("80")) ||
           (server.StartsWith("https://") && port.Equals("443")))
         ) {
				port = "";
			}

			row.SetProperty("Server", server);
		}

		if (!ValueHelper.IsEmpty(port)) {
			row.SetProperty("Port", port);
		}

		if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("AuthScheme"))) {
			string authScheme = connection.GetConnectionProperty("authscheme").ToUpper();
			row.SetProperty("authscheme", authScheme);
		}

		if (ValueHelper.IsEmpty(row.GetProperty("kerberostoken")) && !ValueHelper.IsEmpty(connection.GetConnectionProperty("KerberosToken"))) {
			row.SetProperty("kerberostoken", connection.GetConnectionProperty("KerberosToken"));
		}

		if (ValueHelper.IsEmpty(row.GetProperty("user")) && !ValueHelper.IsEmpty(connection.GetConnectionProperty("User"))) {
			row.SetProperty("user", connection.GetConnectionProperty("User"));
			if (ValueHelper.IsEmpty(row.GetProperty("authscheme")) || (row.GetProperty("authscheme").ToUpper()).Equals("NONE")) {
				row.SetProperty("authscheme", "BASIC");
			}
		}

		if (ValueHelper.IsEmpty(row.GetProperty("password")) && !ValueHelper.IsEmpty(connection.GetConnectionProperty("Password"))) {
			row.SetProperty("password", connection.GetConnectionProperty("Password"));
		}

		if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("PageSize"))) {
			row.SetProperty("PageSize", connection.GetConnectionProperty("PageSize"));
		}

		if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("TypeDetectionScheme"))) {
			row.SetProperty("TypeDetectionScheme", connection.GetConnectionProperty("TypeDetectionScheme"));
		}

		if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("RowScanDepth"))) {
			row.SetProperty("RowScanDepth", connection.GetConnectionProperty("RowScanDepth"));
		}

		if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("RetrieveSelectedColumnsOnly"))) {
			row.SetProperty("RetrieveSelectedColumnsOnly", connection.GetConnectionProperty("RetrieveSelectedColumnsOnly"));
		}

    if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("ResetTableMetadataOnDelete"))) {
      row.SetProperty("ResetTableMetadataOnDelete", connection.GetConnectionProperty("ResetTableMetadataOnDelete"));
		}

		if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("IncludeDisabledTables"))) {
			row.SetProperty("IncludeDisabledTables", connection.GetConnectionProperty("IncludeDisabledTables"));
		}

		if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("UseSQLFiltering"))) {
			row.SetProperty("UseSQLFiltering", connection.GetConnectionProperty("UseSQLFiltering"));
		}

		if (!ValueHelper.IsEmpty(connection.GetConnectionProperty("connectionobject"))) {
			row.SetProperty("connectionobject", connection.GetConnectionProperty("connectionobject"));
		}

		ConnectionConfigurer.ApplyTimeout(row, connection);

		row.SetProperty("PostDataAfterNegotiate", "false");
	}
}

}
