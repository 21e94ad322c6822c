using System;
using System.Text;

namespace ApacheHBaseConnector
{
	class SelectCommand : OperationBase, IOperation, IFinishable
	{
		private int recordLimit = 0;

		public string GetDescription()
		{
			XmlBuilder schemaBuilder = new XmlBuilder();
			schemaBuilder.Append("<rsb:info \r\n\t\t\t\t\t desc='Lists tables available for the dataset in the specified project.'>");
			schemaBuilder.Append("<input name='*' \t  \t desc='Inputs may vary for various operations.' />");
			schemaBuilder.Append("<output name='*' \t  \t desc='Entities may be returned with many values.' />");
			schemaBuilder.Append("</rsb:info>");
			return schemaBuilder.ToString();
		}

		public void Execute(IRequestContext requestContext)
		{
			Initialize(requestContext);
			if (!string.IsNullOrEmpty(cmdProperties.GetProperty("rows@next")))
			{
				string[] split = ValueHelper.Split(cmdProperties.GetProperty("rows@next"), false, "|");
				cmdProperties.SetProperty("url", split[0]);
				recordLimit = ValueHelper.ParseInt(split[1]);
				cmdProperties.SetProperty("PushSchema", "FALSE");
			}
			else
			{
				ColumnSet webSchema;
				try
				{
					StringMap<string, ColumnSet> colSchema = apacheHBaseConnection.ExtractSchema(command.GetSelect());

					webSchema = colSchema.Get(command.GetSelect().GetTableName().ToLower());
					cmdProperties.SetProperty("TableName", webSchema.GetTableName(0));
				}
				catch (Exception ex)
				{
					throw new TableSchemaException("Get table schema failed, " + ValueHelper.GetMessage(ex));
				}

				EvdeFen.Sql.SqlCollection<string> distinctrequestedcols = command.GetStatement().GetColumnNames();
				for (int i = 0; i < distinctrequestedcols.Size(); i++)
				{
					if (webSchema.Exists(distinctrequestedcols.Get(i)))
					{
						EvdeFen.Sql.ColumnInfo col = webSchema.GetColumn(distinctrequestedcols.Get(i));
						cmdProperties.SetProperty("SchemaColumnName#", col.GetColumnName());
						cmdProperties.SetProperty("SchemaType#", MetadataColumnFactory.GetDataTypeAlias(col.GetDataType()));
						cmdProperties.SetProperty("SchemaEncoding#", ValueHelper.GetString(col.GetExtraInfo("other:Encoding"), "None"));
						cmdProperties.SetProperty("SchemaColumnSourceField#", ValueHelper.GetString(col.GetExtraInfo("other:sourcefield"), col.GetColumnName()));
					}
					else
					{
						cmdProperties.SetProperty("SchemaColumnName#", distinctrequestedcols.Get(i));
						cmdProperties.SetProperty("SchemaType#", "string");
						cmdProperties.SetProperty("SchemaEncoding#", "None");
						cmdProperties.SetProperty("SchemaColumnSourceField#", distinctrequestedcols.Get(i));
					}
				}

				// Build the list of conditions for the select statement in order to filter on the Apache HBase server.
				ColumnMap columnFilters = new ColumnMap();
				FilterBase select = queryHelper.BuildFilter(command.GetSelect(), keyColumn, webSchema, columnFilters);
				FilterList scanner = new FilterList();
				scanner.SetOperator(0);
				if (!ValueHelper.ToBool(cmdProperties.GetProperty("UseSQLFiltering"), false))
				{
					scanner.AddFilter(select);
				}
				cmdProperties.SetProperty("ScannerFilter", scanner.ToJson());

				if (ValueHelper.ToBool(cmdProperties.GetProperty("retrieveselectedcolumnsonly"), false))
				{
					queryHelper.AddColumnSelection(command.GetSelect(), webSchema, cmdProperties, columnFilters);
				}

				cmdProperties.SetProperty("PushSchema", "TRUE");
			}
			context.CallProcedure(new HBaseSelectOperation(), cmdProperties, this);
		}

		public void OnResponse(RowBuilder row)
		{
			if (!string.IsNullOrEmpty(row.GetProperty("url")))
			{
				recordLimit++;
				row.SetProperty("rows@next", row.GetProperty("url") + "|" + recordLimit);
			}
			context.AddResultSet();
		}
	}
}
