/*
 * Builds one material return as a single Transaction. The two-argument constructor marks the
 * return ticket returned and queues it with a new TransHead, AddLines is then called once per
 * returned line, and Process writes everything together. The Transaction, ticket and header are
 * kept in fields so every AddLines call attaches its TransLine to the same header; nothing reaches
 * the database before Process.
 */
using System;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;
namespace Evmero.Syvitor.BusinessFacade
{
    public class ReturnTicketTransaction
    {
        private Transaction t = new Transaction();
        private ReturnTicket RT = new ReturnTicket();
        private TransHead TH = new TransHead();
        /// <summary>
        /// Next TransLine.Line value; numbering starts at 1 and rises by one per AddLines call.
        /// </summary>
        private int lines = 1;

        public ReturnTicketTransaction()
        {
        }

        public ReturnTicketTransaction(string id,string userid)
        {
            //创建/更新基本实体
            RT.Id = id;
            RT.Retrieve();
            RT.Flag = "Y";
            RT.ReturnDate = System.DateTime.Now;
            t.AddSaveObject(RT);

            //创建交易事务头对象
            TH.Id = LoginSystem.GetTableId("TransHead").ToString();
            TH.CustomId = "";
            TH.InsertDate = System.DateTime.Now;
            TH.InsertOperater = userid;
            TH.Reference = RT.Code;
            TH.LineId = RT.LineId;
            TH.TransType = MaterialTransType.RETURNTICKET;
            t.AddSaveObject(TH);
        }

        /// <summary>
        /// For a return line of 3 units: a TransLine with both quantities 3, the material's
        /// Inventory row +3 and the instruction detail's ReturnQuantity +3. A material with no
        /// Inventory row still gets its TransLine but no stock change.
        /// </summary>
        public void AddLines(string RTLineId,double nums)
        {
            //创建交易事务行对象
            ReturnTicketLine rt = new ReturnTicketLine();
            rt.Id = RTLineId;
            rt.Retrieve();
            TransLine TL = new TransLine();
            TL.Id = LoginSystem.GetTableId("TransLine").ToString();
            TL.Line = lines;
            TL.MaterielId = rt.MaterielId;
            TL.ActualQuantity = nums;
            // TH.Id is set only by the two-argument constructor.
            TL.TransHeadId = TH.Id;
            // The unit cost is read when the line is added, not when Process runs.
            TL.UnitCost = MaterielSystem.GetMaterielUnitCost(TL.MaterielId);
            TL.UnitId = rt.UnitId;
            TL.ReferenceQuantity = nums;
            t.AddSaveObject(TL);

            //更新库存信息
            Inventory i;
            RetrieveCriteria rp = new RetrieveCriteria(typeof(Inventory)); //获取库存表
            rp.GetNewCondition().AddEqualTo("MaterielId",rt.MaterielId);
            ObjectCursor cp = rp.AsCursor();
            if (cp.HasObject()) {
                i = (Inventory)cp.NextObject();
                i.Quantity += nums;
                t.AddSaveObject(i);
            }

            //更新退料单行上的被退料数量
            InstructionLineDet ild = new InstructionLineDet();
            ild.Id = rt.InstructionLineDetId;
            ild.Retrieve();
            if (ild.IsPersistent) {
                ild.ReturnQuantity += nums;
                t.AddSaveObject(ild);
            }
            lines ++;
        }

        public void Process()
        {
            t.Process();
        }
    }
}
