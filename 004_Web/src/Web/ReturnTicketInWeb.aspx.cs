/*
 * Lists return tickets with filters for code, line, time range and flag, and supports paging and
 * sorting. Every handler that changes the view calls BindGrid, which rebuilds the query from the
 * current filter controls. The page can open a ticket for receiving, delete one ticket that has
 * not started receiving, delete every ticket on the current page, or go to ReturnTicketAdd1 to
 * create a new one.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;	
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	public class ReturnTicketInWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.DropDownList ddlLineId;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnDelAll;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected DateBegToEnd DateBegToEnd1;

		private void Page_Load(object sender, System.EventArgs e)
		{	
			Principal p=CurrentUser();
			CheckPermissionPage(p.Id,"","208");
			ResponseWriteDeleteScript();

			this.lblMessage.Visible=false;	
			// Shows a browser confirmation before the batch delete posts back; cancelling stops
			// the postback.
			this.btnDelAll.Attributes.Add("onClick","javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");

			if(!Page.IsPostBack)
			{
				// The page size is read from application state on first load only.
				grid.PageSize=int.Parse( Application["PageSize"].ToString());

				System.Data.DataTable dt=LineSystem.AllLine("Y");
				Common.BindDrop(ddlLineId,dt,"Code","Id","所有","");

				BindGrid();
			}
			
		}

		/// <summary>
		/// Builds the date range from the time dropdown. "T" spans the start of today to the start
		/// of tomorrow, as short date strings. "W", "M" and "Y" run from one week, month or year
		/// ago up to now. "L" uses the custom range control. Any other value leaves both dates
		/// empty.
		/// </summary>
		private void BindGrid()
		{
			string code=this.txtCode.Text.Trim();
			string lineid=this.ddlLineId.SelectedItem.Value ;
			string bdate="",edate="";
			switch (this.txtLastUpdate.SelectedItem.Value)
			{
				case "T":
					bdate=DateTime.Now.ToShortDateString();
					edate=DateTime.Now.AddDays(1).ToShortDateString();

					break;
				case "W":
					bdate=DateTime.Now.AddDays(-7).ToString();
					edate=DateTime.Now.ToString();

					break;
				case "M":
					bdate=DateTime.Now.AddMonths(-1).ToString();
					edate=DateTime.Now.ToString();

					break;
				case "Y":
					bdate=DateTime.Now.AddYears(-1).ToString();
					edate=DateTime.Now.ToString();

					break;
				case "L":
					bdate=this.DateBegToEnd1.Bdate.ToString();
					edate=this.DateBegToEnd1.Edate.ToString();
					break;
				default :
					break;
			}
			string flag=this.ddlFlag.SelectedItem.Value;
			System.Data.DataView dv=InventorySystem.AllReturnTicket(code,lineid,bdate,edate,flag).DefaultView;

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
			
			// Clearing the selection keeps a stale highlighted row from carrying over into the
			// newly sorted order.
			grid.SelectedIndex=-1;
			Common.SortGrid(grid,e.SortExpression);
			BindGrid();

		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
			
		}

		/// <summary>
		/// Highlights the clicked row, then opens that ticket in ReturnTicketIn. Nothing happens if
		/// the key is empty.
		/// </summary>
		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
			this.grid.SelectedIndex=e.Item.ItemIndex;
			string id=grid.DataKeys[e.Item.ItemIndex].ToString();
			if(id!="")
			{
				Response.Redirect("ReturnTicketIn.aspx?ID="+id);
				Response.End();
			}
			
		}

		/// <summary>
		/// The ticket is reloaded so its current Flag is checked. Only tickets with Flag "N" may be
		/// deleted; any other flag shows a message and keeps the record.
		/// </summary>
		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
			string id=grid.DataKeys[e.Item.ItemIndex].ToString();
			if(id!="")
			{
                Evmero.Syvitor.BusinessRules.ReturnTicket rt=new Evmero.Syvitor.BusinessRules.ReturnTicket();
                rt.Id=id;
                rt.Retrieve();
                if(rt.Flag!="N")
                {
                    this.lblMessage.Text="失败：此退领单已经开始入库,无法再进行删除";
                    this.lblMessage.Visible=true;
                    return;
                }

                this.DeleteRecord(id);
				BindGrid();
			}
		}


		/// <summary>
		/// A LeaseException of type CompareException is reported as a record that no longer exists.
		/// Other LeaseException types are rethrown. The success message is shown only when no
		/// exception occurred.
		/// </summary>
		public void DeleteRecord(string id)
		{

			try
			{
				InventorySystem.DeleteReturnTicket(id);
			} 
			catch(LeaseException ex) 
			{
				if(ex.ErrorType==LeaseExceptionType.CompareException)
				{
					this.lblMessage.Text="失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible=true;
					return;
				}
				else
					throw ex;
			}
			this.lblMessage.Text="成功：删除记录成功";
			this.lblMessage.Visible=true;
			
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		/// <summary>
		/// Cell 1 changes from line id to line code. The raw flag must be read before cell 4 is
		/// overwritten with its display name. Rows flagged "Y" turn red and have cell 5 replaced;
		/// all other rows have cell 3 blanked.
		/// </summary>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
			if(e.Item.ItemType==ListItemType.AlternatingItem ||e.Item.ItemType==ListItemType.Item )
			{
                e.Item.Cells[1].Text=LineSystem.GetLineCode(e.Item.Cells[1].Text.Trim());

                string flag=e.Item.Cells[4].Text.Trim();
				if(flag=="Y")
				{
					e.Item.ForeColor=Color.Red;
                    e.Item.Cells[5].Text="已入库";
				}
				else
				{
					e.Item.Cells[3].Text="";
				}
				e.Item.Cells[4].Text=InventorySystem.GetReturnTicketFlagName(flag);
				
			}

		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("ReturnTicketAdd1.aspx");
			Response.End();
		}

		/// <summary>
		/// Only the current page's keys are collected, so other pages are untouched. The grid is
		/// rebound before the message is set, so the list reflects whatever was actually deleted.
		/// </summary>
		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			int rowsno=this.grid.Items.Count;
			string[] id=new string[rowsno];
			for(int i=0;i<rowsno;i++)
			{
				id[i]=this.grid.DataKeys[i].ToString();
			}
			bool delResult=InventorySystem.DeleteAllReturnTicket(id);//已经开始入库的退领单不删除
			BindGrid();
			if(delResult)
			{
				this.lblMessage.Text="成功：本页所有记录删除成功";
				this.lblMessage.Visible=true;
			}
			else
			{
				this.lblMessage.Text="失败：本页批量删除失败";
				this.lblMessage.Visible=true;				
			}
		}

		/// <summary>
		/// Only shows or hides the custom date range; the results change only on the next search or
		/// rebind.
		/// </summary>
		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.txtLastUpdate.SelectedItem.Value =="L")
			{
				this.DateBegToEnd1.Visible=true;
			}
			else
			{
				this.DateBegToEnd1.Visible=false;
			}
		}

	}
}
