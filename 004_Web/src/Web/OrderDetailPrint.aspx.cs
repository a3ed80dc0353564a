/*
 * Fills a print layout for one order: on the first request only, it retrieves the OrderHead named
 * by the "Id" query string and, if that record exists, writes its code, insert date and remark,
 * plus the linked customer's code, name, linkman, phone and address, into labels.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// OrderDetailPrint 的摘要说明。
	/// </summary>
	public class OrderDetailPrint : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label txtCustomCode;
		protected System.Web.UI.WebControls.Label txtCustomName;
		protected System.Web.UI.WebControls.Label txtLinkman;
		protected System.Web.UI.WebControls.Label txtPhone;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblRemark;
	
		/// <summary>
		/// Labels are filled only on the first GET. On a postback they keep whatever text view
		/// state restores.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			if(!this.Page.IsPostBack)
			{
				string MasterID="";
				if(Request.QueryString["Id"]!=null)
				{
					MasterID=Request.QueryString["Id"];
				}
				
				OrderHead theOrderHead= new OrderHead();
				theOrderHead.Id=MasterID;
				theOrderHead.Retrieve();
				// If no order is found, every label keeps its markup text. If the customer is
				// missing, only the customer labels stay empty and the remark is still filled.
				if(theOrderHead.IsPersistent)
				{
					lblCode.Text=theOrderHead.Code;
					lblInsertDate.Text=theOrderHead.InsertDate.ToShortDateString();
					
					Custom theCustom=new Custom();
					theCustom.Id=theOrderHead.CustomId;
					theCustom.Retrieve();
					if(theCustom.IsPersistent)
					{
						txtCustomCode.Text=theCustom.Code;
						txtCustomName.Text=theCustom.Name;
						txtLinkman.Text=theCustom.LinkMan;
						txtPhone.Text=theCustom.Telephone;
						// Address and remark pass through Common.GetHtmlCode before display. The
						// other fields are shown as they are.
						lblAddress.Text=Common.GetHtmlCode(theCustom.Address);	
					}
					lblRemark.Text=Common.GetHtmlCode(theOrderHead.Remark);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
