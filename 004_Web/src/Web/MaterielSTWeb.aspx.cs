/*
 * Searches instructions and lists them in a paged, sortable grid. BindGrid builds its filter from
 * the current control values each time it runs: serial number, BOM code, a date range chosen by
 * the dropdown, and the flag list. Search, paging and sorting therefore all re-query instead of
 * reusing earlier results. As each row binds, the line ID is turned into a line code and the flag
 * into a display name.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Data;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessFacade;
	public class MaterielSTWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtSerialNO;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.DropDownList ddlOrderTicketFlag;
		protected DateBegToEnd DateBegToEnd1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal principal=CurrentUser();
			CheckPermissionPage(principal.Id,"","204");

			ResponseWriteDeleteScript();

			lblMessage.Visible = false;
			if(!Page.IsPostBack)
			{
				// The page size comes from application state and is set only on the first request;
				// on postbacks the grid keeps it through its own state.
				grid.PageSize=int.Parse(Application["PageSize"].ToString());
				BindGrid();
			}
		}

		private void BindGrid()
		{
			string strSerialNO=txtSerialNO.Text.Trim();
			string strBOMCode=txtBOMCode.Text.Trim();

			string strDBeg="";
			string strDEnd="";
			#region 日期段定义
			// "T" spans today to tomorrow as short dates. "W", "M" and "Y" run from 7 days, one
			// month or one year before now up to now, full time included. "L" takes both ends from
			// the range control. Any other value leaves both ends empty.
			switch (txtLastUpdate.SelectedItem.Value)
			{
				case "T":
					strDBeg=DateTime.Now.ToShortDateString();
					strDEnd=DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W":
					strDBeg=DateTime.Now.AddDays(-7).ToString();
					strDEnd=DateTime.Now.ToString();
					break;
				case "M":
					strDBeg=DateTime.Now.AddMonths(-1).ToString();
					strDEnd=DateTime.Now.ToString();
					break;
				case "Y":
					strDBeg=DateTime.Now.AddYears(-1).ToString();
					strDEnd=DateTime.Now.ToString();
					break;
				case "L":
					strDBeg=DateBegToEnd1.Bdate.ToString();
					strDEnd=DateBegToEnd1.Edate.ToString();
					break;
			}
			#endregion

			string strFlag=ddlOrderTicketFlag.SelectedItem.Value;

			// The third filter is always passed as an empty string.
			DataView dv=InstructionSystem.AllInstruction(strSerialNO,strBOMCode,"",strDBeg,strDEnd,strFlag).DefaultView;

			// ReSet runs before binding so that a page index left past the end of a shorter result
			// does not break DataBind.
			Common.ReSet(grid,dv);
			grid.DataSource=dv;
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
			this.txtLastUpdate.SelectedIndexChanged += new System.EventHandler(this.txtLastUpdate_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Cell 1 arrives holding a line ID and is replaced by its code.
				e.Item.Cells[1].Text=LineSystem.GetLineCode(e.Item.Cells[1].Text.Trim());			
				string strOrderTicketFlag=e.Item.Cells[5].Text.Trim();
				// Rows flagged "O", "C" or "A" turn red, and cell 6 gets a fixed completion text
				// instead of its bound content.
				if (strOrderTicketFlag=="O" || strOrderTicketFlag=="C" || strOrderTicketFlag=="A")
				{
					e.Item.ForeColor=System.Drawing.Color.Red;
					e.Item.Cells[6].Text="已经完成";
				}
				e.Item.Cells[5].Text=InstructionSystem.GetFlagName(strOrderTicketFlag);
			}

		}
		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index must be set before rebinding, or the grid would redraw the old page.
			grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clearing the selection stops a selected row index from carrying over onto a row that
			// sorting has moved there.
			grid.SelectedIndex=-1;
			Common.SortGrid(grid, e.SortExpression);
			BindGrid();
		}	

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}	

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (txtLastUpdate.SelectedItem.Value=="L")
			{
				// The range control is visible only for "L", the only case in which BindGrid reads
				// its dates.
				DateBegToEnd1.Visible=true;
			}
			else
			{
				DateBegToEnd1.Visible=false;
			}
		}
	}
}
