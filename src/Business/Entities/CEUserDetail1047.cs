using System;
using System.Collections.Generic;
using Welravia.Library.Entities;

namespace Project1047.Business.Entities
{
    [Serializable]
    public class CEUserDetail1047 : CEntityBase
    {
        public int UserID { get; set; }
        public string Title { get; set; }
        public int? TransactionID { get; set; }
        public DateTime? DateAdded { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UpdatedBy { get; set; }

        /// <summary>The table that a dynamic query selects from.</summary>
        public virtual string DBSelectFrom => "User_Detail1047";
    }

    [Serializable]
    public class CEUserDetail1047Ext : CEUserDetail1047
    {
    }

    [Serializable]
    public class CEUserDetail1047s : List<CEUserDetail1047>
    {
        /// <summary>The number of matches across all pages.</summary>
        public int NumItems { get; set; }
    }

    /// <summary>The sort columns, in the order of the table's columns.</summary>
    public enum enColUserDetail1047
    {
        UserID,
        Title,
        TransactionID,
        DateAdded,
        DateModified,
        UpdatedBy
    }
}
