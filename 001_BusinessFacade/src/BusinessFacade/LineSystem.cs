/*
 * Static helpers for production lines: listing lines, checking whether a code is unused, testing
 * for instructions and reading a line's code.
 */
using System;
using System.Data;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// 生产线的系统类
	/// </summary>
	public class LineSystem
	{

		/// <summary>
		/// 生产的构造函数
		/// </summary>
		public LineSystem()
		{
		}

		public static DataTable AllLine(string flag)
		{
			RetrieveCriteria rl = new RetrieveCriteria(typeof(Line));
			// A null flag throws on Trim. A blank flag lists every line, newest first, then by Id.
			if(flag.Trim() != "")
			{
				rl.GetNewCondition().AddEqualTo("Flag",flag);
			}
			rl.OrderBy("InsertDate",false);
			rl.OrderBy("Id");
			return rl.AsDataTable();			
		}

		public static bool CheckIsUnique(Line l)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(Line));
			Condition con = rc.GetNewCondition();
			con.AddEqualTo("Code",l.Code);
			if(rc.AsCursor().HasObject())
			{
				return false;
			}
			return true;
		}

		public static bool HasDetail(string lineId)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(Instruction));
			// An empty lineId applies no filter, so the result is true if any Instruction exists
			// at all.
			if(lineId != "")
			{
				rc.GetNewCondition().AddEqualTo("LineId",lineId);
			}
			if(rc.AsCursor().HasObject())
			{
				return true;
			}
			return false;
		}

		public static string GetLineCode(string id)
		{
			Line l = new Line();
			l.Id = id;
			l.Retrieve();
			if(l.IsPersistent)
			{
				return l.Code;
			}
			else
			{
				return "";
			}
		}
	}
}
