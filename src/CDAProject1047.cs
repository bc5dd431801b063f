/*
 * Wraps stored procedures for paged user listing, a per-user modification key lookup and paged
 * model scenario listing, and turns each result set into entity collections. Each query method
 * builds a command through CDataCommon and adds an @Auth_User_ID parameter for the caller. It runs
 * the command with ExecuteSafeDataReader and a populate callback, then, for paged queries, copies
 * the @NumItems output into the collection. User rows reuse the inherited user populate logic
 * through the local CDAUser subclass and add two joined name columns. Model scenario rows are
 * mapped entirely by the base CDAModelScenario populate method.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Project1047.Business.Entities;

using Welravia.Library.Entities;
using Welravia.Library.Utils;
using Welravia.Web.Utils;
using Base.Business.Entities;

namespace Project1047
{
    /// <summary>
    /// Subclass of the base user data access with no members of its own, giving the code below an
    /// instance on which to call the inherited populate method.
    /// </summary>
    [Serializable]
    public class CDAUser : Base.Data.DataAccess.CDAUser
    {
        public CDAUser()
        {
        }
    }
}

namespace Project1047.Data.DataAccess
{
	[ Serializable ]
	public class CDAProject1047
	{

        public CUserItem1047s UserGetByForeignKeyFilterV2(int AuthUserID, int IsDeleted, string Username, string Email, int IsRequestAccessEmail, string Search, int IsFilterRoleAccess, enColCUserItem1047 SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            SqlCommand cmd = CDataCommon.GetNewCommand("csp_User_GetByForeignKeyV2_1047");
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            // The sort enum is sent as its integer value, so the enum members must line up with
            // the column numbers the procedure expects.
            cmd.Parameters.Add(CDataCommon.CreateParameter("@SortColumn", SortColumn, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@SortAscending", SortAscending, SqlDbType.Bit));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageSize", PageSize, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageNum", PageNum, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@IsDeleted", IsDeleted, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Username", Username, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Email", Email, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@IsRequestAccessEmail", IsRequestAccessEmail, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Search", Search, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@IsFilterRoleAccess", IsFilterRoleAccess, SqlDbType.Int));
            // @NumItems is sent as 0 and is filled in by the procedure on the way out.
            cmd.Parameters.Add(CDataCommon.CreateParameter("@NumItems", 0, SqlDbType.Int, ParameterDirection.InputOutput));

            CUserItem1047s users = CDataCommon.ExecuteSafeDataReader(cmd, PopulateUserFilterFromDataReaderV2);
            // This is read only after ExecuteSafeDataReader returns, because SqlClient sets output
            // parameter values once the data reader is closed. ForceInt turns the raw parameter
            // object into an int.
            users.NumItems = CUtils.ForceInt(cmd.Parameters["@NumItems"].Value);

            return users;
        }

        /// <summary>
        /// Callback for ExecuteSafeDataReader that maps every row to a CUserItem1047. A zero
        /// RecordsAffected returns an empty collection without reading, and the caller still sets
        /// NumItems on it.
        /// </summary>
        public virtual CUserItem1047s PopulateUserFilterFromDataReaderV2(CSafeDataReader reader)
        {
            if (reader.RecordsAffected == 0)
            {
                return new CUserItem1047s();
            }

            // One CDAUser is made per call and reused for every row.
            CDAUser dbUser = new CDAUser();

            CUserItem1047s users = new CUserItem1047s();

            while (reader.Read())
            {
                CUserItem1047 user = new CUserItem1047();
                // The loop has already advanced to this row, and the common user fields are filled
                // into the item made above. The two joined name columns are then read from the
                // same current row.
                dbUser.PopulateSingleFromDataReader(reader, true, user);
                user.UserRoleName = (string)reader["UserRole_Name"];
                user.UserAccountStatusName = (string)reader["UserAccountStatus_Name"];
                users.Add(user);
            }

            return users;
        }

        /// <summary>
        /// Returns the modification key for the user given by AuthUserID, or an empty string when
        /// no row comes back.
        /// </summary>
        public string GetUserModificationKey(int AuthUserID)
        {
            SqlCommand cmd = CDataCommon.GetNewCommand("csp_UserModificationKey1047");
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));

            return CDataCommon.ExecuteSafeDataReader(cmd, PopulateUserModificationKeyFromDataReader);
        }

        public virtual string PopulateUserModificationKeyFromDataReader(CSafeDataReader reader)
        {
            string Modification_Key = "";

            // If several rows come back, the loop overwrites the value each time, so the last
            // row's key is returned. A zero RecordsAffected leaves the empty default.
            if (reader.RecordsAffected != 0)
            {
                while (reader.Read())
                {
                    Modification_Key = (string)reader["Modification_Key"];
                }

            }

            return Modification_Key;
        }


        public CEModelScenarios ModelScenarioGetByForeignKey1047(int AuthUserID, short ShareTypeID, int? UserID, int? IsDefault, string ModelID, string Name, enColModelScenario SortColumn, bool SortAscending, int PageSize, int PageNum)
        {
            SqlCommand cmd = CDataCommon.GetNewCommand("csp_ModelScenario_GetByForeignKey1047");

            cmd.Parameters.Add(CDataCommon.CreateParameter("@Auth_User_ID", AuthUserID, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Share_Type_ID", ShareTypeID, SqlDbType.SmallInt));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@UserID", UserID, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@IsDefault", IsDefault, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@ModelID", ModelID, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@Name", Name, SqlDbType.VarChar));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@SortColumn", SortColumn, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@SortAscending", SortAscending, SqlDbType.Bit));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageSize", PageSize, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@PageNum", PageNum, SqlDbType.Int));
            cmd.Parameters.Add(CDataCommon.CreateParameter("@NumItems", 0, SqlDbType.Int, ParameterDirection.InputOutput));

            CEModelScenarios modelScenarios = CDataCommon.ExecuteSafeDataReader(cmd, PopulateFromDataReader);
            modelScenarios.NumItems = CUtils.ForceInt(cmd.Parameters["@NumItems"].Value);

            return modelScenarios;
        }

        /// <summary>
        /// Keeps the row mapping in the base CDAModelScenario instead of repeating its column reads
        /// here.
        /// </summary>
        private CEModelScenarios PopulateFromDataReader(CSafeDataReader reader)
        {
            var dbModelScenario = new Base.Data.DataAccess.CDAModelScenario();
			return dbModelScenario.PopulateFromDataReader(reader);
        }
	}
}
