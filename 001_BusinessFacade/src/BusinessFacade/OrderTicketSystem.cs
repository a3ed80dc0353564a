/*
 * Static helpers that read and change order tickets (OrderHead), their orders (Order) and the
 * order lines (OrderLine) through the PersistenceLayer's Query, RetrieveCriteria and Transaction
 * types, plus a few lookups that map flag codes to display labels. Reads build a condition on a
 * criteria or query object and return a DataTable, a count or whether a cursor has any row.
 * Deletes and saves queue every affected object on one Transaction and write nothing until Process
 * is called. The tables link as OrderHead.Id to Order.OrderHeadId to OrderLine.OrderId, and order
 * lines are filled from BOMLine rows.
 */
using System;
using System.Data;
using PersistenceLayer;
using Evmero.Syvitor.BusinessRules;
using System.Collections;

namespace Evmero.Syvitor.BusinessFacade
{
    public class OrderTicketSystem
    {
        public OrderTicketSystem()
        {
        }

        /// <summary>
        /// Lists order tickets, newest InsertDate first, with one optional filter per argument; an
        /// empty string skips that filter. The dates go through DateTime.Parse, so a non-empty text
        /// that does not parse throws before the query runs.
        /// </summary>
        public static DataTable AllOrderTicket(string mCode, string bomCode, string startDate, string endDate, string flag)
        {
            Query query = new Query(typeof(OrderHead));
            query.AddAttribute("Id");
            query.AddAttribute("Code");
            query.AddAttribute("CustomId");
            query.AddAttribute("Flag");
            query.AddAttribute("Remark");
            query.AddAttribute("InsertDate");
            query.AddAttribute("InsertOperater");
            query.OrderBy("InsertDate", false);
            Condition qCondition = query.GetQueryCondition();

            if (mCode != "")
            {
                qCondition.AddEqualTo("Code", mCode);
            }

            if (startDate != "")
            {
                qCondition.AddGreaterThanOrEqualTo("InsertDate", DateTime.Parse(startDate));
            }
            if (endDate != "")
            {
                qCondition.AddLessThanOrEqualTo("InsertDate", DateTime.Parse(endDate));
            }
            if (flag != "")
            {
                qCondition.AddEqualTo("Flag", flag);
            }
            // A BOM code keeps only heads that have an Order with that BOMCode, by joining the
            // head's Id to Order.OrderHeadId; the order's Id comes back under the name OrderId.
            if (bomCode != "")
            {
                Query lastLink = new Query(typeof(Order));
                lastLink.AddAttribute("Id", "OrderId");
                lastLink.GetQueryCondition().AddEqualTo("BOMCode", bomCode);
                query.AddJoinQuery("Id", lastLink, "OrderHeadId");
            }
            return query.Execute();
        }

        /// <summary>
        /// Maps a ticket flag to its display label: "Y" and "N" have their own labels, and any
        /// other value, null included, gets the third label.
        /// </summary>
        public static string GetFlagName(string flag)
        {
            if (flag == "Y")
            {
                return "已完成";
            }
            else if (flag == "N")
            {
                return "未完成";
            }
            else
            {
                return "未标明";
            }
        }

