/*
 * Finished-goods operations over the persistence layer: it queries check tickets and delivery
 * tickets into DataTables and moves product stock. SaveProduct stocks a check ticket and
 * DeliverTicketOut ships a delivery ticket. Each queues the ticket update, one PTransHead with its
 * PTransLine rows, and the Product quantity changes on one Transaction, and writes them all with a
 * single Process call at the end. Flag values link the methods: SaveProduct sets C on check
 * tickets, DeliverTicketOut sets Y on delivery tickets, the name helpers turn flags into labels,
 * and the value statistics read only C tickets. ProductTransType supplies the CT and DT codes
 * stamped on the transaction headers.
 */
using System;
using System.Collections;
using System.Data;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;
namespace Evmero.Syvitor.BusinessFacade
{
    #region ProductSystem
    /// <summary>
    /// Every operation is a static method and no instance state is kept, so the public constructor
    /// is never needed to call them.
    /// </summary>
    public class ProductSystem
    {
        public ProductSystem()
        {
        }
        /// <summary>
        /// An empty string skips a filter and flag "*" skips the Flag filter, so
        /// AllCheckTicket("","","","","","*") returns every ticket sorted on InsertDate. A null
        /// argument is not treated as empty: it passes the != "" test and becomes an equality
        /// condition.
        /// </summary>
        public static DataTable AllCheckTicket(string mCode,string mIId,string mPCode, string startDate, string endDate,string flag)
        {
            RetrieveCriteria criteria = new RetrieveCriteria( typeof(CheckTicket) );
            Condition condition = criteria.GetNewCondition();

            if (mCode != ""){
                condition.AddEqualTo("Code",mCode);
            }

            if (mIId != "") 
            {
                condition.AddEqualTo("InstructionId",mIId);
            }
            

            if (mPCode != "") 
            {
                condition.AddEqualTo("BOMCode",mPCode);
            }

            if( startDate != "" ){
                // DateTime.Parse throws FormatException on unparseable text before any query runs.
                condition.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));
            }

