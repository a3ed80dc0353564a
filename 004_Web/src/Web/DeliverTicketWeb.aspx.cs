/*
 * Lists delivery tickets filtered by code, customer, product code, time window and flag, and adds
 * deletion of a single row or of the whole current page. Both delete paths retrieve the ticket
 * first and delete only when its Flag is "N". Both then rebind the grid so the list matches
 * storage. The add button leaves for DeliverTicketAdd1.aspx.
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

    public class DeliverTicketWeb : BasePage
    {
        protected DateBegToEnd DateBegToEnd1;
        protected Button btnAdd;
        protected Button btnDelAll;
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

        private void BindGrid()
        {
            string code = this.txtCode.Text.Trim();
            string customId = this.ddlCustom.SelectedItem.Value;
            string pCode = this.txtPCode.Text.Trim();
            string begTime = "";
            string endTime = "";
            // "T" spans today to tomorrow as short dates. "W", "M" and "Y" run from a week, month
            // or year before now up to now. "L" uses DateBegToEnd1. Any other value leaves both
            // bounds empty.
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

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Response.End after the redirect stops the rest of this request from running.
            base.Response.Redirect("DeliverTicketAdd1.aspx");
            base.Response.End();
        }

        private void btnDelAll_Click(object sender, EventArgs e)
        {
            // Only the rows on the current page are collected. grid.Items holds a single page, and
            // DataKeys uses the same order.
            int i = this.grid.Items.Count;
            string[] ss = new string[i];
            for (int index = 0; index < i; index++)
            {
                ss[index] = this.grid.DataKeys[index].ToString();
            }
            bool delResult = true;//已经出库的送货单不删除
            // Each ticket is read again from storage, so the check uses its stored Flag and not
            // what the grid showed. For example, with three keys where the second has Flag "Y",
            // the first and third are deleted, the second is kept, and delResult ends false.
            for (int index = 0; index < i; index++)
            {
                DeliverTicket entity = new DeliverTicket();
                entity.Id = ss[index];
                entity.Retrieve();
                if (entity.Flag == "N")
                    ProductSystem.DeleteDeliverTicket(ss[index]);
                else
                    delResult = false;
            }
            // The grid is rebound before the message is set, so the rows still left are shown. The
            // failure message appears whenever any row was skipped, even if other rows were
            // deleted.
            this.BindGrid();
            if (delResult)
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

        /// <summary>
        /// Deletes by id. A LeaseException of type CompareException means the record no longer
        /// exists and is reported in lblMessage. Any other LeaseException passes up to the caller.
        /// </summary>
        public void DeleteRecord(DeliverTicket ct)
        {
            try
            {
                ProductSystem.DeleteDeliverTicket(ct.Id);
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
            // Reached only when the delete did not throw.
            this.lblMessage.Text = "成功：删除记录成功";
            this.lblMessage.Visible = true;
        }

        private void grid_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // ItemIndex is the row's position on the current page, which matches its slot in
            // DataKeys.
            string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
            if (id != "")
            {
                DeliverTicket entity = new DeliverTicket();
                entity.Id = id;
                entity.Retrieve();
                // Any flag other than "N" blocks the delete, and the grid is not rebound in that
                // case.
                if (entity.Flag != "N")
                {
                    this.lblMessage.Text = "失败：此送货单已经出库,无法再进行删除";
                    this.lblMessage.Visible = true;
                }
                else
                {
                    this.DeleteRecord(entity);
                    this.BindGrid();
                }
            }
        }

        private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // Cell 2 holds the customer id, shown as its code name. Cell 4 holds the flag.
                e.Item.Cells[2].Text = CustomSystem.GetCustomCodeName(e.Item.Cells[2].Text.Trim());
                string flag = e.Item.Cells[4].Text.Trim();
                if (flag == "Y")
                {
                    e.Item.ForeColor = System.Drawing.Color.Red;
                    // Setting Text on a TableCell clears its child controls, so for a ticket
                    // flagged "Y" whatever cell 5 rendered is replaced by this fixed label.
                    e.Item.Cells[5].Text = "已出库";
                }
                // Runs after the raw flag has already been read above, so overwriting it here is
                // safe.
                e.Item.Cells[4].Text = ProductSystem.GetDeliverTicketFlagName(flag);
            }
        }

        private void grid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The new page index only shows after BindGrid queries and binds again.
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
            this.txtLastUpdate.SelectedIndexChanged += new EventHandler(this.txtLastUpdate_SelectedIndexChanged);
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnDelAll.Click += new EventHandler(this.btnDelAll_Click);
            this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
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
            // Checks the current user against permission code "603".
            base.CheckPermissionPage(myuser.Id, "", "603");
            base.ResponseWriteDeleteScript();
            this.lblMessage.Visible = false;
            // The confirm runs in the browser, and returning false cancels the postback.
            // btnDelAll_Click therefore runs only after the user accepts. The attribute is added
            // on every load, postbacks included.
            this.btnDelAll.Attributes.Add("onClick", "javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");
            if (!base.IsPostBack)
            {
                // Page size and the customer list are set only on first load. int.Parse throws if
                // Application["PageSize"] is not numeric.
                this.grid.PageSize = int.Parse(base.Application["PageSize"].ToString());
                DataTable dt = CustomSystem.AllCustom("Y");
                Common.BindDrop(this.ddlCustom, dt, "Code", "Id", "所有", "");
                this.BindGrid();
            }
        }

        private void txtLastUpdate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The range picker is visible only for "L", the window that reads its dates.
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
