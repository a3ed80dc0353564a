/*
 * Serves as the static data-access layer for bills of materials. Each method builds a
 * PersistenceLayer criteria, query or transaction against the BOM, BOMLine or Materiel types, and
 * returns a DataTable, a single value or a success flag. Most lookups skip any filter whose
 * argument is empty. SaveBOM replaces all of a BOM's lines in one transaction. DeleteBOM removes a
 * BOM with its lines, and DeleteAllBOM repeats that for each id.
 */
using System;
using System.Data;

namespace Evmero.Syvitor.BusinessFacade
{
	public class BOMSystem
	{
		public BOMSystem()
		{}

		/// get all bom list
		public static System.Data.DataTable AllBOM()
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.BOM));
			// Rows are ordered by InsertDate first, with false as the second OrderBy argument, and
			// Id only breaks ties.
			crt.OrderBy("InsertDate",false);
			crt.OrderBy("Id");
			return crt.AsDataTable();
		}
		/// get bom list
		public static System.Data.DataTable AllBOM(string code,string name)
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.BOM));

			PersistenceLayer.Condition cond = crt.GetNewCondition();
			// An empty code or name adds no condition, so passing both empty returns every BOM.
			if(code !="")
			{
				cond.AddEqualTo("Code", code);
			}
			if(name !="")
			{
				cond.AddMatch("Name",name);
			}

			crt.OrderBy("Id");
			return crt.AsDataTable();
		}

		public static System.Data.DataTable AllBOMLine(string bomId,string flag)
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.BOMLine));
			PersistenceLayer.Condition cond = crt.GetNewCondition();
			// Without a BOM id no query runs and null is returned, so callers must check for null;
			// the Flag filter only applies together with an id.
			if(bomId != "")
			{
				cond.AddEqualTo("BOMId", bomId);
				if(flag!="")
				{
					cond.AddEqualTo("Flag", flag);
				}
				crt.OrderBy("Line",true);
			}
			else
			{
				return null;
			}
			return crt.AsDataTable();
		}

		public static System.Data.DataTable AllBOMLineByCode(string bomCode,string flag)
		{
			PersistenceLayer.Query q1 = new PersistenceLayer.Query(typeof(Evmero.Syvitor.BusinessRules.BOMLine));
			q1.AddAttribute("Flag");
			q1.AddAttribute("Id");
			q1.AddAttribute("Line");
			q1.AddAttribute("MaterielId");
			q1.AddAttribute("Percent");
			q1.AddAttribute("Quantity");
			q1.AddAttribute("UnitId");
			q1.AddAttribute("DefaultUse");
			PersistenceLayer.Condition cond1 = q1.GetQueryCondition();
			if(flag!="")
			{
				cond1.AddEqualTo("Flag", flag);
			}
			PersistenceLayer.Query q2 = new PersistenceLayer.Query(typeof(Evmero.Syvitor.BusinessRules.BOM));
			q2.AddAttribute("Id","BOMId");
			// The Code condition is always added, so an empty bomCode only finds BOMs whose Code
			// is empty.
			q2.GetQueryCondition().AddEqualTo("Code",bomCode);
			// Joins each line's BOMId to BOM.Id, so only lines of BOMs with the given code come
			// back.
			q1.AddJoinQuery("BOMId", q2, "Id");
			return q1.Execute();
		}

		/// check bom code uniqueness
		public static bool CheckBOMIsUnique(Evmero.Syvitor.BusinessRules.BOM b)
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.BOM));
			crt.GetNewCondition().AddEqualTo("Code", b.Code);
			// Any stored BOM with the same Code, including b's own saved record, makes this return
			// false.
			if(crt.AsCursor().HasObject())
			{
				return false;
			}
			return true;
		}

		/// save BOMDetail
		public static void SaveBOM(Evmero.Syvitor.BusinessRules.BOM b, DataTable dt)
		{
			// The header save, the deletion of every existing line and the saving of the new lines
			// all go through one transaction, committed together by Process.
			PersistenceLayer.Transaction trans = new PersistenceLayer.Transaction();
			trans.AddSaveObject(b);
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.BOMLine));
			crt.GetNewCondition().AddEqualTo("BOMId", b.Id);
			PersistenceLayer.ObjectCursor cursor=crt.AsCursor();
			while(cursor.HasObject())
			{
				trans.AddDeleteObject((Evmero.Syvitor.BusinessRules.BOMLine)cursor.NextObject());
			}

			for(int i=0;i<dt.Rows.Count;i++)
			{
				DataRow dr = dt.Rows[i];
				Evmero.Syvitor.BusinessRules.BOMLine bL = new Evmero.Syvitor.BusinessRules.BOMLine();
				bL.Id = dr["Id"].ToString();
				bL.BOMId = b.Id;
				bL.Flag = "Y";
				// Line numbers come from the row index, so the rows are renumbered 0..n-1 on every
				// save whatever the table held.
				bL.Line = i;
				bL.MaterielId = dr["MaterielId"].ToString();
				bL.Percent = dr["Percent"].ToString();
				bL.DefaultUse = dr["DefaultUse"].ToString();
				string strq = dr["Quantity"].ToString();
				// An empty Quantity cell is stored as 0; otherwise Double.Parse is used, e.g.
				// "2.5" becomes 2.5, while "abc" throws before Process, so nothing is written.
				if(strq == "")
				{
					bL.Quantity = 0;
				}
				else
				{
					bL.Quantity = Double.Parse(strq);
				}
				bL.UnitId = dr["UnitId"].ToString();
				trans.AddSaveObject(bL);
			}
			trans.Process();
		}

		/// delete bom record with its lines
		public static bool DeleteBOM(string id)
		{
			if(id!="")
			{
				PersistenceLayer.Transaction trans = new PersistenceLayer.Transaction();

				Evmero.Syvitor.BusinessRules.BOM o = new Evmero.Syvitor.BusinessRules.BOM();
				o.Id = id;
				o.Retrieve();
				// If no BOM has this id nothing is queued, and Process runs on an empty
				// transaction, so true comes back unless it throws.
				if(o.IsPersistent)	//if object is persistent
				{
					trans.AddDeleteObject(o);
					PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.BOMLine));
					crt.GetNewCondition().AddEqualTo("BOMId", id);
					PersistenceLayer.ObjectCursor cursor=crt.AsCursor();
					while(cursor.HasObject())
					{
						trans.AddDeleteObject((Evmero.Syvitor.BusinessRules.BOMLine)cursor.NextObject());
					}
				}
				//if deleted success, return true, else return false
				try
				{
					trans.Process();
				}
				catch
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// delete bom records
		public static bool DeleteAllBOM(string[] ids)
		{
			bool result = true;
			try
			{
				// Each id is deleted in its own transaction, so a failure neither undoes earlier
				// deletions nor stops later ones; an empty array returns true, and a null array
				// throws into the catch and returns false.
				for(int i=0;i<ids.Length;i++)
				{
					if(!DeleteBOM(ids[i]))
					{
						result = false;
					}
				}
			}
			catch
			{
				return false;
			}
			return result;
		}


		public static string GetBOMName(string code)
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.BOM));
			crt.GetNewCondition().AddEqualTo("Code",code);
			PersistenceLayer.ObjectCursor cursor=crt.AsCursor();
			// Only the first matching BOM is read; no match yields an empty string.
			if(cursor.HasObject())
			{
				return ((Evmero.Syvitor.BusinessRules.BOM)cursor.NextObject()).Name;
			}
			else
			{
				return "";
			}
		}

		/// get BOM lines with their materiel
		public static DataTable GetBOMLine(string id)
		{
			PersistenceLayer.Query ql=new PersistenceLayer.Query(typeof(Evmero.Syvitor.BusinessRules.BOMLine));
			ql.AddAttribute("BOMId");
			ql.AddAttribute("Percent");
			ql.AddAttribute("Quantity");
			ql.AddAttribute("DefaultUse");
			ql.GetQueryCondition().AddEqualTo("BOMId",id);

			PersistenceLayer.Query qm=new PersistenceLayer.Query(typeof(Evmero.Syvitor.BusinessRules.Materiel));
			qm.AddAttribute("Id");
			qm.AddAttribute("CatalogId");
			qm.AddAttribute("Code");
			qm.AddAttribute("Description");
			qm.AddAttribute("Spec");
			qm.AddAttribute("Unit");
			// Joins BOMLine.MaterielId to Materiel.Id, so each row carries the line's BOMId,
			// Percent, Quantity and DefaultUse next to the materiel's Id, CatalogId, Code,
			// Description, Spec and Unit.
			ql.AddJoinQuery("MaterielId",qm,"Id");
			return ql.Execute();
		}

		public static double GetPrice(string code)
		{
			PersistenceLayer.Query q = new PersistenceLayer.Query(typeof(Evmero.Syvitor.BusinessRules.BOM));
			q.GetQueryCondition().AddEqualTo("Code",code);
			q.AddAttribute("JGPrice");
			DataTable d=q.Execute();
			string price;
			if(d.Rows.Count>0)
			{
				// JGPrice is the only attribute requested, so column 0 of the first row holds it;
				// when no BOM has the code the price falls back to "0" and the method returns 0.
				price=d.Rows[0][0].ToString();
			}
			else
			{
				price="0";
			}
			return Double.Parse(price);
			
		}
	}
}
