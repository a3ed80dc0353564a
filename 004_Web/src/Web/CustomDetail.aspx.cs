/*
 * Shows every customer that CustomSystem.AllCustom returns for the optional Id query value, as
 * rows of a DataList. Each row carries a Custom_C user control that binds its own records. The
 * company name comes from Application["CompanyInfo"], which ConfigWeb sets after a successful
 * save.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.Web.Controls;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// CustomDetail 的摘要说明。
	/// </summary>
	public class CustomDetail : BasePage
	{
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				string strId="" ;
				lblCompanyName.Text=	this.Application["CompanyInfo"].ToString()  ;
				if(Request.QueryString["Id"]!=null)
				{	strId=Request.QueryString["Id"] ;        }
				DataTable dt=CustomSystem.AllCustom(strId,"") ;
				DataList1.DataSource=dt ;
				DataList1.DataKeyField="Id" ;
				DataList1.DataBind() ;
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
			this.DataList1.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void DataList1_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			// 显示子记录。
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType ==ListItemType.AlternatingItem)
			{
				// Header, footer and separator rows are skipped by the type check. For a data row,
				// its key from DataKeyField "Id" becomes the control's CID before Bind, so each
				// control binds against its own row's Id.
				Custom_C cus = (Custom_C)e.Item.FindControl("Custom_C1");
				if(cus!=null)
				{
					cus.CID=this.DataList1.DataKeys[ e.Item.ItemIndex ].ToString()  ;
					cus.Bind() ;
				}							   
			}
		}
	}
}
