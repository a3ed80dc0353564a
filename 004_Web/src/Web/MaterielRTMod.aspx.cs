/*
 * Edits one receive ticket and its materiel lines on a single page. Page_Load reads the ticket id
 * from the query string into ViewState, and InitPage fills the dropdowns, loads the ticket header
 * and keeps its lines as a DataTable under ViewState["RTLine"]. The add, modify and delete
 * handlers change only that in-memory table and rebind the grid after each change. Nothing reaches
 * storage until btnAdd_Click passes the header and the whole table to
 * InventorySystem.SaveRTWithLine. txtCodeHide holds the code loaded with the ticket, so the
 * uniqueness checks can tell the ticket's own code from another ticket's.
 */
using System;




using System.Data;


using System.Web;

using System.Web.SessionState;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;

using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;

using PersistenceLayer;

using Evmero.Syvitor.BusinessFacade;





namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// MaterielRTMod 的摘要说明。
	/// </summary>
	public class MaterielRTMod : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWD;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlOrderHead;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlMaterielCatalog;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlMateriel;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label txtCurQuantity;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label txtCurCost;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox txtCost;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Button btnMaterielAdd;
		protected System.Web.UI.WebControls.Button btnMaterielMod;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;
		protected System.Web.UI.WebControls.TextBox txtCodeHide;
		protected System.Web.UI.HtmlControls.HtmlTable tableMateriel;
		/// <summary>
		/// The permission check runs first on every request, and the message label is hidden each
		/// time so that a message shows only on the request that sets it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			Principal CurUser = this.CurrentUser();
			this.CheckPermissionPage(CurUser.Id,"","203");
			this.ResponseWriteDeleteScript();
			lblMessage.Visible = false;
			if (!this.Page.IsPostBack)
			{
				tableMateriel.Visible = false;
				// A missing rtid parameter becomes an empty string, which InitPage treats as no
				// ticket to load.
				string rtid = "";
				if (Request.QueryString["rtid"]!=null)
				{
					rtid = Request.QueryString["rtid"];
				}
				this.ViewState["rtid"] = rtid;
				this.InitPage();
			}

		}
		#region "初始化操作"
		/// <summary>
		/// Fills the customer, order and catalog dropdowns first, because loading the ticket
		/// afterwards selects the stored customer and order among those items. The line table is
		/// read and stored in ViewState only when an id is present.
		/// </summary>
		private void InitPage()
		{
			DataTable dt = Evmero.Syvitor.BusinessFacade.CustomSystem.AllCustom("Y");
			Framework.Common.BindDrop(ddlCustom,dt,"Code","Id");
			DataTable dt1 = Evmero.Syvitor.BusinessFacade.OrderTicketSystem.AllOrderTicket("","","","","N");
			Framework.Common.BindDrop(ddlOrderHead,dt1,"Code","Id","请选择...","");
			// These are default values, replaced below when a stored ticket is found.
			lblInsertDate.Text = DateTime.Now.ToString();
			lblInsertOperater.Text = this.CurrentUser().Id;

			
			//绑定物料
			DataTable dtc = MaterielSystem.AllMaterielCatalog("Y");
			Framework.Common.BindDrop(ddlMaterielCatalog,dtc,"Name","Id");
			this.BindMateriel();

			//绑定按钮
			InitButton(true);
			//绑定源数据
			string id = this.ViewState["rtid"].ToString();
			if (id!="")
			{
				ReceiveTicket rt = new ReceiveTicket();
				rt.Id = id;
				rt.Retrieve();
				// Header fields are filled only when the id matched a stored ticket, but the lines
				// are still read for the id either way.
				if (rt.IsPersistent)
				{
					txtId.Text = rt.Id;
					txtCode.Text = rt.Code;
					// This keeps the original code for the uniqueness checks in
					// btnMaterielAdd_Click and btnAdd_Click.
					txtCodeHide.Text = rt.Code;
					Framework.Common.SelectFlg(ddlCustom,rt.CustomId);
					Framework.Common.SelectFlg(ddlOrderHead,rt.OrderHeadId);
					txtRemark.Text = rt.Remark;
					lblInsertDate.Text = rt.InsertDate.ToString();
					lblInsertOperater.Text = rt.InsertOperater;
				}
				DataTable dt2 = InventorySystem.AllMaterielRTLine(id);
				ViewState["RTLine"] = dt2;
				this.BindGrid();
			}

			
		}
		/// <summary>
		/// 绑定grid
		/// </summary>
		private void BindGrid()
		{
			// Binds the grid straight to the ViewState table, so grid row indexes line up with
			// table row indexes; the edit and delete handlers rely on this.
			DataTable dt = (DataTable)ViewState["RTLine"];
			Framework.Common.ReSet(grid,dt.DefaultView);
			grid.DataSource = dt;
			grid.DataBind();
		}
		/// <summary>
		/// 绑定物料(根据物料分类)
		/// </summary>
		private void BindMateriel()
		{
			// An empty catalog list leaves the materiel dropdown as it was.
			if (ddlMaterielCatalog.Items.Count>0)
			{
				string mcid = ddlMaterielCatalog.SelectedItem.Value;
				DataTable dt2 = MaterielSystem.AllMateriel(mcid,"","Y");
				// The leading item has an empty value, which BindMaterielInfo treats as no
				// selection.
				Framework.Common.BindDrop(ddlMateriel,dt2,"Code","Id","请选择...","");
			}
		}

		#endregion

		#region "Web Form 设计器生成的代码"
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
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.ddlMaterielCatalog.SelectedIndexChanged += new System.EventHandler(this.ddlMaterielCatalog_SelectedIndexChanged);
			this.ddlMateriel.SelectedIndexChanged += new System.EventHandler(this.ddlMateriel_SelectedIndexChanged);
			this.btnMaterielAdd.Click += new System.EventHandler(this.btnMaterielAdd_Click);
			this.btnMaterielMod.Click += new System.EventHandler(this.btnMaterielMod_Click);
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		private void ddlMaterielCatalog_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindMateriel();
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			tableMateriel.Visible = false;
		}

		/// <summary>
		/// Opens the line panel in add mode, with the materiel list reloaded for the current
		/// catalog and the quantity and cost cleared.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			tableMateriel.Visible = true;
			InitButton(true);
			BindMateriel();
			txtQuantity.Text = "";
			txtCost.Text = "";
		}

		private void ddlMateriel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindMaterielInfo();
		}
		/// <summary>
		/// 绑定物料信息
		/// </summary>
		private void BindMaterielInfo()
		{
			//绑定物料成本
			string mid = ddlMateriel.SelectedItem.Value;
			// An empty value is the leading placeholder item, so the inputs are cleared and the
			// current figures are shown as zero.
			if(mid=="")
			{
				txtCost.Text = "";
				txtQuantity.Text = "";
				txtCurCost.Text = "0";
				txtCurQuantity.Text = "0";
				return;
			}
			Materiel m = new Materiel();
			m.Id = mid;
			m.Retrieve();
			if(m.IsPersistent)
			{
				// The materiel's stored cost is offered as the default unit cost and can be
				// overwritten before adding.
				txtCost.Text = m.Cost.ToString();
				txtCurCost.Text = "";
				//绑定当前成本数量
				double curCost = 0;
				double curQuantity = 0;
				// Current inventory cost and quantity come back through out parameters and are
				// only displayed.
				InventorySystem.GetInventoryByM(m.Id,out curCost,out curQuantity);
				txtCurQuantity.Text = curQuantity.ToString();
				txtCurCost.Text = curCost.ToString();
			}
			else
			{
				txtCost.Text = "";
				txtCurCost.Text = "0";
				txtCurQuantity.Text = "0";
			}
		}

		private void btnMaterielAdd_Click(object sender, System.EventArgs e)
		{
			//检查单据是否已经存在
			string code = txtCode.Text.Trim();
			// Rejects a code that another ticket uses. For a ticket loaded with code "A", keeping
			// "A" passes even though it exists, while changing it to an existing "B" fails.
			if(InventorySystem.CheckRTIsExist(code) && txtCode.Text.Trim()!=txtCodeHide.Text.Trim())
			{
				lblMessage.Text = "失败："+"此入库单号已经存在，请确保唯一";
				lblMessage.Visible = true;
				return;
			}
			//检查传入的值是否有相同的
			string mid = ddlMateriel.SelectedItem.Value;
			DataTable dt = (DataTable)ViewState["RTLine"];
			// Each materiel may appear in the table only once; an existing one has to be changed
			// through the grid's edit command instead.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if(dt.Rows[i]["MaterielId"].ToString()==mid)
				{
					lblMessage.Text = "失败："+"此物料已经在物料列表中,请进行修改";
					lblMessage.Visible = true;
					return;
				}
			}
			//正常运行
			DataRow dr = dt.NewRow();
			// A line id is requested at once, although the row lives only in ViewState until the
			// ticket is saved.
			dr["Id"] = LoginSystem.GetTableId("ReceiveTicketLine").ToString();
			dr["MaterielId"] = mid;
			dr["ReferenceQuantity"] = double.Parse(txtQuantity.Text.Trim());
			dr["UnitCost"] = double.Parse(txtCost.Text.Trim());
			// Inserting at position 0 puts the newest line first and shifts every other row's
			// index up by one.
			dt.Rows.InsertAt(dr,0);
			ViewState["RTLine"] = dt;
			this.BindGrid();
			//控制按钮
			btnContinue.Visible = true;
			// Swaps in the continue button so that the next line starts from cleared inputs.
			btnMaterielAdd.Visible = false;

		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows are skipped. Only data rows carry a materiel id in the
			// third cell, which is replaced by the materiel code.
			if((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				//绑定物料编码
				e.Item.Cells[2].Text = MaterielSystem.GetMaterielCode(e.Item.Cells[2].Text.Trim());
			}
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			// Returns the dropdown to the placeholder item, the same state BindMaterielInfo
			// produces for an empty selection.
			ddlMateriel.SelectedIndex = 0;
			txtCurCost.Text = "0";
			txtCurQuantity.Text = "0";
			txtQuantity.Text = "";
			txtCost.Text = "";

			btnContinue.Visible = false;
			btnMaterielAdd.Visible = true;
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//绑定一下物料
			tableMateriel.Visible = true;
			// The grid's data key is used as the materiel id, while quantity and cost are taken
			// from the table row at the same index.
			string mid = grid.DataKeys[e.Item.ItemIndex].ToString();
			Materiel m = new Materiel();
			m.Id = mid;
			m.Retrieve();
			if (m.IsPersistent)
			{
				// Selects the materiel's catalog before rebinding the materiel list, so the
				// materiel can then be selected within it.
				Framework.Common.SelectFlg(ddlMaterielCatalog,m.CatalogId);
				this.BindMateriel();
				Framework.Common.SelectFlg(ddlMateriel,mid);
				this.BindMaterielInfo();
				DataTable dt5 = (DataTable)this.ViewState["RTLine"];
				txtQuantity.Text = dt5.Rows[e.Item.ItemIndex]["ReferenceQuantity"].ToString();
				txtCost.Text = dt5.Rows[e.Item.ItemIndex]["UnitCost"].ToString();

			}
			// Switches the panel to modify mode. The modify handler finds lines by the selected
			// materiel, not by row index.
			this.InitButton(false);
			btnContinue.Visible = false;
		}
		/// <summary>
		/// 初始化物料操作按钮
		/// </summary>
		/// <param name="isAdd"></param>
		private void InitButton(bool isAdd)
		{
			btnMaterielAdd.Visible = isAdd;
			btnMaterielMod.Visible = !isAdd;
			btnContinue.Visible = false;
		}

		/// <summary>
		/// Removes a line by grid row index and refuses when any of it has been received.
		/// </summary>
		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataTable dt2 = (DataTable)this.ViewState["RTLine"];
			//检查物料是否已经入库
			DataRow dr = dt2.Rows[e.Item.ItemIndex];
			string actualQuantity = dr["ActualQuantity"].ToString();
			// An empty ActualQuantity means nothing has been received; a value of 3 blocks the
			// delete.
			if(actualQuantity!="" && int.Parse(actualQuantity)>0)
			{
				lblMessage.Text = "失败："+"部分物料已经入库，你无法删除此物料";
				lblMessage.Visible = true;
				return;
			}
			dt2.Rows[e.Item.ItemIndex].Delete();		
			// AcceptChanges removes the deleted row from the table at once, so the remaining
			// indexes match the grid after rebinding.
			dt2.AcceptChanges();			
			ViewState["RTLine"] = dt2;
			this.BindGrid();
		}

		private void btnMaterielMod_Click(object sender, System.EventArgs e)
		{
			//修改一下数据的
			DataTable dt = (DataTable)ViewState["RTLine"];
			// Every row whose materiel id equals the selected value gets the new quantity and
			// cost.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if(dt.Rows[i]["MaterielId"].ToString()==ddlMateriel.SelectedItem.Value)
				{
					dt.Rows[i]["ReferenceQuantity"] = double.Parse(txtQuantity.Text.Trim());
					dt.Rows[i]["UnitCost"] = double.Parse(txtCost.Text.Trim());
				}
			}
			ViewState["RTLine"] = dt;
			this.BindGrid();
			tableMateriel.Visible = false;
		}

		/// <summary>
		/// Saves the header and the whole line table together.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			//检查一下视图内有无数据
			DataTable dt = (DataTable)ViewState["RTLine"];
			// A ticket with no lines is not saved.
			if(dt.Rows.Count<=0)
			{
				lblMessage.Text = "失败："+"请选择要入库的物料";
				lblMessage.Visible = true;
				return;
			}
			string code = txtCode.Text.Trim();
			if(InventorySystem.CheckRTIsExist(code) && txtCode.Text.Trim()!=txtCodeHide.Text.Trim())
			{
				lblMessage.Text = "失败："+"此入库单号已经存在，请确保唯一";
				lblMessage.Visible = true;
				return;
			}
			//正常运行
			ReceiveTicket rt1 = new ReceiveTicket();
			rt1.Id = txtId.Text.Trim();
			// Reads the stored ticket by id, then overwrites only the header fields edited on this
			// page.
			rt1.Retrieve();
			rt1.Code = code;
			rt1.CustomId = ddlCustom.SelectedItem.Value;
			rt1.OrderHeadId = ddlOrderHead.SelectedItem.Value;	
			rt1.Remark = txtRemark.Text;
			// Any exception from the save becomes the failure message, and the lines stay as they
			// are in ViewState.
			try
			{
				InventorySystem.SaveRTWithLine(rt1,dt);
			}
			catch
			{
				lblMessage.Text = "失败："+"修改入库单过程中遇到错误";
				lblMessage.Visible = true;
				return;
			}

			lblMessage.Text = "成功："+"修改入库单成功";
			lblMessage.Visible = true;
			// Hiding the save button after success stops it from being pressed again on this page.
			btnAdd.Visible = false;
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("MaterielRTWeb.aspx");
			Response.End();
		}

	}
}
