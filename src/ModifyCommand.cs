using System;
using System.Globalization;
using System.Linq;

namespace ApacheHBaseConnector
{
	class ModifyCommand : OperationBase, IOperation, IFinishable
	{
		protected internal ArrayList<string> PendingKeys;

		public string GetDescription()
		{
			XmlBuilder schemaBuilder = new XmlBuilder();
			schemaBuilder.Append("<rsb:info \r\n\t\t\t\t\t desc='Lists tables available for the dataset in the specified project.'>");
			schemaBuilder.Append("<input name='*' \t  \t desc='Inputs may vary for various operations.' />");
			schemaBuilder.Append("<output name='Success' \t desc='Used to determine if the deletion was successful.' />");
			schemaBuilder.Append("</rsb:info>");
			return schemaBuilder.ToString();
		}

		public void Execute(IRequestContext requestContext)
		{
			Initialize(requestContext);
			EvdeFen.Sql.SqlStatement query = command.GetStatement();
			EvdeFen.Sql.SqlTable sqlTable = query.GetTable();
			ColumnSet webSchema = null;
			string pk = null;
			EvdeFen.Sql.ColumnInfo[] columns;
			try
			{
				columns = apacheHBaseConnection.GetColumns(sqlTable.GetCatalog(), sqlTable.GetSchema(), sqlTable.GetName());
				webSchema = new ColumnSet(columns);
				pk = webSchema.GetTableName(0);
			}
			catch (Exception ex)
			{
				if (!query.IsJoinQuery())
				{
					throw new TableSchemaException(ValueHelper.GetMessage(ex));
				}
			}
			if (string.IsNullOrEmpty(pk))
			{
				pk = sqlTable.GetName();
			}
			cmdProperties.AddProperty("tablename", pk);
			bool resetTableMetadataOnDelete = false;
			PendingKeys = new ArrayList<string>();
			if (command.GetStatementType() == EvdeFen.Sql.StatementType.INSERT)
			{
				cmdProperties.SetProperty("operation","INSERT");
				cmdProperties.SetProperty("rowkey", "fake-row-key");
				EvdeFen.Sql.SqlQueryStatement qs = null;
				if (command.GetInsert() != null)
				{
					qs = command.GetInsert().GetSelect();
				}
				else
				{
					qs = command.GetUpsert().GetSelect();
				}
				if (qs != null)
				{
					try
					{
						PendingKeys = new ArrayList<string>();

						RowBuilder[] rows = apacheHBaseConnection.ExecuteDS().Select(qs.GetTableName());
						for (int jj = 0; jj < rows.Length; jj++)
						{
							EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn> collectionJJ = new EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn>();
							string[] cols = rows[jj].GetKeysAsArray();
							for (int ii = 0; ii < cols.Length; ii++)
							{
								string s = cols[ii];
								EvdeFen.Sql.SqlColumn _col = new EvdeFen.Sql.SqlGeneralColumn(s, new EvdeFen.Sql.SqlValueExpression(s, new EvdeFen.Sql.SqlValue(EvdeFen.Sql.SqlValueType.STRING, rows[jj].GetProperty(s))));
								collectionJJ.Add(_col);
								if (StringHelper.EqualsIgnoreCase(s, HBaseConnectorBase.RowKeyColumn))
								{
									if (PendingKeys.Size() == jj)
									{
										PendingKeys.Add(rows[jj].GetProperty(s));
									}
									else
									{
										PendingKeys[jj] = rows[jj].GetProperty(s);
									}
								}
							}
							bool rtoDel = BuildPayload(cmdProperties, collectionJJ, webSchema, true, jj);
							if (!resetTableMetadataOnDelete)
							{
								resetTableMetadataOnDelete = rtoDel;
							}
						}
						apacheHBaseConnection.ExecuteDS().DropTable(qs.GetTableName());
					}
					catch (Exception ex)
					{
						throw new HBaseException("", ex.Message);
					}
				}
				else
				{
					bool rtoDel = BuildPayload(cmdProperties, command.GetInsert().GetColumns(), webSchema, true);
					if (!resetTableMetadataOnDelete)
					{
						resetTableMetadataOnDelete = rtoDel;
					}
				}
				context.CallProcedure(new HBaseUpdateOperation(), cmdProperties, this);
				if (PendingKeys != null && PendingKeys.Size() > 0)
				{
					UpdateResultsInfoTable(PendingKeys);
				}
			}
			else if (command.GetStatementType() == EvdeFen.Sql.StatementType.UPDATE || command.GetStatementType() == EvdeFen.Sql.StatementType.UPSERT)
			{
				EvdeFen.Sql.SqlQueryStatement qs = (command.GetStatementType() == EvdeFen.Sql.StatementType.UPSERT)
						? command.GetUpsert().GetSelect()
						: command.GetUpdate().GetSelect();
				cmdProperties.SetProperty("operation","UPDATE");
				cmdProperties.SetProperty("rowkey", "fake-row-key");
				if (qs != null)
				{
					try
					{
						PendingKeys = new ArrayList<string>();

						RowBuilder[] rows = apacheHBaseConnection.ExecuteDS().Select(qs.GetTableName());
						for (int jj = 0; jj < rows.Length; jj++)
						{
							EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn> collectionJJ = new EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn>();
							string[] cols = rows[jj].GetKeysAsArray();
							for (int ii = 0; ii < cols.Length; ii++)
							{
								string s = cols[ii];
								EvdeFen.Sql.SqlColumn _col = new EvdeFen.Sql.SqlGeneralColumn(s, new EvdeFen.Sql.SqlValueExpression(s, new EvdeFen.Sql.SqlValue(EvdeFen.Sql.SqlValueType.STRING, rows[jj].GetProperty(s))));
								collectionJJ.Add(_col);
								if (StringHelper.EqualsIgnoreCase(s, HBaseConnectorBase.RowKeyColumn))
								{
									if (PendingKeys.Size() == jj)
									{
										PendingKeys.Add(rows[jj].GetProperty(s));
									}
									else
									{
										PendingKeys[jj] = rows[jj].GetProperty(s);
									}
								}
							}
							bool rtoDel = BuildPayload(cmdProperties, collectionJJ, webSchema, true, jj);
							if (!resetTableMetadataOnDelete)
							{
								resetTableMetadataOnDelete = rtoDel;
							}
						}
						apacheHBaseConnection.ExecuteDS().DropTable(qs.GetTableName());
					}
					catch (Exception ex)
					{
						throw new HBaseException("", ex.Message);
					}
				}
				else
				{
					EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn> colls = (command.GetStatementType() == EvdeFen.Sql.StatementType.UPSERT)
						? command.GetUpsert().GetColumns()
						: command.GetUpdate().GetColumns();
					string[] ids = (command.GetStatementType() == EvdeFen.Sql.StatementType.UPSERT)
						? queryHelper.GetUpsertValues(command.GetUpsert(), keyColumn)
						: queryHelper.GetUpsertValues(command.GetUpdate(), keyColumn);
					if (ids == null || ids.Length == 0)
					{
						throw new HBaseException("ApacheHBaseADOModify", "A " + HBaseConnectorBase.RowKeyColumn + " must be specified to update a record.");
					}
					for (int jj = 0; jj < ids.Length; jj++)
					{
						EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn> collectionJJ = new EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn>();
						collectionJJ.AddRange(colls);
						collectionJJ.Add(new EvdeFen.Sql.SqlGeneralColumn(HBaseConnectorBase.RowKeyColumn, new EvdeFen.Sql.SqlValueExpression(HBaseConnectorBase.RowKeyColumn, new EvdeFen.Sql.SqlValue(EvdeFen.Sql.SqlValueType.STRING, ids[jj]))));
						bool rtoDel = BuildPayload(cmdProperties, collectionJJ, webSchema, true, jj);
						if (!resetTableMetadataOnDelete)
						{
							resetTableMetadataOnDelete = rtoDel;
						}
					}
				}
				context.CallProcedure(new HBaseUpdateOperation(), cmdProperties, this);
				if (PendingKeys != null && PendingKeys.Size() > 0)
				{
					UpdateResultsInfoTable(PendingKeys);
				}
			}
			else if (command.GetStatementType() == EvdeFen.Sql.StatementType.DELETE)
			{
				resetTableMetadataOnDelete = ValueHelper.ToBool(cmdProperties.GetProperty("ResetTableMetadataOnDelete"), false);
				cmdProperties.SetProperty("operation","DELETE");
				if (command.GetDelete().GetSelect() != null)
				{
					try
					{
						PendingKeys = new ArrayList<string>();

						RowBuilder[] rows = apacheHBaseConnection.ExecuteDS().Select(command.GetDelete().GetSelect().GetTableName());
						for (int jj = 0; jj < rows.Length; jj++)
						{
							string val = "";
							string[] cols = rows[jj].GetKeysAsArray();
							for (int ii = 0; ii < cols.Length; ii++)
							{
								string s = cols[ii];
								if (StringHelper.EqualsIgnoreCase(s, HBaseConnectorBase.RowKeyColumn))
								{
									if (!string.IsNullOrEmpty(val))
									{
										throw new HBaseException("ApacheHBaseADOModify", "Only one row can be deleted at a time.");
									}
									else
									{
										val = rows[jj].GetProperty(s);
										PendingKeys.Add(val);
									}
								}
							}
							if (string.IsNullOrEmpty(val))
							{
								throw new HBaseException("ApacheHBaseADOModify", "A " + HBaseConnectorBase.RowKeyColumn + " must be specified to delete a record.");
							}
							else
							{
								cmdProperties.SetProperty("rowkey", val);
								context.CallProcedure(new HBaseUpdateOperation(), cmdProperties, this);
							}
						}
						apacheHBaseConnection.ExecuteDS().DropTable(command.GetDelete().GetSelect().GetTableName());
						if (PendingKeys != null && PendingKeys.Size() > 0)
						{
							UpdateResultsInfoTable(PendingKeys);
						}
					}
					catch (Exception ex)
					{
						throw new HBaseException("", ex.Message);
					}
				}
				else
				{
					string[] ids = queryHelper.GetUpsertValues(command.GetDelete(), keyColumn);
					if (ids == null || ids.Length == 0)
					{
						throw new HBaseException("ApacheHBaseADOModify", "A " + HBaseConnectorBase.RowKeyColumn + " must be specified to delete a record.");
					}

					if (ids.Length > 1)
					{
						throw new HBaseException("ApacheHBaseADOModify", "Only one row can be deleted at a time.");
					}
					CheckOrThrowIfPresent(cmdProperties, ids[0]);
					cmdProperties.SetProperty("rowkey", ids[0]);
					context.CallProcedure(new HBaseUpdateOperation(), cmdProperties, this);
					PendingKeys.Add(ids[0]);
					UpdateResultsInfoTable(PendingKeys);
				}
			}
			if (resetTableMetadataOnDelete)
			{
				try
				{
					apacheHBaseConnection.ResetTableMetadata(sqlTable.GetCatalog(), sqlTable.GetSchema(), sqlTable.GetName());
				}
				catch (Exception)
				{
				}
			}
		}

