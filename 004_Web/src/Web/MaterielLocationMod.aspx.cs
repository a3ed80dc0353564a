/*
 * Manages the storage locations of one material, whose Id arrives in the "id" query value and is
 * kept in ViewState["ID"] across postbacks. The grid lists these locations with their order, and
 * the entry with order 1 is the default location. It is shown in red, cannot be deleted here, and
 * no other entry may be given order 1. In the tableLocation form, ddlWare picks a warehouse and
 * BindLocation refills ddlLoc with that warehouse's locations. An empty txtId means the form adds
 * an entry; otherwise it edits one. Button1 saves, Button2 hides the form, and Button3 goes to the
 * location list page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using PersistenceLayer;

namespace Evmero.Syvitor.Web 
{
	/// <summary>
	/// MaterielLocationMod 的摘要说明。
	/// </summary>
	public class MaterielLocationMod : BasePage
	{
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.HtmlControls.HtmlTable tableLocation;
		protected System.Web.UI.WebControls.DropDownList ddlWare;
		protected System.Web.UI.WebControls.DropDownList ddlLoc;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox txtOrder;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.Button Button3;
		protected Evmero.Syvitor.Web.Controls.Materiel_C Materiel_C1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			Framework.Principal currentUser = CurrentUser();
			// Checked on every request, before any postback handler runs.
			CheckPermissionPage( currentUser.Id, "", "104" ); 
			this.ResponseWriteDeleteScript();
			this.lblMessage.Visible = false;
			if( !Page.IsPostBack )
			{
				this.tableLocation.Visible = false;
				string id = "";
				if(Request.QueryString["id"]!=null)
				{
					id = Request.QueryString["id"];
				}
				// Stored even when empty so that BindGrid and Button1 can read it; an empty Id
				// makes BindGrid do nothing.
				this.ViewState["ID"] = id;
				this.Materiel_C1.MId = id;
				this.Materiel_C1.Bind();
				// Warehouses are bound with Code as the shown text and Id as the value.
				System.Data.DataTable dt = WarehouseSystem.AllWarehouse( false , "Y" );
				Framework.Common.BindDrop( ddlWare , dt, "Code", "Id" );
				BindLocation();
				BindGrid();
			}
		}

		/// <summary>
		/// With no warehouses, ddlLoc is left as it is; otherwise it is refilled from the selected
		/// warehouse, so this must run after ddlWare has its selection.
		/// </summary>
		private void BindLocation()
		{
			if( ddlWare.Items.Count > 0 )
			{
				System.Data.DataTable dt = WarehouseSystem.AllLocation( ddlWare.SelectedItem.Value, "Y" );
				Framework.Common.BindDrop( ddlLoc , dt, "Code", "Id" );
			}
		}


		private void BindGrid()
		{
			if( this.ViewState["ID"].ToString() != "" )
			{
				System.Data.DataTable dt = MaterielSystem.AllMaterielLocations( this.ViewState["ID"].ToString() );
				
				Framework.Common.ReSet( this.grid, dt.DefaultView );
				this.grid.DataSource = dt;
				this.grid.DataBind();
			}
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
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.ddlWare.SelectedIndexChanged += new System.EventHandler(this.ddlWare_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sort the data.
			this.grid.SelectedIndex = -1;
			Framework.Common.SortGrid( this.grid, e.SortExpression);
			BindGrid();
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if( id != "" )
			{
				MaterielLocation ml = new MaterielLocation();
				ml.Id = id;
				ml.Retrieve();
				// Order 1 marks the default location, so the delete is refused and the grid is not
				// rebound.
				if( ml.Order == 1 )
				{
					this.lblMessage.Text = "失败：此为默认存放库位,不能删除";
					this.lblMessage.Visible = true;
					return ;
				}
				this.DeleteRecord( ml );
				BindGrid();
			}
		}

		/// <summary>
		/// A RestrictException is reported as a failure message, and other LeaseExceptions
		/// propagate. The caller rebinds the grid in either outcome.
		/// </summary>
		public  void DeleteRecord( MaterielLocation ml )
		{ 
			try
			{
				ml.Delete();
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

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				// Column 3 holds a location Id, replaced by its code; column 2 holds the order,
				// and the row with order 1 is drawn in red.
				e.Item.Cells[3].Text = WarehouseSystem.GetLocationCode(e.Item.Cells[3].Text.Trim());
				if( e.Item.Cells[2].Text.Trim() == "1" )
				{
					e.Item.ForeColor = Color.Red;
				}
			}
		}

		private void ddlWare_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindLocation();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			this.tableLocation.Visible = true;
			txtId.Text = "";
			// Proposes the next order after the rows on the current grid; with three rows listed
			// it suggests 4.
			this.txtOrder.Text = (this.grid.Items.Count + 1).ToString();
			this.txtOrder.Enabled = true;
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			this.tableLocation.Visible = false;
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id = this.grid.DataKeys[e.Item.ItemIndex].ToString();
			if( id != "" )
			{
				MaterielLocation ml = new MaterielLocation();
				ml.Id = id;
				ml.Retrieve();
				if( ml.IsPersistent )
				{
					Location l = new Location();
					l.Id = ml.LocationId;
					l.Retrieve();
					if( l.IsPersistent )
					{
						// The warehouse is selected and BindLocation rerun before the location is
						// selected, because ddlLoc only holds the locations of the selected
						// warehouse.
						Framework.Common.SelectFlg( this.ddlWare, l.WarehouseId );
						BindLocation();
						Framework.Common.SelectFlg( this.ddlLoc, l.Id );
						this.txtOrder.Text = ml.Order.ToString();
						// The default entry's order box is locked so that its order stays at 1.
						if( ml.Order == 1 )
						{
							this.txtOrder.Enabled = false;
						}
						else
						{
							this.txtOrder.Enabled = true;
						}
						txtId.Text = ml.Id;
}
				
					// The form is shown once the material location is found, even if its Location
					// record is not; in that case the fields keep their previous values.
					this.tableLocation.Visible = true;
				}
			}
		}

		/// <summary>
		/// An empty txtId creates a new entry with a generated Id; otherwise the stored entry is
		/// retrieved and overwritten. An empty order defaults to the grid's row count plus one.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string id = this.txtId.Text.Trim();
			string order = this.txtOrder.Text.Trim();
			if( order == "" )
			{
				order = (this.grid.Items.Count + 1).ToString();
			}
			MaterielLocation ml = new MaterielLocation();
			if( id == "" )
			{
				if( order == "1")
				{
					this.lblMessage.Text = "失败：顺序不能为1，此为默认存放库位,在物料定义中修改";
					this.lblMessage.Visible = true;
					return;
				}
				id = LoginSystem.GetTableId("MaterielLocation").ToString();
				ml.Id = id;
				ml.LocationId = this.ddlLoc.SelectedItem.Value;
				ml.MaterielId = this.ViewState["ID"].ToString();
				// int.Parse throws on non-numeric text, and it runs outside the try that guards
				// Save.
				ml.Order =  int.Parse(order);
			}
			else
			{
				ml.Id = id ;
				ml.Retrieve();
				// For example, an entry stored with order 3 and saved with order 1 is refused,
				// while the default entry saved again with 1 passes.
				if( order == "1" && ml.Order != 1 )
				{
					this.lblMessage.Text = "失败：顺序不能为1，此为默认存放库位,在物料定义中修改";
					this.lblMessage.Visible = true;
					return;
				}
				ml.LocationId = this.ddlLoc.SelectedItem.Value;
				ml.MaterielId = this.ViewState["ID"].ToString();
				ml.Order =  int.Parse(order);
				
			}
			try
			{
				ml.Save();
			}
			catch
			{
				this.lblMessage.Text = "失败：在保存时遇到错误";
				this.lblMessage.Visible = true;
				return ;
			}

			this.lblMessage.Text = "成功：添加/修改 存放库位成功";
			this.lblMessage.Visible = true;
			BindGrid();
			
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("MaterielLocationWeb.aspx");
			Response.End();
		}

	}
}
