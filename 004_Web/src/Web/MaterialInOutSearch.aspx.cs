/*
 * Searches material in and out transaction lines by type, reference, period, user, BOM code,
 * customer and line, shows them in a sortable grid, and can open a summary report in a new window.
 * On first load the lists are filled, TransTypeChanged fits the reference label and the customer
 * and line filters to the selected type, and BindGrid runs the query. A type change repeats both
 * steps, while search and sort only rebind. BindGrid and btnStat_Click each turn the period list
 * into begin and end dates on their own.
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
	/// MaterialInOutSearch 的摘要说明。
	/// </summary>
	public class MaterialInOutSearch : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.TextBox txtReference;
		protected System.Web.UI.WebControls.Label lblReference;
		protected System.Web.UI.WebControls.Label lblTransType;
		protected System.Web.UI.WebControls.DropDownList ddlTransType;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.DropDownList ddlUser;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.DropDownList ddlLine;
		protected System.Web.UI.WebControls.Label lblCustom;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.Button btnStat;

		protected DateBegToEnd DateBegToEnd1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			Framework.Principal principal = this.CurrentUser();
			CheckPermissionPage(principal.Id, "", "703");
			this.lblMessage.Visible = false;

			if ( this.Page.IsPostBack == false )
			{
				// int.Parse throws when the application-wide PageSize value is missing or is not
				// an integer, so that value must be set before this page loads.
				this.grid.PageSize = int.Parse(Application["PageSize"].ToString());
				
                //加载 事物类型信息
				DataTable dataTable = MaterialTransType.GetMaterialTransType();
				Common.BindDrop(this.ddlTransType, dataTable, "Name", "Code", "所有", "");

                //加载 客户 信息
				dataTable = CustomSystem.AllCustom("Y");
				Common.BindDrop(this.ddlCustom, dataTable, "Code", "Id", "所有", "");
				//加载 线别 信息
				dataTable = LineSystem.AllLine("Y");
				Common.BindDrop(this.ddlLine, dataTable, "Code", "Id", "所有", "");

				// Runs after the three lists are bound and before BindGrid, so the first query
				// already sees any hidden customer or line filter reset to its first entry.
				this.TransTypeChanged();

				//加载 员工 信息
				dataTable = LoginSystem.AllUser("", "", "", "Y");
				Common.BindDrop(this.ddlUser, dataTable, "Id", "Id", "所有", "");

				this.BindGrid();
			}
		}

		
		/// <summary>
		/// Receipts show only the customer filter, instructions and returns show only the line
		/// filter, and over-issues show both. The reference label and the first grid column header
		/// follow the type. A value that matches no case changes nothing, so the page keeps the
		/// layout of the type chosen before.
		/// </summary>
		private void TransTypeChanged()
		{
			switch ( ddlTransType.SelectedItem.Value )
			{
				case MaterialTransType.RECEIVETICKET:          //入库
					this.lblReference.Text = "入库单号：";
					this.grid.Columns[0].HeaderText = "入库单号";
					this.BindCustomLine(true, false);
					break;
				case MaterialTransType.INSTRUCTIONTICKET:			//出库
					this.lblReference.Text = "指令号：";
					this.grid.Columns[0].HeaderText = "指令号";
					this.BindCustomLine(false, true);
					break;
				case MaterialTransType.OVERTAKE:          //超领
					this.lblReference.Text = "超领单号：";
					this.grid.Columns[0].HeaderText = "超领单号";
					this.BindCustomLine(true, true);
					break;
				case MaterialTransType.RETURNTICKET:          //退料
					this.lblReference.Text = "退料单号：";
					this.grid.Columns[0].HeaderText = "退料单号";
					this.BindCustomLine(false, true);
					break;
			}
		}

        /// <summary>
        /// Grid column 1 is the customer column and column 2 is the line column. A hidden drop-down
        /// is set back to index 0 because BindGrid reads ddlCustom and ddlLine whether they are
        /// visible or not, and would otherwise keep filtering on a choice the user can no longer
        /// see.
        /// </summary>
        private void BindCustomLine(bool custom, bool line)
        {
            if(custom)
            {
                this.lblCustom.Visible = true;
                this.ddlCustom.Visible = true;
                this.grid.Columns[1].Visible = true;
            }
            else
            {
                this.lblCustom.Visible = false;
                this.ddlCustom.Visible = false;
                this.ddlCustom.SelectedIndex = 0;
                this.grid.Columns[1].Visible = false;
            }

            if(line)
            {
                this.lblLine.Visible = true;
                this.ddlLine.Visible = true;
                this.grid.Columns[2].Visible = true;
            }
            else
            {
                this.lblLine.Visible = false;
                this.ddlLine.Visible = false;
                this.ddlLine.SelectedIndex = 0;
                this.grid.Columns[2].Visible = false;
            }

        }
		
		private void BindGrid()
		{
			string transType = this.ddlTransType.SelectedItem.Value;
			//单号
			string reference = this.txtReference.Text.Trim();
			//操作日期
			string bDate = "";
			string eDate = "";
			// "T" gives date-only bounds from today to tomorrow, so on day D the range is D to
			// D+1. "W", "M" and "Y" are rolling windows that end now and include the time, e.g.
			// "W" run at noon on D covers noon of D-7 to noon of D. "L" takes both ends from
			// DateBegToEnd1, and any other value leaves both dates empty.
			switch ( this.txtLastUpdate.SelectedItem.Value )
			{
				//今日
				case "T":
					bDate = DateTime.Now.ToShortDateString();
					eDate = DateTime.Now.AddDays(1).ToShortDateString();
					break;
					//本周
				case "W":
					bDate = DateTime.Now.AddDays(-7).ToString();
					eDate = DateTime.Now.ToString();
					break;
					//本月
				case "M":
					bDate = DateTime.Now.AddMonths(-1).ToString();
					eDate = DateTime.Now.ToString();
					break;
					//今年
				case "Y":
					bDate = DateTime.Now.AddYears(-1).ToString();
					eDate = DateTime.Now.ToString();
					break;
					//自定义
				case "L":
					bDate = this.DateBegToEnd1.Bdate.ToString();
					eDate = this.DateBegToEnd1.Edate.ToString();
					break;
			}
			// 业务人员
			string userId = this.ddlUser.SelectedItem.Value;
            //BOM单号
            string bomCode = txtBOMCode.Text.Trim();
            //客户
            string customId = ddlCustom.SelectedItem.Value;
            //线别
            string lineId = ddlLine.SelectedItem.Value;

			DataTable dataTable = InventorySystem.AllTransLine(transType, reference, bDate, eDate, userId, bomCode, customId, lineId);
			Common.ReSet(this.grid, dataTable.DefaultView);
			this.grid.DataSource = dataTable;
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
			this.ddlTransType.SelectedIndexChanged += new System.EventHandler(this.ddlTransType_SelectedIndexChanged);
			this.txtLastUpdate.SelectedIndexChanged += new System.EventHandler(this.txtLastUpdate_SelectedIndexChanged);
			this.btnStat.Click += new System.EventHandler(this.btnStat_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.BindGrid();
		}

		private void ddlTransType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.TransTypeChanged();
			this.BindGrid();
		}

		/// <summary>
		/// Only data rows are converted. Cell 3's type code is looked up among ddlTransType's
		/// items, so each code in the results must be one of that list's values, or FindByValue
		/// returns null and reading Text throws. Cells 1 and 2 turn customer and line ids into
		/// codes.
		/// </summary>
		private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				//出入库类别
				e.Item.Cells[3].Text = this.ddlTransType.Items.FindByValue(e.Item.Cells[3].Text.Trim()).Text;
                e.Item.Cells[1].Text = Evmero.Syvitor.BusinessFacade.CustomSystem.GetCustomCodeName(e.Item.Cells[1].Text.Trim());
                e.Item.Cells[2].Text = Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(e.Item.Cells[2].Text.Trim());
			}
		}

		/// <summary>
		/// Only toggles the custom range control and does not requery. DateBegToEnd1 is read only
		/// when "L" is selected, so its values are ignored while it is hidden.
		/// </summary>
		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( this.txtLastUpdate.SelectedItem.Value == "L" )
			{
				this.DateBegToEnd1.Visible = true;
			}
			else
			{
				this.DateBegToEnd1.Visible = false;
			}

		}

		/// <summary>
		/// Unlike BindGrid, every bound here is date-only, and "T" sends today as both ends.
		/// MaterialInOutStat reparses the end date and adds a day, so on day D the report still
		/// covers D to D+1. The window is opened by a script written into the response.
		/// </summary>
		private void btnStat_Click(object sender, System.EventArgs e)
		{
			string sDate = "";
			string eDate = "";
			switch ( this.txtLastUpdate.SelectedItem.Value )
			{
				//今日
				case "T":
					sDate = DateTime.Now.ToShortDateString();
					eDate = DateTime.Now.ToShortDateString();
					break;
					//本周
				case "W":
					sDate = DateTime.Now.AddDays(-7).ToShortDateString();
					eDate = DateTime.Now.ToShortDateString();
					break;
					//本月
				case "M":
					sDate = DateTime.Now.AddMonths(-1).ToShortDateString();
					eDate = DateTime.Now.ToShortDateString();
					break;
					//今年
				case "Y":
					sDate = DateTime.Now.AddYears(-1).ToShortDateString();
					eDate = DateTime.Now.ToShortDateString();
					break;
					//自定义
				case "L":
					sDate = this.DateBegToEnd1.Bdate.ToShortDateString();
					eDate = this.DateBegToEnd1.Edate.ToShortDateString();
					break;
			}

			string transType = this.ddlTransType.SelectedItem.Value;

			Response.Write("<script>window.open('MaterialInOutStat.aspx?startDate="+sDate+"&endDate="+eDate+"&transType="+transType +"','_blank')</script>");
		}

		/// <summary>
		/// Clears the selection first, since after a re-sort the same row index would point at a
		/// different record.
		/// </summary>
		private void grid_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			this.grid.SelectedIndex = -1;
			Common.SortGrid(this.grid, e.SortExpression);
			this.BindGrid();		
		}
	}
}