		public void OnResponse(RowBuilder row)
		{
			context.AddResultSet();
		}

		private bool BuildPayload(RowBuilder cmdProperties, EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn> columns, ColumnSet webSchema, bool isImplicitNo)
		{
			// The numeric value if the column is suffixed by a #. This is to support inserting multiple records into the same table.
			// Example: ColumnName#Col1, ColumnValue#1, ColumnName#Col2, ColumnValue#2...
			return BuildPayload(cmdProperties, columns, webSchema, isImplicitNo, 0);
		}

		private bool BuildPayload(RowBuilder cmdProperties, EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn> columns, ColumnSet webSchema, bool isImplicitNo, int seq)
		{
			// The numeric value if the column is suffixed by a #. This is to support inserting multiple records into the same table.
			// Example: ColumnName#Col1, ColumnValue#1, ColumnName#Col2, ColumnValue#2...
			StringMap<int, int> columnCount = new StringMap<int, int>();
			bool hasRowKey = false;
			bool resetTableMetadataOnDelete = false;

			if (!string.IsNullOrEmpty(this.cmdProperties.GetProperty("RequestMimeType")))
			{
				string[] sortedColumns = new string[columns.Size()];
				for (int i = 0; i < columns.Size(); i++)
				{
					sortedColumns[i] = columns.Get(i).GetColumnName();
				}
				sortedColumns = ValueHelper.Sort(sortedColumns);
				EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn> sortedCollection = new EvdeFen.Sql.SqlCollection<EvdeFen.Sql.SqlColumn>();
				foreach (string s in sortedColumns)
				{
					foreach (EvdeFen.Sql.SqlColumn col in columns)
					{
						if (col.GetColumnName().Equals(s))
						{
							sortedCollection.Add(col);
							break;
						}
					}
				}
				columns = sortedCollection;
			}

			for (int i = 0; i < columns.Size(); i++)
			{
				EvdeFen.Sql.SqlColumn col = columns.Get(i);
				string columnName = col.GetColumnName();
				// Detect if the name contains the # symbol, indicating that it's from a multiple row insert.
				int loopSeq = seq;
				int poundLoc = columnName.IndexOf("#");
				if (poundLoc >= 0)
				{
					loopSeq = ValueHelper.ToInt(StringHelper.Substring(columnName, poundLoc + 1), 0) - 1;
					columnName = StringHelper.Substring(columnName, 0, poundLoc);
				}

				// convert column name to column source name
				bool existCol = true;
				if (webSchema != null && webSchema.Exists(columnName))
				{
					columnName = ValueHelper.GetString(webSchema.GetColumnAttribute(columnName, "other:sourcefield"), columnName);
				}
				else
				{
					existCol = false;
				}

				string value = null;
				int dataType;
				int textFormat;
				try
				{
					if (existCol)
					{
						dataType = webSchema.GetSchemaType(columnName);
						textFormat = webSchema.GetTextFormat(columnName);
					}
					else
					{
						value = col.EvaluateValue().GetValueAsString((string)null, CultureInfo.InvariantCulture);
						SchemaTypeMap row = new SchemaTypeMap(true, false, true, true, true, true, true);
						row.SetProperty(columnName, value);
						string guessedType = row.GuessType(columnName);

						if (guessedType.Equals("datetime"))
						{
							dataType = 6;
						}
						else if (guessedType.Equals("double"))
						{
							dataType = 8;
						}
						else if (guessedType.Equals("boolean"))
						{
							dataType = 12;
						}
						else
						{
							dataType = 16;
						}
						textFormat = 0;
						resetTableMetadataOnDelete = true;
					}
					value = OperationBase.EvaluateExpression(dataType, col.EvaluateValue(), textFormat, apacheHBaseConnection);
				}
				catch (Exception ex)
				{
					throw new HBaseException("", ValueHelper.GetMessage(ex));
				}

				// Ensure the column specified is the RowKey
				if (StringHelper.EqualsIgnoreCase(columnName, HBaseConnectorBase.RowKeyColumn))
				{
					if (isImplicitNo == true)
					{
						CheckOrThrowIfPresent(cmdProperties, value);
					}
					if (PendingKeys.Size() == loopSeq)
					{
						PendingKeys.Add(value);
					}
					cmdProperties.AddProperty("JSONRequestPath", "/json/Row[" + loopSeq + "]/key");
					cmdProperties.AddProperty("JSONRequestValue", ValueHelper.ToBase64(value));
					hasRowKey = true;
				}
				else
				{
					if (columnCount.ContainsKey(loopSeq))
					{
						columnCount.Put(loopSeq, columnCount.Get(loopSeq) + 1);
					}
					else
					{
						columnCount.Put(loopSeq, 0);
					}
					cmdProperties.AddProperty("JSONRequestPath", "/json/Row[" + loopSeq + "]/Cell[" + columnCount.Get(loopSeq) + "]/column");
					cmdProperties.AddProperty("JSONRequestValue", ValueHelper.ToBase64(columnName));
					cmdProperties.AddProperty("JSONRequestPath", "/json/Row[" + loopSeq + "]/Cell[" + columnCount.Get(loopSeq) + "]/$");
					cmdProperties.AddProperty("JSONRequestValue", ValueHelper.ToBase64(value));
				}
			}
			if (!hasRowKey)
			{
				throw new HBaseException("ApacheHBaseModify", "A RowKey must be specified when inserting or modifying a row.");
			}
			else
			{
				for (int i = 0; i < columnCount.Count(); i++)
				{
					if (!(columnCount.ContainsKey(i) || columnCount.ContainsKey(seq)))
					{
						throw new HBaseException("ApacheHBaseModify", "The columns using the # syntax are incorrectly sequenced. They must start with 1 and increment sequentially.");
					}
				}
			}
			return resetTableMetadataOnDelete;
		}

