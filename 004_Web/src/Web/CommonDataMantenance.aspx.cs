/*
 * Maintains unit records on a single page: a DataGrid lists every unit, and one form (txtId,
 * txtCode, txtName, chkFlag) is used both to add a new unit and to edit or delete the unit picked
 * in the grid. Page_Load checks the page permission, and on the first request it sizes the grid
 * and puts the form in add mode. The grid's edit command loads a record into the form through
 * SetFormBy and switches the buttons to edit mode. Add, update and delete read the form back
 * through BindAttribute and write through the Unit business object, then rebind the grid.
 * txtCodeHide keeps the code as it was loaded, so an update can tell whether the code was changed.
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
	/// Page UnitWeb ( 计量单位 - Unit ).
	/// </summary>
	///
	public class UnitWeb : Evmero.Syvitor.Web.BasePage
	{
		 protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label lblMessage;
		 protected System.Web.UI.WebControls.Button btnContinue;
		 protected System.Web.UI.WebControls.Button btnDelete;
		 protected System.Web.UI.WebControls.Button btnUpdate;
		 protected System.Web.UI.WebControls.Button btnAdd;
		 protected System.Web.UI.WebControls.CheckBox chkFlag;
		 protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		 protected System.Web.UI.WebControls.TextBox txtName;
		 protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		 protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		 protected System.Web.UI.WebControls.TextBox txtCode;
		 protected System.Web.UI.WebControls.Label lblCode;
		 protected System.Web.UI.WebControls.TextBox txtCodeHide;
		 protected System.Web.UI.WebControls.TextBox txtId;
		 protected System.Web.UI.WebControls.Button btnList;
		 protected System.Web.UI.WebControls.Label lblTitle;
		#region Web Form Designer generated code
		 protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			#region Refuse hacker
			// This runs on every request, postbacks included, so no button or grid handler
			// executes until CheckPermissionPage has been given the current user's id and page
			// code 102.
			Principal principal = CurrentUser();
			CheckPermissionPage(principal.Id,"","102");
			#endregion

			// Response to 「Deleted Confirms」 message.
			ResponseWriteDeleteScript();
					
			// The label is hidden again on every request, and handlers make it visible only when
			// they set a message, so a message lasts for one round trip.
			this.lblMessage.Visible = false;
			
			// If the user declines the browser confirm, the postback is cancelled and
			// btnDelete_Click never runs.
			this.btnDelete.Attributes.Add("onClick", "javascript:return confirm('"
				+ "确定要删除此记录吗?" + "');" );

			// This opens the read-only list page in a new window; returning false stops the button
			// from posting back.
			this.btnList.Attributes.Add("onClick", "javascript:window.open('UnitDetail.aspx','_blank');return false;");

			if (!this.Page.IsPostBack)
			{
				// The page size comes from the application-wide "PageSize" entry; if that entry is
				// missing or not an integer, this line throws.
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
			// Add mode shows only Add; edit mode shows Update, Delete and Continue, and Continue
			// returns the form to add mode.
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
			// A new unit starts with Flag "Y".
			this.chkFlag.Checked=true;
			InitButton(true);
		}

		private void BindGrid() 
		{
			// Every call reloads the full unit list, so each handler that changes data, the page
			// or the sort order calls this afterwards.
			DataView dv =UnitSystem.AllUnit("").DefaultView;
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
			Evmero.Syvitor.BusinessRules.Unit u = new Evmero.Syvitor.BusinessRules.Unit();
			BindAttribute(u);
			// An empty id marks a new record, and a fresh id is taken from LoginSystem.GetTableId
			// for "Unit"; InitAdd clears txtId, so adds normally reach this branch.
			if(u.Id=="")
			{
				u.Id = LoginSystem.GetTableId("Unit").ToString();
			}
			// The uniqueness check runs before the save; on failure the form keeps its values so
			// the user can correct them.
			if(!UnitSystem.CheckIsUnique(u))
			{
				this.lblMessage.Text = "失败：计量单位缩写已经存在,请确保唯一";
				this.lblMessage.Visible=true;
				return;
			}
			try
			{
				u.Save();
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
			// Only a successful save reaches this point; it rebinds the grid and then clears the
			// form for the next entry.
			BindGrid();
			lblMessage.Text = "成功：新增记录成功";
			lblMessage.Visible=true;
			InitAdd();
		}

		private void BindAttribute(Evmero.Syvitor.BusinessRules.Unit unit)
		{
			unit.Id=this.txtId.Text.Trim();
			unit.Code =this.txtCode.Text.Trim();
			// The checkbox is stored as "Y" or "N"; SetFormBy maps it back, and any value other
			// than "Y" leaves the box unchecked.
			unit.Flag =this.chkFlag.Checked ?"Y":"N";
			unit.Name =this.txtName.Text.Trim();		
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The selection is cleared because the selected row index would point at a different
			// record after the re-sort.
			this.grid.SelectedIndex = -1;
			Evmero.Syvitor.Framework.Common.SortGrid(this.grid,e.SortExpression);
			this.BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex=e.Item.ItemIndex;	
			// DataKeys gives the key of the clicked row; an empty key leaves the form unchanged.
			string id =this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if (id !="")
			{
				Evmero.Syvitor.BusinessRules.Unit unit = new Evmero.Syvitor.BusinessRules.Unit();
				unit.Id =id;
				unit.Retrieve();
				SetFormBy(unit);
				InitButton(false);
			}
		}

		private void SetFormBy(Evmero.Syvitor.BusinessRules.Unit u)
		{
			this.txtId.Text=u.Id;
			this.txtCode.Text=u.Code;
			// txtCodeHide holds the code as loaded, and btnUpdate_Click compares it with txtCode.
			this.txtCodeHide.Text=u.Code;
			this.txtName.Text=u.Name;
			this.chkFlag.Checked=u.Flag == "Y";
		}

		// deletion reocrd
		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			grid.SelectedIndex=e.Item.ItemIndex;	
			string id =grid.DataKeys[e.Item.ItemIndex].ToString();
			if (id !="")
			{
				Evmero.Syvitor.BusinessRules.Unit u = new Evmero.Syvitor.BusinessRules.Unit();
				u.Id=id;
				DeleteRecord(u);
				BindGrid();
			}
		}

		/// <summary>
		/// Both the grid's delete command and the form's Delete button use this method. A
		/// CompareException is reported as the record no longer existing, and any other
		/// LeaseException is rethrown.
		/// </summary>
		public void DeleteRecord(Evmero.Syvitor.BusinessRules.Unit u)
		{
			try{
				u.Delete();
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
			// This deletes the record currently loaded in the form; if no id is loaded, nothing
			// happens.
			string id = this.txtId.Text.Trim();
			if (id !="")
			{
				Evmero.Syvitor.BusinessRules.Unit u = new Evmero.Syvitor.BusinessRules.Unit();
				u.Id=id;
				DeleteRecord(u);
				// InitAdd runs even when the delete failed, so the form returns to add mode while
				// the failure message stays visible.
				InitAdd();
				BindGrid();
			}
			
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.BusinessRules.Unit u = new Evmero.Syvitor.BusinessRules.Unit();
		    // The object is built from the form rather than retrieved, so it is marked as an
		    // existing record before the values are copied in.
		    u.IsPersistent = true;
			BindAttribute(u);
			// A uniqueness failure blocks the update only when the code was changed. For example,
			// a unit loaded as "KG" and saved as "KG" has matching texts, so the save goes ahead
			// whatever CheckIsUnique returns.
			if(!UnitSystem.CheckIsUnique(u)&&this.txtCodeHide.Text.Trim() !=this.txtCode.Text.Trim())
			{
				this.lblMessage.Text = "失败：计量单位缩写已经存在,请确保唯一";
				this.lblMessage.Visible=true;
			}
			else
			{
				u.Save() ;
				lblMessage.Text = "成功：更新记录成功";
				lblMessage.Visible=true;
			}
			// The form returns to add mode after either outcome.
			this.InitAdd();
			this.BindGrid();
		}
	}
}
