/*
 * Static helpers over the persistence layer for production instructions, their lines and the
 * per-material details of each line. Read methods build a Query or RetrieveCriteria, add a filter
 * only for each non-empty argument, join related tables and return a DataTable. Write methods
 * queue every change on one Transaction and submit it with a single Process call at the end.
 * Saving a line adds its Quantity to the order's CompleteQuantity, and deleting a line or a whole
 * instruction subtracts it again, so saves and deletes must stay paired for that total to stay
 * right.
 */
using System;
using System.Collections;
using System.Data;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// All shown members are static and no instance state is kept, so callers use the methods
	/// without creating an object.
	/// </summary>
	public class InstructionSystem
	{
		public InstructionSystem()
		{
		}

		// 获得指令列表依据 移转类型进行查询
		public static DataTable AllInstruction(string mSerialNO,string bomCode,string lineId,string startDate,string endDate,string flag)
		{
			// The attributes added here are the columns of the returned table.
			Query listQuery = new Query(typeof(Instruction));
			listQuery.AddAttribute("Id");
			listQuery.AddAttribute("SerialNO");
			listQuery.AddAttribute("CompleteDate");
			listQuery.AddAttribute("EndDate");
			listQuery.AddAttribute("Flag");
			listQuery.AddAttribute("FromDate");
			listQuery.AddAttribute("InsertDate");
			listQuery.AddAttribute("LineId");
			listQuery.AddAttribute("OrderHeadId");
			 
			listQuery.OrderBy("InsertDate",false);
			Condition condition=listQuery.GetQueryCondition();
			// A null argument is not equal to "" and so still adds a condition; callers pass "" to
			// skip a filter.
			if (mSerialNO != "")
			{
				condition.AddEqualTo("SerialNO", mSerialNO);
			}

			// Both date bounds are inclusive, and DateTime.Parse throws FormatException on text it
			// cannot read.
			if (startDate != "")
				condition.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));

			if (endDate != "")
				condition.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));

			// "*" turns the flag filter off; any other value, even "", filters on an exact Flag
			// match.
			if (flag != "*")
			{
				condition.AddEqualTo("Flag", flag);
			}

			if (lineId != "")
			{
				condition.AddEqualTo("LineId", lineId);
			}

			// The join on Id = InstructionId keeps only instructions that have a line with the
			// given BOMCode.
			if (bomCode != "")
			{
				Query subQuery = new Query(typeof(InstructionLine));				
				subQuery.AddAttribute("Id","InstructionLineId");
				Condition subCondition = subQuery.GetQueryCondition();
				subCondition.AddEqualTo("BOMCode", bomCode);
				listQuery.AddJoinQuery("Id", subQuery, "InstructionId");
			}

			return listQuery.Execute();
		}


		// 获得指令列表依据 移转类型进行查询
		public static DataTable GetInstruction(string mSerialNO,string bomCode,string lineId,string startDate,string endDate,string[] flag)
		{
			Query listQuery = new Query(typeof(Instruction));
			listQuery.AddAttribute("Id");
			listQuery.AddAttribute("SerialNO");
			listQuery.AddAttribute("CompleteDate");
			listQuery.AddAttribute("EndDate");
			listQuery.AddAttribute("Flag");
			listQuery.AddAttribute("FromDate");
			listQuery.AddAttribute("InsertDate");
			listQuery.AddAttribute("LineId");
			listQuery.AddAttribute("OrderHeadId");
			 
			listQuery.OrderBy("InsertDate",false);
			Condition condition=listQuery.GetQueryCondition();
			if (mSerialNO != "")
			{
				condition.AddEqualTo("SerialNO", mSerialNO);
			}

			if (startDate != "")
				condition.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));

			if (endDate != "")
				condition.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));

			// Same as AllInstruction except that Flag may match any of several values; an empty
			// array skips the filter and a null array throws.
			if (flag.Length>0)
			{
				condition.AddIn("Flag",flag);
			}

			if (lineId != "")
			{
				condition.AddEqualTo("LineId", lineId);
			}

			if (bomCode != "")
			{
				Query subQuery = new Query(typeof(InstructionLine));				
				subQuery.AddAttribute("Id","InstructionLineId");
				Condition subCondition = subQuery.GetQueryCondition();
				subCondition.AddEqualTo("BOMCode", bomCode);
				listQuery.AddJoinQuery("Id", subQuery, "InstructionId");
			}

			return listQuery.Execute();
		}



		// 依据标识取得标识名称
		public static string GetFlagName(string flag)
		{
			string FName = "";
			// Any value not listed, including null, falls to the default name.
			switch (flag)
			{
				case "O":
					FName = "生产完成";break;
				case "C":
					FName = "全部送检";break;
				case "B":
					FName = "部分送检";break;
				case "A":
					FName = "指令结束";break;
				case "N":
					FName = "取消作废";break;
				case "T":
					FName = "领料生产中";break;
				default:
					FName = "未领料";break;
			}
			return FName;
		}

		/// <summary>
		/// Saves one instruction line, raises the linked order's CompleteQuantity by the line
		/// quantity, and creates one detail per OrderLine id in details, all in one transaction.
		/// </summary>
		public static void SaveInstructionLineWithDetail(InstructionLine l, System.Collections.ArrayList details)
		{
			Transaction tran = new Transaction();
			tran.AddSaveObject(l);

                        Order ord = new Order();
			ord.Id = l.OrderId;
			ord.Retrieve();
			// If the order is not found, the line and its details are still saved and no order
			// total changes.
			if (ord.IsPersistent)
			{
				// 订单排期统计发出量添加
				ord.CompleteQuantity += l.Quantity;
				// Every save sets the order Flag to "D", whatever it was before.
				ord.Flag = "D";
				tran.AddSaveObject(ord);
			}

			for(int i=0;i<details.Count;i++)
			{
				OrderLine ol = new OrderLine();
				// details holds OrderLine ids; ids that do not retrieve a stored row are skipped.
				ol.Id = details[i].ToString();
				ol.Retrieve();
				if (ol.IsPersistent)
				{
					InstructionLineDet d = new InstructionLineDet();
					// Each detail gets a fresh id from LoginSystem.GetTableId before it is queued.
					d.Id = LoginSystem.GetTableId("InstructionLineDet").ToString();
					d.InstructionLineId = l.Id;
					d.Line = i;
					d.MaterielId = ol.MaterielID;
					d.UnitQuantity = ol.UnitQuantity;
					d.UnitId = ol.UnitId;
					// Planned quantity is the line quantity times the per-unit usage, for example
					// 3 units with UnitQuantity 2 give 6.
					d.Quantity = l.Quantity*d.UnitQuantity; // 指令量
					d.ActualQuantity = 0;
					d.OverTake = 0;
					d.ReturnQuantity =0;
					
					tran.AddSaveObject(d);
				}
			}

			// Nothing is written until Process runs, so an exception before this line leaves the
			// database untouched.
			tran.Process();
		}

		// 查询生产指令单身
		public static DataTable AllInstructionLine(string iid)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(InstructionLine));
			Condition condition=rc.GetNewCondition();
			condition.AddEqualTo("InstructionId", iid);
			return rc.AsDataTable();
		}

		// 判断生产指令是否完成
		public static bool InstructionIsComplete(string iid)
		{
			Instruction m = new Instruction();
			m.Id = iid;
			m.Retrieve();
			if (m.IsPersistent)
			{
				// Only flags "C" and "A" count as complete; an id that is not found also gives
				// false.
				if (m.Flag=="C" || m.Flag=="A")
					return true;
				else
					return false;
			}
			else
				return false;
		}

		// 删除生产指令明细
		public static bool DeleteInstructionLineWithDetail(string ilid)
		{
			InstructionLine l = new InstructionLine();
			l.Id = ilid;
			l.Retrieve();

			Transaction tran = new Transaction();
			tran.AddDeleteObject(l);

			Order ord = new Order();
			ord.Id = l.OrderId;
			ord.Retrieve();
			// Mirrors the addition in SaveInstructionLineWithDetail so the order total drops by
			// the deleted line quantity.
			if (ord.IsPersistent)
			{
				// 订单排期统计发出量扣减
				ord.CompleteQuantity -= l.Quantity;
				tran.AddSaveObject(ord);
			}

			RetrieveCriteria rc = new RetrieveCriteria(typeof(InstructionLineDet));
			Condition condition=rc.GetNewCondition();
			condition.AddEqualTo("InstructionLineId",ilid);
			ObjectCursor oc = rc.AsCursor();
			while (oc.HasObject())
			{
				tran.AddDeleteObject((InstructionLineDet)oc.NextObject());
			}

			// Only a failure inside Process is turned into false; exceptions from the earlier
			// Retrieve calls still propagate.
			try
			{
				tran.Process();
				return true;
			}
			catch
			{
				return false;
			}
		}

		// 删除生产指令
		public static void DeleteInstruction(string id)
		{
			Transaction tran = new Transaction();
			Instruction i = new Instruction();
			i.Id = id;
			i.Retrieve();
			tran.AddDeleteObject(i);

			// 生产指令明细删除
			RetrieveCriteria rc = new RetrieveCriteria(typeof(InstructionLine));
			Condition condition=rc.GetNewCondition();
			condition.AddEqualTo("InstructionId",id);
			ObjectCursor oc = rc.AsCursor();
			// Lines of the same order share one cached Order object, so their subtractions
			// accumulate: lines of 10 and 5 on an order with CompleteQuantity 30 leave it at 15.
			Hashtable ords = new Hashtable(); // 同一订单成品的各明细扣减同一对象
			while (oc.HasObject())
			{
				
				InstructionLine il = (InstructionLine)oc.NextObject();
				
				RetrieveCriteria rc1 = new RetrieveCriteria(typeof(InstructionLineDet));
				Condition condition1=rc1.GetNewCondition();
				condition1.AddEqualTo("InstructionLineId",il.Id);
				ObjectCursor oc1 = rc1.AsCursor();
				while (oc1.HasObject())
				{
					tran.AddDeleteObject((InstructionLineDet)oc1.NextObject());
				}

				// Hashtable returns null for a missing key, which triggers a single retrieve per
				// order id.
				Order ord = (Order)ords[il.OrderId];
				if (ord == null)
				{
					ord = new Order();
					ord.Id = il.OrderId;
					ord.Retrieve();
					ords[il.OrderId] = ord;
				}
				if (ord.IsPersistent)
				{
					// 订单排期统计发出量扣减
					ord.CompleteQuantity -= il.Quantity;
					tran.AddSaveObject(ord);
				}

				// Each line is queued for delete after its own details, and the instruction itself
				// was queued first.
				tran.AddDeleteObject(il);
			}

			tran.Process();
		}

		// 查询生产指令单身明细
		public static DataTable AllInstructionDet(string iid)
		{
			Query q = new Query(typeof(InstructionLineDet));
			q.AddAttribute("Id");
			q.AddAttribute("ActualQuantity");
			q.AddAttribute("InstructionLineId");
			q.AddAttribute("Line");
			q.AddAttribute("MaterielId");
			q.AddAttribute("OverTake");
			q.AddAttribute("Quantity");
			q.AddAttribute("ReturnQuantity");
			q.AddAttribute("UnitId");
			q.AddAttribute("UnitQuantity");

			Query jq = new Query(typeof(InstructionLine));
			jq.AddAttribute("BOMCode","BOMCode");
			jq.GetQueryCondition().AddEqualTo("InstructionId", iid);

			// Joining each detail to its line adds BOMCode and limits the details to lines of
			// instruction iid.
			q.AddJoinQuery("InstructionLineId",jq,"Id");

			return q.Execute();
		}

		// 查询生产指令明细 byIL
		public static DataTable AllInstructionDetByIL(string ilid)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(InstructionLineDet));
			Condition condition=rc.GetNewCondition();
			condition.AddEqualTo("InstructionLineId", ilid);
			return rc.AsDataTable();
		}


		// 生产指令时 更新统计信息
		public static void UpdateILQuantity(InstructionLine il)
		{
			// Saves the edited line and rescales every detail to the new line quantity in one
			// transaction; the order CompleteQuantity is not changed here.
			Transaction tran = new Transaction();
			tran.AddSaveObject(il);
			
			RetrieveCriteria rc = new RetrieveCriteria(typeof(InstructionLineDet));
			Condition condition=rc.GetNewCondition();
			condition.AddEqualTo("InstructionLineId", il.Id);
			ObjectCursor oc = rc.AsCursor();
			while (oc.HasObject())
			{
				InstructionLineDet ild = (InstructionLineDet)oc.NextObject();
				// For example, a line quantity changed to 4 with UnitQuantity 2.5 gives a detail
				// Quantity of 10.
				ild.Quantity = il.Quantity*ild.UnitQuantity;
				tran.AddSaveObject(ild);
			}

			tran.Process();
		}

		// 外发加工送料作业需要的生产指令
		public static DataTable GetInstrForOT(string lineId,string CustomId)
		{
			Query q = new Query(typeof(Instruction));
			q.AddAttribute("CompleteDate");
			q.AddAttribute("EndDate");
			q.AddAttribute("Flag");
			q.AddAttribute("FromDate");
			q.AddAttribute("Id");
			q.AddAttribute("InsertDate");
			q.AddAttribute("InsertOperater");
			q.AddAttribute("LineId");
			q.AddAttribute("SerialNO");

			Condition condition=q.GetQueryCondition();
			if (lineId != "")
				condition.AddEqualTo("LineId",lineId);

			// With a customer id, instructions are limited through their lines to order heads
			// whose CustomId matches.
			if (CustomId!="")
			{
				Query oheadquery = new Query(typeof(OrderHead));
				oheadquery.AddAttribute("Code","OrderheadCode");
				oheadquery.GetQueryCondition().AddEqualTo("CustomId",CustomId);

				Query subQuery = new Query(typeof(InstructionLine));				
				subQuery.AddAttribute("BOMCode");
				subQuery.AddJoinQuery("OrderHeadId",oheadquery,"Id");

				q.AddJoinQuery("Id",subQuery,"InstructionId");
				
			}
			
			// Only instructions with Flag "T" are returned, whatever the other filters are.
			condition.AddEqualTo("Flag","T");

			return q.Execute();
		}
		
		// 取得已转出的生产指令
		public static DataTable GetInstrForReturnTicket(string lineId)
		{
			Query q = new Query(typeof(Instruction));
			q.AddAttribute("CompleteDate");
			q.AddAttribute("EndDate");
			q.AddAttribute("Flag");
			q.AddAttribute("FromDate");
			q.AddAttribute("Id");
			q.AddAttribute("InsertDate");
			q.AddAttribute("InsertOperater");
			q.AddAttribute("LineId");
			q.AddAttribute("SerialNO");

			Condition condition=q.GetQueryCondition();
			if (lineId != "")
				condition.AddEqualTo("LineId",lineId);

			// Instructions with Flag "T", "B" or "C" are returned, optionally limited to one
			// production line.
			string[] Flag={"T","B","C"};
			condition.AddIn("Flag",Flag);

			return q.Execute();
		}

		// 取得生产指令编号
		public static string GetInstructionCode(string id)
		{
			Instruction i = new Instruction();
			i.Id = id;
			i.Retrieve();
			// An unknown id gives "" instead of null.
			if (i.IsPersistent)
				return i.SerialNO;
			else
				return "";
		}

		// 根据生产指令明细
		public static DataTable GetAllInstructionLineDet(string ilid)
		{
			Query q = new Query(typeof(InstructionLineDet));
			q.AddAttribute("ActualQuantity");
			q.AddAttribute("Line");
			q.AddAttribute("MaterielId");
			q.AddAttribute("OverTake");
			q.AddAttribute("Quantity");
			q.AddAttribute("ReturnQuantity");
			q.AddAttribute("UnitId");
			q.AddAttribute("UnitQuantity");
			q.GetQueryCondition().AddEqualTo("InstructionLineId", ilid);

			Query jq = new Query(typeof(Materiel));
			jq.AddAttribute("CatalogId");
			jq.AddAttribute("Description");
			jq.AddAttribute("Spec");

			// The join adds the material catalog, description and spec to each detail row.
			q.AddJoinQuery("MaterielId",jq,"Id");

			return q.Execute();
		}

		// 按照物料获取生产指令
		public static DataTable GetInsDetByMateriel(string mid)
		{
			Query q = new Query(typeof(InstructionLineDet));
			q.AddAttribute("ActualQuantity");
			q.AddAttribute("InstructionLineId");
			q.AddAttribute("MaterielId");
			q.AddAttribute("Quantity");
			q.GetQueryCondition().AddEqualTo("MaterielId", mid);

			Query jq = new Query(typeof(InstructionLine));
			jq.AddAttribute("BOMCode");
			jq.AddAttribute("InstructionId");
			jq.AddAttribute("OrderHeadId");

			Query q1 = new Query(typeof(OrderHead));
			q1.AddAttribute("Code","OrderHeadCode");
			jq.AddJoinQuery("OrderHeadId",q1,"Id");
			
			Query jq1 = new Query(typeof(Instruction));
			jq1.AddAttribute("InsertDate");
			jq1.AddAttribute("FromDate");
			jq1.AddAttribute("EndDate");
			jq1.AddAttribute("SerialNO");
			// Only details whose instruction has Flag "Y" or "T" are returned, along with the
			// line, order head code and instruction dates.
			string[] flag={"Y","T"};
			jq1.GetQueryCondition().AddIn("Flag",flag);
			jq.AddJoinQuery("InstructionId",jq1,"Id");
			q.AddJoinQuery("InstructionLineId",jq,"Id");
			return q.Execute();
		}

		// 获取单项合计
		public static double GetNetPrice(string iid)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(InstructionLine));
			Condition condition=rc.GetNewCondition();
			condition.AddEqualTo("InstructionId", iid);
			DataTable dt = rc.AsDataTable();
			double NetPrice =0;
			for (int i=0;i<dt.Rows.Count;i++)
			{
				// Sums the JGPrice column of every line of the instruction; each row must hold
				// text double.Parse accepts, or it throws.
				NetPrice +=double.Parse(dt.Rows[i]["JGPrice"].ToString());
			}
			return NetPrice;
		}

		/// <summary>
		/// Returns false as soon as one detail of instruction iid has a nonzero ActualQuantity at
		/// or above its Quantity, otherwise true. Rows (0, 5) and (3, 5) give true, a row (5, 5)
		/// gives false, and an instruction with no details gives true.
		/// </summary>
		public static bool IsCheckSendAll(string iid)
		{
			Query q = new Query(typeof(InstructionLineDet));
			q.AddAttribute("ActualQuantity");
			q.AddAttribute("Quantity");
			
			Query q1 = new Query(typeof(Instruction));
			q1.AddAttribute("Id","IID");
			q1.GetQueryCondition().AddEqualTo("Id",iid);

			Query jq = new Query(typeof(InstructionLine));
			jq.AddAttribute("BOMCode");
			jq.AddJoinQuery("InstructionId",q1,"Id");
						
			q.AddJoinQuery("InstructionLineId",jq,"Id");

			DataTable dt = q.Execute();
			bool flag = true;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if (double.Parse(dt.Rows[i]["ActualQuantity"].ToString()) >= double.Parse(dt.Rows[i]["Quantity"].ToString()) && double.Parse(dt.Rows[i]["ActualQuantity"].ToString())!=0)
				{
					flag = false;
					break;
				}
			}
			return flag;
		}
	}

}
