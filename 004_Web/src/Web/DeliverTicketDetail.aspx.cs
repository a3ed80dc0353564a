/*
 * Shows one delivery ticket read-only. Page_Load checks the current user against permission code
 * "605", and on first load BindGrid takes the ticket Id from the query string, loads the record,
 * fills the header labels and binds the ticket's lines to the grid. The paging and sorting
 * handlers change grid state and then call BindGrid again, so the header and lines are reloaded on
 * each of those postbacks. For each data row, grid_ItemDataBound rewrites the cells with a row
 * number and with values looked up from the raw cell text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// DeliverTicketDetail 的摘要说明。
	/// </summary>
	public class DeliverTicketDetail : BasePage
	{
		/// <summary>
		/// Controls declared in the .aspx markup; ASP.NET assigns them by matching id, so renaming
		/// a field needs the same change in the markup.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblCompanyName;
		
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblCustom;
		
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;

		protected System.Web.UI.WebControls.DataGrid grid;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Evmero.Syvitor.Framework.Principal employee;
			employee=this.CurrentUser();
			//检查是否有删除修改权限
			this.CheckPermissionPage(employee.Id,"","605");
			// Binding happens only on first load; on postbacks the paging and sort handlers call
			// BindGrid themselves after changing grid state.
			if(!this.Page.IsPostBack)
			{
				this.BindGrid();
			}
		}


		private void BindGrid()
		{
			//==获取传过来的流水号
			string sId="";
			// Without an Id, sId stays empty and the page keeps blank labels and an unbound grid.
			if(Request.QueryString["Id"]!=null)
			{
				sId=Request.QueryString["Id"];
			}
			if(sId!="")
			{
				Evmero.Syvitor.BusinessRules.DeliverTicket deliverTicket=new Evmero.Syvitor.BusinessRules.DeliverTicket();
				deliverTicket.Id=sId;
				deliverTicket.Retrieve();
				// Labels and grid are filled only when IsPersistent is true after Retrieve;
				// otherwise the page stays blank.
				if(deliverTicket.IsPersistent)
				{
                    Evmero.Syvitor.BusinessRules.Config cg = ConfigSystem.GetConfig();
                    // If no config is returned, the company name label is left as set in the
                    // markup.
                    if (cg != null)
                    {
                        this.lblCompanyName.Text = cg.CompanyName;
                    }
					
                    this.lblCode.Text=deliverTicket.Code;
					this.lblFlag.Text=Evmero.Syvitor.BusinessFacade.ProductSystem.GetDeliverTicketFlagName(deliverTicket.Flag);
					this.lblRemark.Text=Evmero.Syvitor.Framework.Common.GetHtmlCode(deliverTicket.Remark);
					this.lblInsertDate.Text=deliverTicket.InsertDate.ToString();
					this.lblInsertOperater.Text=deliverTicket.InsertOperater;
					this.lblCustom.Text=Evmero.Syvitor.BusinessFacade.CustomSystem.GetCustomCodeName(deliverTicket.CustomId);

					DataTable dt=Evmero.Syvitor.BusinessFacade.ProductSystem.AllDeliverTicketLine(sId);
					// Binding a DataTable goes through its DefaultView, the same view handed to
					// Common.ReSet here, so whatever SortGrid sets up reaches the rows on the
					// rebind.
					Common.ReSet(grid,dt.DefaultView);
					grid.DataSource=dt;
					grid.DataBind();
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
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid paging needs the full data source again, so the new index is stored before
			// BindGrid reloads everything.
			grid.CurrentPageIndex = e.NewPageIndex;
			this.BindGrid();
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clearing the selection before re-sorting stops a selected row index from landing on
			// a different record after the order changes.
			grid.SelectedIndex = -1;
			Evmero.Syvitor.Framework.Common.SortGrid(this.grid,e.SortExpression);
			this.BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows are skipped; only data rows are rewritten.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				// ItemIndex counts within the current page, so with a page size of 10 the first
				// row of page 2 shows 1, not 11.
				e.Item.Cells[0].Text = (e.Item.ItemIndex+1).ToString();
				e.Item.Cells[1].Text=Evmero.Syvitor.BusinessFacade.OrderTicketSystem.GetOrderCode(e.Item.Cells[1].Text.Trim());
				// Cell 2 keeps its original text and gains "/" plus the BOM name looked up from
				// that same text, so "A01" becomes "A01/" followed by the name.
				e.Item.Cells[2].Text+="/"+Evmero.Syvitor.BusinessFacade.BOMSystem.GetBOMName(e.Item.Cells[2].Text.Trim());
				e.Item.Cells[4].Text=Evmero.Syvitor.BusinessFacade.UnitSystem.GetUnitCode(e.Item.Cells[4].Text.Trim());
			}
		}

	}
}
