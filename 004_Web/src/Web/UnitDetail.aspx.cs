/*
 * Shows a read-only, sortable list of all units together with the company name held in application
 * state. The unit maintenance page's list button opens this page in a new window.
 */
namespace Evmero.Syvitor.Web
{
	#region Using Derectives
	using System;
	using System.Data ;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using Evmero.Syvitor.BusinessRules;
  using Evmero.Syvitor.BusinessFacade;
  using Evmero.Syvitor.Framework;
	#endregion
	/// <summary>
	/// Page UnitDetail ( 计量单位列表 ).</summary>
	///
	public class UnitDetail : Evmero.Syvitor.Web.BasePage
	{
		 protected System.Web.UI.WebControls.Label lblTitle;
		 protected System.Web.UI.WebControls.Label lblCompanyName;
		 protected System.Web.UI.WebControls.DataGrid grid;
		#region Web Form Designer generated code
		 protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
		private void Page_Load(object sender, EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
        // Application["CompanyInfo"] must be set; calling ToString on a missing entry throws.
        lblCompanyName.Text = Application["CompanyInfo"].ToString();
				BindGrid();
			}
		}

		private void BindGrid() 
		{
			DataTable dt = UnitSystem.AllUnit("");
			// Common.ReSet receives the table's default view before the grid is bound.
			Common.ReSet(grid,dt.DefaultView);
			grid.DataSource = dt; 
			grid.DataBind();
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			grid.SelectedIndex = -1;
      // Sorting re-reads and rebinds the full unit list; this page wires no paging handler.
      Common.SortGrid(grid,e.SortExpression);
			BindGrid();
		}
	}
}
