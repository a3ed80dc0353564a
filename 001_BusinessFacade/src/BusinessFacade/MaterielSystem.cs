/*
 * Static lookups and updates for material catalogs, materials, their storage-location aliases and
 * unit cost. Most readers build a RetrieveCriteria with optional equality filters, skipping a
 * filter when its argument is empty. They return a DataTable, an entity, or a fallback of null, an
 * empty string or zero when nothing is stored. Writes spanning several rows go through one
 * Transaction, and new alias ids come from LoginSystem.GetTableId.
 */
using System;
using System.Web;
using System.Data;
using PersistenceLayer;
using Evmero;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// MaterielSystem 的摘要说明。
	/// </summary>
	public class MaterielSystem
	{
		public MaterielSystem()
		{
		}

		///物料目录模块

		/// <summary>
		/// 加载所有的物料目录。
		/// </summary>
		/// <param name="flag">物料目录状态</param>
		/// <returns>
		/// 含有MaterielCatalog实体对象的数据表
		/// </returns>
		public static DataTable AllMaterielCatalog(string flag) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(MaterielCatalog));
			// flag.Trim() needs a non-null flag; a blank or whitespace-only flag returns all
			// catalogs.
			if(flag.Trim()!="") {
				RC.GetNewCondition().AddEqualTo("Flag",flag);
			}
			RC.OrderBy("Id");
			return RC.AsDataTable();
		}

		/// <summary>
		/// 以物料编码查询有效物料
		/// </summary>
		/// <param name="mcode">物料编码</param>
		/// <returns>找到的物料，不存在时返回null</returns>
		public static Materiel GetMaterielByCode(string mcode) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(Materiel));
			Condition c=RC.GetNewCondition();
			c.AddEqualTo("Code",mcode);
			c.AddEqualTo("Flag","Y");
			// Only the first valid material with this code is returned.
			ObjectCursor oc=RC.AsCursor();
			if(oc.HasObject()) {
				return ((Materiel)oc.NextObject());
			}
			return null;
		}

		/// <summary>
		/// 显示所有的物料
		/// </summary>
		/// <param name="cat">物料目录标识</param>
		/// <param name="flag">是否有效标记</param>
		/// <returns>
		/// 被查找物料列表
		/// </returns>
		public static DataTable AllMateriel(string cat,string flag) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(Materiel));
			Condition c=RC.GetNewCondition();
			// Both filters are optional; cat is compared untrimmed, while flag is tested after
			// trimming.
			if(flag.Trim()!="") {
				c.AddEqualTo("Flag",flag);
			}
			if(cat!="") {
				c.AddEqualTo("CatalogId",cat);
			}
			RC.OrderBy("Code");
			return RC.AsDataTable();
		}


		/// <summary>
		/// 获得物料目录名称
		/// </summary>
		/// <param name="mCatId">物料目录标识</param>
		/// <returns>物料目录名称</returns>
		public static string GetMaterielCatName(string mCatId) {
			MaterielCatalog mc=new MaterielCatalog();
			mc.Id=mCatId;
			mc.Retrieve();
			// A missing catalog yields an empty name instead of null.
			if(mc.IsPersistent) {
				return mc.Name;
			}
			return "";
		}

		/// <summary>
		/// 取得物料的仓库、货位的信息
		/// </summary>
		/// <param name="id">物料标识</param>
		/// <returns>库位信息</returns>
		public static string GetMaterielLocation(string id) {
			Materiel m=new Materiel();
			m.Id=id;
			m.Retrieve();
			if(m.IsPersistent) {
				return m.LocationId;
			}
			else
				return "";
		}

		/// <summary>
		/// 保存物料时初始化物料库位别名
		/// </summary>
		/// <param name="m">物料实体对象</param>
		public static void SaveMateriel(Materiel m) {
			Transaction t=new Transaction();
			t.AddSaveObject(m);
			MaterielLocation ml;
			RetrieveCriteria RC=new RetrieveCriteria(typeof(MaterielLocation));
			Condition c=RC.GetNewCondition();
			c.AddEqualTo("MaterielId",m.Id);
			// Alias number 1 is kept in step with the material's own LocationId; it is updated if
			// present and created otherwise, and it commits together with the material.
			c.AddEqualTo("Order",1);
			ObjectCursor oc=RC.AsCursor();
			if(oc.HasObject()) {
				 ml=(MaterielLocation)oc.NextObject();
				ml.LocationId=m.LocationId;
			}
			else {
				ml=new MaterielLocation();
				// GetTableId saves its counter immediately, before t.Process runs.
				ml.Id=LoginSystem.GetTableId("MaterielLocation").ToString();
				ml.MaterielId=m.Id;
				ml.LocationId=m.LocationId;
				ml.Order=1;
			}
			t.AddSaveObject(ml);
			t.Process();
		}
		
		/// <summary>
		/// 获得物料库位别名信息
		/// </summary>
		/// <param name="mid">物料标识</param>
		/// <returns>仓库、货位信息</returns>
		public static string GetMaterielLocations(string mid) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(MaterielLocation));
			RC.GetNewCondition().AddEqualTo("MaterielId",mid);
			RC.OrderBy("Order");
			ObjectCursor oc=RC.AsCursor();
			string retStr="";
			while(oc.HasObject()) {
				MaterielLocation ml=(MaterielLocation)oc.NextObject();
				Location l=new Location();
				l.Id=ml.LocationId;
				l.Retrieve();
				// Aliases whose location no longer exists are skipped; each remaining alias adds
				// one line of the form [order] warehouse code --> location code, in alias order.
				if(l.IsPersistent) {
					retStr+="["+ml.Order.ToString()+"] "+WarehouseSystem.GetWarehouseCode(l.WarehouseId)+"  -->  "+WarehouseSystem.GetLocationCode(l.Id)+"\n";
				}
			}
			return retStr;
		}

		/// <summary>
		/// 取得物料编码信息
		/// </summary>
		/// <param name="mId">物料标识</param>
		/// <returns>物料编码</returns>
		public static string GetMaterielCode(string mId) {
			Materiel m=new Materiel();
			m.Id=mId;
			m.Retrieve();
			if(m.IsPersistent) {
				return m.Code;
			}
			else
				return "";
		}

		/// <summary>
		/// 批量删除物料目录
		/// </summary>
		/// <param name="ids">需要删除的物料ID号</param>
		/// <returns>
		/// 删除成功返回true,失败返回false
		/// </returns>
		public static bool DeleteAllMateriel(string[] ids) {
			Transaction t=new Transaction();
			for(int i=0;i<ids.Length;i++) {
				Materiel m=new Materiel();
				m.Id=ids[i];
				m.Retrieve();
				// Each id is retrieved and queued for deletion on the same Transaction.
				t.AddDeleteObject(m);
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
		/// 显示所有的物料
		/// </summary>
		/// <param name="cat">物料目录标识</param>
		/// <param name="mCode">物料编码</param>
		/// <param name="flag">是否有效标记</param>
		/// <returns>
		/// 被查找物料列表
		/// </returns>
		public static DataTable AllMateriel(string cat,string mCode, string flag) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(Materiel));
			Condition c=RC.GetNewCondition();
			if(flag.Trim()!="") {
				c.AddEqualTo("Flag",flag);
			}
			if(cat!="") {
				c.AddEqualTo("CatalogId",cat);
			}
			if(mCode!="")
				c.AddEqualTo("Code",mCode);

			// Unlike the two-argument overload, this adds an exact Code filter and sorts on
			// InsertDate and then Id, instead of on Code.
			RC.OrderBy("InsertDate",false);
			RC.OrderBy("Id");

			return RC.AsDataTable();
		}

		/// <summary>
		/// 获得缺失物料信息
		/// </summary>
		/// <returns>缺失物料列表</returns>
		public static DataTable GetLackMateriel() {
			// Chains OrderLine to Order on OrderId and Order to OrderHead on OrderHeadId, keeping
			// only heads whose Flag is not Y, and requests MaterielID, BOMCode and Code from the
			// three levels.
			Query q=new Query(typeof(OrderLine));

			q.AddAttribute("MaterielID");
			Query subq=new Query(typeof(Order));
			subq.AddAttribute("BOMCode");
			Query subsubq=new Query(typeof(OrderHead));
			subsubq.AddAttribute("Code");
			subsubq.GetQueryCondition().AddNotEqualTo("Flag","Y");
			subq.AddJoinQuery("OrderHeadId",subsubq,"Id");
			q.AddJoinQuery("OrderId",subq,"Id");
			return q.Execute();
		}

		/// <summary>
		/// 判断物料目录下是否有物料存在：
		/// </summary>
		/// <param name="cat">物料目录ID</param>
		/// <returns>如果有物料存在返回true,不存在返回false</returns>
		public static bool CatalogHasMateriel(string cat) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(Materiel));
			// With an empty cat, the check asks whether any material exists at all.
			if(cat!="" ) {
				RC.GetNewCondition().AddEqualTo("CatalogId",cat);
			}
			if(RC.AsCursor().HasObject()) {
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// 检查物料是否在指定域中出现过
		/// </summary>
		/// <param name="m">物料实体对象</param>
		/// <returns>存在返回false;不存在返回true</returns>
		public static bool CheckMaterielIsUnique(Materiel m) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(Materiel));
			// Uniqueness is checked by Code only, and m itself counts once stored, so a material
			// already saved with its code reports false.
			RC.GetNewCondition().AddEqualTo("Code",m.Code);
			if(RC.AsCursor().HasObject()) {
				return false;
			}
			else
				return true;
		}

		/// <summary>
		/// 返回某物料的所有库位别名
		/// </summary>
		/// <param name="mid">物料标识</param>
		/// <returns>MaterielLocation对象的数据集合</returns>
		public static DataTable AllMaterielLocations(string mid) {
			RetrieveCriteria RC=new RetrieveCriteria(typeof(MaterielLocation));
			RC.GetNewCondition().AddEqualTo("MaterielId",mid);
			RC.OrderBy("Order");
			return RC.AsDataTable();
		}

		#region 成本计价部分

		/// <summary>
		/// 获得物料的成本
		/// </summary>
		/// <param name="mid">物料的id</param>
		/// <returns>物料成本</returns>
		public static double GetMaterielUnitCost(string mid) {
			// Returns the material master Cost, or 0 when the id is not stored; the over-take flow
			// uses this as its starting cost.
			Materiel m=new Materiel();
			m.Id=mid;
			m.Retrieve();
			if(m.IsPersistent)
				return m.Cost;
			return 0;
		}

		#endregion
	}
}
