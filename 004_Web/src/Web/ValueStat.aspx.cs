/*
 * Lets a user pick a production line, a name, and start and end dates from year, month and day
 * lists. The user can then open a value statistics report in a new window or save those settings
 * as a named statistics record. Saved records are listed in a grid that supports deletion, and
 * each report window receives its parameters through the query string. Day lists are rebuilt
 * whenever a year or month changes, so the available days follow the selected month.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// ValueStat 的摘要说明。
	/// </summary>
	public class ValueStat : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DropDownList drpMonth;
		protected System.Web.UI.WebControls.DropDownList drpYear;
		protected System.Web.UI.WebControls.DropDownList drpEDay;
		protected System.Web.UI.WebControls.DropDownList drpEMonth;
		protected System.Web.UI.WebControls.DropDownList drpEYear;
		protected System.Web.UI.WebControls.DropDownList drpDay;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.DropDownList ddlLine;
		protected System.Web.UI.WebControls.DataGrid grid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal p=CurrentUser();
			// Uses the same permission code as the detail page opened from here.
			CheckPermissionPage(p.Id, "", "710");
			lblMessage.Visible=false;
			ResponseWriteDeleteScript();
			if(!this.Page.IsPostBack)
			{				
				System.Data.DataTable dt=Evmero.Syvitor.BusinessFacade.LineSystem.AllLine("Y");
				Evmero.Syvitor.Framework.Common.BindDrop(this.ddlLine,dt,"Code","Id","所有","");
				// Both date triplets are filled with their choices and then set to today, so start
				// and end default to the same day.
				Evmero.Syvitor.Framework.Common.BindDropDate(drpYear,drpMonth,drpDay);
				Evmero.Syvitor.Framework.Common.BindDropDate(drpEYear,drpEMonth,drpEDay);
				Evmero.Syvitor.Framework.Common.BindDrop(drpYear,drpMonth,drpDay,DateTime.Now);
				Evmero.Syvitor.Framework.Common.BindDrop(drpEYear,drpEMonth,drpEDay,DateTime.Now);
				this.BindGrid();
			}
		}
		private void BindGrid()
		{
			// The grid always lists every saved record, regardless of the filter controls above
			// it.
			System.Data.DataTable dt=Evmero.Syvitor.BusinessFacade.ValueStatSystem.AllValueStat();
			Evmero.Syvitor.Framework.Common.ReSet(grid,dt.DefaultView);
			this.grid.DataSource=dt;
			this.grid.DataBind();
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
			this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpYear_SelectedIndexChanged);
			this.drpMonth.SelectedIndexChanged += new System.EventHandler(this.drpMonth_SelectedIndexChanged);
			this.drpEYear.SelectedIndexChanged += new System.EventHandler(this.drpEYear_SelectedIndexChanged);
			this.drpEMonth.SelectedIndexChanged += new System.EventHandler(this.drpEMonth_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the start day list for the chosen year and month; Convert.ToInt16 throws if
			// a selected value is not numeric.
			Evmero.Syvitor.Framework.Common.BindDayTo(drpDay,System.Convert.ToInt16(drpYear.SelectedItem.Value),System.Convert.ToInt16(this.drpMonth.SelectedItem.Value));
		}

		private void drpMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.Framework.Common.BindDayTo(drpDay,System.Convert.ToInt16(drpYear.SelectedItem.Value),System.Convert.ToInt16(this.drpMonth.SelectedItem.Value));
		}

		private void drpEYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Works like the start handlers above, but for the end date triplet.
			Evmero.Syvitor.Framework.Common.BindDayTo(drpEDay,System.Convert.ToInt16(drpEYear.SelectedItem.Value),System.Convert.ToInt16(this.drpEMonth.SelectedItem.Value));
		}

		private void drpEMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.Framework.Common.BindDayTo(drpEDay,System.Convert.ToInt16(drpEYear.SelectedItem.Value),System.Convert.ToInt16(this.drpEMonth.SelectedItem.Value));
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string line=this.ddlLine.SelectedItem.Value;
			string name=this.txtName.Text.Trim();
			DateTime sysFrom=Evmero.Syvitor.Framework.Common.GetApplicationTime(drpYear,drpMonth,drpDay);
			DateTime sysEnd=Evmero.Syvitor.Framework.Common.GetApplicationTime(drpEYear,drpEMonth,drpEDay);
			// Dates are sent as short date strings in the server culture and the name is
			// URI-escaped; the report page reads these same keys (from, end, line, name). The
			// script is written straight into the response, so the window opens when the reloaded
			// page runs in the browser.
			string WindowsOpenString="<script>window.open('ValueStatDetail.aspx?from="+sysFrom.ToShortDateString()+"&end="+sysEnd.ToShortDateString()+"&line="+this.ddlLine.SelectedItem.Value+"&name="+Uri.EscapeDataString(name)+"')</script>";
			Response.Write(WindowsOpenString);
		}
		private void Button2_Click(object sender, System.EventArgs e)
		{
			string line=this.ddlLine.SelectedItem.Value;
			string name=this.txtName.Text.Trim();
			DateTime sysFrom=Evmero.Syvitor.Framework.Common.GetApplicationTime(drpYear,drpMonth,drpDay);
			DateTime sysEnd=Evmero.Syvitor.Framework.Common.GetApplicationTime(drpEYear,drpEMonth,drpEDay);
			// Identical to Button1_Click except that the target is ValueStatDetailAll.aspx.
			string WindowsOpenString="<script>window.open('ValueStatDetailAll.aspx?from="+sysFrom.ToShortDateString()+"&end="+sysEnd.ToShortDateString()+"&line="+this.ddlLine.SelectedItem.Value+"&name="+Uri.EscapeDataString(name)+"')</script>";
			Response.Write(WindowsOpenString);
		}
		
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			string line=this.ddlLine.SelectedItem.Value;
			string name=this.txtName.Text.Trim();
			DateTime sysFrom=Evmero.Syvitor.Framework.Common.GetApplicationTime(drpYear,drpMonth,drpDay);
			DateTime sysEnd=Evmero.Syvitor.Framework.Common.GetApplicationTime(drpEYear,drpEMonth,drpEDay);
			//Save
			Evmero.Syvitor.BusinessRules.ValueStat valuestat=new Evmero.Syvitor.BusinessRules.ValueStat();
			// Each save takes a fresh id from GetTableId for the ValueStat table, so it adds a new
			// record rather than updating an existing one.
			valuestat.Id=Evmero.Syvitor.BusinessFacade.LoginSystem.GetTableId("ValueStat").ToString();
			valuestat.Name=name;
			valuestat.FromDate=sysFrom;
			valuestat.EndDate=sysEnd;
			valuestat.LineId=ddlLine.SelectedItem.Value;
			valuestat.Save();

			// The success message is reached only if Save returned without throwing, and the grid
			// is rebound so the new record appears.
			lblMessage.Text="成功：保存统计记录成功";
			lblMessage.Visible=true;
			this.BindGrid();
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			grid.SelectedIndex=e.Item.ItemIndex;
			// The id comes from the grid's DataKeys at the clicked row's index; an empty key makes
			// the command do nothing.
			string id=this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if(id!="")
			{
				Evmero.Syvitor.BusinessRules.ValueStat valuestat=new Evmero.Syvitor.BusinessRules.ValueStat();
				valuestat.Id=id;
				valuestat.Delete();
				// Rebinding after the delete removes the row from the list before the message is
				// shown.
				this.BindGrid();
				lblMessage.Text="成功：删除记录成功";
				lblMessage.Visible=true;
			}
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem )
			{
				e.Item.Cells[2].Text=Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(e.Item.Cells[2].Text.Trim());
				// An empty line code is shown as "所有" (all lines), matching the empty value that
				// the line list uses for its all entry.
				if(e.Item.Cells[2].Text == "")
				{
					e.Item.Cells[2].Text = "所有";
				}
			}

		}
	}
}