            if( endDate != "" ){
                // A date-only endDate parses to midnight, so tickets inserted later that same day
                // fall outside this inclusive bound; GetValueStat instead uses the following day
                // as an exclusive bound.
                condition.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));
            }

            if(flag != "*"){
                condition.AddEqualTo("Flag",flag);
            }
            criteria.OrderBy("InsertDate",false);
            return criteria.AsDataTable();
        }

        public static DataTable AllDeliverTicket(string mCode, string mCustom, string mPCode, string startDate, string endDate, string flag)
        {
            // Only these DeliverTicket columns are selected, so the result holds exactly these
            // fields plus any joined BOMCode column.
            Query query = new Query( typeof(DeliverTicket) );
            query.AddAttribute("Code");
            query.AddAttribute("CustomId");
            query.AddAttribute("DeliverDate");
            query.AddAttribute("Flag");
            query.AddAttribute("Id");
            query.AddAttribute("InsertDate");
            query.AddAttribute("InsertOperater");
            query.AddAttribute("Remark");
            Condition condition = query.GetQueryCondition();

            if (mCode != "")
            {
                condition.AddEqualTo("Code",mCode);
            }

            if (mCustom != "") 
            {
                condition.AddEqualTo("CustomId",mCustom);
            }

            if( startDate != "" ){
                condition.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));
            }

            if( endDate != "" ){
                condition.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));
            }


            if(flag != "*"){
                condition.AddEqualTo("Flag",flag);
            }

            query.OrderBy("InsertDate",false);
            // None of the selected ticket columns carries a product code, so the product filter
            // goes through the lines: the join links DeliverTicket.Id to
            // DeliverTicketLine.DeliverTicketId and keeps lines whose BOMCode equals mPCode.
            if (mPCode != "") 
            {
                Query query2 = new Query( typeof(DeliverTicketLine) );
                query2.AddAttribute("BOMCode");
                query2.GetQueryCondition().AddEqualTo("BOMCode",mPCode);
                query.AddJoinQuery("Id",query2,"DeliverTicketId");
            }
            return query.Execute();
        }

        /// <summary>
        /// Returns false when any stored check ticket already has ct.Code, including ct itself once
        /// saved, so it suits a check made before inserting a new ticket.
        /// </summary>
        public static bool CheckCheckTicketIsUnique(CheckTicket ct)
        {
            RetrieveCriteria criteria = new RetrieveCriteria( typeof(CheckTicket) );
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("Code",ct.Code);
            if (criteria.AsCursor().HasObject()){
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same rule as CheckCheckTicketIsUnique, applied to delivery ticket codes.
        /// </summary>
        public static bool CheckDeliverTicketIsUnique(DeliverTicket dt)
        {
            RetrieveCriteria criteria = new RetrieveCriteria( typeof(DeliverTicket) );
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("Code",dt.Code);
            if (criteria.AsCursor().HasObject()){
                return false;
            }
            return true;
        }

        /// <summary>
        /// C is the flag SaveProduct sets when the ticket is stocked; C and Y get their own labels,
        /// and any other value, null included, falls through to the default label.
        /// </summary>
        public static string GetCheckTicketFlagName(string flag)
        {
            if (flag=="C") return "已入库";
            if (flag=="Y") return "已检";
            return "未检";
        }

        /// <summary>
        /// Stocks one check ticket. The ticket, the CT transaction header and line, the Product row
        /// and possibly the order head are all queued on one Transaction, and Process runs last, so
        /// an exception anywhere before it writes nothing.
        /// </summary>
        public static void SaveProduct(string checkTicketId,string userId,string inprice)
        {
            Transaction tran = new Transaction();  //进行事务操作对象
            CheckTicket baseEntity = new CheckTicket();
            baseEntity.Id = checkTicketId;
            baseEntity.Retrieve();
            // The C check stops a ticket being stocked twice; an unknown id or an already stocked
            // ticket makes the whole method do nothing.
            if (baseEntity.IsPersistent && baseEntity.Flag!="C") {
                baseEntity.Flag = "C";
                baseEntity.InDate = DateTime.Now;
                // Double.Parse throws on unparseable inprice text; because nothing is written
                // until Process, the ticket stays unstocked.
                baseEntity.InPrice = Double.Parse(inprice);
                tran.AddSaveObject(baseEntity);  //添加对象

                PTransHead pth = new PTransHead();  //生产事务头表
                // Ids for new rows come from LoginSystem.GetTableId per table name; the header id
                // is reused below as the line's TransHeadId.
                pth.Id = LoginSystem.GetTableId("PTransHead").ToString();
                pth.InsertDate = System.DateTime.Now;
                pth.InsertOperater = userId;
                pth.Reference = baseEntity.Code;
                pth.TransType = ProductTransType.CHECKTICKET;

                OrderHead od = new OrderHead();
                od.Id = baseEntity.OrderHeadId;
                od.Retrieve();
                // When the ticket's order head does not exist, the header gets an empty CustomId
                // instead.
                if (od.IsPersistent) {
                    pth.CustomId = od.CustomId;
                } else {
                    pth.CustomId = "";
                }
                tran.AddSaveObject(pth); //添加对象

                PTransLine ptl = new PTransLine();  //生产事务行表
                ptl.Id = LoginSystem.GetTableId("PTransLine").ToString();
                // A check ticket always yields exactly one transaction line, numbered 0, carrying
                // the ticket's BOMCode and Quantity.
                ptl.Line = 0;
                ptl.Product = baseEntity.BOMCode;
                ptl.Quantity = baseEntity.Quantity;
                ptl.TransHeadId = pth.Id;
                tran.AddSaveObject(ptl);

                Product pd;
                RetrieveCriteria rp = new RetrieveCriteria(typeof(Product)); //获取产品表
                rp.GetNewCondition().AddEqualTo("ProductCode",ptl.Product);
                ObjectCursor cp = rp.AsCursor();
                // Stock is keyed by ProductCode: with 40 on hand and a ticket of 10 the row
                // becomes 50; with no row, a new Product starts at 10.
                if (cp.HasObject()) {
                    pd = (Product)cp.NextObject();
                    pd.Quantity += ptl.Quantity;
                } else {
                    pd = new Product();
                    pd.Id = LoginSystem.GetTableId("Product").ToString();
                    pd.ProductCode = ptl.Product;
                    pd.Quantity = ptl.Quantity;
                }

                // Both null and empty OrderHeadId mean the ticket belongs to no order, and the
                // completion check is skipped.
                if (baseEntity.OrderHeadId != null && baseEntity.OrderHeadId !="") {
                    string orderquantity,productquantity;
                    OrderTicketSystem.GetProductQuantity(baseEntity.OrderHeadId,out orderquantity,out productquantity);
                    // Both quantities come back as strings and are parsed with Int32.Parse; when
                    // produced reaches or exceeds ordered, for example 100 of 100, the order head
                    // is flagged Y in the same transaction.
                    if (Int32.Parse(productquantity) >= Int32.Parse(orderquantity)) {
                        OrderHead od1 = new OrderHead();
                        od1.Id = baseEntity.OrderHeadId;
                        od1.Retrieve();
                        od1.Flag = "Y";
                        tran.AddSaveObject(od1);
                    }
                }

                // The Product row is queued in both branches, so a new row is inserted and an
                // existing one updated by the same Process call.
                tran.AddSaveObject(pd);
                tran.Process();
            }
        }

        /// <summary>
        /// Both out values are assigned on every path; they stay empty when the ticket does not
        /// exist or none of its three check values is filled.
        /// </summary>
        public static void GetCheckTicketCheckValue(string checkTicketId,out string check,out string checkoper)
        {
            CheckTicket baseEntity = new CheckTicket();
            baseEntity.Id = checkTicketId;
            baseEntity.Retrieve();
            if (baseEntity.IsPersistent) {
                check = "";
                checkoper = "";
                // Later slots override earlier ones, so the result is the last filled value: with
                // values A, empty and B it returns B together with CheckOperater3.
                if (baseEntity.CheckValue1 != null && baseEntity.CheckValue1 != "") {
                    check = baseEntity.CheckValue1;
                    checkoper = baseEntity.CheckOperater1;
                }
                if (baseEntity.CheckValue2 != null && baseEntity.CheckValue2 != "") {
                    check = baseEntity.CheckValue2;
                    checkoper = baseEntity.CheckOperater2;
                }
                if (baseEntity.CheckValue3 != null && baseEntity.CheckValue3 != "") {
                    check = baseEntity.CheckValue3;
                    checkoper = baseEntity.CheckOperater3;
                }
            } else {
                check = "";
                checkoper = "";
            }
        }

        /// <summary>
        /// Builds one text line per location in Order sequence, such as "[1] W1  --&gt;  L3"
        /// followed by a newline, using WarehouseSystem to turn ids into codes; with no locations
        /// it returns an empty string.
        /// </summary>
        public static string GetProductLocations(string pid)
        {
            RetrieveCriteria rp = new RetrieveCriteria(typeof(ProductLocation));
            rp.GetNewCondition().AddEqualTo("ProductId",pid);
            rp.OrderBy("Order");
            ObjectCursor cp = rp.AsCursor();
            string s = "";
            while (cp.HasObject()) {
                ProductLocation pl = (ProductLocation)cp.NextObject();
                Location l = new Location();
                l.Id = pl.LocationId;
                l.Retrieve();
                // Placements whose Location row no longer exists are skipped rather than printed.
                if (l.IsPersistent) {
                    s = s + "[" + pl.Order.ToString() + "] " + WarehouseSystem.GetWarehouseCode(l.WarehouseId) + "  -->  " + WarehouseSystem.GetLocationCode(l.Id) + "\n";
                }
            }
            return s;
        }

        /// <summary>
        /// Same text as GetProductLocations, but first resolves the product code to a BOM Id, which
        /// is the ProductId stored on ProductLocation rows.
        /// </summary>
        public static string GetProductLocationsByCode(string pcode)
        {
            RetrieveCriteria rb = new RetrieveCriteria(typeof(BOM));
            rb.GetNewCondition().AddEqualTo("Code",pcode);
            ObjectCursor cb = rb.AsCursor();
            string pid = "";
            // Only the first BOM with that code is used; when none exists, pid stays empty and the
            // location query runs with that empty id.
            if (cb.HasObject()) {
                pid =((BOM)cb.NextObject()).Id;
            }
            RetrieveCriteria rp = new RetrieveCriteria(typeof(ProductLocation));
            rp.GetNewCondition().AddEqualTo("ProductId",pid);
            rp.OrderBy("Order");
            ObjectCursor cp = rp.AsCursor();
            string s = "";
            while (cp.HasObject()) {
                ProductLocation pl = (ProductLocation)cp.NextObject();
                Location l = new Location();
                l.Id = pl.LocationId;
                l.Retrieve();
                if (l.IsPersistent) {
                    s = s + "[" + pl.Order.ToString() + "] " + WarehouseSystem.GetWarehouseCode(l.WarehouseId) + "  -->  " + WarehouseSystem.GetLocationCode(l.Id) + "\n";
                }
            }
            return s;
        }

        /// <summary>
        /// Raw ProductLocation rows for one product in Order sequence, without the warehouse and
        /// location codes the string methods add.
        /// </summary>
        public static DataTable AllProductLocations(string pid)
        {
            RetrieveCriteria rp = new RetrieveCriteria(typeof(ProductLocation));
            rp.GetNewCondition().AddEqualTo("ProductId",pid);
            rp.OrderBy("Order");
            return rp.AsDataTable();
        }

        /// <summary>
        /// Y is the flag DeliverTicketOut sets; every other value, null included, gets the other
        /// label.
        /// </summary>
        public static string GetDeliverTicketFlagName(string flag)
        {
            if (flag=="Y") return "已出库";
            return "未出库";
        }

        /// <summary>
        /// Returns the stock of the first Product row with that code, or 0 when none exists, so a
        /// missing row and zero stock look the same to callers.
        /// </summary>
        public static int GetProductInventory(string pcode)
        {
            RetrieveCriteria rp = new RetrieveCriteria(typeof(Product));
            rp.GetNewCondition().AddEqualTo("ProductCode",pcode);
            ObjectCursor cp = rp.AsCursor();
            if (cp.HasObject()) {
                return ((Product)cp.NextObject()).Quantity;
            }
            return 0;
        }

        /// <summary>
        /// Returns all lines of one delivery ticket; DeliverTicketOut reads their BOMCode and
        /// Quantity columns.
        /// </summary>
        public static DataTable AllDeliverTicketLine(string id)
        {
            RetrieveCriteria rp = new RetrieveCriteria(typeof(DeliverTicketLine));
            rp.GetNewCondition().AddEqualTo("DeliverTicketId",id);
            return rp.AsDataTable();
        }

        /// <summary>
        /// Ships one delivery ticket, mirroring SaveProduct: ticket, DT header, one transaction
        /// line per ticket line and the stock reductions are committed together by the final
        /// Process.
        /// </summary>
        public static void DeliverTicketOut(string id,string userid)
        {
            DeliverTicket dt = new DeliverTicket();
            dt.Id = id;
            dt.Retrieve();
            // The Y check stops a ticket being shipped twice; a missing id or already shipped
            // ticket makes the method do nothing.
            if (dt.IsPersistent && dt.Flag != "Y") {  //已出库的送货单不再出库
                Transaction tran = new Transaction();  //进行事务操作对象
                //锁定送货单为已出库
                dt.Flag = "Y";
                dt.DeliverDate = DateTime.Now;
                tran.AddSaveObject(dt);

                //记录送货出库交易事务
                PTransHead pth = new PTransHead();  //生产事务头表
                pth.Id = LoginSystem.GetTableId("PTransHead").ToString();
                pth.CustomId = dt.CustomId;
                pth.InsertDate = System.DateTime.Now;
                pth.InsertOperater = userid;
                pth.Reference = dt.Code;
                pth.TransType = ProductTransType.DELIVERTICKET;
                tran.AddSaveObject(pth);

                //更新库存
                DataTable dtl = AllDeliverTicketLine(id);
                // Transaction lines are numbered from 0 in the order the ticket lines come back.
                for (int i=0;i<dtl.Rows.Count;i++) {
                    PTransLine ptl = new PTransLine();  //生产事务行表
                    ptl.Id = LoginSystem.GetTableId("PTransLine").ToString();
                    ptl.Line = i;
                    ptl.Product = dtl.Rows[i]["BOMCode"].ToString();
                    // Quantity goes through its string form and Int32.Parse, so a null or
                    // fractional value throws and nothing is written.
                    ptl.Quantity = Int32.Parse(dtl.Rows[i]["Quantity"].ToString());
                    ptl.TransHeadId = pth.Id;
                    tran.AddSaveObject(ptl);

                    RetrieveCriteria rp = new RetrieveCriteria(typeof(Product)); //获取产品表
                    rp.GetNewCondition().AddEqualTo("ProductCode",ptl.Product);
                    ObjectCursor cp = rp.AsCursor();
                    // With 50 on hand and a line of 8 the row becomes 42; a product code without a
                    // Product row still gets its transaction line but no stock change.
                    if (cp.HasObject()) {
                        Product p = (Product)cp.NextObject();
                        p.Quantity -= ptl.Quantity;
                        tran.AddSaveObject(p);
                    }
                }
                tran.Process();
            }
        }

        /// <summary>
        /// Deletes the ticket and all its lines in one transaction. It does not look at Flag or
        /// touch Product quantities, and for an unknown id Process runs on an empty transaction.
        /// </summary>
        public static void DeleteDeliverTicket(string id)
        {
            DeliverTicket dt = new DeliverTicket();
            dt.Id = id;
            dt.Retrieve();
            Transaction tran = new Transaction();
            if (dt.IsPersistent) {
                tran.AddDeleteObject(dt);
                RetrieveCriteria rp = new RetrieveCriteria(typeof(DeliverTicketLine));
                rp.GetNewCondition().AddEqualTo("DeliverTicketId",id);
                ObjectCursor cp = rp.AsCursor();
                while (cp.HasObject()) {
                    tran.AddDeleteObject((DeliverTicketLine)cp.NextObject());
                }
            }
            tran.Process();
        }

        /// <summary>
        /// Returns the ProductCode and Quantity of Product rows joined to the BOM whose Code equals
        /// ProductCode, adding Name, JGCost, JGPrice and Id; pCode is an exact filter.
        /// </summary>
        public static DataTable ProductInventory(string pCode, string pName)
        {
            Query query = new Query(typeof(Product) );
            query.AddAttribute("ProductCode");
            query.AddAttribute("Quantity");
            if( pCode != ""){
                query.GetQueryCondition().AddEqualTo("ProductCode",pCode);
            }
            Query query2 =  new Query( typeof(BOM) );
            query2.AddAttribute("Name");
            query2.AddAttribute("JGCost");
            query2.AddAttribute("JGPrice");
            query2.AddAttribute("Id");
            if( pName != ""){
                // The name filter uses AddMatch rather than equality, unlike the code filter.
                query2.GetQueryCondition().AddMatch("Name",pName);
            }
            query.AddJoinQuery("ProductCode",query2,"Code");
            return query.Execute();
        }

        /// <summary>
        /// Returns transaction lines together with their header fields; every empty argument skips
        /// its filter, and BomCode filters on the line's Product.
        /// </summary>
        public static DataTable AllTransLine(string transType, string reference, string startDate, string endDate,string operater,string BomCode,string customid)
        {
            Query query = new Query(typeof(PTransHead) );
            query.AddAttribute("CustomId");
            // The header Id is selected under the alias TransHeadId.
            query.AddAttribute("Id","TransHeadId");
            query.AddAttribute("InsertDate");
            query.AddAttribute("InsertOperater");
            query.AddAttribute("Reference");
            query.AddAttribute("TransType");
            Condition condition = query.GetQueryCondition();

            if(transType!="")
                condition.AddEqualTo("TransType",transType);

            if(reference!="")
                condition.AddEqualTo("Reference",reference);

            if( startDate != "" ){
                condition.AddGreaterThanOrEqualTo("InsertDate",DateTime.Parse(startDate));
            }

            if( endDate != "" ){
                condition.AddLessThanOrEqualTo("InsertDate",DateTime.Parse(endDate));
            }

            if(operater!="")
                condition.AddEqualTo("InsertOperater",operater);

            if(customid!="")
                condition.AddEqualTo("CustomId",customid);

            Query query2 = new Query( typeof(PTransLine) );
            query2.AddAttribute("Product");
            query2.AddAttribute("Quantity");
            query2.AddAttribute("TransHeadId");
            if(BomCode!="")
                query2.GetQueryCondition().AddEqualTo("Product",BomCode);
            // Header Id is joined to PTransLine.TransHeadId, so each result row is one line with
            // its header's fields.
            query.AddJoinQuery("Id",query2,"TransHeadId");
            return query.Execute();
        }

        /// <summary>
        /// Sums stocked quantity (Flag C only, the value SaveProduct sets) per line, BOM code and
        /// entry price, in a column named Sum.
        /// </summary>
        public static DataTable GetValueStat(string from, string end,string line)
        {
            Query query = new Query( typeof(CheckTicket) );
            Condition condition = query.GetQueryCondition();
            condition.AddEqualTo("Flag","C");
            if (from != "") condition.AddGreaterThanOrEqualTo("InDate",DateTime.Parse(from));
            // The end bound is exclusive at the following day, so an end of day D covers every
            // InDate up to midnight after D.
            if (end != "") condition.AddLessThan("InDate",DateTime.Parse(end).AddDays(1));
            if (line != "") condition.AddEqualTo("LineId",line);
            query.AddAttribute("LineId");
            query.AddAttribute("BOMCode");
            query.AddAttribute("InPrice");
            query.SelectSum("Quantity","Sum");
            query.GroupBy("LineId");
            query.GroupBy("BOMCode");
            // Grouping includes InPrice, so the same BOM stocked at two prices yields two rows.
            query.GroupBy("InPrice");
            return query.Execute();
        }

        /// <summary>
        /// Same filter as GetValueStat but ungrouped: one row per stocked ticket with InDate,
        /// BOMCode and Quantity, plus the instruction SerialNO, line Code as LineCode and order
        /// Code as OrderHeadCode from joins.
        /// </summary>
        public static DataTable GetValueStatAll(string from, string end,string line)
        {
            Query query = new Query( typeof(CheckTicket) );
            Condition condition = query.GetQueryCondition();
            condition.AddEqualTo("Flag","C");
            if (from != "") condition.AddGreaterThanOrEqualTo("InDate",DateTime.Parse(from));
            if (end != "") condition.AddLessThan("InDate",DateTime.Parse(end).AddDays(1));
            if (line != "") condition.AddEqualTo("LineId",line);
            query.AddAttribute("InDate");
            query.AddAttribute("BOMCode");
            query.AddAttribute("Quantity");

            Query query2 = new Query(typeof(Instruction));
            query2.AddAttribute("SerialNO");
            query.AddJoinQuery("InstructionId",query2,"Id");
            
            Query query3 = new Query(typeof(Line));
            query3.AddAttribute("Code","LineCode");
            query.AddJoinQuery("LineId",query3,"Id");

            Query query4 = new Query(typeof(OrderHead));
            query4.AddAttribute("Code","OrderHeadCode");
            query.AddJoinQuery("OrderHeadId",query4,"Id");
            query.OrderBy("InDate",false);
            return query.Execute();
        }
    }
    #endregion
    #region ProductTransType
    /// <summary>
    /// Codes stored in PTransHead.TransType: CT for stock entered by SaveProduct, DT for stock
    /// shipped by DeliverTicketOut. The private constructor allows no instances.
    /// </summary>
    public class ProductTransType 
    {
        public const string CHECKTICKET = "CT";
        public const string DELIVERTICKET= "DT";

        /// <summary>
        /// Code-to-label table, built on the first GetTypeName call.
        /// </summary>
        public static Hashtable ht = null;
        private ProductTransType()
        {
        }
        /// <summary>
        /// The table is filled in a local before being published, so a concurrent reader sees
        /// either null or the full table; two threads may both build it, with the same contents.
        /// </summary>
        public static string GetTypeName(string code)
        {
            if (ht== null){
                Hashtable t = new Hashtable();
                t.Add(CHECKTICKET, "成品入库");
                t.Add(DELIVERTICKET, "送货出库");
                ht = t;
            }
            // An unknown or null code finds no entry, and Convert.ToString turns the null into an
            // empty string.
            return Convert.ToString(ht[code]);
        }
        /// <summary>
        /// Builds a new two-row Code/Name table on each call; its labels repeat those in
        /// GetTypeName, so both places need the same change.
        /// </summary>
        public static DataTable GetProductTransType(){
            DataTable dt = new DataTable();
            DataColumn code = new DataColumn("Code",typeof(string));
            DataColumn name = new DataColumn("Name",typeof(string));
            dt.Columns.Add(code);
            dt.Columns.Add(name);

            DataRow dr = dt.NewRow();
            dr[0] = CHECKTICKET;
            dr[1] = "成品入库";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = DELIVERTICKET;
            dr[1] = "送货出库";
            dt.Rows.Add(dr);
            return dt;
        }
    } 
    #endregion
}