		private void CheckOrThrowIfPresent(RowBuilder cmdProperties, string rowKey)
		{
			RowBuilder newRow = context.CreateRow();
			ValueHelper.CopyRow(cmdProperties, newRow, true);
			newRow.SetProperty("row_key", rowKey);
			newRow.SetProperty("pushschema", "FALSE");
			RowBuilder[] rows = null;
			try
			{
				rows = context.CallProcedure(new HBaseSelectOperation(), newRow);
			}
			catch (Exception ex)
			{
				if (command.GetStatementType() == EvdeFen.Sql.StatementType.UPDATE || command.GetStatementType() == EvdeFen.Sql.StatementType.DELETE)
				{
					if (ex.Message.Contains("404 Not Found"))
					{
						throw new NotFoundException("The row [" + rowKey + "] does not exist.");
					}
				}
			}
			if (command.GetStatementType() == EvdeFen.Sql.StatementType.INSERT && rows != null && rows.Length == 1)
			{
				throw new HBaseException("ApacheHBaseModify", "The row [" + rowKey + "] already exists.");
			}
		}

		private void UpdateResultsInfoTable(ArrayList<string> ids)
		{
			try
			{
				EvdeFen.Sql.ColumnInfo[] columns = new EvdeFen.Sql.ColumnInfo[] { new EvdeFen.Sql.ColumnInfo(HBaseConnectorBase.RowKeyColumn, EvdeFen.Sql.DataType.STRING, 255) };
				apacheHBaseConnection.ExecuteDS().DropTable("LastResultInfo");
				apacheHBaseConnection.ExecuteDS().CreateTable(columns);
				foreach (string s in ids)
				{
					RowBuilder row = context.CreateRow();
					row.SetProperty(HBaseConnectorBase.RowKeyColumn, s);
					row.SetProperty("Success", "true");
					apacheHBaseConnection.ExecuteDS().Insert("LastResultInfo", row);
				}
			}
			catch (Exception ex)
			{
				throw new HBaseException("", ex.Message);
			}
		}

	}
}
