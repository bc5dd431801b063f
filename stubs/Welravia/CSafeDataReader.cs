// Stand-in for the product's framework (Welravia.Library.Utils.CSafeDataReader), which cannot be had here.
using System;
using System.Data.Common;

namespace Welravia.Library.Utils
{
    /// <summary>A data reader that gives null for DBNull.</summary>
    public class CSafeDataReader
    {
        private readonly DbDataReader reader;

        public CSafeDataReader(DbDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        /// <summary>-1 for a result set, as SQL Server reports it (MySqlConnector reports 0 for a CALL with INOUT parameters).</summary>
        public int RecordsAffected => reader.FieldCount > 0 ? -1 : reader.RecordsAffected;

        public object this[string column]
        {
            get
            {
                object value = reader[column];
                return value == DBNull.Value ? null : value;
            }
        }
    }
}
