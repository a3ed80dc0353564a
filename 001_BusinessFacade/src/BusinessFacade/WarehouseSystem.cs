using System.Data;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.BusinessFacade
{
	public class WarehouseSystem
	{
		public WarehouseSystem ( )
		{
		}

		/// <summary>
		/// A blank or whitespace-only flag adds no filter, so every warehouse is returned, ordered
		/// by Id; a null flag throws on Trim.
		/// </summary>
		public static DataTable AllWarehouse ( string flag )
		{
			RetrieveCriteria criteria = new RetrieveCriteria ( typeof ( Warehouse ) );
			if ( flag.Trim ( ) != "" )
			{
				criteria.GetNewCondition ( ).AddEqualTo ( "Flag" , flag );
			}

			criteria.OrderBy ( "Id" );
			return criteria.AsDataTable ( );
		}

		public static DataTable AllWarehouse ( bool isFinishProduct , string flag )
		{
			RetrieveCriteria criteria = new RetrieveCriteria ( typeof ( Warehouse ) );
			// Both filters are added to this one condition, so when both apply a row must match
			// both.
			Condition condition = criteria.GetNewCondition ( );
			if ( flag.Trim ( ) != "" )
			{
				condition.AddEqualTo ( "Flag" , flag );
			}

			if ( isFinishProduct )
			{
				condition.AddEqualTo ( "IsFinishProduct" , "Y" );
			}
			else
			{
				// Uses not-equal rather than equal to "N", so any IsFinishProduct value other than
				// "Y" counts as not finished product here.
				condition.AddNotEqualTo ( "IsFinishProduct" , "Y" );
			}

			criteria.OrderBy ( "Id" );
			return criteria.AsDataTable ( );
		}

		public static DataTable AllLocation ( string flag )
		{
			RetrieveCriteria criteria = new RetrieveCriteria ( typeof ( Location ) );
			Condition condition = criteria.GetNewCondition ( );
			if ( flag.Trim ( ) != "" )
			{
				condition.AddEqualTo ( "Flag" , flag );
			}
			criteria.OrderBy ( "Id" );
			return criteria.AsDataTable ( );
		}

		public static DataTable AllLocation ( string warehouse , string flag )
		{
			RetrieveCriteria criteria = new RetrieveCriteria ( typeof ( Location ) );
			Condition condition = criteria.GetNewCondition ( );
			// The warehouse id is not trimmed, unlike the flag, so a whitespace-only id still
			// filters and most likely matches nothing.
			if ( warehouse != "" )
			{
				condition.AddEqualTo ( "WarehouseId" , warehouse );
			}

			if ( flag.Trim ( ) != "" )
			{
				condition.AddEqualTo ( "Flag" , flag );
			}

			criteria.OrderBy ( "Id" );
			return criteria.AsDataTable ( );
		}

		public static DataTable AllLocation ( bool isFinishProduct , string flag )
		{
			// Builds a projection of Location rows with columns Code, Id and WID rather than a
			// full entity table.
			Query q = new Query ( typeof ( Location ) );
			q.AddAttribute ( "Code" );
			q.AddAttribute ( "Id" );
			q.AddAttribute ( "WarehouseId" , "WID" );
			// Here the flag is not trimmed, so a whitespace-only flag is used as a literal filter
			// value.
			if ( flag != "" )
			{
				q.GetQueryCondition ( ).AddEqualTo ( "Flag" , flag );
			}

			Query sq = new Query ( typeof ( Warehouse ) );
			sq.AddAttribute ( "Code" , "WCODE" );
			// Unlike the AllWarehouse overload, false requires exactly "N", so warehouses with any
			// other value are left out of the join.
			sq.GetQueryCondition ( ).AddEqualTo ( "IsFinishProduct" , isFinishProduct ? "Y" : "N" );
			// Joins Location.WarehouseId to Warehouse.Id, adding the warehouse code as WCODE and
			// keeping only locations whose warehouse passes the filter above.
			q.AddJoinQuery ( "WarehouseId" , sq , "Id" );
			return q.Execute ( );
		}

		public static string GetWarehouseCodeName ( string wId )
		{
			Warehouse warehouse = new Warehouse ( );
			warehouse.Id = wId;
			warehouse.Retrieve ( );
			if ( warehouse.IsPersistent )
			{
				// For code "A01" and name "Main" this returns "A01[Main]"; an unknown id returns
				// an empty string.
				return warehouse.Code + "[" + warehouse.Name + "]";
			}
			return "";
		}

		public static string GetWarehouseCode ( string wId )
		{
			Warehouse warehouse = new Warehouse ( );
			warehouse.Id = wId;
			warehouse.Retrieve ( );
			if ( warehouse.IsPersistent )
			{
				return warehouse.Code;
			}
			return "";
		}

		public static bool CheckWarehouseIsUnique ( Warehouse w )
		{
			RetrieveCriteria criteria = new RetrieveCriteria ( typeof ( Warehouse ) );
			// Only Code is compared, so an already saved warehouse checked against itself also
			// returns false.
			criteria.GetNewCondition ( ).AddEqualTo ( "Code" , w.Code );
			if ( criteria.AsCursor ( ).HasObject ( ) )
			{
				return false;
			}

			return true;
		}

		public static bool CheckLocationIsUnique ( Location l )
		{
			RetrieveCriteria criteria = new RetrieveCriteria ( typeof ( Location ) );
			criteria.GetNewCondition ( ).AddEqualTo ( "Code" , l.Code );
			if ( criteria.AsCursor ( ).HasObject ( ) )
			{
				return false;
			}

			return true;
		}

		public static bool WarehouseHasLocation ( string w )
		{
			RetrieveCriteria criteria = new RetrieveCriteria ( typeof ( Location ) );
			// An empty id adds no filter, so the result is true if any location exists at all.
			if ( w != "" )
			{
				criteria.GetNewCondition ( ).AddEqualTo ( "WarehouseId" , w );
			}
			if ( criteria.AsCursor ( ).HasObject ( ) )
			{
				return true;
			}

			return false;
		}

		public static bool LocationHasMateriel ( string l )
		{
			RetrieveCriteria criteria = new RetrieveCriteria ( typeof ( Inventory ) );
			// As above, an empty location id means true when any inventory row exists.
			if ( l != "" )
			{
				criteria.GetNewCondition ( ).AddEqualTo ( "LocationId" , l );
			}
			if ( criteria.AsCursor ( ).HasObject ( ) )
			{
				return true;
			}

			return false;
		}

		public static string GetLocationCode ( string lid )
		{
			Location location = new Location ( );
			location.Id = lid;
			location.Retrieve ( );
			if ( location.IsPersistent )
			{
				return location.Code;
			}
			return "";
		}
	}
}
