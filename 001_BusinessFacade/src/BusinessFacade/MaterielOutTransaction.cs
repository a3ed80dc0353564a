/*
 * Posts a production issue against an Instruction. The constructor marks the instruction T and
 * queues a TransHead of type ST carrying its SerialNO and LineId. Each AddLines call raises one
 * InstructionLineDet's issued quantity, queues a TransLine with zero cost and lowers stock.
 * Process commits everything in one Transaction.
 */
using System;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// MaterielOutTransaction 的摘要说明。
	/// </summary>
	public class MaterielOutTransaction
	{
		Transaction t=new Transaction();
		Instruction IT=new Instruction();
		TransHead TH=new TransHead();
		int lines=1;
		public MaterielOutTransaction()
		{
		}

		public MaterielOutTransaction(string iid,string userid) {
			IT.Id=iid;
			IT.Retrieve();
			IT.Flag="T";
			t.AddSaveObject(IT);

			TH.Id=LoginSystem.GetTableId("TransHead").ToString();
			TH.CustomId="";
			TH.InsertDate=DateTime.Now;
			TH.InsertOperater=userid;
			TH.Reference=IT.SerialNO;	//主题号
			TH.LineId=IT.LineId;//相同一批
			TH.TransType=MaterialTransType.INSTRUCTIONTICKET;
			t.AddSaveObject(TH);
		}
		
		/// <summary>
		/// 添加单据明细
		/// </summary>
		/// <param name="ILDId">作业单详细标识</param>
		/// <param name="nums">出库数量</param>
		
		public void AddLines(string ILDId,double nums) {
			InstructionLineDet ILD=new InstructionLineDet();
			ILD.Id=ILDId;
			ILD.Retrieve();
			// Issued amounts accumulate on the detail line across calls.
			ILD.ActualQuantity+=nums;
			t.AddSaveObject(ILD);

			TransLine TL=new TransLine();
			TL.Id=LoginSystem.GetTableId("TransLine").ToString();
			TL.Line=lines;
			TL.MaterielId=ILD.MaterielId;
			TL.ActualQuantity=nums;
			TL.TransHeadId=TH.Id;
			TL.UnitCost=0;//目前是出库，暂时为零
			TL.UnitId=ILD.UnitId;
			TL.ReferenceQuantity=nums;
			t.AddSaveObject(TL);

			RetrieveCriteria RC=new RetrieveCriteria(typeof(Inventory));
			RC.GetNewCondition().AddEqualTo("MaterielId",ILD.MaterielId);
			ObjectCursor oc=RC.AsCursor();
			Inventory i ;
			// Stock is reduced only when an Inventory row exists for the material, and the
			// subtraction has no lower bound: 3 in stock minus 5 leaves -2.
			if(oc.HasObject()) {
				i=(Inventory)oc.NextObject();
				i.Quantity-=nums;
				t.AddSaveObject(i);
			}
			lines++;
		}

		public void Process() {
			// Unlike the receive and over-take flows, no completion flag is set after committing.
			t.Process();
		}
	}
}
