/*
 * Lists materials, filtered by the category and code passed in the query string, in a grid, with
 * stock figures filled in per row. After the "702" permission check, the first load sets the
 * company name and calls BindGrid. BindGrid passes the filters to MaterielSystem.AllMateriel and
 * stamps the time and operator. grid_ItemDataBound takes each row's data key as the materiel id
 * and replaces the row's cells with looked-up names, stock, unit cost and locations.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// InventoryDetail 的摘要说明。
	/// </summary>
	public class InventoryDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		
		protected System.Web.UI.WebControls.Label lblDateTime;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.DataGrid grid;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.Framework.Principal userInfo = CurrentUser();
			CheckPermissionPage(userInfo.Id,"","702");
			if(!this.Page.IsPostBack)
			{
                // The application-level "CompanyInfo" entry must already be set, since ToString is
                // called on it directly.
                this.lblCompanyName.Text = base.Application["CompanyInfo"].ToString();
				BindGrid();
			}
		}

		/// <summary>
		/// 绑定Grid
		/// </summary>
		private void BindGrid()
		{
			//物料种类
			string materCat="";
			// A missing "Cat" or "Code" parameter is passed to AllMateriel as an empty string.
			if(Request.QueryString["Cat"]!=null)
			{
				materCat=Request.QueryString["Cat"];
			}
			//物料编码
			string materCode="";
			if(Request.QueryString["Code"]!=null)
			{
				materCode=Request.QueryString["Code"];
			}

			//获取数据
			DataView dv=MaterielSystem.AllMateriel(materCat,materCode,"").DefaultView;
			// The same view goes to Common.ReSet and to the grid, so both work on one DataView.
			Common.ReSet(grid,dv);
			grid.DataSource=dv;
			grid.DataBind();

			this.lblDateTime.Text=DateTime.Now.ToString();
			//操作员
			this.lblOperater.Text=CurrentUser().Id;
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
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem  ||  e.Item.ItemType == ListItemType.Item )
			{
				// The materiel id comes from DataKeys by row position, so the grid's DataKeyField
				// must be configured; cells 5 to 7 depend on it.
				string materielId=this.grid.DataKeys[e.Item.ItemIndex].ToString();
				// Cells 1 and 4 hold raw values from the row that are replaced by the category
				// name and the unit code.
				e.Item.Cells[1].Text=MaterielSystem.GetMaterielCatName(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[2].Text=Common.GetLeftString(e.Item.Cells[2].Text.Trim(),20);
				e.Item.Cells[4].Text=UnitSystem.GetUnitCode(e.Item.Cells[4].Text.Trim());
				// Stock and unit cost are not in the row data; each row makes its own
				// InventorySystem calls, so a page of 20 rows costs 40 inventory lookups plus 20
				// location lookups.
				e.Item.Cells[5].Text=InventorySystem.GetInventorys(materielId).ToString();
				e.Item.Cells[6].Text=InventorySystem.GetUnitCost(materielId).ToString();
                e.Item.Cells[7].Text = Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(materielId));
			}
		}

	}
}
