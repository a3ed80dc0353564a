/*
 * Maintains production line records with one form and a paged, sortable grid, in the same two-mode
 * pattern as the customer page. InitAdd puts the form in add mode; a grid Edit row loads a Line
 * through SetFormBy and switches to update, delete and continue. Add and update copy the form
 * through BindAttribute, check code uniqueness with LineSystem, and save. DeleteRecord refuses to
 * delete a line for which LineSystem.HasDetail reports records. Every change ends with BindGrid
 * reloading all lines.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// LineWeb 的摘要说明。
	/// </summary>
	public class LineWeb : BasePage
	{
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.CheckBox chkFlag;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtMaster;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Label lblCode;
		/// <summary>
		/// Holds the code as SetFormBy loaded it; btnUpdate_Click compares it with the edited code.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCodeHide;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.Button btnList;
		protected System.Web.UI.WebControls.Label lblTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal p=CurrentUser() ;
			CheckPermissionPage(p.Id,"","109" ) ;
			
			ResponseWriteDeleteScript() ; 
			this.lblMessage.Visible=false;
			btnDelete.Attributes.Add("onClick","javascript:return confirm('确定要删除此记录吗?');");
			// Returning false cancels the postback; the line list opens in a new window.
			this.btnList.Attributes.Add("onClick","javascript:window.open('LineDetail.aspx','_blank');return false;");
			
			if (!Page.IsPostBack)
			{
				// Grid page size is the print count that ConfigWeb saves into Application state.
				this.grid.PageSize=int.Parse( Application["PageSize"].ToString()  )  ;
				InitAdd() ;
				BindGrid();
		
			}
		}

		#region 按钮事件
		private void InitButton(bool isAdd)
		{
			btnAdd.Visible=isAdd ;
			btnUpdate.Visible=!isAdd ;
			btnDelete.Visible=!isAdd ;
			btnContinue.Visible=!isAdd ;
		}
		#endregion
	
		#region 数据控制
		private void InitAdd()
		{
			this.txtId.Text="";
			this.txtCode.Text="";
			this.txtCodeHide.Text="" ;
			this.txtName.Text="" ;
			this.txtMaster.Text="" ;
			this.txtRemark.Text="" ;
			this.chkFlag.Checked=true ;
			lblInsertOperater.Text=CurrentUser().Id;
			lblInsertDate.Text=DateTime.Now.ToString() ;
			 
			this.InitButton(true) ;
		}
		private void BindGrid()
		{
			// Fetched fresh on every call, so paging and sorting postbacks bind current data.
			DataView dv=LineSystem.AllLine("").DefaultView ;
			Common.ReSet(grid,dv);
			grid.DataSource=dv ;
			grid.DataBind(); 
		}
		#endregion
	
		#region 网页生成代码
		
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
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			InitAdd() ;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许100个字符之内",100))
			{return ;}
			Line l=new Line();
			BindAttribute(l) ;
			// A blank Id is taken from LoginSystem.GetTableId for the Line table before uniqueness
			// is checked.
			if(l.Id=="")
			{ l.Id=LoginSystem.GetTableId("Line").ToString() ;  }
			if(!LineSystem.CheckIsUnique(l))
			{
				this.lblMessage.Text="失败：生产线别编号已经存在,请确保唯一";
				this.lblMessage.Visible=true;
				return ;
			}
			try{
				l.Save() ;
			}
			catch(LeaseException ex)
			{
				// A primary-key conflict is reported on the page; other LeaseExceptions are
				// rethrown.
				if(ex.ErrorType== LeaseExceptionType.PrimaryConflictException )
				{
					this.lblMessage.Text="失败：新增记录时,主关键字冲突";
					this.lblMessage.Visible=true;
					return ;
				}
				else
				{    throw ex ;}
			}
			BindGrid() ;
			this.lblMessage.Text="成功：新增记录成功";
			this.lblMessage.Visible=true;
			// The form is reset after the message is set; InitAdd leaves lblMessage visible.
			this.InitAdd() ;
		}
		private void BindAttribute(Line l)
		{
			l.Id=this.txtId.Text.Trim() ;
			l.Remark=this.txtRemark.Text.Trim();
			l.Code=this.txtCode.Text.Trim();
			l.Flag=(this.chkFlag.Checked)?"Y":"N" ;
			// Insert date and operator are overwritten with now and the current user on both add
			// and update.
			l.InsertDate=DateTime.Now;
			l.InsertOperater=CurrentUser().Id ;
			l.Master=this.txtMaster.Text.Trim() ;
			l.Name=this.txtName.Text.Trim() ;
		}
		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Resetting the selection keeps a highlighted row from pointing at a different line
			// after reordering.
			grid.SelectedIndex=-1;
			Common.SortGrid(grid,e.SortExpression );
			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex=e.NewPageIndex;
			BindGrid();
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			grid.SelectedIndex=e.Item.ItemIndex;
			// The key comes from DataKeys at the row's index on the current page.
			string strId=grid.DataKeys[e.Item.ItemIndex].ToString();
			if(strId!="")
			{
				Line l=new Line() ;
				l.Id=strId;
				l.Retrieve() ;
				SetFormBy(l) ;
				InitButton(false);
			}
		}
		private void SetFormBy(Line l)
		{
			this.txtId.Text=l.Id ;
			this.txtCode.Text=l.Code;
			txtCodeHide.Text=l.Code;
			this.txtName.Text=l.Name;
			this.txtRemark.Text=l.Remark;
			this.txtMaster.Text=l.Master;
			this.chkFlag.Checked=((l.Flag=="Y")?true:false) ;
			
			this.lblInsertDate.Text=l.InsertDate.ToString() ;
			this.lblInsertOperater.Text=l.InsertOperater ;
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Deleting from the grid rebinds it but leaves the form as it was, unlike
			// btnDelete_Click.
			grid.SelectedIndex=e.Item.ItemIndex;
			string strId=grid.DataKeys[e.Item.ItemIndex].ToString();
			if(strId!="")
			{
				Line l=new Line() ;
				l.Id=strId;
				DeleteRecord(l)  ;
				BindGrid() ;
			}
		}
		#region 异常控制
		public void DeleteRecord(Line l)
		{
			// The HasDetail check runs before Delete, so a line that still has records is refused
			// with a message, and Delete is never called.
			if(LineSystem.HasDetail(l.Id))
			{
				this.lblMessage.Text="失败：此生产线中已经分配指令，请先确认删除相应的信息";
				this.lblMessage.Visible=true;
				return;
			}
			try
			{
				l.Delete() ;
			}
			catch(LeaseException ex)
			{
				if(ex.ErrorType== LeaseExceptionType.RestrictException )
				{
					this.lblMessage.Text="失败：删除记录遇到错误,记录已经不存在";
					this.lblMessage.Visible=true;
					return ;
				}
				else
				{    throw ex ;}
			}
			this.lblMessage.Text="成功：删除记录成功";
			this.lblMessage.Visible=true;
		}
		#endregion
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// With nothing in txtId, no delete is attempted.
			string strId=this.txtId.Text.Trim();
			if(strId!="")
			{
				Line l=new Line() ;
				l.Id=strId;
				DeleteRecord(l)  ;
				InitAdd() ;
				BindGrid() ;
			}
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许100个字符之内",100))
			{return ;}
			Line l=new Line();
			// Set before Save here, while btnAdd_Click leaves it unset.
			l.IsPersistent=true ; 
			BindAttribute(l);
			// An unchanged code skips the uniqueness failure. For example, loaded "L01" kept as
			// "L01" saves even though the line's own row already holds that code.
			if(!LineSystem.CheckIsUnique(l) && txtCodeHide.Text.Trim() != this.txtCode.Text.Trim() )
			{
				this.lblMessage.Text="失败：仓库编号已经存在,请确保唯一";
				this.lblMessage.Visible=true;
			}
			else 
			{
			
				l.Save() ; 
				this.lblMessage.Text="成功：更新记录成功";
				this.lblMessage.Visible=true;
			}	
			// Both outcomes reset the form to add mode and rebind, so edits are cleared even when
			// the update is rejected.
			InitAdd();
			BindGrid() ;
		}
	}
}
