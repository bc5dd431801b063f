/*
 * Defines the product resource entity, a subclass that GetByPrimaryKey hands back, a list that
 * also carries the total match count of a paged read, and the sort column enum that paged reads
 * take.
 */
using System;
using System.Collections.Generic;
using Welravia.Library.Entities;

namespace Project1047.Business.Entities
{
    [Serializable]
    public class CEProductResource1047 : CEntityBase
    {
        public int ProductResourceID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        /// <summary>
        /// When this is null, the tests read it back as null.
        /// </summary>
        public long? FileSize { get; set; }
        public string DisplayName { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Version of the row: 1 after the insert and one more on each update. A Save or Delete
        /// that carries another value throws.
        /// </summary>
        public int? TransactionID { get; set; }
        public DateTime? DateAdded { get; set; }
        public DateTime? DateModified { get; set; }
        /// <summary>
        /// The tests read back the acting user of the last Save here.
        /// </summary>
        public int? UpdatedBy { get; set; }

        /// <summary>The table that a dynamic query selects from.</summary>
        public virtual string DBSelectFrom => "ProductResource1047";
    }

    [Serializable]
    public class CEProductResource1047Ext : CEProductResource1047
    {
    }

    [Serializable]
    public class CEProductResource1047s : List<CEProductResource1047>
    {
        /// <summary>The number of matches across all pages.</summary>
        public int NumItems { get; set; }
    }

    /// <summary>The sort columns, in the order of the table's columns.</summary>
    public enum enColProductResource1047
    {
        ProductResourceID,
        Name,
        URL,
        FileSize,
        DisplayName,
        DisplayOrder,
        IsEnabled,
        TransactionID,
        DateAdded,
        DateModified,
        UpdatedBy
    }
}