        /// <summary>
        /// True when at least one InstructionLine points at the given order head through
        /// OrderHeadId; OrderHasInstruction below makes the same check on OrderId.
        /// </summary>
        public static bool OrderTicketHasInstruction(string oid)
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(InstructionLine));
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("OrderHeadId", oid);
            ObjectCursor cursor = criteria.AsCursor();
            if (cursor.HasObject())
            {
                return true;
            }
            return false;
        }

        public static bool OrderHasInstruction(string oid)
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(InstructionLine));
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("OrderId", oid);
            return criteria.AsCursor().HasObject();
        }

        /// <summary>
        /// Queues the head, each of its orders and each order's lines for deletion and then deletes
        /// them with a single Process call. Lines are queued before their order, and the head is
        /// queued first of all.
        /// </summary>
        public static void DeleteOrderTicket(string orderHeadId)
        {
            Transaction t = new Transaction();
            OrderHead head = new OrderHead();
            head.Id = orderHeadId;
            // The head is loaded before it is queued, and it is queued even if Retrieve finds no
            // row.
            head.Retrieve();
            t.AddDeleteObject(head);

            RetrieveCriteria oCri = new RetrieveCriteria(typeof(Order));
            Condition oCon = oCri.GetNewCondition();
            oCon.AddEqualTo("OrderHeadId", orderHeadId);
            ObjectCursor oCur = oCri.AsCursor();
            while (oCur.HasObject())
            {
                Order o = (Order)oCur.NextObject();

                RetrieveCriteria lineCri = new RetrieveCriteria(typeof(OrderLine));
                Condition lineCon = lineCri.GetNewCondition();
                lineCon.AddEqualTo("OrderId", o.Id);
                ObjectCursor lineCur = lineCri.AsCursor();
                while (lineCur.HasObject())
                {
                    t.AddDeleteObject((OrderLine)lineCur.NextObject());
                }
                t.AddDeleteObject(o);

            }
            t.Process();
        }



        public static DataTable AllOrder(string orderHeadId)
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(Order));
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("OrderHeadId", orderHeadId);
            return criteria.AsDataTable();
        }

        /// <summary>
        /// Counts every order head in the table by loading them all into a DataTable.
        /// </summary>
        public static int GetOrderHeads()
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(OrderHead));
            return criteria.AsDataTable().Rows.Count;
        }

        public static bool MaterielInOrder(string materielId, string OrderId)
        {
            RetrieveCriteria cri = new RetrieveCriteria(typeof(OrderLine));
            Condition con = cri.GetNewCondition();
            con.AddEqualTo("OrderId", OrderId);
            con.AddEqualTo("MaterielID", materielId);
            if (cri.AsCursor().HasObject())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when no order head already uses the code, so a caller can check a new code before
        /// saving it.
        /// </summary>
        public static bool CheckOrderTicketIsUnique(string code)
        {
            RetrieveCriteria cri = new RetrieveCriteria(typeof(OrderHead));
            cri.GetNewCondition().AddEqualTo("Code", code);
            if (cri.AsCursor().HasObject())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The argument is matched against the order's BOMCode, within the given head.
        /// </summary>
        public static bool OrderIsInOrderHead(string orderCode, string ohid)
        {
            RetrieveCriteria cri = new RetrieveCriteria(typeof(Order));
            Condition con = cri.GetNewCondition();
            con.AddEqualTo("OrderHeadId", ohid);
            con.AddEqualTo("BOMCode", orderCode);
            if (cri.AsCursor().HasObject())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces an order's lines: the order is saved, every existing line for its Id is queued
        /// for deletion, and one new line is queued for each entry in lines. Each entry's
        /// ToString() is taken as a BOMLine Id. All of it is written by one Process call at the
        /// end.
        /// </summary>
        public static void SaveOrderWithOrderLine(Order o, ArrayList lines)
        {
            Transaction t = new Transaction();
            t.AddSaveObject(o);

            RetrieveCriteria criteria = new RetrieveCriteria(typeof(OrderLine));
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("OrderId", o.Id);
            ObjectCursor cursor = criteria.AsCursor();
            while (cursor.HasObject())
            {
                t.AddDeleteObject((OrderLine)cursor.NextObject());
            }

            // Line numbers follow list order and start at 0. An empty list leaves the order with
            // no lines.
            for (int i = 0; i < lines.Count; i++)
            {
                string bomLineId = lines[i].ToString();
                OrderLine ol = new OrderLine();
                // Each new line takes a fresh Id from LoginSystem.GetTableId("OrderLine").
                ol.Id = LoginSystem.GetTableId("OrderLine").ToString();
                ol.OrderId = o.Id;
                ol.Line = i;
                BOMLine bl = new BOMLine();
                bl.Id = bomLineId;
                bl.Retrieve();
                // If the BOM line is not found, the line is still saved, with only Id, OrderId and
                // Line set.
                if (bl.IsPersistent)
                {
                    ol.MaterielID = bl.MaterielId;
                    ol.UnitQuantity = bl.Quantity;
                    ol.UnitId = bl.UnitId;
                    // Total quantity is the per-unit BOM quantity times the order quantity; for
                    // example, 2 per unit on an order of 50 gives 100.
                    ol.Quantity = bl.Quantity * o.Quantity;
                }
                t.AddSaveObject(ol);
            }
            t.Process();
        }

        /// <summary>
        /// Maps an order flag to its display label. Five letters ("D", "O", "C", "E", "N") have
        /// their own labels, and anything else, null or empty included, falls to the default label.
        /// </summary>
        public static string GetOrderFlagName(string flag)
        {
            string strFlag = "";
            switch (flag)
            {
                case "D":
                    strFlag = "已下指令";
                    break;
                case "O":
                    strFlag = "指令全结";
                    break;
                case "C":
                    strFlag = "按期完成";
                    break;
                case "E":
                    strFlag = "延期完成";
                    break;
                case "N":
                    strFlag = "取消作废";
                    break;
                default:
                    strFlag = "未下指令";
                    break;
            }
            return strFlag;
        }

        /// <summary>
        /// Deletes one order and its lines in one transaction and returns false if Process throws.
        /// The Retrieve and the line lookup run outside the try, so a failure there still
        /// propagates.
        /// </summary>
        public static bool DeleteOrderWithOrderLines(string id)
        {
            Order order = new Order();
            order.Id = id;
            order.Retrieve();
            Transaction transaction = new Transaction();
            transaction.AddDeleteObject(order);

            RetrieveCriteria criteria = new RetrieveCriteria(typeof(OrderLine));
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("OrderId", id);
            ObjectCursor cursor = criteria.AsCursor();
            while (cursor.HasObject())
            {
                transaction.AddDeleteObject((OrderLine)cursor.NextObject());
            }
            try
            {
                transaction.Process();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns orders whose Flag is any of the given values.
        /// </summary>
        public static DataTable AllOrderByFlag(string[] flags)
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(Order));
            Condition condition = criteria.GetNewCondition();
            condition.AddIn("Flag", flags);
            return criteria.AsDataTable();
        }


        public static DataTable AllOrderLine(string oid)
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(OrderLine));
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("OrderId", oid);
            return criteria.AsDataTable();
        }


        /// <summary>
        /// Returns an order's lines with quantities and units, each joined on MaterielID to the
        /// Materiel row's CatalogId, Description and Spec.
        /// </summary>
        public static DataTable GetAllOrderLine(string oid)
        {
            Query q = new Query(typeof(OrderLine));
            q.AddAttribute("MaterielID");
            q.AddAttribute("Quantity");
            q.AddAttribute("UnitId");
            q.AddAttribute("UnitQuantity");
            q.GetQueryCondition().AddEqualTo("OrderId", oid);

            Query query = new Query(typeof(Materiel));
            query.AddAttribute("CatalogId");
            query.AddAttribute("Description");
            query.AddAttribute("Spec");
            q.AddJoinQuery("MaterielID", query, "Id");

            return q.Execute();
        }


        /// <summary>
        /// Returns the head's Code, or an empty string when no head has that Id.
        /// </summary>
        public static string GetOrderCode(string ohid)
        {
            OrderHead orderHead = new OrderHead();
            orderHead.Id = ohid;
            orderHead.Retrieve();
            if (orderHead.IsPersistent)
            {
                return orderHead.Code;
            }
            return "";
        }


        public static DataTable AllOrderTicketByCustom(string customId)
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(OrderHead));
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("CustomId", customId);
            return criteria.AsDataTable();
        }


        public static int GetOrders(string ohid)
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(Order));
            Condition condition = criteria.GetNewCondition();
            condition.AddEqualTo("OrderHeadId", ohid);
            return criteria.AsDataTable().Rows.Count;
        }


        /// <summary>
        /// Sums Quantity and CompleteQuantity over all orders of a head and returns the sums as
        /// text. Both outputs start at "0" so they are set even when no row comes back.
        /// </summary>
        public static void GetProductQuantity(string ohid, out string Quantity, out string CompleteQuantity)
        {
            Query query = new Query(typeof(Order));
            query.SelectSum("Quantity", "Quantity");
            query.SelectSum("CompleteQuantity", "CompleteQuantity");
            Condition condition = query.GetQueryCondition();
            condition.AddEqualTo("OrderHeadId", ohid);
            DataTable dt = query.Execute();
            Quantity = "0";
            CompleteQuantity = "0";
            if (dt.Rows.Count > 0)
            {
                Quantity = dt.Rows[0][0].ToString();
                CompleteQuantity = dt.Rows[0][1].ToString();
            }
            // With no matching orders the sums are database nulls, and DBNull.ToString() gives an
            // empty string, so that is turned back into "0".
            if (Quantity == "")
            {
                Quantity = "0";
            }
            if (CompleteQuantity == "")
            {
                CompleteQuantity = "0";
            }
        }

        /// <summary>
        /// Sums Quantity times UnitJGPrice over every order of the head; for example, orders of 10
        /// at 2.5 and 4 at 1.0 give 29.
        /// </summary>
        public static double GetNetPrice(string ohid)
        {
            RetrieveCriteria criteria = new RetrieveCriteria(typeof(Order));
            criteria.GetNewCondition().AddEqualTo("OrderHeadId", ohid);
            DataTable dt = criteria.AsDataTable();
            double result = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Quantity is parsed as an int and UnitJGPrice as a double, so text that does not
                // parse that way throws.
                result += int.Parse(dt.Rows[i]["Quantity"].ToString()) * double.Parse(dt.Rows[i]["UnitJGPrice"].ToString());
            }
            return result;
        }

        /// <summary>
        /// Despite the parameter name, oid is matched against TBORDERHEAD.ID. For every order under
        /// that head, the lines are grouped by MID and UNITQUANTITY and QUANTITY is summed as
        /// allquantity.
        /// </summary>
        public static DataTable GetOrderLineByOID(string oid)
        {
            // Single quotes are doubled because the id goes into the SQL text as a quoted literal.
            // Null becomes an empty string.
            string safeOid = oid == null ? "" : oid.Replace("'", "''");
            string sql = "select TBORDERLINE.MID ,TBORDERLINE.UNITQUANTITY ,sum(TBORDERLINE.QUANTITY) as allquantity from TBORDERLINE,TBORDER,TBORDERHEAD where TBORDER.ORDERHEADID=TBORDERHEAD.ID";
            sql += " and TBORDERLINE.ORDERID=TBORDER.ID and TBORDERHEAD.ID='" + safeOid + "' group by TBORDERLINE.MID,TBORDERLINE.UNITQUANTITY";
            return Query.ProcessSql(sql, "syvitor");
        }

    }
}
