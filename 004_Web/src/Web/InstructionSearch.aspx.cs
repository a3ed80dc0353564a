/*
 * Searches instructions by serial number, BOM code, a last-update period and status, and shows
 * them in a pageable, sortable grid. Page_Load checks permission "706", calls
 * ResponseWriteDeleteScript, hides the message label and on first load sets the page size from
 * application state before binding. BindGrid turns the period choice into begin and end strings
 * and passes every filter to InstructionSystem.AllInstruction. Searching, paging and sorting all
 * end in BindGrid, so each rebind applies the filter values currently on the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// InstructionSearch 的摘要说明。
	/// </summary>
	public class InstructionSearch : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtSerialNO;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.DropDownList ddlOrderTicketFlag;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected DateBegToEnd DateBegToEnd1;
	

		private void Page_Load(object sender, System.EventArgs e)
		{	
			Evmero.Syvitor.Framework.Principal employee;
			employee=this.CurrentUser();
			//检查是否有修改权限
			this.CheckPermissionPage(employee.Id,"","706");
			//执行删除
			ResponseWriteDeleteScript();
			// The message is hidden at the start of every request, so anything that shows it must
			// do so later in the same request.
			this.lblMessage.Visible=false;
			if(!this.Page.IsPostBack)
			{
				// The "PageSize" application entry must hold an integer, or int.Parse throws; it
				// is set only on first load because DataGrid keeps PageSize in view state.
				this.grid.PageSize=int.Parse(Application["PageSize"].ToString());
				this.BindGrid();
			}
		}

		//Grid绑定方法
		private void BindGrid()
		{
			string sSerialNO=this.txtSerialNO.Text.Trim();
			string sBOMCode=this.txtBOMCode.Text.Trim();
			//最近操作时间
			string sBeginDate="";
			string sEndDate="";
			// "T" gives today and tomorrow as short dates; "W", "M" and "Y" go back 7 days, one
			// month or one year from now with the full time of day; "L" uses the range control;
			// any other value leaves both strings empty.
			switch (txtLastUpdate.SelectedItem.Value)
			{
				case "T":
					sBeginDate=DateTime.Now.ToShortDateString();
					sEndDate=DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W":
					sBeginDate=DateTime.Now.AddDays(-7).ToString();
					sEndDate=DateTime.Now.ToString();
					break;
				case "M":
					sBeginDate=DateTime.Now.AddMonths(-1).ToString();
					sEndDate=DateTime.Now.ToString();
					break;
				case "Y":
					sBeginDate=DateTime.Now.AddYears(-1).ToString();
					sEndDate=DateTime.Now.ToString();
					break;
				case "L":
					// Bdate and Edate are read only when "L" is chosen; the picker is shown or
					// hidden separately by txtLastUpdate_SelectedIndexChanged.
					sBeginDate=DateBegToEnd1.Bdate.ToString();
					sEndDate=DateBegToEnd1.Edate.ToString();
					break;
			}
			//状态
			string sFlag=this.ddlOrderTicketFlag.SelectedItem.Value;
			DataView dv=InstructionSystem.AllInstruction(sSerialNO,sBOMCode,"",sBeginDate,sEndDate,sFlag).DefaultView;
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

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clearing the selection before re-sorting stops a selected index from pointing to a
			// different row after the order changes.
			grid.SelectedIndex = -1;
			Common.SortGrid(this.grid,e.SortExpression);
			this.BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is stored before BindGrid re-queries with the current filters.
			grid.CurrentPageIndex = e.NewPageIndex;
			this.BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem  ||  e.Item.ItemType == ListItemType.Item )
			{
				e.Item.Cells[1].Text=LineSystem.GetLineCode(e.Item.Cells[1].Text.Trim());
				// The raw flag is kept before cell 5 is overwritten with its name, because the
				// colour test needs the code.
				string flag=e.Item.Cells[5].Text.Trim();
				if(flag=="O" || flag=="C" || flag=="A")
				{
					// Rows whose flag is "O", "C" or "A" are drawn in red; all other flags keep
					// the default colour.
					e.Item.ForeColor=Color.Red;
				}
				e.Item.Cells[5].Text=InstructionSystem.GetFlagName(flag);		
			}
		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This handler only toggles the custom range picker and does not rebind, so the grid
			// changes only when a search, page or sort follows.
			if (this.txtLastUpdate.SelectedItem.Value=="L")
			{
				DateBegToEnd1.Visible=true;
			}
			else
			{
				DateBegToEnd1.Visible=false;
			}
		}
		//搜索
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// Rebinds with whatever filter values are on the form at the moment of the click.
			this.BindGrid();
		}		
		
	}
}
