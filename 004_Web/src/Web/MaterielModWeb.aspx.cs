/*
 * Adds, updates and deletes a single materiel record through one form. On the first request the
 * "Id" query-string value is stored in view state. A non-empty id loads the record and switches to
 * update mode, and an empty id clears the form for a new record. Both modes bind the catalog, unit
 * and warehouse lists and then the locations of the selected warehouse, so InitBoth must run
 * before any value is selected in them. Add and Update copy the controls onto a Materiel through
 * BindAttribute, check the code for uniqueness and then call MaterielSystem.SaveMateriel.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Evmero.Syvitor.BusinessFacade;
    using Evmero.Syvitor.BusinessRules;
    using Evmero.Syvitor.Framework;

	/// <summary>
	///		MaterielModWeb 的摘要说明。
	/// </summary>
	public class MaterielModWeb : BasePage
	{
        protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.TextBox txtCodeHide;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlMaterielCatalog;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox txtCost;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.DropDownList ddlWarehouse;
        protected System.Web.UI.WebControls.DropDownList ddlLocation;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.CheckBox chkFlag;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox txtSpec;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;

        private void Page_Load(object sender, System.EventArgs e)
        {
            Principal principal = CurrentUser();
            this.CheckPermissionPage(principal.Id, "", "104");

            this.ResponseWriteDeleteScript();

            this.lblMessage.Visible = false;
            // Attached on every request; the browser's confirm returns false on Cancel, which
            // stops the delete postback.
            btnDelete.Attributes.Add("onClick","javascript:return confirm('确定要删除此记录吗?');");
            if (!Page.IsPostBack)
            {
                if (Request.QueryString["Id"] != null)
                {
                    // The id is read from the query string only on the first request.
                    // Request.QueryString ignores case, so links written as id= also match, and an
                    // empty string marks add mode.
                    ViewState["Id"] = Request.QueryString["Id"];
                }
                else
                {
                    ViewState["Id"] = "";
                }
                if (ViewState["Id"].ToString() != "")
                {
                    InitUpdate();
                }
                else
                {
                    InitAdd();
                }
            }
        }

        /// <summary>
        /// Add mode shows only the Add button, and update mode shows Update and Delete instead.
        /// </summary>
        private void InitButton(bool isAdd)
        {
            this.btnAdd.Visible = isAdd;
            this.btnUpdate.Visible = !isAdd;
            this.btnDelete.Visible = !isAdd;
        }

        private void InitUpdate()
        {
            // The lists must be bound by InitBoth before any value is selected in them.
            this.InitButton(false);
            this.InitBoth();
            string id = ViewState["Id"].ToString();
            Materiel m = new Materiel();
            m.Id = id;
            m.Retrieve();
            // After Retrieve, IsPersistent decides whether the form is filled or the record is
            // reported as gone.
            if (m.IsPersistent)
            {
                this.txtId.Text = m.Id;
                this.txtCode.Text = m.Code;
                // txtCodeHide keeps the code as loaded so that btnUpdate_Click can tell whether
                // the user changed it.
                this.txtCodeHide.Text = m.Code;
                this.txtDescription.Text = m.Description;
                this.txtSpec.Text = m.Spec;
                this.txtCost.Text = m.Cost.ToString();
                Common.SelectFlg(this.ddlMaterielCatalog, m.CatalogId);
                Common.SelectFlg(this.ddlUnit, m.Unit);
                Location l = new Location();
                // The warehouse is read from the location record, not from the materiel. It is
                // selected first, then BindLoc refills the location list for that warehouse, and
                // only then is the location selected. Selecting the location earlier would act on
                // the first warehouse's list, which BindLoc then rebinds.
                l.Id = m.LocationId;
                l.Retrieve();
                if (l.IsPersistent)
                {
                    Common.SelectFlg(this.ddlWarehouse, l.WarehouseId);

                    this.BindLoc();
                    Common.SelectFlg(this.ddlLocation, l.Id);
                }
                this.lblInsertDate.Text = m.InsertDate.ToString();
                this.lblInsertOperater.Text = m.InsertOperater;
                // Only "Y" checks the box; any other flag leaves it unchecked.
                this.chkFlag.Checked = (m.Flag == "Y") ? true : false;
            }
            else
            {
                // When no record is found, every action button is hidden and only Go Back remains,
                // so nothing can be saved over a missing row.
                this.lblMessage.Text = "此记录可能已经删除，请返回刷新";
                this.lblMessage.Visible = true;
                this.btnAdd.Visible = false;
                this.btnDelete.Visible = false;
                this.btnUpdate.Visible = false;
                this.btnGoBack.Visible = true;
            }
        }

        private void InitAdd()
        {
            // Also called after a successful add, so clearing txtId here is what makes the next
            // add take a new id.
            this.InitBoth();
            this.txtId.Text = "";
            this.txtCode.Text = "";
            this.txtCodeHide.Text = "";
            this.txtDescription.Text = "";
            this.txtSpec.Text = "";
            this.txtCost.Text = "";
            chkFlag.Checked = true;
            // These labels are only displayed; for a new record BindAttribute sets the stored
            // insert date and operator itself.
            this.lblInsertOperater.Text = CurrentUser().Id;
            this.lblInsertDate.Text = DateTime.Now.ToString();
            this.InitButton(true);
        }

        private void InitBoth()
        {
            // These calls pass no leading entry text, unlike the catalog filter on the list pages.
            DataTable dtMaterielCatalog = MaterielSystem.AllMaterielCatalog("Y");
            Common.BindDrop(this.ddlMaterielCatalog, dtMaterielCatalog, "Name", "Id");

            DataTable dtUnit = UnitSystem.AllUnit("Y");
            Common.BindDrop(this.ddlUnit, dtUnit, "Code", "Id");

            DataTable dtWarehouse = WarehouseSystem.AllWarehouse(false, "Y");
            Common.BindDrop(this.ddlWarehouse, dtWarehouse, "Code", "Id");

            // Runs after the warehouse list is bound so that it reads that list's selected
            // warehouse.
            this.BindLoc();
        }

        private void BindLoc()
        {
            // With no warehouses, or with an empty warehouse value, the location list is left
            // untouched.
            if (this.ddlWarehouse.Items.Count > 0)
            {
                string id = this.ddlWarehouse.SelectedItem.Value;
                if (id != "")
                {
                    DataTable dtLoc = WarehouseSystem.AllLocation(id, "Y");
                    Common.BindDrop(this.ddlLocation, dtLoc, "Code", "Id");
                }
            }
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
            this.ddlWarehouse.SelectedIndexChanged += new System.EventHandler(this.ddlWarehouse_SelectedIndexChanged);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        #region 界面事件

        #region 按纽操作事件
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Page.IsValid reflects the page's validators, and when any of them fails nothing is
            // saved.
            if (!this.Page.IsValid)
            {
                return;
            }
            // CheckMultTextBox gets the description box, the message label, the failure text and a
            // limit of 250; a false result stops the add.
            if (!Common.CheckMultTextBox(this.txtDescription, this.lblMessage, "失败：物料描述只允许250个字符之内", 250))
            {
                return;
            }
            Materiel m = new Materiel();
            this.BindAttribute(m);
            // InitAdd clears txtId, so the id is normally empty here and a new one is taken from
            // LoginSystem.GetTableId for the Materiel table.
            if (m.Id == "")
            {
                m.Id = LoginSystem.GetTableId("Materiel").ToString();
            }

            // The uniqueness check runs after the id is set, so it sees the complete object.
            if (!MaterielSystem.CheckMaterielIsUnique(m))
            {
                this.lblMessage.Text = "失败：物料编号已经存在,请确保唯一";
                this.lblMessage.Visible = true;
                return;
            }
            try
            {
                MaterielSystem.SaveMateriel(m);
            }
            catch (LeaseException Ex)
            {
                // Only a RestrictException becomes the key-conflict message; any other
                // LeaseException is rethrown and nothing below runs.
                if (Ex.ErrorType == LeaseExceptionType.RestrictException)
                {
                    this.lblMessage.Text = "失败：新增记录时,主关键字冲突";
                    this.lblMessage.Visible = true;
                    return;
                }
                else
                {
                    throw Ex;
                }
            }
            this.lblMessage.Text = "成功：新增记录成功";
            this.lblMessage.Visible = true;
            //页面信息重新初始化，保证重复添加的正确性
            this.InitAdd();
        }

        /// <summary>
        /// 将界面控件信息赋于领域对象
        /// </summary>
        /// <param name="m"></param>
        private void BindAttribute(Materiel m)
        {
            // The id comes from txtId, so for an update the id loaded by InitUpdate decides which
            // row is written.
            m.Id = this.txtId.Text.Trim();
            m.Code = this.txtCode.Text.Trim();
            m.Flag = (this.chkFlag.Checked) ? "Y" : "N";
            // btnUpdate_Click sets IsPersistent to true before it calls this method, so only the
            // add path, with its fresh Materiel, can reach this branch and stamp the current time
            // and user.
            if (!m.IsPersistent)
            {
                m.InsertDate = DateTime.Now;
                m.InsertOperater = this.CurrentUser().Id;
            }

            // SelectedItem is null on an empty list, so the catalog, unit and location lists must
            // each have an item or this line throws.
            m.CatalogId = this.ddlMaterielCatalog.SelectedItem.Value;
            m.Description = this.txtDescription.Text;
            m.Spec = this.txtSpec.Text;
            m.Unit = this.ddlUnit.SelectedItem.Value;
            string costStr = this.txtCost.Text.Trim();
            // An empty cost becomes 0. Otherwise double.Parse reads it, so "12.5" gives 12.5 and
            // non-numeric text throws a FormatException.
            m.Cost = (costStr == "") ? 0 : double.Parse(costStr);
            m.LocationId = this.ddlLocation.SelectedItem.Value;
        }

        /// <summary>
        /// 根据领域对象设置用户界面表单的内容
        /// </summary>
        /// <param name="c"></param>
        private void SetFormBy(Custom c)
        {
            txtId.Text = c.Id;
            txtCode.Text = c.Code;
            txtCodeHide.Text = c.Code;
            txtSpec.Text = c.LinkMan;
            chkFlag.Checked = (c.Flag == "Y") ? true : false;
            lblInsertDate.Text = c.InsertDate.ToString();
            lblInsertOperater.Text = c.InsertOperater;
        }

        /// <summary>
        /// 删除指定领域对象在数据库中对应的记录
        /// </summary>
        /// <param name="m"></param>
        public void DeleteRecord(Materiel m)
        {
            // Only a CompareException turns into the not-found message; any other LeaseException
            // is rethrown. After either outcome the form and its buttons stay as they were.
            try
            {
                m.Delete();
            }
            catch (LeaseException Ex)
            {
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

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            // When txtId is empty, nothing is deleted and no message is shown.
            string id = this.txtId.Text.Trim();
            if (id != "")
            {
                Materiel m = new Materiel();
                m.Id = id;

                this.DeleteRecord(m);
            }
        }

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }
            if (!Common.CheckMultTextBox(this.txtDescription, this.lblMessage, "失败：物料描述只允许250个字符之内", 250))
            {
                return;
            }
            Materiel m = new Materiel();
            m.Id = this.txtId.Text.Trim();
            m.Retrieve();//保留录入时间和录入人
            // Forced to true even if Retrieve found nothing, so that BindAttribute keeps the
            // retrieved insert date and operator instead of stamping new ones.
            m.IsPersistent = true;
            this.BindAttribute(m);

            // A failed check blocks the save only when the code differs from the one loaded. For
            // example, with "A01" loaded, typing "A02" when another record already uses it is
            // rejected, while keeping "A01" passes.
            if (!MaterielSystem.CheckMaterielIsUnique(m) && this.txtCodeHide.Text.Trim() != this.txtCode.Text.Trim())
            {
                this.lblMessage.Text = "失败：物料编号已经存在,请确保唯一";
                this.lblMessage.Visible = true;
                return;
            }
            // Unlike the add path, no LeaseException is caught here.
            MaterielSystem.SaveMateriel(m);
            this.lblMessage.Text = "成功：更新记录成功";
            this.lblMessage.Visible = true;
        }
        #endregion

        private void ddlWarehouse_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Refills the locations so that they belong to the newly chosen warehouse.
            this.BindLoc();
        }


        private void btnGoBack_Click(object sender, System.EventArgs e)
        {
            this.Response.Redirect("MaterielWeb.aspx");
            this.Response.End();
        }
        #endregion
	}
}
