/*
 * Manages the storage locations of one product. The product id comes from the "id" query string
 * and is kept in ViewState["ID"] across postbacks, and the grid lists that product's
 * ProductLocation rows. One editor table, tableLocation, serves both add and edit: an empty txtId
 * makes Button1 create a record, and a filled one updates that record. ddlLoc only holds locations
 * of the warehouse selected in ddlWare, so BindLocation must run again whenever the warehouse
 * selection changes.
 */
namespace Evmero.Syvitor.Web
{
    using Evmero.Syvitor.BusinessFacade;
    using Evmero.Syvitor.BusinessRules;
    using Evmero.Syvitor.Framework;
    using Evmero.Syvitor.Web.Controls;
    using PersistenceLayer;
    using System;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ProductLocationMod : BasePage
    {
        protected BOM_C BOM_C1;
        protected Button btnAdd;
        protected Button Button1;
        protected Button Button2;
        protected Button Button3;
        protected DataGrid grid;
        protected DropDownList ddlLoc;
        protected DropDownList ddlWare;
        protected Label lblMessage;
        protected Label lblTitle;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected RangeValidator RangeValidator1;
        protected ValidationSummary ErrorSummary;
        protected HtmlTable tableLocation;
        protected TextBox txtId;
        protected TextBox txtOrder;

        private void BindGrid()
        {
            // An empty product id skips binding and leaves the grid empty. ViewState["ID"] is set
            // on first load, so it is present on every postback.
            if (this.ViewState["ID"].ToString() != "")
            {
                DataTable dt = ProductSystem.AllProductLocations(this.ViewState["ID"].ToString());
                Common.ReSet(this.grid, dt.DefaultView);
                this.grid.DataSource = dt;
                this.grid.DataBind();
            }
        }

        private void BindLocation()
        {
            // With no warehouses ddlLoc is left as it is. Otherwise it is filled with the active
            // locations of the selected warehouse.
            if (this.ddlWare.Items.Count > 0)
            {
                DataTable dt = WarehouseSystem.AllLocation(this.ddlWare.SelectedItem.Value, "Y");
                Common.BindDrop(this.ddlLoc, dt, "Code", "Id");
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            string id = this.txtId.Text.Trim();
            string order = this.txtOrder.Text.Trim();
            // A blank order defaults to one more than the number of rows on the current page. For
            // example, 3 rows give "4".
            if (order == "")
            {
                order = (this.grid.Items.Count + 1).ToString();
            }
            ProductLocation entity = new ProductLocation();
            // An empty id creates a new record with an id from
            // LoginSystem.GetTableId("ProductLocation"). Otherwise the stored record is retrieved,
            // then its location, product and order are overwritten.
            if (id == "")
            {
                entity.Id = LoginSystem.GetTableId("ProductLocation").ToString();
                entity.LocationId = this.ddlLoc.SelectedItem.Value;
                entity.ProductId = this.ViewState["ID"].ToString();
                // int.Parse runs outside the try below, so non-numeric order text raises
                // FormatException and the failure message is not shown.
                entity.Order = int.Parse(order);
            }
            else
            {
                entity.Id = id;
                entity.Retrieve();
                entity.LocationId = this.ddlLoc.SelectedItem.Value;
                entity.ProductId = this.ViewState["ID"].ToString();
                entity.Order = int.Parse(order);
            }
            try
            {
                // Any exception from Save is reported as a failure, and the method returns without
                // rebinding.
                entity.Save();
            }
            catch
            {
                this.lblMessage.Text = "失败：在保存时遇到错误";
                this.lblMessage.Visible = true;
                return;
            }
            this.lblMessage.Text = "成功：添加/修改 存放库位成功";
            this.lblMessage.Visible = true;
            this.BindGrid();
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            // Hides the editor without saving anything.
            this.tableLocation.Visible = false;
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("ProductLocationWeb.aspx");
            base.Response.End();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.tableLocation.Visible = true;
            // Clearing txtId makes the next Button1 click create a record rather than update one.
            this.txtId.Text = "";
            this.txtOrder.Text = (this.grid.Items.Count + 1).ToString();
            this.txtOrder.Enabled = true;
        }

        private void ddlWare_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindLocation();
        }

        public void DeleteRecord(ProductLocation ml)
        {
            try
            {
                // A CompareException from the delete means the record no longer exists and is
                // reported. Any other LeaseException passes up to the caller.
                ml.Delete();
            }
            catch (LeaseException lea)
            {
                if (lea.ErrorType == LeaseExceptionType.CompareException)
                {
                    this.lblMessage.Text = "失败：删除记录遇到错误,记录已经不存在";
                    this.lblMessage.Visible = true;
                    return;
                }
                else
                {
                    throw lea;
                }
            }
            this.lblMessage.Text = "成功：删除记录成功";
            this.lblMessage.Visible = true;
        }

        private void grid_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
            if (id != "")
            {
                ProductLocation entity = new ProductLocation();
                entity.Id = id;
                // The record is retrieved first so Delete works on the stored entity.
                entity.Retrieve();
                this.DeleteRecord(entity);
                this.BindGrid();
            }
        }

