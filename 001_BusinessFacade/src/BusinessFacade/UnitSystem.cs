/*
 * Unit lookups over the persistence layer: listing units by flag, turning an Id into its Code, and
 * checking that a code is not yet taken.
 */
using System;
using System.Data;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;
namespace Evmero.Syvitor.BusinessFacade
{
    #region UnitSystem
    public class UnitSystem
    {
        public UnitSystem()
        {
        }
        public static DataTable AllUnit(string flag)
        {
            RetrieveCriteria criteria = new RetrieveCriteria( typeof(Unit) );
            // flag must not be null because Trim is called on it; an empty or whitespace-only flag
            // returns every unit ordered by Id.
            if (flag.Trim() != "") criteria.GetNewCondition().AddEqualTo("Flag",flag);
            criteria.OrderBy("Id");
            return criteria.AsDataTable();
        }

        /// <summary>
        /// 返回给定的单位编号
        /// </summary>
        public static string GetUnitCode(string mId)
        {
            Unit u = new Unit();
            u.Id = mId;
            u.Retrieve();
            // An unknown id returns an empty string.
            if (u.IsPersistent)
                return u.Code;
            return "";
        }

        /// <summary>
        /// Returns false when any stored unit already has c.Code, including c itself once saved.
        /// </summary>
        public static bool CheckIsUnique(Unit c)
        {
            RetrieveCriteria criteria = new RetrieveCriteria( typeof(Unit) );
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("Code",c.Code);
            if (criteria.AsCursor().HasObject()){
                return false;
            }
            return true;
        }
    }
    #endregion
}
