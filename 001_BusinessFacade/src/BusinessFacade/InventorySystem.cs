/*
 * Acts as a static facade over the persistence layer for stock documents: receive tickets,
 * over-take tickets and return tickets, their lines, inventory records and transaction history.
 * The list methods build a Query or RetrieveCriteria, add one condition for each filter argument
 * that is not empty, and return a DataTable. The save and delete methods queue a header and its
 * lines on one Transaction and apply them with a single Process call, so a ticket and its lines
 * change together. Small helpers turn reference ids into codes, flag letters into display names
 * and inventory rows into quantity and cost figures. No state is kept between calls.
 */
using System;
using System.Data;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// 库存的系统类
	/// </summary>
	public class InventorySystem
	{
		public InventorySystem()
		{
		}

		/// <summary>
		/// 得到所有的收料单
		/// </summary>
		/// <returns></returns>
		public static DataTable AllMaterielRT(string mCode,string mOrderHeadId,string startDate,string endDate,string flag)
		{
			//创建Query
			Query q = new Query(typeof(ReceiveTicket));
			q.AddAttribute("Id");
			q.AddAttribute("Code");
			q.AddAttribute("CustomId");
			q.AddAttribute("Flag");
			q.AddAttribute("Remark");
			q.AddAttribute("InsertDate");
			q.AddAttribute("InsertOperater");	
			q.AddAttribute("OrderHeadId");
			//处理where条件
			q.OrderBy("InsertDate",false);
			// Each text filter below is skipped when its argument is the empty string. Flag is
			// skipped only when it is "*", so passing "" for flag filters on an empty Flag value
			// rather than disabling the filter.
			Condition con = q.GetQueryCondition();			
			if(mCode != "")
			{
				con.AddEqualTo("Code",mCode);
			}
			if(startDate != "")
			{
				// DateTime.Parse throws FormatException on text that is not a date, before the
				// query runs.
				con.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));
			}
			if(endDate != "")
			{
				// A date-only endDate parses to midnight, so the bound is that instant and not the
				// end of that day.
				con.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));
			}
			if(flag != "*")
			{
				con.AddEqualTo("Flag",flag);
			}
			if(mOrderHeadId != "")
			{
				con.AddEqualTo("OrderHeadId",mOrderHeadId);
			}
			//查询数据
			return q.Execute();
		}

		/// <summary>
		/// 得到所有的领料单
		/// </summary>
		/// <returns></returns>
		public static DataTable AllMaterielOT(string mCode,string mLineId,string mCustomId,string startDate,string endDate,string flag)
		{
			//创建Query
			Query q = new Query(typeof(OverTake));
			q.AddAttribute("Id");
			q.AddAttribute("Code");
			q.AddAttribute("CustomId");
			q.AddAttribute("Flag");
			q.AddAttribute("Remark");
			q.AddAttribute("InsertDate");
			q.AddAttribute("InsertOperater");	
			q.AddAttribute("LineId");
			//处理where条件
			q.OrderBy("InsertDate",false);
			// Uses the same filter scheme as AllMaterielRT, with line and customer filters in
			// place of the order head filter. Results are sorted newest InsertDate first.
			Condition con = q.GetQueryCondition();			
			if(mCode != "")
			{
				con.AddEqualTo("Code",mCode);
			}
			if(startDate != "")
			{
				con.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));
			}
			if(endDate != "")
			{
				con.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));
			}
			if(flag != "*")
			{
				con.AddEqualTo("Flag",flag);
			}
			if(mLineId !="")
			{
				con.AddEqualTo("LineId",mLineId);
			}
			if(mCustomId !="")
			{
				con.AddEqualTo("CustomId",mCustomId);
			}
			//查询数据
			return q.Execute();
		}

		/// <summary>
		/// 得到所有的退料单
		/// </summary>
		/// <param name="mCode"></param>
		/// <param name="mLineId"></param>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <param name="flag"></param>
		/// <returns></returns>
		public static DataTable AllReturnTicket(string mCode,string mLineId,string startDate,string endDate,string flag)
		{
			//创建Query
			Query q = new Query(typeof(ReturnTicket));
			q.AddAttribute("Id");
			q.AddAttribute("Code");
			q.AddAttribute("Flag");
			q.AddAttribute("Remark");
			q.AddAttribute("InsertDate");
			q.AddAttribute("InsertOperater");	
			q.AddAttribute("LineId");
			q.AddAttribute("ReturnDate");
			//处理where条件
			q.OrderBy("InsertDate",false);
			// Uses the same filter scheme as the two list methods above. Only the line filter is
			// added, and results are sorted newest first.
			Condition con = q.GetQueryCondition();			
			if(mCode != "")
			{
				con.AddEqualTo("Code",mCode);
			}
			if(startDate != "")
			{
				con.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));
			}
			if(endDate != "")
			{
				con.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));
			}
			if(flag != "*")
			{
				con.AddEqualTo("Flag",flag);
			}
			if(mLineId != "")
			{
				con.AddEqualTo("LineId",mLineId);
			}			
			//查询数据
			return q.Execute();
		}

		public static DataTable AllReturnTicketLine(string rtid)
		{
			// Filters return ticket lines by parent ticket id only, with no ordering applied.
			RetrieveCriteria rl = new RetrieveCriteria(typeof(ReturnTicketLine));
			Condition con = rl.GetNewCondition();
			con.AddEqualTo("ReturnTicketId",rtid);
			return rl.AsDataTable();
		}

		public static DataTable AllMaterielRTLine(string rtid)
		{
			RetrieveCriteria rl = new RetrieveCriteria(typeof(ReceiveTicketLine));
			Condition con = rl.GetNewCondition();
			con.AddEqualTo("ReceiveTicketId",rtid);
			return rl.AsDataTable();
		}

		/// <summary>
		/// Resolves a reference id to a readable number by loading the document type that transType
		/// names. ReceiveTicket, OverTake and ReturnTicket give Code, and Instruction gives
		/// SerialNO. An unknown transType, or an id that loads nothing (IsPersistent false), yields
		/// the empty string.
		/// </summary>
		public static string GetReferenceCode(string transType,string reference)
		{
			string result = "";
			switch(transType)
			{
				case MaterialTransType.RECEIVETICKET:
					ReceiveTicket rt = new ReceiveTicket();
					rt.Id = reference;
					rt.Retrieve();
					if(rt.IsPersistent)
					{
						result = rt.Code;
					}
					else
					{
						result = "";
					}
					break;
				case MaterialTransType.INSTRUCTIONTICKET:
					Instruction si = new Instruction();
					si.Id = reference;
					si.Retrieve();
					if(si.IsPersistent)
					{
						result = si.SerialNO;
					}
					else
					{
						result = "";
					}
					break;
				case MaterialTransType.OVERTAKE:
					OverTake ot = new OverTake();
					ot.Id = reference;
					ot.Retrieve();
					if(ot.IsPersistent)
					{
						result = ot.Code;
					}
					else
					{
						result = "";
					}
					break;
				case MaterialTransType.RETURNTICKET:
					ReturnTicket retic = new ReturnTicket();
					retic.Id = reference;
					retic.Retrieve();
					if(retic.IsPersistent)
					{
						result = retic.Code;
					}
					else
					{
						result = "";
					}
					break;
				default:
					break;
			}
			return result;
		}

		/// <summary>
		/// Computes the quantity-weighted average cost across every inventory row of one material.
		/// Example: rows of 10 at 2.0 and 30 at 4.0 give amount 20 + 120 = 140 and quantity 40, so
		/// outUnitCost is 3.5 and outQuantity is 40.
		/// </summary>
		public static void GetInventoryByM(string materielId, out double outUnitCost,out double outQuantity)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(Inventory));
			Condition con = rc.GetNewCondition();
			con.AddEqualTo("MaterielId",materielId);
			con.AddNotEqualTo("Quantity",0);
			ObjectCursor oc = rc.AsCursor();
			double amount = 0;
			double quantity = 0;
			while(oc.HasObject())
			{
				Inventory ic = (Inventory) oc.NextObject();
				quantity = quantity+ic.Quantity;
				amount = amount+ic.Quantity*ic.UnitCost;
			}
			// If the quantities cancel out, for instance +5 and -5, the total is zero. Both
			// outputs are then set to 0, which also avoids dividing by zero.
			if(quantity != 0)
			{
				outUnitCost = amount/quantity;
				outQuantity = quantity;
			}
			else
			{
				outUnitCost = 0;
				outQuantity = 0;
			}
		}

		/// <summary>
		/// 是否存在相应的RT
		/// </summary>
		/// <param name="rtCode"></param>
		/// <returns></returns>
		public static bool CheckRTIsExist(string rtCode)
		{
			// Returns true as soon as at least one ReceiveTicket carries the code, so duplicate
			// codes still read as true.
			RetrieveCriteria rc = new RetrieveCriteria(typeof(ReceiveTicket));
			Condition con = rc.GetNewCondition();
			con.AddEqualTo("Code",rtCode);
			if(!rc.AsCursor().HasObject())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 保存RT和RTLine
		/// </summary>
		/// <param name="rt"></param>
		/// <param name="rtLines"></param>
		public static void SaveRTWithLine(ReceiveTicket rt,DataTable rtLines)
		{

			// All lines stored under rt.Id are queued for deletion, and each table row is then
			// queued as a save, so after Process the ticket's lines become exactly the table's
			// rows.
			Transaction tran = new Transaction();
			tran.AddSaveObject(rt);
			RetrieveCriteria rc = new RetrieveCriteria(typeof(ReceiveTicketLine));
			Condition con = rc.GetNewCondition();
			con.AddEqualTo("ReceiveTicketId",rt.Id);
			ObjectCursor oc = rc.AsCursor();

			while(oc.HasObject())
			{
				tran.AddDeleteObject((ReceiveTicketLine)oc.NextObject());		
			}

			for(int i = 0;i<rtLines.Rows.Count;i++)
			{
				ReceiveTicketLine rtl = new ReceiveTicketLine();
				DataRow dr = rtLines.Rows[i];
				
				rtl.Id = dr["Id"].ToString();
				// A blank ActualQuantity becomes 0. ReferenceQuantity and UnitCost go straight to
				// double.Parse, so a blank or non-numeric value throws here, before Process runs,
				// and nothing queued is applied.
				rtl.ActualQuantity = dr["ActualQuantity"].ToString()==""?0.00:double.Parse(dr["ActualQuantity"].ToString());
				// Line numbers follow the row order of the table, starting at 0.
				rtl.Line = i;
				rtl.MaterielId = dr["MaterielId"].ToString();
				rtl.ReceiveTicketId = rt.Id;
				rtl.ReferenceQuantity = double.Parse(dr["ReferenceQuantity"].ToString());
				rtl.UnitCost = double.Parse(dr["UnitCost"].ToString());
				rtl.UnitId = dr["UnitId"].ToString();

				tran.AddSaveObject(rtl);
			}
			tran.Process();
		}

		/// <summary>
		/// 得到相应的Flag
		/// </summary>
		/// <param name="flag"></param>
		/// <returns></returns>
		public static string GetRTFlagName(string flag)
		{
			// "Y" maps to partly received and "C" to fully received. Any other value, null
			// included, maps to not received.
			switch(flag)
			{
				case "Y":
					return "部分入库";
				case "C":
					return "全部入库";
				default:
					return "未入库";
			}
		}

		/// <summary>
		/// 得到相应的Flag
		/// </summary>
		/// <param name="flag"></param>
		/// <returns></returns>
		public static string GetReturnTicketFlagName(string flag)
		{
			switch(flag)
			{
				case "Y":
					return "已入库";
				default:
					return "未入库";
			}
		}

		public static void DeleteReceiveTicket(string id)
		{
			ReceiveTicket rt = new ReceiveTicket();
			rt.Id = id;
			rt.Retrieve();
			// The transaction is created even when the ticket is not found, and Process then runs
			// with nothing queued.
			Transaction tran = new Transaction();
			if(rt.IsPersistent)
			{
				tran.AddDeleteObject(rt);
				RetrieveCriteria rc = new RetrieveCriteria(typeof(ReceiveTicketLine));
				Condition con = rc.GetNewCondition();
				con.AddEqualTo("ReceiveTicketId",id);
				ObjectCursor oc = rc.AsCursor();
				while(oc.HasObject())
				{
					tran.AddDeleteObject((ReceiveTicketLine)oc.NextObject());		
				}
			}
			tran.Process();			
		}

		public static void DeleteOverTake(string id)
		{
			OverTake rt = new OverTake();
			rt.Id = id;
			rt.Retrieve();
			Transaction tran = new Transaction();
			if(rt.IsPersistent)
			{
				tran.AddDeleteObject(rt);
				RetrieveCriteria rc = new RetrieveCriteria(typeof(OverTakeLine));
				Condition con = rc.GetNewCondition();
				con.AddEqualTo("OverTakeId",id);
				ObjectCursor oc = rc.AsCursor();
				while(oc.HasObject())
				{
					tran.AddDeleteObject((OverTakeLine)oc.NextObject());		
				}
			}
			tran.Process();						
		}

		/// <summary>
		/// 批量删除超领单,已经开始出库的不删除
		/// </summary>
		/// <returns>全部删除返回true,有未删除的返回false</returns>
		public static bool DeleteAllOverTake(string[] ids)
		{
			// Only tickets whose Flag is "N" are deleted, each in its own transaction through
			// DeleteOverTake. Any other flag sets result to false but the loop continues, so
			// deletions already done are kept.
			bool result = true;
			for(int i=0;i<ids.Length;i++)
			{
				OverTake ot = new OverTake();
				ot.Id = ids[i];
				ot.Retrieve();
				if(ot.Flag == "N")
					DeleteOverTake(ids[i]);
				else
					result = false;
			}
			return result;
		}

		/// <summary>
		/// 批量删除退领单,已经开始入库的不删除
		/// </summary>
		/// <returns>全部删除返回true,有未删除的返回false</returns>
		public static bool DeleteAllReturnTicket(string[] ids)
		{
			// Uses the same rule as DeleteAllOverTake: only Flag "N" tickets go through
			// DeleteReturnTicket, and a skipped id only makes the result false.
			bool result = true;
			for(int i=0;i<ids.Length;i++)
			{
				ReturnTicket rt = new ReturnTicket();
				rt.Id = ids[i];
				rt.Retrieve();
				if(rt.Flag == "N")
					DeleteReturnTicket(ids[i]);
				else
					result = false;
			}
			return result;
		}

		public static void DeleteReturnTicket(string id)
		{
			ReturnTicket rt = new ReturnTicket();
			rt.Id = id;
			rt.Retrieve();
			Transaction tran = new Transaction();
			if(rt.IsPersistent)
			{
				tran.AddDeleteObject(rt);
				RetrieveCriteria rc = new RetrieveCriteria(typeof(ReturnTicketLine));
				Condition con = rc.GetNewCondition();
				con.AddEqualTo("ReturnTicketId",id);
				ObjectCursor oc = rc.AsCursor();
				while(oc.HasObject())
				{
					tran.AddDeleteObject((ReturnTicketLine)oc.NextObject());		
				}
			}
			tran.Process();						
		}

		/// <summary>
		/// Reads the first matching Inventory row only, with no summing, unlike GetInventoryByM. It
		/// returns 0 when the material has no row.
		/// </summary>
		public static double GetInventorys(string id)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(Inventory));
			Condition con= rc.GetNewCondition();
			con.AddEqualTo("MaterielId",id);
			ObjectCursor oc = rc.AsCursor();
			if(oc.HasObject())
			{
				return ((Inventory)oc.NextObject()).Quantity;
			}
			else
			{
				return 0;
			}
		}

		public static double GetUnitCost(string id)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(Inventory));
			Condition con= rc.GetNewCondition();
			con.AddEqualTo("MaterielId",id);
			ObjectCursor oc = rc.AsCursor();
			if(oc.HasObject())
			{
				// Takes the first matching row and rounds its cost to four decimals, for example
				// 3.14159 becomes 3.1416.
				return Math.Round(((Inventory)oc.NextObject()).UnitCost,4);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// OT单号是否唯一
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static bool CheckOverTakeIsUnique(string code)
		{
			// Returns true only when no OverTake already uses the code.
			RetrieveCriteria rc = new RetrieveCriteria(typeof(OverTake));
			Condition con = rc.GetNewCondition();
			con.AddEqualTo("Code",code);
			if(rc.AsCursor().HasObject())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// RE单是否唯一
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static bool CheckReturnTicketIsUnique(string code)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(ReturnTicket));
			Condition con = rc.GetNewCondition();
			con.AddEqualTo("Code",code);
			if(rc.AsCursor().HasObject())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 得到相应的Flag
		/// </summary>
		/// <param name="flag"></param>
		/// <returns></returns>
		public static string GetOTFlagName(string flag)
		{
			switch(flag)
			{
				case "Y":
					return "部分已领";
				case "C":
					return "全部领取";
				default:
					return "未领";
			}
		}

		public static DataTable AllOverTakeLines(string id)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(OverTakeLine));
			Condition con = rc.GetNewCondition();
			con.AddEqualTo("OverTakeId",id);
			return rc.AsDataTable();
		}

		/// <summary>
		/// Joins TransHead to TransLine through TransHeadId, and TransLine to Materiel through
		/// MaterielId, giving one row per transaction line with the material code. Empty arguments
		/// skip their filter.
		/// </summary>
		public static DataTable AllTransLine(string transType,string reference,string startDate,string endDate,string operater,
			string BomCode,string customid,string lineid)
		{
			Query q = new Query(typeof(TransHead));
			q.AddAttribute("CustomId");
			// The aliases TransHeadId and TransLineId keep the two Id columns apart in the joined
			// result.
			q.AddAttribute("Id","TransHeadId");
			q.AddAttribute("InsertDate");
			q.AddAttribute("InsertOperater");
			q.AddAttribute("LineId");
			q.AddAttribute("Reference");
			q.AddAttribute("TransType");
			q.OrderBy("InsertDate",false);
			Condition con = q.GetQueryCondition();
			if(transType != "")
			{
				con.AddEqualTo("TransType",transType);
			}
			if(reference != "")
			{
				con.AddEqualTo("Reference",reference);
			}
			if(startDate != "")
			{
				con.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));
			}
			if(endDate != "")
			{
				con.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));
			}
			if(operater != "")
			{
				con.AddEqualTo("InsertOperater",operater);
			}
			if(customid != "")
			{
				con.AddEqualTo("CustomId",customid);
			}
			if(lineid != "")
			{
				con.AddEqualTo("LineId",lineid);
			}

			Query q2 = new Query(typeof(TransLine));
			q2.AddAttribute("ActualQuantity");
			q2.AddAttribute("ReferenceQuantity");
			q2.AddAttribute("UnitCost");
			q2.AddAttribute("UnitId");
			q2.AddAttribute("Id","TransLineId");
			
			Query q3 = new Query(typeof(Materiel));
			q3.AddAttribute("Code");
			if(BomCode != "")
			{
				// BomCode filters on the joined material's Code, so only lines of that material
				// remain.
				q3.GetQueryCondition().AddEqualTo("Code",BomCode);
			}
			q2.AddJoinQuery("MaterielId",q3,"Id");

			q.AddJoinQuery("Id",q2,"TransHeadId");

			return q.Execute();
		}

		public static DataTable GetReceiveTicketLine(string id)
		{
			Query q = new Query(typeof(ReceiveTicketLine));
			q.AddAttribute("ActualQuantity");
			q.AddAttribute("MaterielId");
			q.AddAttribute("ReferenceQuantity");
			q.AddAttribute("UnitCost");
			// Joins each receive ticket line to its Materiel row to add catalog, description and
			// unit.
			q.GetQueryCondition().AddEqualTo("ReceiveTicketId",id);
			Query q2 = new Query(typeof(Materiel));
			q2.AddAttribute("CatalogId");
			q2.AddAttribute("Description");
			q2.AddAttribute("Id");
			q2.AddAttribute("Unit");
			q.AddJoinQuery("MaterielId",q2,"Id");
			return q.Execute();
		}

		public static DataTable GetOverTakeLine(string id)
		{
			Query q = new Query(typeof(OverTakeLine));
			q.AddAttribute("OverTakePercent");
			q.AddAttribute("MaterielId");
			q.AddAttribute("UnitId");
			q.AddAttribute("OverTakeQuantity");
			q.AddAttribute("ReceiveTicketAmount");
			q.AddAttribute("ReceiveTicketQuantity");
			q.AddAttribute("StructionId");
			q.AddAttribute("InstructionLineDetQuantity");

			q.GetQueryCondition().AddEqualTo("OverTakeId",id);

			return q.Execute();
		}

		public static DataTable GetReturnTicketLine(string id)
		{
			Query q = new Query(typeof(ReturnTicketLine));
			q.AddAttribute("MaterielId");
			q.AddAttribute("StructionId");
			q.AddAttribute("Quantity");
			q.AddAttribute("ReturnTicketQuantity");
			q.AddAttribute("UnitId");

			q.GetQueryCondition().AddEqualTo("ReturnTicketId",id);

			return q.Execute();
		}

		public static DataTable GetLackMateriel(string mid)
		{
			// Lists order lines for one material, joined to their Order through OrderId and to the
			// OrderHead through OrderHeadId. Lines whose order head has Flag "Y" are left out.
			Query q = new Query(typeof(OrderLine));
			q.AddAttribute("UnitQuantity");
			q.AddAttribute("MaterielID");
			q.AddAttribute("Quantity","MaterielQ");
			q.GetQueryCondition().AddEqualTo("MaterielID",mid);


			Query q2 = new Query(typeof(Order));
			q2.AddAttribute("BOMCode");
			q2.AddAttribute("CompleteQuantity");
			q2.AddAttribute("Quantity");
			q2.AddAttribute("InsertDate");

			Query q3 = new Query(typeof(OrderHead));
			q3.AddAttribute("InsertDate");
			q3.AddAttribute("Id");
			q3.AddAttribute("Code");
			q3.GetQueryCondition().AddNotEqualTo("Flag","Y");
			q2.AddJoinQuery("OrderHeadId",q3,"Id");
			q.AddJoinQuery("OrderId",q2,"Id");

			return q.Execute();
		}

		public static void GetRTQuantity(string rtid,out string quantity,out string actualQuantity)
		{
			Query q = new Query(typeof(ReceiveTicketLine));
			// The columns come back in call order: index 0 holds the ReferenceQuantity sum and
			// index 1 holds the ActualQuantity sum.
			q.SelectSum("ReferenceQuantity","Quantity");
			q.SelectSum("ActualQuantity","ActualQuantity");
			q.GetQueryCondition().AddEqualTo("ReceiveTicketId",rtid);
			
			DataTable dt = q.Execute();
			quantity = "0";
			actualQuantity = "0";
			if(dt.Rows.Count>0)
			{
				quantity = dt.Rows[0][0].ToString();
				actualQuantity = dt.Rows[0][1].ToString();
				
			}
			// A sum over no lines reads as an empty string through ToString, so it is reported as
			// "0".
			if(quantity == "")
			{
				quantity = "0";
			}
			if(actualQuantity == "")
			{
				actualQuantity = "0";
			}
			
		}

		/// <summary>
		/// Returns one row per LineId for over-take tickets whose Flag is not "N", within the
		/// optional line and date filters.
		/// </summary>
		public static DataTable GetOverTakeStatLine(string line,string from,string end)
		{
			Query q = new Query(typeof(OverTake));
			q.AddAttribute("LineId");
			Condition con = q.GetQueryCondition();
			if(line != "")
			{
				con.AddEqualTo("LineId",line);
			}
			if(from != "")
			{
				con.AddGreaterThanOrEqualTo("InsertDate",from);
			}
			if(end  != "")
			{
				// The end date is parsed to midnight and moved forward one day, with a strict
				// less-than test, so tickets inserted at any time on the end day are counted.
				con.AddLessThan("InsertDate",DateTime.Parse(end).AddDays(1));
			}
			con.AddNotEqualTo("Flag","N");
			q.GroupBy("LineId");
			return q.Execute();
		}

		public static DataTable GetOverTakeStatDetail(string line,string from,string end)
		{
			// Totals ReceiveTicketQuantity as AllQ and ReceiveTicketAmount as AllA for each
			// material, over the tickets of one line.
			Query q = new Query(typeof(OverTakeLine));
			q.AddAttribute("MaterielId");
			q.SelectSum("ReceiveTicketQuantity","AllQ");
			q.SelectSum("ReceiveTicketAmount","AllA");

			Query q2 = new Query(typeof(OverTake));
			q2.AddAttribute("LineId");

			// The line condition is always added, even when line is empty.
			q2.GetQueryCondition().AddEqualTo("LineId",line);
			if(from != "")
			{
				q2.GetQueryCondition().AddGreaterThanOrEqualTo("InsertDate",from);
			}
			if(end  != "")
			{
				q2.GetQueryCondition().AddLessThan("InsertDate",DateTime.Parse(end).AddDays(1));
			}

			q2.GroupBy("LineId");
			q.GroupBy("MaterielId");

			q.AddJoinQuery("OverTakeId",q2,"Id");

			return q.Execute();
		}
	}
}
