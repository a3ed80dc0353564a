/*
 * Shows one BOM record read-only. The host sets PId, which stores the id in ViewState under "ID"
 * so it survives postbacks, and then calls Bind. Bind loads the BOM by that id and fills the
 * labels. Page_Load does nothing, so the labels keep their markup text until Bind is called.
 */
namespace Evmero.Syvitor.Web.Controls
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	using CustomValidator=System.Web.UI.WebControls.CustomValidator;

	/// <summary>
	///		BOM_C 的摘要说明。
	/// </summary>
	public abstract class BOM_C : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblCost;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label Label7;
	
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		public void Bind()
		{
			// ViewState returns null for a key that was never set, so PId must be assigned before
			// Bind or ToString throws. An empty id skips loading and leaves every label unchanged.
			string cid = ViewState["ID"].ToString();
			if (cid != "")
			{
				BOM bom = new BOM();
				bom.Id = cid;
				bom.Retrieve();
				// Labels are filled only when IsPersistent is true after Retrieve; otherwise they
				// keep their current text.
				if (bom.IsPersistent)
				{
					// Code, name and operator are HTML-encoded. Cost, price and date come from
					// plain ToString under the current culture. Remark goes through
					// Common.GetHtmlCode instead of HtmlEncode.
					lblCode.Text = HttpUtility.HtmlEncode(bom.Code) ;
					lblName.Text  = HttpUtility.HtmlEncode(bom.Name);
					lblCost.Text=bom.JGCost.ToString();
					lblPrice.Text=bom.JGPrice.ToString();
					lblInsertDate.Text=bom.InsertDate.ToString();
					lblInsertOperater.Text=HttpUtility.HtmlEncode(bom.InsertOperater);
					lblRemark.Text=Common.GetHtmlCode(bom.Remark);
				}
			}
		}

		/// <summary>
		/// Reads and writes the same ViewState key that Bind uses; reading it before any value is
		/// set throws.
		/// </summary>
		public string PId
		{
			get
			{
				return ViewState["ID"].ToString();
			}
			set
			{
				ViewState["ID"]=value;
			}
		}
	}
}
