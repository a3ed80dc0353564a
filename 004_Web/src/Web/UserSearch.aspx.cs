/*
 * Lists users in a pageable, sortable grid filtered by id, name and two Y flags. Page_Load sets
 * the page size from Application state and binds once. The search, sort and page events all rebind
 * through BindGrid, which rereads the filter boxes each time, and rows whose fourth cell reads "Y"
 * are drawn in red.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// UserSearch 的摘要说明。
	/// </summary>
	public class UserSearch : Evmero.Syvitor.Web.BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.CheckBox chkIsSuper;
		protected System.Web.UI.WebControls.CheckBox chkFlag;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnList;
		protected System.Web.UI.WebControls.DataGrid grid;
		#region 页面事件

		private void Page_Load(object sender, System.EventArgs e)
		{
            Principal oPrincipal = CurrentUser();
            CheckPermissionPage(oPrincipal.Id, "", "303");
			this.ResponseWriteDeleteScript();			
			this.lblMessage.Visible				=false;
			// Opens UserDetail.aspx in a new browser window; return false stops the button from
			// posting back.
			this.btnList.Attributes.Add("onClick", "javascript:window.open('UserDetail.aspx','_blank');return false;"); 
			if (!Page.IsPostBack)
			{
				// Application["PageSize"] must hold an integer string, or int.Parse throws.
				grid.PageSize = int.Parse(Application["PageSize"].ToString());
				this.BindGrid();
			}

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
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 绑定数据

		private void BindGrid()
		{
			string strUserID		=this.txtId.Text.Trim();	
			string strUserName		=this.txtName.Text.Trim();		
			// An unchecked box sends "" instead of "Y"; for example, only chkIsSuper ticked gives
			// "Y" and "".
			string strIsSuper = "";
			if(this.chkIsSuper.Checked)
			{
				strIsSuper = "Y";
			}
			string strFlag			="";	
			if(this.chkFlag.Checked)
			{
				strFlag				="Y";
			}
            DataView dv = LoginSystem.AllUser(strUserID, strUserName, strIsSuper, strFlag).DefaultView;
			Evmero.Syvitor.Framework.Common.ReSet(grid, dv);
			grid.DataSource = dv;
			grid.DataBind();
		}

		#endregion

		#region 实现排序 

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			grid.SelectedIndex	=-1;
			Framework.Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}

		#endregion 

		#region 换页事件

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindGrid rereads the text boxes, so a page change filters by their current contents,
			// not by those of the last search.
			grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}
		#endregion 

		#region 按钮事件

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.BindGrid();
		}

		#endregion 		
		#region 行颜色标记

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows are tested, so header and footer rows keep their colour.
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				// Cells[3] is the fourth column of the grid.
				if(e.Item.Cells[3].Text.Trim()=="Y")
				{
					e.Item.ForeColor	=System.Drawing.Color.Red;
				}
			}
		}
		#endregion 
	}
}
