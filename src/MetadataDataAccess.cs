/*
 * Answers SELECT queries on a fixed set of system tables by building the rows in memory from the
 * HBase connection, the provider definitions and the registry options. ExecuteQuery first gets the
 * table's column layout from GetColumns and runs the statement planner and visitor over the parsed
 * SELECT. It then pulls catalog, schema, table, column and other filter values out of the WHERE
 * clause and sends the request to one Get* row builder per system table. The schema, table, column
 * and procedure filters are kept in instance fields between those two steps, and the row builders
 * read them, so ExecuteQuery must set them before any builder runs. Column layouts and the custom
 * extra-column lists are built once into static fields and then shared by every instance, with the
 * layouts built under a single static lock.
 */
using System;
using System.Reflection;
using EvdeFen.Sql;

namespace ApacheHBaseConnector
{
	/// <summary>
	/// Serves metadata queries for one connection at a time. The typed connection and the four
	/// filter fields belong to the instance, while every cached column layout and custom column
	/// list is static and shared across all instances.
	/// </summary>
	internal class MetadataDataAccess : ProxyIDataAccess, IQueryEvaluation
	{
		/// <summary>
		/// Passes null to the base constructor, so the base starts with no inner data access of its
		/// own.
		/// </summary>
		public MetadataDataAccess() : base(null)
		{
		}
		/// <summary>
		/// Keeps a typed reference only when the connection is an HBaseConnection. Any other
		/// connection type leaves hbaseConnection as it was, which is null on a fresh instance, but
		/// is still handed to the base class.
		/// </summary>
		public override void SetConnection(IDataConnection connection)
		{
			if (connection is HBaseConnection)
			{
				hbaseConnection = (HBaseConnection)connection;
			}
			base.SetConnection(connection);
		}
		/// <summary>
		/// Returns a Partial evaluation result for every query without inspecting it.
		/// </summary>
		public IQueryEvaluationResult CanExecute(SQLQuery query)
		{
			return new PartialEvaluationResult(ResultInfo.Partial);
		}
		/// <summary>
		/// Returns the typed HBase connection, or null when SetConnection has not yet received an
		/// HBaseConnection.
		/// </summary>
		public IDataConnection GetConnection()
		{
			return hbaseConnection;
		}
		/// <summary>
		/// Ignores catalogName and schemaName and picks the column layout from tableName alone,
		/// trying each system table name in turn with StringHelper.EqualsIgnoreCase. The first test
		/// that passes selects the matching cached-schema getter. A name that passes none of the tests throws
		/// instead of returning an empty layout.
		/// </summary>
		public override ColumnInfo[] GetColumns(String catalogName, String schemaName, String tableName)
		{
			ColumnSet row;
			if (StringHelper.EqualsIgnoreCase("sys_catalogs", tableName))
			{
				row = GetCatalogsSchema();
			}
			else
			{
				if (StringHelper.EqualsIgnoreCase("sys_schemas", tableName))
				{
					row = GetSchemasSchema();
				}
				else
				{
					if (StringHelper.EqualsIgnoreCase("sys_tables", tableName))
					{
						row = GetTablesSchema();
					}
					else
					{
						if (StringHelper.EqualsIgnoreCase("sys_views", tableName))
						{
							row = GetViewsSchema();
						}
						else
						{
							if (StringHelper.EqualsIgnoreCase("sys_tablesviews", tableName))
							{
								row = GetTablesViewsSchema();
							}
							else
							{
								if (StringHelper.EqualsIgnoreCase("sys_tablecolumns", tableName))
								{
									row = GetTableColumnsSchema();
								}
								else
								{
									if (StringHelper.EqualsIgnoreCase("sys_viewcolumns", tableName))
									{
										row = GetViewColumnsSchema();
									}
									else
									{
										if (StringHelper.EqualsIgnoreCase("sys_procedures", tableName))
										{
											row = GetProceduresSchema();
										}
										else
										{
											if (StringHelper.EqualsIgnoreCase("sys_procedureparameters", tableName))
											{
												row = GetProcedureParametersSchema();
											}
											else
											{
												if (StringHelper.EqualsIgnoreCase("sys_keycolumns", tableName))
												{
													row = GetKeyColumnsSchema();
												}
												else
												{
													// Both spellings of the connection-properties table
													// share one layout, whose columns are registered
													// under the sys_connection_props table name.
													if (StringHelper.EqualsIgnoreCase("sys_connection_props", tableName) || StringHelper.EqualsIgnoreCase("sys_connection_properties", tableName))
													{
														row = GetConnectionPropsSchema();
													}
													else
													{
														if (StringHelper.EqualsIgnoreCase("sys_sqlinfo", tableName))
														{
															row = GetSqlInfoSchema();
														}
														else
														{
															if (StringHelper.EqualsIgnoreCase("sys_querystats", tableName))
															{
																row = GetQueryStatsSchema();
															}
															else
															{
																if (StringHelper.EqualsIgnoreCase("sys_syncstatus", tableName))
																{
																	row = GetSyncStatusSchema();
																}
																else
																{
																	if (StringHelper.EqualsIgnoreCase("sys_identity", tableName))
																	{
																		row = GetIdentitySchema();
																	}
																	else
																	{
																		if (StringHelper.EqualsIgnoreCase("sys_indexes", tableName))
																		{
																			row = GetIndexesSchema();
																		}
																		else
																		{
																			if (StringHelper.EqualsIgnoreCase("sys_options", tableName))
																			{
																				row = GetOptionsSchema();
																			}
																			else
																			{
																				if (StringHelper.EqualsIgnoreCase("sys_information", tableName))
																				{
																					row = GetInformationSchema();
																				}
																				else
																				{
																					// Reached for any name outside the known system
																					// tables. ExecuteQuery calls this method before
																					// reading data, so a query on an unknown table fails
																					// here.
																					throw new HBaseException("", MessageFormatter.Format("The table [{0}] does not exist.", new Object[] { tableName }));
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Every branch above either assigns row or throws, so row is always set when this line
			// runs.
			return row.GetColumns();
		}

		/// <summary>
		/// Checks that the query is a SELECT and, when a table is named, plans and visits it
		/// against that table's layout. It may return an empty result straight away, depending on
		/// the type flags. Otherwise it reads the filter values from the WHERE clause and fills the
		/// result from the row builder chosen by the table name. The result set is linked to the
		/// nearest QueryRoot among this node's parents.
		/// </summary>
		public override IResultSet ExecuteQuery(SQLQuery query, QueryParameterCollection paramCollection, int type)
		{
			var sqlParser = query.GetQuery();
			// A query without a SELECT part is rejected with code 400 before any table lookup,
			// filter extraction or connection access takes place.
			if (sqlParser.GetSelect() == null)
			{
				throw ErrorFactory.Create(400, MessageFormatter.Format("Only SELECT queries can be executed on metadata tables.", new object[0]));
			}
			var selStatement = sqlParser.GetSelect();
			var table = selStatement.GetTable();
			var extendedColumns = new StringMap<string, ColumnSet>();
			// The planning steps run only when a table with a non-empty name is present. A SELECT
			// with no table skips straight to the row-building step.
			if (!(table == null || ValueHelper.IsEmpty(table.GetName())))
			{
				// This call throws for an unknown table name, so the planner never sees a table
				// that lacks a layout.
				var columns = GetColumns(table.GetCatalog(), table.GetSchema(), table.GetName());
				if (!(ValueHelper.IsEmpty(selStatement.GetTableName())))
				{
					// The layout is registered under the lowercased table name. That key is what
					// the planner and visitor later receive through extendedColumns.
					extendedColumns.Put(selStatement.GetTableName().ToLower(), new ColumnSet(columns));
				}
				// The planner's Plan call runs before the visitor is built, because the visitor takes
				// the planner itself as its statement context.
				StatementPlanner preprocessor = new StatementPlanner(hbaseConnection);
				preprocessor.Plan(sqlParser, extendedColumns);
				var v = new StatementVisitor(hbaseConnection, (IStatementContext)preprocessor, table.GetCatalog(), table.GetSchema(), table.GetName(), extendedColumns);
				selStatement.Accept(v);
			}
			// When FlagChecker.IsSchemaOnly accepts the type flags, an empty row batch is returned.
			// Neither the criteria nor the connection data are read in that case.
			if (FlagChecker.IsSchemaOnly(type))
			{
				return new MetadataResultSet(new RowBatch<RowBuilder>(), (EvdeFen.Sql.SqlStatement)selStatement, hbaseConnection, GetQueryRoot());
			}
			String colValue = null;
			String tableValue = null;
			String schemaValue = null;
			var isPseudo = false;
			// IsPseudoColumn from the WHERE clause switches GetColumnRows between pseudo columns
			// only and ordinary columns. ValueHelper.ToBool is given false as the fallback.
			isPseudo = ValueHelper.ToBool(GetCriteriaValue(selStatement, "IsPseudoColumn", paramCollection), false);
			var catValue = GetCriteriaValue(selStatement, "CatalogName", paramCollection);
			// These three fields outlive this call. GetTables, GetViews, GetIndexes, GetColumnRows
			// and the procedure builders read them directly, and the next ExecuteQuery call
			// overwrites them.
			schemaFilter = FindCriteriaValue(selStatement, "SchemaName", paramCollection, true);
			tableFilter = FindCriteriaValue(selStatement, "TableName", paramCollection, true);
			columnFilter = FindCriteriaValue(selStatement, "ColumnName", paramCollection, true);
			// One builder is shared by the three ValueHelper.IsPatternOrNull calls below, which use it
			// to produce the schema, table and column values.
			var m_value = new XmlBuilder();
			// When FindCriteriaValue found no schema criterion, the plain criteria lookup is
			// tried. Otherwise ValueHelper.IsPatternOrNull on the filter decides between null and the
			// text written into m_value.
			if (schemaFilter == null)
			{
				schemaValue = GetCriteriaValue(selStatement, "SchemaName", paramCollection);
			}
			else
			{
				schemaValue = (ValueHelper.IsPatternOrNull(schemaFilter, m_value)) ? null : m_value.ToString();
			}
			// Same choice as for the schema. The table value is passed to the connection, while
			// tableFilter stays set for the row builders to apply.
			if (tableFilter == null)
			{
				tableValue = GetCriteriaValue(selStatement, "TableName", paramCollection);
			}
			else
			{
				tableValue = (ValueHelper.IsPatternOrNull(tableFilter, m_value)) ? null : m_value.ToString();
			}
			// Same choice again for the column name. GetColumnRows both passes colValue on and
			// applies columnFilter itself.
			if (columnFilter == null)
			{
				colValue = GetCriteriaValue(selStatement, "ColumnName", paramCollection);
			}
			else
			{
				colValue = (ValueHelper.IsPatternOrNull(columnFilter, m_value)) ? null : m_value.ToString();
			}
			// The whole WHERE clause is evaluated once here. The result only decides whether any
			// rows are produced at all.
			object lColNameObj = (selStatement.GetCriteria() == null) ? null : selStatement.GetCriteria().Evaluate();
			RowBatch<RowBuilder> output = null;
			// With a WHERE clause present, rows are built only when that clause evaluates to
			// something other than null or false. A constant false condition therefore yields an
			// empty result without touching the connection.
			if (!(selStatement.GetCriteria() != null && ((lColNameObj == null) || (lColNameObj.Equals(false)))))
			{
				// The table name is tested against each system table in turn. The first match
				// builds the rows, and a name that matches none leaves output null, which becomes
				// an empty result below.
				if (StringHelper.EqualsIgnoreCase("sys_catalogs", selStatement.GetTableName()))
				{
					output = GetCatalogs();
				}
				else
				{
					if (StringHelper.EqualsIgnoreCase("sys_schemas", selStatement.GetTableName()))
					{
						output = GetSchemas(catValue);
					}
					else
					{
						if (StringHelper.EqualsIgnoreCase("sys_tables", selStatement.GetTableName()))
						{
							// Table rows get any extra columns configured in customTables appended
							// to them.
							output = GetTables(catValue, schemaValue, tableValue, customTables);
						}
						else
						{
							if (StringHelper.EqualsIgnoreCase("sys_views", selStatement.GetTableName()))
							{
								output = GetViews(catValue, schemaValue, tableValue, customViews);
							}
							else
							{
								if (StringHelper.EqualsIgnoreCase("sys_tablesviews", selStatement.GetTableName()))
								{
									output = GetTablesAndViews(catValue, schemaValue, tableValue);
								}
								else
								{
									if (StringHelper.EqualsIgnoreCase("sys_tablecolumns", selStatement.GetTableName()))
									{
										// An IsKey criterion that ValueHelper.ToBool reads as true
										// switches GetColumnRows to flag 3, which keeps key
										// columns only. Without it, flag 1 returns every column.
										var isKey = GetCriteriaValue(selStatement, "IsKey", paramCollection);
										var isKeyFlag = ValueHelper.ToBool(isKey, false);
										output = GetColumnRows(catValue, schemaValue, tableValue, colValue, isKeyFlag ? 3 : 1, isPseudo, customTableColumns);
									}
									else
									{
										if (StringHelper.EqualsIgnoreCase("sys_viewcolumns", selStatement.GetTableName()))
										{
											var isKey = GetCriteriaValue(selStatement, "IsKey", paramCollection);
											var isKeyFlag = ValueHelper.ToBool(isKey, false);
											// View columns follow the same IsKey rule as table
											// columns, but they take their extra columns from
											// customViewColumns instead.
											output = GetColumnRows(catValue, schemaValue, tableValue, colValue, isKeyFlag ? 3 : 1, isPseudo, customViewColumns);
										}
										else
										{
											if (StringHelper.EqualsIgnoreCase("sys_indexes", selStatement.GetTableName()))
											{
												output = GetIndexes(catValue, schemaValue, tableValue);
											}
											else
											{
												if (StringHelper.EqualsIgnoreCase("sys_procedures", selStatement.GetTableName()))
												{
													// Catalog and schema are re-read here with the plain
													// lookup, so values computed earlier in this call
													// are not used for procedures.
													catValue = GetCriteriaValue(selStatement, "CatalogName", paramCollection);
													schemaValue = GetCriteriaValue(selStatement, "SchemaName", paramCollection);
													var procValue = GetCriteriaValue(selStatement, "ProcedureName", paramCollection);
													// The raw procedure criterion is stored in
													// procedureFilter before being reduced, so
													// GetProcedures can apply it to the ProcedureName
													// column.
													procedureFilter = procValue;
													procValue = (ValueHelper.IsPatternOrNull(procedureFilter, m_value)) ? null : m_value.ToString();
													output = GetProcedures(catValue, schemaValue, procValue);
												}
												else
												{
													if (StringHelper.EqualsIgnoreCase("sys_procedureparameters", selStatement.GetTableName()))
													{
														catValue = GetCriteriaValue(selStatement, "CatalogName", paramCollection);
														schemaValue = GetCriteriaValue(selStatement, "SchemaName", paramCollection);
														var procValue = GetCriteriaValue(selStatement, "ProcedureName", paramCollection);
														procedureFilter = procValue;
														// Parameters use the same procedure-name handling as
														// procedures. In addition, columnFilter is applied
														// to the parameter names.
														procValue = (ValueHelper.IsPatternOrNull(procedureFilter, m_value)) ? null : m_value.ToString();
														output = GetProcedureParameters(catValue, schemaValue, procValue);
													}
													else
													{
														if (StringHelper.EqualsIgnoreCase("sys_keycolumns", selStatement.GetTableName()))
														{
															// For key columns, an IsForeignKey criterion picks
															// flag 4, which gives foreign-key rows only.
															// Otherwise flag 2 lists primary keys and their
															// references. No custom extra columns are passed.
															var isForeignKey = GetCriteriaValue(selStatement, "IsForeignKey", paramCollection);
															var isForeignKeyFlag = ValueHelper.ToBool(isForeignKey, false);
															output = GetColumnRows(catValue, schemaValue, tableValue, colValue, isForeignKeyFlag ? 4 : 2, isPseudo, null);
														}
														else
														{
															if (StringHelper.EqualsIgnoreCase("sys_connection_props", selStatement.GetTableName()) || StringHelper.EqualsIgnoreCase("sys_connection_properties", selStatement.GetTableName()))
															{
																// Starts from the provider's property metadata
																// table. It fills the Value column only for
																// properties that the connection reports having set.
																var connProps = ProviderDefinitions.GetPropertyMetadata();
																var propNames = hbaseConnection.ListConnectionPropertyNames();
																for (int i = 0; i < connProps.Size(); i++)
																{
																	var props = connProps.Get(i);
																	var propName = ValueHelper.GetString(props.GetProperty("PropertyName"), "");
																	// The RTK, OAuthClientId and OAuthClientSecret rows
																	// stay in the table, but their Value is never filled
																	// from the connection.
																	if (StringHelper.EqualsIgnoreCase(propName, "RTK") || StringHelper.EqualsIgnoreCase(propName, "OAuthClientId") || StringHelper.EqualsIgnoreCase(propName, "OAuthClientSecret"))
																	{
																		continue;
																	}
																	if (propNames.Contains(propName))
																	{
																		connProps.Get(i).SetProperty("Value", hbaseConnection.GetConnectionProperty(propName));
																	}
																}
																// Connection properties whose lowercased name starts
																// with _persist_ are added as extra Session rows.
																// Names containing rtk, oauthclientid or
																// oauthclientsecret are passed over.
																for (int i = 0; i < propNames.Size(); i++)
																{
																	var propName = propNames.Get(i).ToLower();
																	if (propName.StartsWith("_persist_"))
																	{
																		if (propName.Contains("rtk") || propName.Contains("oauthclientid") || propName.Contains("oauthclientsecret"))
																		{
																			continue;
																		}
																		// The row values are written in this order: name,
																		// description, type, two empty fields, Session,
																		// false, the current value, True and the name again.
																		// The order must match the layout that connProps.AddRow
																		// receives together with PropertyMetadataTable.Columns.
																		var nprops = new RowBatch<string>();
																		nprops.Add(propName);
																		nprops.Add("This is a session property, used to save information about this connection.");
																		nprops.Add("string");
																		nprops.Add("");
																		nprops.Add("");
																		nprops.Add("Session");
																		nprops.Add("false");
																		nprops.Add(hbaseConnection.GetConnectionProperty(propName));
																		nprops.Add("True");
																		nprops.Add(propName);
																		connProps.AddRow(nprops.ToArray(), PropertyMetadataTable.Columns);
																	}
																}
																// connProps.SortByName is called after both loops, and
																// only then is the batch taken from connProps.GetRows
																// as the output.
																connProps.SortByName();
																output = connProps.GetRows();
															}
															else
															{
																if (StringHelper.EqualsIgnoreCase("sys_sqlinfo", selStatement.GetTableName()))
																{
																	// The raw WHERE condition is passed through, and
																	// GetSqlInfo filters its fixed rows against it.
																	output = GetSqlInfo(selStatement.GetCriteria(), hbaseConnection);
																}
																else
																{
																	if (StringHelper.EqualsIgnoreCase("sys_querystats", selStatement.GetTableName()))
																	{
																		// Id and ConnectionId criteria narrow the query
																		// statistics returned by ProcessRegistry. Either one
																		// may be null.
																		var idValue = GetCriteriaValue(selStatement, "Id", paramCollection);
																		var connValue = GetCriteriaValue(selStatement, "ConnectionId", paramCollection);
																		output = GetQueryStats(connValue, idValue);
																	}
																	else
																	{
																		if (StringHelper.EqualsIgnoreCase("sys_syncstatus", selStatement.GetTableName()))
																		{
																			// The Query criterion is handed to the sync status
																			// reader before it is iterated.
																			var qValue = GetCriteriaValue(selStatement, "Query", paramCollection);
																			output = GetSyncStatus(qValue);
																		}
																		else
																		{
																			if (StringHelper.EqualsIgnoreCase("sys_identity", selStatement.GetTableName()))
																			{
																				output = GetIdentity();
																			}
																			else
																			{
																				if (StringHelper.EqualsIgnoreCase("sys_options", selStatement.GetTableName()))
																				{
																					// Like sys_sqlinfo, the option rows are filtered
																					// against the raw WHERE condition.
																					output = GetOptions(selStatement.GetCriteria());
																				}
																				else
																				{
																					if (StringHelper.EqualsIgnoreCase("sys_information", selStatement.GetTableName()))
																					{
																						output = GetInformation();
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// When no builder ran, an empty batch is used, so the caller always receives a result
			// set and never null.
			var ret = new MetadataResultSet((output == null) ? new RowBatch<RowBuilder>() : output, (EvdeFen.Sql.SqlStatement)selStatement, hbaseConnection, GetQueryRoot());
			ret.SetMaxRows(-1);
			return ret;
		}
		/// <summary>
		/// Each catalog name from the connection becomes a row with a CatalogName column. Any
		/// exception from the connection is rethrown as an HBaseException, and a null array gives
		/// an empty batch.
		/// </summary>
		private RowBatch<RowBuilder> GetCatalogs()
		{
			String[] catalogs = null;
			try
			{
				catalogs = hbaseConnection.GetCatalogs();
			}
			catch (Exception ex)
			{
				throw new HBaseException("GetCatalogs", ValueHelper.GetMessage(ex));
			}
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();

			if (catalogs != null)
			{
				foreach (String catalog in catalogs)
				{
					RowBuilder map = new RowBuilder();
					map.SetProperty("CatalogName", catalog);
					out1.Add(map);
				}
			}

			return out1;
		}
		/// <summary>
		/// Each SchemaInfo returned by the connection for catalogName becomes a row with
		/// CatalogName and SchemaName. A failure is rethrown as an HBaseException, and a null
		/// result gives no rows.
		/// </summary>
		private RowBatch<RowBuilder> GetSchemas(String catalogName)
		{
			EvdeFen.Sql.SchemaInfo[] schemas = null;
			try
			{
				schemas = hbaseConnection.GetSchemas(catalogName);
			}
			catch (Exception ex)
			{
				throw new HBaseException("GetSchemas", ValueHelper.GetMessage(ex));
			}
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();

			if (schemas != null)
			{
				foreach (EvdeFen.Sql.SchemaInfo schema in schemas)
				{
					RowBuilder map = new RowBuilder();
					map.SetProperty("CatalogName", schema.GetCatalogName());
					map.SetProperty("SchemaName", schema.GetSchemaName());
					out1.Add(map);
				}
			}

			return out1;
		}
		/// <summary>
		/// Gets the tables from the connection using the given names, then narrows them with the
		/// stored schemaFilter and tableFilter when ValueHelper.IsPatternOrNull accepts them. Each
		/// TableInfo becomes one row with the five standard columns and any extra columns.
		/// </summary>
		private RowBatch<RowBuilder> GetTables(String catalogName, String schemaName, String tableName, RowBatch<ExtraColumnSpec> extendedPropertiesArray)
		{
			TableInfoCollection tables = hbaseConnection.GetTables(catalogName, schemaName, tableName);
			// The filter is applied only when it is non-null and ValueHelper.IsPatternOrNull with a
			// null builder accepts it. The 5 passed to KeepMatching is the same for every filter in this file.
			if (ValueHelper.IsPatternOrNull(schemaFilter, null) && schemaFilter != null)
			{
				tables.KeepMatching(5, schemaFilter, "SchemaName");
			}
			if (ValueHelper.IsPatternOrNull(tableFilter, null) && tableFilter != null)
			{
				tables.KeepMatching(5, tableFilter, "TableName");
			}
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			for (int i = 0; i < tables.Size(); i++)
			{
				RowBuilder mapping = new RowBuilder();
				EvdeFen.Sql.TableInfo table = tables.Get(i);
				mapping.SetProperty("CatalogName", table.GetCatalogName());
				mapping.SetProperty("SchemaName", table.GetSchemaName());
				mapping.SetProperty("TableName", table.GetTableName());
				mapping.SetProperty("TableType", table.GetTableType());
				mapping.SetProperty("Description", table.GetRemark());
				// Each extra-column spec adds a column named OutputName, whose value is read from
				// the table's extra info under ExtraKey.
				if (!(extendedPropertiesArray == null))
				{
					foreach (ExtraColumnSpec pair in extendedPropertiesArray)
					{
						mapping.SetProperty(pair.OutputName, table.GetExtraInfo(pair.ExtraKey));
					}
				}
				out1.Add(mapping);
			}
			return out1;
		}

		/// <summary>
		/// Reports the outcome of the connection's last batch operation, with one row per affected
		/// record. With no status object the result is empty. Rows come from the status's in-memory
		/// list when present, and otherwise from the LastResultInfo data read through
		/// hbaseConnection.ExecuteDS.
		/// </summary>
		private RowBatch<RowBuilder> GetIdentity()
		{
			var status = hbaseConnection.GetLastModify();
			var outputArray = new RowBatch<RowBuilder>();
			if (!(status == null))
			{
				// The Id value is taken from the first key column of the table the last operation
				// used, when one can be found.
				var columnName = GetKeyColumnName(status.GetTable());
				var rows = status.GetRows();
				var batchName = status.GetBatchName();
				var sqlp = status.GetCommand();
				// The operation name is derived from the last statement's type: INSERT, UPDATE,
				// DELETE and UPSERT map to past-tense labels. Any other type, or a missing
				// statement, leaves UNKNOWN.
				var operationName = "UNKNOWN";
				if (!(sqlp == null))
				{
					if (sqlp.GetStatementType() == EvdeFen.Sql.StatementType.INSERT)
					{
						operationName = "INSERTED";
					}
					else
					{
						if (sqlp.GetStatementType() == EvdeFen.Sql.StatementType.UPDATE)
						{
							operationName = "UPDATED";
						}
						else
						{
							if (sqlp.GetStatementType() == EvdeFen.Sql.StatementType.DELETE)
							{
								operationName = "DELETED";
							}
							else
							{
								if (sqlp.GetStatementType() == EvdeFen.Sql.StatementType.UPSERT)
								{
									operationName = "UPSERTED";
								}
							}
						}
					}
				}
				if (!(rows == null))
				{
					foreach (var row in rows)
					{
						var record = new RowBuilder();
						// With no key column name, the row's Id column is read instead of a named
						// key column.
						record.SetProperty("Id", row.GetProperty((ValueHelper.IsEmpty(columnName)) ? "Id" : columnName));
						record.SetProperty("Batch", batchName);
						record.SetProperty("Operation", operationName);
						// A Message is added only when the row is not successful and has an error
						// description. With no status code it is FAILED. Otherwise code and
						// description are joined by a colon, so code 404 with description Not
						// Found gives 404:Not Found.
						if (!(ValueHelper.ToBool(row.GetProperty("Success"), false)))
						{
							var errorDesc = row.GetProperty("ErrorMessage");
							var errorCode = row.GetProperty("ErrorStatusCode");
							if (!(ValueHelper.IsEmpty(errorDesc)))
							{
								var reason = (ValueHelper.IsEmpty(errorCode)) ? ("FAILED") : (errorCode + ":" + errorDesc);
								record.SetProperty("Message", reason);
							}
						}
						outputArray.Add(record);
					}
				}
				else
				{
					// Fallback when the status holds no row list: results are read from the
					// LastResultInfo source.
					var dds = hbaseConnection.ExecuteDS();
					try
					{
						var dr = dds.Query("LastResultInfo");
						var m = new ColumnSet(dr.GetMetadata());
						try
						{
							var successIndex = m.IndexOf("Success", null);
							var codeIndex = m.IndexOf("ErrorStatusCode", null);
							var warnIndex = m.IndexOf("ErrorMessage", null);
							// With no key column, scopeIndex is -1 and the rows are built without
							// an Id.
							var scopeIndex = (ValueHelper.IsEmpty(columnName)) ? (-1) : m.IndexOf(columnName, null);
							while (dr.Next())
							{
								var record = new RowBuilder();
								if (!(scopeIndex <= -1))
								{
									record.SetProperty("Id", (String)(dr.GetValue(scopeIndex, EvdeFen.Sql.DataType.STRING)));
								}
								record.SetProperty("Batch", batchName);
								record.SetProperty("Operation", operationName);
								// Same message rule as the in-memory path, but the values are read
								// from the reader by column index.
								if (!((bool)(dr.GetValue(successIndex, EvdeFen.Sql.DataType.BOOLEAN))))
								{
									var errorDesc = (String)(dr.GetValue(warnIndex, EvdeFen.Sql.DataType.STRING));
									var errorCode = (String)(dr.GetValue(codeIndex, EvdeFen.Sql.DataType.STRING));
									if (!(ValueHelper.IsEmpty(errorDesc)))
									{
										var reason = (ValueHelper.IsEmpty(errorCode)) ? ("FAILED") : (errorCode + ":" + errorDesc);
										record.SetProperty("Message", reason);
									}
								}

								outputArray.Add(record);
							}
						}
						finally
						{
							// The reader is always closed, and an error while closing is swallowed
							// so that it cannot replace the rows already built.
							try
							{
								dr.Close();
							}
							catch (Exception)
							{
							}
						}
					}
					catch (Exception)
					{
						// Any failure while opening or reading returns the rows gathered so far
						// instead of throwing.
						return outputArray;
					}
				}
			}
			return outputArray;
		}

		/// <summary>
		/// CheckCatalog and CheckSchema run before the connection is queried, and they throw when a
		/// required default name cannot be found. The indexes are then narrowed by the stored
		/// schema and table filters.
		/// </summary>
		private RowBatch<RowBuilder> GetIndexes(String catalogName, String schemaName, String tableName)
		{
			CheckCatalog(catalogName);
			CheckSchema(schemaName);
			IndexInfoCollection indexes = null;
			indexes = hbaseConnection.GetIndexes(catalogName, schemaName, tableName);
			if (ValueHelper.IsPatternOrNull(schemaFilter, null) && schemaFilter != null)
			{
				indexes.KeepMatching(5, schemaFilter, "SchemaName");
			}
			if (ValueHelper.IsPatternOrNull(tableFilter, null) && tableFilter != null)
			{
				indexes.KeepMatching(5, tableFilter, "TableName");
			}
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			for (int i = 0; i < indexes.Size(); i++)
			{
				EvdeFen.Sql.IndexInfo index = indexes.Get(i);
				RowBuilder mapping = new RowBuilder();
				mapping.SetProperty("CatalogName", index.GetCatalogName());
				mapping.SetProperty("SchemaName", index.GetSchemaName());
				mapping.SetProperty("TableName", index.GetTableName());
				mapping.SetProperty("IndexName", index.GetIndexName());
				mapping.SetProperty("ColumnName", index.GetColumnName());
				// Booleans and numbers are written as strings by concatenating them with an empty
				// string.
				mapping.SetProperty("IsUnique", "" + (index.GetIsUnique()));
				mapping.SetProperty("IsPrimary", "" + (index.GetIsprimary()));
				mapping.SetProperty("Type", "" + (index.GetType()));
				mapping.SetProperty("SortOrder", index.GetSortOrder());
				mapping.SetProperty("OrdinalPosition", "" + (index.GetOrdinal()));
				out1.Add(mapping);
			}
			return out1;
		}

		/// <summary>
		/// Returns the name of the first column of lVTable marked as a key. It returns an empty
		/// string when the table is null, has no key column, or looking up its columns throws.
		/// </summary>
		private String GetKeyColumnName(EvdeFen.Sql.SqlTable lVTable)
		{
			String pk_colName = "";
			try
			{
				if (!(lVTable == null))
				{
					EvdeFen.Sql.ColumnInfo[] columnInfo = hbaseConnection.GetColumns(lVTable.GetCatalog(), lVTable.GetSchema(), lVTable.GetName());
					foreach (var column in columnInfo)
					{
						if (column.GetIsKey())
						{
							pk_colName = column.GetColumnName();
							break;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return pk_colName;
		}

		/// <summary>
		/// Works like GetTables but uses the connection's view list. It also adds IsUpdateable,
		/// with VIEW passed in so that the default applied is the one for views.
		/// </summary>
		private RowBatch<RowBuilder> GetViews(String catalogName, String schemaName, String tableName, RowBatch<ExtraColumnSpec> extendedPropertiesArray)
		{
			TableInfoCollection tables = hbaseConnection.GetViews(catalogName, schemaName, tableName);
			if (ValueHelper.IsPatternOrNull(schemaFilter, null) && schemaFilter != null)
			{
				tables.KeepMatching(5, schemaFilter, "SchemaName");
			}
			if (ValueHelper.IsPatternOrNull(tableFilter, null) && tableFilter != null)
			{
				tables.KeepMatching(5, tableFilter, "TableName");
			}
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			for (int i = 0; i < tables.Size(); i++)
			{
				RowBuilder mapping = new RowBuilder();
				EvdeFen.Sql.TableInfo table = tables.Get(i);
				mapping.SetProperty("CatalogName", table.GetCatalogName());
				mapping.SetProperty("SchemaName", table.GetSchemaName());
				mapping.SetProperty("TableName", table.GetTableName());
				mapping.SetProperty("TableType", table.GetTableType());
				mapping.SetProperty("Description", table.GetRemark());
				mapping.SetProperty("IsUpdateable", IsUpdateable(table, "VIEW"));
				if (!(extendedPropertiesArray == null))
				{
					foreach (ExtraColumnSpec pair in extendedPropertiesArray)
					{
						mapping.SetProperty(pair.OutputName, table.GetExtraInfo(pair.ExtraKey));
					}
				}
				out1.Add(mapping);
			}
			return out1;
		}

		/// <summary>
		/// Combines tables and views into one list, applies the stored schema and table filters,
		/// and sorts the list unless the SortTables option is set to false. It then writes each
		/// distinct TableInfo once.
		/// </summary>
		private RowBatch<RowBuilder> GetTablesAndViews(String catalogName, String schemaName, String tableName)
		{
			TableInfoCollection tables = hbaseConnection.GetTablesAndViews(catalogName, schemaName, tableName, false);
			if (ValueHelper.IsPatternOrNull(schemaFilter, null) && schemaFilter != null)
			{
				tables.KeepMatching(5, schemaFilter, "SchemaName");
			}
			if (ValueHelper.IsPatternOrNull(tableFilter, null) && tableFilter != null)
			{
				tables.KeepMatching(5, tableFilter, "TableName");
			}
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SortTables, true))
			{
				tables.SortByName();
			}
			var tableSet = new RowBatch<EvdeFen.Sql.TableInfo>();
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			for (int i = 0; i < tables.Size(); i++)
			{
				RowBuilder mapping = new RowBuilder();
				EvdeFen.Sql.TableInfo table = tables.Get(i);
				// TableInfo objects that tableSet already contains are skipped, so an entry
				// returned twice by the connection yields a single row.
				if (!tableSet.Contains(table))
				{
					mapping.SetProperty("CatalogName", table.GetCatalogName());
					mapping.SetProperty("SchemaName", table.GetSchemaName());
					mapping.SetProperty("TableName", table.GetTableName());
					mapping.SetProperty("TableType", table.GetTableType());
					mapping.SetProperty("Description", table.GetRemark());
					mapping.SetProperty("IsUpdateable", IsUpdateable(table, null));
					// VIEW entries take their extra columns from customViews and all other types
					// from customTables. The layout itself declares the merged customTablesViews
					// list.
					if (StringHelper.EqualsIgnoreCase("VIEW", table.GetTableType()))
					{
						if (!(customViews == null))
						{
							foreach (ExtraColumnSpec pair in customViews)
							{
								mapping.SetProperty(pair.OutputName, table.GetExtraInfo(pair.ExtraKey));
							}
						}
					}
					else
					{
						if (!(customTables == null))
						{
							foreach (ExtraColumnSpec pair in customTables)
							{
								mapping.SetProperty(pair.OutputName, table.GetExtraInfo(pair.ExtraKey));
							}
						}
					}
					out1.Add(mapping);
					tableSet.Add(table);
				}
			}
			return out1;
		}

		/// <summary>
		/// Builds column rows for sys_tablecolumns, sys_viewcolumns and sys_keycolumns. The flag
		/// selects the mode: 1 gives all columns, 3 gives key columns only, 2 gives key columns
		/// plus one row per reference, and 4 gives reference rows only. Rows pass through the
		/// stored filters, the pseudo-column rule and the optional exact column name before being
		/// written.
		/// </summary>
		private RowBatch<RowBuilder> GetColumnRows(String catalogName, String schemaName, String tableName, String columnName, int flag, bool isPseudo, RowBatch<ExtraColumnSpec> extendedPropertiesArray)
		{
			CheckCatalog(catalogName);
			CheckSchema(schemaName);
			ColumnSet columns;
			// Flags 2 and 4 read the column set through the connection's GetKeyColumns call, while
			// flags 1 and 3 use GetTableColumns.
			if (flag >= 2)
			{
				columns = hbaseConnection.GetKeyColumns(catalogName, schemaName, tableName);
			}
			else
			{
				columns = hbaseConnection.GetTableColumns(catalogName, schemaName, tableName);
			}
			if (ValueHelper.IsPatternOrNull(schemaFilter, null) && schemaFilter != null)
			{
				columns.KeepMatching(5, schemaFilter, "SchemaName");
			}
			if (ValueHelper.IsPatternOrNull(tableFilter, null) && tableFilter != null)
			{
				columns.KeepMatching(5, tableFilter, "TableName");
			}
			if (ValueHelper.IsPatternOrNull(columnFilter, null) && columnFilter != null)
			{
				columns.KeepMatching(5, columnFilter, "ColumnName");
			}
			var connectedPseudoColumns = hbaseConnection.GetConnectionProperty("PseudoColumns");
			// The PseudoColumns connection property is combined with the table name into the list
			// that MetadataColumnFactory.IsRequested checks explicitly requested pseudo columns
			// against.
			RowBatch<PseudoColumnName> pColumnMap = MetadataColumnFactory.GetPseudoColumns(connectedPseudoColumns, tableName);
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			for (int i = 0; i < columns.Size(); i++)
			{
				RowBuilder mapping = new RowBuilder();
				EvdeFen.Sql.ColumnInfo column = columns.GetColumn(i);
				var isProperyPseudoColumn = ValueHelper.ToBool(column.GetExtraInfo("IsPseudoColumn"), false);
				// do not include pseudo columns unless isPseudo set or requested explicitly
				if (isPseudo)
				{
					if (!isProperyPseudoColumn)
					{
						continue;
					}
				}
				else if (isProperyPseudoColumn && !(MetadataColumnFactory.IsRequested(pColumnMap, column.GetColumnName())))
				{
					continue;
				}

				// Flag 3 keeps only the columns that the column set's IsKey accepts for this index.
				// Flag 4 does the same through HasReference.
				if (flag == 3)
				{
					if (!(columns.IsKey(i)))
					{
						continue;
					}
				}
				else
				{
					if (flag == 4)
					{
						if (!(columns.HasReference(i)))
						{
							continue;
						}
					}
				}
				// A non-null column name must pass StringHelper.EqualsIgnoreCase against the column's
				// name. This is applied in addition to columnFilter.
				if (!(columnName == null))
				{
					if (!(StringHelper.EqualsIgnoreCase(columnName, columns.GetColumnName(i))))
					{
						continue;
					}
				}
				mapping.SetProperty("CatalogName", column.GetCatalogName());
				mapping.SetProperty("SchemaName", column.GetSchemaName());
				mapping.SetProperty("TableName", column.GetTableName());
				mapping.SetProperty("ColumnName", column.GetColumnName());
				mapping.SetProperty("DataType", "" + (column.GetDataType()));
				mapping.SetProperty("DataTypeName", column.GetDataTypeName());
				// Size, scale and precision are written only when they are zero or more, so -1
				// leaves the field out of the row.
				if (column.GetColumnSize() > -1)
				{
					mapping.SetProperty("Length", "" + (column.GetColumnSize()));
				}
				if (column.GetScale() > -1)
				{
					mapping.SetProperty("NumericScale", "" + (column.GetScale()));
				}
				mapping.SetProperty("IsNullable", "" + (column.GetIsNullable()));
				mapping.SetProperty("Description", column.GetDescription());
				mapping.SetProperty("Ordinal", "" + (column.GetOrdinal()));
				mapping.SetProperty("IsAutoIncrement", "" + (column.GetIsAutoIncrement()));
				mapping.SetProperty("IsGeneratedColumn", "" + (column.GetIsDbGenerated()));
				mapping.SetProperty("IsReadOnly", "" + (column.GetIsReadonly()));
				mapping.SetProperty("IsKey", "" + (column.GetIsKey()));
				var pseudoColumn = ValueHelper.ToBool(column.GetExtraInfo("IsPseudoColumn"), false);
				mapping.SetProperty("IsPseudoColumn", (pseudoColumn) ? ("true") : ("false"));
				if (column.GetPrecision() > -1)
				{
					mapping.SetProperty("NumericPrecision", "" + (column.GetPrecision()));
				}
				if (!(extendedPropertiesArray == null))
				{
					foreach (ExtraColumnSpec pair in extendedPropertiesArray)
					{
						mapping.SetProperty(pair.OutputName, column.GetExtraInfo(pair.ExtraKey));
					}
				}
				mapping.SetProperty("IsHidden", "" + (column.GetIsHidden()));
				// In flag 3 the row is marked as a key that is not a foreign key, after the
				// generic IsKey value written above.
				if (flag == 3)
				{
					mapping.SetProperty("IsKey", "true");
					mapping.SetProperty("IsForeignKey", "false");
				}
				// Key modes add the row itself only for flag 2 when the column is a key. Every
				// reference on the column then produces an extra foreign-key row, and columns
				// without references add nothing further.
				if (flag == 4 || (flag == 2))
				{
					if (flag == 2 && column.GetIsKey())
					{
						mapping.SetProperty("IsForeignKey", "false");
						out1.Add(mapping);
					}
					var refs = column.GetReference();
					if (!(ValueHelper.IsEmpty(refs)))
					{
						// The reference text is wrapped in parentheses so that one or several
						// comma-separated references parse as a single expression.
						refs = "(" + refs + ")";
						EvdeFen.Sql.SqlStatement sp = null;
						EvdeFen.Sql.SqlExpression expr = null;
						try
						{
							var tokens = new EvdeFen.Sql.SqlTokenizer(refs);
							sp = new EvdeFen.Sql.SqlSelectStatement((EvdeFen.Sql.Dialect)null);
							expr = SqlExpressionParser.ParseExpression(tokens, sp);
						}
						catch (Exception)
						{
							// Any parse failure becomes an HBaseException with the ParseReference
							// code, whatever its original cause.
							throw new HBaseException("ParseReference", MessageFormatter.Format("Reference value is invalid.", new object[0]));
						}
						EvdeFen.Sql.SqlExpressionList exprList = null;
						if (expr is EvdeFen.Sql.SqlExpressionList)
						{
							exprList = (EvdeFen.Sql.SqlExpressionList)expr;
						}
						else
						{
							// A single reference is wrapped in a one-element list so the loop
							// below treats both forms the same way.
							exprList = new EvdeFen.Sql.SqlExpressionList(new EvdeFen.Sql.SqlExpression[] { expr });
						}
						foreach (var rr in exprList.GetExprList())
						{
							var kr = mapping.Copy();
							String r_cn = "";
							String r_cat = "";
							String r_sch = "";
							String r_t = "";
							String r_c = "";
							// A reference of the form name = table.column supplies the foreign-key
							// name on the left and the referenced column on the right. A plain
							// table.column reference supplies only the referenced column.
							if (rr is EvdeFen.Sql.SqlCriteria)
							{
								var cri = ((EvdeFen.Sql.SqlCriteria)rr).GetLeft();
								if (cri is EvdeFen.Sql.SqlGeneralColumn)
								{
									r_cn = ((EvdeFen.Sql.SqlGeneralColumn)cri).GetColumnName();
								}
								var right = ((EvdeFen.Sql.SqlCriteria)rr).GetRight();
								if (right is EvdeFen.Sql.SqlGeneralColumn)
								{
									var gc = (EvdeFen.Sql.SqlGeneralColumn)right;
									var ltable = gc.GetTable();
									// A referenced column with no table qualifier is rejected,
									// because catalog, schema and table names are all taken from
									// that qualifier.
									if (ltable == null)
									{
										throw new HBaseException("ParseReference", MessageFormatter.Format("Reference value is invalid.", new object[0]));
									}
									r_cat = ltable.GetCatalog();
									r_sch = ltable.GetSchema();
									r_t = gc.GetTableName();
									r_c = gc.GetColumnName();
								}
							}
							else
							{
								if (rr is EvdeFen.Sql.SqlGeneralColumn)
								{
									var ltable = ((EvdeFen.Sql.SqlGeneralColumn)rr).GetTable();
									if (ltable == null)
									{
										throw new HBaseException("ParseReference", MessageFormatter.Format("Reference value is invalid.", new object[0]));
									}
									r_cat = ltable.GetCatalog();
									r_sch = ltable.GetSchema();
									r_t = ((EvdeFen.Sql.SqlGeneralColumn)rr).GetTableName();
									r_c = ((EvdeFen.Sql.SqlGeneralColumn)rr).GetColumnName();
								}
							}
							// generate foreign key name as standard that used in other DB
							if (ValueHelper.IsEmpty(r_cn))
							{
								r_cn = BuildForeignKeyName(column, r_cat, r_sch, r_t, r_c);
							}
							kr.SetProperty("IsKey", "false");
							kr.SetProperty("IsForeignKey", "true");
							// The primary-key name is always built from the referenced parts,
							// whether the foreign-key name was given or generated.
							kr.SetProperty("PrimaryKeyName", BuildPrimaryKeyName(r_cat, r_sch, r_t, r_c));
							kr.SetProperty("ForeignKeyName", r_cn);
							// A null referenced catalog or schema falls back to the connection's
							// current catalog or schema name.
							kr.SetProperty("ReferencedCatalogName", (r_cat != null) ? r_cat : hbaseConnection.GetCatalogName());
							kr.SetProperty("ReferencedSchemaName", (r_sch != null) ? r_sch : hbaseConnection.GetSchemaName());
							kr.SetProperty("ReferencedTableName", r_t);
							kr.SetProperty("ReferencedColumnName", r_c);
							out1.Add(kr);
						}
					}
				}
				else
				{
					out1.Add(mapping);
				}
			}
			return out1;
		}

		/// <summary>
		/// Gets procedures from the connection and narrows them with schemaFilter and
		/// procedureFilter. Note that procedureFilter is the raw criterion text, not the reduced
		/// name passed to the connection.
		/// </summary>
		private RowBatch<RowBuilder> GetProcedures(String catalogName, String schemaName, String procName)
		{
			ProcedureInfoCollection schema = hbaseConnection.GetProcedures(catalogName, schemaName, procName, false);
			if (ValueHelper.IsPatternOrNull(schemaFilter, null) && schemaFilter != null)
			{
				schema.KeepMatching(5, schemaFilter, "SchemaName");
			}
			if (ValueHelper.IsPatternOrNull(procedureFilter, null) && procedureFilter != null)
			{
				schema.KeepMatching(5, procedureFilter, "ProcedureName");
			}
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			for (int i = 0; i < schema.Size(); i++)
			{
				RowBuilder mapping = new RowBuilder();
				EvdeFen.Sql.SpInfo spinfo = schema.Get(i);
				mapping.SetProperty("CatalogName", spinfo.GetCatalogName());
				mapping.SetProperty("SchemaName", spinfo.GetSchemaName());
				mapping.SetProperty("ProcedureName", spinfo.GetProcedureName());
				mapping.SetProperty("Description", spinfo.GetDescription());
				mapping.SetProperty("ProcedureType", spinfo.GetProcedureType());
				out1.Add(mapping);
			}
			return out1;
		}

		/// <summary>
		/// Parameter rows for the given procedure. The parameter name is written to the ColumnName
		/// column, which is why columnFilter narrows parameters as well.
		/// </summary>
		private RowBatch<RowBuilder> GetProcedureParameters(String catalogName, String schemaName, String procName)
		{
			CheckCatalog(catalogName);
			CheckSchema(schemaName);
			ProcedureParameterCollection procParams = hbaseConnection.GetProcedureParameters(catalogName, schemaName, procName);
			if (ValueHelper.IsPatternOrNull(schemaFilter, null) && schemaFilter != null)
			{
				procParams.KeepMatching(5, schemaFilter, "SchemaName");
			}
			if (ValueHelper.IsPatternOrNull(procedureFilter, null) && procedureFilter != null)
			{
				procParams.KeepMatching(5, procedureFilter, "ProcedureName");
			}
			if (ValueHelper.IsPatternOrNull(columnFilter, null) && columnFilter != null)
			{
				procParams.KeepMatching(5, columnFilter, "ColumnName");
			}
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			for (int i = 0; i < procParams.Size(); i++)
			{
				RowBuilder mapping = new RowBuilder();
				EvdeFen.Sql.SpParameterInfo paraminfo = procParams.Get(i);
				mapping.SetProperty("CatalogName", paraminfo.GetCatalogName());
				mapping.SetProperty("SchemaName", paraminfo.GetSchemaName());
				mapping.SetProperty("ProcedureName", paraminfo.GetProcedureName());
				mapping.SetProperty("ColumnName", paraminfo.GetParameterName());
				mapping.SetProperty("Direction", "" + (paraminfo.GetParamType()));
				mapping.SetProperty("DataType", "" + (paraminfo.GetDataType()));
				mapping.SetProperty("DataTypeName", paraminfo.GetDataTypeName());
				mapping.SetProperty("NumericPrecision", "" + (paraminfo.GetPrecision()));
				mapping.SetProperty("Length", "" + (paraminfo.GetColumnSize()));
				mapping.SetProperty("NumbericScale", "" + (paraminfo.GetScale()));
				mapping.SetProperty("IsNullable", "" + (paraminfo.GetIsNullable()));
				mapping.SetProperty("IsRequired", "" + (paraminfo.GetIsRequired()));
				mapping.SetProperty("Description", paraminfo.GetDescription());
				mapping.SetProperty("Ordinal", "" + (paraminfo.GetOrdinal()));
				out1.Add(mapping);
			}
			return out1;
		}

		/// <summary>
		/// Converts each QueryProcess that ProcessRegistry returns for the connection and query ids
		/// into one row.
		/// </summary>
		private RowBatch<RowBuilder> GetQueryStats(String conn, String queryid)
		{
			var out1 = new RowBatch<RowBuilder>();
			var array = ProcessRegistry.GetProcesses(conn, queryid);
			foreach (var item in array)
			{
				out1.Add(ToQueryStatsRow(item));
			}
			return out1;
		}

		/// <summary>
		/// The sync status reader is created for the connection, given the query text, and then
		/// iterated while its Next call returns true. Timestamps and the optional Info and Status
		/// columns are written only when present.
		/// </summary>
		private RowBatch<RowBuilder> GetSyncStatus(String query_)
		{
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			var sync = SyncStatusReader.Open(hbaseConnection, hbaseConnection.GetCacheLocation());
			sync.SetQuery(query_);
			while (sync.Next())
			{
				RowBuilder column = new RowBuilder();
				column.SetProperty("Query", sync.GetQuery());
				column.SetProperty("Source", sync.GetSource());
				column.SetProperty("Destination", sync.GetDestination());
				column.SetProperty("Other", sync.GetOther());
				if (!(sync.GetLastModTime() == null))
				{
					column.SetProperty("LastModTime", sync.GetLastModTime().Format("yyyy-MM-dd'T'HH:mm:ssZ"));
				}
				if (!(sync.GetLastRunTime() == null))
				{
					column.SetProperty("LastRunTime", sync.GetLastRunTime().Format("yyyy-MM-dd'T'HH:mm:ssZ"));
				}
				column.SetProperty("AffectedRows", "" + (sync.GetAffectedRows()));
				if (!(sync.GetInfo() == null))
				{
					column.SetProperty("Info", sync.GetInfo());
				}
				if (!(sync.GetStatus() == null))
				{
					column.SetProperty("Status", sync.GetStatus());
				}
				out1.Add(column);
			}
			return out1;
		}
		/// <summary>
		/// The start time is written only when set. Otherwise StartTime is null in the row.
		/// </summary>
		private static RowBuilder ToQueryStatsRow(QueryProcess process)
		{
			RowBuilder sp = new RowBuilder();
			sp.SetProperty("Id", process.Id);
			sp.SetProperty("ConnectionId", process.ConnectionId);
			sp.SetProperty("Sql", process.Sql);
			sp.SetProperty("IsRunning", (process.IsRunning) ? ("true") : ("false"));
			sp.SetProperty("StartTime", (process.StartTime == null) ? (null) : (process.StartTime.Format("yyyy-MM-dd HH:mm:ss")));
			sp.SetProperty("AffectedRows", "" + (process.AffectedRows));
			return sp;
		}

		/// <summary>
		/// Every layout getter follows the same pattern: build the static list once under
		/// SchemaLock, then hand each caller a new ColumnSet over it. Ordinals come from ord++, so
		/// the first column is 0.
		/// </summary>
		private ColumnSet GetCatalogsSchema()
		{
			lock (SchemaLock)
			{
				if (catalogsSchema == null)
				{
					// define the schema of "sys_catalogs"
					catalogsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					catalogsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_catalogs", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(catalogsSchema.ToArray());
		}

		/// <summary>
		/// Two columns, so CatalogName gets ordinal 0 and SchemaName gets ordinal 1.
		/// </summary>
		private ColumnSet GetSchemasSchema()
		{
			lock (SchemaLock)
			{
				if (schemasSchema == null)
				{
					// define the schema of "sys_schemas"
					schemasSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					schemasSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_schemas", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					schemasSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_schemas", "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(schemasSchema.ToArray());
		}

		/// <summary>
		/// Six fixed columns take ordinals 0 to 5. The merged custom list is built inside the lock
		/// and appended from ordinal 6, so two custom specs get ordinals 6 and 7.
		/// </summary>
		private ColumnSet GetTablesViewsSchema()
		{
			lock (SchemaLock)
			{
				if (tablesViewsSchema == null)
				{
					// define the schema of "sys_tablesviews"
					tablesViewsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					tablesViewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tablesviews", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesViewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tablesviews", "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesViewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tablesviews", "TableName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesViewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tablesviews", "TableType", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesViewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tablesviews", "Description", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesViewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tablesviews", "IsUpdateable", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					// extended properties for both tables and views.
					customTablesViews = GetCustomTablesViews(); // It already synchronized.
					if (!(customTablesViews == null))
					{
						foreach (ExtraColumnSpec spec in customTablesViews)
						{
							tablesViewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tablesviews", spec.OutputName, "255", ord++, "string", false, true, null, "", "", "", false, null, false));
						}
					}
				}
			}
			return new ColumnSet(tablesViewsSchema.ToArray());
		}

		/// <summary>
		/// The custom table columns are parsed inside the lock before being appended after the five
		/// fixed columns, starting at ordinal 5. Description is the only entry here that passes
		/// true instead of null.
		/// </summary>
		private ColumnSet GetTablesSchema()
		{
			lock (SchemaLock)
			{
				if (tablesSchema == null)
				{
					// define the schema of "sys_tables"
					tablesSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					tablesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tables", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tables", "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tables", "TableName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tables", "TableType", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					tablesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tables", "Description", "512", ord++, "string", false, true, "true", "", "", "", false, null, false));
					EnsureCustomTables();
					if (!(customTables == null))
					{
						foreach (ExtraColumnSpec spec in customTables)
						{
							tablesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_tables", spec.OutputName, "255", ord++, "string", false, true, null, "", "", "", false, null, false));
						}
					}
				}
			}
			return new ColumnSet(tablesSchema.ToArray());
		}

		/// <summary>
		/// Same shape as the tables layout with IsUpdateable added. The custom view columns
		/// therefore start at ordinal 6.
		/// </summary>
		private ColumnSet GetViewsSchema()
		{
			lock (SchemaLock)
			{
				if (viewsSchema == null)
				{
					// define the schema of "sys_views"
					viewsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					viewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_views", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					viewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_views", "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					viewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_views", "TableName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					viewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_views", "TableType", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					viewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_views", "Description", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					viewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_views", "IsUpdateable", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					EnsureCustomViews();
					if (!(customViews == null))
					{
						foreach (ExtraColumnSpec spec in customViews)
						{
							viewsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_views", spec.OutputName, "255", ord++, "string", false, true, null, "", "", "", false, null, false));
						}
					}
				}
			}
			return new ColumnSet(viewsSchema.ToArray());
		}

		/// <summary>
		/// Declares eight columns, but GetInformation fills only Version, Datasource, NodeId,
		/// Location and Environment.
		/// </summary>
		private ColumnSet GetInformationSchema()
		{
			lock (SchemaLock)
			{
				if (informationSchema == null)
				{
					informationSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					// define the schema of "sys_information"
					var ord = 0;
					informationSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_information", "Product", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					informationSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_information", "Version", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					informationSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_information", "Datasource", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					informationSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_information", "NodeId", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					informationSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_information", "HelpURL", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					informationSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_information", "License", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					informationSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_information", "Location", "3", ord++, "string", false, true, null, "", "", "", false, null, false));
					informationSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_information", "Environment", "3", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(informationSchema.ToArray());
		}

		/// <summary>
		/// The custom table columns must be parsed before AddColumnSchema appends them, which is
		/// why EnsureCustomTableColumns is called first.
		/// </summary>
		private ColumnSet GetTableColumnsSchema()
		{
			lock (SchemaLock)
			{
				if (tableColumnsSchema == null)
				{
					// define the schema of "sys_tablecolumns"
					tableColumnsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					EnsureCustomTableColumns();
					AddColumnSchema(tableColumnsSchema, "EvdeFen", "ApacheHBase", "sys_tablecolumns", customTableColumns);
				}
			}
			return new ColumnSet(tableColumnsSchema.ToArray());
		}

		private ColumnSet GetViewColumnsSchema()
		{
			lock (SchemaLock)
			{
				if (viewColumnsSchema == null)
				{
					// define the schema of "sys_viewcolumns"
					viewColumnsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					EnsureCustomViewColumns();
					AddColumnSchema(viewColumnsSchema, "EvdeFen", "ApacheHBase", "sys_viewcolumns", customViewColumns);
				}
			}
			return new ColumnSet(viewColumnsSchema.ToArray());
		}

		/// <summary>
		/// Adds seventeen fixed columns with ordinals 0 to 16, then IsPseudoColumn at 17 with its
		/// valid-value map. Custom extra columns follow from ordinal 18.
		/// </summary>
		private static void AddColumnSchema(RowBatch<EvdeFen.Sql.ColumnInfo> myColumns, String catalogName, String schemaName, String tableName, RowBatch<ExtraColumnSpec> extendedPropertiesArray)
		{
			var ord = 0;
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "TableName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "ColumnName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "DataType", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "DataTypeName", "32", ord++, "string", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "Length", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "NumericScale", "5", ord++, "int", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "IsNullable", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "Description", "1024", ord++, "string", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "Ordinal", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "IsAutoIncrement", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "IsGeneratedColumn", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "IsReadOnly", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "IsKey", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "NumericPrecision", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "IsHidden", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));

			// The map lists true as the value IsPseudoColumn accepts, and it is passed only on
			// this column.
			ColumnMap validValueMap = new ColumnMap();
			validValueMap.Put("IsPseudoColumn", "true");
			myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, "IsPseudoColumn", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false, false, null, validValueMap));

			if (!(extendedPropertiesArray == null))
			{
				foreach (ExtraColumnSpec spec in extendedPropertiesArray)
				{
					myColumns.Add(MetadataColumnFactory.CreateColumn(catalogName, schemaName, tableName, spec.OutputName, "255", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
		}

		private ColumnSet GetIdentitySchema()
		{
			lock (SchemaLock)
			{
				if (identitySchema == null)
				{
					// define the schema of "sys_identity"
					identitySchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					identitySchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_identity", "Id", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					identitySchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_identity", "Batch", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					identitySchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_identity", "Operation", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					identitySchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_identity", "Message", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(identitySchema.ToArray());
		}

		private ColumnSet GetIndexesSchema()
		{
			lock (SchemaLock)
			{
				if (indexesSchema == null)
				{
					// define the schema of "sys_indexes"
					indexesSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "TableName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "IndexName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "ColumnName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "IsUnique", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "IsPrimary", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "Type", "12", ord++, "short", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "SortOrder", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					indexesSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_indexes", "OrdinalPosition", "12", ord++, "short", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(indexesSchema.ToArray());
		}

		private ColumnSet GetProceduresSchema()
		{
			lock (SchemaLock)
			{
				if (proceduresSchema == null)
				{
					// define the schema of "sys_procedures"
					proceduresSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					proceduresSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedures", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					proceduresSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedures", "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					proceduresSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedures", "ProcedureName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					proceduresSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedures", "Description", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					proceduresSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedures", "ProcedureType", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(proceduresSchema.ToArray());
		}

		private ColumnSet GetProcedureParametersSchema()
		{
			lock (SchemaLock)
			{
				if (procedureParametersSchema == null)
				{
					// define the schema of "sys_procedureparameters"
					procedureParametersSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "ProcedureName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "ColumnName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "Direction", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "DataType", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "DataTypeName", "32", ord++, "string", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "NumericPrecision", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "Length", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "NumbericScale", "5", ord++, "int", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "IsNullable", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "IsRequired", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "Description", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					procedureParametersSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_procedureparameters", "Ordinal", "12", ord++, "int", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(procedureParametersSchema.ToArray());
		}

		/// <summary>
		/// Twelve columns that match what GetColumnRows writes in its key and foreign-key modes.
		/// </summary>
		private ColumnSet GetKeyColumnsSchema()
		{
			lock (SchemaLock)
			{
				if (keyColumnsSchema == null)
				{
					// define columns for keycolumns.
					keyColumnsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "CatalogName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "SchemaName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "TableName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "ColumnName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "IsKey", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "IsForeignKey", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "PrimaryKeyName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "ForeignKeyName", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "ReferencedCatalogName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "ReferencedSchemaName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "ReferencedTableName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
					keyColumnsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_keycolumns", "ReferencedColumnName", "512", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(keyColumnsSchema.ToArray());
		}

		private ColumnSet GetConnectionPropsSchema()
		{
			lock (SchemaLock)
			{
				if (connectionPropsSchema == null)
				{
					// define columns for connection props.
					connectionPropsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "Name", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "ShortDescription", "2000", ord++, "string", false, true, null, "", "", "", false, null, false));
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "Type", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "Values", "2000", ord++, "string", false, true, null, "", "", "", false, null, false));
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "Default", "2000", ord++, "string", false, true, null, "", "", "", false, null, false));
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "Category", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "Required", "3", ord++, "boolean", false, true, null, "", "", "", false, null, false));
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "Value", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					connectionPropsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_connection_props", "IsSessionProperty", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(connectionPropsSchema.ToArray());
		}

		private ColumnSet GetSqlInfoSchema()
		{
			lock (SchemaLock)
			{
				if (sqlInfoSchema == null)
				{
					// define columns for sql info.
					sqlInfoSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					sqlInfoSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_sqlinfo", "NAME", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					sqlInfoSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_sqlinfo", "VALUE", "2000", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(sqlInfoSchema.ToArray());
		}

		/// <summary>
		/// Id and Sql are declared here, but the ConnectionId that ToQueryStatsRow writes has no
		/// column of its own.
		/// </summary>
		private ColumnSet GetQueryStatsSchema()
		{
			lock (SchemaLock)
			{
				if (queryStatsSchema == null)
				{
					// define columns for query stats.
					queryStatsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					queryStatsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_querystats", "Id", "255", ord++, "string", true, true, null, "", "", "", false, null, false));
					queryStatsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_querystats", "Sql", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					queryStatsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_querystats", "StartTime", "255", ord++, "timestamp", false, true, null, "", "", "", false, null, false));
					queryStatsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_querystats", "IsRunning", "3", ord++, "boolean", false, false, null, "", "", "", false, null, false));
					queryStatsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_querystats", "AffectedRows", "255", ord++, "long", false, false, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(queryStatsSchema.ToArray());
		}

		private ColumnSet GetSyncStatusSchema()
		{
			lock (SchemaLock)
			{
				if (syncStatusSchema == null)
				{
					// define columns for sync status.
					syncStatusSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "Source", "4000", ord++, "string", false, true, null, "", "", "", false, null, false));
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "Destination", "4000", ord++, "string", false, true, null, "", "", "", false, null, false));
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "Query", "4000", ord++, "string", false, true, null, "", "", "", false, null, false));
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "LastModTime", "255", ord++, "timestamp", false, true, null, "", "", "", false, null, false));
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "LastRunTime", "255", ord++, "timestamp", false, true, null, "", "", "", false, null, false));
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "Status", "255", ord++, "string", false, false, null, "", "", "", false, null, false));
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "Info", "255", ord++, "string", false, false, null, "", "", "", false, null, false));
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "AffectedRows", "255", ord++, "long", false, false, null, "", "", "", false, null, false));
					syncStatusSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_syncstatus", "Other", "4000", ord++, "string", true, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(syncStatusSchema.ToArray());
		}

		private ColumnSet GetOptionsSchema()
		{
			lock (SchemaLock)
			{
				if (optionsSchema == null)
				{
					// define columns for options.
					optionsSchema = new RowBatch<EvdeFen.Sql.ColumnInfo>();
					var ord = 0;
					optionsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_options", "Name", "255", ord++, "string", false, true, null, "", "", "", false, null, false));
					optionsSchema.Add(MetadataColumnFactory.CreateColumn("EvdeFen", "ApacheHBase", "sys_options", "Value", "2000", ord++, "string", false, true, null, "", "", "", false, null, false));
				}
			}
			return new ColumnSet(optionsSchema.ToArray());
		}
		/// <summary>
		/// Reads a string-array option where each entry has the form name = key, and turns it into
		/// an ExtraColumnSpec list. An entry Owner = OwnerKey gives OutputName Owner and ExtraKey
		/// OwnerKey. An unset option gives an empty list.
		/// </summary>
		private static RowBatch<ExtraColumnSpec> ParseCustomColumns(EvdeFen.Sql.DbOptions ast)
		{
			var getStr_ = ApacheHBaseRegistry.DbOptions.GetConfigAsStringArray(ast);
			if (getStr_ == null)
			{
				return new RowBatch<ExtraColumnSpec>();
			}
			var out1 = new RowBatch<ExtraColumnSpec>();
			foreach (String str_ in getStr_)
			{
				EvdeFen.Sql.SqlTokenizer st_ = new EvdeFen.Sql.SqlTokenizer(str_);
				try
				{
					var colisr = st_.NextToken().Value;
					st_.EnsureNextToken("=");
					var value = st_.NextToken().Value;
					// Anything after the key makes the entry invalid. Entries with an empty name
					// or key are dropped without an error.
					if (!(st_.EOF()))
					{
						throw new HBaseException("ParseReference", MessageFormatter.Format("CustomizedSysTableOrViewColumns value is invalid.", new object[0]));
					}
					if (!(ValueHelper.IsEmpty(colisr) || ValueHelper.IsEmpty(value)))
					{
						out1.Add(new ExtraColumnSpec(colisr, value));
					}
				}
				catch (Exception ex)
				{
					// Every failure, including the invalid-value error thrown just above, is
					// rethrown as an HBaseException with an empty code and the original message.
					throw new HBaseException("", ValueHelper.GetMessage(ex));
				}
			}
			return out1;
		}

		/// <summary>
		/// Keeps the rows whose columnName value matches name. LIKE uses PatternMatcher and = uses
		/// StringHelper.EqualsIgnoreCase. Any other operator, or a null column value, drops the row.
		/// </summary>
		private static RowBatch<RowBuilder> FilterRows(String columnName, String value, String name, RowBatch<RowBuilder> conns)
		{
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			foreach (RowBuilder conn in conns)
			{
				var con = conn.GetProperty(columnName);
				if (!(con == null))
				{
					bool result_ = false;
					if (StringHelper.EqualsIgnoreCase(value, "LIKE"))
					{
						result_ = PatternMatcher.IsMatch(con, ValueHelper.LikeToRegex(name));
					}
					else
					{
						if (value.Equals("="))
						{
							result_ = StringHelper.EqualsIgnoreCase(con, name);
						}
					}
					if (result_)
					{
						out1.Add(conn);
					}
				}
			}
			return out1;
		}

		/// <summary>
		/// Builds the full capability list, then filters it only when the condition is a single
		/// criterion with a column on the left, an operator and a right side. Compound conditions
		/// return every row unfiltered.
		/// </summary>
		private static RowBatch<RowBuilder> GetSqlInfo(EvdeFen.Sql.SqlConditionNode node, HBaseConnection conn)
		{
			RowBatch<RowBuilder> fixedAttributes = BuildSqlInfo(conn);
			if (node is EvdeFen.Sql.SqlCriteria)
			{
				var crit = (EvdeFen.Sql.SqlCriteria)node;
				if (!(!(crit.GetLeft() is EvdeFen.Sql.SqlGeneralColumn) || (crit.GetOperatorAsString() == null) || (crit.GetRight() == null)))
				{
					try
					{
						return FilterRows(crit.GetResolvedLeftName(), crit.GetOperatorAsString(), crit.GetRight().Evaluate().GetValueAsString(null), fixedAttributes);
					}
					catch (Exception ex)
					{
						throw new HBaseException("", ValueHelper.GetMessage(ex));
					}
				}
			}
			return fixedAttributes;
		}

		/// <summary>
		/// Same filtering rule as GetSqlInfo, applied to the option rows.
		/// </summary>
		private static RowBatch<RowBuilder> GetOptions(EvdeFen.Sql.SqlConditionNode node)
		{
			RowBatch<RowBuilder> out2 = BuildOptions();
			if (node is EvdeFen.Sql.SqlCriteria)
			{
				var crit = (EvdeFen.Sql.SqlCriteria)node;
				if (!(!(crit.GetLeft() is EvdeFen.Sql.SqlGeneralColumn) || (crit.GetOperatorAsString() == null) || (crit.GetRight() == null)))
				{
					try
					{
						return FilterRows(crit.GetResolvedLeftName(), crit.GetOperatorAsString(), crit.GetRight().Evaluate().GetValueAsString(null), out2);
					}
					catch (Exception ex)
					{
						throw new HBaseException("", ValueHelper.GetMessage(ex));
					}
				}
			}
			return out2;
		}

		/// <summary>
		/// Returns a single row. Product, HelpURL and License are left unset, and Location is the
		/// path of this assembly.
		/// </summary>
		private RowBatch<RowBuilder> GetInformation()
		{
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			RowBuilder m = new RowBuilder();
			m.SetProperty("Version", "18.0.6883.0");
			m.SetProperty("Datasource", ProviderDefinitions.ProviderName);
			m.SetProperty("NodeId", NodeIdentifier.GetNodeId());
			m.SetProperty("Location", Assembly.GetExecutingAssembly().Location);
			m.SetProperty("Environment", System.Environment.Version.ToString());
			out1.Add(m);
			return out1;
		}
		/// <summary>
		/// Builds name/value rows from provider keywords and registry options. Most entries use
		/// fixed text chosen by IsSupported, while others copy the configured option or its
		/// default.
		/// </summary>
		private static RowBatch<RowBuilder> BuildSqlInfo(HBaseConnection conn)
		{
			RowBatch<RowBuilder> out1 = new RowBatch<RowBuilder>();
			out1.Add(CreateSqlInfoRow("AGGREGATE_FUNCTIONS", (IsSupported("aggs")) ? ("AVG, COUNT, MAX, MIN, SUM, DISTINCT") : ("")));
			out1.Add(CreateSqlInfoRow("COUNT", (IsSupported("count")) ? ("YES") : ("NO")));
			out1.Add(CreateSqlInfoRow("IDENTIFIER_QUOTE_OPEN_CHAR", ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.IdentifierOpenQuote, "[")));
			out1.Add(CreateSqlInfoRow("IDENTIFIER_QUOTE_CLOSE_CHAR", ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.IdentifierCloseQuote, "]")));
			var oper = new XmlBuilder();
			var suops = GetOperators();
			if (!(suops == null))
			{
				foreach (var op in suops)
				{
					if (oper.Length() > 0)
					{
						oper.Append(", ");
					}
					oper.Append(op);
				}
			}
			out1.Add(CreateSqlInfoRow("SUPPORTED_OPERATORS", oper.ToString()));
			// GROUP_BY is NO unless groupby is supported. With groupby but no groupbynorelation
			// and with groupbycollate, the value is EQUALS_SELECT, SQL_GB_COLLATE.
			var str_ = "NO";
			if (IsSupported("groupby"))
			{
				str_ = "";
				if (IsSupported("groupbynorelation"))
				{
					str_ = "NO_RELATION";
				}
				else
				{
					str_ = "EQUALS_SELECT";
				}
				if (IsSupported("groupbycollate"))
				{
					str_ += ", SQL_GB_COLLATE";
				}
			}
			out1.Add(CreateSqlInfoRow("GROUP_BY", str_));
			var joinCapabilities = "";
			// When both join keywords are supported, joins wins and gives the shorter list.
			// OJ_CAPABILITIES and OUTER_JOINS say NO only when neither keyword is supported.
			if (IsSupported("joins"))
			{
				joinCapabilities = "LEFT, RIGHT, FULL, INNER";
			}
			else
			{
				if (IsSupported("joinsfull"))
				{
					joinCapabilities = "NESTED, LEFT, RIGHT, INNER, NOT_ORDERED, ALL_COMPARISON_OPS";
				}
			}
			out1.Add(CreateSqlInfoRow("OJ_CAPABILITIES", (IsSupported("joins") || IsSupported("joinsfull")) ? ((joinCapabilities)) : ("NO")));
			out1.Add(CreateSqlInfoRow("OUTER_JOINS", (IsSupported("joins") || IsSupported("joinsfull")) ? ("YES") : ("NO")));
			var subqueryCapabilities = "";
			// Subqueries follow the same precedence: subqueries is checked before subqueriesfull.
			if (IsSupported("subqueries"))
			{
				subqueryCapabilities = "COMPARISON, EXISTS, IN";
			}
			else
			{
				if (IsSupported("subqueriesfull"))
				{
					subqueryCapabilities = "COMPARISON, EXISTS, IN, CORRELATED_SUBQUERIES, QUANTIFIED";
				}
			}
			out1.Add(CreateSqlInfoRow("SUBQUERIES", (IsSupported("subqueries") || IsSupported("subqueriesfull")) ? ((subqueryCapabilities)) : ("NO")));
			out1.Add(CreateSqlInfoRow("STRING_FUNCTIONS", GetStringFunctions()));
			out1.Add(CreateSqlInfoRow("NUMERIC_FUNCTIONS", GetNumericFunctions()));
			out1.Add(CreateSqlInfoRow("TIMEDATE_FUNCTIONS", GetTimeDateFunctions()));
			out1.Add(CreateSqlInfoRow("REPLICATION_SKIP_TABLES", ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.ReplicationSkipTables, null)));
			out1.Add(CreateSqlInfoRow("REPLICATION_TIMECHECK_COLUMNS", ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.ReplicationTimeCheckColumns, null)));
			out1.Add(CreateSqlInfoRow("IDENTIFIER_PATTERN", ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.IdentifierPattern, null)));
			out1.Add(CreateSqlInfoRow("DDL_CAPABILITIES", ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.DDLCapabilities, "")));
			out1.Add(CreateSqlInfoRow("DML_CAPABILITIES", ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.DMLCapabilities, null)));
			out1.Add(CreateSqlInfoRow("SUPPORT_TRANSACTION", ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportTransaction, false) ? ("YES") : ("NO")));
			var localObject = ApacheHBaseRegistry.DbOptions.GetConfigAsObject(EvdeFen.Sql.DbOptions.Dialect);
			// A DIALECT row is added only when the option is set and is not a Dialect object, in
			// which case it is cast to a string.
			if (!((localObject == null) || (localObject is EvdeFen.Sql.Dialect)))
			{
				out1.Add(CreateSqlInfoRow("DIALECT", (string)localObject));
			}
			out1.Add(CreateSqlInfoRow("KEY_PROPERTIES", ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.KeyProperties, null)));
			out1.Add(CreateSqlInfoRow("SUPPORTS_MULTIPLE_SCHEMAS", ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleSchemas, false) ? ("YES") : ("NO")));
			out1.Add(CreateSqlInfoRow("SUPPORTS_MULTIPLE_CATALOGS", ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleCatalogs, false) ? ("YES") : ("NO")));
			out1.Add(CreateSqlInfoRow("DATASYNCVERSION", ProviderDefinitions.GetDataSyncCategory("DataSyncVer")));
			out1.Add(CreateSqlInfoRow("DATASYNCCATEGORY", ProviderDefinitions.GetDataSyncCategory("DataSyncCat")));
			out1.Add(CreateSqlInfoRow("SUPPORTSENHANCEDSQL", (HasNativeDataAccess(conn)) ? ("true") : ("false")));
			return out1;
		}

		/// <summary>
		/// Walks every DbOptions value and writes a row for each one that is set. Strings, booleans
		/// and integers use ToString, so a boolean shows as True or False. String arrays are joined
		/// with commas, and values of other types are skipped.
		/// </summary>
		private static RowBatch<RowBuilder> BuildOptions()
		{
			var hashArray = new RowBatch<RowBuilder>();
			var values = Enum.GetValues(typeof(EvdeFen.Sql.DbOptions));
			if (!(values == null))
			{
				for (int i = 0; i < values.Length; i++)
				{
					var key = (EvdeFen.Sql.DbOptions)values.GetValue(i);
					var val = ApacheHBaseRegistry.DbOptions.GetConfigAsObject(key);
					if (!(val == null))
					{
						if ((val is String) || (val is bool) || (val is int))
						{
							hashArray.Add(CreateOptionRow(Enum.GetName(typeof(EvdeFen.Sql.DbOptions), key), val.ToString()));
						}
						else
						{
							if (val is String[])
							{
								var buf = new XmlBuilder();
								var tokens = (String[])val;
								for (int j = 0; j < tokens.Length; j++)
								{
									if (j != 0)
									{
										buf.Append(",");
									}
									buf.Append(tokens[j]);
								}
								hashArray.Add(CreateOptionRow(Enum.GetName(typeof(EvdeFen.Sql.DbOptions), key), buf.ToString()));
							}
						}
					}
				}
			}
			return hashArray;
		}

		/// <summary>
		/// Follows the data-access chain from the connection's CreateDataAccess call through GetNext,
		/// looking for a NativeDataAccess node. Reaching null, or an exception from GetNext, ends the
		/// walk with false.
		/// </summary>
		private static bool HasNativeDataAccess(HBaseConnection conn)
		{
			bool result = false;
			var node = conn.CreateDataAccess();
			while (!(node == null))
			{
				if (node is NativeDataAccess)
				{
					result = true;
					break;
				}
				try
				{
					node = node.GetNext();
				}
				catch (Exception)
				{
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// A configured list is split on commas, and each token is trimmed and upper-cased, so left
		/// and concat become LEFT and CONCAT. With no configured value a fixed default list is
		/// returned.
		/// </summary>
		private static String GetStringFunctions()
		{
			var cga = ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.StringFunctions);
			String ret;
			if (!(ValueHelper.IsEmpty(cga)))
			{
				var add = new XmlBuilder();
				var tokens = ValueHelper.Split(cga, false, ",");
				for (int i = 0; i < tokens.Length; i++)
				{
					var key = tokens[i];
					var t = key.Trim();
					if (add.Length() > 0)
					{
						add.Append(",");
					}
					add.Append(t.ToUpper());
				}
				ret = add.ToString();
			}
			else
			{
				ret = "ASCII,CHAR,CONCAT,LEFT,LTRIM,REPLACE,RIGHT,RTRIM,SOUNDEX,SPACE,SUBSTRING";
			}

			return ret;
		}

		/// <summary>
		/// Same normalisation as for the string functions, with a fixed numeric function list as
		/// the default.
		/// </summary>
		private static String GetNumericFunctions()
		{
			var cga = ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.NumericFunctions);
			String ret;
			if (!(ValueHelper.IsEmpty(cga)))
			{
				var add = new XmlBuilder();
				var tokens = ValueHelper.Split(cga, false, ",");
				for (int i = 0; i < tokens.Length; i++)
				{
					var key = tokens[i];
					var t = key.Trim();
					if (add.Length() > 0)
					{
						add.Append(",");
					}
					add.Append(t.ToUpper());
				}
				ret = add.ToString();
			}
			else
			{
				ret = "ABS,ACOS,ASIN,ATAN,CEILING,COS,COT,DEGREES,EXP,FLOOR,LOG,LOG10,PI,POWER,RADIANS,RAND,ROUND,SIGN,SIN,SQRT,TAN";
			}

			return ret;
		}

		/// <summary>
		/// Same normalisation again, with four date and time functions as the default.
		/// </summary>
		private static String GetTimeDateFunctions()
		{
			var cga = ApacheHBaseRegistry.DbOptions.GetConfigAsString(EvdeFen.Sql.DbOptions.TimeDateFunctions);
			String ret;
			if (!(ValueHelper.IsEmpty(cga)))
			{
				var add = new XmlBuilder();
				var tokens = ValueHelper.Split(cga, false, ",");
				for (int i = 0; i < tokens.Length; i++)
				{
					var key = tokens[i];
					var t = key.Trim();
					if (add.Length() > 0)
					{
						add.Append(",");
					}
					add.Append(t.ToUpper());
				}
				ret = add.ToString();
			}
			else
			{
				ret = "CURRENT_DATE,CURRENT_TIMESTAMP,MONTH,YEAR";
			}

			return ret;
		}

		/// <summary>
		/// Uses upper-case NAME and VALUE to match the sys_sqlinfo layout, while option rows use
		/// Name and Value.
		/// </summary>
		private static RowBuilder CreateSqlInfoRow(String key, String val)
		{
			RowBuilder mapping = new RowBuilder();
			mapping.SetProperty("NAME", key);
			mapping.SetProperty("VALUE", val);
			return mapping;
		}

		private static RowBuilder CreateOptionRow(String key, String val)
		{
			RowBuilder mapping = new RowBuilder();
			mapping.SetProperty("Name", key);
			mapping.SetProperty("Value", val);
			return mapping;
		}

		private static bool IsSupported(String key)
		{
			return ProviderDefinitions.IsSupportedKeyword(key);
		}
		/// <summary>
		/// An empty type falls back to the table's own type. VIEW sets the default to false and any
		/// other type to true, and the table's IsUpdateable extra info is passed to
		/// ValueHelper.ToBool along with that default.
		/// </summary>
		private static String IsUpdateable(EvdeFen.Sql.TableInfo t, String ttype)
		{
			if (ValueHelper.IsEmpty(ttype))
			{
				ttype = t.GetTableType();
			}
			bool defValue;
			if (StringHelper.EqualsIgnoreCase("VIEW", ttype))
			{
				defValue = false;
			}
			else
			{
				defValue = true;
			}
			return (ValueHelper.ToBool(t.GetExtraInfo("IsUpdateable"), defValue)) ? ("true") : ("false");
		}

		private static String[] GetOperators()
		{
			return ProviderDefinitions.GetOperators();
		}

		/// <summary>
		/// Writes FK, the optional catalog and schema of the column, the table, the column, REF,
		/// the optional referenced catalog and schema, the referenced table and the referenced
		/// column, with an underscore before each piece after FK. Catalog and schema pieces appear
		/// only when the matching multiple-catalog or multiple-schema option is on and the name is
		/// not empty.
		/// </summary>
		private static String BuildForeignKeyName(EvdeFen.Sql.ColumnInfo cinfo, String refCat, String refSch, String refTable, String refCol)
		{
			var buf = new XmlBuilder();
			buf.Append("FK");
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleCatalogs, false) && !(ValueHelper.IsEmpty(cinfo.GetCatalogName())))
			{
				buf.Append("_").Append(cinfo.GetCatalogName());
			}
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleSchemas, false) && !(ValueHelper.IsEmpty(cinfo.GetSchemaName())))
			{
				buf.Append("_").Append(cinfo.GetSchemaName());
			}
			buf.Append("_").Append(cinfo.GetTableName()).Append("_").Append(cinfo.GetColumnName()).Append("_REF");
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleCatalogs, false) && !(ValueHelper.IsEmpty(refCat)))
			{
				buf.Append("_").Append(refCat);
			}
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleSchemas, false) && !(ValueHelper.IsEmpty(refSch)))
			{
				buf.Append("_").Append(refSch);
			}
			buf.Append("_").Append(refTable).Append("_").Append(refCol);
			return buf.ToString();
		}

		/// <summary>
		/// Same rules as the foreign-key name, starting with PK and using only the referenced
		/// parts.
		/// </summary>
		private static String BuildPrimaryKeyName(String cat, String sch, String table, String col)
		{
			var buf = new XmlBuilder();
			buf.Append("PK");
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleCatalogs, false) && !(ValueHelper.IsEmpty(cat)))
			{
				buf.Append("_").Append(cat);
			}
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleSchemas, false) && !(ValueHelper.IsEmpty(sch)))
			{
				buf.Append("_").Append(sch);
			}
			buf.Append("_").Append(table).Append("_").Append(col);
			return buf.ToString();
		}

		/// <summary>
		/// Lists the custom table columns first, then adds each view column whose OutputName is not
		/// already present, so a name shared by both appears once.
		/// </summary>
		private static RowBatch<ExtraColumnSpec> GetCustomTablesViews()
		{
			EnsureCustomTables();
			EnsureCustomViews();
			RowBatch<ExtraColumnSpec> outlist = new RowBatch<ExtraColumnSpec>();
			foreach (var pair_s in customTables)
			{
				outlist.Add(pair_s);
			}
			foreach (var pair_s in customViews)
			{
				var has = false;
				foreach (var pair_x in outlist)
				{
					if (pair_x.Matches(pair_s))
					{
						has = true;
						break;
					}
				}
				// avoid duplication
				if (!has)
				{
					outlist.Add(pair_s);
				}
			}
			return outlist;
		}

		/// <summary>
		/// Parses the option at most once. After that the static list is reused for the rest of the
		/// process, even when it is empty.
		/// </summary>
		private static void EnsureCustomTables()
		{
			if (customTables == null)
			{
				customTables = ParseCustomColumns(EvdeFen.Sql.DbOptions.CustomizedSysTables);
			}
		}

		private static void EnsureCustomViews()
		{
			if (customViews == null)
			{
				customViews = ParseCustomColumns(EvdeFen.Sql.DbOptions.CustomizedSysViews);
			}
		}

		private static void EnsureCustomTableColumns()
		{
			if (customTableColumns == null)
			{
				customTableColumns = ParseCustomColumns(EvdeFen.Sql.DbOptions.CustomizedSysTableColumns);
			}
		}

		private static void EnsureCustomViewColumns()
		{
			if (customViewColumns == null)
			{
				customViewColumns = ParseCustomColumns(EvdeFen.Sql.DbOptions.CustomizedSysViewColumns);
			}
		}

		/// <summary>
		/// A plain lookup: the column name is searched for in the WHERE clause with isPseudo set to
		/// false.
		/// </summary>
		private String GetCriteriaValue(EvdeFen.Sql.SqlQueryStatement stmt, String name, EvdeFen.Sql.QueryParameterCollection paramCollection)
		{
			return FindCriteriaValue(stmt, name, paramCollection, false);
		}

		/// <summary>
		/// Resolves select-list aliases first. For SELECT TableName AS T, a lookup of TableName is
		/// tried as TableName and then, if nothing is found, as T.
		/// </summary>
		private String FindCriteriaValue(EvdeFen.Sql.SqlQueryStatement stmt, String name, EvdeFen.Sql.QueryParameterCollection paramCollection, bool isPseudo)
		{
			String realName = name;
			String alias = name;
			foreach (EvdeFen.Sql.SqlColumn column in stmt.GetColumns())
			{
				if (StringHelper.EqualsIgnoreCase(name, column.GetAlias()) || StringHelper.EqualsIgnoreCase(name, column.GetColumnName()))
				{
					realName = column.GetColumnName();
					alias = column.GetAlias();
					break;
				}
			}
			var data = this.EvaluateCriteriaValue(stmt, realName, paramCollection, isPseudo);
			if (data == null && !(StringHelper.EqualsIgnoreCase(realName, alias)))
			{
				return this.EvaluateCriteriaValue(stmt, alias, paramCollection, isPseudo);
			}
			else
			{
				return data;
			}
		}

		/// <summary>
		/// Finds the expression tied to val in the WHERE clause. A query parameter is resolved from
		/// the collection, and a missing parameter throws with code 400. A literal is evaluated,
		/// and SQL NULL becomes null.
		/// </summary>
		private String EvaluateCriteriaValue(EvdeFen.Sql.SqlQueryStatement stmt, String val, EvdeFen.Sql.QueryParameterCollection paramCollection, bool isPseudo)
		{
			EvdeFen.Sql.SqlExpression lhs = ConnectionConfigurer.GetComparedValue(stmt.GetCriteria(), val, isPseudo);
			if (lhs == null)
			{
				return null;
			}
			else
			{
				if (SqlExpressionParser.IsParameter(lhs))
				{
					var parameter = ConnectionConfigurer.FindParameter(paramCollection, ((EvdeFen.Sql.SqlValueExpression)lhs).GetParameterName());
					if (parameter == null)
					{
						throw ErrorFactory.Create(400, MessageFormatter.Format("Parameter {0} was not found in the parameter collection.", new Object[] { ((EvdeFen.Sql.SqlValueExpression)lhs).GetParameterName() }));
					}
					else
					{
						return parameter.GetValueAsString();
					}
				}
				else
				{
					EvdeFen.Sql.SqlValue value = lhs.Evaluate();
					if (value.GetValueType() == EvdeFen.Sql.SqlValueType.NULL)
					{
						return null;
					}
					else
					{
						return value.GetValueAsString(null);
					}
				}
			}
		}
		/// <summary>
		/// When multiple catalogs are supported and no catalog was given, the connection must
		/// report a non-empty catalog name, or an HBaseException is thrown.
		/// </summary>
		private void CheckCatalog(String catalogName)
		{
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleCatalogs) && (catalogName == null))
			{
				catalogName = hbaseConnection.GetCatalogName();
				if (ValueHelper.IsEmpty(catalogName))
				{
					throw new HBaseException("CoreException", "Unable to get catalog.");
				}
			}
		}
		/// <summary>
		/// The same check applied to schemas, using the multiple-schemas option and the
		/// connection's schema name.
		/// </summary>
		private void CheckSchema(String schemaName)
		{
			if (ApacheHBaseRegistry.DbOptions.GetConfigAsBoolean(EvdeFen.Sql.DbOptions.SupportsMultipleSchemas) && (schemaName == null))
			{
				schemaName = hbaseConnection.GetSchemaName();
				if (ValueHelper.IsEmpty(schemaName))
				{
					throw new HBaseException("CoreException", "Unable to get schema.");
				}
			}
		}
		private HBaseConnection hbaseConnection;
		/// <summary>
		/// Set by ExecuteQuery from the WHERE clause and read by the row builders. The latest
		/// query's values stay here until the next call.
		/// </summary>
		private String schemaFilter;
		private String tableFilter;
		private String columnFilter;
		/// <summary>
		/// Holds the raw ProcedureName criterion, set only by the sys_procedures and
		/// sys_procedureparameters branches. Otherwise it keeps its previous value.
		/// </summary>
		private String procedureFilter;
		/// <summary>
		/// The search starts from the parent, never from this node. It returns null when no
		/// ancestor is a QueryRoot.
		/// </summary>
		private QueryRoot GetQueryRoot()
		{
			EvdeFen.Sql.IDataNode result = this;
			do
			{
				result = result.GetParent();
			}
			while (!((result == null)) && (!((result is QueryRoot))));
			return (QueryRoot)result;
		}
		/// <summary>
		/// One lock for every static layout, so building one layout blocks the others until it is
		/// done.
		/// </summary>
		private static object SchemaLock = new object();
		private static RowBatch<EvdeFen.Sql.ColumnInfo> catalogsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> schemasSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> tablesViewsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> tablesSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> viewsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> tableColumnsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> viewColumnsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> proceduresSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> procedureParametersSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> keyColumnsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> connectionPropsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> sqlInfoSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> queryStatsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> syncStatusSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> identitySchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> indexesSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> optionsSchema;
		private static RowBatch<EvdeFen.Sql.ColumnInfo> informationSchema;
		/// <summary>
		/// The custom column lists stay null until first parsed. Once parsed they are never
		/// rebuilt, so later option changes are not picked up.
		/// </summary>
		private static RowBatch<ExtraColumnSpec> customTableColumns;
		private static RowBatch<ExtraColumnSpec> customViewColumns;
		private static RowBatch<ExtraColumnSpec> customTables;
		private static RowBatch<ExtraColumnSpec> customViews;
		private static RowBatch<ExtraColumnSpec> customTablesViews;

		/// <summary>
		/// Pairs the result column name with the key used to read its value from extra info. Two
		/// specs count as equal when their OutputName values pass StringHelper.EqualsIgnoreCase,
		/// whatever their keys.
		/// </summary>
		private sealed class ExtraColumnSpec
		{
			public ExtraColumnSpec(String name, String value)
			{
				ExtraKey = value;
				OutputName = name;
			}

			public bool Matches(MetadataDataAccess.ExtraColumnSpec arg)
			{
				if (StringHelper.EqualsIgnoreCase(OutputName, arg.OutputName))
				{
					return true;
				}
				return false;
			}

			public String OutputName;
			public String ExtraKey;
		}
	}
}
