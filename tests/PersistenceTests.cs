using System;
using System.Data;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using PersistenceLayer;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	/// The facades' round trips through the PersistenceLayer stand-in.
	public class PersistenceTests : Database
	{
		public static Location NewLocation(string id, string code, string warehouseId)
		{
			Location l = new Location();
			l.Id = id;
			l.Code = code;
			l.WarehouseId = warehouseId;
			l.Flag = "Y";
			l.Save();
			return l;
		}

		[Fact]
		public void SaveMaterielKeepsItsDefaultLocationInStep()
		{
			Warehouse w = new Warehouse();
			w.Id = "1";
			w.Code = "WM01";
			w.Save();
			NewLocation("1", "A-01", "1");
			NewLocation("2", "A-02", "1");
			Materiel m = new Materiel();
			m.Id = "7";
			m.Code = "M007";
			m.LocationId = "1";
			MaterielSystem.SaveMateriel(m);
			Assert.Equal("[1] WM01  -->  A-01\n", MaterielSystem.GetMaterielLocations("7"));

			m.LocationId = "2";
			MaterielSystem.SaveMateriel(m);
			Assert.Equal("[1] WM01  -->  A-02\n", MaterielSystem.GetMaterielLocations("7"));
			Assert.Equal(1, MaterielSystem.AllMaterielLocations("7").Rows.Count);
		}

		[Fact]
		public void SaveBOMTwiceReplacesItsLinesUnderTheSameIds()
		{
			BOM b = new BOM();
			b.Id = "1";
			b.Code = "P001";
			DataTable lines = MaterielLinesTable();
			lines.Rows.Add("11", "1", "4", "100", "Y", "1");
			lines.Rows.Add("12", "2", "", "90", "N", "1");
			BOMSystem.SaveBOM(b, lines);
			lines.Rows[0]["Quantity"] = "5";
			BOMSystem.SaveBOM(b, lines);

			DataTable saved = BOMSystem.AllBOMLine("1", "");
			Assert.Equal(2, saved.Rows.Count);
			Assert.Equal(5.0, saved.Rows[0]["Quantity"]);
			Assert.Equal(0.0, saved.Rows[1]["Quantity"]);
			Assert.Equal("12", saved.Rows[1]["Id"]);
		}

		public static DataTable MaterielLinesTable()
		{
			DataTable dt = new DataTable();
			foreach (string c in new string[] { "Id", "MaterielId", "Quantity", "Percent", "DefaultUse", "UnitId" })
				dt.Columns.Add(c);
			return dt;
		}

		public static CheckTicket NewCheckTicket(string id, string line, string bom, int quantity, double price, DateTime inDate)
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

		[Fact]
		public void GetValueStatSumsStockedQuantityPerLineProductAndPrice()
		{
			DateTime today = DateTime.Today;
			NewCheckTicket("1", "L1", "P001", 3, 8, today);
			NewCheckTicket("2", "L1", "P001", 4, 8, today);
			NewCheckTicket("3", "L2", "P001", 5, 8, today.AddDays(-40));
			DataTable dt = ProductSystem.GetValueStat(today.AddDays(-1).ToShortDateString(), today.ToShortDateString(), "");
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("L1", dt.Rows[0]["LineId"]);
			Assert.Equal(7L, dt.Rows[0]["Sum"]);
		}

		[Fact]
		public void ProcessSqlRunsTheInOutSummaryOfMaterialInOutStat()
		{
			TransHead h = new TransHead();
			h.Id = "1";
			h.TransType = "RT";
			h.InsertDate = DateTime.Now;
			h.Save();
			foreach (string id in new string[] { "1", "2" })
			{
				TransLine l = new TransLine();
				l.Id = id;
				l.TransHeadId = "1";
				l.MaterielId = "9";
				l.ActualQuantity = 2.5;
				l.Save();
			}
			string strSql = "select TBTRANSHEAD.TRANSTYPE as transtype,TBTRANSLINE.MID as materielId ,sum(TBTRANSLINE.ACTUALQUANTITY) as nums from TBTRANSHEAD,TBTRANSLINE where TBTRANSHEAD.ID=TBTRANSLINE.TRANSHEADID ";
			strSql += " and TBTRANSHEAD.INSDATE>='" + DateTime.Today.ToShortDateString() + "'";
			strSql += " and TBTRANSHEAD.TRANSTYPE='RT' group by TBTRANSHEAD.TRANSTYPE,TBTRANSLINE.MID";
			DataTable dt = Query.ProcessSql(strSql, "syvitor");
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("9", dt.Rows[0]["materielId"]);
			Assert.Equal(5.0, dt.Rows[0]["nums"]);
		}
	}
}
