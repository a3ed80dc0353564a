/*
 * Static query and update helpers for menu catalogs and pages, user permissions, system users and
 * per-table id numbers, built on the PersistenceLayer RetrieveCriteria, Query and Transaction
 * types. Reads return DataTables or entities filled by Retrieve. Writes that touch several rows
 * are queued on one Transaction and committed with Process. GetTableId hands out sequential
 * integer ids by reading and saving an IdGenerate row per table, and the other facade classes call
 * it before saving new rows.
 */
using System;
using System.Collections;
using System.Web;
using System.Data;
using PersistenceLayer;
using Evmero;
using Evmero.Syvitor.BusinessRules;


namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// LoginSystem 的摘要说明。
	/// </summary>
	public class LoginSystem {

		public LoginSystem() {
		}

		/// <summary>
		/// Returns Catalog rows sorted on Order; a null or empty flag returns every catalog,
		/// otherwise only those whose Flag equals it.
		/// </summary>
		public static DataTable GetCatalog(string flag) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(Catalog));
			RC.OrderBy("Order",true);
			if(flag!=null && flag!="") {
				RC.GetNewCondition().AddEqualTo("Flag",flag);
			}
			return RC.AsDataTable();

		}
	/// <summary>
	/// 获取当前目录，依存于左边分类的变化
	/// </summary>
	/// <param name="catId">目录代码,catId为space或empty时为一级菜单,反之为二级菜单</param>
	/// <param name="flag">是否有效标记,为space或empty时,还回全部目录</param>
	/// <returns>表示所有目录的DataTable</returns>
	public static DataTable GetPage(string catId,string flag) {
		RetrieveCriteria RC=new RetrieveCriteria(typeof(Page));
		Condition c=RC.GetNewCondition();
		// CatalogId is always filtered, while Flag is only filtered when it is non-empty.
		c.AddEqualTo("CatalogId",catId);
		if(flag!=null&&flag!="")
			c.AddEqualTo("Flag",flag);
		RC.OrderBy("Oerder",true);
		return RC.AsDataTable();
	}

	/// <summary>
	/// Loads by Code; the Page is returned even when no row matched, so callers check IsPersistent.
	/// </summary>
	public static Page GetPageById(string id) {
		Page pg=new Page();
		pg.Code=id;
		pg.Retrieve();
		return pg;
	}
	
	/// <summary>
	/// 此方法用来确定是否有操作权限
	/// </summary>
	/// <param name="userId">操作用户标识</param>
	/// <param name="IsSuper">是否为管理员，入"Y"则为管理员，如果填空，则该权限不入考虑范围</param>
	/// <param name="permission">操作权限,如果填空，则该权限不入考虑范围</param>
	public static bool CheckPermission(string userId,string IsSuper,string permission) {
		Query q=new Query(typeof(Permission));
		Condition c=q.GetQueryCondition();
		q.AddAttribute("Id");
		c.AddEqualTo("UserId",userId);
		// An empty permission or IsSuper drops that filter; the result is true when at least one
		// Permission row for userId passes the remaining filters.
		if(permission!="") {
			c.AddEqualTo("Code",permission);
		}
		if(IsSuper!="") {
			Query sub=new Query(typeof(User));
			sub.AddAttribute("Id");
			sub.GetQueryCondition().AddEqualTo("IsSuper",IsSuper);
			// Joins Permission.UserId to User.Id so only users whose IsSuper equals the given
			// value count; for example, IsSuper "Y" with an empty permission asks whether the user
			// is an administrator holding any permission at all.
			q.AddJoinQuery("UserId",sub,"Id");
		}
			DataTable dt=q.Execute();
			if(dt.Rows.Count>0) {
				return true;
			}
			else {
				return false;
			}
	}

	/// <summary>
	/// 获得数据库表某标识字段值
	/// </summary>
	/// <param name="tableName">表名</param>
	/// <returns>该表的最大值</returns>
	public static int GetTableId(string tableName) {
		// The lock only orders callers inside this process; each call reads the table's BeginId,
		// adds one and stores the result, so a stored 41 yields 42 and leaves 42 stored.
		lock(typeof(IdGenerate)) { //同时取号的请求依次进行
		RetrieveCriteria RC=new RetrieveCriteria(typeof(IdGenerate));
		RC.GetNewCondition().AddEqualTo("TableName",tableName);
		DataTable dt=RC.AsDataTable();
		int i=0;
		if(dt.Rows.Count>0) {
			string str=dt.Rows[0]["BeginId"].ToString();
			if(str!="") {
				// int.Parse throws if BeginId holds non-numeric text; a missing row or a blank
				// value starts numbering at 1.
				i=int.Parse(str)+1;
			}
			else {
				i=1;
			}
		}
		else {
			i=1;
		}

		IdGenerate id=new IdGenerate();
		id.TableName=tableName;
		// Retrieve by TableName loads the stored counter row, if present, before BeginId and
		// IdDate are overwritten; this Save runs on its own, outside any Transaction the caller is
		// building.
		id.Retrieve();
		id.BeginId=i;
		id.IdDate=System.DateTime.Now;
		id.Save();
		return i;
		}
	}


	///系统用户管理部分

	/// <summary>
	/// 返回根据条件限定的所有的系统用户
	/// </summary>
	/// <param name="mId">系统用户名</param>
	/// <param name="mName">系统用户姓名</param>
	/// <param name="mIsSuper">是否具有管理员权限:Y,具有权限,N为没有权限</param>
	/// <param name="mFlag">是否有效:Y为有效,N为无效,作废系统用户赋N值即可</param>
	/// <returns>符合上述条件的系统用户</returns>
	public static DataTable AllUser(string mId,string mName,string mIsSuper,string mFlag)  {
		RetrieveCriteria RC=new RetrieveCriteria(typeof(User));
		Condition c=RC.GetNewCondition();
		// Each empty argument drops its filter; Name uses AddMatch, while the other filters
		// require exact equality.
		if(mId!="")
			c.AddEqualTo("Id",mId);

		if(mName!="")
			c.AddMatch("Name",mName);

		if(mIsSuper!="")
			c.AddEqualTo("IsSuper",mIsSuper);

		if(mFlag!="")
			c.AddEqualTo("Flag",mFlag);
		RC.OrderBy("InsertDate",false);
		RC.OrderBy("Id",true);
		return RC.AsDataTable();
	}
	/// <summary>
	/// 批量删除系统用户
	/// </summary>
	/// <param name="ids">用户标识,</param>
	/// <returns>
	/// 删除成功返回true,失败返回false
	/// </returns>
	public static bool DeleteAllUser(string[] ids) {
		// All deletions are queued on one Transaction; an id of admin in any letter case is
		// skipped, compared after Retrieve with ToLower.
		Transaction t=new Transaction();
		for(int i=0;i<ids.Length;i++) {
			User u=new User();
			u.Id=ids[i];
			u.Retrieve();
			if(u.Id.ToLower()!="admin") {
				AddDeleteUser(t,u);
			}
		}
		try
		{
			t.Process();
		}
		catch {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 检查用户标识是否在指定持久域中出现过
	/// </summary>
	/// <param name="u">用户</param>
	/// <returns>出现则返回false,没出现则返回true</returns>
	public static bool CheckUserIsUnique(User u) {
		// Looks up by Id only; true means no stored user has u.Id yet.
		User sysUser=new User();
		sysUser.Id=u.Id;
		sysUser.Retrieve();
		if(sysUser.IsPersistent){
			return false;
		}

		return true;
	}

	/// <summary>
	/// 保存某用户的权限
	/// </summary>
	/// <param name="userId">用户标识</param>
	/// <param name="permits">权限列表</param>
	/// <returns>True or False</returns>
	public static bool SavePermission(string userId,ArrayList permits) {
		// Replaces the user's permissions: every existing row is queued for deletion and each
		// entry of permits is queued as a new row, then both commit in a single Process.
		Transaction t=new Transaction();
		//先删除某用户的权限
		RetrieveCriteria RC=new RetrieveCriteria(typeof(Permission));
		Condition c=RC.GetNewCondition();
		c.AddEqualTo("UserId",userId);
		ObjectCursor oc=RC.AsCursor();
		while(oc.HasObject()) {
			t.AddDeleteObject((Permission)oc.NextObject());
		}
		//添加新的权限
		for(int i=0;i<permits.Count;i++) {
			Permission p=new Permission();
			// Each new row takes an id from GetTableId, whose counter is saved immediately rather
			// than through t.
			p.Id=GetTableId("Permission").ToString();
			p.Code=permits[i].ToString();
			p.UserId=userId;
			t.AddSaveObject(p);
		}

		// Exceptions from Process are not caught here, so whenever the method returns normally, it
		// returns true.
		t.Process();
		return true;

	}

	public static void DeleteUser(User u) {
		Transaction t=new Transaction();
		AddDeleteUser(t,u);
		t.Process();
	}

	/// <summary>
	/// Queues the user and every Permission row with that UserId on t; committing is left to the
	/// caller, as DeleteUser and DeleteAllUser do.
	/// </summary>
	private static void AddDeleteUser(Transaction t,User u) {
		t.AddDeleteObject(u);
		RetrieveCriteria RC=new RetrieveCriteria(typeof(Permission));
		RC.GetNewCondition().AddEqualTo("UserId",u.Id);
		ObjectCursor oc=RC.AsCursor();
		while(oc.HasObject()) {
			t.AddDeleteObject((Permission)oc.NextObject());
		}
	}

	}
}
