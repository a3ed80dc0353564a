/*
 * Login page. On first load it clears the alert. On submit it checks the trimmed user name and
 * password through Principal.Login and rejects accounts whose Flag is not "Y". On success it
 * stores the Principal in Session["User"] and writes a script that opens main.aspx in a new window
 * sized to the screen.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;

	/// <summary>
	///		_Default 的摘要说明。
	/// </summary>
	public class _Default : BasePage
	{
		protected System.Web.UI.WebControls.TextBox txtUser;
		protected System.Web.UI.WebControls.TextBox txtPWD;
		protected System.Web.UI.WebControls.Label lblAlert;
		protected System.Web.UI.WebControls.Button Button1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.InitPage();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			this.DefaultValidate=false; 
			this.DemoCheck=false; 
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		
		private void InitPage()
		{
			this.lblAlert.Text="";
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string strUser=this.txtUser.Text.Trim();
			string strPWD=this.txtPWD.Text.Trim();	
			Principal s=new Principal();
			if(s.Login(strUser,strPWD))
			{				
				// A correct password is not enough: the account must also have Flag equal to "Y",
				// or Session["User"] is never set.
				if(s.Flag!="Y")
				{
					this.lblAlert.Text="登录失败：此管理员未激活!";
					return;
				}
				//登录成功,转向输入界面
				Session["User"]=s;	
				// The popup takes the available screen size less 28 pixels of height and 10 of
				// width, e.g. an available area of 1040 by 1920 gives a window 1012 high and 1910
				// wide.
				Response.Write("<script> SYVITORWIN=window.open('main.aspx','SYVITOR','height='+ new String(screen.availHeight-28) + ',top=0,left=0,width=' + new String(screen.availWidth-10) + ',location=no,menubar=no,resizable=no,toolbar=no');</script>");
				// Ending the response right after the script stops the page from rendering the
				// login form again, so the browser receives only the popup script.
				Response.End();
			}
			else
			{
				this.lblAlert.Text="登录失败,请输入合法的管理员帐号和密码!";
				return;
			}
		}
		#endregion
  	}
}
