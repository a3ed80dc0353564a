/*
 * Takes a checked product into stock. On first load a shared control shows the ticket, and the
 * results and operators of the three checks are appended to labels. The price is prefilled from
 * the BOM, and the pass button gets a confirm prompt when the ticket's overall check value is
 * empty or "N". Pressing pass calls SaveProduct with the ticket Id kept in view state, the user's
 * Id and the typed price. On success the button is hidden.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Web;
	using Evmero.Syvitor.Framework; 
	using Evmero.Syvitor.BusinessFacade;
	using Evmero.Syvitor.BusinessRules;

	/// <summary>
	///	成品入库输入
	/// </summary>
	public class CheckTicketIn : Evmero.Syvitor.Web.BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblCheckValue1;
		protected System.Web.UI.WebControls.Label lblCheckOperater1;
		protected System.Web.UI.WebControls.Label lblCheckValue2;
		protected System.Web.UI.WebControls.Label lblCheckOperater2;
		protected System.Web.UI.WebControls.Label lblCheckValue3;
		protected System.Web.UI.WebControls.Label lblCheckOperater3;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnPass;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.TextBox txtInPrice;
		protected Evmero.Syvitor.Web.Controls.CheckTicket_C CheckTicket_C1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			Evmero.Syvitor.Framework.Principal user;	//主体
			user = this.CurrentUser();	//记录主体信息
			this.CheckPermissionPage(user.Id, "", "601");

			this.ResponseWriteDeleteScript();

			// The message is hidden on every request and is made visible only by btnPass_Click, so
			// it shows for one response.
			this.lblMessage.Visible = false;

			if(!this.Page.IsPostBack)
			{
				string id = "";
				if(this.Request.QueryString["Id"] != null)
				{
					id = this.Request.QueryString["Id"];
				}
				this.CheckTicket_C1.RID = id;
				this.CheckTicket_C1.Bind();
				// The Id is kept in ViewState because btnPass_Click runs on a postback and reads
				// it from there, not from the query string.
				this.ViewState["Id"] = id;

				CheckTicket ct = new CheckTicket();
				ct.Id = id;
				ct.Retrieve();
				// Index ends as the number of the last non-empty check, from "0" to "3"; with
				// checks 1 and 3 filled it ends as "3".
				this.ViewState["Index"] = "0";

				if(ct.IsPersistent)
				{
					this.txtInPrice.Text = Evmero.Syvitor.BusinessFacade.BOMSystem.GetPrice(ct.BOMCode).ToString();

					if(ct.CheckValue1 != null && ct.CheckValue1 != "")
					{
						// += appends to the label's markup text: "合格" for "Y", and "不合格" for any
						// other non-empty value.
						this.lblCheckValue1.Text += (ct.CheckValue1=="Y"?"合格":"不合格");
						this.lblCheckOperater1.Text += HttpUtility.HtmlEncode(ct.CheckOperater1);
						this.ViewState["Index"] = "1";
					}
					if(ct.CheckValue2 != null && ct.CheckValue2 != "")
					{
						this.lblCheckValue2.Text += (ct.CheckValue2=="Y"?"合格":"不合格");
						this.lblCheckOperater2.Text += HttpUtility.HtmlEncode(ct.CheckOperater2);
						this.ViewState["Index"] = "2";
					}
					if(ct.CheckValue3 != null && ct.CheckValue3 != "")
					{
						this.lblCheckValue3.Text += (ct.CheckValue3=="Y"?"合格":"不合格");
						this.lblCheckOperater3.Text += HttpUtility.HtmlEncode(ct.CheckOperater3);
						this.ViewState["Index"] = "3";
					}

					//开始判断是以哪种方式送检
					//1.如果是多次送检，看检验是否全部合格，
					//2.如果是单次送检，看该单的检验是否合格
					string checkvalue="";
					string checkOperater=null;
					Evmero.Syvitor.BusinessFacade.ProductSystem.GetCheckTicketCheckValue(ct.Id,out checkvalue,out checkOperater);
					// The overall value comes from the facade by ticket Id, separately from the
					// three fields above. For "" or "N" the button's onClick returns the confirm
					// result, so choosing Cancel stops the submit. For any other value, such as
					// "Y", there is no prompt.
					if(checkvalue=="")
					{
						this.btnPass.Attributes.Add("onClick","javascript:return confirm('当前成品还未经过检验\\n要强行入库吗？');");
					}
					if(checkvalue=="N")
					{
						this.btnPass.Attributes.Add("onClick","javascript:return confirm('当前成品检验不合格\\n要强行入库吗？');");
					}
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
			this.btnPass.Click += new System.EventHandler(this.btnPass_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			this.Response.Redirect("CheckTicketWeb.aspx");
		}

		private void btnPass_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from SaveProduct is caught and turned into the failure message.
				// The button then stays visible so the save can be tried again. The price goes
				// through as raw text.
				Evmero.Syvitor.BusinessFacade.ProductSystem.SaveProduct(this.ViewState["Id"].ToString(),this.CurrentUser().Id,this.txtInPrice.Text);
			}
			catch
			{
				this.lblMessage.Text = "失败：在成品入库时遇到错误";
				this.lblMessage.Visible = true;
				return;
			}

			// Hiding the button after success means the pass is not offered again on this page.
			this.btnPass.Visible = false;
			this.lblMessage.Text = "成功：成品入库成功";
			this.lblMessage.Visible = true;
		}
	}
}
