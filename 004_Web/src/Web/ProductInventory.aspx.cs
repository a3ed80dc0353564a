/*
 * Lists product inventory filtered by code and name in a sortable, paged DataGrid, and fills in
 * each row's stock quantity and locations at binding time. Page_Load checks the page permission
 * and gives btnADP a client-side script. That script opens ProductInventoryDetail.aspx in a new
 * window with the code and name boxes' current browser values as query parameters, and it returns
 * false so that no postback occurs. Sorting, paging and search each adjust the grid state and then
 * call BindGrid again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// ProductInventory 的摘要说明。
	/// </summary>
	public class ProductInventory : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnADP;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.DataGrid grid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal userInfo = CurrentUser();
			// The permission check runs on every request, before the print script is attached.
			CheckPermissionPage(userInfo.Id,"","704");
			ResponseWriteDeleteScript();
			lblMessage.Visible = false;
			
			//库存打印页面脚本注册,打印时取页面上当前的编码和名称
			btnADP.Attributes.Add("onClick","javascript:window.open('ProductInventoryDetail.aspx?Code=' + encodeURIComponent(document.getElementById('" + txtCode.ClientID + "').value.trim()) + '&Name=' + encodeURIComponent(document.getElementById('" + txtName.ClientID + "').value.trim()),'_blank');return false;");

			// Put user code to initialize the page here
			if(!IsPostBack)
			{
			
				// The page size comes from the application-wide PageSize value and is set only on
				// the first load.
				grid.PageSize = int.Parse(Application["PageSize"].ToString());
				BindGrid();
				
			}
		}
 
		private void BindGrid()
		{
			string code = txtCode.Text.Trim();
			string name = txtName.Text.Trim();

			// Each bind queries again with the trimmed text box values, so sorting and paging
			// always work on fresh data.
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
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnADP.Click += new System.EventHandler(this.btnADP_Click);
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
			// The new page index must be set before BindGrid, which draws that page.
			grid.CurrentPageIndex = e.NewPageIndex; 
			BindGrid();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows are filled; header, footer and pager rows are skipped.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				string code = grid.DataKeys[e.Item.ItemIndex].ToString();

				// Stock is looked up from cell 0's trimmed text, and locations from the row's data
				// key passed through Common.GetHtmlCode, which costs two lookups for each row.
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
