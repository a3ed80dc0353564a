/*
 * Produces a printable production-detail report for a date range and an optional line. On the
 * first request Page_Load takes the range, report name and line either from a stored ValueStat
 * record (the Id query value) or from the from, end, name and line query values. It writes the
 * headings and saves the range and line in ViewState. BindGrid queries
 * ProductSystem.GetValueStatAll with those values and binds the grid, and each sort re-runs
 * BindGrid. grid_ItemDataBound sums the fourth column into the footer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.Web
{
	public class ValueStatDetailAll : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label name;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblDateTime;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.DataGrid grid;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal cUser = CurrentUser();
			CheckPermissionPage(cUser.Id,"","710");
			if(!Page.IsPostBack)
			{
				lblCompanyName.Text = Application["CompanyInfo"].ToString();
				string from = "";
				string end = "";
				string statName="";
				string line="";
				// A non-empty Id takes precedence. The separate query values are read only when Id
				// is missing or empty, and any that is absent stays an empty string.
				if(Request.QueryString["Id"]!=null && Request.QueryString["Id"]!="")
				{
					Evmero.Syvitor.BusinessRules.ValueStat valueStat = new Evmero.Syvitor.BusinessRules.ValueStat();
					valueStat.Id = Request.QueryString["Id"];
					valueStat.Retrieve();
					from = valueStat.FromDate.ToShortDateString();
					end = valueStat.EndDate.ToShortDateString();
					statName = valueStat.Name;
					line = valueStat.LineId;
				}
				else
				{
					if(Request.QueryString["from"]!=null)
					{
						from = Request.QueryString["from"];
					}
					if(Request.QueryString["end"]!=null)
					{
						end = Request.QueryString["end"];
					}
					if(Request.QueryString["name"]!=null)
					{
						statName = Request.QueryString["name"];
					}
					if(Request.QueryString["line"]!=null)
					{
						line = Request.QueryString["line"];
					}
				}
				name.Text = Server.HtmlEncode(statName) + " 产量明细表";
				lblTitle.Text += Server.HtmlEncode(from + " --- " + end);
				ViewState["from"] = from;
				ViewState["end"] = end;
				// An empty line id is labelled as all lines instead of being looked up through
				// LineSystem.
				if(!line.Equals(""))
				{
					lblLine.Text += LineSystem.GetLineCode(line);
				}
				else
				{
					lblLine.Text += "所有";
				}
				// Kept in ViewState because sort postbacks skip this block, but BindGrid still
				// needs the range and line.
				ViewState["line"] = line;
				BindGrid();
			}
		}
		private void BindGrid()
		{
			string from = ViewState["from"].ToString();
			string end = ViewState["end"].ToString();
			string line = ViewState["line"].ToString();
			DataView dataView = ProductSystem.GetValueStatAll(from,end,line).DefaultView;
			Common.ReSet(grid,dataView);
			grid.DataSource = dataView;
			grid.DataBind();
			lblDateTime.Text = DateTime.Now.ToString();
			lblOperater.Text = CurrentUser().Id;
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
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			grid.SelectedIndex = -1;
			Common.SortGrid(grid, e.SortExpression);
			BindGrid();
		}
		/// <summary>
		/// Running total for the footer. Each request gets a new page instance, so it starts at 0.
		/// Items are bound before the footer, so the footer shows the full sum; for example, rows
		/// of 120 and 80 give 200.
		/// </summary>
		double nums = 0;
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// Each data row's fourth cell must hold integer text, because int.Parse throws on
				// anything else.
				nums += int.Parse(e.Item.Cells[3].Text.Trim());
			}
			if(e.Item.ItemType==ListItemType.Footer)
			{
				e.Item.Cells[2].Text = "生产总量：";
				e.Item.Cells[3].Text = nums.ToString();
			}
		}
	}
}
