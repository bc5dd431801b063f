/*
 * Provides save, delete, lookup, search and dynamic-query operations for user detail rows. Each
 * runs a gsp_User_Detail1047 stored procedure, or, in PerformActionMultiple, SQL text generated by
 * a query action. Writes obtain a CConnectionTx and commit on success, roll back and rethrow on
 * failure, and close in finally. Reads run through CDataCommon.ExecuteSafeDataReader with
 * PopulateFromDataReader or PopulateSingleFromDataReader as the callback, and the paged ones copy
 * @NumItems into NumItems. Delete sends the entity's TransactionID, the value that Save reads back
 * from the procedure or that the populate methods read from the row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Project1047.Business.Entities;
using Welravia.Library.Entities;
using Welravia.Library.Utils;
using Welravia.Web.Utils;

namespace Project1047.Data.DataAccess.Generated
{
	public class CDAUserDetail1047Base
	{
		//
		// Save
		//

		public virtual CEUserDetail1047 Save(int AuthUserID, CEUserDetail1047 UserDetail1047, CConnectionTx cnnTx)
        {
            // Saves one user detail and returns the same instance with its TransactionID taken
            // from the procedure. The parameter is reassigned to what GetConnectionTx returns, so
            // the Commit, Rollback and Close below all act on that connection.
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            
			try
			{
	            SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_Save", cnnTx);
	            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
				
				cmd.Parameters.Add(CDataCommon.CreateParameter("@User_ID", UserDetail1047.UserID, SqlDbType.Int)); 
				cmd.Parameters.Add(CDataCommon.CreateParameter("@Title", UserDetail1047.Title, SqlDbType.VarChar)); 
	            // @Transaction_ID goes both ways: the entity's current value is sent in, and the
	            // procedure's value replaces it after the call.
	            cmd.Parameters.Add(CDataCommon.CreateParameter("@Transaction_ID", UserDetail1047.TransactionID, SqlDbType.Int, ParameterDirection.InputOutput));	
								
	            CDataCommon.ExecuteNonQuery(cmd);
				
				UserDetail1047.UserID = CUtils.ForceInt(cmd.Parameters["@User_ID"].Value);
                UserDetail1047.TransactionID = CUtils.ForceInt(cmd.Parameters["@Transaction_ID"].Value);

	            // Commit runs only after both values are copied back, so an exception during the
	            // copy still reaches Rollback.
	            cnnTx.Commit();		
			}
			catch (Exception ex)
			{
				cnnTx.Rollback();
				throw ex;
			}
			finally
			{
				// Close runs in finally on both the commit path and the rollback path.
				cnnTx.Close();
			}	
			return UserDetail1047;
        }
		
		
		//
		// Delete
		//

		public virtual void Delete(int AuthUserID, CEUserDetail1047 UserDetail1047, CConnectionTx cnnTx)
        {
			// Deletes one user detail by User_ID and sends its TransactionID with it, using the
			// same commit, rollback and close sequence as Save.
			cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            
			try
			{
	            SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_Delete", cnnTx);
	            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
				
				// Here @Transaction_ID is input only, so the delete leaves the entity's value
				// unchanged.
				cmd.Parameters.Add(CDataCommon.CreateParameter("@Transaction_ID", UserDetail1047.TransactionID, SqlDbType.Int));				
				cmd.Parameters.Add(CDataCommon.CreateParameter("@User_ID", UserDetail1047.UserID, SqlDbType.Int)); 

	            CDataCommon.ExecuteNonQuery(cmd);

	            cnnTx.Commit();		
			}
			catch (Exception ex)
			{
				cnnTx.Rollback();
				throw ex;
			}
			finally
			{
				cnnTx.Close();
			}
        }
		
				
		/// <summary>
		/// Deletes each item with its own command but commits once after the loop. If any item
		/// throws, Rollback is called before anything in the batch is committed. An empty
		/// collection runs no command and just commits.
		/// </summary>
		public virtual void Delete(int AuthUserID, CEUserDetail1047s UserDetail1047s, CConnectionTx cnnTx)
		{
            cnnTx = CConnectionTx.GetConnectionTx(cnnTx);
            
            try
            {                           
                foreach (var UserDetail1047 in UserDetail1047s)
                {
                   
					SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_Delete", cnnTx);
					cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
					
					cmd.Parameters.Add(CDataCommon.CreateParameter("@Transaction_ID", UserDetail1047.TransactionID, SqlDbType.Int));				
					cmd.Parameters.Add(CDataCommon.CreateParameter("@User_ID", UserDetail1047.UserID, SqlDbType.Int)); 

					CDataCommon.ExecuteNonQuery(cmd);
                }
                
                cnnTx.Commit();
			}
            catch (Exception ex)
            {
                cnnTx.Rollback();
                throw ex;
            }
            finally
            {
                cnnTx.Close();
            }
		}
		
				
        //
        // Get
        //
 
		public virtual CEUserDetail1047 GetByPrimaryKey(int AuthUserID, int User_ID)
        {
            // Returns the detail for one User_ID, or null when no row comes back, because the
            // one-argument populate overload does its own first Read.
            SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_GetByPrimaryKey");
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            
            cmd.Parameters.Add(CDataCommon.CreateParameter("@User_ID", User_ID, SqlDbType.Int));
                    
            return CDataCommon.ExecuteSafeDataReader(cmd, PopulateSingleFromDataReader);
        }

        public virtual CEUserDetail1047s GetByForeignKey(int AuthUserID, int User_ID, enColUserDetail1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_GetByForeignKey");
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            
            cmd.Parameters.Add(CDataCommon.CreateParameter("@User_ID", User_ID, SqlDbType.Int));
						
			cmd.Parameters.Add(CDataCommon.CreateParameter("@SortColumn", SortColumn, SqlDbType.Int));
			cmd.Parameters.Add(CDataCommon.CreateParameter("@SortAscending", SortAscending, SqlDbType.Bit));
			cmd.Parameters.Add(CDataCommon.CreateParameter("@PageSize", PageSize, SqlDbType.Int));
			cmd.Parameters.Add(CDataCommon.CreateParameter("@PageNum", PageNum, SqlDbType.Int));	
			cmd.Parameters.Add(CDataCommon.CreateParameter("@NumItems", 0, SqlDbType.Int, ParameterDirection.InputOutput));
						
            CEUserDetail1047s userDetail1047s = CDataCommon.ExecuteSafeDataReader(cmd, PopulateFromDataReader);
			userDetail1047s.NumItems = CUtils.ForceInt(cmd.Parameters["@NumItems"].Value);
			
            return userDetail1047s;
        }

        /// <summary>
        /// Works like GetByForeignKey but also filters by Keyword, which ParseSQLSearchText
        /// rewrites before it is sent. The paging arguments come before the sort arguments here,
        /// the reverse of GetByForeignKey, so positional calls must follow this order.
        /// </summary>
        public virtual CEUserDetail1047s GetSearchByForeignKey(int AuthUserID, int User_ID, string Keyword, int PageSize, int PageNum, enColUserDetail1047 SortColumn, bool SortAscending)
        {
            string tempKeyword = CUtils.ParseSQLSearchText(Keyword);
            SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_GetSearchByForeignKey");
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            
            cmd.Parameters.Add(CDataCommon.CreateParameter("@User_ID", User_ID, SqlDbType.Int));
			
			cmd.Parameters.Add(CDataCommon.CreateParameter("@Keyword", tempKeyword, SqlDbType.VarChar));			
			cmd.Parameters.Add(CDataCommon.CreateParameter("@PageSize", PageSize, SqlDbType.Int));
			cmd.Parameters.Add(CDataCommon.CreateParameter("@PageNum", PageNum, SqlDbType.Int));
			cmd.Parameters.Add(CDataCommon.CreateParameter("@SortColumn", SortColumn, SqlDbType.Int));
			cmd.Parameters.Add(CDataCommon.CreateParameter("@SortAscending", SortAscending, SqlDbType.Bit));
			cmd.Parameters.Add(CDataCommon.CreateParameter("@NumItems", 0, SqlDbType.Int, ParameterDirection.InputOutput));

            CEUserDetail1047s userDetail1047s = CDataCommon.ExecuteSafeDataReader(cmd, PopulateFromDataReader);
			userDetail1047s.NumItems = CUtils.ForceInt(cmd.Parameters["@NumItems"].Value);
			
            return userDetail1047s;
        }

        /// <summary>
        /// Returns every detail row with no paging, and NumItems is not set here.
        /// </summary>
        public virtual CEUserDetail1047s GetAll(int AuthUserID)
        {
            SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_GetAll");
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            
            return CDataCommon.ExecuteSafeDataReader(cmd, PopulateFromDataReader);
        }

		/// <summary>
		/// Paged keyword search across all users. It sends no sort parameters, so row order is left
		/// to the procedure.
		/// </summary>
		public virtual CEUserDetail1047s GetSearch(int AuthUserID, string Keyword, int PageSize, int PageNum)
        {
            string tempKeyword = CUtils.ParseSQLSearchText(Keyword);
            SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_GetSearch");
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Keyword", tempKeyword, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageSize", PageSize, SqlDbType.Int));
			cmd.Parameters.Add(CDataCommon.CreateParameter("@PageNum", PageNum, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@NumItems", 0, SqlDbType.Int, ParameterDirection.InputOutput));

            CEUserDetail1047s userDetail1047s = CDataCommon.ExecuteSafeDataReader(cmd, PopulateFromDataReader);
			userDetail1047s.NumItems = CUtils.ForceInt(cmd.Parameters["@NumItems"].Value);
            return userDetail1047s;
        }

		/// <summary>
		/// Keyword search that sends TopNum instead of paging values; NumItems is not set.
		/// </summary>
		public virtual CEUserDetail1047s GetSearchTop(int AuthUserID, string Keyword, int TopNum)
        {
            string tempKeyword = CUtils.ParseSQLSearchText(Keyword);
            SqlCommand cmd = CDataCommon.GetNewCommand("gsp_User_Detail1047_GetSearchTop");
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Keyword", tempKeyword, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@TopNum", TopNum, SqlDbType.Int));

            return CDataCommon.ExecuteSafeDataReader(cmd, PopulateFromDataReader);
        }
		
		/// <summary>
		/// Ignores both arguments and returns null.
		/// </summary>
		public virtual CEUserDetail1047 PerformActionSingle(int AuthUserID, IServiceAction action)
        {
						
			// Custom object
			
			return null;
        }
		
		/// <summary>
		/// Only IQueryAction&lt;CEUserDetail1047&gt; actions are run; any other action gets an
		/// empty collection rather than null.
		/// </summary>
		public virtual CEUserDetail1047s PerformActionMultiple(int AuthUserID, IServiceAction action) 
		{
			if(action is IQueryAction<CEUserDetail1047>)
			{
                var queryAction = (IQueryAction<CEUserDetail1047>)action;
				// SelectFrom is set before ToSQL is called, so the generated text selects from
				// this entity's DBSelectFrom source.
				queryAction.SelectFrom = new CEUserDetail1047().DBSelectFrom;

				try
				{
                    SqlCommand cmd = CDataCommon.GetNewCommand(queryAction.ToSQL());
					// The command string is generated SQL rather than a procedure name, so
					// CommandType is switched to Text.
					cmd.CommandType = CommandType.Text;
					
					// When IgnoreUserPermission is set, the admin user ID from
					// CDAUser.GetAdminUserID replaces AuthUserID as @Auth_User_ID.
					cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", (queryAction.IgnoreUserPermission ? CDAUser.GetAdminUserID() : AuthUserID), SqlDbType.Int));
								
					// Each action parameter is added with its own name, value and type, so the
					// names must match those used in the generated SQL.
					foreach(var param in queryAction.Params)
					{
						cmd.Parameters.Add(CDataCommon.CreateParameter(param.Name, param.Value, param.DBType));
					}

					var ret = CDataCommon.ExecuteSafeDataReader(cmd, PopulateFromDataReader);
					// The generated query has no @NumItems output, so NumItems is the number of
					// rows returned. For example, a query yielding 25 rows gives NumItems 25,
					// whatever the wider total may be.
					ret.NumItems = ret.Count;
                    return ret;
                    
				}
				catch (Exception ex)
				{
                    // Errors are mailed with the generated SQL and rethrown, so a failed query
                    // does not look like an empty result to the caller.
                    CUtils.SendEmail("sql.alerts@mail.example", // from
                        "sql.alerts@mail.example", // to
                        "", // BCC's
                        "Dynamic SQL Error", // email subject
                        ex.ToString() + "<br/><br/>" + queryAction.ToSQL(),  // body of email
                        true,                                     // is HTML
                        null,                                       // attachment
                        ""); // attachment names
					throw;
				}	
			}
			
			return new CEUserDetail1047s();
        }

		/// <summary>
		/// Ignores its arguments and returns null.
		/// </summary>
		public virtual CEntityBase PerformActionSingleCustom(int AuthUserID, IServiceAction action, CConnectionTx cnnTx)
        {
						
			// Custom object
			
			return null;
        }
		
		/// <summary>
		/// Also returns null, whatever the action or transaction.
		/// </summary>
		public virtual CEntityArrayReturn PerformActionMultipleCustom(int AuthUserID, IServiceAction action, CConnectionTx cnnTx) 
		{			
			// Custom object
			
			return null;
        }



		//
		// Populate
		//	
		public virtual CEUserDetail1047 PopulateSingleFromDataReader(CSafeDataReader reader)
        {
            // Reads the first row itself and returns null when there is none.
            return PopulateSingleFromDataReader(reader, false);
        }

        public virtual CEUserDetail1047 PopulateSingleFromDataReader(CSafeDataReader reader, bool suppressRead)
        {           
			// When suppressRead is true, the caller has already positioned the reader and no Read
			// happens here. Otherwise a failed Read means there is no row, and null is returned.
			if (! suppressRead && ! reader.Read())
			{
				return null;
			}

			// The object built is a CEUserDetail1047Ext returned as a CEUserDetail1047. UserID is
			// cast to a non-nullable int, while TransactionID, both dates and UpdatedBy are cast
			// to nullable types.
			var userDetail1047 = new CEUserDetail1047Ext();
			userDetail1047.UserID = (int)reader["User_ID"];
			userDetail1047.Title = (String)reader["Title"];
			userDetail1047.TransactionID = (int?)reader["Transaction_ID"];
			userDetail1047.DateAdded = (DateTime?)reader["Date_Added"];            
			userDetail1047.DateModified = (DateTime?)reader["Date_Modified"];
			userDetail1047.UpdatedBy = (int?)reader["Updated_By"];
			
            return userDetail1047;
        }

        public virtual CEUserDetail1047s PopulateFromDataReader(CSafeDataReader reader)
        {           
            // A zero RecordsAffected returns an empty collection without reading.
            if (reader.RecordsAffected == 0)
            {
                return new CEUserDetail1047s();
            }
            
            var  userDetail1047s = new CEUserDetail1047s();
            while (reader.Read())
            {                   
                // Passes true so the single-row method uses the row this loop just read. With
                // false it would call Read again and skip every other row.
                userDetail1047s.Add(this.PopulateSingleFromDataReader(reader, true));
            }
           
            return userDetail1047s;
        }
	}
}
