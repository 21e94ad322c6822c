namespace ApacheHBaseConnector {
using System.Data.Common;
using EvdeFen.Sql;

internal class CloseConnectionOperation: OperationBase, IOperation, IFinishable {
  public string GetDescriptor() {
		TextBuilder info = new TextBuilder();
		info.JW("<rsb:info                      desc='Closes the connection to Apache HBase.'>");
		info.JW("</rsb:info>");
		string descriptor = info.ToString();
		return descriptor;
	}

  public void Execute(ExecutionContext context) {
		g(context);

		OutputWriter.fe(new ResponseFinalizer(), m);
	}

  public void Finish(MetadataRow row) {
	}
}
}
