/*
 * Shows a read-only, paged and sortable grid of materiel records filtered by catalog and code,
 * with no edit or delete commands wired. On the first request Page_Load binds the catalog list,
 * with a leading entry whose value is empty, and then binds the grid. The search, sort and paging
 * handlers change grid state and call BindGrid, which rereads the filters. Row binding swaps
 * catalog and unit ids for their names or codes.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Evmero.Syvitor.Framework;
    using Evmero.Syvitor.BusinessRules;
    using Evmero.Syvitor.BusinessFacade;

	/// <summary>
	///		MaterielSearch 的摘要说明。
	/// </summary>
	public class MaterielSearch : BasePage
	{
        protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.DropDownList ddlMaterielCatalog;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid grid;

        private void Page_Load(object sender, System.EventArgs e)
        {
            Principal principal = CurrentUser();
            // The permission check runs on every request, with "406" passed as it stands.
            this.CheckPermissionPage(principal.Id, "", "406");

            this.ResponseWriteDeleteScript();

            this.lblMessage.Visible = false;
            if (!Page.IsPostBack)
            {
                this.grid.PageSize = int.Parse(this.Application["PageSize"].ToString());
                DataTable dtMaterielCatalog = MaterielSystem.AllMaterielCatalog("Y");
                // The leading entry has an empty value, so leaving it selected sends an empty
                // catalog id to AllMateriel.
                Common.BindDrop(this.ddlMaterielCatalog, dtMaterielCatalog, "Name", "Id", "所有", "");
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            string catalogId = "";
            // SelectedItem is null on an empty list, so the catalog id stays empty unless the list
            // has entries.
            if(this.ddlMaterielCatalog.Items.Count > 0)
            {
                catalogId = this.ddlMaterielCatalog.SelectedItem.Value;
            }
            string code = this.txtCode.Text.Trim();
            DataView dv = MaterielSystem.AllMateriel(catalogId, code, "").DefaultView;
            Common.ReSet(this.grid, dv);
            this.grid.DataSource = dv;
            this.grid.DataBind();
        }

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
            this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
            this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        #region 界面事件

        private void grid_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            this.grid.SelectedIndex = -1;

            Common.SortGrid(grid, e.SortExpression);
            this.BindGrid();
        }

        private void grid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // DataGrid does not move to the new page by itself, so the index must be stored and
            // the grid rebound.
            this.grid.CurrentPageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();   
        }

        private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows are rewritten; header, footer and pager items are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Cells[1].Text = MaterielSystem.GetMaterielCatName(e.Item.Cells[1].Text.Trim());
                // Cell 2 is passed through Common.GetLeftString with 20, and cells 1 and 4 swap
                // the catalog and unit ids for the catalog name and the unit code.
                e.Item.Cells[2].Text = Common.GetLeftString(e.Item.Cells[2].Text.Trim(), 20);
                e.Item.Cells[4].Text = UnitSystem.GetUnitCode(e.Item.Cells[4].Text.Trim());
            }
        }
        #endregion
	}
}
