// Stand-in for the product's framework (Welravia.Library.Utils.CConnectionTx), which cannot be had here:
// a MariaDB connection with a begun transaction.
using System;
using MySqlConnector;

namespace Welravia.Library.Utils
{
    public class CConnectionTx
    {
        public MySqlConnection Connection { get; private set; }
        public MySqlTransaction Transaction { get; private set; }

        /// <summary>The caller's cnnTx when one is given, else a new connection with a begun transaction.</summary>
        public static CConnectionTx GetConnectionTx(CConnectionTx cnnTx)
        {
            if (cnnTx != null)
            {
                return cnnTx;
            }
            MySqlConnection connection = CDataCommon.OpenConnection();
            return new CConnectionTx { Connection = connection, Transaction = connection.BeginTransaction() };
        }

        public void Commit()
        {
            Transaction.Commit();
        }

        public void Rollback()
        {
            Transaction.Rollback();
        }

        public void Close()
        {
            Connection.Close();
        }
    }
}
