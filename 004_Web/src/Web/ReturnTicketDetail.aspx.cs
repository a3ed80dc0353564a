/*
 * Shows one return ticket as a read-only sheet. The ticket id comes from the query string, the
 * ticket is loaded through its business object, its header fields fill the labels, and its lines
 * fill the grid. As each grid row binds, its stored ids are replaced by display codes. Paging and
 * sorting postbacks change the grid state and call BindGrid again, which reloads the same ticket
 * from the query string because the grid keeps no data source between requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;


namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// ReturnTicketDetail 的摘要说明。
	/// </summary>
	public class ReturnTicketDetail : BasePage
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
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label lblReturnDate;
		protected System.Web.UI.WebControls.Label lblReturn;
		protected System.Web.UI.WebControls.TextBox TextBox5;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			CurrentUser();
			// Data is bound only on the first request; later postbacks rely on view state unless a
			// grid event rebinds.
			if(!this.Page.IsPostBack)
			{
				this.BindGrid();
			}
		}
		private void BindGrid()
		{
			string Id="";
			// A missing Id leaves Id empty, and an empty Id skips all loading, so the page renders
			// with blank labels and an empty grid.
			if(Request.QueryString["Id"]!=null)
			{
				Id=Request.QueryString["Id"];
			}
			if(Id!="")
			{
				Evmero.Syvitor.BusinessRules.ReturnTicket returnticket= new ReturnTicket();
				returnticket.Id=Id;
				returnticket.Retrieve();
				// Labels and grid are filled only when Retrieve found a stored ticket; an unknown
				// id also leaves the page blank.
				if(returnticket.IsPersistent)
				{
					// Throws if the application-level CompanyInfo entry is absent.
					lblCompanyName.Text=Application["CompanyInfo"].ToString();
					lblCode.Text=returnticket.Code;
					lblDate.Text=returnticket.InsertDate.ToShortDateString();
					lblTime.Text=returnticket.InsertDate.ToShortTimeString();
					lblOperater.Text=returnticket.InsertOperater;
					// Only tickets whose Flag is "Y" show a return date; for any other flag the
					// caption and the date label are both hidden and the text is cleared.
					if(returnticket.Flag=="Y")
					{
						lblReturnDate.Text=returnticket.ReturnDate.ToShortDateString();
					}
					else
					{
						lblReturn.Visible=false;
						lblReturnDate.Visible=false;
						lblReturnDate.Text="";
					}
					
					lblFlag.Text=Evmero.Syvitor.BusinessFacade.InventorySystem.GetReturnTicketFlagName(returnticket.Flag);
					lblLine.Text=Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(returnticket.LineId);
					lblRemark.Text=Evmero.Syvitor.Framework.Common.GetHtmlCode(returnticket.Remark);
					// Lines are fetched by the same ticket id and bound as a table, and ReSet
					// receives the grid and the table's default view before binding.
					DataTable dt=Evmero.Syvitor.BusinessFacade.InventorySystem.GetReturnTicketLine(Id);
					Evmero.Syvitor.Framework.Common.ReSet(grid,dt.DefaultView);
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
			this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.grid.SelectedIndexChanged += new System.EventHandler(this.grid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items are skipped; only data rows hold ids to translate.
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// Cell 0 holds a materiel id, cell 1 an instruction id and cell 3 a unit id. Each
				// is trimmed before lookup and replaced by the matching code, while cell 2 is left
				// as bound.
				string id=e.Item.Cells[0].Text.Trim();
				e.Item.Cells[0].Text=Evmero.Syvitor.BusinessFacade.MaterielSystem.GetMaterielCode(id);
				e.Item.Cells[3].Text=Evmero.Syvitor.BusinessFacade.UnitSystem.GetUnitCode(e.Item.Cells[3].Text.Trim());
				e.Item.Cells[1].Text=Evmero.Syvitor.BusinessFacade.InstructionSystem.GetInstructionCode(e.Item.Cells[1].Text.Trim());
			}
		}
		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding, otherwise the grid redraws the old
			// page.
			grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clearing the selection keeps a row highlight from landing on a different row once
			// the order changes; SortGrid gets the sort expression before the rebind.
			grid.SelectedIndex=-1;
			Evmero.Syvitor.Framework.Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}

		private void grid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

	}
}
