/*
 * Lists check tickets in a paged, sortable grid, filtered by code, instruction, product code, a
 * date window and a flag. BindGrid reads every filter from the form each time it runs, so paging,
 * sorting and searching all use the filters currently on screen. Row binding replaces the
 * instruction and order ids with codes and the flag with its name, and colours rows flagged "C" or
 * "Y".
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessFacade; 

	/// <summary>
	///		搜索送检单
	/// </summary>
	public class CheckTicketSearch : Evmero.Syvitor.Web.BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.TextBox txtIId;
		protected System.Web.UI.WebControls.TextBox txtPCode;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected DateBegToEnd DateBegToEnd1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Evmero.Syvitor.Framework.Principal user;	//主体
			user = this.CurrentUser();	//记录主体信息
			this.CheckPermissionPage(user.Id, "", "604");

			this.ResponseWriteDeleteScript();

			this.lblMessage.Visible = false;
			
			if(!this.Page.IsPostBack)
			{
				// The page size is set once, on first load, from an application-wide setting.
				this.grid.PageSize = int.Parse(this.Application["PageSize"].ToString());
				this.BindGrid();
			}
		}
		
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindGrid()
		{
			string Code = this.txtCode.Text.Trim();
			string IId = this.txtIId.Text.Trim();
			string ProductCode = this.txtPCode.Text.Trim();

			string Bdate = "";
			string Edate = "";
			// T gives today's short date up to tomorrow's. W, M and Y go from the current time
			// minus 7 days, 1 month or 1 year up to now, as full date-time strings. L takes both
			// ends from the date-range control. Any other value leaves both ends empty.
			switch(this.txtLastUpdate.SelectedItem.Value)
			{
				case "T"://今天
					Bdate = DateTime.Now.ToShortDateString();
					Edate = DateTime.Now.AddDays(1).ToShortDateString();
					break;
					
				case "W"://一周
					Bdate = DateTime.Now.AddDays(- 7).ToString();
					Edate = DateTime.Now.ToString();
					break;
					
				case "M"://一月
					Bdate = DateTime.Now.AddMonths(- 1).ToString();
					Edate = DateTime.Now.ToString();
					break;
					
				case "Y"://一年
					Bdate = DateTime.Now.AddYears(- 1).ToString();
					Edate = DateTime.Now.ToString();
					break;
					
				case "L"://指定日期
					Bdate = this.DateBegToEnd1.Bdate.ToString();
					Edate = this.DateBegToEnd1.Edate.ToString();
					break;
			}

			//检验标志符
			string flag = this.ddlFlag.SelectedItem.Value;
			
			//绑定数据网格
			DataView dv = ProductSystem.AllCheckTicket(Code,IId,ProductCode,Bdate,Edate,flag).DefaultView;
			Common.ReSet(this.grid,dv);
			this.grid.DataSource = dv;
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
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 单击表头进行排列
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The selection is cleared before sorting so that a highlighted row index does not
			// point at a different record after rebinding.
			this.grid.SelectedIndex = -1;
			Common.SortGrid(this.grid, e.SortExpression);
			this.BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before BindGrid, which rebinds using it.
			this.grid.CurrentPageIndex = e.NewPageIndex;
			this.BindGrid();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows are changed, so header, footer and pager rows keep their text.
			if(e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item ||e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
			{
				// Cells 1, 2 and 4 are found by position, so these indexes must follow any change
				// to the grid's column order.
				e.Item.Cells[1].Text = InstructionSystem.GetInstructionCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[2].Text = OrderTicketSystem.GetOrderCode(e.Item.Cells[2].Text.Trim());

				// The raw flag is read before cell 4 is overwritten with the flag's name, because
				// the colour test needs the code.
				string flag = e.Item.Cells[4].Text.Trim();
				if(flag =="C")
				{
					e.Item.ForeColor = System.Drawing.Color.Red;
				}
				else if(flag=="Y")
				{
					e.Item.ForeColor = System.Drawing.Color.Chocolate;
				}
				e.Item.Cells[4].Text = ProductSystem.GetCheckTicketFlagName(flag);
			}
		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The date-range control is shown only when L is chosen, which is the only case where
			// BindGrid reads it.
			if(this.txtLastUpdate.SelectedItem.Value == "L")
			{
				this.DateBegToEnd1.Visible = true;
			}
			else
			{
				this.DateBegToEnd1.Visible = false;
			}
		}
	}
}
