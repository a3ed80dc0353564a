/*
 * Posts a receive ticket into stock as one unit of work. The two-argument constructor loads the
 * ticket, marks it Y and queues a TransHead of type RT. Each AddLines call then queues the updated
 * ticket line, a numbered TransLine and the material's Inventory row with a recalculated average
 * cost. Process commits everything together and marks the ticket C once every line is fully
 * received.
 */
using System;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// MaterielInTransaction 的摘要说明
	/// </summary>
	public class MaterielInTransaction
	{
		Transaction t=new Transaction();
		ReceiveTicket RT=new ReceiveTicket();
		TransHead TH=new TransHead();
		/// <summary>
		/// Line number for the next TransLine; it starts at 1 and grows by one per AddLines call.
		/// </summary>
		int lines=1;
		public MaterielInTransaction()
		{
			
		}

		public MaterielInTransaction(string id,string userid) {
			RT.Id=id;
			RT.Retrieve();
			RT.Flag="Y";
			t.AddSaveObject(RT);

			TH.Id=LoginSystem.GetTableId("TransHead").ToString();
			TH.CustomId=RT.CustomId;
			TH.InsertDate=DateTime.Now;
			TH.InsertOperater=userid;
			TH.Reference=RT.Code;
			TH.TransType=MaterialTransType.RECEIVETICKET;
			t.AddSaveObject(TH);
		}
		
		/// <summary>
		/// 添加单据行明细
		/// </summary>
		/// <param name="RTLineId">行集标识</param>
		/// <param name="nums">实际入库量</param>
		/// <param name="unitcost">单位成本</param>
		public void AddLines(string RTLineId,double nums,double unitcost) {
			ReceiveTicketLine RTL=new ReceiveTicketLine();
			RTL.Id=RTLineId;
			RTL.Retrieve();
			// nums is added to the quantity already received, so partial receipts accumulate
			// across calls.
			RTL.ActualQuantity+=nums;
			t.AddSaveObject(RTL);

			TransLine TL=new TransLine();
			TL.Id=LoginSystem.GetTableId("TransLine").ToString();
			TL.Line=lines;
			TL.MaterielId=RTL.MaterielId;
			TL.ActualQuantity=nums;
			TL.TransHeadId=TH.Id;
			TL.UnitCost=RTL.UnitCost;
			TL.UnitId=RTL.UnitId;
			TL.ReferenceQuantity=nums;
			t.AddSaveObject(TL);

			RetrieveCriteria RC=new RetrieveCriteria(typeof(Inventory));
			RC.GetNewCondition().AddEqualTo("MaterielId",RTL.MaterielId);
			ObjectCursor oc=RC.AsCursor();
			Inventory i ;
			double total;
			if(oc.HasObject()) {
				i=(Inventory)oc.NextObject();
				// Weighted average: 10 in stock at 2.0 plus 5 received at 4.0 gives a total of 40
				// over 15 units, for a new cost of about 2.67; this uses the unitcost argument,
				// while TL and a newly created Inventory take RTL.UnitCost.
				total=i.Quantity*i.UnitCost+nums*unitcost;
				i.Quantity+=nums;
				if(i.Quantity!=0) // 不等于零时计算单位成本
				{
					i.UnitCost=total/i.Quantity;
				} 
				else // 否则，单位成本为零（等于零时，误差比较大，为零时，可以计算。）
				{
					i.UnitCost=0;
				}
			}
			else {
				i=new Inventory();
				i.Id=LoginSystem.GetTableId("Inventory").ToString();
				i.MaterielId=RTL.MaterielId;
				i.Quantity=nums;
				i.UnitCost=RTL.UnitCost;
			}
			t.AddSaveObject(i);
			lines++;
		}

		/// <summary>
		/// 进行事务处理
		/// </summary>
		public void Process() {
			// Lines are read back after the commit so the check sees the quantities just saved; a
			// ticket with no lines counts as finished.
			t.Process();
			RetrieveCriteria RC=new RetrieveCriteria(typeof(ReceiveTicketLine));
			Condition c=RC.GetNewCondition();
			c.AddEqualTo("ReceiveTicketId",RT.Id);
			ObjectCursor oc=RC.AsCursor();
			bool allFinished=true;
			while(oc.HasObject()) {
				ReceiveTicketLine rl=(ReceiveTicketLine)oc.NextObject();
				if(rl.ReferenceQuantity>rl.ActualQuantity) {
					allFinished=false;
				}
			}
			// The C flag is written by RT.Save on its own, after t has already committed.
			if(allFinished) { 
				RT.Flag="C";
				RT.Save();
			}
		}
	}
}
