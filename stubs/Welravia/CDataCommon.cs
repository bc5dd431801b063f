// Stand-in for the product's framework (Welravia.Library.Utils.CDataCommon), which cannot be had here.
// MariaDB stands in for SQL Server: each SqlCommand runs there through MySqlConnector, and its
// Output/InputOutput values are copied back once the reader is closed, as SQL Server would.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using MySqlConnector;

namespace Welravia.Library.Utils
{
    public static class CDataCommon
    {
        /// <summary>The setting that holds the connection string; by default the local MariaDB socket.</summary>
        public const string ConnectionStringVariable = "PROJECT1047_CONNECTION_STRING";

        private static readonly ConditionalWeakTable<SqlCommand, CConnectionTx> commandTx = new ConditionalWeakTable<SqlCommand, CConnectionTx>();

        public static MySqlConnection OpenConnection()
        {
            var connection = new MySqlConnection(Environment.GetEnvironmentVariable(ConnectionStringVariable)
                ?? "Server=/run/mysqld/mysqld.sock;Protocol=Unix;User ID=root;Database=project1047");
            connection.Open();
            return connection;
        }

        public static SqlCommand GetNewCommand(string name)
        {
            return new SqlCommand(name) { CommandType = CommandType.StoredProcedure };
        }

        /// <summary>A command that runs on cnnTx's connection and transaction.</summary>
        public static SqlCommand GetNewCommand(string name, CConnectionTx cnnTx)
        {
            SqlCommand cmd = GetNewCommand(name);
            commandTx.Add(cmd, cnnTx);
            return cmd;
        }

        public static SqlParameter CreateParameter(string name, object value, SqlDbType type, ParameterDirection direction = ParameterDirection.Input)
        {
            return new SqlParameter(name, type) { Value = value ?? DBNull.Value, Direction = direction };
        }

        public static int ExecuteNonQuery(SqlCommand cmd)
        {
            return Execute(cmd, command => command.ExecuteNonQuery());
        }

        public static T ExecuteSafeDataReader<T>(SqlCommand cmd, Func<CSafeDataReader, T> populate)
        {
            return Execute(cmd, command =>
            {
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    return populate(new CSafeDataReader(reader));
                }
            });
        }

        private static T Execute<T>(SqlCommand cmd, Func<MySqlCommand, T> run)
        {
            commandTx.TryGetValue(cmd, out CConnectionTx cnnTx);
            MySqlConnection connection = cnnTx?.Connection ?? OpenConnection();
            try
            {
                using (var command = new MySqlCommand(cmd.CommandText, connection, cnnTx?.Transaction) { CommandType = cmd.CommandType })
                {
                    foreach (SqlParameter parameter in cmd.Parameters)
                    {
                        command.Parameters.Add(new MySqlParameter(parameter.ParameterName, parameter.Value) { Direction = parameter.Direction });
                    }
                    T result = run(command);
                    foreach (MySqlParameter parameter in command.Parameters)
                    {
                        if (parameter.Direction != ParameterDirection.Input)
                        {
                            cmd.Parameters[parameter.ParameterName].Value = parameter.Value;
                        }
                    }
                    return result;
                }
            }
            finally
            {
                if (cnnTx == null)
                {
                    connection.Close();
                }
            }
        }
    }
}
