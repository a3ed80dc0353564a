/*
 * Maintains warehouse records with the same list-plus-form layout as the unit page, and adds a
 * remark, a master, an insert operator and an insert date. Page_Load checks page code 105, and on
 * the first request it sizes the grid and resets the form to add mode. Editing retrieves a
 * Warehouse and fills the form through SetFormBy. Add and update check the remark length, copy the
 * form into a Warehouse with BindAttribute, check that the code is unique, and save. Deletes are
 * refused while WarehouseHasLocation reports locations for the warehouse, and every change ends by
 * rebinding the grid.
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
	using PersistenceLayer;
	using Evmero.Syvitor.BusinessFacade;
  using Evmero.Syvitor.Framework;
	#endregion
	/// <summary>
	/// Page WarehouseMWeb ( 仓库 - Warehouse_M ).
	/// </summary>
	///
	public class WarehouseMWeb : Evmero.Syvitor.Web.BasePage
	{
		 protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label lblMessage;
		 protected System.Web.UI.WebControls.Button btnContinue;
		 protected System.Web.UI.WebControls.Button btnDelete;
		 protected System.Web.UI.WebControls.Button btnUpdate;
		 protected System.Web.UI.WebControls.Button btnAdd;
		 protected System.Web.UI.WebControls.Label lblInsertDate;
		 protected System.Web.UI.WebControls.Label Label5;
		 protected System.Web.UI.WebControls.Label lblInsertOperater;
		 protected System.Web.UI.WebControls.Label Label4;
		 protected System.Web.UI.WebControls.CheckBox chkFlag;
		 protected System.Web.UI.WebControls.Label Label3;
		 protected System.Web.UI.WebControls.Label Label2;
		 protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		 protected System.Web.UI.WebControls.TextBox txtName;
		 protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		 protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		 protected System.Web.UI.WebControls.TextBox txtCode;
		 protected System.Web.UI.WebControls.Label lblCode;
		 protected System.Web.UI.WebControls.TextBox txtCodeHide;
		 protected System.Web.UI.WebControls.TextBox txtId;
		 protected System.Web.UI.WebControls.TextBox txtMaster;
		 protected System.Web.UI.WebControls.TextBox txtRemark;
		 protected System.Web.UI.WebControls.Label lblTitle;
		#region Web Form Designer generated code
		 protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			#region Refuse hacker
			Principal principal = CurrentUser();
			// This runs on every request, so no handler executes until CheckPermissionPage has
			// been given the current user's id and page code 105.
			CheckPermissionPage(principal.Id,"","105");
			#endregion

			// Response to 「Deleted Confirms」 message.
			ResponseWriteDeleteScript();
					
			// The label is hidden on every request and shown again only by handlers that set a
			// message.
			this.lblMessage.Visible = false;
			
			// If the user declines the confirm, the postback is cancelled and btnDelete_Click does
			// not run.
			this.btnDelete.Attributes.Add("onClick", "javascript:return confirm('"
				+ "确定要删除此记录吗?" + "');" );

			if (!this.Page.IsPostBack)
			{
				// If the application's "PageSize" entry is missing or not an integer, this line
				// throws.
				grid.PageSize = int.Parse(this.Application["PageSize"].ToString());
				this.InitAdd();
				this.BindGrid();
			}		
		}

		/// <summary>
		/// Button status initialization.
		/// </summary>
		///
		private void InitButton(bool isAdd)
		{
			// Add mode shows only Add; edit mode shows Update, Delete and Continue.
			this.btnAdd.Visible = isAdd;
			this.btnUpdate.Visible = !isAdd;
			this.btnDelete.Visible = !isAdd;
			this.btnContinue.Visible = !isAdd;
		}

		/// <summary>
		/// Initialization add records.
		/// </summary>
		private void InitAdd()
		{
			this.txtId.Text="";
			this.txtCode.Text="";
			this.txtCodeHide.Text="";
			this.txtName.Text="";
			this.txtMaster.Text="";
			this.txtRemark.Text="";
			this.chkFlag.Checked=true;
			// These labels show the current user and server time for a new entry and are for
			// display only; BindAttribute sets the stored insert values itself.
			this.lblInsertOperater.Text=CurrentUser().Id;
			this.lblInsertDate.Text=System.DateTime.Now.ToString();
			
		InitButton(true);
		}

		private void BindGrid() 
		{
			// The full list is reloaded each time, with false and an empty string passed to
			// AllWarehouse.
			DataView dv = WarehouseSystem.AllWarehouse(false,"").DefaultView;
			Common.ReSet(grid,dv);
			grid.DataSource = dv; 
			grid.DataBind();
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			InitAdd();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// CheckMultTextBox receives the remark box, the message label, the failure text and a
			// limit of 100; a false result stops the add before any Warehouse is built.
			if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许100个字符之内",100))
			{
				return;
			}
			Evmero.Syvitor.BusinessRules.Warehouse w = new Evmero.Syvitor.BusinessRules.Warehouse();
			BindAttribute(w);
			// An empty id means a new warehouse, so a fresh id is drawn for the "Warehouse" table.
			if(w.Id=="")
			{
				w.Id = LoginSystem.GetTableId("Warehouse").ToString();
			}
			// The code must be unique before saving; on failure the form keeps its values for
			// correction.
			if(!WarehouseSystem.CheckWarehouseIsUnique(w))
			{
				this.lblMessage.Text = "失败：仓库编号已经存在,请确保唯一";
				this.lblMessage.Visible=true;
				return;
			}
			try
			{
				w.Save();
			}
			catch(LeaseException ex )
			{
				// A primary key conflict is reported on the page, and any other LeaseException is
				// rethrown.
				if(ex.ErrorType == LeaseExceptionType.PrimaryConflictException )
				{
					lblMessage.Text = "失败：新增记录时,主关键字冲突";
					lblMessage.Visible=true;
					return;
				}
				else
				{
					throw ex;
				}
			}
			BindGrid();
			lblMessage.Text = "成功：新增记录成功";
			lblMessage.Visible=true;
			InitAdd();
		}

		private void BindAttribute(Evmero.Syvitor.BusinessRules.Warehouse w)
		{
			w.Id=this.txtId.Text.Trim();
			w.Remark=this.txtRemark.Text.Trim();
			w.Code =this.txtCode.Text.Trim();
			w.Flag =this.chkFlag.Checked ?"Y":"N";
			// Only a warehouse that is not marked persistent gets the current time and user as its
			// insert values. An update sets IsPersistent first, so the values loaded by Retrieve
			// are kept.
			if(!w.IsPersistent)
			{
				w.InsertDate=System.DateTime.Now ;
				w.InsertOperater=CurrentUser().Id;
			}
			w.Master=this.txtMaster.Text.Trim();
			w.Name =this.txtName.Text.Trim();		
			// Every warehouse saved from this page has IsFinishProduct set to "N".
			w.IsFinishProduct="N";
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The selection is cleared because the selected row index would point at another
			// record after the re-sort.
			this.grid.SelectedIndex = -1;
			Evmero.Syvitor.Framework.Common.SortGrid(this.grid,e.SortExpression);
			this.BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only the page index is set here; the rebind shows the new page.
			this.grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex=e.Item.ItemIndex;	
			// DataKeys gives the clicked row's key; an empty key leaves the form unchanged.
			string id =this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if (id !="")
			{
				Evmero.Syvitor.BusinessRules.Warehouse w = new Evmero.Syvitor.BusinessRules.Warehouse();
				w.Id =id;
				w.Retrieve();
				SetFormBy(w);
				InitButton(false);
			}
		}

		private void SetFormBy(Evmero.Syvitor.BusinessRules.Warehouse w)
		{
			this.txtId.Text=w.Id;
			this.txtCode.Text=w.Code;
			// The loaded code is kept here so that btnUpdate_Click can tell whether the user
			// changed it.
			this.txtCodeHide.Text=w.Code;
			this.txtName.Text=w.Name;
			this.txtRemark.Text=w.Remark;
			this.txtMaster.Text=w.Master;
			this.chkFlag.Checked=w.Flag == "Y";
			// The insert date and operator come from the stored record, so editing shows when and
			// by whom the warehouse was created.
			this.lblInsertDate.Text = w.InsertDate.ToString();
			this.lblInsertOperater.Text = w.InsertOperater;
		}

		// deletion reocrd
		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			grid.SelectedIndex=e.Item.ItemIndex;	
			string id =grid.DataKeys[e.Item.ItemIndex].ToString();
			if (id !="")
			{
				Evmero.Syvitor.BusinessRules.Warehouse w = new Evmero.Syvitor.BusinessRules.Warehouse();
				w.Id=id;
				DeleteRecord(w);
				BindGrid();
			}
		}

		/// <summary>
		/// A warehouse that still has locations is refused before Delete is called. A
		/// CompareException is reported as the record no longer existing, and any other
		/// LeaseException is rethrown.
		/// </summary>
		public void DeleteRecord(Evmero.Syvitor.BusinessRules.Warehouse w)
		{
			if(WarehouseSystem.WarehouseHasLocation(w.Id))
			{
				lblMessage.Text = "失败：此仓库中具有库位，请先确认删除相应的库位信息";
				lblMessage.Visible=true;
				return;
			}
			try
			{
				w.Delete() ;
			}
			catch(LeaseException ex)
			{
				if(ex.ErrorType == LeaseExceptionType.CompareException)
				{
					lblMessage.Text = "失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible=true;
					return;
				}
				else
				{
					throw ex;
				}
			}
			lblMessage.Text = "成功：删除记录成功";
			lblMessage.Visible=true;
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// This deletes the record loaded in the form; with no id loaded, nothing happens.
			string id = this.txtId.Text.Trim();
			if (id !="")
			{
				Evmero.Syvitor.BusinessRules.Warehouse w = new Evmero.Syvitor.BusinessRules.Warehouse();
				w.Id=id;
				DeleteRecord(w);
				// InitAdd runs even after a refused or failed delete, so the form returns to add
				// mode while the message stays visible.
				InitAdd();
				BindGrid();
			}
			
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许100个字符之内",100))
			{
				return;
			}

			Evmero.Syvitor.BusinessRules.Warehouse w = new Evmero.Syvitor.BusinessRules.Warehouse();
			w.Id=this.txtId.Text.Trim();
			w.Retrieve();//保留录入时间和录入人
		    // IsPersistent must be set before BindAttribute so that BindAttribute skips InsertDate
		    // and InsertOperater and the retrieved values are saved unchanged.
		    w.IsPersistent = true;
			this.BindAttribute(w);
			// A uniqueness failure blocks the update only when the code was changed. For example,
			// a warehouse loaded as "W01" and saved as "W01" has matching texts, so the save goes
			// ahead.
			if(!WarehouseSystem.CheckWarehouseIsUnique(w)&&this.txtCodeHide.Text.Trim() !=this.txtCode.Text.Trim())
			{
			this.lblMessage.Text = "失败：仓库编号已经存在,请确保唯一";
				this.lblMessage.Visible=true;
			}
			else
			{
				w.Save() ;
				lblMessage.Text = "成功：更新记录成功";
				lblMessage.Visible=true;
			}
			// The form returns to add mode after either outcome, and the grid is refreshed.
			this.InitAdd();
			this.BindGrid();
		}
	}
}
