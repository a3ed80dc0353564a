/*
 * Lists receive tickets filtered by code, order id, date window and flag, with sorting, paging,
 * editing and deletion. Each handler that changes the filter, page, sort or data ends by calling
 * BindGrid, which queries InventorySystem again with the current filter values. Editing redirects
 * to MaterielRTMod.aspx with the ticket id. Deletion, whether of one row or the whole page, goes
 * ahead only for tickets whose Flag is "N". Each data row is completed in grid_ItemDataBound with
 * the order code, the customer, planned and received quantities, and a mark for fully received
 * tickets.
 */
using System;




using System.Data;

using System.Drawing;

using System.Web;

using System.Web.SessionState;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;



using Evmero.Syvitor.Framework;

using PersistenceLayer;

using Evmero.Syvitor.BusinessRules;

using Evmero.Syvitor.BusinessFacade;



namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// MaterielRTWeb 的摘要说明。
	/// </summary>
	public class MaterielRTWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnDelAll;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.TextBox txtOrderHeadId;
		protected DateBegToEnd DateBegToEnd1;
		private void Page_Load(object sender, System.EventArgs e)
		{

			Principal CurUser = this.CurrentUser();
			this.CheckPermissionPage(CurUser.Id,"","203");
			this.ResponseWriteDeleteScript();
			lblMessage.Visible = false;
			// The client confirm returns false on cancel, which stops the postback for the
			// delete-all button.
			btnDelAll.Attributes.Add("onClick","javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");	
			if (!this.Page.IsPostBack)
			{
				// Page size comes from the application setting and is set only on first load.
				grid.PageSize = int.Parse(Application["PageSize"].ToString());
				this.BindGrid();
			
			}
		}
		/// <summary>
		/// 绑定Grid
		/// </summary>
		private void BindGrid()
		{
			string code = txtCode.Text.Trim();
			string ohid = txtOrderHeadId.Text.Trim();
			string BegDate =  "";
			string EndDate = "";
			// The date window follows the dropdown value. "T" runs from today to tomorrow; "W",
			// "M" and "Y" end now and start a week, month or year back; "L" takes its dates from
			// the range control. Any other value leaves both dates empty.
			switch(txtLastUpdate.SelectedItem.Value)
			{
				case "T" :
					BegDate = DateTime.Now.ToShortDateString();
					EndDate = DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W" :					
					BegDate  = DateTime.Now.AddDays(-7).ToString();
					EndDate = DateTime.Now.ToString();
					break;
				case "M" :					
					BegDate = DateTime.Now.AddMonths(-1).ToString();
					EndDate = DateTime.Now.ToString();
					break;
				case "Y" :					
					BegDate = DateTime.Now.AddYears(-1).ToString();
					EndDate = DateTime.Now.ToString();
					break;
				case "L" :	
					BegDate = DateBegToEnd1.Bdate.ToString();
					EndDate = DateBegToEnd1.Edate.ToString();
					break;
			}
			string flag = ddlFlag.SelectedItem.Value;
			DataView dv = InventorySystem.AllMaterielRT(code,ohid,BegDate,EndDate,flag).DefaultView;
			Framework.Common.ReSet(grid,dv);
			grid.DataSource = dv;
			grid.DataBind();
		}

		#region "Web Form 设计器生成的代码"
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
			// Clears the selection before resorting, since the selected index would point at a
			// different ticket once the order changes.
			grid.SelectedIndex = -1;
			Framework.Common.SortGrid(grid,e.SortExpression);
			this.BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex = e.NewPageIndex;
			this.BindGrid();
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
			grid.SelectedIndex = e.Item.ItemIndex;
			string id = grid.DataKeys[e.Item.ItemIndex].ToString();
			// An empty key is ignored and no redirect occurs.
			if (id != "")
			{
				// The id travels as rtid, which MaterielRTMod's Page_Load reads into ViewState.
				Response.Redirect("MaterielRTMod.aspx?rtid="+id);
				Response.End();
			}

		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id = grid.DataKeys[e.Item.ItemIndex].ToString();
			if (id != "")
			{
				ReceiveTicket rt = new ReceiveTicket();
				rt.Id = id;
				rt.Retrieve();
				// Any flag other than "N" means receiving has started, so the ticket is kept.
				if(rt.Flag!="N")
				{
					lblMessage.Text = "失败："+"此入库单已经开始入库,无法再进行删除";
					lblMessage.Visible = true;
					return;
				}
				this.DeleteRecord(id);

				this.BindGrid();

			}
		}
		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="id"></param>
		public void DeleteRecord(string id)
		{
			  try
			  {
				 InventorySystem.DeleteReceiveTicket(id);
	
			  }
			  catch (LeaseException exc)
			  {
				  // A CompareException is reported as the record already being gone; every other
				  // lease error is rethrown.
				  if(exc.ErrorType == LeaseExceptionType.CompareException)
				  {
					  lblMessage.Text = "失败："+"删除记录遇到错误,记录已经不存在";
					  lblMessage.Visible = true;	
					  return;
				  }
				  else
				  {
					  throw exc;
				  }				
			  }
			  lblMessage.Text = "成功："+"删除记录成功";
			  lblMessage.Visible = true;			
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Both start values are overwritten by GetRTQuantity for data rows and go unused for
			// other row types.
			string inqty = "0";
			string actqty = "0";
			if((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
					//绑定订单单号
					e.Item.Cells[3].Text = OrderTicketSystem.GetOrderCode(e.Item.Cells[3].Text.Trim());
					//绑定客户名称
					e.Item.Cells[4].Text = CustomSystem.GetCustomCodeName(e.Item.Cells[4].Text.Trim());
				
					// Planned and received quantities arrive as strings and are parsed for the
					// comparison. For example, 10 received of 10 planned, or 12 of 10, turns the
					// row red and marks it fully received.
					InventorySystem.GetRTQuantity(grid.DataKeys[e.Item.ItemIndex].ToString(),out inqty,out actqty);
					e.Item.Cells[6].Text = inqty;
					e.Item.Cells[7].Text = actqty;
					if(double.Parse(actqty)>=double.Parse(inqty))
					{
						e.Item.ForeColor = Color.Red;
						e.Item.Cells[8].Text = "已全入";
					}
				
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{

			Response.Redirect("InventoryAdd.aspx");
			Response.End();
		}

		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			// Only rows on the current page are deleted, using keys collected before any delete
			// runs.
			int count = grid.Items.Count;
			string[] ids = new string[count];

			for(int i=0;i<count;i++)
			{
				ids[i] = grid.DataKeys[i].ToString();
			}

			bool delResult = true;//已经开始入库的入库单不删除
			for(int i=0;i<count;i++)
			{
				ReceiveTicket rt = new ReceiveTicket();
				rt.Id = ids[i];
				rt.Retrieve();
				if(rt.Flag=="N")
					InventorySystem.DeleteReceiveTicket(ids[i]);
				else
					delResult = false;
			}
			this.BindGrid();
			// A single kept ticket makes the whole batch report failure, even though other tickets
			// on the page were deleted.
			if ( delResult )
			{
				lblMessage.Text = "成功："+"本页所有记录删除成功";
				lblMessage.Visible = true;			
			}
			else		
			{
				lblMessage.Text = "失败："+"本页批量删除失败";
				lblMessage.Visible = true;			
			}
		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The range control is shown only for "L", the one choice for which BindGrid reads it.
			if(txtLastUpdate.SelectedItem.Value=="L")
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
