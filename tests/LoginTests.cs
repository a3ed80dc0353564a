/*
 * Checks login, permission checks, per-table id counters and the config record with id 1 through
 * Principal, LoginSystem and ConfigSystem, saving users, permission rows and config records
 * directly and asserting what the facades read back.
 */
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;
using Xunit;

namespace Evmero.Syvitor.Tests
{
	public class LoginTests : Database
	{
		public static User NewUser(string id, string isSuper)
		{
			User u = new User();
			u.Id = id;
			// Any user already stored under this id is deleted before the new values are set and
			// saved.
			LoginSystem.DeleteUser(u);
			u.Name = "测试" + id;
			u.Password = "pw" + id;
			u.IsSuper = isSuper;
			u.Flag = "Y";
			u.InsertDate = System.DateTime.Now;
			u.Save();
			return u;
		}

		[Fact]
		public void LoginAcceptsOnlyTheUsersOwnPassword()
		{
			NewUser("t1", "N");
			Principal p = new Principal();
			Assert.True(p.Login("t1", "pwt1 "));
			Assert.Equal("测试t1", p.UserName);
			Assert.Equal("N", p.IsSuper);
			Assert.False(new Principal().Login("t1", "wrong"));
			Assert.False(new Principal().Login("nobody", "pwt1"));
		}

		[Fact]
		public void GetTableIdCountsUpPerTable()
		{
			int first = LoginSystem.GetTableId("Warehouse");
			Assert.Equal(first + 1, LoginSystem.GetTableId("Warehouse"));
			// Appending the first id makes the counter name new on every run, and an unused
			// counter starts at 1.
			Assert.Equal(1, LoginSystem.GetTableId("NoSuchCounter" + first));

			// requests that take ids at the same time each get their own
			int[] ids = new int[40];
			// Forty parallel calls must give forty distinct ids; the set would be smaller if any
			// two calls shared one.
			System.Threading.Tasks.Parallel.For(0, ids.Length, k => ids[k] = LoginSystem.GetTableId("Warehouse"));
			Assert.Equal(ids.Length, new System.Collections.Generic.HashSet<int>(ids).Count);
		}

		[Fact]
		public void CheckPermissionNeedsTheRowAndASuperUserWhenAsked()
		{
			NewUser("t2", "N");
			Assert.False(LoginSystem.CheckPermission("t2", "", "101"));
			Permission p = new Permission();
			p.Id = LoginSystem.GetTableId("Permission").ToString();
			p.Code = "101";
			p.UserId = "t2";
			p.Save();
			Assert.True(LoginSystem.CheckPermission("t2", "", "101"));
			// When the super flag is asked for, the permission row alone is not enough for a user
			// saved with IsSuper N.
			Assert.False(LoginSystem.CheckPermission("t2", "Y", "101"));
			Assert.True(LoginSystem.CheckPermission("admin", "Y", "101"));
		}

		[Fact]
		public void GetConfigReturnsWhatTheTrialAndTheSettingsPageSaved()
		{
			Config c = new Config();
			c.Id = "1";
			c.Delete();
			// With config row 1 deleted, GetConfig returns null, and the same object is then saved
			// again.
			Assert.Null(ConfigSystem.GetConfig());
			c.IsFirst = "Y";
			c.PrintCount = 20;
			c.Save();
			c = ConfigSystem.GetConfig();
			Assert.Equal("Y", c.IsFirst);
			c.CompanyName = "测试工厂";
			c.PrintCount = 5;
			c.IsFirst = "N";
			c.Save();
			c = ConfigSystem.GetConfig();
			Assert.Equal("测试工厂", c.CompanyName);
			Assert.Equal(5, c.PrintCount);
		}
	}
}
