/*
 * Lists BOM entries filtered by code and name, and shows for each row the storage locations that
 * ProductSystem.GetProductLocations returns for its key. Editing a row leaves for
 * ProductLocationMod.aspx with the key as the "id" query value. Search, paging and sorting all
 * rebuild the list through BindGrid.
 */
namespace Evmero.Syvitor.Web
{
    using Evmero.Syvitor.BusinessFacade;
    using Evmero.Syvitor.Framework;
    using System;
    using System.Data;
    using System.Web.UI.WebControls;

    public class ProductLocationWeb : BasePage
    {
        protected Button btnSearch;
        protected DataGrid grid;
        protected Label lblMessage;
        protected Label lblTitle;
        protected TextBox txtName;
        protected TextBox txtCode;

        /// <summary>
        /// Both filters are trimmed and passed as they are, empty strings included.
        /// </summary>
        private void BindGrid()
        {
            string code = this.txtCode.Text.Trim();
            string name = this.txtName.Text.Trim();
            DataView dv = BOMSystem.AllBOM(code, name).DefaultView;
            Common.ReSet(this.grid, dv);
            this.grid.DataSource = dv;
            this.grid.DataBind();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("MaterielModWeb.aspx");
            base.Response.End();
        }

        private void btnDelAll_Click(object sender, EventArgs e)
        {
            int len = this.grid.Items.Count;
            string[] ids = new string[len];
            for (int i = 0; i < len; i++)
            {
                ids[i] = this.grid.DataKeys[i].ToString();
            }
            if (MaterielSystem.DeleteAllMateriel(ids))
            {
                this.lblMessage.Text = "成功：本页所有记录删除成功";
                this.lblMessage.Visible = true;
            }
            else
            {
                this.lblMessage.Text = "失败：本页批量删除失败";
                this.lblMessage.Visible = true;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        private void grid_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // A row with an empty key does nothing. Otherwise the redirect and Response.End stop
            // this request.
            this.grid.SelectedIndex = e.Item.ItemIndex;
            string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
            if (id != "")
            {
                base.Response.Redirect("ProductLocationMod.aspx?id=" + id);
                base.Response.End();
            }
        }

        private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // Cell 1 is written back trimmed.
                e.Item.Cells[1].Text = e.Item.Cells[1].Text.Trim();
                string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
                // Makes one location lookup per bound row, and passes the result through
                // Common.GetHtmlCode before setting it as the cell text.
                e.Item.Cells[2].Text = Common.GetHtmlCode(ProductSystem.GetProductLocations(id));
            }
        }

        private void grid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The new page index only shows after BindGrid binds again.
            this.grid.CurrentPageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        private void grid_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clears the selection so it does not point at a different record after reordering.
            this.grid.SelectedIndex = -1;
            Common.SortGrid(this.grid, e.SortExpression);
            this.BindGrid();
        }

        private void InitializeComponent()
        {
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
            this.grid.EditCommand += new DataGridCommandEventHandler(this.grid_EditCommand);
            this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
            this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            Evmero.Syvitor.Framework.Principal myuser = this.CurrentUser();
            // Checks the current user against permission code "602".
            base.CheckPermissionPage(myuser.Id, "", "602");
            base.ResponseWriteDeleteScript();
            this.lblMessage.Visible = false;
            if (!base.IsPostBack)
            {
                // Page size is read from application state only on first load. int.Parse throws if
                // the value is not numeric.
                this.grid.PageSize = int.Parse(base.Application["PageSize"].ToString());
                this.BindGrid();
            }
        }
    }
}
