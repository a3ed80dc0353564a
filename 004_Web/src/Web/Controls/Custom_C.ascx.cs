/*
 * Shows one Custom record read-only. The host stores the id through CID in ViewState under "ID",
 * so it persists across postbacks, and then calls Bind. Bind retrieves the Custom by that id and
 * writes its fields into labels. Page_Load does nothing, so data appears only after an explicit
 * Bind.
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
	///		Custom_C 的摘要说明。
	/// </summary>
	public abstract class Custom_C : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label lblLinkman;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label Label6;
	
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
			// CID must be set first: a missing ViewState key yields null and ToString throws. An
			// empty id leaves the labels as they are.
			string cid = ViewState["ID"].ToString();
			if (cid != "")
			{
				Custom custom = new Custom();
				custom.Id = cid;
				custom.Retrieve();
				// When IsPersistent is false after Retrieve, no label is touched.
				if (custom.IsPersistent)
				{
					// Every string field, Flag included, is HTML-encoded, so markup characters in
					// stored values show as literal text. Only InsertDate is converted with
					// ToString.
					lblCode.Text = HttpUtility.HtmlEncode(custom.Code) ;
					lblName.Text = HttpUtility.HtmlEncode(custom.Name) ;
					lblLinkman.Text = HttpUtility.HtmlEncode(custom.LinkMan) ;
					lblPhone.Text = HttpUtility.HtmlEncode(custom.Telephone) ;
					lblAddress.Text = HttpUtility.HtmlEncode(custom.Address) ;
					lblFlag.Text = HttpUtility.HtmlEncode(custom.Flag) ;
					lblInsertDate.Text = custom.InsertDate.ToString();
					lblInsertOperater.Text = HttpUtility.HtmlEncode(custom.InsertOperater);
				}
			}
		}

		/// <summary>
		/// Shares the ViewState key "ID" with Bind; the getter throws if nothing has been stored
		/// yet.
		/// </summary>
		public string CID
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
