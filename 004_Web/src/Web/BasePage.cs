/*
 * Base page that prepares every request in OnInit. It sends a browser without Session["User"] back
 * to Default.aspx, configures the database from the file named by the DatabaseConfig app setting,
 * and runs the Enc check. It also loads the company name and page size into Application state and
 * attaches the Load and Error handlers. The "DatabaseSetting" and "Author" flags are set to "Y" in
 * Application state only after their step succeeds, so each step repeats until then. Derived pages
 * call CurrentUser and CheckPermissionPage, and both end the response when they fail.
 */
using System;
using System.Web;
using System.Collections;
using System.Configuration;
using System.Data.SqlClient;

using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// BasePage 类的摘要说明。
	/// </summary>
	public class BasePage:System.Web.UI.Page
	{
		/// <summary>
		/// OnInit reads validate, so a derived page must change it, directly or through
		/// DefaultValidate, before OnInit runs, for example in its constructor. DemoCheck likewise
		/// turns the Enc check in OnInit on or off.
		/// </summary>
		protected bool validate=true;
		///默认是需要身份验证的
		protected bool DemoCheck=true;
		///默认是需要身份验证的

		public BasePage()
		{
		}
		public bool DefaultValidate
		{
			set{ validate = value; }
			get{ return validate; }
		}

		override protected void OnInit(EventArgs e)
		{
			base.OnInit(e);	
			// The session is checked only on a first request. The script sets parent.location, so
			// a page shown inside a frame replaces the whole frameset. The response is not ended
			// here, so the rest of OnInit still runs.
			if(validate && !IsPostBack)
			{
				if(Session["User"]==null)
				{
					Response.Write("<script>parent.location='"+Request.ApplicationPath+"/Default.aspx'</script>");			
				}
			}
            
			//是否已对数据库进行设置
			if(Application["DatabaseSetting"]==null || Application["DatabaseSetting"].ToString()!="Y")
			{
				// The path is made to end in "/" before the setting is appended: "" becomes "/",
				// and "/Web" becomes "/Web/" plus the DatabaseConfig value. The result is then
				// mapped to a physical file.
				string strPath=Request.ApplicationPath;
				if(strPath=="")
				{
					strPath="/";
				}
				if(!strPath.EndsWith("/"))
				{
					strPath=strPath+"/";
				}				
				
				string strXmlPath=strPath+ConfigurationSettings.AppSettings["DatabaseConfig"].ToString();
				DatabaseSetting.SettingDatabase(Server.MapPath(strXmlPath));
				
				// The flag is set only after SettingDatabase returns, so if that call throws, the
				// next request tries again.
				Application["DatabaseSetting"]="Y";
			}
			
			//身份验证
			if(DemoCheck)
			{
				if(Application["Author"]==null || Application["Author"].ToString()!="Y")
				{
					string ic="";
					try
					{					 	
                        // If Enc.GetCPUInfo throws, the redirect with endResponse true stops the
                        // request, so IsAuthor is never called with an empty value.
                        ic =Enc.GetCPUInfo();
					}
					catch
					{
						Response.Redirect(Request.ApplicationPath+"/Security.aspx",true);
					}
					// After a success, "Author" is stored as "Y" and later requests skip the
					// check. After a failure, the check runs again on every request, and the user
					// is sent to Demo.aspx unless Application["Demo"] is "Y".
					if(Enc.IsAuthor(ic))
					{
						Application["Author"]="Y";
					}
					else
					{
						if(Application["Demo"]==null || Application["Demo"].ToString()!="Y")
						{
							Response.Redirect(Request.ApplicationPath+"/Demo.aspx",true);
						}
					}
				}
			}

			//系统参数配置
			if(Application["CompanyInfo"]==null || Application["PageSize"]==null)
			{
				// If either value is missing, both are reloaded. Without a Config record they fall
				// back to an empty company name and 20 rows per page.
				Config cfg=ConfigSystem.GetConfig();
				if(cfg!=null)
				{
					Application["CompanyInfo"]=cfg.CompanyName;
					Application["PageSize"]=cfg.PrintCount;
				}
				else
				{
                    Application["CompanyInfo"]="";
                    Application["PageSize"]=20;
				}
			}

			//加载错误路径
			this.Load+=new EventHandler(this.BasePage_Load);

			// A new page instance serves each request, so the handlers are attached once per
			// request.
			this.Error +=new EventHandler(BasePage_Error);
			
		}
		
		/// <summary>
		/// Writes the HTML-encoded URL, message, failing method and full exception text, then
		/// clears the error so that ASP.NET does not show its own error page.
		/// </summary>
		protected void BasePage_Error(Object sender,EventArgs e)
		{
			Exception exc=Server.GetLastError();			
			string Err;		
			Err="<link rel=\"stylesheet\" href=\""+Request.ApplicationPath+"/Styles/Site.css\">";
			Err = Err +"<h1>页面出错[Page Error]</h1><hr/>本页发生一个异常 系统管理员请注意.请联系我们以便更好的解决此问题.<br/>An unexpected error has occurred on this page.The system administrators have been notified.Please feel free to contact us with the information surrounding this error.<br/>页面发生于[The error occurred in]: "+Server.HtmlEncode(Request.Url.ToString()) + "<br/>出错信息[Error Message]: <font class=\"Alert\">"+ Server.HtmlEncode(exc.Message)+ "</font><br/>引发异常的方法[Error Method]:"+ Server.HtmlEncode(exc.TargetSite.ToString()) +"<hr/><b> 堆栈跟踪[Stack Trace]:</b><br/>"+ Server.HtmlEncode(exc.ToString());
			Response.Write(Err);
			Server.ClearError();
		}
		/// <summary>
		/// 后退一页
		/// </summary>
		/// <param name="btnBack"></param>
		protected void GoBackFunction(System.Web.UI.WebControls.Button btnBack)
		{
			//后退一页
			if(!IsPostBack)
			{
				// The count starts at -1 on the first request and drops by one on each postback.
				// For example, after two postbacks the button runs history.go(-3), which steps
				// back over those postback entries to the page before. The method must be called
				// on every request, because a postback parses the count saved by the previous one.
				ViewState["Count"]="-1";
				btnBack.Attributes.Add("onclick","history.go("+ViewState["Count"].ToString()+");return false;");
			}
			if(IsPostBack)
			{
				ViewState["Count"]=int.Parse(ViewState["Count"].ToString())-1;
				btnBack.Attributes.Add("onclick","history.go("+ViewState["Count"]+");return false;");
			}
		}

		private void BasePage_Load(object sender, EventArgs e)
		{
			// The stylesheet link is written straight to the response during Load, ahead of the
			// page's rendered markup.
			Response.Write("<link rel=\"stylesheet\" href=\""+Request.ApplicationPath+"/Styles/Site.css\">");
		}

		/// <summary>
		/// Returns the Principal stored in Session["User"]. Without one, it writes the redirect
		/// script and calls Response.End, which stops the request, so callers normally never
		/// receive the null.
		/// </summary>
		protected Evmero.Syvitor.Framework.Principal CurrentUser()
		{
			if(Session["User"]!=null)
			{
				return ( Evmero.Syvitor.Framework.Principal ) Session["User"];
			}
			else
			{
	            Response.Write("<script>parent.location='"+Request.ApplicationPath+"/Default.aspx'</script>");
				Response.End();
				return null;
			}			
		}
		
		/// <summary>
		/// 向客户端脚本
		/// </summary>
		protected void ResponseWriteDeleteScript()
		{			
			// Callers can use the emitted Delete() function as "return Delete()" in an onclick, so
			// the action goes ahead only when the user confirms the dialog.
			Response.Write("<script language='javascript'>\r\n<!-- \r\nfunction Delete()\r\n{\r\nreturn confirm('您确定要删除记录吗？');\r\n}\r\n//-->\r\n</script>");
		}
		
		/// <summary>
		/// 操作权限检查 userId为空，则检查是否超级管理员 返回：True有权限|False无权限
		/// </summary>
		protected void CheckPermissionPage(string userId,string IsSuper, string per)
		{			
			// A false result writes the red no-permission notice and ends the response, so code
			// after the call runs only for permitted users.
			bool blnResult = LoginSystem.CheckPermission(userId,IsSuper, per);			

			if(!blnResult)
			{
				Response.Write("<table width='80%' border=0><tr><td align='center'><font color='red'>您没有此管理权限,请跟超级管理员联系!</font></td></tr></table>");
				Response.End();
			}			
		}
	}
}
