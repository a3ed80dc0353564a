/*
 * Exercises InventorySystem and the in and out transaction classes against the database. Helpers
 * save materiel, stock and receive tickets with fixed small ids. Each test then runs one facade
 * call or transaction and reloads rows, either by a MaterielId criteria or by Retrieve on a key,
 * to check quantities, unit costs and status flags. The Database base constructor calls
 * restoreBlank before every test.
 */
using System;
using System.Data;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using PersistenceLayer;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	/// Receive tickets, receiving into stock, issue to instructions, shortage and the in/out query, as the pages call them.
	public class InventoryTests : Database
	{
		static ReceiveTicket NewReceiveTicket(string id, string code, params object[] lines)
		{
			ReceiveTicket rt = new ReceiveTicket();
			rt.Id = id;
			rt.Code = code;
			rt.CustomId = "1";
			rt.Flag = "N";
			rt.InsertDate = DateTime.Now;
			rt.InsertOperater = "admin";
			DataTable dt = InventorySystem.AllMaterielRTLine("*");
			for (int i = 0; i < lines.Length; i += 4)
			{
				DataRow dr = dt.NewRow();
				dr["Id"] = lines[i];
				dr["MaterielId"] = lines[i + 1];
				dr["ReferenceQuantity"] = lines[i + 2];
				dr["UnitCost"] = lines[i + 3];
				dt.Rows.Add(dr);
			}
			InventorySystem.SaveRTWithLine(rt, dt);
			return rt;
		}

		/// <summary>
		/// LocationId and WarehouseId stay unset, so this stock is tied only to a materiel.
		/// </summary>
		static void NewStock(string id, string materiel, double quantity, double unitCost)
		{
			Inventory i = new Inventory();
			i.Id = id;
			i.MaterielId = materiel;
			i.Quantity = quantity;
			i.UnitCost = unitCost;
			i.Save();
		}

		/// <summary>
		/// Gives the first Inventory row whose MaterielId matches, or null when there is none.
		/// </summary>
		static Inventory Stock(string materiel)
		{
			RetrieveCriteria rc = new RetrieveCriteria(typeof(Inventory));
			rc.GetNewCondition().AddEqualTo("MaterielId", materiel);
			ObjectCursor oc = rc.AsCursor();
			return oc.HasObject() ? (Inventory)oc.NextObject() : null;
		}

		/// <summary>
		/// When no row has the id, the returned ticket has IsPersistent false; the delete test
		/// relies on this.
		/// </summary>
		static ReceiveTicket Ticket(string id)
		{
			ReceiveTicket rt = new ReceiveTicket();
			rt.Id = id;
			rt.Retrieve();
			return rt;
		}

		static void NewMateriel(string id, string code)
		{
			Materiel m = new Materiel();
			m.Id = id;
			m.Code = code;
			m.Flag = "Y";
			m.Save();
		}

		[Fact]
		public void SaveRTWithLineReplacesTheLinesKeepingWhatWasReceivedAndGetRTQuantitySumsThem()
		{
			ReceiveTicket rt = NewReceiveTicket("1", "RT1", "11", "1", 10.0, 4.0, "12", "2", 5.0, 1.0);
			rt.Code = "RT1A";
			DataTable dt = InventorySystem.AllMaterielRTLine("1");
			dt.Rows[0]["ReferenceQuantity"] = 12.0;
			dt.Rows[0]["ActualQuantity"] = 4.0;
			dt.Rows[1].Delete();
			dt.AcceptChanges();
			InventorySystem.SaveRTWithLine(rt, dt);

			Assert.Equal(1, InventorySystem.AllMaterielRTLine("1").Rows.Count);
			Assert.True(InventorySystem.CheckRTIsExist("RT1A"));
			Assert.False(InventorySystem.CheckRTIsExist("RT1"));
			string q, aq;
			InventorySystem.GetRTQuantity("1", out q, out aq);
			Assert.Equal("12", q);
			Assert.Equal("4", aq);
		}

		[Fact]
		public void GetRTQuantityOfATicketWithoutLinesIsZero()
		{
			string q, aq;
			// No ticket "404" exists; both sums come back as "0", not as empty strings.
			InventorySystem.GetRTQuantity("404", out q, out aq);
			Assert.Equal("0", q);
			Assert.Equal("0", aq);
		}

		[Fact]
		public void DeleteReceiveTicketRemovesTheTicketAndItsLines()
		{
			NewReceiveTicket("1", "RT1", "11", "1", 10.0, 4.0, "12", "2", 5.0, 1.0);
			NewReceiveTicket("2", "RT2", "13", "1", 3.0, 4.0);
			// Ticket 2's single line must survive, so the delete reaches only ticket 1's own
			// lines.
			InventorySystem.DeleteReceiveTicket("1");

			Assert.False(Ticket("1").IsPersistent);
			Assert.Equal(0, InventorySystem.AllMaterielRTLine("1").Rows.Count);
			Assert.Equal(1, InventorySystem.AllMaterielRTLine("2").Rows.Count);
		}

		[Fact]
		public void MaterielInTransactionAveragesTheCostAndMarksTheTicketPartlyThenFullyReceived()
		{
			NewMateriel("1", "M001");
			NewMateriel("2", "M002");
			NewReceiveTicket("1", "RT1", "11", "1", 10.0, 4.0, "12", "2", 5.0, 1.0);
			NewStock("1", "1", 10, 2);

			MaterielInTransaction first = new MaterielInTransaction("1", "admin");
			first.AddLines("11", 10, 4);
			first.Process();
			// Stock of materiel 1 starts at 10 at cost 2. Receiving 10 at cost 4 gives quantity 20
			// and cost (10×2 + 10×4) / 20 = 3.
			Assert.Equal(20.0, Stock("1").Quantity);
			Assert.Equal(3.0, Stock("1").UnitCost);
			// Materiel 2 has no stock row until the second transaction creates one.
			Assert.Null(Stock("2"));
			Assert.Equal("Y", Ticket("1").Flag);

			MaterielInTransaction second = new MaterielInTransaction("1", "admin");
			second.AddLines("12", 5, 1);
			second.Process();
			Assert.Equal(5.0, Stock("2").Quantity);
			Assert.Equal(1.0, Stock("2").UnitCost);
			Assert.Equal("C", Ticket("1").Flag);

			// Each transaction received one line, so the "RT" and "RT1" arguments find two
			// transaction lines in all.
			DataTable trans = InventorySystem.AllTransLine("RT", "RT1", "", "", "admin", "", "1", "");
			Assert.Equal(2, trans.Rows.Count);
		}

		[Fact]
		public void MaterielOutTransactionLowersStockMarksTheInstructionAndRecordsST()
		{
			NewMateriel("1", "M001");
			NewStock("1", "1", 30, 2);
			Instruction ins = new Instruction();
			ins.Id = "1";
			ins.SerialNO = "S1";
			ins.LineId = "2";
			ins.Flag = "Y";
			ins.Save();
			InstructionLineDet d = new InstructionLineDet();
			d.Id = "21";
			d.InstructionLineId = "9";
			d.MaterielId = "1";
			d.Quantity = 20;
			d.Save();

			// The transaction is built with instruction id "1". Detail 21 points to
			// InstructionLineId "9", which is never saved, and the issue is found through the
			// detail id alone.
			MaterielOutTransaction t = new MaterielOutTransaction("1", "admin");
			t.AddLines("21", 12);
			t.Process();

			// 30 in stock minus the 12 issued leaves 18; the detail then records ActualQuantity
			// 12, and the instruction's Flag moves from "Y" to "T".
			Assert.Equal(18.0, Stock("1").Quantity);
			ins.Retrieve();
			Assert.Equal("T", ins.Flag);
			d.Retrieve();
			Assert.Equal(12.0, d.ActualQuantity);
			// The issue is found by "ST", the instruction's SerialNO "S1" and its LineId "2".
			DataTable trans = InventorySystem.AllTransLine("ST", "S1", "", "", "", "", "", "2");
			Assert.Equal(1, trans.Rows.Count);
			Assert.Equal(12.0, trans.Rows[0]["ActualQuantity"]);
		}

		[Fact]
		public void GetLackMaterielListsTheMaterielOnlyInOrdersNotYetClosed()
		{
			string[] heads = { "1", "N", "2", "Y" };
			for (int i = 0; i < heads.Length; i += 2)
			{
				OrderHead h = new OrderHead();
				h.Id = heads[i];
				h.Code = "OH" + heads[i];
				h.Flag = heads[i + 1];
				h.Save();
				Order o = new Order();
				o.Id = heads[i];
				o.OrderHeadId = heads[i];
				o.BOMCode = "P001";
				o.Quantity = 10;
				o.CompleteQuantity = 4;
				o.Save();
				OrderLine l = new OrderLine();
				l.Id = heads[i];
				l.OrderId = heads[i];
				l.MaterielID = "1";
				l.Quantity = 40;
				l.UnitQuantity = 4;
				l.Save();
			}

			// Both heads have one order and one line of materiel 1, but only OH1, with Flag "N",
			// comes back. The row carries the order's CompleteQuantity 4 as an Int32, since
			// Assert.Equal compares it with a boxed int.
			DataTable dt = InventorySystem.GetLackMateriel("1");
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("OH1", dt.Rows[0]["Code"]);
			Assert.Equal(4, dt.Rows[0]["CompleteQuantity"]);
		}

		[Fact]
		public void UniqueSerialGeneratorGivesRisingNumbersOfToday()
		{
			string s1 = UniqueSerialGenerator.GetSerialNo();
			string s2 = UniqueSerialGenerator.GetSerialNo();
			string s3 = UniqueSerialGenerator.GetSerialNo();
			Assert.StartsWith(DateTime.Today.ToString("yyyyMMdd"), s1);
			Assert.StartsWith(DateTime.Today.ToString("yyyyMMdd"), s3);
			// All three serials must start with today's date as yyyyMMdd and parse as strictly
			// rising longs, so they are all digits and fit in a long.
			Assert.True(long.Parse(s1) < long.Parse(s2) && long.Parse(s2) < long.Parse(s3));
		}

		[Fact]
		public void AllTransLineFindsAMaterielsTransactionsByItsCode()
		{
			NewMateriel("1", "M001");
			NewMateriel("2", "M002");
			NewReceiveTicket("1", "RT1", "11", "1", 10.0, 4.0, "12", "2", 5.0, 1.0);
			MaterielInTransaction t = new MaterielInTransaction("1", "admin");
			t.AddLines("11", 10, 4);
			t.AddLines("12", 5, 1);
			t.Process();

			DataTable dt = InventorySystem.AllTransLine("", "", "", "", "", "M002", "", "");
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("M002", dt.Rows[0]["Code"]);
			Assert.Equal(5.0, dt.Rows[0]["ActualQuantity"]);
			// Passing the id "2" in the same place finds nothing, so that argument is matched
			// against the materiel's Code, not its Id.
			Assert.Equal(0, InventorySystem.AllTransLine("", "", "", "", "", "2", "", "").Rows.Count);
		}
	}
}
