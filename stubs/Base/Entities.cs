// Stand-in for the product's framework (Base.Business.Entities), which cannot be had here:
// the user and model scenario entities with the columns of the schema's tables.
using System;
using System.Collections.Generic;
using Welravia.Library.Entities;

namespace Base.Business.Entities
{
    [Serializable]
    public class CEUser : CEntityBase
    {
        public int UserID { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public int UserRoleID { get; set; }
        public int UserAccountStatusID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsRequestAccessEmail { get; set; }
    }

    [Serializable]
    public class CEModelScenario : CEntityBase
    {
        public int ModelScenarioID { get; set; }
        public string Name { get; set; }
        public string ModelID { get; set; }
        public int UserID { get; set; }
        public short ShareTypeID { get; set; }
        public bool IsDefault { get; set; }
    }

    [Serializable]
    public class CEModelScenarios : List<CEModelScenario>
    {
        public int NumItems { get; set; }
    }

    /// <summary>The sort columns of a model scenario list, in the order of the table's columns.</summary>
    public enum enColModelScenario
    {
        ModelScenarioID,
        Name,
        ModelID,
        UserID,
        ShareTypeID,
        IsDefault
    }
}
