/*
 * Adds, edits, deletes and lists storage locations for the warehouse picked in a dropdown, under
 * page code "108". The dropdown filters a paged, sortable grid, and the grid's edit command loads
 * a record into the form below it. Handlers pass control through InitAdd, which resets the form
 * and puts the buttons back in add mode, and BindGrid, which reloads the grid for the selected
 * warehouse. InitAdd must fill the dropdown before BindGrid can show anything.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	public class LocationPWeb : BasePage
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
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.DropDownList ddlWarehouse;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCodeHide;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.Label lblTitle;
	
		/// <summary>
		/// Permission checking, the delete-confirm script and hiding the message run on every
		/// request. Page size, the blank form and the first grid fill run only on the initial
		/// request. int.Parse throws when "PageSize" is absent from application state or not
		/// numeric.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal oPrincipal = this.CurrentUser();
			this.CheckPermissionPage(oPrincipal.Id, "", "108");
			this.ResponseWriteDeleteScript();
			this.lblMessage.Visible=false; 
			this.btnDelete.Attributes.Add("onClick","javascript:return confirm('确定要删除此记录吗?');"); 
			if(!Page.IsPostBack) 
			{ 
				this.grid.PageSize=int.Parse(Application["PageSize"].ToString()); 
				this.InitAdd();
				this.BindGrid();
			}
		}
		/// <summary>
		/// isAdd true leaves only the add button visible. false shows update, delete and continue
		/// instead.
		/// </summary>
		private void InitButton(bool isAdd) 
		{ 
			this.btnAdd.Visible=isAdd; 
			this.btnUpdate.Visible=!isAdd; 
			this.btnDelete.Visible=!isAdd; 
			this.btnContinue.Visible=!isAdd; 
		}
		/// <summary>
		/// Rebinds the dropdown from AllWarehouse(true,"Y") on every call, and nothing restores the
		/// previous choice. After an add, update, delete or continue, the selection is whatever
		/// BindDrop leaves. The operator and date labels only preview values that BindAttribute
		/// stamps afresh at save time.
		/// </summary>
		private void InitAdd() 
		{ 
			DataTable dtb = WarehouseSystem.AllWarehouse(true,"Y");
			Common.BindDrop(this.ddlWarehouse,dtb,"Code","Id");
			this.txtId.Text=""; 
			this.txtCode.Text=""; 
			this.txtCodeHide.Text=""; 
			this.txtName.Text=""; 
			this.txtRemark.Text=""; 
			this.chkFlag.Checked=true; 
			this.lblInsertOperater.Text=this.CurrentUser().Id; 
			this.lblInsertDate.Text=System.DateTime.Now.ToString(); 
			this.InitButton(true); 
		}
		/// <summary>
		/// An empty dropdown skips binding and leaves the grid as it was. Otherwise the selected
		/// warehouse's locations are fetched and bound.
		/// </summary>
		private void BindGrid() 
		{
			string warehouse = "";
			if (ddlWarehouse.Items.Count > 0)
			{
				warehouse = ddlWarehouse.SelectedItem.Value;

				DataView dv = WarehouseSystem.AllLocation(warehouse, "").DefaultView;
				Common.ReSet(this.grid,dv); 
				this.grid.DataSource=dv; 
				this.grid.DataBind();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{    
			this.ddlWarehouse.SelectedIndexChanged += new System.EventHandler(this.ddlWarehouse_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Click+=new EventHandler(this.btnDelete_Click); 
			this.btnContinue.Click+=new EventHandler(this.btnContinue_Click); 
			this.grid.PageIndexChanged +=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged); 
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand); 
			this.grid.SortCommand+=new DataGridSortCommandEventHandler(this.grid_SortCommand); 
			this.grid.DeleteCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand); 
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
			#endregion

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			this.InitAdd(); 
		}

		/// <summary>
		/// Needs at least one warehouse, because BindAttribute reads the selected dropdown item.
		/// The remark must fit in 100 characters. An empty txtId is replaced by a new id from
		/// GetTableId("Location"). Code uniqueness is checked before saving. Only a primary-key
		/// conflict from Save is turned into a message; other LeaseExceptions are rethrown. The
		/// grid is refreshed before the form is cleared.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if (ddlWarehouse.Items.Count <= 0)
			{
				lblMessage.Text = "没有指定的仓库,请先新增仓库";
				lblMessage.Visible = true;
				return;
			}

			if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许100个字符之内",100))
				return;		

			Location l=new Location(); 
			this.BindAttribute(l); 
			if(l.Id=="") 
			{ 
				l.Id=LoginSystem.GetTableId("Location").ToString(); 
			} 

			if (!WarehouseSystem.CheckLocationIsUnique(l))
			{
				this.lblMessage.Text="失败：库位编号已经存在,请确保唯一";
				lblMessage.Visible = true;
				return; 
			}

			try 
			{ 
				l.Save(); 
			} 
			catch(LeaseException le) 
			{ 
				if(le.ErrorType==LeaseExceptionType.PrimaryConflictException) 
				{ 
					this.lblMessage.Text="失败：新增记录时,主关键字冲突"; 
					lblMessage.Visible = true;
					return;
				} 
				else 
				{ 
					throw le; 
				} 
			} 
			this.BindGrid(); 
			this.lblMessage.Text="成功：新增记录成功"; 
			lblMessage.Visible = true;
			this.InitAdd(); 
		}
		/// <summary>
		/// Text fields are trimmed and the checkbox becomes "Y" or "N". The insert date and
		/// operator are overwritten with now and the current user even on update.
		/// </summary>
		private void BindAttribute(Location l) 
		{ 
			l.Id=this.txtId.Text.Trim(); 
			l.Remark=this.txtRemark.Text.Trim(); 
			l.Code=this.txtCode.Text.Trim();
			l.Flag=(chkFlag.Checked)?"Y":"N"; 
			l.InsertDate=System.DateTime.Now;
			l.InsertOperater=this.CurrentUser().Id;
			l.WarehouseId = ddlWarehouse.SelectedItem.Value;
			l.Name=this.txtName.Text.Trim(); 
		}
		#region 排序与翻页及编辑
		private void grid_SortCommand(object source,DataGridSortCommandEventArgs e) 
		{ 
			// The old highlighted index would mark a different row once the sort order changes.
			this.grid.SelectedIndex=-1; 
			Common.SortGrid(this.grid,e.SortExpression); 
			this.BindGrid(); 
		}
		private void grid_PageIndexChanged(object source,DataGridPageChangedEventArgs e) 
		{ 
			this.grid.CurrentPageIndex=e.NewPageIndex; 
			this.BindGrid(); 
		}
		/// <summary>
		/// The row's key is read from DataKeys at its item index. A blank key does nothing,
		/// otherwise the record is retrieved into the form. txtCodeHide keeps the loaded code as
		/// the baseline for the update's uniqueness test.
		/// </summary>
		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.grid.SelectedIndex=e.Item.ItemIndex; 
			string recordSel=this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if(recordSel!="")
			{
				Location l=new Location();
				l.Id=recordSel; 
				l.Retrieve(); 
				this.SetFormBy(l); 
				this.InitButton(false); 
			} 
		}
		private void SetFormBy(Location l) 
		{ 
			this.txtId.Text=l.Id; 
			this.txtCode.Text=l.Code; 
			this.txtCodeHide.Text=l.Code; 
			this.txtName.Text=l.Name; 
			this.txtRemark.Text=l.Remark; 
			Evmero.Syvitor.Framework.Common.SelectFlg(this.ddlWarehouse,l.WarehouseId); 
			this.chkFlag.Checked=(l.Flag=="Y")?true:false; 
			this.lblInsertDate.Text=l.InsertDate.ToString();  
			this.lblInsertOperater.Text=l.InsertOperater; 
		}
		#endregion

		#region 删除
		private void grid_DeleteCommand(object source, DataGridCommandEventArgs e) 
		{ 
			this.grid.SelectedIndex=e.Item.ItemIndex; 
			string recordSel=this.grid.DataKeys[e.Item.ItemIndex].ToString(); 
			if(recordSel!="") 
			{ 
				Location l=new Location(); 
				l.Id=recordSel; 
				this.DeleteRecord(l); 
				this.BindGrid(); 
			} 
		}
		/// <summary>
		/// Blocks deletion when LocationHasMateriel finds stock in the location. A CompareException
		/// is shown as the record already being gone, and anything else propagates. Grid and form
		/// refresh are left to the caller.
		/// </summary>
		public void DeleteRecord(Location l) 
		{ 
			if(WarehouseSystem.LocationHasMateriel(l.Id))
			{
				this.lblMessage.Text="失败：此库位中有物料或是成品，请先确认删除相应的库存信息"; 
				this.lblMessage.Visible=true; 
				return;
			 }
			try 
			{ 
				l.Delete(); 
			} 
			catch(LeaseException le) 
			{ 
				if(le.ErrorType==LeaseExceptionType.CompareException) 
				{ 
					this.lblMessage.Text="失败：删除记录遇到错误,记录已经不存在"; 
					this.lblMessage.Visible=true; 
					return;
				} 
				else 
				{ 
					throw le; 
				} 
			}  
			this.lblMessage.Text="成功：删除记录成功"; 
			this.lblMessage.Visible=true; 
		}

		/// <summary>
		/// Uses the id that SetFormBy placed in txtId. The form and grid are reset regardless of
		/// the delete result.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			string id=this.txtId.Text.Trim(); 
			if(id!="") 
			{ 
				Location l=new Location(); 
				l.Id=id; 
				this.DeleteRecord(l); 
				this.InitAdd(); 
				this.BindGrid(); 
			} 
		}
		#endregion

		#region 更新
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if (ddlWarehouse.Items.Count <= 0)
			{
				lblMessage.Text = "没有指定的仓库,请先新增仓库";
				lblMessage.Visible = true;
				return;
			}

			if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许100个字符之内",100))
				return;	

			Location l=new Location(); 
			// The add path never sets this flag; the update sets it before the form values are
			// bound.
			l.IsPersistent=true; 
			this.BindAttribute(l); 

			// Uniqueness only fails the update when the code was also changed. Example: with
			// txtCodeHide "B02" and txtCode "B02", Save runs whatever the check returns. With
			// txtCode "B03" and a false check, it is rejected.
			if (!WarehouseSystem.CheckLocationIsUnique(l) && this.txtCodeHide.Text.Trim() != this.txtCode.Text.Trim())
			{
				this.lblMessage.Text="失败：库位编号已经存在,请确保唯一";
				lblMessage.Visible = true;
			}
			else
			{
				l.Save(); 
				this.lblMessage.Text="成功：更新记录成功"; 
				lblMessage.Visible = true;
			}

			// Whether saved or rejected, the form returns to add mode and the grid is reloaded.
			this.InitAdd(); 
			this.BindGrid(); 
		}
		#endregion
		#region 其它控件Change响应事件
		/// <summary>
		/// Only the grid follows the new warehouse; the form is left unchanged.
		/// </summary>
		private void ddlWarehouse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindGrid(); 
		}
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows are rewritten. The fifth cell's trimmed text is passed to
			// GetWarehouseCodeName, and the result replaces it.
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				e.Item.Cells[4].Text = WarehouseSystem.GetWarehouseCodeName(e.Item.Cells[4].Text.Trim());
			}
		}
		#endregion
	}
}
