using EvdeFen.Sql;
using System;

namespace ApacheHBaseConnector
{
	class ApacheHBaseRegistry
	{
		public static StringMap<string, Type> CommandTypes = new StringMap<string, Type>();
		public static StringMap<string, Type> CommandTypeCache = null;
		public static DbOptionBuilder DbOptions = new DbOptionBuilder();

		static ApacheHBaseRegistry()
		{
			DbOptions.Config(EvdeFen.Sql.DbOptions.FlexibleSchema, (object)true);
			DbOptions.Config(EvdeFen.Sql.DbOptions.ResultsIncludeSchema, "FullSchema");
			DbOptions.Config(EvdeFen.Sql.DbOptions.QueryEvaluation, new QueryEvaluator());
			DbOptions.Config(EvdeFen.Sql.DbOptions.NormalizationOptions, NormalizationOption.DEFAULT_NORMALIZATIONS);
			DbOptions.Config(EvdeFen.Sql.DbOptions.ExpandAsteriskColumn, (object)true);
			DbOptions.Config(EvdeFen.Sql.DbOptions.IsBulkModeSupport, (object)true);

			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.SYSTABLES", typeof(SysTablesCommand));
			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.SYSTABLECOLUMNS", typeof(SysTableColumnsCommand));
			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.SELECT", typeof(SelectCommand));
			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.DELETE", typeof(DeleteTableOperation));
			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.MODIFY", typeof(ModifyCommand));
			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.DELETETABLE", typeof(DeleteTableSafeOperation));
			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.MODIFYTABLE", typeof(ModifyTableCommand));
			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.TESTCONNECTION", typeof(TestConnectionCommand));
			CommandTypes.Put("MELMETRO.APACHEHBASEADOOPS.DISCONNECT", typeof(CloseConnectionOperation));
		}

		public static IDataAccess CreateDataAccess(DataAccessOptions dataAccessOptions)
		{
			IDataAccess baseDataAccess;
			IDataAccess queryPlanDataAccess;
			IDataAccess nativeDataAccess;
			IDataAccess localQueryParameterDataAccess;
			IDataAccess result;
			if (ReferenceEquals(dataAccessOptions, DataAccessOptions.EnhancedQuery))
			{
				baseDataAccess = new BaseDataAccess(null);
				queryPlanDataAccess = new QueryPlanDataAccess(baseDataAccess);
				nativeDataAccess = new NativeDataAccess(queryPlanDataAccess);
				localQueryParameterDataAccess = new LocalQueryParameterDataAccess(nativeDataAccess);
				result = localQueryParameterDataAccess;
			}
			else
			{
				baseDataAccess = new BaseDataAccess(null);
				queryPlanDataAccess = new QueryPlanDataAccess(baseDataAccess);
				localQueryParameterDataAccess = new LocalQueryParameterDataAccess(queryPlanDataAccess);
				result = localQueryParameterDataAccess;
			}
			return result;
		}

		// The command that runs a statement: SELECT scans, INSERT, UPDATE, UPSERT and DELETE modify
		// rows, CREATE and ALTER TABLE write the schema, DROP TABLE deletes it.
		public static string GetCommandName(SqlCommandInfo command)
		{
			switch (command.GetStatementType())
			{
				case StatementType.SELECT: return "SELECT";
				case StatementType.CREATE:
				case StatementType.ALTER: return "MODIFYTABLE";
				case StatementType.DROP: return "DELETETABLE";
				default: return "MODIFY";
			}
		}

		public static IOperation CreateCommand(string name)
		{
			return (IOperation)Activator.CreateInstance(CommandTypes.Get("MELMETRO.APACHEHBASEADOOPS." + name));
		}

		// A SELECT on a sys_ table is answered by MetadataDataAccess.
		public static bool IsMetadataTable(SqlCommandInfo command)
		{
			string table = command.GetStatement().GetTableName();
			return command.GetSelect() != null && table != null && table.StartsWith("sys_", StringComparison.OrdinalIgnoreCase);
		}

		public static IDataAccess CreateMetadataAccess()
		{
			return new LocalQueryParameterDataAccess(new QueryPlanDataAccess(new MetadataDataAccess()));
		}
	}
}
