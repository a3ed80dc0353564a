/*
 * Tests of LoginSystem's user and permission calls, Principal login, and the restoreDemo and
 * restoreBlank stored procedures, run on the database set up by the Database base class. Users
 * come from LoginTests.NewUser. Each test seeds users or grants and then checks the results
 * through AllUser, CheckPermission or login.
 */
using System.Collections;
using System.Data;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;
using PersistenceLayer;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	/// Users, their permissions, the own password and the restore procedures, as the pages call them.
	public class UserTests : Database
	{
		/// <summary>
		/// Counts every row of the table behind the given persistent type, with no criteria
		/// applied.
		/// </summary>
		static int Count(System.Type t)
		{
			return new RetrieveCriteria(t).AsDataTable().Rows.Count;
		}

		[Fact]
		public void AllUserFiltersByIdNameSuperAndFlag()
		{
			// The name filter matches part of a name, so "管理员us2" finds "测试管理员us2". Filtering the
			// third or fourth argument on "Y" drops us1, created with "N", and us2, resaved with
			// flag "N".
			LoginTests.NewUser("us1", "N");
			User u = LoginTests.NewUser("us2", "Y");
			u.Name = "测试管理员us2";
			u.Flag = "N";
			u.Save();
			Assert.Single(LoginSystem.AllUser("us1", "", "", "").Rows);
			Assert.Equal("us2", LoginSystem.AllUser("", "管理员us2", "", "").Rows[0]["Id"]);
			Assert.Empty(LoginSystem.AllUser("us1", "", "Y", "").Rows);
			Assert.Empty(LoginSystem.AllUser("us2", "", "", "Y").Rows);
		}

		[Fact]
		public void CheckUserIsUniqueRefusesAnIdInUse()
		{
			User u = LoginTests.NewUser("us3", "N");
			// A saved id is refused, and once it is deleted the same object passes.
			Assert.False(LoginSystem.CheckUserIsUnique(u));
			LoginSystem.DeleteUser(u);
			Assert.True(LoginSystem.CheckUserIsUnique(u));
		}

		[Fact]
		public void DeleteUserAlsoRemovesItsPermissions()
		{
			User u = LoginTests.NewUser("us4", "N");
			LoginSystem.SavePermission("us4", new ArrayList(new string[] { "101", "303" }));
			LoginSystem.DeleteUser(u);
			Assert.Empty(LoginSystem.AllUser("us4", "", "", "").Rows);
			// The test expects false even with both filters empty, so no grant of us4 remains.
			Assert.False(LoginSystem.CheckPermission("us4", "", ""));
		}

		[Fact]
		public void DeleteAllUserKeepsAdminAndRemovesThePermissionsOfTheOthers()
		{
			LoginTests.NewUser("us5", "N");
			LoginTests.NewUser("us6", "Y");
			LoginSystem.SavePermission("us5", new ArrayList(new string[] { "101" }));
			// Admin is in the list yet survives, and the call still returns true.
			Assert.True(LoginSystem.DeleteAllUser(new string[] { "us5", "admin", "us6" }));
			Assert.False(LoginSystem.CheckPermission("us5", "", ""));
			Assert.Empty(LoginSystem.AllUser("us5", "", "", "").Rows);
			Assert.Empty(LoginSystem.AllUser("us6", "", "", "").Rows);
			Assert.Single(LoginSystem.AllUser("admin", "", "", "").Rows);
		}

		[Fact]
		public void OwnNewPasswordIsTheOneThatLogsIn()
		{
			LoginTests.NewUser("us7", "N");
			User u = new User();
			u.Id = "us7";
			u.Retrieve();
			u.Name = "新名字";
			u.Password = "neu";
			u.Save();
			Principal p = new Principal();
			// Saving the retrieved user with a new name and password changes what Login accepts
			// and reports; the test expects the earlier password "pwus7" to be refused.
			Assert.True(p.Login("us7", "neu"));
			Assert.Equal("新名字", p.UserName);
			Assert.False(new Principal().Login("us7", "pwus7"));
		}

		[Fact]
		public void SavePermissionReplacesTheUsersGrants()
		{
			LoginTests.NewUser("us8", "N");
			LoginSystem.SavePermission("us8", new ArrayList(new string[] { "101", "303" }));
			Assert.True(LoginSystem.CheckPermission("us8", "", "303"));
			// A second call replaces the whole set, so 101 and 303 are no longer granted.
			LoginSystem.SavePermission("us8", new ArrayList(new string[] { "304" }));
			Assert.True(LoginSystem.CheckPermission("us8", "", "304"));
			Assert.False(LoginSystem.CheckPermission("us8", "", "303"));
			Assert.False(LoginSystem.CheckPermission("us8", "", "101"));
		}

		[Fact]
		public void PermissionPageListsTheActivePagesOfACatalog()
		{
			// Six active catalogs are expected, and catalog 3's first four pages come back as 301
			// to 304 in that order.
			Assert.Equal(6, LoginSystem.GetCatalog("Y").Rows.Count);
			DataTable pages = LoginSystem.GetPage("3", "Y");
			Assert.Equal(new object[] { "301", "302", "303", "304" },
				new object[] { pages.Rows[0]["Code"], pages.Rows[1]["Code"], pages.Rows[2]["Code"], pages.Rows[3]["Code"] });
		}

		[Fact]
		public void RestoreDemoLoadsTheDemoSetAndRestoreBlankEmptiesIt()
		{
			LoginTests.NewUser("us9", "N");
			LoginSystem.SavePermission("us9", new ArrayList(new string[] { "101" }));
			// After restoreDemo the test expects fixed counts of units, locations, customers,
			// lines, materiels and P001 BOM lines, and table ids for Materiel and MaterielLocation
			// above 3.
			Query.RunProcedure("restoreDemo", null, "syvitor");
			Assert.Equal(3, UnitSystem.AllUnit("Y").Rows.Count);
			Assert.Equal(3, WarehouseSystem.AllLocation("Y").Rows.Count);
			Assert.Equal(2, CustomSystem.AllCustom("Y").Rows.Count);
			Assert.Equal(2, LineSystem.AllLine("Y").Rows.Count);
			Assert.Equal(3, MaterielSystem.AllMateriel("", "Y").Rows.Count);
			Assert.Equal("A-01", WarehouseSystem.GetLocationCode(MaterielSystem.GetMaterielLocation("1")));
			Assert.Equal(3, BOMSystem.AllBOMLineByCode("P001", "Y").Rows.Count);
			Assert.True(LoginSystem.GetTableId("Materiel") > 3);
			Assert.True(LoginSystem.GetTableId("MaterielLocation") > 3);
			// restoreBlank empties units, locations, materiels and BOM lines, but us9's grant from
			// before the demo load and admin's page 120 still pass the check.
			Query.RunProcedure("restoreBlank", null, "syvitor");
			Assert.Equal(0, Count(typeof(Unit)) + Count(typeof(Location)) + Count(typeof(Materiel)) + Count(typeof(BOMLine)));
			Assert.True(LoginSystem.CheckPermission("us9", "", "101"));
			Assert.True(LoginSystem.CheckPermission("admin", "Y", "120"));
		}
	}
}
