/*
 * Exercises the base-data facades (WarehouseSystem, UnitSystem, CustomSystem and LineSystem)
 * against a live database. Each test saves a few entities directly with Save, then asserts on the
 * tables or booleans the facade returns. xUnit builds a new instance for every test, so the
 * Database base constructor calls restoreBlank before each one. List results go through Codes,
 * which flattens the Code column into one string, so the assertions check both which rows come
 * back and their order.
 */
using System;
using System.Data;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	/// Base data: warehouses, locations, units, customers and production lines, through the facades their pages call.
	public class BaseDataTests : Database
	{
		/// <summary>
		/// Name is built from the id, so id "1" gets Name "仓库1"; the location-listing test relies
		/// on this when it expects "WM01[仓库1]".
		/// </summary>
		static Warehouse NewWarehouse(string id, string code, string isFinishProduct, string flag)
		{
			Warehouse w = new Warehouse();
			w.Id = id;
			w.Code = code;
			w.Name = "仓库" + id;
			w.Flag = flag;
			w.IsFinishProduct = isFinishProduct;
			w.Save();
			return w;
		}

		/// <summary>
		/// Flag is always "Y" and Name is left null, so these locations pass any filter that keeps
		/// only Flag "Y".
		/// </summary>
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

		/// <summary>
		/// Joins each row's Code in table order with single spaces and trims the trailing one: rows
		/// WM01 and WM02 give "WM01 WM02", and an empty table gives "".
		/// </summary>
		static string Codes(DataTable dt)
		{
			string s = "";
			foreach (DataRow r in dt.Rows)
				s += r["Code"] + " ";
			return s.Trim();
		}

		[Fact]
		public void AllWarehouseSeparatesRawMaterialFromFinishedProductWarehouses()
		{
			NewWarehouse("1", "WM01", "N", "Y");
			NewWarehouse("2", "WP01", "Y", "Y");
			NewWarehouse("3", "WM02", "N", "N");
			// false selects the IsFinishProduct "N" warehouses and true the "Y" one. A non-empty
			// second argument filters on Flag, so WM02, with Flag "N", shows with "" but not with
			// "Y".
			Assert.Equal("WM01 WM02", Codes(WarehouseSystem.AllWarehouse(false, "")));
			Assert.Equal("WP01", Codes(WarehouseSystem.AllWarehouse(true, "")));
			Assert.Equal("WM01", Codes(WarehouseSystem.AllWarehouse(false, "Y")));
		}

		[Fact]
		public void WarehouseCodeIsUniqueOverBothKinds()
		{
			NewWarehouse("1", "WM01", "N", "Y");
			// w is never saved and its Id stays null. It shares the saved warehouse's code WM01
			// but has the other IsFinishProduct value, yet it is still reported not unique, so the
			// code is compared across both kinds.
			Warehouse w = new Warehouse();
			w.Code = "WM01";
			w.IsFinishProduct = "Y";
			Assert.False(WarehouseSystem.CheckWarehouseIsUnique(w));
			w.Code = "WP01";
			Assert.True(WarehouseSystem.CheckWarehouseIsUnique(w));
		}

		[Fact]
		public void WarehouseHasLocationUntilItsLastLocationIsDeleted()
		{
			NewWarehouse("1", "WM01", "N", "Y");
			NewWarehouse("2", "WM02", "N", "Y");
			Location l = NewLocation("1", "A-01", "1");
			Assert.True(WarehouseSystem.WarehouseHasLocation("1"));
			Assert.False(WarehouseSystem.WarehouseHasLocation("2"));
			// The warehouse rows are not touched between the checks, so the answer follows the
			// location rows: deleting the only location of warehouse "1" turns it back to false.
			l.Delete();
			Assert.False(WarehouseSystem.WarehouseHasLocation("1"));
		}

		[Fact]
		public void AllLocationListsTheChosenWarehouseShownAsCodeAndName()
		{
			NewWarehouse("1", "WM01", "N", "Y");
			NewWarehouse("2", "WP01", "Y", "Y");
			NewLocation("1", "A-01", "1");
			NewLocation("2", "A-02", "1");
			NewLocation("3", "P-01", "2");
			DataTable dt = WarehouseSystem.AllLocation("1", "");
			Assert.Equal("A-01 A-02", Codes(dt));
			// GetWarehouseCodeName gives Code[Name]: warehouse "1" has Code WM01 and Name 仓库1,
			// giving "WM01[仓库1]".
			Assert.Equal("WM01[仓库1]", WarehouseSystem.GetWarehouseCodeName(dt.Rows[0]["WarehouseId"].ToString()));
			Assert.Equal("P-01", Codes(WarehouseSystem.AllLocation("2", "")));
		}

		[Fact]
		public void LocationCodeIsUniqueOverAllWarehouses()
		{
			// No warehouse row is saved in this test. A-01 in warehouse "1" still blocks the same
			// code for warehouse "2", so location codes are checked over all warehouses.
			NewLocation("1", "A-01", "1");
			Location l = new Location();
			l.Code = "A-01";
			l.WarehouseId = "2";
			Assert.False(WarehouseSystem.CheckLocationIsUnique(l));
			l.Code = "A-02";
			Assert.True(WarehouseSystem.CheckLocationIsUnique(l));
		}

		[Fact]
		public void LocationHoldingInventoryHasMateriel()
		{
			NewLocation("1", "A-01", "1");
			NewLocation("2", "A-02", "1");
			// Only location "1" gets an inventory row (quantity 10). Location "2" exists but holds
			// nothing, so it must answer false.
			Inventory i = new Inventory();
			i.Id = "1";
			i.LocationId = "1";
			i.WarehouseId = "1";
			i.MaterielId = "1";
			i.Quantity = 10;
			i.Save();
			Assert.True(WarehouseSystem.LocationHasMateriel("1"));
			Assert.False(WarehouseSystem.LocationHasMateriel("2"));
		}

		[Fact]
		public void UnitsAreListedAndTheirCodeIsUnique()
		{
			string[] codes = { "kg", "pcs" };
			for (int n = 0; n < 2; n++)
			{
				Unit u = new Unit();
				u.Id = (n + 1).ToString();
				u.Code = codes[n];
				u.Name = "单位" + n;
				u.Flag = n == 0 ? "Y" : "N";
				// Each unit is checked before and after its own Save. It becomes not unique once
				// saved, so the check does not exclude the entity's own row.
				Assert.True(UnitSystem.CheckIsUnique(u));
				u.Save();
				Assert.False(UnitSystem.CheckIsUnique(u));
			}
			Assert.Equal("kg pcs", Codes(UnitSystem.AllUnit("")));
			// Only kg has Flag "Y" (n is 0), so the "Y" filter drops pcs.
			Assert.Equal("kg", Codes(UnitSystem.AllUnit("Y")));
		}

		[Fact]
		public void CustomersAreListedNewestFirstOneOrAllAndTheirCodeIsUnique()
		{
			string[] codes = { "C001", "C002" };
			for (int n = 0; n < 2; n++)
			{
				Custom c = new Custom();
				c.Id = (n + 1).ToString();
				c.Code = codes[n];
				c.Name = "客户" + n;
				c.Flag = "Y";
				// C001 is dated two days back and C002 one day back, so a newest-first list gives
				// "C002 C001".
				c.InsertDate = DateTime.Now.AddDays(n - 2);
				Assert.True(CustomSystem.CheckIsUnique(c));
				c.Save();
				Assert.False(CustomSystem.CheckIsUnique(c));
			}
			Assert.Equal("C002 C001", Codes(CustomSystem.AllCustom("", "")));
			// A non-empty first argument narrows the list to one customer: "1" is C001's Id.
			Assert.Equal("C001", Codes(CustomSystem.AllCustom("1", "")));
		}

		[Fact]
		public void LinesAreListedNewestFirstAndTheirCodeIsUnique()
		{
			string[] codes = { "L01", "L02" };
			for (int n = 0; n < 2; n++)
			{
				Line l = new Line();
				l.Id = (n + 1).ToString();
				l.Code = codes[n];
				l.Name = "线" + n;
				l.Flag = "Y";
				// As with customers, L01 is two days old and L02 one, so L02 comes first.
				l.InsertDate = DateTime.Now.AddDays(n - 2);
				Assert.True(LineSystem.CheckIsUnique(l));
				l.Save();
				Assert.False(LineSystem.CheckIsUnique(l));
			}
			Assert.Equal("L02 L01", Codes(LineSystem.AllLine("")));
		}

		[Fact]
		public void LineUsedByAnInstructionHasDetail()
		{
			// No Line row with id "1" is saved, so HasDetail answers from instructions that carry
			// the line id alone.
			Instruction i = new Instruction();
			i.Id = "1";
			i.LineId = "1";
			i.InsertDate = DateTime.Now;
			i.Save();
			Assert.True(LineSystem.HasDetail("1"));
			Assert.False(LineSystem.HasDetail("2"));
		}
	}
}
