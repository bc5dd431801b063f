// Stand-in for the product's framework (Base.Data.DataAccess.CDAUser), which cannot be had here.
using System;
using System.Data;
using System.Data.SqlClient;
using Base.Business.Entities;
using Welravia.Library.Utils;
using Welravia.Web.Utils;

namespace Base.Data.DataAccess
{
    [Serializable]
    public class CDAUser
    {
        /// <summary>The User_ID of the administrator: the first user of the Administrator role.</summary>
        public static int GetAdminUserID()
        {
            SqlCommand cmd = CDataCommon.GetNewCommand("SELECT MIN(u.User_ID) AS User_ID FROM Users u JOIN User_Role r ON r.UserRole_ID = u.UserRole_ID WHERE r.UserRole_Name = 'Administrator'");
            cmd.CommandType = CommandType.Text;
            return CDataCommon.ExecuteSafeDataReader(cmd, reader => reader.Read() ? CUtils.ForceInt(reader["User_ID"]) : 0);
        }

        public virtual CEUser PopulateSingleFromDataReader(CSafeDataReader reader, bool suppressRead, CEUser user)
        {
            if (!suppressRead && !reader.Read())
            {
                return null;
            }

            user.UserID = (int)reader["User_ID"];
            user.Username = (string)reader["Username"];
            user.Email = (string)reader["Email"];
            user.UserRoleID = (int)reader["UserRole_ID"];
            user.UserAccountStatusID = (int)reader["UserAccountStatus_ID"];
            user.IsDeleted = (bool)reader["Is_Deleted"];
            user.IsRequestAccessEmail = (bool)reader["Is_Request_Access_Email"];
            return user;
        }
    }
}
