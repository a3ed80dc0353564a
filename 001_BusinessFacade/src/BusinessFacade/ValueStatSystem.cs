/*
 * Lists every ValueStat row as a DataTable, sorted on FromDate with the direction flag passed as
 * false.
 */
using System.Data;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;
namespace Evmero.Syvitor.BusinessFacade
{
    public class ValueStatSystem
    {
        public ValueStatSystem()
        {
        }

        public static DataTable AllValueStat()
        {
            RetrieveCriteria cri = new RetrieveCriteria( typeof(ValueStat) );
            cri.OrderBy("FromDate",false);
            return cri.AsDataTable();

        }
    }
}
