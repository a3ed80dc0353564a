/*
 * Lists OverTake records filtered by code, line, customer, a date window and a flag, under
 * permission "708". The first load sets the page size, fills the line and customer dropdowns, each
 * with a leading entry whose value is "", and binds the grid. BindGrid maps the date choice to
 * begin and end strings the same way OrderSearch does and fetches rows from
 * InventorySystem.AllMaterielOT. The search button, paging and sorting all rebind through
 * BindGrid. grid_ItemDataBound swaps ids for codes and names and colours some rows by flag.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Web.Controls;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// OverTakeSearch 的摘要说明。
	/// </summary>
	public class OverTakeSearch : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.DropDownList ddlLineId;
		protected System.Web.UI.WebControls.DropDownList ddlCustomId;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected DateBegToEnd DateBegToEnd1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			Principal theLoginUser=CurrentUser();
			CheckPermissionPage(theLoginUser.Id,"","708");
			ResponseWriteDeleteScript();
			lblMessage.Visible=false;
			if(!this.Page.IsPostBack)
			{
				grid.PageSize=int.Parse(Application["PageSize"].ToString());
				// Both dropdowns are filled before BindGrid because BindGrid reads their
				// SelectedItem, which is null for an empty list and would throw.
				DataTable theLine=LineSystem.AllLine("Y");
				Common.BindDrop(ddlLineId,theLine,"Code","Id","所有","");
				
				DataTable theCustom=CustomSystem.AllCustom("Y");
				Common.BindDrop(ddlCustomId,theCustom,"Code","Id","所有","");
				BindGrid();
				
			}
		}

		#region 后续操作
		private void BindGrid()
		{
			string theCode=txtCode.Text.Trim();
			string theLineId=ddlLineId.SelectedItem.Value;
			// The leading entry's "" value is passed through as it is when no specific line or
			// customer is chosen.
			string theCustomId=ddlCustomId.SelectedItem.Value;
			string theDateBeg="";
			string theDateEnd="";
			// "T" covers today's short date to tomorrow's. "W", "M" and "Y" go back 7 days, one
			// month or one year from the current time. "L" uses DateBegToEnd1. Any other value
			// leaves both dates empty.
			switch(txtLastUpdate.SelectedItem.Value)
			{
				case "T":
					theDateBeg=DateTime.Now.ToShortDateString();
					theDateEnd=(DateTime.Now.AddDays(1)).ToShortDateString();
					break;
				case "W":
					theDateBeg=DateTime.Now.AddDays(-7).ToString();
					theDateEnd=DateTime.Now.ToString();
					break;
				case "M":
					theDateBeg=DateTime.Now.AddMonths(-1).ToString();
					theDateEnd=DateTime.Now.ToString();
					break;
				case "Y":
					theDateBeg=DateTime.Now.AddYears(-1).ToString();
					theDateEnd=DateTime.Now.ToString();
					break;
				case "L":
					theDateBeg=DateBegToEnd1.Bdate.ToString();
					theDateEnd=DateBegToEnd1.Edate.ToString();
					break;
				default:
					break;
			}
			
			string theFlag=ddlFlag.SelectedItem.Value;
			
			DataView theData=InventorySystem.AllMaterielOT(theCode,theLineId,theCustomId,theDateBeg,theDateEnd,theFlag).DefaultView;
			Evmero.Syvitor.Framework.Common.ReSet(grid,theData);
			grid.DataSource=theData;
			grid.DataBind();
		}
		#endregion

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
			// Clearing the selection before sorting stops a selected index from pointing at a
			// different row once the rows are reordered.
			grid.SelectedIndex=-1;
			Evmero.Syvitor.Framework.Common.SortGrid(grid,e.SortExpression);

			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is stored before the rebind so that BindGrid shows that page.
			grid.CurrentPageIndex=e.NewPageIndex;
			BindGrid();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}


		/// <summary>
		/// Cells 1, 2 and 4 are replaced in place, so the grid's column order must match these
		/// indexes. The raw flag is read and tested for "C" to colour the row red before the cell
		/// text becomes the flag name.
		/// </summary>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				e.Item.Cells[1].Text=LineSystem.GetLineCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[2].Text=CustomSystem.GetCustomCodeName(e.Item.Cells[2].Text.Trim());
				
				string theFlag=e.Item.Cells[4].Text.Trim();
				if(theFlag=="C")
					e.Item.ForeColor=System.Drawing.Color.Red; 
				e.Item.Cells[4].Text=InventorySystem.GetOTFlagName(theFlag);
			}
		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The date range control is visible only for "L", the one case in which BindGrid reads
			// Bdate and Edate.
			if(txtLastUpdate.SelectedItem.Value=="L")
			{
				DateBegToEnd1.Visible=true;
			}
			else
			{
				DateBegToEnd1.Visible=false;
			}
		}
	}
}
