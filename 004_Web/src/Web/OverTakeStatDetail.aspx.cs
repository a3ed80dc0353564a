/*
 * Renders the over-take statistics report opened from OverTakeStat. It reads line, from and end
 * from the query string, stores them in view state, and binds DataList1 to the rows from
 * InventorySystem.GetOverTakeStatLine. For each data item, the embedded OverTakeStat_C control
 * gets the row's key and the date range, binds itself, and adds its Amount to the running field
 * All. After binding, All is rounded to four decimals and shown as the grand total.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	public class OverTakeStatDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblDateTime;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblTotal;
		protected System.Web.UI.WebControls.Label lblOperater;

		/// <summary>
		/// All is a running sum that starts at 0 on each request and is only added to while
		/// DataList1 binds.
		/// </summary>
		double All=0;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.lblCompanyName.Text=Application["CompanyInfo"].ToString();
				string startdate="";
				string enddate="";
				string lineId="";
				
				if(Request.QueryString["from"]!=null)
				{
					startdate=Request.QueryString["from"];
				}  
				if(Request.QueryString["end"]!=null)
				{
					enddate=Request.QueryString["end"];
				}  
				
				if(Request.QueryString["line"]!=null)
				{
					lineId=Request.QueryString["line"];
				}  


				// BindGrid and the item handler read the range and line back from view state, so
				// these values must be stored before BindGrid runs.
				ViewState["from"]=startdate;
				ViewState["end"]=enddate;
			

				// HtmlEncode keeps the query-string text from being read as markup in the label.
				lblDate.Text+=Server.HtmlEncode(startdate+" --- "+enddate);
				if(lineId!="")
				{
					this.lblLine.Text+=LineSystem.GetLineCode(lineId);
				}
				else
				{
					this.lblLine.Text+="所有";
				}
                
				ViewState["line"]=lineId;
				this.BindGrid();

				// This must follow BindGrid, since All is only summed during its ItemDataBound
				// events; for example, item amounts 1.23456 and 2 are shown as 3.2346.
				this.lblTotal.Text=Math.Round(this.All,4).ToString();
			}
		}

		private void BindGrid()
		{
			string lineId=ViewState["line"].ToString();
			string from=ViewState["from"].ToString();
			string end=ViewState["end"].ToString();

			DataTable dtLine=InventorySystem.GetOverTakeStatLine(lineId,from,end);


			DataView dvLine=dtLine.DefaultView;



			DataList1.DataSource=dvLine;
			this.DataList1.DataBind();


			this.lblDateTime.Text=DateTime.Now.ToString();
			lblOperater.Text=this.CurrentUser().Id;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			if (e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				Evmero.Syvitor.Web.Controls.OverTakeStat_C statline=(Evmero.Syvitor.Web.Controls.OverTakeStat_C)e.Item.FindControl("OverTakeStat_C1");

		
				if(statline!=null)
				{
					// DataKeys gives each item's key by ItemIndex, and that key becomes the
					// control's MId.
					statline.MId=this.DataList1.DataKeys[e.Item.ItemIndex].ToString();
					statline.From=this.ViewState["from"].ToString();
					statline.End=this.ViewState["end"].ToString();
					statline.Bind();
					this.All+=statline.Amount;
				}
			}
		}
	}


	
}
