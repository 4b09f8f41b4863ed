/*
 * Runs parameterized SQL against the JCXT connection string, through the provider factory that its
 * providerName selects. Query and Execute each open a new connection for one call and dispose it
 * when they return. Command turns a flat name/value list into @-prefixed parameters.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace JCXT.DAL
{
    /// <summary>
    /// 数据访问：连接串 JCXT，按其 providerName 取数据提供程序
    /// </summary>
    public class DbHelper
    {
        private static ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["JCXT"];
        /// <summary>
        /// Both fields are resolved when the class is first used, so a missing JCXT entry or an
        /// unknown provider fails in the type initializer, before any SQL runs.
        /// </summary>
        private static DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);

        //args 依次为参数名、参数值
        private static DbCommand Command(DbConnection conn, string sql, object[] args)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // Steps two at a time: ("hpzl", "02", "hphm", "A1") gives @hpzl=02 and @hphm=A1. An
            // odd count throws on args[i + 1].
            for (int i = 0; i < args.Length; i += 2)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "@" + args[i];
                // A null value is sent as DBNull, so a field missing from a request is written as
                // SQL NULL.
                p.Value = args[i + 1] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        private static DbConnection Open()
        {
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = setting.ConnectionString;
            conn.Open();
            return conn;
        }

        public static DataSet Query(string sql, params object[] args)
        {
            DataSet ds = new DataSet();
            using (DbConnection conn = Open())
            {
                DbDataAdapter da = factory.CreateDataAdapter();
                da.SelectCommand = Command(conn, sql, args);
                // The connection is already open, so Fill leaves it open and the using block
                // closes it.
                da.Fill(ds);
            }
            return ds;
        }

        public static int Execute(string sql, params object[] args)
        {
            using (DbConnection conn = Open())
            {
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }
    }
}
