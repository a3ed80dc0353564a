/*
 * Posts an over-take slip as one unit of work. The constructor loads the OverTake, marks it Y and
 * queues a TransHead of type OT. Each AddLines call marks one slip line Y, adds the issued
 * quantity and its cost, lowers stock and raises the matching instruction detail's OverTake count.
 * Process commits the shared Transaction in t and marks the slip C when every line has been issued
 * exactly.
 */
using System;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// MaterielOverTakeTransaction 的摘要说明。
	/// </summary>
	public class MaterielOverTakeTransaction
	{
		Transaction t=new Transaction();
		TransHead TH=new TransHead();
		OverTake ot=new OverTake();
		int lines=1;
		public MaterielOverTakeTransaction()
		{}

		/// <summary>
		/// 初始化信息
		/// </summary>
		/// <param name="otid">超领单的标识</param>
		/// <param name="userid">用户的标识</param>
		public MaterielOverTakeTransaction(string otid,string userid) {
			ot.Id=otid;
			ot.Retrieve();
			ot.Flag="Y";
			t.AddSaveObject(ot);

			TH.Id=LoginSystem.GetTableId("TransHead").ToString();
			TH.CustomId=ot.CustomId;
			TH.InsertDate=DateTime.Now;
			TH.InsertOperater=userid;
			TH.Reference=ot.Code;
			TH.LineId=ot.LineId;
			TH.TransType=MaterialTransType.OVERTAKE;
			t.AddSaveObject(TH);
		}
		
		/// <summary>
		/// 添加单据行
		/// </summary>
		/// <param name="OTLId">超领单详细的标识</param>
		/// <param name="nums">数量</param>
		public void AddLines(string OTLId,double nums) {
			OverTakeLine otl=new OverTakeLine();
			otl.Id=OTLId;
			otl.Retrieve();
			otl.Flag="Y";
			otl.ReceiveTicketQuantity+=nums;
			TransLine TL=new TransLine();
			TL.Id=LoginSystem.GetTableId("TransLine").ToString();
			TL.Line=lines;
			TL.MaterielId=otl.MaterielId;
			TL.ActualQuantity=nums;
			TL.TransHeadId=TH.Id;
			TL.UnitId=otl.UnitId;
			TL.ReferenceQuantity=nums;
			// The starting cost comes from the material master; it is replaced below by the
			// inventory cost whenever an Inventory row exists.
			TL.UnitCost=MaterielSystem.GetMaterielUnitCost(TL.MaterielId);

			RetrieveCriteria RC=new RetrieveCriteria(typeof(Inventory));
			RC.GetNewCondition().AddEqualTo("MaterielId",otl.MaterielId);
			ObjectCursor oc=RC.AsCursor();
			Inventory i ;
			if(oc.HasObject()) {
				i=(Inventory)oc.NextObject();
				i.Quantity-=nums;
				TL.UnitCost=i.UnitCost;
				// The amount accrues at the inventory cost, so 5 units at 2.5 add 12.5.
				otl.ReceiveTicketAmount+=nums*i.UnitCost;
				t.AddSaveObject(i);
			}

			InstructionLineDet ild=new InstructionLineDet();
			ild.Id=otl.InstructionLineDetId;
			ild.Retrieve();
			// The instruction detail is updated only when the slip line points at a stored one.
			if(ild.IsPersistent) {
				ild.OverTake+=nums;
				t.AddSaveObject(ild);
			}
			// otl and TL are queued last, after their quantity and cost fields are final.
			t.AddSaveObject(otl);
			t.AddSaveObject(TL);
			lines++;
		}

		public void Process() {
			t.Process();
			RetrieveCriteria RC=new RetrieveCriteria(typeof(OverTakeLine));
			Condition c=RC.GetNewCondition();
			c.AddEqualTo("OverTakeId",ot.Id);
			ObjectCursor oc=RC.AsCursor();
			bool allFinished=true;
			while(oc.HasObject()) {
				OverTakeLine ol=(OverTakeLine)oc.NextObject();
				// A line counts as finished only when issued equals requested exactly, e.g. 5 and
				// 5; a line at 3 of 5 keeps the slip open.
				if(ol.OverTakeQuantity!=ol.ReceiveTicketQuantity) {
					allFinished=false;
				}
			}

			if(allFinished) {//如果超领单所有行的超领量和领料量相等，更改flag为C
				ot.Flag="C";
				ot.Save();
			}
		}
	}
}
