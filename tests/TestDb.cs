/*
 * Helpers for the tests. Execute runs raw SQL on its own connection, opened by
 * CDataCommon.OpenConnection so that it reaches the same database as the library. QueryAction is a
 * minimal dynamic select that a data access class completes by setting SelectFrom. The assembly
 * attribute turns off parallel test runs, since the test classes share tables.
 */
using System.Collections.Generic;
using MySqlConnector;
using Welravia.Library.Entities;
using Welravia.Library.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Project1047.Tests
{
    /// <summary>The tests' own SQL against the database that README's test command loads.</summary>
    internal static class TestDb
    {
        /// <summary>
        /// Gives ExecuteScalar's result: the first column of the first row, or null when a
        /// statement such as DELETE returns no rows.
        /// </summary>
        public static object Execute(string sql, params (string Name, object Value)[] parameters)
        {
            using (MySqlConnection connection = CDataCommon.OpenConnection())
            using (var command = new MySqlCommand(sql, connection))
            {
                foreach (var (name, value) in parameters)
                {
                    // AddWithValue takes the parameter's type from the value it is given.
                    command.Parameters.AddWithValue(name, value);
                }
                // Runs without a transaction, so each statement is committed on its own.
                return command.ExecuteScalar();
            }
        }
    }

    /// <summary>A dynamic select of the caller's own, as a caller of the library hands it in.</summary>
    internal class QueryAction<T> : IQueryAction<T>
    {
        private readonly string where;

        public QueryAction(string where, bool ignoreUserPermission, params CSQLParam[] parameters)
        {
            this.where = where;
            IgnoreUserPermission = ignoreUserPermission;
            Params = parameters;
        }

        public string SelectFrom { get; set; }
        public bool IgnoreUserPermission { get; }
        public IEnumerable<CSQLParam> Params { get; }

        /// <summary>
        /// SelectFrom must be set before this is called, and the where clause goes into the SQL as
        /// written; its values travel only through Params.
        /// </summary>
        public string ToSQL()
        {
            return $"SELECT * FROM {SelectFrom} WHERE {where}";
        }
    }
}
