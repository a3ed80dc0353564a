/*
 * Edits an order header whose id comes in the Id query string and lists the orders under it. The
 * first load fills the customer list, copies the header's fields into the form and binds the order
 * grid. Saving rereads the header, applies the form values and saves it. Grid commands delete an
 * order with its lines or open it for editing. Another button opens the add page for the same
 * header.
 */
namespace Evmero.Syvitor.Web
{
using System;
	using System.Drawing ;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

	using Evmero.Syvitor.Web.Controls ;
	using Evmero.Syvitor.Framework ;
	using Evmero.Syvitor.BusinessFacade;
	using Evmero.Syvitor.BusinessRules ;
	using PersistenceLayer;

	public class OrderTicketMod1 :BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The permission check runs on every request before anything else.
			Principal user=this.CurrentUser() ;
			this.CheckPermissionPage(user.Id,"","201") ;
			this.lblMessage.Visible=false ;
			// Called on postbacks too, not only on the first load.
			ResponseWriteDeleteScript() ;
			if(!this.Page.IsPostBack)
			{
				string OHID="" ;
				if(Request.QueryString["Id"]!=null)
				{
					OHID=Request.QueryString["Id"] ;
				}
				this.ViewState["OHID"]=OHID ;
				this.InitPage() ;
			}
		}

		/// <summary>
		/// 初始化页面
		/// </summary>
		private void InitPage()
		{
			// The customer list is filled before SelectFlg is called below, so the stored customer
			// can be selected.
			DataTable dt=CustomSystem.AllCustom("Y") ;
			Common.BindDrop(this.ddlCustom,dt,"Code","Id") ;

			string oHId=this.ViewState["OHID"].ToString() ;
			if(oHId!="")
			{
				OrderHead oh=new OrderHead() ;
				oh.Id=oHId ;
				oh.Retrieve() ;
				// An unknown id leaves the form empty, but the grid is still bound.
				if(oh.IsPersistent)
				{
					this.txtId.Text=oh.Id ;
					this.txtCode.Text=oh.Code ;
					// The original code is kept in a second box so that saving an unchanged code
					// passes the uniqueness check.
					this.txtCodeHide.Text=oh.Code ;
					this.txtRemark.Text=oh.Remark ;
					Common.SelectFlg(this.ddlCustom,oh.CustomId) ;
					this.chkFlag.Checked=oh.Flag=="Y"?true:false ;
					lblInsertDate.Text=oh.InsertDate.ToString() ;
					this.lblInsertOperater.Text=oh.InsertOperater ;
				}
			}
			this.BindGrid() ;
		}

		private void BindGrid()
		{
			DataTable dt=OrderTicketSystem.AllOrder(this.ViewState["OHID"].ToString()) ;
			Common.ReSet(this.grid,dt.DefaultView) ;
			this.grid.DataSource=dt ;
			this.grid.DataBind() ;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlCustom.SelectedIndexChanged += new System.EventHandler(this.ddlCustom_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Remarks are limited to 500 characters; the helper sets the message itself when the
			// limit is exceeded.
			if(!Common.CheckMultTextBox(this.txtRemark,lblMessage,"失败：备注只允许500个字符之内",500))
			{
				return ;
			}
			string code=this.txtCode.Text.Trim() ;
			// A code that already exists is rejected only when it differs from the header's
			// original code.
			if(!OrderTicketSystem.CheckOrderTicketIsUnique(code))
			{
				if(this.txtCode.Text.Trim()!=this.txtCodeHide.Text.Trim())
				{
					this.lblMessage.Text="失败：定单号已经存在,请确保唯一" ;
					this.lblMessage.Visible=true ;
					return ;
				}
			}

			Evmero.Syvitor.BusinessRules.OrderHead oh=new OrderHead() ;
			oh.Id=this.txtId.Text ;
			// The header is reread first, so fields this form does not edit keep their stored
			// values.
			oh.Retrieve() ;
			oh.Code=this.txtCode.Text.Trim() ;
			if(this.ddlCustom.Items.Count > 0)
			{
				oh.CustomId=this.ddlCustom.SelectedItem.Value ;
			}
			else
			{
				oh.CustomId="" ;
			}
			oh.Remark=this.txtRemark.Text.Trim() ;
			oh.Flag=this.chkFlag.Checked?"Y":"N";
			try
			{
				oh.Save() ;
			}
			catch(LeaseException lex)
			{
				// Only a primary key conflict is turned into a message; any other lease error is
				// thrown again.
				if(lex.ErrorType==LeaseExceptionType.PrimaryConflictException)
				{
					this.lblMessage.Text="失败：修改记录时,主关键字冲突" ;
					this.lblMessage.Visible=true ;
					return ;
				}
				throw lex ;
			}
			this.lblMessage.Text="成功：修改记录成功" ;
			this.lblMessage.Visible=true ;
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Passes the same header id that Add2 reads from its OHID parameter.
			this.Response.Redirect("OrderTicketAdd2.aspx?OHID="+this.ViewState["OHID"].ToString()) ;
			this.Response.End() ;
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem ||e.Item.ItemType==ListItemType.Item )
			{
				// The raw flag is read before the cell text is replaced by its display name, and
				// orders flagged "O", "C" or "E" are shown in red.
				string flagTemp=e.Item.Cells[5].Text.Trim() ;
				if(flagTemp=="O" ||flagTemp=="C" ||flagTemp=="E")
				{
					e.Item.ForeColor=Color.Red ;
				}
				e.Item.Cells[5].Text=OrderTicketSystem.GetOrderFlagName(flagTemp) ;
			}
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string oId=this.grid.DataKeys[e.Item.ItemIndex].ToString() ;
			if(oId!="")
			{
				// An order that already has instructions cannot be deleted; they must be removed
				// first.
				if(OrderTicketSystem.OrderHasInstruction(oId))
				{
					this.lblMessage.Text="失败：此成品已经下发指令,请先删除相关指令" ;
					this.lblMessage.Visible=true ;
					return ;
				}
				if(OrderTicketSystem.DeleteOrderWithOrderLines(oId))
				{
					this.lblMessage.Text="成功：删除成品成功" ;
					this.lblMessage.Visible=true ;
					// The grid is rebound only after a successful delete.
					this.BindGrid() ;
					return ;
				}
				this.lblMessage.Text="失败：删除过程中遇到错误" ;
				this.lblMessage.Visible=true ;
			}
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string oId=this.grid.DataKeys[e.Item.ItemIndex].ToString() ;
			if(oId!="")
			{
				// Mod2 receives both the header id and the order id.
				this.Response.Redirect("OrderTicketMod2.aspx?OHID="+this.ViewState["OHID"].ToString()+"&OID="+oId) ;
				this.Response.End() ;
			}
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("OrderTicketWeb.aspx") ;
			Response.End() ;
		}

		private void ddlCustom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWD;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.CheckBox chkFlag;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtCodeHide;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;
	
	}
}
