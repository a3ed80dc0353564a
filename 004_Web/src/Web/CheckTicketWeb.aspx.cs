/*
 * Lists check tickets in a paged, sortable grid filtered by keyword, instruction number, product
 * number, state and a time window, and lets the user edit, add or delete them. Page_Load checks
 * page permission and binds the grid only on the first request; after that each search, sort or
 * page change calls BindGrid again, which turns the window choice into two bound strings and asks
 * ProductSystem.AllCheckTicket for rows. grid_ItemDataBound replaces id columns with codes and
 * colors rows by state. Single and page-wide deletion both reload each ticket and delete it only
 * while its Flag is "N", then rebind.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	using Evmero.Syvitor.Framework;
    using System.Security.Cryptography;

	/// <summary>
	/// CheckTicketWeb 的摘要说明。
	/// </summary>
	public class CheckTicketWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCode;
		/// <summary>
		/// Despite the TextBox-style name this is a drop-down whose selected value ("T", "W", "M",
		/// "Y" or "L") picks the time window used by BindGrid.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnDelAll;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.TextBox txtIId;
        protected System.Web.UI.WebControls.TextBox txtPCode;
        protected System.Web.UI.WebControls.Label Label2;
        /// <summary>
        /// Start and end date picker, read by BindGrid only when the window choice is "L";
        /// txtLastUpdate_SelectedIndexChanged shows or hides it.
        /// </summary>
        protected Evmero.Syvitor.Web.DateBegToEnd DateBegToEnd1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            #region ***固定写法***
            Principal principal = CurrentUser();
            this.CheckPermissionPage(principal.Id, "", "601");
            ResponseWriteDeleteScript();
            lblMessage.Visible = false;
            // The browser confirm box runs before the postback, so returning false cancels
            // btnDelAll_Click entirely.
            this.btnDelAll.Attributes.Add("onClick", "javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");
            #endregion
			if(!this.Page.IsPostBack)
			{
				// Application["PageSize"] must hold an integer string; a missing entry or
				// non-numeric text makes this line throw before the first bind.
				this.grid.PageSize = int.Parse(Application["PageSize"].ToString());
				BindGrid();		
			}
		}
	
		#region BindTypeGrid
		/// <summary>
		/// Builds the lower and upper time bounds from the window choice, reads the other filters
		/// from the text boxes and the state drop-down, and binds the result to the grid; every
		/// handler that changes what the grid shows ends by calling this.
		/// </summary>
		private void BindGrid()
		{
            DateTime myDt = DateTime.Now;
            string lastupdate1 = "";
            string lastupdate2 = "";
            // If the selected value matches no case, both bounds stay empty strings and are passed
            // on unchanged.
            switch (txtLastUpdate.SelectedItem.Value)
            {
                case "T":
                    {
                        myDt = DateTime.Now;
                        // "T" uses date-only strings from today to tomorrow, so the window covers
                        // the whole current calendar day; the other cases keep full timestamps.
                        lastupdate1 = myDt.ToShortDateString();
                        myDt = DateTime.Now;
                        myDt = myDt.AddDays(1);
                        lastupdate2 = myDt.ToShortDateString();
                        break;
                    }
                case "W":
                    {
                        myDt = DateTime.Now;
                        // For "W" the window runs from exactly seven days before now up to now,
                        // time of day included; "M" and "Y" follow the same pattern with one month
                        // and one year.
                        myDt = myDt.AddDays(-7);
                        lastupdate1 = myDt.ToString();
                        myDt = DateTime.Now;
                        lastupdate2 = myDt.ToString();
                        break;
                    }
                case "M":
                    {
                        myDt = DateTime.Now;
                        myDt = myDt.AddMonths(-1);
                        lastupdate1 = myDt.ToString();
                        myDt = DateTime.Now;
                        lastupdate2 = myDt.ToString();
                        break;
                    }
                case "Y":
                    {
                        myDt = DateTime.Now;
                        myDt = myDt.AddYears(-1);
                        lastupdate1 = myDt.ToString();
                        myDt = DateTime.Now;
                        lastupdate2 = myDt.ToString();
                        break;
                    }
                case "L":
                    {
                        // For "L" both bounds come from the date picker, whatever its visibility
                        // at that moment.
                        myDt = this.DateBegToEnd1.Bdate;
                        lastupdate1 = myDt.ToString();
                        myDt = this.DateBegToEnd1.Edate;
                        lastupdate2 = myDt.ToString();
                        break;
                    }
            }
			string state = ddlFlag.SelectedItem.Value;

            string keyWords = this.txtCode.Text.Trim();
            string instructionNo = this.txtIId.Text.Trim();
            string productNo = this.txtPCode.Text.Trim();
            DataView myView = ProductSystem.AllCheckTicket(keyWords, instructionNo, productNo, lastupdate1, lastupdate2, state).DefaultView;
			
			// Common.ReSet receives the same view that is bound next; the sort handler pairs it
			// with Common.SortGrid, and the existing comment there asks that their arguments stay
			// unchanged.
			Common.ReSet(this.grid,myView);
			this.grid.DataSource = myView;
			this.grid.DataBind();
		}
		#endregion
	
		#region 固定的Web 窗体设计器修改的代码和方法
		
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
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clearing the selection keeps a previously selected row index from pointing at a
			// different record once the order changes.
			this.grid.SelectedIndex = -1;			
			Common.SortGrid(this.grid,e.SortExpression);//用自定义的排序对象,请不要改动所有ReSet 和SortGrid带不同参数函数
			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only the page index is stored here; BindGrid reloads the rows, as the grid holds no
			// data source across postbacks.
			this.grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}

        
		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex = e.Item.ItemIndex;
			// DataKeys is indexed by the row's position on the current page, so the key belongs to
			// the clicked row only if the grid was not rebound in between.
			string b_Id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if(b_Id != "")
			{
				// The record id travels to the edit page in the query string; an empty key leaves
				// the user on this page with nothing done.
				Response.Redirect("CheckTicketMod.aspx?" + "Id=" + b_Id);
                Response.End();
			}
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string b_Id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if(b_Id != "")
			{
                CheckTicket ct = new CheckTicket();
                ct.Id = b_Id;
                // The ticket is reloaded from storage rather than trusted from the grid, so the
                // Flag check uses its current state.
                ct.Retrieve();
                // Only tickets whose Flag is "N" may be deleted; any other state shows the failure
                // message and leaves the grid as it was.
                if (ct.Flag != "N")
                {
                    lblMessage.Text = "失败：此送检单已经检验或入库,无法再进行删除";
                    lblMessage.Visible = true;
                    return;
                }
                this.DeleteRecord(ct);
				BindGrid();
			}
		}

        /// <summary>
        /// 删除现录
        /// </summary>
        public void DeleteRecord(CheckTicket ct)
        {
            try
            {
                ct.Delete();
            }
            catch (LeaseException e)
            {
                if (e.ErrorType == LeaseExceptionType.CompareException)
                {
                    lblMessage.Text = "失败：删除记录遇到错误,记录已经不存在";
                    lblMessage.Visible = true;
                    return;
                }
                else
                {
                    throw e;
                }
            }
            // Reached only when Delete returned without throwing.
            lblMessage.Text = "成功：删除记录成功";
            lblMessage.Visible = true;
        }

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows are skipped; only data rows hold ticket values.
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
                // Cells 3 and 4 arrive holding an instruction id and an order id, which are
                // swapped for their display codes.
                e.Item.Cells[3].Text = InstructionSystem.GetInstructionCode(e.Item.Cells[3].Text.Trim());
                e.Item.Cells[4].Text = OrderTicketSystem.GetOrderCode(e.Item.Cells[4].Text.Trim());

				// The raw state code must be read before cell 6 is overwritten with its display
				// name at the end of this block.
				string myState = e.Item.Cells[6].Text.Trim();
                if (myState == "C")
				{
                    e.Item.ForeColor = Color.Red;
                    // For state "C" cells 8 and 7 get fixed texts saying the ticket is stored and
                    // checked; state "Y" only changes the color, and every other state puts a
                    // "check first" prompt into cell 8.
                    e.Item.Cells[8].Text = "已入库";
                    e.Item.Cells[7].Text = "已检";
                }
                else if (myState == "Y")
                {
                    e.Item.ForeColor = Color.Chocolate;

                }
                else
                {
                    e.Item.Cells[8].Text = "请先检验";
                }
                e.Item.Cells[6].Text = ProductSystem.GetCheckTicketFlagName(myState);//状态显示

			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("CheckTicketAdd.aspx");
			Response.End();
		}
		
		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			//批量删除
			int myNums = this.grid.Items.Count;//本页记录数
			string[] key = new string[myNums];//声明一个字符串数组	
			// All keys are copied first, because the loop below deletes records while the grid
			// still shows them.
			for(int i=0;i<myNums;i++)
			{
				key[i] = this.grid.DataKeys[i].ToString();
			}
			
			// Stays true only if every ticket on the page had Flag "N"; for example, with ten rows
			// of which three are in another state, seven are deleted and the failure message is
			// shown.
			bool delResult = true;//批量删除,已经检验或入库的送检单不删除
			for(int i=0;i<myNums;i++)
			{
				CheckTicket ct = new CheckTicket();
				ct.Id = key[i];
				ct.Retrieve();
				if(ct.Flag == "N")
					ct.Delete();
				else
					delResult = false;
			}
			// The grid is rebound before the message is set so the remaining tickets appear
			// together with the result.
			BindGrid();
			if(delResult)
			{
				lblMessage.Text = "成功：本页所有记录删除成功";
				lblMessage.Visible = true;
			}
			else//删除失败
			{
				lblMessage.Text = "失败：本页批量删除失败";
				lblMessage.Visible = true;
			}
		}

        private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only toggles the date picker's visibility; the grid is not rebound until the user
            // searches, sorts or pages.
            if (txtLastUpdate.SelectedItem.Value == "L")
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
