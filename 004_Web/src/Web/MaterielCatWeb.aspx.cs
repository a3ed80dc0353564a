/*
 * Maintains material catalogs: a grid lists them all, and a form adds, edits or deletes one.
 * InitButton switches between add mode, where only btnAdd shows, and edit mode, where the update,
 * delete and continue buttons show. grid_EditCommand loads a row into the form and enters edit
 * mode, while InitAdd clears the form and returns to add mode. Each change rebinds the grid, and
 * Page_Load hides lblMessage on every request so a result message shows only on the response that
 * set it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using PersistenceLayer;

namespace Evmero.Syvitor.Web 
{
	/// <summary>
	/// MaterielCatWeb 的摘要说明。
	/// </summary>
	public class MaterielCatWeb : BasePage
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
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.Label lblTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Framework.Principal currentUser = CurrentUser();
			CheckPermissionPage( currentUser.Id, "", "103" ); 
			this.ResponseWriteDeleteScript();
			this.lblMessage.Visible = false;
			// A client-side confirm dialog; returning false cancels the postback, so
			// btnDelete_Click runs only after the user agrees.
			this.btnDelete.Attributes.Add( "onClick","javascript:return confirm('确定要删除此记录吗?');" );
			if( !Page.IsPostBack )
			{
				// The page size comes from application state and must parse as an integer, or the
				// first load throws.
				grid.PageSize = Int32.Parse(Application["PageSize"].ToString());
				this.InitAdd();
				this.BindGrid();
			}
		}
	
		/// <summary>
		/// Passing true shows only btnAdd; passing false hides btnAdd and shows the three edit-mode
		/// buttons.
		/// </summary>
		private void InitButton( bool isAdd )
		{
			btnAdd.Visible = isAdd;
			btnUpdate.Visible = !isAdd;
			btnDelete.Visible = !isAdd;
			btnContinue.Visible = !isAdd;
		}

		private void InitAdd()
		{
			txtId.Text = "";
			txtName.Text = "";
			// New catalogs start checked, which BindAttribute stores as "Y".
			chkFlag.Checked = true;
			InitButton(true);
		}


		private void BindGrid()
		{
			DataView dv = MaterielSystem.AllMaterielCatalog("").DefaultView;
			Framework.Common.ReSet( this.grid, dv );
			grid.DataSource = dv;
			grid.DataBind();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			this.InitAdd();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			MaterielCatalog mc = new MaterielCatalog();
			this.BindAttribute( mc );
			
			// An empty Id box gets a generated key from LoginSystem.GetTableId; a typed Id is used
			// as it stands.
			if( mc.Id == "" )
			{
				Int64 id = LoginSystem.GetTableId( "MaterielCatalog" );
				mc.Id = id.ToString();
			}
			
			try
			{
				mc.Save();
			}
			catch( LeaseException exc )
			{
				// A primary-key conflict keeps the form as entered and reports the failure; any
				// other LeaseException propagates to the caller.
				if ( exc.ErrorType == LeaseExceptionType.PrimaryConflictException ) 
				{
					this.lblMessage.Text = "失败：新增记录时,主关键字冲突";
					this.lblMessage.Visible = true;
					return;
				}
				else
				{
					throw exc;
				}
			}
			
			BindGrid();
			this.lblMessage.Text = "成功：新增记录成功";
			this.lblMessage.Visible = true;
			// Success resets the form to add mode but leaves the success message visible.
			this.InitAdd();
		}

		private void BindAttribute( MaterielCatalog mc )
		{
			mc.Id = this.txtId.Text.Trim();
			// The checkbox maps to "Y" or "N"; SetFormBy reverses this and treats any value other
			// than "Y" as unchecked.
			mc.Flag = this.chkFlag.Checked == true? "Y" : "N";
			mc.Name = this.txtName.Text.Trim();
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sort the data.
			this.grid.SelectedIndex = -1;
			Framework.Common.SortGrid( this.grid, e.SortExpression);
			BindGrid();
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// 确定分页索引。
			grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid();	
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Set the edit item to the one that was clicked.
			grid.SelectedIndex = e.Item.ItemIndex;
			// DataKeys holds the key of each bound row, indexed by the clicked item's position.
			string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if( id != "" )
			{
				MaterielCatalog mc = new MaterielCatalog();
				mc.Id = id;
				mc.Retrieve();
				SetFormBy( mc );
				InitButton(false);	
			}
		}

		private void SetFormBy( MaterielCatalog u )
		{
			txtId.Text = u.Id;
			txtName.Text = u.Name;
			chkFlag.Checked = u.Flag == "Y"?true:false;
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			grid.SelectedIndex = e.Item.ItemIndex;
			string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if( id != "" )
			{
				MaterielCatalog mc = new MaterielCatalog();
				mc.Id = id;
				this.DeleteRecord( mc );
				BindGrid();
			}
		}

		/// <summary>
		/// Deletes one catalog unless MaterielSystem reports materials under it, in which case
		/// nothing is deleted and a failure message is shown. A RestrictException from Delete is
		/// also reported as a failure, while other LeaseExceptions propagate. Callers rebind the
		/// grid after this returns, whatever the outcome.
		/// </summary>
		public  void DeleteRecord( MaterielCatalog u )
		{ 
			if( MaterielSystem.CatalogHasMateriel(u.Id) )
			{
				lblMessage.Text = "失败：此物料种类中存在物料信息，请先确认删除物料信息";
				lblMessage.Visible = true;
				return;
			}
			try
			{
				u.Delete();
			}
			catch( LeaseException exc )
			{
				if ( exc.ErrorType == LeaseExceptionType.RestrictException ) 
				{
					this.lblMessage.Text = "失败：删除记录遇到错误,记录已经不存在";
					this.lblMessage.Visible = true;
					return;
				}
				else
				{
					throw exc;
				}
			}
			this.lblMessage.Text = "成功：删除记录成功";
			this.lblMessage.Visible = true;

		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Uses the Id held in the form, so it acts on the row last loaded by grid_EditCommand.
			string id = this.txtId.Text.Trim();
			if( id != "" )
			{
				MaterielCatalog mc = new MaterielCatalog();
				mc.Id = id;
				this.DeleteRecord( mc );
				// InitAdd does not touch lblMessage, so the result message from DeleteRecord stays
				// visible.
				InitAdd();
				BindGrid();
			}
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			MaterielCatalog mc = new MaterielCatalog();
			// The object is marked persistent without a Retrieve, so every saved field comes from
			// the form through BindAttribute.
			mc.IsPersistent = true;
			this.BindAttribute( mc );
			mc.Save();
			this.lblMessage.Text = "成功：更新记录成功";
			this.lblMessage.Visible = true;
			this.InitAdd();
			BindGrid();
		}

	}
}
