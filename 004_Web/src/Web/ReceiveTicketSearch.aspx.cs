/*
 * Searches receive tickets by code, order text, date window and flag, and lists them in a
 * sortable, paged DataGrid. Page_Load checks the page permission and binds on the first request.
 * BindGrid turns the date choice into begin and end strings and queries
 * InventorySystem.AllMaterielRT. Row binding replaces the order and customer ids with their codes,
 * turns flag C rows red, and shows each flag's name. A further handler sends the data keys of the
 * displayed rows to LoginSystem.DeleteAllUser and reports the outcome in lblMessage.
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
using System.Drawing;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// ReceiveTicketSearch 的摘要说明。
	/// </summary>
	public class ReceiveTicketSearch : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.TextBox txtOrderHeadId;
		/// <summary>
		/// Despite its prefix this is a drop-down; T, W, M, Y and L pick the date window, and L
		/// also shows DateBegToEnd1.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.DataGrid grid;
	
		protected DateBegToEnd DateBegToEnd1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal userInfo = CurrentUser();
			// The permission check runs on every request, postbacks included.
			CheckPermissionPage(userInfo.Id,"","707");
			ResponseWriteDeleteScript();
			lblMessage.Visible = false;
	
			// Put user code to initialize the page here
			if(!IsPostBack)
			{
				// The page size comes from the application-wide PageSize value, so a missing or
				// non-numeric value stops the first load.
				grid.PageSize = int.Parse(Application["PageSize"].ToString());
				BindGrid();
			}
		}
		 
		private void BindGrid()
		{
			string code = txtCode.Text.Trim();
			// The order filter is the trimmed text of txtOrderHeadId.
			string o = txtOrderHeadId.Text.Trim();
			string bt = "";
			string et = "";

			string lastUpdate = txtLastUpdate.SelectedItem.Value;

			//时间段选择
			switch(lastUpdate)
			{
				case "T":
					//当天
					bt = DateTime.Now.ToShortDateString();
					et = DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W":
					bt = DateTime.Now.AddDays(-7).ToString();
					et = DateTime.Now.ToString();
					break;
				case "M":
					bt = DateTime.Now.AddMonths(-1).ToString();
					et = DateTime.Now.ToString();
					break;
				case "Y":
					bt = DateTime.Now.AddYears(-1).ToString();
					et = DateTime.Now.ToString();
					break;
				case "L":
					bt = DateBegToEnd1.Bdate.ToString();
					et = DateBegToEnd1.Edate.ToString();
					break;
				default:
					bt = "";
					et = "";
					break;
			}
			
			string flag = ddlFlag.SelectedItem.Value;

			// Each bind queries again, so sorting and paging act on current data.
			DataView dataView = InventorySystem.AllMaterielRT(code,o,bt,et,flag).DefaultView;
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
			// The selection is cleared because row positions change after a re-sort.
			grid.SelectedIndex = -1;
			Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page index must be set before BindGrid, which draws that page.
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
				// Cell 1 holds the raw order id and cell 2 the customer id; both are overwritten
				// with display text.
				e.Item.Cells[1].Text = OrderTicketSystem.GetOrderCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[2].Text = CustomSystem.GetCustomCodeName(e.Item.Cells[2].Text.Trim());
				// The raw flag is read before cell 4 is overwritten, because both the row colour
				// and the flag name depend on the code itself.
				string flag = e.Item.Cells[4].Text.Trim();
				if(flag =="C")
				{
					// The colour applies to the whole row, not only the flag cell.
					e.Item.ForeColor = Color.Red;
				}
				e.Item.Cells[4].Text = InventorySystem.GetRTFlagName(flag);
			}
		}

		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			// grid.Items.Count is the number of rows on the displayed page, so only that page's
			// keys are collected, in row order.
			int countGrid = grid.Items.Count;
			string[] keys = new string[countGrid];
			for(int i = 0;i<countGrid;i++)
			{
				keys[i] = (grid.DataKeys[i]).ToString();
			}
			// The outcome is reported in lblMessage either way; the grid is not rebound here.
			if(LoginSystem.DeleteAllUser(keys))
			{
				lblMessage.Text = "成功：本页所有记录删除成功";
				lblMessage.Visible = true;
			}
			else
			{
				lblMessage.Text = "失败：本页批量删除失败";
				lblMessage.Visible = true;
			}
		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This only toggles the range control; results change only on the next BindGrid call.
			if(txtLastUpdate.SelectedItem.Value == "L")
			{
				DateBegToEnd1.Visible = true;
			}
			else
			{
				DateBegToEnd1.Visible = false;
			}
		}

	}
}
