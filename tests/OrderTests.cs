/*
 * Sets up two BOMs, then builds order heads, order products and production instructions through
 * OrderTicketSystem and InstructionSystem and checks the quantities they derive. Order line
 * quantities are the product quantity times the BOM line quantity, task material lines are the
 * task quantity times the same, and the asserts expect each task to add its quantity to the
 * order's CompleteQuantity. Deletes are checked to take dependent lines with them and leave other
 * heads' rows alone.
 */
using System;
using System.Collections;
using System.Data;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	/// Orders with their products and BOM lines, and production instructions with their tasks and material lines,
	/// through the facades as the order and plan pages call them.
	public class OrderTests : Database
	{
		/// BOM P001: M1 ×4, M2 ×2, M3 ×6 (lines 11, 12, 13); BOM P002: M1 ×2 (line 21).
		static void NewBOMs()
		{
			BOM b = new BOM();
			b.Id = "1";
			b.Code = "P001";
			b.Name = "控制板";
			b.JGCost = 5;
			b.JGPrice = 8;
			// Values follow MaterielLinesTable's column order, so 11, M1, 4 are line id, materiel
			// and quantity per product.
			DataTable lines = MaterielTests.MaterielLinesTable();
			lines.Rows.Add("11", "M1", "4", "100", "Y", "U1");
			lines.Rows.Add("12", "M2", "2", "100", "Y", "U1");
			lines.Rows.Add("13", "M3", "6", "100", "N", "U1");
			BOMSystem.SaveBOM(b, lines);
			b = new BOM();
			b.Id = "2";
			b.Code = "P002";
			b.JGCost = 3;
			b.JGPrice = 6;
			lines = MaterielTests.MaterielLinesTable();
			lines.Rows.Add("21", "M1", "2", "100", "Y", "U1");
			BOMSystem.SaveBOM(b, lines);
		}

		static OrderHead NewOrderHead(string id, string code, string custom)
		{
			OrderHead h = new OrderHead();
			h.Id = id;
			h.Code = code;
			h.CustomId = custom;
			h.Flag = "N";
			h.InsertDate = DateTime.Now;
			h.InsertOperater = "admin";
			h.Save();
			return h;
		}

		/// A product as OrderTicketAdd2 saves it, with the chosen BOM line ids.
		static Order NewOrder(string id, string headId, string bomId, string bomCode, int quantity, params string[] bomLines)
		{
			Order o = new Order();
			o.Id = id;
			o.OrderHeadId = headId;
			o.BOMId = bomId;
			o.BOMCode = bomCode;
			o.Quantity = quantity;
			// Unit cost and price are fixed at 5 and 8 whatever the BOM holds, so the prices below
			// are quantity times 8.
			o.UnitJGCost = 5;
			o.UnitJGPrice = 8;
			o.DeliDate = DateTime.Today;
			o.ShipDate = DateTime.Today;
			o.InsertDate = DateTime.Now;
			o.Flag = "Y";
			OrderTicketSystem.SaveOrderWithOrderLine(o, new ArrayList(bomLines));
			return o;
		}

		static Instruction NewInstruction(string id, string serial, string line, string flag)
		{
			Instruction i = new Instruction();
			i.Id = id;
			i.SerialNO = serial;
			i.LineId = line;
			i.Flag = flag;
			i.InsertDate = DateTime.Now;
			i.FromDate = DateTime.Today;
			i.EndDate = DateTime.Today;
			i.CompleteDate = new DateTime(1900, 1, 1);
			i.Save();
			return i;
		}

		/// A task as InstructionAdd2 saves it: all the order product's lines become its material lines.
		static InstructionLine NewTask(string id, string instructionId, Order o, int quantity)
		{
			InstructionLine l = new InstructionLine();
			l.Id = id;
			l.InstructionId = instructionId;
			l.OrderId = o.Id;
			l.OrderHeadId = o.OrderHeadId;
			l.BOMCode = o.BOMCode;
			l.Quantity = quantity;
			// Cost and price follow the order's unit values: a task of 4 gets JGCost 20 and
			// JGPrice 32.
			l.JGCost = quantity * o.UnitJGCost;
			l.JGPrice = quantity * o.UnitJGPrice;
			ArrayList lines = new ArrayList();
			// Passing every order line id makes each of the product's materials a line of the
			// task.
			foreach (DataRow r in OrderTicketSystem.AllOrderLine(o.Id).Rows)
				lines.Add(r["Id"].ToString());
			InstructionSystem.SaveInstructionLineWithDetail(l, lines);
			return l;
		}

		static Order LoadOrder(string id)
		{
			Order o = new Order();
			o.Id = id;
			o.Retrieve();
			return o;
		}

		static double[] DetQuantities(string taskId)
		{
			DataView v = InstructionSystem.AllInstructionDetByIL(taskId).DefaultView;
			// Sorting by Line keeps the quantities in BOM line order for comparison.
			v.Sort = "Line";
			double[] q = new double[v.Count];
			for (int i = 0; i < v.Count; i++)
				q[i] = (double)v[i]["Quantity"];
			return q;
		}

		[Fact]
		public void OrderProductsAreSavedWithTheirChosenBOMLinesChangedAndDeleted()
		{
			NewBOMs();
			NewOrderHead("1", "SO1", "C1");
			Assert.False(OrderTicketSystem.CheckOrderTicketIsUnique("SO1"));
			NewOrder("5", "1", "1", "P001", 10, "11", "12");
			NewOrder("6", "1", "2", "P002", 3, "21");

			Assert.True(OrderTicketSystem.OrderIsInOrderHead("P001", "1"));
			Assert.Equal(2, OrderTicketSystem.GetOrders("1"));
			DataView lines = OrderTicketSystem.AllOrderLine("5").DefaultView;
			lines.Sort = "Line";
			Assert.Equal(2, lines.Count);
			Assert.Equal("M1", lines[0]["MaterielID"]);
			Assert.Equal(40.0, lines[0]["Quantity"]);
			Assert.Equal(20.0, lines[1]["Quantity"]);
			Assert.True(OrderTicketSystem.MaterielInOrder("M2", "5"));
			Assert.False(OrderTicketSystem.MaterielInOrder("M3", "5"));

			Order edited = LoadOrder("5");
			edited.Quantity = 2;
			OrderTicketSystem.SaveOrderWithOrderLine(edited, new ArrayList(new string[] { "13" }));
			DataTable changed = OrderTicketSystem.AllOrderLine("5");
			Assert.Equal(1, changed.Rows.Count);
			Assert.Equal(12.0, changed.Rows[0]["Quantity"]);

			Assert.True(OrderTicketSystem.DeleteOrderWithOrderLines("5"));
			Assert.Equal(0, OrderTicketSystem.AllOrderLine("5").Rows.Count);
			Assert.Equal("P002", OrderTicketSystem.AllOrder("1").Rows[0]["BOMCode"]);
		}

		[Fact]
		public void AnOrderWithInstructionTasksIsRefusedDeletionUntilTheyAreGone()
		{
			NewBOMs();
			NewOrderHead("1", "SO1", "C1");
			NewOrderHead("2", "SO2", "C1");
			Order o = NewOrder("5", "1", "1", "P001", 10, "11", "12");
			NewOrder("6", "2", "2", "P002", 3, "21");
			NewInstruction("1", "I1", "L1", "Y");
			NewTask("7", "1", o, 4);

			Assert.True(OrderTicketSystem.OrderTicketHasInstruction("1"));
			Assert.False(OrderTicketSystem.OrderTicketHasInstruction("2"));
			Assert.True(OrderTicketSystem.OrderHasInstruction("5"));
			// No product has id 1, so no task refers to it.
			Assert.False(OrderTicketSystem.OrderHasInstruction("1"));

			// Deleting the instruction removes task 7, so head 1 no longer has instructions; then
			// the head, product 5 and its lines go, while head 2 and product 6 stay.
			InstructionSystem.DeleteInstruction("1");
			Assert.False(OrderTicketSystem.OrderTicketHasInstruction("1"));
			OrderTicketSystem.DeleteOrderTicket("1");
			Assert.Equal(1, OrderTicketSystem.GetOrderHeads());
			Assert.Equal(0, OrderTicketSystem.AllOrder("1").Rows.Count);
			Assert.Equal(0, OrderTicketSystem.AllOrderLine("5").Rows.Count);
			Assert.Equal(1, OrderTicketSystem.AllOrderLine("6").Rows.Count);
		}

		[Fact]
		public void ProductQuantityTotalsTheOrderedAndTheIssuedQuantities()
		{
			NewBOMs();
			NewOrderHead("1", "SO1", "C1");
			Order o = NewOrder("5", "1", "1", "P001", 10, "11");
			NewOrder("6", "1", "2", "P002", 3, "21");
			NewInstruction("1", "I1", "L1", "Y");
			NewTask("7", "1", o, 4);

			string total, issued;
			// Total sums the product quantities of head 1, 10 + 3 = 13, and issued is task 7's 4;
			// both are strings, and a head with no products gives 0 and 0.
			OrderTicketSystem.GetProductQuantity("1", out total, out issued);
			Assert.Equal("13", total);
			Assert.Equal("4", issued);
			OrderTicketSystem.GetProductQuantity("9", out total, out issued);
			Assert.Equal("0", total);
			Assert.Equal("0", issued);
		}

		[Fact]
		public void GetOrderLineByOIDSumsTheMaterialOfAllTheOrdersProducts()
		{
			NewBOMs();
			NewOrderHead("1", "SO1", "C1");
			NewOrder("5", "1", "1", "P001", 10, "11", "12");
			NewOrder("6", "1", "2", "P002", 3, "21");
			NewOrderHead("2", "SO2", "C1");
			NewOrder("8", "2", "2", "P002", 100, "21");

			DataView v = OrderTicketSystem.GetOrderLineByOID("1").DefaultView;
			// Head 1 holds M1 twice with different unit quantities, 3 × 2 = 6 from P002 and 10 × 4
			// = 40 from P001, plus M2 at 20; sorting by mid then unitquantity gives that order,
			// and product 8 of head 2 is not counted.
			v.Sort = "mid, unitquantity";
			Assert.Equal(3, v.Count);
			Assert.Equal("M1", v[0]["mid"]);
			Assert.Equal(6.0, v[0]["allquantity"]);
			Assert.Equal(40.0, v[1]["allquantity"]);
			Assert.Equal(20.0, v[2]["allquantity"]);
			// An id with embedded quotes and an extra condition is expected to match no rows.
			Assert.Equal(0, OrderTicketSystem.GetOrderLineByOID("1' or '1'='1").Rows.Count);
		}

		[Fact]
		public void OrdersAreLookedUpByCodeProductFlagAndDateAndShownWithTheirMaterial()
		{
			NewBOMs();
			Materiel m = new Materiel();
			m.Id = "M1";
			m.CatalogId = "K1";
			m.Description = "电阻";
			m.Spec = "10K";
			m.Save();
			NewOrderHead("1", "SO1", "C1");
			OrderHead done = NewOrderHead("2", "SO2", "C2");
			done.Flag = "Y";
			// Head 2 is flagged Y and dated two months back, so the N filter and today's date
			// range both leave only head 1.
			done.InsertDate = DateTime.Now.AddMonths(-2);
			done.Save();
			NewOrder("5", "1", "1", "P001", 10, "11", "12");
			NewOrder("6", "2", "2", "P002", 3, "21");

			// Arguments are code, BOM code, start date, end date and flag, and empty ones do not
			// filter.
			Assert.Equal(2, OrderTicketSystem.AllOrderTicket("", "", "", "", "").Rows.Count);
			Assert.Equal("1", OrderTicketSystem.AllOrderTicket("SO1", "", "", "", "").Rows[0]["Id"]);
			Assert.Equal("2", OrderTicketSystem.AllOrderTicket("", "P002", "", "", "").Rows[0]["Id"]);
			Assert.Equal("1", OrderTicketSystem.AllOrderTicket("", "", "", "", "N").Rows[0]["Id"]);
			DataTable today = OrderTicketSystem.AllOrderTicket("", "", DateTime.Now.ToShortDateString(), DateTime.Now.AddDays(1).ToShortDateString(), "");
			Assert.Equal(1, today.Rows.Count);
			Assert.Equal("1", today.Rows[0]["Id"]);

			// Head 1's net price is product 5's 10 × 8 = 80; product 6 belongs to head 2.
			Assert.Equal(80.0, OrderTicketSystem.GetNetPrice("1"));
			DataTable detail = OrderTicketSystem.GetAllOrderLine("5");
			// Product 5 has M1 and M2 lines, but only M1 has a materiel row, and a single row is
			// expected.
			Assert.Equal(1, detail.Rows.Count);
			Assert.Equal("电阻", detail.Rows[0]["Description"]);
			Assert.Equal(40.0, detail.Rows[0]["Quantity"]);
		}

		[Fact]
		public void TasksCreateAndDeleteTheirMaterialLinesKeepingTheOrdersCompleteQuantityInStep()
		{
			NewBOMs();
			NewOrderHead("1", "SO1", "C1");
			Order o = NewOrder("5", "1", "1", "P001", 10, "11", "12");
			NewInstruction("1", "I1", "L1", "Y");
			NewTask("7", "1", o, 3);
			NewTask("8", "1", o, 2);

			// Task 7 of 3 gives 3 × 4 = 12 of M1 and 3 × 2 = 6 of M2 with nothing yet issued;
			// CompleteQuantity is 3 + 2 = 5 and the order flag becomes D.
			Assert.Equal(new double[] { 12, 6 }, DetQuantities("7"));
			Assert.Equal(0.0, InstructionSystem.AllInstructionDetByIL("7").Rows[0]["ActualQuantity"]);
			Assert.Equal(5, LoadOrder("5").CompleteQuantity);
			Assert.Equal("D", LoadOrder("5").Flag);
			Assert.Equal(4, InstructionSystem.AllInstructionDet("1").Rows.Count);

			// Deleting task 7 takes 3 off CompleteQuantity, leaving 2; task 9 of 4 brings it to 6,
			// and deleting the instruction returns it to 0.
			Assert.True(InstructionSystem.DeleteInstructionLineWithDetail("7"));
			Assert.Equal(0, InstructionSystem.AllInstructionDetByIL("7").Rows.Count);
			Assert.Equal(2, LoadOrder("5").CompleteQuantity);
			Assert.Equal(1, InstructionSystem.AllInstructionLine("1").Rows.Count);

			NewTask("9", "1", o, 4);
			Assert.Equal(6, LoadOrder("5").CompleteQuantity);
			InstructionSystem.DeleteInstruction("1");
			Assert.Equal(0, LoadOrder("5").CompleteQuantity);
			Assert.Equal(0, InstructionSystem.AllInstructionLine("1").Rows.Count);
			Assert.Equal(0, InstructionSystem.AllInstructionDetByIL("8").Rows.Count);
			Assert.Equal("", InstructionSystem.GetInstructionCode("1"));
		}

		[Fact]
		public void ChangingATasksQuantityRecountsItsMaterialLines()
		{
			NewBOMs();
			NewOrderHead("1", "SO1", "C1");
			Order o = NewOrder("5", "1", "1", "P001", 10, "11", "12");
			NewInstruction("1", "I1", "L1", "Y");
			InstructionLine l = NewTask("7", "1", o, 3);

			l.Quantity = 5;
			// The lines are recounted from the new quantity: 5 × 4 = 20 and 5 × 2 = 10.
			InstructionSystem.UpdateILQuantity(l);
			Assert.Equal(new double[] { 20, 10 }, DetQuantities("7"));
			Assert.Equal(5, InstructionSystem.AllInstructionLine("1").Rows[0]["Quantity"]);
		}

		[Fact]
		public void InstructionsAreLookedUpByFlagOrAllAndShownWithTheirMaterial()
		{
			NewBOMs();
			Materiel m = new Materiel();
			m.Id = "M1";
			m.Description = "电阻";
			m.Save();
			NewOrderHead("1", "SO1", "C1");
			Order o = NewOrder("5", "1", "1", "P001", 10, "11");
			NewInstruction("1", "I1", "L1", "Y");
			NewInstruction("2", "I2", "L2", "C");
			NewTask("7", "1", o, 3);

			// The sixth argument is the flag: * lists both instructions, C only instruction 2, and
			// empty lists none.
			Assert.Equal(2, InstructionSystem.AllInstruction("", "", "", "", "", "*").Rows.Count);
			Assert.Equal("2", InstructionSystem.AllInstruction("", "", "", "", "", "C").Rows[0]["Id"]);
			Assert.Equal(0, InstructionSystem.AllInstruction("", "", "", "", "", "").Rows.Count);
			Assert.Equal("1", InstructionSystem.AllInstruction("", "P001", "", "", "", "*").Rows[0]["Id"]);
			Assert.Equal("2", InstructionSystem.AllInstruction("I2", "", "", "", "", "*").Rows[0]["Id"]);
			Assert.False(InstructionSystem.InstructionIsComplete("1"));
			Assert.True(InstructionSystem.InstructionIsComplete("2"));
			// Net price is task 7's JGPrice, 3 × 8 = 24, and its detail row shows M1 at 3 × 4 =
			// 12.
			Assert.Equal(24.0, InstructionSystem.GetNetPrice("1"));
			DataTable detail = InstructionSystem.GetAllInstructionLineDet("7");
			Assert.Equal(1, detail.Rows.Count);
			Assert.Equal("电阻", detail.Rows[0]["Description"]);
			Assert.Equal(12.0, detail.Rows[0]["Quantity"]);
		}
	}
}
