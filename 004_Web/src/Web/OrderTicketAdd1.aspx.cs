/*
 * Creates a new order head from a form. On first load it fills the customer list and shows the
 * insert time and the current user. btnAdd_Click then runs validation, a remark length check and a
 * code uniqueness check, builds and saves an OrderHead with flag "N", and redirects to
 * OrderTicketAdd2 with the new ID. In demo mode, CheckDemo disables adding once ten order heads
 * exist.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Data;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	public class OrderTicketAdd1 : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWD;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label lblMessage;
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal principal=CurrentUser();
			// Permission is checked before anything else on the page runs.
			CheckPermissionPage(principal.Id,"","201");

			lblMessage.Visible = false;
			GoBackFunction(btnGoBack);		

			if(!Page.IsPostBack)
			{										
				DataTable dtCustom=CustomSystem.AllCustom("Y");
				Common.BindDrop(ddlCustom,dtCustom,"Code","Id");
				lblInsertDate.Text=DateTime.Now.ToString();
				lblInsertOperater.Text=CurrentUser().Id;
			}
			// This runs on postbacks too, so the Add button is disabled again on every request
			// while the limit is reached.
			CheckDemo();
		}
		
		private void CheckDemo()
		{
			if(Application["Demo"]!=null && Application["Demo"].ToString()=="Y")
			{
				// With "Demo" set to "Y", a count of 10 or more disables Add. For example, 9
				// existing heads still allow one more.
				int count=OrderTicketSystem.GetOrderHeads();
				if(count>=10)
				{
					this.btnAdd.Enabled=false;
					lblMessage.Text="提示：此试用版只允许定义十条定单";
					lblMessage.Visible=true;
				}
			}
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
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion	
		

		private void btnAdd_Click(object sender, System.EventArgs e)
		{			
			// Server-side validation is checked again, because the client-side check may not have
			// run.
			if(!this.Page.IsValid)
			{
				return;
			}
			//检查[备注]字节的大小
			if(!Common.CheckMultTextBox(this.txtRemark,lblMessage,"失败：备注只允许500个字符之内",500))
			{
				return;
			}

			string strCode=txtCode.Text.Trim();
			//添加前先判断代码是否重复
			if(!OrderTicketSystem.CheckOrderTicketIsUnique(strCode))
			{
				lblMessage.Text="失败：定单号已经存在,请确保唯一";
				lblMessage.Visible=true;
				return;
			}	
			//赋值
			OrderHead entity = new OrderHead();
			// The new ID comes from LoginSystem.GetTableId for "OrderHead" and is also used in the
			// redirect below.
			entity.Id=LoginSystem.GetTableId("OrderHead").ToString();
			entity.Code=txtCode.Text.Trim();
			// An empty customer list saves an empty CustomId instead of reading SelectedItem.
			if(ddlCustom.Items.Count>0)
			{
				entity.CustomId = this.ddlCustom.SelectedItem.Value;
			}
			else
			{
				entity.CustomId="";
			}
			
			entity.Remark=txtRemark.Text.Trim();
			entity.Flag="N";
			
			entity.InsertDate=System.DateTime.Now;
			// The operator is read from the label that was filled on first load; the label keeps
			// its text across the postback through view state.
			entity.InsertOperater=this.lblInsertOperater.Text.Trim();
			//添加记录
			try
			{
				entity.Save();
			}
			catch(LeaseException le)
			{
				// Only a primary key conflict is shown to the user. Every other LeaseException is
				// rethrown.
				if (le.ErrorType == LeaseExceptionType.PrimaryConflictException) //关键字冲突
				{
					lblMessage.Text="失败：新增记录时,主关键字冲突";
					lblMessage.Visible=true;
					return;
				}
				else
				{
					throw le;
				}
			}
			lblMessage.Text="成功：新增记录成功";
			lblMessage.Visible=true;			
			//添加子表。例如：城市的上级是省，省下面添加城市。
			Response.Redirect("OrderTicketAdd2.aspx?OHID="+entity.Id);
			Response.End();					
		}
	}
}
