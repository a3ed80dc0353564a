/*
 * Lists materials with their current stock and the locations holding it, filtered by material
 * catalog and code, with paging and sorting. Page_Load checks the page permission and wires the
 * two print buttons on every request. It fills the catalog list and binds the grid only on first
 * load, and search, page and sort postbacks call BindGrid again. grid_ItemDataBound fills the
 * stock and location cells row by row from each row's key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// MaterialInventory 的摘要说明。
	/// </summary>
	public class MaterialInventory : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.DropDownList ddlMaterielCatalog;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnADP;
		protected System.Web.UI.WebControls.Button btnADP2;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面

			Framework.Principal principal = this.CurrentUser();
			CheckPermissionPage(principal.Id, "", "702");
			//返回删除记录脚本
			this.ResponseWriteDeleteScript();

			this.lblMessage.Visible = false;
			//打印时取页面上当前的小类和材料编码
			string printQuery = "?Cat=' + encodeURIComponent(document.getElementById('" + this.ddlMaterielCatalog.ClientID + "').value) + '&Code=' + encodeURIComponent(document.getElementById('" + this.txtCode.ClientID + "').value.trim())";

			// "return false" cancels the button's postback, so the print page opens without a
			// round trip to the server.
			this.btnADP.Attributes.Add("onClick", "javascript:window.open('InventoryDetail.aspx" + printQuery + ",'_blank');return false;");
			this.btnADP2.Attributes.Add("onClick", "javascript:window.open('Inventory2Detail.aspx" + printQuery + ",'_blank');return false;");
			
			if ( this.Page.IsPostBack == false )
			{
				//每页纪录数
				this.grid.PageSize = int.Parse(Application["PageSize"].ToString());
				//加载 材料类别 信息
				DataTable dataTable = MaterielSystem.AllMaterielCatalog("Y");
				Common.BindDrop(this.ddlMaterielCatalog, dataTable, "Name", "Id", "所有", "");

				this.BindGrid();
			}
		}

		private void BindGrid()
		{
			//当前小类的Id
			string materielCatalogId = "";
			// Guards an empty catalog list, where SelectedItem would be null; the catalog filter
			// then stays empty.
			if ( this.ddlMaterielCatalog.Items.Count > 0 )
			{
				materielCatalogId = this.ddlMaterielCatalog.SelectedItem.Value;
			}

			//材料编码
			string materielCode = this.txtCode.Text.Trim();

			DataView dataView = MaterielSystem.AllMateriel(materielCatalogId, materielCode, "").DefaultView;
			Common.ReSet(this.grid, dataView);
			this.grid.DataSource = dataView;
			this.grid.DataBind();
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
			this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.grid.SelectedIndexChanged += new System.EventHandler(this.grid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			this.grid.SelectedIndex = -1;
			Common.SortGrid(this.grid, e.SortExpression);
			this.BindGrid();		
		}

		private void grid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before BindGrid so that DataBind renders the
			// requested page.
			this.grid.CurrentPageIndex = e.NewPageIndex;
			this.BindGrid();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.BindGrid();
		}

		private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem ) 
			{
				//当前行的主键
				string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();

				//材料类别
				e.Item.Cells[1].Text = MaterielSystem.GetMaterielCatName(e.Item.Cells[1].Text.Trim());
				//描述
				e.Item.Cells[2].Text = Common.GetLeftString(e.Item.Cells[2].Text.Trim(), 20);
				//单位
				e.Item.Cells[4].Text = UnitSystem.GetUnitCode(e.Item.Cells[4].Text.Trim());
				//现存量
				e.Item.Cells[5].Text = InventorySystem.GetInventorys(id).ToString();
				//现存量的库位
				e.Item.Cells[6].Text = Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(id));

			}
		}

		private void grid_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void btnADP_Click(object sender, System.EventArgs e)
		{
		}		
	}
}
