/*
 * Header frame. Client-side onClick scripts on its buttons open the profile editor or the licence
 * page in the "main" frame, or ask the user to confirm logout. On first load it shows the
 * logged-in Principal's id and name, both in red with a super-administrator tag when IsSuper is
 * "Y". Logout clears Session["User"] and sends the whole frameset back to Default.aspx.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;

	/// <summary>
	///		Top 的摘要说明。
	/// </summary>
	public class Top : BasePage
	{
		protected System.Web.UI.WebControls.Label lblId;
		protected System.Web.UI.WebControls.Button btnModify;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Button btnActive;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.btnModify.Attributes.Add("onClick","Javascript:window.open('Modules/UserSettings/SelfModify.aspx','main')");
			// Returning false cancels the postback, so btnActive_Click is never reached from the
			// browser; btnModify's script does not return false, so it still posts back to its
			// empty handler.
			this.btnActive.Attributes.Add("onClick","Javascript:window.open('Demo.aspx','main');return false;");
			// If the user cancels the dialog the script returns false and no postback reaches
			// Button1_Click.
			this.Button1.Attributes.Add("onClick","javascript:return confirm('确定要退出吗?')");
			if(!Page.IsPostBack)
			{
				this.InitPage();
			}
		}
		
		private void InitPage()
		{
			// With no user in the session the labels keep their markup text.
			if(Session["User"]!=null)
			{
				Principal principal=(Principal)Session["User"];
				lblId.Text=principal.Id;		
				lblUserName.Text=principal.UserName;
				if(principal.IsSuper=="Y")
				{
					this.lblId.Text+="[超级管理员]";
					this.lblId.ForeColor=Color.Red;
					this.lblUserName.ForeColor=this.lblId.ForeColor;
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
			this.btnActive.Click+=new EventHandler(this.btnActive_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnModify.Click +=new EventHandler(this.btnModify_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			//退出系统
			Session["User"]=null;
			// Assigning parent.location replaces the whole frameset with the login page, not just
			// this frame.
			Response.Write("<script>parent.location='"+Request.ApplicationPath+"/Default.aspx'</script>");
		}

		private void btnActive_Click(object sender, System.EventArgs e)
		{
		}

		private void btnModify_Click(object sender, System.EventArgs e)
		{
		}
	}
}
