/*
 * Data access for product resource records, with each operation running a named stored procedure
 * through CDataCommon with typed SQL parameters. Save and both Delete overloads obtain a
 * connection transaction from CConnectionTx.GetConnectionTx, commit after the commands succeed,
 * roll back and rethrow on any exception, and always close it. The read methods build commands
 * without a transaction and pass PopulateFromDataReader or PopulateSingleFromDataReader as the
 * callback that turns result rows into entities. The paged and searched reads also return a total
 * count through an @NumItems output parameter. PerformActionMultiple instead runs SQL text
 * produced by a query action object.
 */
namespace Project1047.Data.DataAccess.Generated
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Welravia.Library.Utils;
    using Welravia.Library.Entities;
    using Welravia.Web.Utils;
    using Project1047.Business.Entities;
    using Base.Data.DataAccess;

    /// <summary>
    /// Base code for Data Access class with all functionalities.
    /// </summary>
    public class CDAProductResource1047Base
    {
        #region Methods

        /// <summary>
        /// Inserts or updates one record and writes the database-assigned ID and transaction ID
        /// back onto the same entity instance that is returned, so callers holding that reference
        /// see the new values.
        /// </summary>
        public virtual CEProductResource1047 Save(int AuthUserID, CEProductResource1047 ProductResource1047, CConnectionTx cnnTx)
        {
            // Every command below runs on the transaction returned here, and the commit, rollback
            // and close calls in this method act on it.
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);

            try
            {
                SqlCommand cmd;
                cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_Save", cnnTx);

                cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
                // InputOutput lets the procedure both receive the current ID and return the stored
                // one, e.g. an unsaved entity sent with one value comes back carrying the ID the
                // procedure sets.
                cmd.Parameters.Add(CDataCommon.CreateParameter("@ProductResource_ID", ProductResource1047.ProductResourceID, SqlDbType.Int, ParameterDirection.InputOutput));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@Name", ProductResource1047.Name, SqlDbType.VarChar));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@URL", ProductResource1047.URL, SqlDbType.VarChar));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@File_Size", ProductResource1047.FileSize, SqlDbType.BigInt));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@Display_Name", ProductResource1047.DisplayName, SqlDbType.VarChar));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@Display_Order", ProductResource1047.DisplayOrder, SqlDbType.Int));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@Is_Enabled", ProductResource1047.IsEnabled, SqlDbType.Bit));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@Transaction_ID", ProductResource1047.TransactionID, SqlDbType.Int, ParameterDirection.InputOutput));

                CDataCommon.ExecuteNonQuery(cmd);
                // Output values are read after execution and before Commit; ForceInt is given 0 as
                // the fallback value.
                ProductResource1047.ProductResourceID = CLibraryUtils.ForceInt(cmd.Parameters["@ProductResource_ID"].Value, 0);
                ProductResource1047.TransactionID = CLibraryUtils.ForceInt(cmd.Parameters["@Transaction_ID"].Value, 0);

                // Reached only when the command did not throw, so the rollback path and this
                // commit never both run.
                cnnTx.Commit();

                return ProductResource1047;
            }
            catch (Exception)
            {
                // Rolls back and rethrows the original exception unchanged; the finally block
                // still closes the transaction afterwards.
                cnnTx.Rollback();
                throw;
            }
            finally
            {   
                cnnTx.Close();
            }
        }

        /// <summary>
        /// Deletes a single record identified by its ID, passing its transaction ID as a plain
        /// input value with no output read back.
        /// </summary>
        public virtual void Delete(int AuthUserID, CEProductResource1047 ProductResource1047, CConnectionTx cnnTx)
        {
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);

            try
            {
                SqlCommand cmd;
                cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_Delete", cnnTx);

                cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@Transaction_ID", ProductResource1047.TransactionID, SqlDbType.Int));
                cmd.Parameters.Add(CDataCommon.CreateParameter("@ProductResource_ID", ProductResource1047.ProductResourceID, SqlDbType.Int));

                CDataCommon.ExecuteNonQuery(cmd);

                cnnTx.Commit();
            }
            catch (Exception)
            {
                cnnTx.Rollback();
                throw;
            }
            finally
            {
                cnnTx.Close();
            }
        }
        /// <summary>
        /// Deletes every entity in the collection inside one transaction with a single Commit after
        /// the loop. If any delete throws, Rollback is called for the whole batch. An empty
        /// collection runs no commands but still reaches Commit.
        /// </summary>
        public virtual void Delete(int AuthUserID, CEProductResource1047s ProductResource1047s, CConnectionTx cnnTx)
        {
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);

            try
            {
                foreach (CEProductResource1047 ProductResource1047 in ProductResource1047s)
                {
                    SqlCommand cmd;
                    // A fresh command is built for each item so parameters from the previous
                    // iteration are not carried over.
                    cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_Delete", cnnTx);

                    cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
                    cmd.Parameters.Add(CDataCommon.CreateParameter("@Transaction_ID", ProductResource1047.TransactionID, SqlDbType.Int));
                    cmd.Parameters.Add(CDataCommon.CreateParameter("@ProductResource_ID", ProductResource1047.ProductResourceID, SqlDbType.Int));

                    CDataCommon.ExecuteNonQuery(cmd);
                }
                cnnTx.Commit();
            }
            catch (Exception)
            {
                cnnTx.Rollback();
                throw;
            }
            finally
            {
                cnnTx.Close();
            }
        }

        /// <summary>
        /// Runs outside any transaction. The populate callback returns null when the procedure
        /// yields no row, so callers must handle a null result.
        /// </summary>
        public virtual CEProductResource1047 GetByPrimaryKey(int AuthUserID, int ProductResource_ID)
        {
            SqlCommand cmd;
            cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_GetByPrimaryKey");

            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@ProductResource_ID", ProductResource_ID, SqlDbType.Int));

            return CDataCommon.ExecuteSafeDataReader<CEProductResource1047>(cmd, PopulateSingleFromDataReader);
        }

        /// <summary>
        /// Returns one page of records sorted by the given column, with the total count across all
        /// pages stored in NumItems.
        /// </summary>
        public virtual CEProductResource1047s GetByForeignKey(int AuthUserID, enColProductResource1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            SqlCommand cmd;
            cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_GetByForeignKey");

            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            // The sort column enum is sent as its integer value, so the procedure must map those
            // numbers to columns.
            cmd.Parameters.Add(CDataCommon.CreateParameter("@SortColumn", SortColumn, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@SortAscending", SortAscending, SqlDbType.Bit));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageSize", PageSize, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageNum", PageNum, SqlDbType.Int));
            // Sent as 0 and overwritten by the procedure with the total number of matching rows.
            cmd.Parameters.Add(CDataCommon.CreateParameter("@NumItems", 0, SqlDbType.Int, ParameterDirection.InputOutput));

            CEProductResource1047s ProductResource1047s = CDataCommon.ExecuteSafeDataReader<CEProductResource1047s>(cmd, PopulateFromDataReader);
            // Read only after the reader call returns, because SQL Server fills output parameters
            // once the result set has been consumed and the reader closed.
            ProductResource1047s.NumItems = CLibraryUtils.ForceInt(cmd.Parameters["@NumItems"].Value, 0);
            return ProductResource1047s;
        }

        /// <summary>
        /// Same paging and count handling as GetByForeignKey, with a keyword filter added. The
        /// keyword passes through CUtils.ParseSQLSearchText before it is bound.
        /// </summary>
        public virtual CEProductResource1047s GetSearchByForeignKey(int AuthUserID, string Keyword, int PageSize, int PageNum, enColProductResource1047 SortColumn, bool SortAscending)
        {
            string strKeyword = CUtils.ParseSQLSearchText(Keyword);

            SqlCommand cmd;
            cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_GetSearchByForeignKey");

            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Keyword", strKeyword, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageSize", PageSize, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageNum", PageNum, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@SortColumn", SortColumn, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@SortAscending", SortAscending, SqlDbType.Bit));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@NumItems", 0, SqlDbType.Int, ParameterDirection.InputOutput));

            CEProductResource1047s ProductResource1047s = CDataCommon.ExecuteSafeDataReader<CEProductResource1047s>(cmd, PopulateFromDataReader);
            ProductResource1047s.NumItems = CLibraryUtils.ForceInt(cmd.Parameters["@NumItems"].Value, 0);
            return ProductResource1047s;
        }

        /// <summary>
        /// Returns every record visible to the user with no paging; NumItems is not set here.
        /// </summary>
        public virtual CEProductResource1047s GetAll(int AuthUserID)
        {
            SqlCommand cmd;
            cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_GetAll");

            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));

            return CDataCommon.ExecuteSafeDataReader<CEProductResource1047s>(cmd, PopulateFromDataReader);
        }

        /// <summary>
        /// Paged keyword search without sort parameters, so the order of rows is decided by the
        /// procedure.
        /// </summary>
        public virtual CEProductResource1047s GetSearch(int AuthUserID, string Keyword, int PageSize, int PageNum)
        {
            string strKeyword = CUtils.ParseSQLSearchText(Keyword);

            SqlCommand cmd;
            cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_GetSearch");

            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Keyword", strKeyword, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageSize", PageSize, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageNum", PageNum, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@NumItems", 0, SqlDbType.Int, ParameterDirection.InputOutput));

            CEProductResource1047s ProductResource1047s = CDataCommon.ExecuteSafeDataReader<CEProductResource1047s>(cmd, PopulateFromDataReader);
            ProductResource1047s.NumItems = CLibraryUtils.ForceInt(cmd.Parameters["@NumItems"].Value, 0);
            return ProductResource1047s;
        }

        /// <summary>
        /// Returns at most TopNum matches for the keyword, with no paging and no total count.
        /// </summary>
        public virtual CEProductResource1047s GetSearchTop(int AuthUserID, string Keyword, int TopNum)
        {
            string strKeyword = CUtils.ParseSQLSearchText(Keyword);

            SqlCommand cmd;
            cmd = CDataCommon.GetNewCommand("gsp_ProductResource1047_GetSearchTop");

            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Keyword", strKeyword, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@TopNum", TopNum, SqlDbType.Int));

            return CDataCommon.ExecuteSafeDataReader<CEProductResource1047s>(cmd, PopulateFromDataReader);
        }

        /// <summary>
        /// Returns null for every action; as a virtual member it can be overridden in a derived
        /// class to supply behavior.
        /// </summary>
        public virtual CEProductResource1047 PerformActionSingle(int AuthUserID, IServiceAction action)
        {
            return null;
        }

        /// <summary>
        /// Handles only query actions typed for this entity: their generated SQL runs as text and
        /// each row is mapped with PopulateFromDataReader.
        /// </summary>
        public virtual CEProductResource1047s PerformActionMultiple(int AuthUserID, IServiceAction action)
        {
            // Dynamic SQL Query Generator - Select
            if (action is IQueryAction<CEProductResource1047>)
            {
                IQueryAction<CEProductResource1047> qrAction = (IQueryAction<CEProductResource1047>)action;
                // The FROM clause comes from a new entity's DBSelectFrom, so ToSQL is called only
                // after this assignment.
                qrAction.SelectFrom = new CEProductResource1047().DBSelectFrom;

                try
                {
                    SqlCommand cmd = CDataCommon.GetNewCommand(qrAction.ToSQL());
                    cmd.CommandType = CommandType.Text;

                    // When the action asks to ignore user permissions, the admin user ID from
                    // CDAUser replaces the caller's ID.
                    cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", (qrAction.IgnoreUserPermission) ? CDAUser.GetAdminUserID() : AuthUserID, SqlDbType.Int));
                    // Each action parameter is bound with its own name, value and database type,
                    // so the generated SQL must reference exactly these names.
                    foreach (CSQLParam qrParam in qrAction.Params)
                    {
                        cmd.Parameters.Add(CDataCommon.CreateParameter(qrParam.Name, qrParam.Value, qrParam.DBType));
                    }

                    CEProductResource1047s ProductResource1047s = CDataCommon.ExecuteSafeDataReader<CEProductResource1047s>(cmd, PopulateFromDataReader);
                    // There is no output count here, so NumItems is the number of rows actually
                    // returned, e.g. 25 rows gives NumItems 25 rather than a total across pages.
                    ProductResource1047s.NumItems = ProductResource1047s.Count;
                    return ProductResource1047s;
                }
                catch (Exception ex)
                {
                    // Sends an HTML email containing the exception text followed by the generated
                    // SQL, then rethrows the original exception.
                    CUtils.SendEmail("developer@mail.example", "developer@mail.example", "", "Dynamic SQL Error", ex.ToString() + "<br/><br/>" + qrAction.ToSQL(), true, null, "");
                    throw;
                }
            }

            // Returned when the action is not a query action for this entity; the caller then
            // receives an empty collection with NumItems 0.
            return new CEProductResource1047s();
        }

        /// <summary>
        /// Returns null for every action and ignores the transaction argument.
        /// </summary>
        public virtual CEntityBase PerformActionSingleCustom(int AuthUserID, IServiceAction action, CConnectionTx cnnTx)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every action and ignores the transaction argument.
        /// </summary>
        public virtual CEntityArrayReturn PerformActionMultipleCustom(int AuthUserID, IServiceAction action, CConnectionTx cnnTx)
        {
            return null;
        }

        /// <summary>
        /// Used as the single-record callback; it always calls Read itself first.
        /// </summary>
        public virtual CEProductResource1047 PopulateSingleFromDataReader(CSafeDataReader reader)
        {
            return PopulateSingleFromDataReader(reader, false);
        }

        /// <summary>
        /// With suppressRead false it advances the reader and returns null when no row remains;
        /// with true it assumes the caller has already positioned the reader on a row.
        /// </summary>
        public virtual CEProductResource1047 PopulateSingleFromDataReader(CSafeDataReader reader, bool suppressRead)
        {
            if (!suppressRead && !reader.Read()) { return null; }

            // The entity is created as the Ext subtype but is typed and returned as the base
            // class.
            CEProductResource1047 ProductResource1047 = new CEProductResource1047Ext();

            // Columns are read by name and cast directly, so each column's type and nullability
            // must match these casts; ID, name, URL, display name, order and enabled flag are cast
            // as non-nullable types.
            ProductResource1047.ProductResourceID = (int)reader["ProductResource_ID"];
            ProductResource1047.Name = (string)reader["Name"];
            ProductResource1047.URL = (string)reader["URL"];
            ProductResource1047.FileSize = (Nullable<long>)reader["File_Size"];
            ProductResource1047.DisplayName = (string)reader["Display_Name"];
            ProductResource1047.DisplayOrder = (int)reader["Display_Order"];
            ProductResource1047.IsEnabled = (bool)reader["Is_Enabled"];
            ProductResource1047.TransactionID = (Nullable<int>)reader["Transaction_ID"];
            ProductResource1047.DateAdded = (Nullable<DateTime>)reader["Date_Added"];
            ProductResource1047.DateModified = (Nullable<DateTime>)reader["Date_Modified"];
            ProductResource1047.UpdatedBy = (Nullable<int>)reader["Updated_By"];
            
            return ProductResource1047;
        }
        
        public virtual CEProductResource1047s PopulateFromDataReader(CSafeDataReader reader)
        {
            // A reader reporting zero records affected yields an empty collection without any Read
            // call.
            if (reader.RecordsAffected == 0)
            {
                return new CEProductResource1047s();
            }

            CEProductResource1047s ProductResource1047s = new CEProductResource1047s();
            while (reader.Read())
            {
                // suppressRead is true because the loop's Read has already moved onto the row
                // being mapped.
                ProductResource1047s.Add(PopulateSingleFromDataReader(reader, true));
            }

            return ProductResource1047s;
        }

        #endregion
    }
}
