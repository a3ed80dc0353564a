/*
 * Edits the single system configuration record: the company name and the print count. On the first
 * GET, Page_Load checks permission and stores the IsFirst query flag in ViewState; unless the flag
 * is "Y", it fills the form from ConfigSystem.GetConfig. btnAdd_Click creates or updates the
 * record, saves it, and copies both values into Application state. The detail pages read
 * CompanyInfo from there, and the list pages use PageSize as their grid page size. On a first-run
 * visit, a successful save redirects to the welcome page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using System.Web.SessionState;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// ConfigWeb 的摘要说明。
	/// </summary>
	public class ConfigWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.TextBox txtCodeHide;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPrintCount;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblIsFirst;
		protected System.Web.UI.WebControls.Label lblMessage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal p=CurrentUser() ;
			CheckPermissionPage(p.Id,"Y","111" ) ;
			this.lblMessage.Visible=false;
			if (!Page.IsPostBack)
			{
				string strIsFirst="" ;
				if (Request.QueryString["IsFirst"]!=null)
				{
					strIsFirst=Request.QueryString["IsFirst"];
				}
				// Kept in ViewState because btnAdd_Click runs on a later postback and reads the
				// flag from here to decide whether to redirect.
				ViewState["IsFirst"]=strIsFirst;
				if(strIsFirst=="Y")
				{
					lblIsFirst.Text="提示：本系统第一次启动，请进行系统设置";
					// On first run no config is loaded, so both text boxes stay empty for the user
					// to fill.
					return;
				}
				else
				{
					lblIsFirst.Text="";
				}
				Config c=ConfigSystem.GetConfig();
				if(c!=null)
				{
					this.txtCode.Text=c.CompanyName;
					this.txtPrintCount.Text=c.PrintCount.ToString();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../../Welcome.aspx",true);
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string companyName=this.txtCode.Text;
			string printCount=this.txtPrintCount.Text;

			Config c=ConfigSystem.GetConfig() ;
			// With no stored record, a new one is built with Id "1" and today's short date;
			// otherwise only the name, the count and IsFirst change.
			if(c==null)
			{
				c=new Config();
				c.Id="1";
				c.Author="";
				c.IsFirst="N";
				c.PrintCount=int.Parse(printCount) ;
				c.CompanyName=companyName;
				c.UserDate=DateTime.Now.ToShortDateString() ;
			}
			else
			{
				c.CompanyName=companyName;
				c.PrintCount=int.Parse(printCount);
				c.IsFirst="N";
			}
			try{
				c.Save() ;
				// Set only after Save returns, so a save that throws leaves the Application values
				// as they were.
				Application["CompanyInfo"]=c.CompanyName;
				Application["PageSize"]=c.PrintCount;
			}
			catch
			{
				this.lblMessage.Text="失败：系统设置时遇到错误";
				this.lblMessage.Visible=true;
				return;
			}
			this.lblMessage.Text="成功：系统设置成功";
			this.lblMessage.Visible=true;
			if(ViewState["IsFirst"].ToString()=="Y")
				Response.Redirect("../../Welcome.aspx") ; 
		}
	}
}
