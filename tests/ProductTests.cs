/*
 * Tests of ProductSystem run on the database set up by the Database base class. Small static
 * builders save check tickets, orders, products and delivery tickets with fixed ids. Each test
 * seeds rows with them, calls ProductSystem, and reads the results back as DataTables or retrieved
 * entities. Some tests repeat an operation and then assert a state that reflects only one run, so
 * they also check that stocking a ticket or sending out a delivery ticket takes effect once.
 */
using System;
using System.Data;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	/// Check tickets, delivery tickets and value statistics, through ProductSystem as the Product pages call it.
	public class ProductTests : Database
	{
		/// <summary>
		/// Saves a ticket already in the stocked state "C", with code "CT" plus the id; the
		/// GetValueStat test relies on its line, price and in-date as given.
		/// </summary>
		static CheckTicket NewCheckTicket(string id, string line, string bom, int quantity, double price, DateTime inDate)
		{
			CheckTicket c = new CheckTicket();
			c.Id = id;
			c.Code = "CT" + id;
			c.LineId = line;
			c.BOMCode = bom;
			c.Quantity = quantity;
			c.InPrice = price;
			c.InDate = inDate;
			c.Flag = "C";
			c.Save();
			return c;
		}

		/// <summary>
		/// Reuses NewCheckTicket with price 0 and today's date, then sets the order, flag and
		/// insert time and saves again, so the flag passed here replaces the "C" of the first save.
		/// </summary>
		static CheckTicket NewTicket(string id, string line, string bom, int quantity, string orderHeadId, string flag)
		{
			CheckTicket c = NewCheckTicket(id, line, bom, quantity, 0, DateTime.Today);
			c.InstructionId = "1";
			c.OrderHeadId = orderHeadId;
			c.Flag = flag;
			c.InsertDate = DateTime.Now;
			c.Save();
			return c;
		}

		/// <summary>
		/// Saves an order head with flag "N" and a single order row that shares its id.
		/// </summary>
		static void NewOrder(string id, string customId, int quantity, int completeQuantity)
		{
			OrderHead h = new OrderHead();
			h.Id = id;
			h.Code = "OH" + id;
			h.CustomId = customId;
			h.Flag = "N";
			h.Save();
			Order o = new Order();
			o.Id = id;
			o.OrderHeadId = id;
			o.Quantity = quantity;
			o.CompleteQuantity = completeQuantity;
			o.Save();
		}

		static void NewProduct(string id, string code, int quantity)
		{
			Product p = new Product();
			p.Id = id;
			p.ProductCode = code;
			p.Quantity = quantity;
			p.Save();
		}

		/// <summary>
		/// The params alternate BOM code and integer quantity, each pair becoming one line numbered
		/// from 0; line ids join the ticket id and the even index, so ("P001", 4, "P002", 5) on
		/// ticket "1" gives lines "10" and "12". An odd count or a non-int quantity throws.
		/// </summary>
		static void NewDeliverTicket(string id, string customId, params object[] bomAndQuantity)
		{
			DeliverTicket d = new DeliverTicket();
			d.Id = id;
			d.Code = "D" + id;
			d.CustomId = customId;
			d.Flag = "N";
			d.Save();
			for (int i = 0; i < bomAndQuantity.Length; i += 2)
			{
				DeliverTicketLine l = new DeliverTicketLine();
				l.Id = id + i;
				l.DeliverTicketId = id;
				l.Line = i / 2;
				l.BOMCode = (string)bomAndQuantity[i];
				l.Quantity = (int)bomAndQuantity[i + 1];
				l.Save();
			}
		}

		[Fact]
		public void AddedCheckTicketIsUniqueByCodeAndListedByItsStateOnceChecked()
		{
			CheckTicket c = NewTicket("1", "1", "P001", 40, "1", "N");
			CheckTicket again = new CheckTicket();
			again.Code = "CT1";
			// A new ticket carrying only the code of a saved one is reported as not unique.
			Assert.False(ProductSystem.CheckCheckTicketIsUnique(again));
			string today = DateTime.Today.ToShortDateString();
			// The range runs from today to tomorrow, so a ticket made today matches line "1", BOM
			// "P001" and flag "N".
			Assert.Equal(1, ProductSystem.AllCheckTicket("", "1", "P001", today, DateTime.Today.AddDays(1).ToShortDateString(), "N").Rows.Count);

			c.CheckValue1 = "Y";
			c.CheckOperater1 = "admin";
			c.Flag = "Y";
			c.Save();
			// Once the flag is "Y", empty filters with flag "N" find nothing and the ticket is
			// listed under "Y".
			Assert.Equal(0, ProductSystem.AllCheckTicket("", "", "", "", "", "N").Rows.Count);
			Assert.Equal("CT1", ProductSystem.AllCheckTicket("", "", "", "", "", "Y").Rows[0]["Code"]);
		}

		[Fact]
		public void GetCheckTicketCheckValueGivesTheLatestOfThreeInspections()
		{
			CheckTicket c = NewTicket("1", "1", "P001", 40, "", "Y");
			c.CheckValue1 = "N";
			c.CheckOperater1 = "q1";
			c.Save();
			// Each later inspection slot supersedes the earlier ones, value and operator coming
			// back joined, as "N" and "q1" give "Nq1"; an unknown id gives an empty result.
			Assert.Equal("Nq1", LatestCheck("1"));
			c.CheckValue2 = "Y";
			c.CheckOperater2 = "q2";
			c.Save();
			Assert.Equal("Yq2", LatestCheck("1"));
			c.CheckValue3 = "N";
			c.CheckOperater3 = "q3";
			c.Save();
			Assert.Equal("Nq3", LatestCheck("1"));
			Assert.Equal("", LatestCheck("9"));
		}

		/// <summary>
		/// C# string concatenation treats null as empty, so a missing ticket yields "" whether the
		/// out values are null or empty.
		/// </summary>
		static string LatestCheck(string id)
		{
			string check, oper;
			ProductSystem.GetCheckTicketCheckValue(id, out check, out oper);
			return check + oper;
		}

		[Fact]
		public void SaveProductStocksOnceRecordsCTAndCompletesAnOrderAllIn()
		{
			// The test expects head 1, with all 10 done, to end as "Y", while head 2, with 5 of
			// 10, stays "N".
			NewOrder("1", "2", 10, 10);
			NewOrder("2", "2", 10, 5);
			NewTicket("1", "1", "P001", 4, "1", "Y");
			NewTicket("2", "1", "P001", 6, "2", "N");
			// The price travels as text. Ticket 1 is saved twice, yet inventory must be 10, which
			// is 4 from ticket 1 plus 6 from ticket 2; ticket 1 ends with flag "C" and price 8.5.
			ProductSystem.SaveProduct("1", "admin", "8.5");
			ProductSystem.SaveProduct("2", "admin", "9");
			ProductSystem.SaveProduct("1", "admin", "8.5");

			Assert.Equal(10, ProductSystem.GetProductInventory("P001"));
			CheckTicket c = new CheckTicket();
			c.Id = "1";
			c.Retrieve();
			Assert.Equal("C", c.Flag);
			Assert.Equal(8.5, c.InPrice);
			// A single "CT" transaction of quantity 4 for CT1 shows the repeated call recorded
			// nothing more.
			DataTable trans = ProductSystem.AllTransLine("CT", "CT1", "", "", "", "", "2");
			Assert.Equal(1, trans.Rows.Count);
			Assert.Equal(4, Convert.ToInt32(trans.Rows[0]["Quantity"]));
			Assert.Equal("Y", OrderFlag("1"));
			Assert.Equal("N", OrderFlag("2"));
		}

		static string OrderFlag(string id)
		{
			OrderHead h = new OrderHead();
			h.Id = id;
			h.Retrieve();
			return h.Flag;
		}

		[Fact]
		public void DeliverTicketOutTakesEachLineFromStockAndRecordsDT()
		{
			// Taking 4 of 10 and 5 of 5 leaves 6 and 0. The second DeliverTicketOut must change
			// neither figure nor add "DT" lines beyond the two, and the ticket ends flagged "Y".
			NewProduct("1", "P001", 10);
			NewProduct("2", "P002", 5);
			NewDeliverTicket("1", "1", "P001", 4, "P002", 5);
			ProductSystem.DeliverTicketOut("1", "admin");
			ProductSystem.DeliverTicketOut("1", "admin");

			Assert.Equal(6, ProductSystem.GetProductInventory("P001"));
			Assert.Equal(0, ProductSystem.GetProductInventory("P002"));
			Assert.Equal("Y", ProductSystem.AllDeliverTicket("D1", "1", "", "", "", "*").Rows[0]["Flag"]);
			Assert.Equal(2, ProductSystem.AllTransLine("DT", "D1", "", "", "admin", "", "1").Rows.Count);
		}

		[Fact]
		public void DeleteDeliverTicketRemovesItWithItsLinesOnly()
		{
			NewDeliverTicket("1", "1", "P001", 4, "P002", 5);
			NewDeliverTicket("2", "1", "P001", 3);
			// Ticket 1's header and both its lines must go, while ticket 2 and its one line stay.
			ProductSystem.DeleteDeliverTicket("1");

			Assert.Equal(0, ProductSystem.AllDeliverTicketLine("1").Rows.Count);
			Assert.Equal(1, ProductSystem.AllDeliverTicketLine("2").Rows.Count);
			Assert.Equal("D2", ProductSystem.AllDeliverTicket("", "", "", "", "", "*").Rows[0]["Code"]);
			Assert.Equal(1, ProductSystem.AllDeliverTicket("", "", "", "", "", "*").Rows.Count);
		}

		[Fact]
		public void GetValueStatSumsStockedQuantityPerLineProductAndPrice()
		{
			DateTime today = DateTime.Today;
			// Three tickets priced 8: the two on L1 today sum to 3+4=7, and the L2 one, 40 days
			// old, falls outside yesterday to today, so one group is left. Its Sum is read as a
			// long.
			NewCheckTicket("1", "L1", "P001", 3, 8, today);
			NewCheckTicket("2", "L1", "P001", 4, 8, today);
			NewCheckTicket("3", "L2", "P001", 5, 8, today.AddDays(-40));
			DataTable dt = ProductSystem.GetValueStat(today.AddDays(-1).ToShortDateString(), today.ToShortDateString(), "");
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("L1", dt.Rows[0]["LineId"]);
			Assert.Equal(7L, dt.Rows[0]["Sum"]);
		}

		[Fact]
		public void GetValueStatAllListsStockedTicketsOfTheLineWithTheirCodes()
		{
			// GetValueStatAll adds the instruction serial, line code and order head code to each
			// ticket, so instruction "1", which NewTicket sets, both lines and head "OH1" are
			// saved first.
			Instruction i = new Instruction();
			i.Id = "1";
			i.SerialNO = "I001";
			i.Save();
			foreach (string id in new string[] { "1", "2" })
			{
				Line l = new Line();
				l.Id = id;
				l.Code = "LINE0" + id;
				l.Save();
			}
			NewOrder("1", "1", 10, 10);
			NewTicket("1", "1", "P001", 3, "1", "C");
			NewTicket("2", "2", "P001", 5, "1", "C");
			CheckTicket old = NewTicket("3", "1", "P001", 7, "1", "C");
			// Moving ticket 3 back 40 days puts it out of range, so with line "1" only ticket 1,
			// quantity 3, remains; from today with empty end and line, tickets 1 and 2 both count.
			old.InDate = DateTime.Today.AddDays(-40);
			old.Save();

			DataTable dt = ProductSystem.GetValueStatAll(DateTime.Today.AddDays(-1).ToShortDateString(), DateTime.Today.ToShortDateString(), "1");
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("I001 LINE01 OH1 3", dt.Rows[0]["SerialNO"] + " " + dt.Rows[0]["LineCode"] + " " + dt.Rows[0]["OrderHeadCode"] + " " + dt.Rows[0]["Quantity"]);
			Assert.Equal(2, ProductSystem.GetValueStatAll(DateTime.Today.ToShortDateString(), "", "").Rows.Count);
		}
	}
}
