/*
 * Lists order tickets filtered by code, BOM id, a last-update period and a flag, and reads all
 * filters again on every BindGrid call. Paging, sorting, search and deletes all end by calling
 * BindGrid. Edit and add redirect to other pages. Single and whole-page deletes skip orders whose
 * Flag is "Y" or that have instructions.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		指令票页面
	/// </summary>
	public class OrderTicketWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.DropDownList ddlOrderTicketFlag;
		protected System.Web.UI.WebControls.TextBox txtBOMId;
		protected System.Web.UI.WebControls.DataGrid grid;		
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnDelAll;
		protected DateBegToEnd DateBegToEnd1;

		/// <summary>
		/// On first load the flag filter is set to "N". The page size comes from
		/// Application["PageSize"], which must hold an integer string or int.Parse throws.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{		
			Evmero.Syvitor.Framework.Principal u = this.CurrentUser();
			this.CheckPermissionPage(u.Id,"","201");
			this.ResponseWriteDeleteScript();
			this.lblMessage.Visible=false;
			this.btnDelAll.Attributes.Add("onClick","javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");	
			//在此处放置初始化页面的用户代码
			if (!this.Page.IsPostBack) 
			{				
				
				Evmero.Syvitor.Framework.Common.SelectFlg(this.ddlOrderTicketFlag,"N") ;	
				grid.PageSize = int.Parse(this.Application["PageSize"].ToString());

				this.BindGrid();
			}
		}
				
		/// <summary>
		/// "T" gives today to tomorrow as short dates. "W", "M" and "Y" go from now minus 7 days,
		/// one month or one year up to now, as full timestamps, so 10:30 now and "W" starts 10:30
		/// seven days earlier. "L" takes the bounds from DateBegToEnd1. Any other value leaves both
		/// bounds empty.
		/// </summary>
		private void BindGrid()
		{		
			string code = this.txtCode.Text.Trim();
			string bomCode =this.txtBOMId.Text.Trim();
			string Beg="";
			string End="";
			switch (this.txtLastUpdate.SelectedItem.Value)
			{
				case "T":
					Beg = System.DateTime.Now.ToShortDateString();
					End = System.DateTime.Now.AddDays(1).ToShortDateString() ;					
					break;
				case "W":
						Beg = System.DateTime.Now.AddDays(-7).ToString();
						End = System.DateTime.Now.ToString();						
					break;
				case "M":
					Beg = System.DateTime.Now.AddMonths(-1).ToString();
					End = System.DateTime.Now.ToString();
					break;
				case "Y":
						Beg = System.DateTime.Now.AddYears(-1).ToString();
						End = System.DateTime.Now.ToString();					
					break;
				case "L":												
						Beg = this.DateBegToEnd1.Bdate.ToString();
						End = this.DateBegToEnd1.Edate.ToString();					
					break;
			}
			string Flag = this.ddlOrderTicketFlag.SelectedItem.Value;			
			DataView dv = Evmero.Syvitor.BusinessFacade.OrderTicketSystem.AllOrderTicket(code,bomCode,Beg,End,Flag).DefaultView;			
			Evmero.Syvitor.Framework.Common.ReSet(grid,dv);
			grid.DataSource = dv;
			grid.DataBind();
		}

		#region Web Form Designer generated code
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

		/// <summary>
		/// Clears the row selection before sorting so no stale row stays highlighted.
		/// </summary>
		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			this.grid.SelectedIndex=-1;	
			Evmero.Syvitor.Framework.Common.SortGrid(grid,e.SortExpression);	
			this.BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.grid.CurrentPageIndex = e.NewPageIndex;		
			this.BindGrid();
		}
		
		/// <summary>
		/// Redirects to the edit page with the row's data key; Response.End stops the rest of the
		/// request.
		/// </summary>
		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{			
			grid.SelectedIndex=e.Item.ItemIndex;		
			string Id = grid.DataKeys[e.Item.ItemIndex].ToString();	
			if (Id !="")
			{
				Response.Redirect("OrderTicketMod1.aspx?id="+Id);
				Response.End();
			}
		}
			
		/// <summary>
		/// Rebinds after the attempt so the grid and the message both reflect the result.
		/// </summary>
		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			grid.SelectedIndex=e.Item.ItemIndex;		
			string Code = grid.DataKeys[e.Item.ItemIndex].ToString();	
			if (Code !="")
			{
				Evmero.Syvitor.BusinessRules.OrderHead o = new Evmero.Syvitor.BusinessRules.OrderHead();
				o.Id =Code;
				this.DeleteRecord(o);
				this.BindGrid();
			}
		}
		/// <summary>
		/// Retrieve is needed first so Flag holds the stored value. The checks run in order:
		/// finished order, then existing instructions, then deletion.
		/// </summary>
		public void DeleteRecord(Evmero.Syvitor.BusinessRules.OrderHead oh)
		{
			oh.Retrieve();
			if (oh.Flag=="Y")
			{
				lblMessage.Text="失败：此定单已经完成,不能进行删除";
				this.lblMessage.Visible=true;
				return;
			}
			if (Evmero.Syvitor.BusinessFacade.OrderTicketSystem.OrderTicketHasInstruction(oh.Id))
			{
				lblMessage.Text="失败：此定单已经下了指令,请先删除相应的指令";
				this.lblMessage.Visible=true;
				return;
			}
			try
			{
				Evmero.Syvitor.BusinessFacade.OrderTicketSystem.DeleteOrderTicket(oh.Id);
			}
			catch(Evmero.Syvitor.Framework.LeaseException th)
			{
				if (th.ErrorType == Evmero.Syvitor.Framework.LeaseExceptionType.CompareException )
				{
					lblMessage.Text = "失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible = true;
					return;
				}
				else
					throw th;
			}
			this.lblMessage.Text="成功：删除记录成功";
			lblMessage.Visible =true;
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{			
			this.BindGrid();
		}

		/// <summary>
		/// Quantities default to "0" when the key is empty. Cell 7's "Y" check must run before that
		/// cell is replaced by its flag name, or the red colouring would never match.
		/// </summary>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			string TotalQuantity="0";
			string UnSendQuantity="0";
			if ((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType == ListItemType.AlternatingItem))
			{   
				string Code = grid.DataKeys[e.Item.ItemIndex].ToString();					
				if (Code !="")
				{
					Evmero.Syvitor.BusinessFacade.OrderTicketSystem.GetProductQuantity(Code,out TotalQuantity,out UnSendQuantity);
				}
				e.Item.Cells[5].Text = TotalQuantity;
				e.Item.Cells[6].Text = UnSendQuantity;
				e.Item.Cells[3].Text = Evmero.Syvitor.BusinessFacade.CustomSystem.GetCustomCodeName(e.Item.Cells[3].Text.Trim());
				if (e.Item.Cells[7].Text.Trim() == "Y")
				{
					e.Item.ForeColor = System.Drawing.Color.Red;
				}					
				e.Item.Cells[7].Text =Evmero.Syvitor.BusinessFacade.OrderTicketSystem.GetFlagName(e.Item.Cells[7].Text.Trim());
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("OrderTicketAdd1.aspx");
			Response.End();
		}
		/// <summary>
		/// Only the keys of rows on the current page are collected. Any skipped order sets
		/// delResult to false, so the failure message appears even though the other rows were
		/// deleted.
		/// </summary>
		private void btnDelAll_Click(object sender, System.EventArgs e)
		{			
			int count = grid.Items.Count;
			string[] Id = new string[count];						
			for (int i=0;i<count;i++)
			{
				Id[i] =grid.DataKeys[i].ToString();
			}
			bool delResult = true;//已经完成或已经下了指令的定单不删除
			for (int i=0;i<count;i++)
			{
				Evmero.Syvitor.BusinessRules.OrderHead oh = new Evmero.Syvitor.BusinessRules.OrderHead();
				oh.Id = Id[i];
				oh.Retrieve();
				if (oh.Flag!="Y" && !Evmero.Syvitor.BusinessFacade.OrderTicketSystem.OrderTicketHasInstruction(oh.Id))
					Evmero.Syvitor.BusinessFacade.OrderTicketSystem.DeleteOrderTicket(oh.Id);
				else
					delResult = false;
			}
			this.BindGrid();
			if (delResult)
			{		
				lblMessage.Text="成功：本页所有记录删除成功";
				lblMessage.Visible =true;				
			}
			else
			{
				lblMessage.Text="失败：本页批量删除失败";
				lblMessage.Visible =true;			
			}
		}

		/// <summary>
		/// The custom date range control is shown only for the "L" choice, which BindGrid reads
		/// from DateBegToEnd1.
		/// </summary>
		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.txtLastUpdate.SelectedItem.Value=="L")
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
