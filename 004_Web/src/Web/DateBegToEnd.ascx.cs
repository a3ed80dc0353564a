/*
 * Date-range picker built from two year/month/day drop-down triples, one for the start and one for
 * the end. On first load both triples are filled and set to the current date. On postbacks the
 * selections persist, and changing a year or month rebuilds that triple's day list to match the
 * month's length. Bdate and Edate read the selections back as DateTime values.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;

	/// <summary>
	///		DateBegToEnd 的摘要说明。
	/// </summary>
	public abstract class DateBegToEnd : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DropDownList drpDay;
		protected System.Web.UI.WebControls.DropDownList drpMonth;
		protected System.Web.UI.WebControls.DropDownList drpYear;
		protected System.Web.UI.WebControls.Label lblBdate;
		protected System.Web.UI.WebControls.Label lblEdate;
		protected System.Web.UI.WebControls.DropDownList drpEDay;
		protected System.Web.UI.WebControls.DropDownList drpEMonth;
		protected System.Web.UI.WebControls.DropDownList drpEYear;
		protected System.Web.UI.HtmlControls.HtmlTable MemberInfo;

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
			this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpYear_SelectedIndexChanged);
			this.drpMonth.SelectedIndexChanged += new System.EventHandler(this.drpMonth_SelectedIndexChanged);
			this.drpEYear.SelectedIndexChanged += new System.EventHandler(this.drpEYear_SelectedIndexChanged);
			this.drpEMonth.SelectedIndexChanged += new System.EventHandler(this.drpEMonth_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (! IsPostBack)
			{
				// Runs only on the first request, so a postback does not overwrite the user's
				// choices.
				InitPage();
			}
		}

		private void InitPage()
		{			
			//绑定起始日期下拉框
			BindDropDate(drpYear,drpMonth,drpDay);
			// Each day list needs its year and month lists filled first, because its length comes
			// from the selected year and month.
			BindDropDate(drpEYear,drpEMonth,drpEDay);
			
			//默认为系统当前时间
			Common.BindDrop(drpYear,drpMonth,drpDay,DateTime.Now);
			// The lists are filled first and only then set to today.
			Common.BindDrop(drpEYear,drpEMonth,drpEDay,DateTime.Now);
		}

		private void BindDropDate(DropDownList yearList,DropDownList monthList,DropDownList dayList)
		{
			Common.BindYearTo(yearList,2003,36);
			Common.BindMonthTo(monthList);
			//默认绑定当前月的最大天数
			Common.BindDayTo(dayList,Convert.ToInt16(yearList.SelectedItem.Value),Convert.ToInt16(monthList.SelectedItem.Value));
		}
		
		private DateTime GetApplicationTime(DropDownList yearList,DropDownList monthList,DropDownList dayList)
		{
			// new DateTime throws if the chosen day does not exist in the chosen month, which is
			// why the day list is rebuilt whenever the year or month changes.
			return new DateTime(int.Parse(yearList.SelectedItem.Value),
				int.Parse(monthList.SelectedItem.Value),
				int.Parse(dayList.SelectedItem.Value));
		}

		/// <summary>
		/// 获取开始查询日期
		/// </summary>
		public System.DateTime Bdate
		{
			get
			{
				return GetApplicationTime(drpYear,drpMonth,drpDay);
			}
		}
		/// <summary>
		/// 查询终止日期
		/// </summary>
		public System.DateTime Edate
		{
			get
			{
				DateTime dc = GetApplicationTime(drpEYear,drpEMonth,drpEDay);
				// Moves the end to 23:59 of the chosen day so that day falls inside the range;
				// seconds stay at zero.
				dc=dc.AddHours(23);
				return dc.AddMinutes(59);
			}
		}
	
		/// <summary>
		/// Same rebind as for a month change, because a year change can alter February's length.
		/// </summary>
		private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Common.BindDayTo(drpDay,Convert.ToInt16(drpYear.SelectedItem.Value),Convert.ToInt16(drpMonth.SelectedItem.Value));
		}

		private void drpMonth_SelectedIndexChanged(object sender, System.EventArgs e)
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
