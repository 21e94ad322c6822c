namespace ApacheHBaseConnector {
using System.Data.Common;
using EvdeFen.Sql;

internal class CloseConnectionOperation: OperationBase, IOperation, IFinishable {
  public string GetDescriptor() {
		XmlBuilder info = new XmlBuilder();
		info.Append("<rsb:info                      desc='Closes the connection to Apache HBase.'>");
		info.Append("</rsb:info>");
		return info.ToString();
	}

  public void Execute(IRequestContext context) {
		Initialize(context);

	}

  public void OnResponse(RowBuilder row) {
	}
}
}
