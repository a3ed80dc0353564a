using System;
using System.Data;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using PersistenceLayer;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	/// Over-take tickets, their issue and statistics, return tickets and their posting, as the pages call them.
	public class OverTakeReturnTests : Database
	{
		static OverTake NewOverTake(string id, string line, string custom, string flag, DateTime insertDate)
		{
			OverTake o = new OverTake();
			o.Id = id;
			o.Code = "O" + id;
			o.LineId = line;
			o.CustomId = custom;
			o.Flag = flag;
			o.InsertDate = insertDate;
			o.InsertOperater = "admin";
			o.Save();
			return o;
		}

		static OverTakeLine NewOverTakeLine(string id, string overTakeId, string materiel, double quantity, double issued, double amount)
		{
			OverTakeLine l = new OverTakeLine();
			l.Id = id;
			l.OverTakeId = overTakeId;
			l.MaterielId = materiel;
			l.UnitId = "1";
			l.OverTakeQuantity = quantity;
			l.ReceiveTicketQuantity = issued;
			l.ReceiveTicketAmount = amount;
			l.StructionId = "1";
			l.InstructionLineDetId = "21";
			l.InstructionLineDetQuantity = 40;
			l.OverTakePercent = quantity / 40;
			// A line with any issued quantity is flagged Y, otherwise N.
			l.Flag = issued > 0 ? "Y" : "N";
			l.Save();
			return l;
		}

		static ReturnTicket NewReturnTicket(string id, string line, string flag)
		{
			ReturnTicket r = new ReturnTicket();
			r.Id = id;
			r.Code = "R" + id;
			r.LineId = line;
			r.Flag = flag;
			r.ReturnDate = new DateTime(1900, 1, 1);
			r.InsertDate = DateTime.Now;
			r.InsertOperater = "admin";
			r.Save();
			return r;
		}

		static ReturnTicketLine NewReturnTicketLine(string id, string ticketId, string materiel, double quantity)
		{
			ReturnTicketLine l = new ReturnTicketLine();
			l.Id = id;
			l.ReturnTicketId = ticketId;
			l.MaterielId = materiel;
			l.UnitId = "1";
			l.StructionId = "1";
			l.InstructionLineDetId = "21";
			l.Quantity = 40;
			l.ReturnTicketQuantity = quantity;
			l.Save();
			return l;
		}

		static void NewStock(string materiel, double quantity, double unitCost)
		{
			Inventory i = new Inventory();
			i.Id = materiel;
			i.MaterielId = materiel;
			i.LocationId = "1";
			i.WarehouseId = "1";
			i.Quantity = quantity;
			i.UnitCost = unitCost;
			i.Save();
			InstructionLineDet d = new InstructionLineDet();
			d.Id = "21";
			d.MaterielId = materiel;
			d.Quantity = 40;
			d.ActualQuantity = 40;
			d.Save();
		}

		static T Load<T>(string id) where T : EntityObject, new()
		{
			T o = new T();
			// Only EntityObject is known at compile time, so Id is set by reflection; a type
			// without a public Id property would make GetProperty return null and SetValue throw.
			typeof(T).GetProperty("Id").SetValue(o, id, null);
			o.Retrieve();
			return o;
		}

		static ObjectCursor Transactions(string type)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(TransHead));
			// Selects TransHead rows whose TransType equals the given code, such as OT or RE.
			rc.GetNewCondition().AddEqualTo("TransType", type);
			return rc.AsCursor();
		}

		[Fact]
		public void OverTakeTicketsAreFilteredAndDeletedWithTheirLines()
		{
			NewOverTake("1", "L1", "C1", "N", DateTime.Now);
			NewOverTake("2", "L2", "C1", "N", DateTime.Now.AddDays(-10));
			NewOverTakeLine("11", "1", "M1", 4, 0, 0);
			NewOverTakeLine("12", "1", "M2", 3, 0, 0);

			// Arguments are code, line, customer, start date, end date and flag, where * covers
			// every flag.
			Assert.Equal("O1", InventorySystem.AllMaterielOT("", "L1", "", "", "", "*").Rows[0]["Code"]);
			DataTable today = InventorySystem.AllMaterielOT("", "", "C1", DateTime.Now.ToShortDateString(), DateTime.Now.AddDays(1).ToShortDateString(), "N");
			Assert.Equal(1, today.Rows.Count);
			Assert.Equal("O1", today.Rows[0]["Code"]);
			Assert.Equal(1, InventorySystem.AllMaterielOT("O2", "", "", "", "", "*").Rows.Count);
			Assert.False(InventorySystem.CheckOverTakeIsUnique("O1"));

			InventorySystem.DeleteOverTake("1");
			Assert.Equal(0, InventorySystem.AllOverTakeLines("1").Rows.Count);
			Assert.Equal(1, InventorySystem.AllMaterielOT("", "", "", "", "", "*").Rows.Count);
		}

		[Fact]
		public void IssuingAnOverTakeInPartThenInFullLowersStockAndRecordsOTTransactions()
		{
			NewStock("M1", 100, 0.5);
			NewOverTake("1", "L1", "C1", "N", DateTime.Now);
			NewOverTakeLine("11", "1", "M1", 4, 0, 0);

			MaterielOverTakeTransaction part = new MaterielOverTakeTransaction("1", "admin");
			// Issuing 1 of 4 flags the ticket Y and lowers stock from 100 to 99; issuing the other
			// 3 flags it C and leaves 96.
			part.AddLines("11", 1);
			part.Process();
			Assert.Equal("Y", Load<OverTake>("1").Flag);
			Assert.Equal(99, InventorySystem.GetInventorys("M1"));

			MaterielOverTakeTransaction rest = new MaterielOverTakeTransaction("1", "admin");
			rest.AddLines("11", 3);
			rest.Process();
			Assert.Equal("C", Load<OverTake>("1").Flag);
			Assert.Equal(96, InventorySystem.GetInventorys("M1"));
			OverTakeLine line = Load<OverTakeLine>("11");
			Assert.Equal(4, line.ReceiveTicketQuantity);
			Assert.Equal(2, line.ReceiveTicketAmount);
			Assert.Equal(4, Load<InstructionLineDet>("21").OverTake);
			// Each Process call wrote one OT transaction, referencing the ticket code O1.
			ObjectCursor th = Transactions("OT");
			Assert.Equal(2, th.Count);
			Assert.Equal("O1", ((TransHead)th.NextObject()).Reference);
		}

		[Fact]
		public void OverTakeSearchFindsTicketsByStateAndTheDetailReadsTheirLines()
		{
			NewOverTake("1", "L1", "C1", "C", DateTime.Now);
			NewOverTake("2", "L1", "C1", "N", DateTime.Now);
			NewOverTakeLine("11", "1", "M1", 4, 4, 2);
			NewOverTakeLine("21", "2", "M1", 5, 0, 0);

			DataTable issued = InventorySystem.AllMaterielOT("", "", "", "", "", "C");
			Assert.Equal(1, issued.Rows.Count);
			DataTable lines = InventorySystem.GetOverTakeLine("1");
			Assert.Equal(1, lines.Rows.Count);
			Assert.Equal(0.1, lines.Rows[0]["OverTakePercent"]);
			Assert.Equal(2.0, lines.Rows[0]["ReceiveTicketAmount"]);
		}

		[Fact]
		public void OverTakeStatLineGivesOneRowPerIssuedLineWithinThePeriod()
		{
			DateTime now = DateTime.Now;
			NewOverTake("1", "L1", "C1", "C", now);
			NewOverTake("2", "L1", "C2", "Y", now);
			NewOverTake("3", "L2", "C1", "C", now.AddDays(-40));
			NewOverTake("4", "L3", "C1", "N", now);

			// Today covers tickets 1, 2 and 4, and the one row is line L1, so ticket 4 flagged N
			// on L3 adds none; sixty days back also reaches ticket 3 on L2, giving two rows.
			DataTable today = InventorySystem.GetOverTakeStatLine("", now.ToShortDateString(), now.ToShortDateString());
			Assert.Equal(1, today.Rows.Count);
			Assert.Equal("L1", today.Rows[0]["LineId"]);
			Assert.Equal(2, InventorySystem.GetOverTakeStatLine("", now.AddDays(-60).ToShortDateString(), now.ToShortDateString()).Rows.Count);
		}

		[Fact]
		public void OverTakeStatDetailSumsIssuedQuantityAndAmountPerMaterielWithinThePeriod()
		{
			DateTime now = DateTime.Now;
			NewOverTake("1", "L1", "C1", "C", now);
			NewOverTake("2", "L1", "C1", "Y", now);
			NewOverTake("3", "L1", "C1", "C", now.AddDays(-40));
			NewOverTakeLine("11", "1", "M1", 2, 2, 1);
			NewOverTakeLine("12", "1", "M2", 1, 1, 0.5);
			NewOverTakeLine("21", "2", "M1", 4, 3, 1.5);
			NewOverTakeLine("31", "3", "M1", 10, 10, 5);

			DataTable dt = InventorySystem.GetOverTakeStatDetail("L1", now.ToShortDateString(), now.ToShortDateString());
			dt.DefaultView.Sort = "MaterielId";
			Assert.Equal(2, dt.Rows.Count);
			DataRowView m1 = dt.DefaultView[0];
			Assert.Equal(5.0, m1["AllQ"]);
			Assert.Equal(2.5, m1["AllA"]);
			Assert.Equal("L1", m1["LineId"]);
			Assert.Equal(3.0, dt.Compute("sum(AllA)", ""));
		}

		[Fact]
		public void ReturnTicketsAreFilteredAndDeletedWithTheirLines()
		{
			NewReturnTicket("1", "L1", "N");
			NewReturnTicket("2", "L2", "Y");
			NewReturnTicketLine("11", "1", "M1", 3);
			NewReturnTicketLine("12", "1", "M2", 2);

			Assert.Equal("R1", InventorySystem.AllReturnTicket("", "L1", "", "", "*").Rows[0]["Code"]);
			// The date range with flag Y selects ticket 2.
			Assert.Equal("R2", InventorySystem.AllReturnTicket("", "", DateTime.Now.ToShortDateString(), DateTime.Now.AddDays(1).ToShortDateString(), "Y").Rows[0]["Code"]);
			Assert.Equal(2, InventorySystem.AllReturnTicketLine("1").Rows.Count);
			Assert.False(InventorySystem.CheckReturnTicketIsUnique("R2"));

			InventorySystem.DeleteReturnTicket("1");
			Assert.Equal(0, InventorySystem.AllReturnTicketLine("1").Rows.Count);
			Assert.Equal(1, InventorySystem.AllReturnTicket("", "", "", "", "*").Rows.Count);
		}

		[Fact]
		public void PostingAReturnRaisesStockAndRecordsAnRETransaction()
		{
			NewStock("M1", 100, 0.5);
			NewReturnTicket("1", "L1", "N");
			NewReturnTicketLine("11", "1", "M1", 3);

			ReturnTicketTransaction rtt = new ReturnTicketTransaction("1", "admin");
			rtt.AddLines("11", 2);
			rtt.Process();

			ReturnTicket r = Load<ReturnTicket>("1");
			Assert.Equal("Y", r.Flag);
			Assert.Equal(DateTime.Today, r.ReturnDate.Date);
			Assert.Equal(102, InventorySystem.GetInventorys("M1"));
			Assert.Equal(2, Load<InstructionLineDet>("21").ReturnQuantity);
			ObjectCursor th = Transactions("RE");
			Assert.Equal(1, th.Count);
			Assert.Equal("R1", ((TransHead)th.NextObject()).Reference);
		}

		[Fact]
		public void ReturnTicketDetailReadsTheLinesOfItsTicket()
		{
			NewReturnTicket("1", "L1", "Y");
			NewReturnTicket("2", "L1", "N");
			NewReturnTicketLine("11", "1", "M1", 3);
			NewReturnTicketLine("21", "2", "M1", 5);

			DataTable lines = InventorySystem.GetReturnTicketLine("1");
			Assert.Equal(1, lines.Rows.Count);
			Assert.Equal(3.0, lines.Rows[0]["ReturnTicketQuantity"]);
		}
	}
}
