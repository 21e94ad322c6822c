using System;

namespace ApacheHBaseConnector
{
	class ModifyTableCommand : OperationBase, IOperation, IFinishable
	{
		public string GetDescription()
		{
			XmlBuilder schemaBuilder = new XmlBuilder();
			schemaBuilder.Append("<rsb:info \r\n\t\t\t\t\t desc='Lists tables available for the dataset in the specified project.'>");
			schemaBuilder.Append("<input name='TableName' \t  \t desc='The name of the table to perform a deletion on.' required='TRUE' />");
			schemaBuilder.Append("<input name='ColumnFamily#' \t  \t desc='The name of the column family to add to the table.' />");
			schemaBuilder.Append("<output name='Success' \t desc='Used to determine if the deletion was successful.' />");
			schemaBuilder.Append("</rsb:info>");
			return schemaBuilder.ToString();
		}

		public void Execute(IRequestContext requestContext)
		{
			Initialize(requestContext);
			cmdProperties.SetProperty("rowkey", "schema");
			if (cmdProperties.GetCount("ColumnFamily") > 0)
			{
				cmdProperties.AddProperty("JSONRequestPath", "/json/name");
				cmdProperties.AddProperty("JSONRequestValue", cmdProperties.GetProperty("TableName"));

				for (int ii = 0; ii < cmdProperties.GetCount("ColumnFamily"); ii++)
				{
					cmdProperties.AddProperty("JSONRequestPath", "/json/ColumnSchema[" + ii + "]/name");
					cmdProperties.AddProperty("JSONRequestValue", cmdProperties.GetProperty("ColumnFamily", ii));
				}
			}

			if (command.GetStatementType() == EvdeFen.Sql.StatementType.INSERT)
			{
				cmdProperties.SetProperty("operation", "INSERT");
			}
			else if (command.GetStatementType() == EvdeFen.Sql.StatementType.UPDATE)
			{
				cmdProperties.SetProperty("operation", "UPDATE");
			}
			else if (command.GetStatementType() == EvdeFen.Sql.StatementType.DELETE)
			{
				cmdProperties.SetProperty("operation", "DELETE");
			}

			if (ValueHelper.GetString(cmdProperties.GetProperty("operation"), "").ToUpper().Equals("INSERT"))
			{
				if (this.TableExists())
				{
					throw new HBaseException("ApacheHBaseModifyTable", "Table [" + cmdProperties.GetProperty("TableName") + "] already exists.");
				}
			}
			else if (ValueHelper.GetString(cmdProperties.GetProperty("operation"), "").ToUpper().Equals("UPDATE"))
			{
				if (!this.TableExists())
				{
					throw new HBaseException("ApacheHBaseModifyTable", "Table [" + cmdProperties.GetProperty("TableName") + "] does not exist and cannot be updated.");
				}
			}

			try
			{
				context.CallProcedure(new HBaseUpdateOperation(), cmdProperties, this);
			}
			catch (HBaseException ex)
			{
				if (ValueHelper.GetString(cmdProperties.GetProperty("operation"), "").ToUpper().Equals("UPDATE") && ex.GetMessage().ToLower().Contains("400 bad request"))
				{
					throw new HBaseException("ApacheHBaseDelete", "Update failed: The table could not be updated, please ensure that the table is enabled. (" + ex.GetMessage() + ")");
				}
				else
				{
					throw ex;
				}
			}
		}

		private bool TableExists()
		{
			try
			{
				HttpRequestClient request = new HttpRequestClient(cmdProperties, HBaseConnectorBase.GetConnectionId(context));
				string url = HBaseConnectorBase.BuildBaseUrl(cmdProperties) + ValueHelper.UrlEncode(cmdProperties.GetProperty("tablename")) + "/schema";
				request.SetThrowOnError(true);
				request.SetAccept("application/x-protobuf");
				request.Get(url);
				return true;
			}
			catch (Exception ex) when (ex.Message.Contains("404 Not Found"))
			{
				return false;
			}
		}

		public void OnResponse(RowBuilder row)
		{
			context.AddResultSet();
		}
	}
}
