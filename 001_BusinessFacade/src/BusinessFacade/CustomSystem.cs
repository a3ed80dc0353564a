/*
 * Provides static lookups for Custom records: listing with optional Id and Flag filters, a Code
 * uniqueness check and a display string built from Code and Name.
 */
using System;
using System.Data;

namespace Evmero.Syvitor.BusinessFacade
{
	public class CustomSystem
	{
		public CustomSystem()
		{}

		/// get all customs list
		public static System.Data.DataTable AllCustom(string flag)
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.Custom));
			// The flag is trimmed only for this test, so a blank or whitespace flag adds no filter
			// while a non-blank one is compared untrimmed; a null flag throws.
			if(flag.Trim()!="")
				crt.GetNewCondition().AddEqualTo("Flag", flag);
			crt.OrderBy("InsertDate",false);
			crt.OrderBy("Id");
			return crt.AsDataTable();
		}
		/// get customs list
		public static System.Data.DataTable AllCustom(string id,string flag)
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.Custom));

			PersistenceLayer.Condition cond = crt.GetNewCondition();
			if(id != "")
			{
				cond.AddEqualTo("Id", id);
			}
			if(flag.Trim()!="")
				cond.AddEqualTo("Flag", flag);

			crt.OrderBy("InsertDate",false);
			crt.OrderBy("Id");
			return crt.AsDataTable();
		}

		public static bool CheckIsUnique(Evmero.Syvitor.BusinessRules.Custom c)
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.Custom));
			crt.GetNewCondition().AddEqualTo("Code", c.Code);
			if(crt.AsCursor().HasObject())
			{
				return false;
			}
			return true;
		}
		
		/// get custom code and name
		public static string GetCustomCodeName(string id)
		{
			Evmero.Syvitor.BusinessRules.Custom c=new Evmero.Syvitor.BusinessRules.Custom();
			c.Id=id;
			c.Retrieve();
			if(c.IsPersistent)
			{
				// E.g. Code "C01" and Name "Bolt" give "C01[Bolt]"; an id with no stored record
				// gives an empty string.
				return c.Code + "[" + c.Name + "]";
			}
			else
			{
				return "";
			}
		}
	}
}
