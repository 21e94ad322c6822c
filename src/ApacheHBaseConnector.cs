/*
 * Defines one sealed SqlBuilder per dialect. Each constructor passes the base a dialect object, or
 * null for SQLite, then installs a Clone() of that dialect's RebuildOptions preset. GetDialect
 * returns a constant inherited from the base.
 */
namespace ApacheHBaseConnector {
    internal sealed class SqLiteSqlBuilder : EvdeFen.Sql.SqlBuilder {
        /// <summary>
        /// Unlike the other two builders, this passes null as the dialect object; only
        /// SetBuildOptions brings in SQLite's settings.
        /// </summary>
        public SqLiteSqlBuilder() : base(null) {
            SetBuildOptions(EvdeFen.Sql.RebuildOptions.SQLite.Clone());
        }
        public override string GetDialect() {
            return DEFAULT_DIALECT;
        }
        /// <summary>
        /// The copy runs the constructor, so it starts from the preset options, not from any
        /// options later changed on this instance.
        /// </summary>
        public override EvdeFen.Sql.SqlBuilder Clone() {
            return new SqLiteSqlBuilder();
        }
    }
    internal sealed class MySqlSqlBuilder : EvdeFen.Sql.SqlBuilder {
        internal static byte[] ScratchBuffer;
        public MySqlSqlBuilder() : base(new EvdeFen.Sql.MySQLDialect()) {
            SetBuildOptions(EvdeFen.Sql.RebuildOptions.MySQL.Clone());
        }
        public override string GetDialect() {
            return MYSQL_DIALECT;
        }
        public override EvdeFen.Sql.SqlBuilder Clone() {
            return new MySqlSqlBuilder();
        }
    }
    internal sealed class OracleSqlBuilder : EvdeFen.Sql.SqlBuilder {
        public OracleSqlBuilder() : base(new EvdeFen.Sql.OracleDialect()) {
            SetBuildOptions(EvdeFen.Sql.RebuildOptions.Oracle.Clone());
        }
        public override string GetDialect() {
            return ORACLE_DIALECT;
        }
        public override EvdeFen.Sql.SqlBuilder Clone() {
            return new OracleSqlBuilder();
        }
    }
}
