/*
 * Lists BOMs filtered by code and name text, with paging and sorting but no edit actions. BindGrid
 * reads both text boxes on every call, so paging and sorting keep the current filter. Page_Load
 * binds only on first load, after setting the page size from application state.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;

	/// <summary>
	/// BOMSearch 的摘要说明。
	/// </summary>
	public class BOMSearch : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.TextBox txtBOMName;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid grid;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal p=CurrentUser();
			CheckPermissionPage(p.Id,"","405");
			ResponseWriteDeleteScript();
			lblMessage.Visible=false;
			
			if(!this.Page.IsPostBack) 
			{
				// Application["PageSize"] must hold text that parses as an integer; otherwise
				// int.Parse throws on first load.
				grid.PageSize=int.Parse(Application["PageSize"].ToString());
				BindGrid();
			}
		}
		private void BindGrid()
		{
			string code=this.txtBOMCode.Text.Trim();
			string name=this.txtBOMName.Text.Trim();
			DataView dv=BOMSystem.AllBOM(code,name).DefaultView;
			Common.ReSet(this.grid,dv); 
			this.grid.DataSource=dv; 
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
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The selection is cleared before sorting, so a highlighted row index does not land on
			// a different record once rows are reordered.
			this.grid.SelectedIndex=-1;
			Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}
	}
}
