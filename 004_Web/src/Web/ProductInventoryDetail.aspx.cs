/*
 * Printable inventory list opened from the inventory search page with Code and Name query values.
 * It stamps the current time and the current user's id, then binds the same
 * ProductSystem.ProductInventory result as the search page. Row binding adds the same stock and
 * location columns. Sort and page events rebind, which reads the query string again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// ProductInventoryDetail 的摘要说明。
	/// </summary>
	public class ProductInventoryDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblDateTime;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.DataGrid grid;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal userInfo = CurrentUser();
			// The permission check uses the same page code as the inventory search page that opens
			// this view.
			CheckPermissionPage(userInfo.Id,"","704");
			// The print time and operator are set on every request, postbacks included.
			lblDateTime.Text = DateTime.Now.ToString();
			lblOperater.Text = CurrentUser().Id;

			// Put user code to initialize the page here
			if(!IsPostBack)
			{
				BindGrid();
			}
		}
		
		private void BindGrid()
		{
			string code = "";
			// A missing value becomes an empty string, so with neither parameter the query gets
			// two empty filters; values are used as received, because the opener already trims
			// them.
			if(Request.QueryString["Code"]!=null)
				code = Request.QueryString["Code"];
			string name = "";
			if(Request.QueryString["Name"]!=null)
				name = Request.QueryString["Name"];

			DataView dataView = ProductSystem.ProductInventory(code,name).DefaultView;
			Common.ReSet(grid,dataView);
			
			grid.DataSource = dataView;
			grid.DataBind();
			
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
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.grid.SelectedIndexChanged += new System.EventHandler(this.grid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The selection is cleared because row positions change after a re-sort.
			grid.SelectedIndex = -1;
			Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page index is set first, then BindGrid re-queries from the query string.
			grid.CurrentPageIndex = e.NewPageIndex; 
			BindGrid();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				string code = grid.DataKeys[e.Item.ItemIndex].ToString();

				// Cell 4 gets the stock looked up from cell 0's text, and cell 5 gets the
				// locations for the row's data key as HTML.
				e.Item.Cells[4].Text = ProductSystem.GetProductInventory(e.Item.Cells[0].Text.Trim()).ToString();
				e.Item.Cells[5].Text = Common.GetHtmlCode(ProductSystem.GetProductLocations(grid.DataKeys[e.Item.ItemIndex].ToString()));
			}
		}

		private void grid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void btnADP_Click(object sender, System.EventArgs e)
		{

		}

	}
}
