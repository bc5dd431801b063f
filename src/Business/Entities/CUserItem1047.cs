using System;
using System.Collections.Generic;
using Base.Business.Entities;

namespace Project1047.Business.Entities
{
    /// <summary>A user of the filtered user list, with the names of its role and account status.</summary>
    [Serializable]
    public class CUserItem1047 : CEUser
    {
        public string UserRoleName { get; set; }
        public string UserAccountStatusName { get; set; }
    }

    [Serializable]
    public class CUserItem1047s : List<CUserItem1047>
    {
        /// <summary>The number of matches across all pages.</summary>
        public int NumItems { get; set; }
    }

    /// <summary>The sort columns of the user list.</summary>
    public enum enColCUserItem1047
    {
        UserID,
        Username,
        Email,
        UserRoleName,
        UserAccountStatusName
    }
}
