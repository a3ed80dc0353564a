/*
 * Lists return tickets in a pageable, sortable grid filtered by code, line, time window and
 * status, and lets the user add, edit or delete them. BindGrid reads all the filter controls,
 * turns the time choice into start and end date strings and rebinds the grid. Search, sort, paging
 * and delete all end by calling it. A single row is deleted only while its flag is "N", and bulk
 * delete sends the keys of the current page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PersistenceLayer;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// 退领单
	/// </summary>
	public class ReturnTicketWeb : Evmero.Syvitor.Web.BasePage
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
		protected Evmero.Syvitor.Web.DateBegToEnd DateBegToEnd1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal principal = this.CurrentUser();
			// Every request, postbacks included, passes the permission check for code "206".
			this.CheckPermissionPage(principal.Id, "", "206");

			this.ResponseWriteDeleteScript();

			this.lblMessage.Visible = false;

			// The browser asks for confirmation before the delete-all postback; answering no
			// returns false and cancels it.
			this.btnDelAll.Attributes.Add("onClick", "javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");

			if (!Page.IsPostBack)
			{
				// The page size comes from the application-wide "PageSize" value, which must parse
				// as an int.
				this.grid.PageSize = int.Parse(Application["PageSize"].ToString());

				DataTable dt=LineSystem.AllLine("Y");
				// The extra first item "所有" has an empty value, which BindGrid passes on as the
				// line filter.
				Common.BindDrop(this.ddlLineId,dt,"Code","Id","所有","");

				BindGrid();
			}
		}
		/// <summary>
		/// 绑定表格
		/// </summary>
		private void BindGrid()
		{
			string code=this.txtCode.Text.Trim();
			string lineid=this.ddlLineId.SelectedItem.Value;
			string datestart="";
			string dateend="";
			// An unlisted value leaves both dates empty. "T" uses short dates from today to
			// tomorrow, covering the whole calendar day. "W", "M" and "Y" run from now minus 7
			// days, a month or a year up to now, keeping the time of day. "L" takes the range from
			// DateBegToEnd1.
			switch(this.txtLastUpdate.SelectedItem.Value)
			{
				case "T":
					datestart=System.DateTime.Now.ToShortDateString();
					dateend=System.DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W":
					datestart=System.DateTime.Now.AddDays(-7).ToString();
					dateend=System.DateTime.Now.ToString();
					break;
				case "M":
					datestart=System.DateTime.Now.AddMonths(-1).ToString();
					dateend=System.DateTime.Now.ToString();
					break;
				case "Y":
					datestart=System.DateTime.Now.AddYears(-1).ToString();
					dateend=System.DateTime.Now.ToString();
					break;
				case "L":
					datestart=this.DateBegToEnd1.Bdate.ToString();
					dateend=this.DateBegToEnd1.Edate.ToString();
					break;
			}
			string flag=this.ddlFlag.SelectedItem.Value;

			DataView dv=InventorySystem.AllReturnTicket(code,lineid,datestart,dateend,flag).DefaultView;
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
			// Clearing the selection before re-sorting stops the highlighted row index from
			// landing on a different record once the rows reorder.
			this.grid.SelectedIndex=-1;
			Common.SortGrid(this.grid,e.SortExpression);
			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex=e.NewPageIndex;
			BindGrid();
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex=e.Item.ItemIndex;
			// DataKeys holds each row's Id; an empty key does nothing.
			string id=this.grid.DataKeys[e.Item.ItemIndex].ToString();

			if(id!="")
			{
				Response.Redirect("ReturnTicketAdd2.aspx?RTID="+id);
				Response.End();
			}
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=this.grid.DataKeys[e.Item.ItemIndex].ToString();

			if(id!="")
			{
				ReturnTicket rt=new ReturnTicket();
				rt.Id=id;
				rt.Retrieve();
				// Only a ticket with flag "N" may be deleted; any other flag shows a message and
				// nothing is deleted.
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
		/// 执行记录的删除
		/// </summary>
		/// <param name="id"></param>
		public void DeleteRecord(string id)
		{
			try
			{
				InventorySystem.DeleteReturnTicket(id);
			}
			catch(Evmero.Syvitor.Framework.LeaseException RecordException)
			{
				// CompareException is reported as the record no longer existing; other
				// LeaseExceptions are rethrown and the success message is skipped.
				if(RecordException.ErrorType==LeaseExceptionType.CompareException)
				{
					this.lblMessage.Text="失败：删除记录遇到错误,记录已经不存在";
					this.lblMessage.Visible=true;
					return;
				}
				else
				{
					throw(RecordException);
				}
			}
			lblMessage.Text = "成功：删除记录成功";
			this.lblMessage.Visible=true;
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item ||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				//显示线体名称
				e.Item.Cells[2].Text=LineSystem.GetLineCode(e.Item.Cells[2].Text.Trim());
				//显示退领单状态
				string flag=e.Item.Cells[5].Text.Trim();
				// Flag "Y" colours the row red and keeps cell 4; any other flag blanks cell 4.
				if(flag=="Y")
				{
					e.Item.ForeColor=Color.Red;
				}
				else
				{
					e.Item.Cells[4].Text="";
				}
				
				e.Item.Cells[5].Text=InventorySystem.GetReturnTicketFlagName(flag);
			}
		}
		/// <summary>
		/// 新增退领单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
            Response.Redirect("ReturnTicketAdd1.aspx");
			Response.End();
		}

		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			// Only rows on the current page are collected, since grid.Items and DataKeys cover
			// just the page being shown.
			int count=this.grid.Items.Count;
			string[] Id=new string[count];
			for(int i=0;i<count;i++)
			{
				Id[i]=this.grid.DataKeys[i].ToString();
			}

			//删除
			bool deleted=InventorySystem.DeleteAllReturnTicket(Id);//已经开始入库的退领单不删除
			// The grid is rebound before the message is set, so the rows that remain are shown
			// whether or not the delete succeeded.
			BindGrid();
			if(deleted)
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

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The custom date-range control is shown only for "L", the one choice for which
			// BindGrid reads it.
			if(this.txtLastUpdate.SelectedItem.Value=="L")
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
