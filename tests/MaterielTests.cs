/*
 * Drives the materiel, location and BOM facades the way the pages do, building rows with small
 * helpers and checking filters, uniqueness, formatted location lists and deletes that take
 * dependent rows with them. Location ids come from NewWarehouseWithLocations, so tests refer to
 * them as the warehouse id plus an index. BOM lines are edited in a DataTable and passed through a
 * ViewState round trip before SaveBOM.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	/// Materiel catalogs, materiels and their locations, BOMs and product locations, as the Materiel pages call them.
	public class MaterielTests : Database
	{
		/// <summary>
		/// Returns the materiel unsaved, so each test chooses between its own Save and
		/// MaterielSystem.SaveMateriel.
		/// </summary>
		static Materiel NewMateriel(string id, string code, string catalogId, string locationId)
		{
			Materiel m = new Materiel();
			m.Id = id;
			m.Code = code;
			m.CatalogId = catalogId;
			m.LocationId = locationId;
			m.Flag = "Y";
			m.InsertDate = DateTime.Now;
			return m;
		}

		/// <summary>
		/// Location ids are the warehouse id followed by the index: warehouse 1 with A-01 and A-02
		/// gives ids 10 and 11, which tests then use as LocationId.
		/// </summary>
		static void NewWarehouseWithLocations(string warehouseId, string code, params string[] locations)
		{
			Warehouse w = new Warehouse();
			w.Id = warehouseId;
			w.Code = code;
			w.Save();
			for (int i = 0; i < locations.Length; i++)
				BaseDataTests.NewLocation(warehouseId + i, locations[i], warehouseId);
		}

		// MaterielCatWeb: add, edit, list, and delete only a catalog without materiels.
		[Fact]
		public void CatalogsAreListedAndOnlyEmptyOnesMayBeDeleted()
		{
			foreach (string id in new string[] { "1", "2" })
			{
				MaterielCatalog mc = new MaterielCatalog();
				mc.Id = id;
				mc.Name = "目录" + id;
				mc.Flag = "Y";
				mc.Save();
			}
			MaterielCatalog edit = new MaterielCatalog();
			// IsPersistent makes this Save change catalog 2 instead of adding one; the asserts
			// below expect two catalogs, only one flagged Y.
			edit.IsPersistent = true;
			edit.Id = "2";
			edit.Name = "五金件";
			edit.Flag = "N";
			edit.Save();
			NewMateriel("7", "M007", "1", "").Save();

			// An empty flag lists every catalog, while Y lists only catalog 1, since catalog 2 was
			// saved with N.
			Assert.Equal(2, MaterielSystem.AllMaterielCatalog("").Rows.Count);
			Assert.Equal("目录1", MaterielSystem.AllMaterielCatalog("Y").Rows[0]["Name"]);
			Assert.Equal(1, MaterielSystem.AllMaterielCatalog("Y").Rows.Count);
			Assert.True(MaterielSystem.CatalogHasMateriel("1"));
			Assert.False(MaterielSystem.CatalogHasMateriel("2"));
			edit.Delete();
			Assert.Equal("", MaterielSystem.GetMaterielCatName("2"));
		}

		// MaterielModWeb add and update, MaterielWeb search and delete-all.
		[Fact]
		public void MaterielCodesAreUniqueAndAnEditMovesOnlyTheDefaultLocation()
		{
			NewWarehouseWithLocations("1", "WM01", "A-01", "A-02");
			Materiel m = NewMateriel("7", "M007", "1", "10");
			Assert.True(MaterielSystem.CheckMaterielIsUnique(m));
			MaterielSystem.SaveMateriel(m);
			MaterielSystem.SaveMateriel(NewMateriel("8", "M008", "2", "10"));
			Assert.False(MaterielSystem.CheckMaterielIsUnique(NewMateriel("9", "M007", "2", "10")));

			MaterielLocation extra = new MaterielLocation();
			extra.Id = "50";
			extra.MaterielId = "7";
			extra.LocationId = "10";
			extra.Order = 2;
			extra.Save();
			// The edit moves the default location from 10 (A-01) to 11 (A-02) while extra row 50
			// keeps 10, so the list shows A-02 as [1] and A-01 as [2] from its Order 2.
			Materiel edit = NewMateriel("7", "M007", "1", "11");
			edit.IsPersistent = true;
			MaterielSystem.SaveMateriel(edit);
			Assert.Equal("[1] WM01  -->  A-02\n[2] WM01  -->  A-01\n", MaterielSystem.GetMaterielLocations("7"));
			Assert.Equal("11", MaterielSystem.GetMaterielLocation("7"));

			Assert.Equal("M008", MaterielSystem.AllMateriel("2", "", "").Rows[0]["Code"]);
			Assert.Equal(1, MaterielSystem.AllMateriel("", "M007", "").Rows.Count);
			Assert.True(MaterielSystem.DeleteAllMateriel(new string[] { "7", "8" }));
			Assert.Equal(0, MaterielSystem.AllMateriel("", "", "").Rows.Count);
		}

		// MaterialDetail's in/out history: the materiel code is AllTransLine's BomCode argument.
		[Fact]
		public void InOutHistoryListsTheChosenMaterielWithinThePeriod()
		{
			NewMateriel("7", "M007", "1", "").Save();
			NewMateriel("8", "M008", "1", "").Save();
			// Each move is id, transaction type, day offset and materiel id. The -0.01 offset puts
			// a row about 14 minutes back, inside a period ending at DateTime.Now written to the
			// second; row 4 at -40 days falls before the one-month start, leaving rows 1 and 3 for
			// M007.
			string[][] moves = { new string[] { "1", "RT", "-0.01", "7" }, new string[] { "2", "RT", "-0.01", "8" },
				new string[] { "3", "ST", "-10", "7" }, new string[] { "4", "RT", "-40", "7" } };
			foreach (string[] mv in moves)
			{
				TransHead h = new TransHead();
				h.Id = mv[0];
				h.TransType = mv[1];
				h.Reference = mv[1] + mv[0];
				h.InsertDate = DateTime.Now.AddDays(double.Parse(mv[2]));
				h.Save();
				TransLine l = new TransLine();
				l.Id = mv[0];
				l.TransHeadId = mv[0];
				l.MaterielId = mv[3];
				l.ActualQuantity = 5;
				l.Save();
			}

			DataTable dt = InventorySystem.AllTransLine("", "", DateTime.Now.AddMonths(-1).ToString(), DateTime.Now.ToString(), "", "M007", "", "");
			Assert.Equal(2, dt.Rows.Count);
			Assert.Equal("RT1", dt.Rows[0]["Reference"]);
			Assert.Equal("ST3", dt.Rows[1]["Reference"]);
			Assert.Equal("M007", dt.Rows[1]["Code"]);
			// The same code given as the seventh argument matches nothing; the code filter is the
			// sixth.
			Assert.Equal(0, InventorySystem.AllTransLine("", "", "", "", "", "", "M007", "").Rows.Count);
		}

		// MaterielLocationMod: extra locations listed by order, changed and deleted.
		[Fact]
		public void ExtraLocationsAreListedInTheirOrder()
		{
			NewWarehouseWithLocations("1", "WM01", "A-01", "A-02", "A-03");
			MaterielSystem.SaveMateriel(NewMateriel("7", "M007", "1", "10"));
			// i = 1 gives row 51 at location 11 with Order 3; i = 2 gives row 52 at location 12
			// with Order 2.
			for (int i = 1; i <= 2; i++)
			{
				MaterielLocation ml = new MaterielLocation();
				ml.Id = "5" + i;
				ml.MaterielId = "7";
				ml.LocationId = "1" + i;
				ml.Order = 4 - i;
				ml.Save();
			}
			MaterielLocation change = new MaterielLocation();
			change.Id = "52";
			change.Retrieve();
			// Row 52 moves to Order 5, so A-03 lists last, after the default location 10 shown as
			// [1].
			change.Order = 5;
			change.Save();
			Assert.Equal("[1] WM01  -->  A-01\n[3] WM01  -->  A-02\n[5] WM01  -->  A-03\n", MaterielSystem.GetMaterielLocations("7"));

			change.Delete();
			// This list includes the default location too: once row 52 is gone it holds the
			// default at Order 1 and row 51.
			DataTable dt = MaterielSystem.AllMaterielLocations("7");
			Assert.Equal(2, dt.Rows.Count);
			Assert.Equal(1, dt.Rows[0]["Order"]);
		}

		// BOMModWeb keeps the lines in ViewState: add, change, remove, then save; edit again and save.
		[Fact]
		public void SaveBOMStoresTheLinesAsEditedOnThePage()
		{
			BOM b = new BOM();
			b.Id = "1";
			b.Code = "P001";
			Assert.True(BOMSystem.CheckBOMIsUnique(b));
			// BOM 0 serves only to get an empty table with the BOM line columns for the new rows.
			DataTable dt = BOMSystem.AllBOMLine("0", "");
			foreach (string mid in new string[] { "7", "8", "9" })
			{
				DataRow row = dt.NewRow();
				row["Id"] = "2" + mid;
				row["MaterielId"] = mid;
				row["Percent"] = "100";
				row["Quantity"] = 2.0;
				row["UnitId"] = "1";
				row["DefaultUse"] = "Y";
				dt.Rows.Add(row);
			}
			dt.AcceptChanges();
			dt.Rows[0]["Quantity"] = 3.0;
			dt.Rows[1].Delete();
			dt = ThroughViewState(dt);
			dt.AcceptChanges();
			BOMSystem.SaveBOM(b, dt);
			Assert.False(BOMSystem.CheckBOMIsUnique(b));

			dt = BOMSystem.AllBOMLine("1", "");
			Assert.Equal(2, dt.Rows.Count);
			Assert.Equal(3.0, dt.Rows[0]["Quantity"]);
			dt.Rows[1]["Percent"] = "90";
			dt.Rows[0].Delete();
			dt.AcceptChanges();
			b.IsPersistent = true;
			BOMSystem.SaveBOM(b, dt);

			NewMateriel("9", "M009", "1", "").Save();
			DataTable lines = BOMSystem.GetBOMLine("1");
			Assert.Equal(1, lines.Rows.Count);
			Assert.Equal("9", lines.Rows[0]["Id"]);
			Assert.Equal("90", lines.Rows[0]["Percent"]);
		}

		/// <summary>
		/// Columns added by name alone are string typed, and Rows.Add takes values in this order:
		/// Id, MaterielId, Quantity, Percent, DefaultUse, UnitId.
		/// </summary>
		public static DataTable MaterielLinesTable()
		{
			DataTable dt = new DataTable();
			foreach (string c in new string[] { "Id", "MaterielId", "Quantity", "Percent", "DefaultUse", "UnitId" })
				dt.Columns.Add(c);
			return dt;
		}

		/// <summary>
		/// Serializes the table to a string with LosFormatter and reads it back, as ViewState
		/// carries it between postbacks.
		/// </summary>
		static DataTable ThroughViewState(DataTable dt)
		{
			LosFormatter f = new LosFormatter();
			StringWriter w = new StringWriter();
			f.Serialize(w, dt);
			return (DataTable)f.Deserialize(w.ToString());
		}

		// BOMWeb / BOMModWeb delete: the BOM goes with its lines.
		[Fact]
		public void DeleteBOMRemovesItsLines()
		{
			BOM b = new BOM();
			b.Id = "1";
			b.Code = "P001";
			DataTable lines = MaterielLinesTable();
			lines.Rows.Add("11", "7", "4", "100", "Y", "1");
			BOMSystem.SaveBOM(b, lines);

			Assert.True(BOMSystem.DeleteBOM("1"));
			Assert.Equal(0, BOMSystem.AllBOM("", "").Rows.Count);
			Assert.Equal(0, BOMSystem.AllBOMLine("1", "").Rows.Count);
			// An empty id deletes nothing and returns false.
			Assert.False(BOMSystem.DeleteBOM(""));
		}

		// ProductLocationMod / ProductLocationWeb: a product's locations in its finished-product warehouses.
		[Fact]
		public void ProductLocationsAreAddedChangedAndDeleted()
		{
			NewWarehouseWithLocations("2", "WP01", "P-01", "P-02");
			// Both rows start at location 20 (P-01) with Order 1 and 2; row 1 is then moved to 21
			// (P-02) with Order 3.
			for (int i = 1; i <= 2; i++)
			{
				ProductLocation pl = new ProductLocation();
				pl.Id = i.ToString();
				pl.ProductId = "1";
				pl.LocationId = "20";
				pl.Order = i;
				pl.Save();
			}
			ProductLocation change = new ProductLocation();
			change.Id = "1";
			change.Retrieve();
			change.LocationId = "21";
			change.Order = 3;
			change.Save();
			Assert.Equal("[2] WP01  -->  P-01\n[3] WP01  -->  P-02\n", ProductSystem.GetProductLocations("1"));

			change.Delete();
			DataTable dt = ProductSystem.AllProductLocations("1");
			Assert.Equal(1, dt.Rows.Count);
			Assert.Equal("2", dt.Rows[0]["Id"]);
		}
	}
}
