/*
 * Lists over-take documents in a paged, sortable grid filtered by code, line, customer, date range
 * and flag, and lets the user open one for editing, add a new one, or delete one record or a whole
 * page of records. It follows the stock-out listing but differs in three ways. It checks a
 * different permission code, and its edit command opens OverTakeAdd2.aspx with an OTID parameter.
 * It also reads line, customer and flag from grid columns one place further right. BindGrid is the
 * only place the grid is queried and bound, and every filter, sort, page and delete handler
 * updates state and then calls it.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	using PersistenceLayer;

	/// <summary>
	///		MaterielOTWeb 的摘要说明。
	/// </summary>
	public class MaterielOTWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label  lblTitle;
		protected System.Web.UI.WebControls.Label  Label1;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.Button  btnSearch;
		protected System.Web.UI.WebControls.Label  lblMessage;
		protected System.Web.UI.WebControls.TextBox  txtCode;
		protected System.Web.UI.WebControls.DropDownList  ddlFlag;
		protected System.Web.UI.WebControls.Button  btnAdd;
		protected System.Web.UI.WebControls.Button  btnDelAll;
		protected System.Web.UI.WebControls.DataGrid  grid;		
		protected System.Web.UI.WebControls.DropDownList ddlLineId;
		protected System.Web.UI.WebControls.DropDownList ddlCustomId;
		protected Evmero.Syvitor.Web.DateBegToEnd DateBegToEnd1;
	
		/// <summary>
		/// Runs on every request, so the permission check always comes before any handler;
		/// lblMessage is reset to hidden so old messages don't carry over.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal principal=CurrentUser();
			CheckPermissionPage(principal.Id,"","205"); 			
			ResponseWriteDeleteScript();			
			lblMessage.Visible=false;
			// Cancelling the confirm returns false and suppresses the postback, so nothing is
			// deleted.
			btnDelAll.Attributes.Add("onClick","javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");	
			
			if(!Page.IsPostBack)
			{								
				// Throws on first load if Application["PageSize"] is missing or not an integer.
				grid.PageSize=System.Int32.Parse(Application["PageSize"].ToString()) ;	
				
				//绑定生产线
				DataTable dtLine=Evmero.Syvitor.BusinessFacade.LineSystem.AllLine("Y");
				Common.BindDrop(ddlLineId,dtLine,"Code","Id","所有","");

				//绑定客户
				DataTable dt=Evmero.Syvitor.BusinessFacade.CustomSystem.AllCustom("Y");
				Common.BindDrop(ddlCustomId,dt,"Code","Id","所有","");

				// Must follow the two BindDrop calls, since BindGrid reads SelectedItem from both
				// lists.
				BindGrid();
			}													
		}
		/// <summary>
		/// Reads every filter control at call time, so the grid always reflects the filters
		/// currently on screen, not those of the last search.
		/// </summary>
		private void BindGrid()
		{			
			//定义变量		
			string thecode=txtCode.Text.Trim();
			string lineid=ddlLineId.SelectedItem.Value; 
			string customid=ddlCustomId.SelectedItem.Value;                                                            			

			string bdate="";
			string edate="";
			// T spans today's date to tomorrow's date with no time part; W, M and Y run from now
			// minus a week, month or year up to now; L uses DateBegToEnd1; any other value leaves
			// both bounds empty.
			switch(txtLastUpdate.SelectedItem.Value)
			{
				case "T"://今日
					bdate=DateTime.Now.ToShortDateString();
					edate=DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W"://最近一周
					bdate=DateTime.Now.AddDays(-7).ToString();
					edate=DateTime.Now.ToString();
					break;
				case "M"://最近一月				
					bdate=DateTime.Now.AddMonths(-1).ToString();
					edate=DateTime.Now.ToString();
					break;
				case "Y"://去年今天
					bdate=DateTime.Now.AddYears(-1).ToString();
					edate=DateTime.Now.ToString();
					break;
				case "L"://指定时间
					bdate=DateBegToEnd1.Bdate.ToString();
					edate=DateBegToEnd1.Edate.ToString();
					break;
			}
			string flag=ddlFlag.SelectedItem.Value;			
			
			DataView dv=BusinessFacade.InventorySystem.AllMaterielOT(thecode,lineid,customid,bdate,edate,flag).DefaultView;			
			
			Common.ReSet (grid , dv);
			grid.DataSource=dv ; 
			grid.DataBind() ;					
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
		///		设计器支持所需的方法 - 不要使用代码编辑器 
		///		修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.txtLastUpdate.SelectedIndexChanged +=new System.EventHandler(this.txtLastUpdate_SelectedIndexChanged);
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
			// Clears the selection so the highlighted index doesn't land on a different record
			// after resorting.
			grid.SelectedIndex =-1;
			Common.SortGrid(grid,e.SortExpression) ;
			this.BindGrid() ;
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// CurrentPageIndex must change before the rebind, or the old page would be bound
			// again.
			grid.CurrentPageIndex=e.NewPageIndex;
			this.BindGrid();
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// 取出所选行					
			grid.SelectedIndex=e.Item.ItemIndex;
			string id= grid.DataKeys[e.Item.ItemIndex].ToString();						
			if (id != "")
			{							
				// The document id goes to the edit page as OTID; an empty key leaves the user on
				// this page.
				Response.Redirect("OverTakeAdd2.aspx?OTID="+id);				
				Response.End() ;				
			}
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id= grid.DataKeys[e.Item.ItemIndex].ToString();
			
			// 取出所选行					
			if (id!="")
			{
				//取出至
				OverTake ot=new OverTake();
				ot.Id=id;
				ot.Retrieve();
				// A flag other than N means stock-out has started, so the delete stops with a
				// failure message and no rebind.
				if(ot.Flag!="N")
				{
					lblMessage.Text="失败：此超领单已经开始出库,无法再进行删除";
					lblMessage.Visible=true;
					return;
				}

				// Rebinds after DeleteRecord whether it succeeded or found the record already
				// gone.
				DeleteRecord(id);				
				BindGrid();
			}
		}

		/// <summary>
		/// Turns a CompareException into a "record no longer exists" message; other LeaseExceptions
		/// reach the caller.
		/// </summary>
		public void DeleteRecord(string id)
		{
			// 删除此条记录
			try
			{
				InventorySystem.DeleteOverTake(id);
			}
			catch (LeaseException e)
			{
				if (e.ErrorType == LeaseExceptionType.CompareException)
				{
					lblMessage.Text="失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible=true;
					return;
				}
				else
				{
					throw (e);
				}
			}
			
			//提示成功
			lblMessage.Text="成功：删除记录成功";
			lblMessage.Visible=true;
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Data rows only; header, footer and pager rows keep their text.
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{			
				//绑定生产线名称
				e.Item.Cells[2].Text=Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(e.Item.Cells[2].Text.Trim());

				//绑定客户
				e.Item.Cells[3].Text=Evmero.Syvitor.BusinessFacade.CustomSystem.GetCustomCodeName(e.Item.Cells[3].Text.Trim());

				// The raw flag is read before cell 5 gets its display name; a C flag colours the
				// whole row red.
				string flag=e.Item.Cells[5].Text.Trim();
			  if(flag=="C")			  
					e.Item.ForeColor=Color.Red;
				
				//绑定单据状态
				e.Item.Cells[5].Text=InventorySystem.GetOTFlagName(flag);
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("OverTakeAdd1.aspx");	
			Response.End() ;
		}

		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			// 取出本页所有UserId
			int rowslength=grid.Items.Count;
			// One id per row on the current page, taken from DataKeys in row order.
			string [] Ids=new string[rowslength];
			for(int i=0;i<rowslength;i++)
				Ids[i]=grid.DataKeys[i].ToString();								

			// 删除本页的超领单,已经开始出库的不删除
			bool delResult=InventorySystem.DeleteAllOverTake(Ids);
			// Rebinding before setting the message keeps the grid in step with what
			// DeleteAllOverTake removed.
			BindGrid();
			if (delResult)
			{
				lblMessage.Text="成功：本页所有记录删除成功";
				lblMessage.Visible=true;			
			}
			else
			{
				lblMessage.Text="失败：本页批量删除失败";
				lblMessage.Visible=true;				
			}
		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// DateBegToEnd1 is shown only for L, the one choice BindGrid takes its dates from.
			if(txtLastUpdate.SelectedItem.Value=="L")
				DateBegToEnd1.Visible=true;
			else
				DateBegToEnd1.Visible=false;
		}
	}
}
