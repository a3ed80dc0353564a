/*
 * Landing page after login. When the trial flag is on and a Config exists, it decrypts the stored
 * start date with the CPU-derived key. After 30 days it sets Application["Expire"] and sends the
 * user to Demo.aspx, and an empty decrypted date sends them there too. The admin account is then
 * sent to the configuration page while no Config exists or IsFirst is "Y".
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
	///		Welcome 的摘要说明。
	/// </summary>
	public class Welcome : BasePage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal objSender=CurrentUser();
			Config obj=ConfigSystem.GetConfig();
			
			//演示版处理
			if(this.Application["Demo"]!=null&&this.Application["Demo"].ToString()=="Y"&&obj!=null)
			{
				string strDate=Enc.Decrypt(obj.UserDate,Enc.EncKey(Enc.GetCPUInfo()));
				if(strDate!="")
				{
					// The date was written with ToShortDateString, so it carries no time and
					// parses to midnight.
					DateTime dt=DateTime.Parse(strDate);
					// A trial started on 1 March expires once the clock passes midnight on 31
					// March.
					if(dt.AddDays(30)<DateTime.Now)
					{
						this.Application["Expire"]="Y";
						this.Response.Redirect(this.Request.ApplicationPath+"/Demo.aspx",true);
					}
				}
				else
				{
					this.Response.Redirect(this.Request.ApplicationPath+"/Demo.aspx",true);
				}
			}
			
			//系统初始化处理
			if(objSender.Id.ToLower()=="admin")
			{
				if(obj==null)
				{
					this.Response.Redirect("Modules/BaseSettings/ConfigWeb.aspx?IsFirst=Y",true);
					return;
				}
				else
				{
				   if(obj.IsFirst=="Y")
					   this.Response.Redirect("Modules/BaseSettings/ConfigWeb.aspx?IsFirst=Y",true);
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
		   this.Load +=new EventHandler(this.Page_Load);
		}
		#endregion
	}
}
