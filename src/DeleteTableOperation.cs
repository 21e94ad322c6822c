namespace ApacheHBaseConnector {
using System;
using System.Data.Common;
using EvdeFen.Sql;

internal class DeleteTableOperation: OperationBase, IOperation {
  public string GetDescriptor() {
		TextBuilder info = new TextBuilder();
		info.JW("<rsb:info                     desc='Lists tables available for the dataset in the specified project.'>");
		info.JW("<input name='TableName'");
		info.JW("       desc='The name of the table to perform a deletion on.' required='TRUE' />");
		info.JW("<output name='Success'");
		info.JW("        desc='Used to determine if the deletion was successful.' />");
		info.JW("</rsb:info>");
		string descriptor = info.ToString();
		return descriptor;
	}

  public void Execute(ExecutionContext context) {
		g(context);

		string url = HBaseConnectorBase.BuildBaseUrl(m) + m.Jc("TableName");
		url += "/schema";

		HttpRequest request = new HttpRequest(m);
    request.b(url);
		try {
			request.M();
			OutputWriter.fc("Success", "true");
			OutputWriter.JB();
		} catch (Exception ex) {
      throw new ConnectorException("ApacheHBaseDelete", "Delete failed: " + ex.Message);
		}
	}
}
}
