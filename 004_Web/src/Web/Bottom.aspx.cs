/*
 * Shows a licence-status tag in the bottom frame from application-wide flags, checked in a fixed
 * order: activated wins over trial and trial over expired. If none of the flags is "Y", the label
 * keeps the text it was given in the markup.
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
	///		Bottom 的摘要说明。
	/// </summary>
	public class Bottom : BasePage
	{
		protected System.Web.UI.WebControls.Label lblVersion;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(this.Application["Author"]!=null&&this.Application["Author"].ToString()=="Y")
			{
				// Each branch returns at once, so only the first matching flag sets the text, even
				// when several flags are "Y" together.
				this.lblVersion.Text="[激活版]";
				return;
			}
			if(this.Application["Demo"]!=null&&this.Application["Demo"].ToString()=="Y")
			{
				this.lblVersion.Text="[试用版]";
				return;
			}
			if(this.Application["Expire"]!=null&&this.Application["Expire"].ToString()=="Y")
			{
				this.lblVersion.Text="[版本过期]";
				return;
			}							
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// DemoCheck is cleared before base.OnInit is called, so the flag already holds false
			// while BasePage initialises.
			this.DemoCheck=false;
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