        private void grid_EditCommand(object source, DataGridCommandEventArgs e)
        {
            string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
            if (id != "")
            {
                ProductLocation entity = new ProductLocation();
                entity.Id = id;
                entity.Retrieve();
                // Nothing happens when no stored ProductLocation has this id.
                if (entity.IsPersistent)
                {
                    Location location = new Location();
                    location.Id = entity.LocationId;
                    location.Retrieve();
                    if (location.IsPersistent)
                    {
                        // The warehouse is selected and ddlLoc rebuilt before the location is
                        // selected, because ddlLoc only holds locations of the selected warehouse.
                        Common.SelectFlg(this.ddlWare, location.WarehouseId);
                        this.BindLocation();
                        Common.SelectFlg(this.ddlLoc, location.Id);
                        this.txtOrder.Text = entity.Order.ToString();
                        this.txtId.Text = entity.Id;
                    }
                    // The editor is shown even when the location record is not found, and in that
                    // case its fields keep their earlier values.
                    this.tableLocation.Visible = true;
                }
            }
        }

        private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // Cell 3 holds the location id, which is replaced by its code.
                e.Item.Cells[3].Text = WarehouseSystem.GetLocationCode(e.Item.Cells[3].Text.Trim());
            }
        }

        private void grid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.grid.CurrentPageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        private void grid_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            this.grid.SelectedIndex = -1;
            Common.SortGrid(this.grid, e.SortExpression);
            this.BindGrid();
        }

        private void InitializeComponent()
        {
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.Button3.Click += new EventHandler(this.Button3_Click);
            this.ddlWare.SelectedIndexChanged += new EventHandler(this.ddlWare_SelectedIndexChanged);
            this.Button1.Click += new EventHandler(this.Button1_Click);
            this.Button2.Click += new EventHandler(this.Button2_Click);
            this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
            this.grid.EditCommand += new DataGridCommandEventHandler(this.grid_EditCommand);
            this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
            this.grid.DeleteCommand += new DataGridCommandEventHandler(this.grid_DeleteCommand);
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
            // Checks the current user against permission code "104".
            base.CheckPermissionPage(myuser.Id, "", "104");
            base.ResponseWriteDeleteScript();
            this.lblMessage.Visible = false;
            if (!base.IsPostBack)
            {
                this.tableLocation.Visible = false;
                string productId = "";
                // Without an "id" value the product id stays empty, and BindGrid binds nothing.
                if (base.Request.QueryString["id"] != null)
                {
                    productId = base.Request.QueryString["id"];
                }
                this.ViewState["ID"] = productId;
                // The BOM_C1 control is given the same product id and bound.
                this.BOM_C1.PId = productId;
                this.BOM_C1.Bind();
                // Order matters here: warehouses must be loaded first, because BindLocation reads
                // the selected warehouse, and then the grid is bound.
                DataTable dt = WarehouseSystem.AllWarehouse(true, "Y");
                Common.BindDrop(this.ddlWare, dt, "Code", "Id");
                this.BindLocation();
                this.BindGrid();
            }
        }
    }
}
