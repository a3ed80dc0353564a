/*
 * Builds a printable production value summary for a date range and line. The parameters come
 * either from a saved statistics record named by the Id query value, or from the from, end, name
 * and line query values. InitPage resolves these parameters once and keeps them in view state, and
 * BindGrid reads them back. BindGrid must therefore run after InitPage on the first request, and a
 * sort postback reuses the stored values. As rows bind, each row's amount is worked out and added
 * to two running totals, which the footer then shows.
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
	/// ValueStatDetail 的摘要说明。
	/// </summary>
	public class ValueStatDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblDateTime;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.Label name;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.DataGrid grid;

        /// <summary>
        /// These running totals are filled by grid_ItemDataBound; the page object is new on each
        /// request, so they start at zero for each binding.
        /// </summary>
        private double total=0;
        private double nums=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal p=CurrentUser();
			CheckPermissionPage(p.Id, "", "710");
			if(!this.Page.IsPostBack)
			{
				lblCompanyName.Text=Application["CompanyInfo"].ToString();
				this.InitPage();
				this.BindGrid();
			}
		}

		private void InitPage()
		{
			string from="";
			string end="";
			string Name="";
			string line="";
			// A non-empty Id takes priority and the other query values are ignored; the record's
			// dates are cut to short date strings.
			if(this.Request.QueryString["Id"]!=null&&this.Request.QueryString["Id"]!="")
			{
				Evmero.Syvitor.BusinessRules.ValueStat valuestat=new Evmero.Syvitor.BusinessRules.ValueStat();
				valuestat.Id=Request.QueryString["Id"];
				valuestat.Retrieve();
				from=valuestat.FromDate.ToShortDateString();
				end=valuestat.EndDate.ToShortDateString();
				Name=valuestat.Name;
				line=valuestat.LineId;
			}
			else
			{
				if(Request.QueryString["from"]!=null)
				{
					from=Request.QueryString["from"];
				}
				if(Request.QueryString["end"]!=null)
				{
					end=Request.QueryString["end"];
				}
				if(Request.QueryString["name"]!=null)
				{
					Name=Request.QueryString["name"];
				}
				if(Request.QueryString["line"]!=null)
				{
					line=Request.QueryString["line"];
				}
			}
			// Stored in view state so later postbacks, which skip InitPage, can still rebuild the
			// query.
			this.ViewState["from"]=from;
			this.ViewState["end"]=end;
			name.Text=Server.HtmlEncode(Name) + " 产值汇总表";
            this.lblTitle.Text+=Server.HtmlEncode(from+" --- "+ end);
			if(line!="")
			{
				lblLine.Text+=Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(line);
			}
			else
			{
				lblLine.Text+="所有";
			}
			this.ViewState["line"]=line;
		}
		private void BindGrid()
		{
			// These entries are set by InitPage; if it never ran, ToString on a missing entry
			// throws.
			string from=this.ViewState["from"].ToString();
			string end=this.ViewState["end"].ToString();
			string line=this.ViewState["line"].ToString();
			System.Data.DataView dv=Evmero.Syvitor.BusinessFacade.ProductSystem.GetValueStat(from,end,line).DefaultView;
			Evmero.Syvitor.Framework.Common.ReSet(grid,dv);
			this.grid.DataSource=dv;
			this.grid.DataBind();
			// Print time and operator are refreshed on each bind, including sorts.
			this.lblDateTime.Text=System.DateTime.Now.ToString();
			this.lblOperater.Text=this.CurrentUser().Id;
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
			this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				e.Item.Cells[0].Text=Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(e.Item.Cells[0].Text.Trim());

				string priceText = e.Item.Cells[3].Text.Trim();
				double price;
				// An empty price cell, which the grid renders as "&nbsp;", counts as price 0
				// instead of failing to parse.
				if(priceText == null || priceText == "" || priceText == "&nbsp;")
				{
					price = 0;
				}
				else
				{
					price = double.Parse(priceText.Trim());
				}
				double amount = 0;
				// The amount is the price times the whole-number quantity in cell 2. For example,
				// price 2.5 and quantity 4 give 10 in cell 4; total then grows by 10 and nums by
				// 4.
				amount = price * int.Parse(e.Item.Cells[2].Text.Trim());
				e.Item.Cells[4].Text = amount.ToString();
                this.total+=amount;
                int num=int.Parse(e.Item.Cells[2].Text.Trim());
                this.nums+=num;
                                
			}
            // The footer is bound after all data rows, so both totals are complete when written
            // here.
            if(e.Item.ItemType==ListItemType.Footer)
            {
                e.Item.Cells[1].Text="生产总量：";
                e.Item.Cells[2].Text=nums.ToString();
                e.Item.Cells[3].Text="生产总值：";
                e.Item.Cells[4].Text=total.ToString();
            }

		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			grid.SelectedIndex=-1;
			Evmero.Syvitor.Framework.Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}

	}
}
