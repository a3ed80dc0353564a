/*
 * Lists BOMs with search, paging and sorting. Each row has edit and delete commands, and a bulk
 * delete removes every BOM on the current page. Add and edit redirect to BOMModWeb.aspx, with no
 * Id for a new BOM and with ?Id= for an existing one. Every delete path calls BOMSystem and then
 * rebinds the grid, so the list reflects the database.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	/// <summary>
	/// BOMWeb 的摘要说明。
	/// </summary>
	public class BOMWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnDelAll;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.TextBox txtBOMName;
		protected System.Web.UI.WebControls.DataGrid grid;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal p=CurrentUser();
			CheckPermissionPage(p.Id,"","110");
			ResponseWriteDeleteScript();
			lblMessage.Visible=false;
			// Bulk delete is shown only for users whose IsSuper is "Y". This is set on first load,
			// and the control keeps the setting across postbacks.
			this.btnDelAll.Attributes.Add("onClick","javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");
			
			if(!this.Page.IsPostBack) 
			{
				grid.PageSize=int.Parse(Application["PageSize"].ToString());

				if(p.IsSuper =="Y")
				{
					this.btnDelAll.Visible =true;
				}
				else
				{
					this.btnDelAll.Visible =false;
				}
				BindGrid();
			}
		}
		private void BindGrid()
		{
			string code=this.txtBOMCode.Text.Trim();
			string name=this.txtBOMName.Text.Trim();
			DataView dv=BOMSystem.AllBOM(code,name).DefaultView;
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
			this.grid.SelectedIndex=-1;
			Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex=e.Item.ItemIndex;
			// DataKeys at the item index gives that row's BOM id, which opens BOMModWeb in edit
			// mode.
			string id=this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if( id != "")
			{
				Response.Redirect("BOMModWeb.aspx?Id="+id);
				Response.End();
			}
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex=e.Item.ItemIndex;
			
			string id=this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if( id != "")
			{
				BOM b=new BOM();
				b.Id=id;
				DeleteRecord(b);
				// 更新grid
				BindGrid();
			}
		}
		/// <summary>
		/// Deletes by Id alone. CompareException becomes a "record no longer exists" message, and
		/// any other LeaseException is rethrown.
		/// </summary>
		public void DeleteRecord(BOM b)
		{
			try
			{

				BOMSystem.DeleteBOM(b.Id);
			}
			catch (LeaseException be)
			{
				//删除遇到错误
				if (be.ErrorType == LeaseExceptionType.CompareException)
					//若错误类型为对象不存在
				{
					//提示文件删除出错
					lblMessage.Text="失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible=true;
					return;
				}
				else
				{
					//其他的异常
					//由上层处理
					throw be;
				}
			}
			
			//提示删除操作成功
			lblMessage.Text="成功：删除记录成功";
			lblMessage.Visible=true;
		}
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("BOMModWeb.aspx");
			Response.End();
		}

		/// <summary>
		/// Collects the keys of the rows on the current page only. For example, a last page showing
		/// 7 of PageSize 20 yields 7 ids. DeleteAllBOM's boolean result picks the message, and the
		/// grid is rebound either way.
		/// </summary>
		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			int n=this.grid.Items.Count;
			string[] ids=new string[n];

			for(int i=0;i<n;i++)
			{
				ids[i]=grid.DataKeys[i].ToString();	 
			}
			if(BOMSystem.DeleteAllBOM(ids))
			{
				lblMessage.Text="成功：本页所有记录删除成功";
				lblMessage.Visible=true;
			}
			else
			{
				lblMessage.Text="失败：本页批量删除失败";
				lblMessage.Visible=true;
			}
			BindGrid();
		}			
	}
}
