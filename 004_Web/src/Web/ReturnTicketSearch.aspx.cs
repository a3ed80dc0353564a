/*
 * Searches return tickets by code, production line, date window and flag, and shows the matches in
 * a paged, sortable grid. On the first request it sets the page size and fills the line list
 * before running the first search. The search button, paging and sorting all rerun BindGrid, which
 * rebuilds the filters from the current control values each time. The date window is picked from a
 * preset list, and a custom range control is shown only for the "L" choice.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// ReturnTicketSearch 的摘要说明。
	/// </summary>
	public class ReturnTicketSearch : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.DropDownList ddlLineId;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected DateBegToEnd DateBegToEnd1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal p=CurrentUser();
			// The permission check runs on every request, postbacks included, before any data is
			// loaded.
			CheckPermissionPage(p.Id, "", "709");
			ResponseWriteDeleteScript();
			lblMessage.Visible=false;
			if (!this.Page.IsPostBack)
			{
				// PageSize comes from application state; int.Parse throws if the value is missing
				// or not an integer.
				this.grid.PageSize=int.Parse(this.Application["PageSize"].ToString());
                DataTable dt=Evmero.Syvitor.BusinessFacade.LineSystem.AllLine("Y");
                // Besides the line codes, the list is given a "所有" (all) caption with an empty
                // value, and the selected value is passed through as the line filter.
                Evmero.Syvitor.Framework.Common.BindDrop(ddlLineId,dt,"Code","Id","所有","");
				this.BindGrid();
			}
		}

		private void BindGrid()
		{
			string code =this.txtCode.Text.Trim();
            string lineid=this.ddlLineId.SelectedItem.Value;
			string FromDate="";
			string EndDate="";
			string selector=txtLastUpdate.SelectedItem.Value;
			// Each choice gives a from/to pair as strings in the server culture. "T" yields
			// today's date and the next day's date, so the window covers the whole of today. "W",
			// "M" and "Y" run from now minus 7 days, one month or one year up to now, and "L"
			// takes the custom range control's dates. Any other value leaves both strings empty.
			switch(selector)
			{
				case "T":
					FromDate=DateTime.Now.ToShortDateString();
					EndDate=DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W":
					FromDate=DateTime.Now.AddDays(-7).ToString();
					EndDate=DateTime.Now.ToString();
					break;
				case "M":
					FromDate=DateTime.Now.AddMonths(-1).ToString();
					EndDate=DateTime.Now.ToString();
					break;
				case "Y":
					FromDate=DateTime.Now.AddYears(-1).ToString();
					EndDate=DateTime.Now.ToString();
					break;
				case "L":
					FromDate=DateBegToEnd1.Bdate.ToString();
					EndDate=DateBegToEnd1.Edate.ToString();
					break;

			}
			string flag=this.ddlFlag.SelectedItem.Value;
			DataView dv=Evmero.Syvitor.BusinessFacade.InventorySystem.AllReturnTicket(code,lineid,FromDate,EndDate,flag).DefaultView;
			Evmero.Syvitor.Framework.Common.ReSet(grid,dv);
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
			this.txtLastUpdate.SelectedIndexChanged += new System.EventHandler(this.txtLastUpdate_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			grid.SelectedIndex=-1;
			Evmero.Syvitor.Framework.Common.SortGrid(grid,e.SortExpression);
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

		private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{
				e.Item.Cells[1].Text=Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(e.Item.Cells[1].Text.Trim());
                // The flag must be read here, before cell 4 is overwritten with its display name
                // below.
                string flag=e.Item.Cells[4].Text.Trim();
                // Rows flagged "Y" are coloured red; for other rows cell 3 is blanked, which
                // matches the detail page, where a return date appears only for "Y".
                if(flag=="Y")
                {
                    e.Item.ForeColor=Color.Red;
                }
                else
                {
                    e.Item.Cells[3].Text="";
                }
                e.Item.Cells[4].Text=Evmero.Syvitor.BusinessFacade.InventorySystem.GetReturnTicketFlagName(flag);
			}
		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the "L" choice needs the custom date range control; every other choice hides
			// it.
			if(this.txtLastUpdate.SelectedItem.Value=="L")
			{
				this.DateBegToEnd1.Visible=true;
				return;
			}
			this.DateBegToEnd1.Visible=false;
		}		
	}
}
