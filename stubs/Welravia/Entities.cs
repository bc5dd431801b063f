// Stand-in for the product's framework (Welravia.Library.Entities), which cannot be had here:
// only the types and members that Project1047 calls.
using System;
using System.Collections.Generic;
using System.Data;

namespace Welravia.Library.Entities
{
    /// <summary>Base of the entities that a data access class hands back.</summary>
    [Serializable]
    public class CEntityBase
    {
    }

    /// <summary>What a custom action over several entities hands back.</summary>
    [Serializable]
    public class CEntityArrayReturn
    {
    }

    /// <summary>One typed value of a dynamic query.</summary>
    public class CSQLParam
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public SqlDbType DBType { get; set; }
    }

    /// <summary>An action that a caller asks a data access class to perform.</summary>
    public interface IServiceAction
    {
    }

    /// <summary>A dynamic select over the entity T: the data access class sets SelectFrom, then runs ToSQL() with Params.</summary>
    public interface IQueryAction<T> : IServiceAction
    {
        string SelectFrom { get; set; }
        bool IgnoreUserPermission { get; }
        IEnumerable<CSQLParam> Params { get; }
        string ToSQL();
    }
}
