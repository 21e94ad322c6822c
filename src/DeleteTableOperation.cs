namespace ApacheHBaseConnector {
using System;
using System.Data.Common;
using EvdeFen.Sql;

internal class DeleteTableOperation: OperationBase, IOperation {
  public string GetDescriptor() {
		XmlBuilder info = new XmlBuilder();
		info.Append("<rsb:info                     desc='Lists tables available for the dataset in the specified project.'>");
		info.Append("<input name='TableName'");
		info.Append("       desc='The name of the table to perform a deletion on.' required='TRUE' />");
		info.Append("<output name='Success'");
		info.Append("        desc='Used to determine if the deletion was successful.' />");
		info.Append("</rsb:info>");
		return info.ToString();
	}

  public void Execute(IRequestContext context) {
		Initialize(context);

		string url = HBaseConnectorBase.BuildBaseUrl(cmdProperties) + cmdProperties.GetProperty("TableName");
		url += "/schema";

		HttpRequestClient request = new HttpRequestClient(cmdProperties, null);
    request.SetUrl(url);
		try {
			request.Delete();
			context.AddValue("Success", "true");
			context.SaveRows();
		} catch (Exception ex) {
      throw new HBaseException("ApacheHBaseDelete", "Delete failed: " + ex.Message);
		}
	}
}
}
