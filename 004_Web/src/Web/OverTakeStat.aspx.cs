/*
 * Lets the user pick a production line and a start and end date, with each date built from year,
 * month and day lists, then opens the OverTakeStatDetail.aspx report in a new browser window. The
 * date lists are filled and set to today on first load. Changing a year or month rebuilds the
 * matching day list through Common.BindDayTo so the days fit that month. Button1 turns the
 * selections into short date strings and passes line, from and end in the query string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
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
	public class OverTakeStat : BasePage 
	{
		protected System.Web.UI.WebControls.DropDownList drpDay;
		protected System.Web.UI.WebControls.DropDownList drpMonth;
		protected System.Web.UI.WebControls.DropDownList drpYear;
		protected System.Web.UI.WebControls.DropDownList drpEDay;
		protected System.Web.UI.WebControls.DropDownList drpEMonth;
		protected System.Web.UI.WebControls.DropDownList drpEYear;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DropDownList ddlLineId;
	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			if ( !Page.IsPostBack )
			{
				//绑定生产线
				DataTable dt=LineSystem.AllLine("Y");

            
				// The added "所有" item has an empty value, which OverTakeStatDetail reads as all
				// lines.
				Common.BindDrop(this.ddlLineId,dt,"Code","Id","所有","");
				
				//此处初始化开始日期结束日期//显示(年,月,日)初始化　start
				Common.BindDropDate(drpYear,drpMonth,drpDay);
				Common.BindDropDate(drpEYear,drpEMonth,drpEDay);   
				// BindDropDate runs first so the lists have items before this call selects today's
				// date.
				Common.BindDrop(drpYear,drpMonth,drpDay,DateTime.Now);
				Common.BindDrop(drpEYear,drpEMonth,drpEDay,DateTime.Now);
			}
			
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
			this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpYear_SelectedIndexChanged);
			this.drpMonth.SelectedIndexChanged += new System.EventHandler(this.drpMonth_SelectedIndexChanged);
			this.drpEYear.SelectedIndexChanged += new System.EventHandler(this.drpEYear_SelectedIndexChanged);
			this.drpEMonth.SelectedIndexChanged += new System.EventHandler(this.drpEMonth_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void Button1_Click(object sender, System.EventArgs e)
		{
			//生产线ID
			string lineId=this.ddlLineId.SelectedItem.Value;
        
			//起始时间
			string from,end;
			DateTime applicationTime=Common.GetApplicationTime(drpYear,drpMonth,drpDay);
			// ToShortDateString uses the server's current culture, so the dates travel in that
			// format and OverTakeStatDetail passes them on as text.
			from=applicationTime.ToShortDateString();
			//结束时间
			applicationTime=Common.GetApplicationTime(drpEYear,drpEMonth,drpEDay);            
			end=applicationTime.ToShortDateString();


			// The report opens through a script written into the response, so this page stays in
			// place with its selections.
			this.Response.Write("<script> window.open('OverTakeStatDetail.aspx?line="+lineId+"&from="+from+"&end="+end+"','_blank')</script>");         

		}

		private void drpMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The year and month handlers make the same call, so the day list is always rebuilt
			// from both current values.
			Common.BindDayTo(drpDay,Convert.ToInt16(drpYear.SelectedItem.Value),Convert.ToInt16(drpMonth.SelectedItem.Value));
		}

		private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			Common.BindDayTo(drpDay,Convert.ToInt16(drpYear.SelectedItem.Value),Convert.ToInt16(drpMonth.SelectedItem.Value));
		}

		private void drpEYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			Common.BindDayTo(drpEDay,Convert.ToInt16(drpEYear.SelectedItem.Value),Convert.ToInt16(drpEMonth.SelectedItem.Value));
		}

		private void drpEMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Common.BindDayTo(drpEDay,Convert.ToInt16(drpEYear.SelectedItem.Value),Convert.ToInt16(drpEMonth.SelectedItem.Value));
		}



	}
}
