// Stand-in for the product's framework (Base.Data.DataAccess.CDAModelScenario), which cannot be had here.
using System;
using Base.Business.Entities;
using Welravia.Library.Utils;

namespace Base.Data.DataAccess
{
    [Serializable]
    public class CDAModelScenario
    {
        public virtual CEModelScenarios PopulateFromDataReader(CSafeDataReader reader)
        {
            var modelScenarios = new CEModelScenarios();
            if (reader.RecordsAffected == 0)
            {
                return modelScenarios;
            }

            while (reader.Read())
            {
                modelScenarios.Add(new CEModelScenario
                {
                    ModelScenarioID = (int)reader["ModelScenario_ID"],
                    Name = (string)reader["Name"],
                    ModelID = (string)reader["Model_ID"],
                    UserID = (int)reader["User_ID"],
                    ShareTypeID = (short)reader["Share_Type_ID"],
                    IsDefault = (bool)reader["Is_Default"]
                });
            }
            return modelScenarios;
        }
    }
}
