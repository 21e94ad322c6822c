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
	}
}
