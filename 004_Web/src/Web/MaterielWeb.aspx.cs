/*
 * Lists materiel records filtered by catalog and code. It supports adding, editing, deleting a
 * single row, and deleting every row on the current page at once. Add and edit redirect to
 * MaterielModWeb.aspx, and edit passes the row's key as id. Both delete paths remove records and
 * then call BindGrid, which rereads the filters, so the grid shows what remains. On the first
 * request bulk delete is shown only to a super user.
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
	///		MaterielWeb 的摘要说明。
	/// </summary>
	public class MaterielWeb : BasePage
	{	
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.DropDownList ddlMaterielCatalog;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnDelAll;
        protected System.Web.UI.WebControls.Label lblTitle;

        private void Page_Load(object sender, System.EventArgs e)
        {
            Principal principal = CurrentUser();
            this.CheckPermissionPage(principal.Id, "", "104");

            this.ResponseWriteDeleteScript();

            this.lblMessage.Visible = false;
            // The doubled backslash leaves \n in the script text, which JavaScript turns into a
            // line break in the confirm box; Cancel returns false and stops the postback.
            this.btnDelAll.Attributes.Add("onClick", "javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");
            if (!Page.IsPostBack)
            {
                this.grid.PageSize = int.Parse(this.Application["PageSize"].ToString());
                // Visibility is set only on the first request and then kept in view state; any
                // IsSuper value other than "Y" hides bulk delete.
                if (principal.IsSuper == "Y")
                {
                    this.btnDelAll.Visible = true;
                }
                else
                {
                    this.btnDelAll.Visible = false;
                }
                DataTable dtMaterielCatalog = MaterielSystem.AllMaterielCatalog("Y");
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
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            this.grid.PageIndexChanged += new DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
            this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
            this.grid.SortCommand += new DataGridSortCommandEventHandler(this.grid_SortCommand);
            this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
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
            this.grid.CurrentPageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            this.grid.SelectedIndex = e.Item.ItemIndex;

            // DataKeys holds the keys of the current page in the same order as Items, so the item
            // index picks this row's key.
            string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
            if (id != "")
            {
                this.Response.Redirect("MaterielModWeb.aspx?id=" + id);
                this.Response.End();
            }
        }

        private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            this.grid.SelectedIndex = e.Item.ItemIndex;

            string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
            if (id != "")
            {
                Materiel m = new Materiel();
                m.Id = id;

                this.DeleteRecord(m);

                // The rebind drops the deleted row. DeleteRecord's message stays visible because
                // BindGrid does not touch lblMessage.
                this.BindGrid();
            }
        }

        /// <summary>
        /// 删除指定领域对象在数据库中对应的记录
        /// </summary>
        /// <param name="m"></param>
        public void DeleteRecord(Materiel m)
        {
            try
            {
                m.Delete();
            }
            catch (LeaseException Ex)
            {
                // Only a CompareException becomes the not-found message. Any other LeaseException
                // is rethrown, so grid_DeleteCommand never reaches its rebind.
                if (Ex.ErrorType == LeaseExceptionType.CompareException)
                {
                    this.lblMessage.Text = "失败：删除记录遇到错误,记录已经不存在";
                    this.lblMessage.Visible = true;
                    return;
                }
                else
                {
                    throw Ex;
                }
            }
            this.lblMessage.Text = "成功：删除记录成功";
            this.lblMessage.Visible = true;
        }


        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();   
        }

        private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // In this grid, cells 3 and 6 carry the catalog and unit ids and become the
                // catalog name and the unit code, and cell 4 is passed through
                // Common.GetLeftString with 20.
                e.Item.Cells[3].Text = MaterielSystem.GetMaterielCatName(e.Item.Cells[3].Text.Trim());
                e.Item.Cells[4].Text = Common.GetLeftString(e.Item.Cells[4].Text.Trim(), 20);
                e.Item.Cells[6].Text = UnitSystem.GetUnitCode(e.Item.Cells[6].Text.Trim());
            }
        }

        /// <summary>
        /// 增加记录，调到维护记录页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Opening the maintenance page without an id puts it in add mode.
            this.Response.Redirect("MaterielModWeb.aspx");
            this.Response.End();
        }

        /// <summary>
        /// 删除表格中的所有记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelAll_Click(object sender, System.EventArgs e)
        {
            // Only the current page's rows are collected: with 15 records and a page size of 10,
            // the second page yields 5 ids.
            int count = this.grid.Items.Count;
            string[] ids = new string[count];
            for (int i = 0; i < count; i++)
            {
                ids[i] = this.grid.DataKeys[i].ToString();
            }

            if (MaterielSystem.DeleteAllMateriel(ids))
            {
                this.lblMessage.Text = "成功：本页所有记录删除成功";
                this.lblMessage.Visible = true;
                // The grid is rebound only on success; on failure it keeps showing the same rows.
                this.BindGrid();
            }
            else
            {
                this.lblMessage.Text = "失败：本页批量删除失败";
                this.lblMessage.Visible = true;
            }
        }
        #endregion       
	}
}
