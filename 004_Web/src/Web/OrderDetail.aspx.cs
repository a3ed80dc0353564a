/*
 * Shows one order head chosen by the "Id" query string, together with its customer and its order
 * rows. Page_Load retrieves the OrderHead and, only when it is persistent, fills the header
 * labels, looks up the linked Custom record for the customer labels, and binds the rows from
 * OrderTicketSystem.AllOrder to DataList1. As each data row is bound, DataList1_ItemDataBound
 * passes that row's data key as MId to a nested OrderDetail_C control and tells it to bind.
 * Page_Load has no IsPostBack test, so all of this runs again on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// OrderDetail 汇总/// </summary>
	public class OrderDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblTime;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblCustomCode;
		protected System.Web.UI.WebControls.Label lblCustomName;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label lblLinkman;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.Label lblNetPrice;
		protected System.Web.UI.WebControls.Label Label19;
		
	
		/// <summary>
		/// A missing "Id" leaves MasterID as "", which is still passed to Retrieve. When no
		/// persistent record comes back, every label keeps its markup text and DataList1 is not
		/// bound.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal thePrincipal = CurrentUser();
			string MasterID="";
			if(Request.QueryString["Id"]!=null)
			{
				MasterID=Request.QueryString["Id"];
			}
			
			OrderHead theOrderHead= new OrderHead();
			theOrderHead.Id=MasterID;
			theOrderHead.Retrieve();
			if(theOrderHead.IsPersistent)
			{
				// Application["CompanyInfo"] must be set at application level, because calling
				// ToString on a missing entry throws a NullReferenceException.
				lblCompanyName.Text=Application["CompanyInfo"].ToString();
				lblCode.Text=theOrderHead.Code;
				lblDate.Text=theOrderHead.InsertDate.ToShortDateString();
				lblTime.Text=theOrderHead.InsertDate.ToShortTimeString();
				lblOperater.Text=theOrderHead.InsertOperater;
				lblFlag.Text=OrderTicketSystem.GetFlagName(theOrderHead.Flag);
				lblNetPrice.Text=OrderTicketSystem.GetNetPrice(theOrderHead.Id).ToString();
				Custom theCustom=new Custom();
				theCustom.Id=theOrderHead.CustomId;
				theCustom.Retrieve();
				if(theCustom.IsPersistent)
				{
					lblCustomCode.Text=theCustom.Code;
					lblCustomName.Text=theCustom.Name;
					lblLinkman.Text=theCustom.LinkMan;
					// Address and Remark go through Common.GetHtmlCode before they reach
					// Label.Text, while the other customer fields are assigned as they are.
					lblAddress.Text=Common.GetHtmlCode(theCustom.Address);
					lblPhone.Text=theCustom.Telephone;
				}
				lblRemark.Text=Common.GetHtmlCode(theOrderHead.Remark);
				
				DataTable theBill=OrderTicketSystem.AllOrder(MasterID);
				DataList1.DataSource=theBill;
				DataList1.DataMember="Id";
				DataList1.DataBind();
			}
		}

		/// <summary>
		/// Header, footer and separator items are skipped, so only Item and AlternatingItem rows
		/// get a nested control. If a row's template has no "OrderDetail_C1", FindControl returns
		/// null and the row is left alone. MId is assigned before Bind, so the control already has
		/// the row's key when it binds.
		/// </summary>
		private void DataList1_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				Controls.OrderDetail_C OrderDetail1=(Controls.OrderDetail_C)e.Item.FindControl("OrderDetail_C1");
				if(OrderDetail1!=null) 
				{
					OrderDetail1.MId=DataList1.DataKeys[e.Item.ItemIndex].ToString();
					OrderDetail1.Bind();
				}
			}
		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and ItemDataBound handlers are
		/// attached before the page raises those events.
		/// </summary>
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
		
	}
}
