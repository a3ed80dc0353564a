/*
 * Shows a summary of material quantities per transaction type, opened with startDate, endDate and
 * transType in its query string. Page_Load reads the three values, fills the period and type
 * labels, and passes them to BindGrid. BindGrid builds SQL that sums ACTUALQUANTITY per
 * transaction type and material id over joined TBTRANSHEAD and TBTRANSLINE rows.
 * grid_ItemDataBound then swaps the type code and material id for a type name and a material code.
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
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// MaterialInOutStat 的摘要说明。
	/// </summary>
	public class MaterialInOutStat : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblTransType;
		protected System.Web.UI.WebControls.DataGrid grid;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if ( Page.IsPostBack == false )
			{
				this.lblCompanyName.Text = Application["CompanyInfo"].ToString();
				string sDate = "";
				string eDate = "";
				string transType = "";

				// An absent parameter stays empty, and an empty value adds no condition in
				// BindGrid.
				if ( Request.QueryString["startDate"] != null )
				{
					sDate = Request.QueryString["startDate"];
				}
				if ( Request.QueryString["endDate"] != null )
				{
					eDate = Request.QueryString["endDate"];
				}
				if ( Request.QueryString["transType"] != null )
				{
					transType = Request.QueryString["transType"];
				}

				if ( transType != "" )
				{
					this.lblTransType.Text = BusinessFacade.MaterialTransType.GetTypeName(transType);
				}
				else
				{
					this.lblTransType.Text = "所有";
				}
				// There are four cases. Both dates give "start 至 end", and neither gives the all
				// text. When exactly one is missing, the inner checks put the all text on that
				// side, e.g. only startDate S gives "S 至 所有". Query values are HTML-encoded before
				// they go into the label.
				if ( sDate != "" && eDate != "" )
				{
					this.lblDate.Text = Server.HtmlEncode(sDate + "  至  " + eDate);
				}
				else if ( sDate == "" && eDate == "" )
				{
					this.lblDate.Text = "所有";
				}
				else
				{
					if ( sDate == "" && eDate != "" )
					{
						this.lblDate.Text = "所有  至  " + Server.HtmlEncode(eDate);
					}
					if ( sDate != "" && eDate == "" )
					{
						this.lblDate.Text = Server.HtmlEncode(sDate) + "  至  所有";
					}
				}

				this.BindGrid(sDate, eDate, transType);
			}
		}

		private void BindGrid(string sDate, string eDate, string transtype)
		{
			// Each filter is appended only when it is non-empty. Single quotes in the start date
			// and the type are doubled so the value stays inside its SQL string literal.
			string strSql = "select TBTRANSHEAD.TRANSTYPE as transtype,TBTRANSLINE.MID as materielId ,sum(TBTRANSLINE.ACTUALQUANTITY) as nums from TBTRANSHEAD,TBTRANSLINE where TBTRANSHEAD.ID=TBTRANSLINE.TRANSHEADID ";
			if ( sDate != "" )
			{
				strSql += " and TBTRANSHEAD.INSDATE>='" + sDate.Replace("'", "''") + "'";
			}
			if ( eDate != "" )
			{
				// The end date is reparsed and moved one day ahead as a date-only string, so
				// endDate D becomes INSDATE <= D+1 and all of day D is included. An endDate that
				// DateTime.Parse cannot read throws here.
				strSql += " and TBTRANSHEAD.INSDATE<='" + DateTime.Parse(eDate).AddDays(1).ToShortDateString() + "'";
			}
			if ( transtype != "" )
			{
				strSql += " and TBTRANSHEAD.TRANSTYPE='" + transtype.Replace("'", "''") + "'";
			}
			strSql += " group by TBTRANSHEAD.TRANSTYPE,TBTRANSLINE.MID";

			DataTable dataTable = PersistenceLayer.Query.ProcessSql(strSql, "syvitor");
			Framework.Common.ReSet(this.grid, dataTable.DefaultView);
			this.grid.DataSource = dataTable;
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
			this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Only data rows are converted. Cell 0 holds the transaction type code and cell 1 the
		/// material id.
		/// </summary>
		private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				//交易类型
				e.Item.Cells[0].Text = BusinessFacade.MaterialTransType.GetTypeName(e.Item.Cells[0].Text.Trim());
				//材料编码
				e.Item.Cells[1].Text = BusinessFacade.MaterielSystem.GetMaterielCode(e.Item.Cells[1].Text.Trim());		
			}
		}
	}
}
