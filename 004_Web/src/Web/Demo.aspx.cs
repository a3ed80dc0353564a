/*
 * Licence page: it shows a machine code from Enc.GetCPUInfo and lets the user either enter an
 * activation code or start a trial. Activation compares the entered code with Enc.GetActive of
 * that CPU string. On a match it updates or creates the Config record and sets
 * Application["Author"]. The trial button makes sure Config holds an encrypted start date, sets
 * Application["Demo"] and moves on to Welcome.aspx, which later reads that date back.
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
	///		Demo 的摘要说明。
	/// </summary>
	public class Demo : BasePage 
	{
		protected System.Web.UI.WebControls.Label lblTitle, lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtActive;
		protected System.Web.UI.WebControls.Button btnActive;
		protected System.Web.UI.WebControls.Button btnDemo;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label lblExpire, Label3, lblMessage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.lblMessage.Visible=false;
			// In this message "expired" takes priority over "activated", the reverse of the order
			// the bottom frame uses.
			if(this.Application["Expire"]!=null&&this.Application["Expire"].ToString()=="Y")
				this.lblExpire.Text="此试用版已经过期,请联系版权所有进获取激活码";
			else if(this.Application["Author"]!=null&&this.Application["Author"].ToString()=="Y")
				this.lblExpire.Text="此版本已经激活,谢谢对本系统的支持";
			else
				this.lblExpire.Text="";
			if(!Page.IsPostBack)
			{
				this.txtCode.Text=Enc.GetCPUInfo();//显示cpu信息
				// Only on first load, and only when already activated, is the stored code put back
				// in the box, so a postback keeps what the user typed.
				if(this.Application["Author"]!=null&&this.Application["Author"].ToString()=="Y")
				{
					Config objConfig=ConfigSystem.GetConfig();
					if(objConfig!=null)
						this.txtActive.Text=objConfig.Author;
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
			this.DemoCheck=false;
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnActive.Click += new System.EventHandler(this.btnActive_Click);
			this.btnDemo.Click+=new EventHandler(this.btnDemo_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
		private void btnActive_Click(object sender, System.EventArgs e)
		{
			string strActive=this.txtActive.Text.Trim();
			string strCpu=Enc.GetCPUInfo();
			// The expected code is derived from this machine's CPU string, so a code accepted here
			// matches only the machine it was computed for.
			string strInputActive=Enc.GetActive(strCpu);
			if(strActive==strInputActive)
			{
				Config objConfig=ConfigSystem.GetConfig();
				if(objConfig!=null)
				{
					objConfig.Author=strActive;
					objConfig.Save();
				}
				else
				{
					objConfig=new Config();
					objConfig.Id="1";
					objConfig.IsFirst="Y";		
					objConfig.PrintCount=20;
					// The start date is saved encrypted under a key derived from the CPU string,
					// so Welcome.aspx must use the same CPU-derived key to read it.
					objConfig.UserDate=Enc.Encrypt(DateTime.Now.ToShortDateString(),Enc.EncKey(strCpu));
					objConfig.Save();
				}
				this.Application["Author"]="Y";
				this.lblMessage.Text="激活成功,感谢你对本系统的支持";
				this.lblMessage.Visible=true;		
			}
			else
			{
				this.lblMessage.Text="您的激活码不正确";
				this.lblMessage.Visible=true;					
			}
		}

		private void btnDemo_Click(object sender, System.EventArgs e)
		{
			Config objConfig=ConfigSystem.GetConfig();
			string strCpu=Enc.GetCPUInfo();
			if(objConfig!=null)
			{
				// An existing start date is kept, so pressing the trial button again does not
				// restart the period; only an empty UserDate receives today's date.
				if(objConfig.UserDate=="")
				{
					objConfig.UserDate=Enc.Encrypt(DateTime.Now.ToShortDateString(),Enc.EncKey(strCpu));
					objConfig.Save();
				}
			}
			else
			{
				objConfig=new Config();
				objConfig.Id="1";
				objConfig.IsFirst="Y";		
				objConfig.PrintCount=20;
				objConfig.UserDate=Enc.Encrypt(DateTime.Now.ToShortDateString(),Enc.EncKey(strCpu));
				objConfig.Save();
			}
			this.Application["Demo"]="Y";
			// Passing true ends the current response once the redirect is issued.
			this.Response.Redirect("Welcome.aspx",true);	
		} 
	}
}
