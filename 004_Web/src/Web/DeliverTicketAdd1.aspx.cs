/*
 * Runs the first step of creating a delivery ticket: the user picks a customer and enters a
 * remark, and the page saves a new ticket header and moves on to DeliverTicketAdd2 to add lines.
 * On the first request Page_Load checks permission, proposes a code made from "d" plus a serial
 * number, fills the customer list and shows the insert date and operator. btnAdd_Click checks the
 * remark length, builds a DeliverTicket with a new table id and Flag "N", rejects a duplicate
 * ticket, saves it and passes its Id to the next page in the query string.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	using Evmero.Syvitor.Framework;

	/// <summary>
	/// DeliverTicketAdd 的摘要说明。
	/// </summary>
	public class DeliverTicketAdd1 : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.Label lblTitle;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            #region ***固定写法***
            Principal ls_Principal = CurrentUser();
            this.CheckPermissionPage(ls_Principal.Id, "", "603");
            ResponseWriteDeleteScript();
            lblMessage.Visible = false;
            #endregion
			if(!this.Page.IsPostBack)
			{
                // The proposed code is only a default in a text box; the user may change it, which
                // is why btnAdd_Click checks uniqueness again before saving.
                txtCode.Text = "d" + UniqueSerialGenerator.GetSerialNo();
                // Each customer appears as "[Code]Name" with its Id as the value, so
                // ddlCustom.SelectedItem.Value is the customer Id that btnAdd_Click stores.
                DataTable CustomSource = CustomSystem.AllCustom("Y");
                DropDownList ddl = ddlCustom;
                ddl.Items.Clear();
                foreach (DataRow myRow in CustomSource.Rows)
                {
                    ddl.Items.Add(new ListItem("[" + myRow["Code"].ToString() + "]" + myRow["Name"].ToString(), myRow["Id"].ToString()));
                }
                ddl.DataBind();
                // These labels only display values; btnAdd_Click takes a fresh DateTime.Now and
                // CurrentUser().Id when it saves.
                lblInsertDate.Text = DateTime.Now.ToString();
                lblInsertOperater.Text = this.CurrentUser().Id;
			}
		}
	
		#region 固定的Web 窗体设计器修改的代码和方法
		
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
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("DeliverTicketWeb.aspx",true);
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
            // A remark longer than 250 characters stops the save here, before any id is taken from
            // LoginSystem.GetTableId.
            if (!Common.CheckMultTextBox(this.txtRemark, lblMessage, "失败：备注只允许250个字符之内", 250))
            {
                return;
            }
            DeliverTicket deliverTicket = new DeliverTicket();
            // The header Id comes from LoginSystem.GetTableId and not from the user-editable code,
            // so the uniqueness check and the primary key guard two different values.
            deliverTicket.Id =LoginSystem.GetTableId("deliverTicket").ToString();
			deliverTicket.Code = this.txtCode.Text.Trim();
            deliverTicket.CustomId = this.ddlCustom.SelectedItem.Value;
            // A new ticket has no delivery date yet, so it is stored with Common.NullDate and Flag
            // "N".
            deliverTicket.DeliverDate = Common.NullDate();
			deliverTicket.Flag = "N";
            deliverTicket.InsertDate = DateTime.Now;
			deliverTicket.InsertOperater = CurrentUser().Id;
			deliverTicket.Remark = this.txtRemark.Text;

            // Duplicates are rejected before Save so the user gets a specific message instead of a
            // storage error.
            if (!ProductSystem.CheckDeliverTicketIsUnique(deliverTicket))
            {
                lblMessage.Text = "失败：送货单编号已经存在,请确保唯一";
                lblMessage.Visible = true;
                return;
            }

			try
			{
				deliverTicket.Save();
			}
			catch(LeaseException ex)
			{
				// A primary key clash becomes a message on this page; any other LeaseException is
				// thrown on.
				if(ex.ErrorType == LeaseExceptionType.PrimaryConflictException)//主键约束
				{
					lblMessage.Text = "失败：新增记录时,主关键字冲突";
					lblMessage.Visible = true;
					return;
				}
				else
				{
					throw ex;
				}
			}
            lblMessage.Text = "成功：新增记录成功";
			lblMessage.Visible = true;
			this.btnAdd.Visible = false;

            // DeliverTicketAdd2 reads the Id from the "ID" query key, and the true argument ends
            // the response here.
            Response.Redirect("DeliverTicketAdd2.aspx?ID=" + deliverTicket.Id, true);	
		}


	}
}
