/*
 * Records one of up to three pass or fail inspections on the inspection ticket named by the Id
 * query-string parameter. Page_Load shows the earlier results and stores two values in ViewState:
 * the Id, and an Index holding the number of the last filled check slot. btnPass_Click and
 * btnReject_Click use that Index to pick which slot receives "Y" or "N", the user and the time.
 * SaveCheck then marks and saves the ticket. Once all three slots are filled, both handlers refuse
 * with a message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PersistenceLayer;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// 送检单检验
	/// </summary>
	public class CheckTicketCheck : Evmero.Syvitor.Web.BasePage
	{
	
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Button btnPass;
		protected System.Web.UI.WebControls.Button btnReject;
		protected System.Web.UI.WebControls.Label lblCheckValue1;
		protected System.Web.UI.WebControls.Label lblCheckOperater1;
		protected System.Web.UI.WebControls.Label lblCheckValue2;
		protected System.Web.UI.WebControls.Label lblCheckValue3;
		protected System.Web.UI.WebControls.Label lblCheckOperater2;
		protected System.Web.UI.WebControls.Label lblCheckOperater3;
		protected Evmero.Syvitor.Web.Controls.CheckTicket_C CheckTicket_C1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal principal = this.CurrentUser();
			this.CheckPermissionPage(principal.Id, "", "601");

			this.ResponseWriteDeleteScript();

			this.lblMessage.Visible = false;
			if (!Page.IsPostBack)
			{
				string id="";
				// A missing Id leaves an empty string, which is still handed to the display
				// control and retrieved.
				if(Request.QueryString["Id"]!=null)
				{
					id=Request.QueryString["Id"];
				}
				this.CheckTicket_C1.RID=id;
				this.CheckTicket_C1.Bind();
				//viewstate
				this.ViewState["Id"]=id;

				CheckTicket ct=new CheckTicket();
				ct.Id=id;
				ct.Retrieve();
				// Index starts at "0" and each filled slot below overwrites it, so the last filled
				// slot wins. For example, CheckValue1 "Y" and CheckValue2 "N" give Index "2", and
				// the next check writes slot 3.
				this.ViewState["Index"]="0";

				//检验记录
				if(ct.IsPersistent)
				{
					//检验次数1
					if(ct.CheckValue1!=null && ct.CheckValue1!="")
					{
						// "Y" shows 合格 and any other non-empty value shows 不合格; += appends to
						// whatever text the label already carries.
						this.lblCheckValue1.Text+=ct.CheckValue1=="Y"?"合格":"不合格";
						this.lblCheckOperater1.Text+=ct.CheckOperater1;
						this.ViewState["Index"]="1";
					}
					//检验次数2
					if(ct.CheckValue2!=null && ct.CheckValue2!="")
					{
						this.lblCheckValue2.Text+=ct.CheckValue2=="Y"?"合格":"不合格";
						this.lblCheckOperater2.Text+=ct.CheckOperater2;
						this.ViewState["Index"]="2";
					}
					//检验次数3
					if(ct.CheckValue3!=null && ct.CheckValue3!="")
					{
						this.lblCheckValue3.Text+=ct.CheckValue3=="Y"?"合格":"不合格";
						this.lblCheckOperater3.Text+=ct.CheckOperater3;
						this.ViewState["Index"]="3";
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
			this.btnReject.Click += new System.EventHandler(this.btnReject_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("CheckTicketWeb.aspx",true);
		}

		private void btnPass_Click(object sender, System.EventArgs e)
		{
			
			CheckTicket ct=new CheckTicket();
			// Id and Index come from ViewState set on first load, so they reflect the ticket as it
			// was when the page opened, not any check saved since.
			ct.Id=this.ViewState["Id"].ToString();
			ct.Retrieve();
			string userid=CurrentUser().Id;
			//检验订单
			if(ct.IsPersistent)
			{
				// The ticket's overall CheckDate is refreshed on every check, alongside the slot's
				// own date.
				ct.CheckDate=System.DateTime.Now;
				//检验次序
			    if(this.ViewState["Index"].ToString()=="0")//第一次
				{
					ct.CheckValue1="Y";
					ct.CheckOperater1=userid;
					ct.CheckDate1=System.DateTime.Now;
					this.SaveCheck(ct);
				}
				//第二次
				if(this.ViewState["Index"].ToString()=="1")
				{
					ct.CheckValue2="Y";
					ct.CheckOperater2=userid;
					ct.CheckDate2=System.DateTime.Now;
					this.SaveCheck(ct);
				}
				//第三次
				if(this.ViewState["Index"].ToString()=="2")
				{
					ct.CheckValue3="Y";
					ct.CheckOperater3=userid;
					ct.CheckDate3=System.DateTime.Now;
					this.SaveCheck(ct);
				}
				// Index "3" means all three slots were already filled when the page loaded.
				if(this.ViewState["Index"].ToString()=="3")
				{
					lblMessage.Text="失败：已经有三人进行检验，您将无法再进行检验";
					lblMessage.Visible=true;
					return;
				}
			}
		}
		private void SaveCheck(CheckTicket ct)
		{
			// Flag "Y" is set on every check, whether it passed or was rejected.
			ct.Flag="Y";
			ct.Save();
			lblMessage.Text="成功：检验操作成功";
			lblMessage.Visible=true;
			// Hiding both buttons after a save stops this page's unchanged Index from writing the
			// same slot twice.
			btnPass.Visible=false;
			btnReject.Visible=false;
		}

		private void btnReject_Click(object sender, System.EventArgs e)
		{
			CheckTicket ct=new CheckTicket();
			ct.Id=this.ViewState["Id"].ToString();
			ct.Retrieve();
			string userid=CurrentUser().Id;
			//检验订单
			if(ct.IsPersistent)
			{	
				ct.CheckDate=System.DateTime.Now;
				//检验次序
				if(this.ViewState["Index"].ToString()=="0")//第一次
				{
					// Same slot choice as btnPass_Click, writing "N" instead of "Y".
					ct.CheckValue1="N";
					ct.CheckOperater1=userid;
					ct.CheckDate1=System.DateTime.Now;
					this.SaveCheck(ct);
				}
				//第二次
				if(this.ViewState["Index"].ToString()=="1")
				{
					ct.CheckValue2="N";
					ct.CheckOperater2=userid;
					ct.CheckDate2=System.DateTime.Now;
					this.SaveCheck(ct);
				}
				//第三次
				if(this.ViewState["Index"].ToString()=="2")
				{
					ct.CheckValue3="N";
					ct.CheckOperater3=userid;
					ct.CheckDate3=System.DateTime.Now;
					this.SaveCheck(ct);
				}
				if(this.ViewState["Index"].ToString()=="3")
				{
					lblMessage.Text="失败：已经有三人进行检验，您将无法再进行检验";
					lblMessage.Visible=true;
					return;
				}
			}
		}

	}
}
