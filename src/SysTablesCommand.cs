namespace ApacheHBaseConnector
{
	class SysTablesCommand : OperationBase, IOperation
	{
		public string GetDescription()
		{
			XmlBuilder schemaBuilder = new XmlBuilder();
			schemaBuilder.Append("<rsb:info \r\n\t\t\t\t\t desc='Lists tables available for the dataset in the specified project.'>");
			schemaBuilder.Append("<input name='*' \t  \t desc='Inputs may vary for various operations.' />");
			schemaBuilder.Append("<output name='tablename' \t  \t desc='The name of the returned table.' />");
			schemaBuilder.Append("<output name='*' \t  \t desc='Entities may be returned with many values.' />");
			schemaBuilder.Append("</rsb:info>");
			return schemaBuilder.ToString();
		}

		public void Execute(IRequestContext requestContext)
		{
			Initialize(requestContext);
			if (cmdProperties.GetCount("TableName") > 0)
			{
				context.AddRow("TableName", cmdProperties.GetProperty("TableName"));
				context.AddResultSet();
			}
			else if (cmdProperties.GetCount("Tables") > 0)
			{
				for (int i = 0; i < cmdProperties.GetCount("Tables"); i++)
				{
					context.AddRow("TableName", cmdProperties.GetProperty("Tables", i));
					context.AddResultSet();
				}
			}
			else
			{
				//Build a list of tables to return as an output.
				RowBuilder[] tables = context.CallProcedure(new HBaseListTablesOperation(), cmdProperties);
				foreach (RowBuilder table in tables)
				{
					context.AddRow("tablename", table.GetProperty("name"));
					context.AddResultSet();
				}
			}
		}
	}
}
