/*
 * User administration grid. Every load checks permission "301" for the current user; on first load
 * it also sets the page size from Application["PageSize"] and binds the grid. BindGrid reads the
 * search boxes and checkboxes each time, so searching, sorting, paging and deleting all rebind
 * with the current filter. Edit and add go to UserModWeb.aspx. A single delete refuses the id
 * "admin" and reports a record that no longer exists. Bulk delete removes every key on the current
 * page.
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
	/// <summary>
	///		User 的摘要说明。
	/// </summary>
	public class UserWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnDelAll;
		protected System.Web.UI.WebControls.TextBox txtId, txtName;
		protected System.Web.UI.WebControls.CheckBox chkIsSuper,chkFlag;
		protected System.Web.UI.WebControls.Button btnList;
		protected System.Web.UI.WebControls.DataGrid grid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal principal=CurrentUser();
			this.CheckPermissionPage(principal.Id,"Y","301");
			this.ResponseWriteDeleteScript();
			this.lblMessage.Visible=false;
			
			//为按钮加载JScript
			this.btnDelAll.Attributes.Add("onClick", "javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");		
			this.btnList.Attributes.Add("onClick","javascript:window.open('UserDetail.aspx','_blank');return false;");
			
			if(!Page.IsPostBack)
			{
				// Bulk delete appears only when the user is super and the id is admin, compared
				// after trimming and ignoring case.
				if(principal.IsSuper=="Y"&&principal.Id.Trim().ToLower()=="admin")
					this.btnDelAll.Visible=true;
				else
					this.btnDelAll.Visible=false;
				// Int32.Parse throws if the PageSize application value is not an integer, and the
				// call fails if the value is missing.
				this.grid.PageSize=Int32.Parse(this.Application["PageSize"].ToString());
				this.BindGrid();
			}						
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindGrid()
		{	
			string iUserId=this.txtId.Text.Trim();
			string iUserName=this.txtName.Text.Trim();
			// An unchecked box passes an empty string rather than "N", so LoginSystem.AllUser
			// receives either "Y" or "".
			string iIsSuper="";
			if(this.chkIsSuper.Checked==true)
				iIsSuper="Y";
			string iEnable="";
			if(this.chkFlag.Checked==true)
				iEnable="Y";
			System.Data.DataView dv=LoginSystem.AllUser(iUserId,iUserName,iIsSuper,iEnable).DefaultView;
			Evmero.Syvitor.Framework.Common.ReSet(this.grid,dv);	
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
			this.btnSearch.Click+=new EventHandler(this.btnSearch_Click);
			this.btnAdd.Click+=new EventHandler(this.btnAdd_Click);
			this.btnDelAll.Click+=new EventHandler(this.btnDelAll_Click);
			this.grid.PageIndexChanged+=new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.EditCommand+=new DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.SortCommand+=new DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.DeleteCommand+=new DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.grid.ItemDataBound+=new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}		
		#endregion

		/// <summary>
		/// 点击表头时执行
		/// </summary>
		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The selection is an on-page position, so it is cleared before the rows are
			// reordered.
			this.grid.SelectedIndex=-1;
			Evmero.Syvitor.Framework.Common.SortGrid(this.grid,e.SortExpression);
			this.BindGrid();
		}

		/// <summary>
		/// 翻页事件
		/// </summary>
		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.grid.CurrentPageIndex=e.NewPageIndex;
			this.BindGrid();
		}

		/// <summary>
		/// 编辑事件
		/// </summary>
		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex=e.Item.ItemIndex;
			// DataKeys is indexed by the row's position on the current page, the same index used
			// for the selection.
			string id=this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if(id!="")
			{
				Response.Redirect("UserModWeb.aspx?id="+id);
				Response.End();
			}
		}

		/// <summary>
		/// 删除事件
		/// </summary>
		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex=e.Item.ItemIndex;
			// An empty key skips the delete and leaves the grid as it is.
			string id=this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if(id!="")
			{
				User obj=new User();
				obj.Id=id;
				DeleteRecord(obj);
				this.BindGrid();
			}
		}
		
		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="u">User对象</param>
		public void DeleteRecord(User u)
		{
			// The id "admin" is blocked here in any letter case and with surrounding spaces,
			// before LoginSystem is called.
			if(u.Id.Trim().ToLower()=="admin")
			{
				this.lblMessage.Text="失败：admin是系统保留管理员,无法删除";
				this.lblMessage.Visible=true;	
				return;
			}
			try
			{
				LoginSystem.DeleteUser(u);
			}
			catch(LeaseException lex)
			{
				// Only CompareException becomes a message; any other LeaseException is thrown
				// again.
				if(lex.ErrorType==LeaseExceptionType.CompareException)
				{
					this.lblMessage.Text="失败：删除记录遇到错误,记录已经不存在";
					this.lblMessage.Visible=true;	
					return;
				}
				else
					throw lex;
			}
			this.lblMessage.Text="成功：删除记录成功";
			this.lblMessage.Visible=true;					
		}

		/// <summary>
		/// 查询事件
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.BindGrid();
		}
		
		/// <summary>
		/// 设定行前景颜色
		/// </summary>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Cell 5 is the sixth column in markup order, e.g. a row whose sixth cell shows
				// "Y" is drawn in red; reordering the columns changes which value this tests.
				if(e.Item.Cells[5].Text.Trim()=="Y")
					e.Item.ForeColor=Color.Red;
			}
		}

		/// <summary>
		/// 增加记录
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UserModWeb.aspx");
			Response.End();
		}

		/// <summary>
		/// 批量删除事件
		/// </summary>
		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			// Only rows shown on the current page are collected, one DataKeys entry per item, e.g.
			// a page showing 10 of 35 users sends 10 ids.
			int numRow=grid.Items.Count;
			string[] strIds =new string[numRow];
			for(int i=0;i<numRow;i++)
			{
				strIds[i]=grid.DataKeys[i].ToString(); 
			}
			if(LoginSystem.DeleteAllUser(strIds))
			{
				this.lblMessage.Text="成功：本页所有记录删除成功";
				this.lblMessage.Visible=true;					
				// The grid is rebound only on success, so after a failure the rows still on screen
				// are shown unchanged.
				this.BindGrid();
			}
			else
			{
				this.lblMessage.Text="失败：本页批量删除失败";
				this.lblMessage.Visible=true;					
			}
		}
	}
}
