/*
 * Builds a printable user list split into fixed-size pages. Page_Load fetches the users, filtered
 * by the Id query value when one is given, keeps the table in ViewState, and binds DataList1 to a
 * one-column table of page numbers. For each list item, DataList1_ItemDataBound binds that item's
 * grid to the whole user table with its page index set, so each item shows one page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using PersistenceLayer;


namespace Evmero.Syvitor.Web
{
	public class UserDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.DataList DataList1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string id="";
			if(Request.QueryString["Id"]!=null)
			{
				id = Request.QueryString["Id"];
			}
			DataTable dataTable = LoginSystem.AllUser(id,"","","");
			ViewState["dt"] = dataTable;
			//与定制项有关，每页几行
			int count = 20;
			// Rows per page come from the configuration's PrintCount, and fall back to 20 when no
			// configuration is returned.
			Config config = ConfigSystem.GetConfig();
			if(config!=null)
			{
				count = config.PrintCount;
			}

			// Ceiling division: 45 users at 20 per page gives 2.25, which rounds up to 3 pages. An
			// empty table gives 0, which is raised to 1 so one empty grid is still bound.
			int pageCount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(dataTable.Rows.Count)/count));
			if(pageCount==0)
			{
				pageCount = 1;
			}
			DataTable pageTable = new DataTable();
			DataColumn dataColumn = new DataColumn("Page",System.Type.GetType("System.String")); 
			pageTable.Columns.Add(dataColumn);
			for(int i=1;i<=pageCount;i++)
			{
				DataRow dataRow = pageTable.NewRow();
				dataRow[0] = i.ToString();
				pageTable.Rows.Add(dataRow);
			}
			ViewState["PageSize"] = count;
			DataList1.DataSource = pageTable;
			DataList1.DataKeyField = "Page";
			DataList1.DataBind();
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DataList1.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void DataList1_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			DataGrid dataGrid=null;
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				dataGrid = (DataGrid)e.Item.FindControl("grid");
				//取真实数据并绑定
				if(dataGrid!=null)
				{
					dataGrid.PageSize = Int32.Parse(ViewState["PageSize"].ToString());
					dataGrid.DataSource = (DataTable)ViewState["dt"];
					// Page keys start at 1 while DataGrid page indexes start at 0, so key "3"
					// selects index 2.
					dataGrid.CurrentPageIndex=Int32.Parse(DataList1.DataKeys[e.Item.ItemIndex].ToString())-1;
					dataGrid.DataBind();
				}
			}
		} 
	}
}
