/*
 * Searches delivery tickets by reading the filter controls, turning the chosen time window into
 * begin and end strings, and filling the grid from ProductSystem.AllDeliverTicket. Search, paging
 * and sorting all end in BindGrid, so the filters are read again from the controls on every
 * postback. Row binding then replaces raw customer ids and flag values with display names.
 */
namespace Evmero.Syvitor.Web
{
    using Evmero.Syvitor.BusinessFacade;
    using Evmero.Syvitor.BusinessRules;
    using Evmero.Syvitor.Framework;
    using PersistenceLayer;
    using System;
    using System.Data;
    using System.Web.UI.WebControls;

    public class DeliverTicketSearch : BasePage
    {
        protected DateBegToEnd DateBegToEnd1;
        protected Button btnSearch;
        protected DropDownList ddlCustom;
        protected DropDownList ddlFlag;
        protected DataGrid grid;
        protected Label lblMessage;
        protected Label lblTitle;
        protected Label Label1;
        protected DropDownList txtLastUpdate;
        protected TextBox txtPCode;
        protected TextBox txtCode;

        /// <summary>
        /// Builds the query from the controls as they are now. The blank first entry of ddlCustom
        /// passes an empty customer id.
        /// </summary>
        private void BindGrid()
        {
            string code = this.txtCode.Text.Trim();
            string customId = this.ddlCustom.SelectedItem.Value;
            string pCode = this.txtPCode.Text.Trim();
            string begTime = "";
            string endTime = "";
            // "T" runs from today to tomorrow as short dates. "W", "M" and "Y" run from one week,
            // one month or one year before now up to now. "L" takes the range picked in
            // DateBegToEnd1. Any other value leaves both bounds as empty strings.
            switch (this.txtLastUpdate.SelectedItem.Value)
            {
                case "T":
                    begTime = DateTime.Now.ToShortDateString();
                    endTime = DateTime.Now.AddDays(1.0).ToShortDateString();
                    break;
                case "W":
                    begTime = DateTime.Now.AddDays(-7.0).ToString();
                    endTime = DateTime.Now.ToString();
                    break;
                case "M":
                    begTime = DateTime.Now.AddMonths(-1).ToString();
                    endTime = DateTime.Now.ToString();
                    break;
                case "Y":
                    begTime = DateTime.Now.AddYears(-1).ToString();
                    endTime = DateTime.Now.ToString();
                    break;
                case "L":
                    begTime = this.DateBegToEnd1.Bdate.ToString();
                    endTime = this.DateBegToEnd1.Edate.ToString();
                    break;
            }
            string flag = this.ddlFlag.SelectedItem.Value;
            DataView dv = ProductSystem.AllDeliverTicket(code, customId, pCode, begTime, endTime, flag).DefaultView;
            Common.ReSet(this.grid, dv);
            this.grid.DataSource = dv;
            this.grid.DataBind();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // Cell 1 holds the customer id from the query, and that id is replaced by its code
                // name.
                e.Item.Cells[1].Text = CustomSystem.GetCustomCodeName(e.Item.Cells[1].Text.Trim());
                // The raw flag is read before cell 3 is overwritten with its display name, because
                // the red colour depends on the raw "Y".
                string flag = e.Item.Cells[3].Text.Trim();
                if (flag == "Y")
                {
                    e.Item.ForeColor = System.Drawing.Color.Red;
                }
                e.Item.Cells[3].Text = ProductSystem.GetDeliverTicketFlagName(flag);
            }
        }

        private void grid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // DataGrid does not fetch data itself, so the new page index only shows after the next
            // DataBind.
            this.grid.CurrentPageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        private void grid_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clears the selected row so the highlight does not land on a different record after
            // reordering.
            this.grid.SelectedIndex = -1;
            Common.SortGrid(this.grid, e.SortExpression);
            this.BindGrid();
        }

        private void InitializeComponent()
        {
            this.txtLastUpdate.SelectedIndexChanged += new EventHandler(this.txtLastUpdate_SelectedIndexChanged);
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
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
            // Checks the current user against permission code "605" before anything else runs.
            base.CheckPermissionPage(myuser.Id, "", "605");
            base.ResponseWriteDeleteScript();
            this.lblMessage.Visible = false;
            // Page size and the customer list are set only on first load. View state keeps them
            // across postbacks.
            if (!base.IsPostBack)
            {
                // int.Parse throws if Application["PageSize"] is not numeric text.
                this.grid.PageSize = int.Parse(base.Application["PageSize"].ToString());
                DataTable dt = CustomSystem.AllCustom("Y");
                // Fills the list with active customers, plus a leading entry whose value is empty.
                Common.BindDrop(this.ddlCustom, dt, "Code", "Id", "所有", "");
                this.BindGrid();
            }
        }

        private void txtLastUpdate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The range picker is shown only for "L", the only window whose dates BindGrid reads
            // from it.
            if (this.txtLastUpdate.SelectedItem.Value == "L")
            {
                this.DateBegToEnd1.Visible = true;
            }
            else
            {
                this.DateBegToEnd1.Visible = false;
            }
        }
    }
}
