/*
 * Confirms and carries out the dispatch of a delivery ticket. On the first request Page_Load
 * stores the ticket Id from the query string in ViewState and lets DeliverTicket_C1 show the
 * ticket; btnOut first asks for confirmation in the browser, then btnOut_Click calls
 * ProductSystem.DeliverTicketOut with that Id and the current user. Any exception from that call
 * becomes a failure message; on success the dispatch button is hidden.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
    using Evmero.Syvitor.Web.Controls;

	/// <summary>
	/// OrderTicketOut 的摘要说明。
	/// </summary>
	public class DeliverTicketOut : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Button btnOut;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
		protected System.Web.UI.WebControls.Label lblMessage;
        protected DeliverTicket_C DeliverTicket_C1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            #region ***固定写法***
            Principal ls_Principal = CurrentUser();
            this.CheckPermissionPage(ls_Principal.Id, "", "603");
            lblMessage.Visible = false;
            // Returning false from the browser confirm box cancels the postback, so btnOut_Click
            // runs only after the user agrees.
            btnOut.Attributes.Add("onClick", "Javascript:return confirm('请核实送货单信息\\n确定要进行出库吗?');");
            #endregion
			if(!this.Page.IsPostBack)
			{
                string ID = "";
                if (Request.QueryString["ID"] != null)
                {
                    ID = Request.QueryString["ID"];
                }
                // ViewState keeps the Id across postbacks, which btnOut_Click needs because the
                // query string is not read again.
                this.ViewState["Id"] = ID;
                InitPage();
			}
		}

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            DeliverTicket_C1.DID = this.ViewState["Id"].ToString();
            DeliverTicket_C1.Bind();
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
			this.btnOut.Click += new System.EventHandler(this.btnOut_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
            Response.Redirect("DeliverTicketWeb.aspx",true);
		}
		
		private void btnOut_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Any exception, of whatever type, is turned into the same failure message and the
                // button stays visible, so the user can try again.
                ProductSystem.DeliverTicketOut(this.ViewState["Id"].ToString(), CurrentUser().Id);
            }
            catch
            {
                lblMessage.Text = "失败：出库过程中遇到错误";
                lblMessage.Visible = true;
                return;
            }
            lblMessage.Text = "成功：成品出库成功";
            lblMessage.Visible = true;
            // Hiding the button after success keeps the same ticket from being dispatched again
            // from this rendering of the page.
            this.btnOut.Visible = false;
		}

	}
}
