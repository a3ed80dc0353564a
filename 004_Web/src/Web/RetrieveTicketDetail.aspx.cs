/*
 * Printable detail of one receive ticket, chosen by the Id query value. On the first request it
 * shows the company text from application state, then BindGrid loads the ticket. If the ticket
 * exists, BindGrid takes the company name and page size from the ConfigSystem config, fills the
 * header labels, and binds the ticket's lines. Row binding turns each line's material id and raw
 * codes into a code, category name, shortened description, unit code and locations.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// RetrieveTicketDetail 的摘要说明。
	/// </summary>
	public class RetrieveTicketDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblTime;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label lblCustom;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label Label6;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal userInfo = CurrentUser();
			CheckPermissionPage(userInfo.Id,"","707");

			// Put user code to initialize the page here
			if(!IsPostBack)
			{
				// This is the fallback company text; BindGrid replaces it when the ticket exists
				// and a config is returned.
				lblCompanyName.Text = Application["CompanyInfo"].ToString();
				BindGrid();
			}
		}
		 
		private void BindGrid()
		{
			string id = "";
			if(Request.QueryString["Id"]!=null)
				id = Request.QueryString["Id"];
			
			// With no Id or an empty one, nothing is retrieved and the labels and grid stay as the
			// markup defines them.
			if(id!="")
			{
				ReceiveTicket rt = new ReceiveTicket();
			
				rt.Id = id;
				rt.Retrieve();
			
				// Only a ticket that Retrieve found fills the page; otherwise the page stays blank
				// apart from the company text.
				if(rt.IsPersistent)
				{

					Config c = ConfigSystem.GetConfig();
					if(c!=null)
					{
						lblCompanyName.Text = c.CompanyName;
						// PrintCount sets the rows per page for printing.
						grid.PageSize = c.PrintCount;
					}
				
					lblCode.Text = rt.Code;
					// The same insert time is split into a date label and a time label.
					lblDate.Text = rt.InsertDate.ToShortDateString();
					lblTime.Text = rt.InsertDate.ToShortTimeString();
					lblOperater.Text = rt.InsertOperater;

					lblCustom.Text = CustomSystem.GetCustomCodeName(rt.CustomId);
					lblFlag.Text = InventorySystem.GetRTFlagName(rt.Flag);
					// Lines are loaded by the query-string id, not by any value read from the
					// retrieved ticket.
					DataTable dt = InventorySystem.GetReceiveTicketLine(id);
					Common.ReSet(grid,dt.DefaultView);

					grid.DataSource = dt;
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
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// The row's data key is the material id, used for both the code lookup and the
				// locations.
				string mid = grid.DataKeys[e.Item.ItemIndex].ToString();

				e.Item.Cells[0].Text = MaterielSystem.GetMaterielCode(mid);
				e.Item.Cells[1].Text = MaterielSystem.GetMaterielCatName(e.Item.Cells[1].Text.Trim());
				// The description is shortened with Common.GetLeftString to a limit of 25.
				e.Item.Cells[2].Text = Common.GetLeftString(e.Item.Cells[2].Text.Trim(),25);
				e.Item.Cells[3].Text = UnitSystem.GetUnitCode(e.Item.Cells[3].Text.Trim());
				e.Item.Cells[7].Text = Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(mid));
			}
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Re-sorting calls BindGrid, which reads the query string and retrieves the ticket
			// again before binding.
			grid.SelectedIndex = -1;
			Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}
	}
}
