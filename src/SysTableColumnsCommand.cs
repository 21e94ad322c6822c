using System;

namespace ApacheHBaseConnector
{
	class SysTableColumnsCommand : OperationBase, IOperation, IFinishable
	{
		public string GetDescription()
		{
			XmlBuilder schemaBuilder = new XmlBuilder();
			schemaBuilder.Append("<rsb:info \r\n\t\t\t\t\t desc='Lists tables available for the dataset in the specified project.'>");
			schemaBuilder.Append("<input name='*' \t  \t desc='Inputs may vary for various operations.' />");
			schemaBuilder.Append("<output name='id' \t  \t desc='Id of the returned entity.' />");
			schemaBuilder.Append("<output name='*' \t  \t desc='Entities may be returned with many values.' />");
			schemaBuilder.Append("</rsb:info>");
			return schemaBuilder.ToString();
		}

		public void Execute(IRequestContext requestContext)
		{
			Initialize(requestContext);
			// Adjust the name to match the available table in the datastore.
			if (string.IsNullOrEmpty(cmdProperties.GetProperty("TableName")))
			{
				throw new HBaseException("SysTableColumns", "TableName is required to retrieve columns.");
			}
			else
			{
				string TableName = cmdProperties.GetProperty("TableName").ToLower();
				RowBuilder[] Tables = context.CallProcedure(new HBaseListTablesOperation(), cmdProperties);
				for (int i = 0; i < Tables.Length; i++)
				{
					if (Tables[i].GetProperty("name").ToLower().Equals(TableName))
					{
						cmdProperties.SetProperty("TableName", Tables[i].GetProperty("name"));
						break;
					}
				}
				int limit = ValueHelper.ToInt(cmdProperties.GetProperty("RowScanDepth"), 100);
				PageFilter filter = new PageFilter(limit);
				cmdProperties.SetProperty("ScannerFilter", filter.ToJson());
				cmdProperties.SetProperty("SchemaOnly", "TRUE");
				context.CallProcedure(new HBaseSelectOperation(), cmdProperties, this);
			}
		}

		public void OnResponse(RowBuilder row)
		{
			context.AddResultSet();
		}
	}
}
