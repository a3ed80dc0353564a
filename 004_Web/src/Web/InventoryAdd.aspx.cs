/*
 * Builds a receive ticket, an inventory-in document, on one page. On first load it generates a
 * ticket code, fills the customer, order, catalog and materiel lists, and stores the line table
 * from InventorySystem.AllMaterielRTLine in ViewState under "RTLine". Each later postback edits
 * that ViewState table and then calls BindGrid to redraw the grid. Lines can be added, edited or
 * deleted by hand, or all replaced from a chosen order. btnAdd_Click saves the header and lines
 * through InventorySystem.SaveRTWithLine and keeps the new ticket id in ViewState "m_rtid". It
 * then reveals btnIn, which redirects to the stocking page with that id.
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
using Evmero.Syvitor.BusinessFacade;
using System.Data.SqlClient;
using PersistenceLayer ;

namespace Evmero.Syvitor.Web 
{
	/// <summary>
	/// InventoryAdd 的摘要说明。
	/// </summary>
	public class InventoryAdd : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWD;
		protected System.Web.UI.WebControls.Label Label2;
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
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.DropDownList ddlOrderHead;
		protected System.Web.UI.HtmlControls.HtmlTable tableMateriel;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlMaterielCatalog;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label txtCurQuantity;
		protected System.Web.UI.WebControls.Label txtCurCost;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox txtCost;
		protected System.Web.UI.WebControls.Button btnMaterielAdd;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.DropDownList ddlMateriel;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.Button btnMaterielMod;
		protected System.Web.UI.WebControls.Button btnIn;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.Label txtAlert;
		protected System.Web.UI.WebControls.TextBox txtOrderId;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;

		/// <summary>
		/// Runs on every request. It checks the current user against the page's permission code and
		/// hides the message and alert labels, so they appear only on the postback whose handler
		/// sets them. The one-time setup runs only on the first, non-postback request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal p = CurrentUser();
			CheckPermissionPage(p.Id,"","203"); 
			ResponseWriteDeleteScript();
			this.lblMessage.Visible=false;
			txtAlert.Visible=false;
			if(! this.Page.IsPostBack) 
			{	
				// The materiel entry panel starts hidden; Button1 or a grid Edit command shows it.
				tableMateriel.Visible=false;
				InitPage();	
			}		
		}
		private void InitPage()
		{
			// The ticket code is "i" followed by a serial number. btnMaterielAdd_Click and
			// btnAdd_Click both check it with CheckRTIsExist before using it.
			this.txtCode.Text="i"+UniqueSerialGenerator.GetSerialNo();
			DataTable dtCustom=CustomSystem.AllCustom("Y");
			Common.BindDrop(this.ddlCustom,dtCustom,"Code","Id");

            DataTable dtOrderHead=OrderTicketSystem.AllOrderTicket("","","","","N");
			// The extra first entry has an empty value, which ddlOrderHead_SelectedIndexChanged
			// and AddMateriels treat as no order chosen.
			Common.BindDrop(this.ddlOrderHead,dtOrderHead,"Code","Id","请选择...","");
			this.lblInsertDate.Text=DateTime.Now.ToString();
			this.lblInsertOperater.Text=CurrentUser().Id;
			DataTable dt=MaterielSystem.AllMaterielCatalog("Y");
			Common.BindDrop(this.ddlMaterielCatalog,dt,"Name","Id");
			// BindMateriel must run after the catalog list is bound, because it reads the
			// catalog's selected item.
			BindMateriel();
			InitButton(true);	
			// The line table lives only in ViewState, so it travels with the page on every round
			// trip. Every handler that changes it writes it back and rebinds.
			DataTable dtLines=InventorySystem.AllMaterielRTLine("*");
			this.ViewState["RTLine"]=dtLines;
			BindGrid();
		}
		private void BindGrid()
		{
			// Reads the current lines from ViewState. grid_ItemDataBound then turns each row's
			// materiel id into a code for display.
			DataTable dt=(DataTable)this.ViewState["RTLine"];
			Common.ReSet(grid,dt.DefaultView);			
			this.grid.DataSource=dt;
			this.grid.DataBind();
		}
		private void BindMateriel()
		{
			// Guards against an empty catalog list, where SelectedItem would be null.
			if(this.ddlMaterielCatalog.Items.Count > 0)
			{
				string strCatalogId=ddlMaterielCatalog.SelectedItem.Value;
				DataTable dt=MaterielSystem.AllMateriel(strCatalogId,"","Y");
				// Each call reloads the materiel list for the selected catalog, which drops the
				// previous materiel selection. Callers that need a given materiel reselect it
				// afterwards.
				Common.BindDrop(this.ddlMateriel,dt,"Code","Id","请选择...","");
			}
		}
		/// <summary>
		/// true is add mode and shows the add button; false is edit mode and shows the modify
		/// button. Both hide Continue, which only btnMaterielAdd_Click reveals.
		/// </summary>
		private void InitButton(bool isAdd)
		{
			this.btnMaterielAdd.Visible=isAdd;
			this.btnMaterielMod.Visible=!isAdd;
			this.btnContinue.Visible=false;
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
			this.ddlOrderHead.SelectedIndexChanged += new System.EventHandler(this.ddlOrderHead_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnIn.Click += new System.EventHandler(this.btnIn_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.ddlMaterielCatalog.SelectedIndexChanged += new System.EventHandler(this.ddlMaterielCatalog_SelectedIndexChanged);
			this.ddlMateriel.SelectedIndexChanged += new System.EventHandler(this.ddlMateriel_SelectedIndexChanged);
			this.txtBOMCode.TextChanged += new System.EventHandler(this.txtBOMCode_TextChanged);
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
			tableMateriel.Visible=false;
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			this.tableMateriel.Visible=true;
			InitButton(true);	
			BindMateriel();
			this.txtQuantity.Text="";
			this.txtCost.Text="";
		}

		private void ddlMateriel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the selected id into the code box first. BindMaterielInfo replaces it with
			// the materiel's real code when the materiel is found.
			txtBOMCode.Text = ddlMateriel.SelectedItem.Value ; 
			BindMaterielInfo();
		}
		/// <summary>
		/// Loads the selected materiel and fills its standard cost, plus the current stock quantity
		/// and cost from GetInventoryByM. When the placeholder item is selected, it clears the
		/// fields and returns.
		/// </summary>
		private void BindMaterielInfo()
		{
			string strMaterielId=ddlMateriel.SelectedItem.Value ; 
			if(strMaterielId=="")
			{
				this.txtCost.Text="";
				this.txtQuantity.Text="";
				this.txtCurCost.Text="0";
				this.txtCurQuantity.Text="0";
				txtBOMCode.Text="";
				this.ddlMateriel.SelectedIndex=0;
				return;
			}			
			Materiel iMateriel=new Materiel();
			iMateriel.Id=strMaterielId;
			iMateriel.Retrieve();			
			double outcost,outnums;
			if(iMateriel.IsPersistent)
			{				
				this.ddlMateriel.SelectedIndex=this.ddlMateriel.Items.IndexOf(this.ddlMateriel.Items.FindByValue(strMaterielId));				
				txtBOMCode.Text=iMateriel.Code ; 
				txtCost.Text=iMateriel.Cost.ToString();
				// Blanked before the lookup; GetInventoryByM then supplies both out values shown
				// below.
				txtCurCost.Text="";					
				InventorySystem.GetInventoryByM(iMateriel.Id,out outcost,out outnums);								
				txtCurQuantity.Text=outnums.ToString();
				txtCurCost.Text=outcost.ToString();
			}
			else
			{				
				txtCost.Text="";
				txtCurCost.Text="0";
				txtCurQuantity.Text="0";
				this.txtAlert.Text="输入的物料不存在,请确认";
				this.txtAlert.Visible=true;
			}
		}

		private void btnMaterielAdd_Click(object sender, System.EventArgs e)
		{
			string strCode=this.txtCode.Text.Trim();
			// Rejects the add before touching the table if the ticket code is already in use.
			if(InventorySystem.CheckRTIsExist(strCode))
			{
				this.lblMessage.Text="失败：此入库单号已经存在，请确保唯一";
				this.lblMessage.Visible=true;
				return;
			}
			string strMaterielId=this.ddlMateriel.SelectedItem.Value; 
			DataTable dt=(DataTable)this.ViewState["RTLine"];
			// A materiel may be added by hand only once; a repeated materiel must be changed
			// through the modify path instead.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if(dt.Rows[i]["MaterielId"].ToString()==strMaterielId)
				{
					this.lblMessage.Text="失败：此物料已经在物料列表中,请进行修改";
					this.lblMessage.Visible=true;
					return;
				}
			}
			DataRow dr=dt.NewRow();
			// Each line gets its id from LoginSystem.GetTableId when it is added, not when the
			// ticket is saved.
			dr["Id"]=LoginSystem.GetTableId("ReceiveTicketLine").ToString();
			dr["MaterielId"]=strMaterielId;
			dr["ReferenceQuantity"]=double.Parse(this.txtQuantity.Text.Trim());
			dr["UnitCost"]=double.Parse(this.txtCost.Text.Trim());
			// Inserting at position 0 lists the newest line first. Grid rows follow table row
			// order, which the Edit and Delete handlers rely on.
			dt.Rows.InsertAt(dr,0);
			this.ViewState["RTLine"]=dt;
			BindGrid();
			// After an add only Continue is shown, so the same entry cannot be added again until
			// btnContinue_Click clears the form.
			this.btnContinue.Visible=true;
			this.btnMaterielAdd.Visible=false;
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType ==ListItemType.Item   || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Column 2 holds the materiel id from the table and is replaced, for display only,
				// by the materiel code.
				e.Item.Cells[2].Text=MaterielSystem.GetMaterielCode(e.Item.Cells[2].Text.Trim());
			}
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			// Resets the entry form to the placeholder materiel and zero stock, and restores the
			// add button.
			this.ddlMateriel.SelectedIndex=0;
			this.txtCurCost.Text="0";
			this.txtCurQuantity.Text="0";
			this.txtQuantity.Text="";
			this.txtCost.Text="";
			txtBOMCode.Text="";
			this.btnContinue.Visible=false;
			this.btnMaterielAdd.Visible=true;
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			tableMateriel.Visible=true;
			InitButton(false);	
			// DataKeys gives the materiel id of the clicked row. Quantity and cost are read from
			// dt.Rows at the same ItemIndex.
			string strMaterielId=this.grid.DataKeys[e.Item.ItemIndex].ToString();				
			Materiel iMateriel=new Materiel();
			iMateriel.Id=strMaterielId;
			iMateriel.Retrieve();
			if(iMateriel.IsPersistent)
			{
				// The order matters: select the catalog, rebind the materiel list for it, then
				// select the materiel. Otherwise the materiel would not be in the list.
				Common.SelectFlg(this.ddlMaterielCatalog,iMateriel.CatalogId);
				BindMateriel();
				Common.SelectFlg(this.ddlMateriel,iMateriel.Id);
				this.txtBOMCode.Text=iMateriel.Code;
				BindMaterielInfo();
				DataTable dt=(DataTable)this.ViewState["RTLine"];
				// BindMaterielInfo has just put the standard cost in txtCost; these lines replace
				// it with the values stored in the ticket line.
				this.txtQuantity.Text=dt.Rows[e.Item.ItemIndex]["ReferenceQuantity"].ToString();
				this.txtCost.Text=dt.Rows[e.Item.ItemIndex]["UnitCost"].ToString(); 
			}
			this.btnContinue.Visible=false;
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataTable dt=(DataTable)this.ViewState["RTLine"];
			// Removes the row at the clicked grid index from the ViewState table, then stores the
			// table back and rebinds.
			dt.Rows[e.Item.ItemIndex].Delete();
			this.ViewState["RTLine"]=dt;
			BindGrid();
		}

		private void btnMaterielMod_Click(object sender, System.EventArgs e)
		{			
			DataTable dt=(DataTable)this.ViewState["RTLine"];
			// Updates every line whose MaterielId equals the selected materiel, so the edit
			// targets the materiel rather than the row that was clicked.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if(dt.Rows[i]["MaterielId"].ToString()==this.ddlMateriel.SelectedItem.Value)
				{					
					dt.Rows[i]["ReferenceQuantity"]=double.Parse(this.txtQuantity.Text.Trim());
					dt.Rows[i]["UnitCost"]=double.Parse(this.txtCost.Text.Trim());
				}
			}
			this.ViewState["RTLine"]=dt;
			BindGrid();
			this.tableMateriel.Visible=false;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			DataTable dt=(DataTable)this.ViewState["RTLine"];
			// A ticket needs at least one line, and its code must still be unused.
			if(dt.Rows.Count<=0)
			{
				this.lblMessage.Text="失败：请选择要入库的物料";
				this.lblMessage.Visible=true;
				return;
			}
			string strCode=this.txtCode.Text.Trim();
			if(InventorySystem.CheckRTIsExist(strCode))
			{
				this.lblMessage.Text="失败：此入库单号已经存在，请确保唯一";
				this.lblMessage.Visible=true;
				return;
			}
			ReceiveTicket iRT=new ReceiveTicket();
			iRT.Id=LoginSystem.GetTableId("ReceiveTicket").ToString();
			// The new id is kept in ViewState so that btnIn_Click, on a later postback, can pass
			// it on.
			this.ViewState["m_rtid"]=iRT.Id;
			iRT.Code=strCode;
			iRT.CustomId=this.ddlCustom.SelectedItem.Value;
			iRT.InsertDate=System.DateTime.Now;
			iRT.Flag="N";
			iRT.InsertOperater=CurrentUser().Id;
			iRT.OrderHeadId=this.ddlOrderHead.SelectedItem.Value;
			iRT.Remark=this.txtRemark.Text;
			// Any exception from the save shows a generic failure message and leaves btnAdd
			// visible, so the user can try again.
			try
			{
				InventorySystem.SaveRTWithLine(iRT,dt);
			}
			catch
			{
				this.lblMessage.Text="失败：下入库单过程中遇到错误";
				this.lblMessage.Visible=true;
				return;
			}
			this.lblMessage.Text="成功：下入库单成功";
			this.lblMessage.Visible=true;
			// On success the add button is hidden and btnIn is shown; btnIn_Click depends on
			// "m_rtid" set above.
			this.btnAdd.Visible=false;
			this.btnIn.Visible=true;
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			this.Response.Redirect("MaterielRTWeb.aspx");
			this.Response.End();
		}

		private void btnIn_Click(object sender, System.EventArgs e)
		{			
			this.Response.Redirect("MaterielRTIn.aspx?Id="+this.ViewState["m_rtid"].ToString());
			this.Response.End();			
		}

		/// <summary>
		/// Lets the user type a materiel code instead of picking one. On a match it selects the
		/// materiel's catalog, reloads the materiel list, selects the materiel and fills cost and
		/// stock. On empty input or no match it resets the catalog to its first entry and reloads
		/// the list.
		/// </summary>
		private void txtBOMCode_TextChanged(object sender, System.EventArgs e)
		{
			string strBOMCode=this.txtBOMCode.Text.Trim();
			if(strBOMCode=="")
			{				
				this.txtCost.Text="";
				this.txtQuantity.Text="";
				this.txtCurCost.Text="0";
				this.txtCurQuantity.Text="0";
				txtBOMCode.Text="";
				this.ddlMaterielCatalog.SelectedIndex=0;
				BindMateriel();
				return;
			}			
			Materiel iMateriel=MaterielSystem.GetMaterielByCode(strBOMCode);			
			double outcost,outnums;
			if(iMateriel!=null && iMateriel.IsPersistent)
			{				
				// The catalog must be selected and the list rebound before the materiel can be
				// found in ddlMateriel.
				this.ddlMaterielCatalog.SelectedIndex=this.ddlMaterielCatalog.Items.IndexOf(this.ddlMaterielCatalog.Items.FindByValue(iMateriel.CatalogId));
				BindMateriel();
				this.ddlMateriel.SelectedIndex=this.ddlMateriel.Items.IndexOf(this.ddlMateriel.Items.FindByValue(iMateriel.Id));				
				txtBOMCode.Text=iMateriel.Code ; 
				txtCost.Text=iMateriel.Cost.ToString();
				txtCurCost.Text="";					
				InventorySystem.GetInventoryByM(iMateriel.Id,out outcost,out outnums);								
				txtCurQuantity.Text=outnums.ToString();
				txtCurCost.Text=outcost.ToString();
			}
			else
			{				
				txtCost.Text="";
				txtCurCost.Text="0";
				txtCurQuantity.Text="0";
				this.ddlMaterielCatalog.SelectedIndex=0;
				BindMateriel();
				this.txtAlert.Text="输入的物料不存在,请确认";
				this.txtAlert.Visible=true;
			}
		}		
		private void ddlOrderHead_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The empty value is the placeholder item, which clears the order text and leaves the
			// lines unchanged.
			if(this.ddlOrderHead.SelectedItem.Value!="")
			{		
				txtOrderId.Text=this.ddlOrderHead.SelectedItem.Text;			
				AddMateriels();
			}
			else
			{
				txtOrderId.Text="";
			}
		}
		/// <summary>
		/// Replaces all current lines, hand-added ones included, with one line per row from
		/// GetOrderLineByOID. It takes MID as the materiel, allquantity as the reference quantity
		/// and UNITQUANTITY as the unit cost. Each new line gets a fresh id.
		/// </summary>
		public void AddMateriels()
		{
			string strOrderHeadId=this.ddlOrderHead.SelectedItem.Value;
			if(strOrderHeadId!="")
			{
				DataTable dtLines=(DataTable)this.ViewState["RTLine"];
				dtLines.Rows.Clear();//换选定单时,物料改为新定单的物料
				DataTable dt= OrderTicketSystem.GetOrderLineByOID(strOrderHeadId);
				for(int i=0;i<dt.Rows.Count;i++)
				{					
					DataRow dr=dtLines.NewRow();
					dr["Id"]=LoginSystem.GetTableId("ReceiveTicketLine").ToString();
					dr["MaterielId"]=dt.Rows[i]["MID"].ToString();
					dr["ReferenceQuantity"]=double.Parse(dt.Rows[i]["allquantity"].ToString());
					dr["UnitCost"]=double.Parse(dt.Rows[i]["UNITQUANTITY"].ToString());
					// Order lines are appended in order, unlike hand-added lines, which go to the
					// top.
					dtLines.Rows.Add(dr);
				}
				this.ViewState["RTLine"]=dtLines;				
				BindGrid();
			}
		}

	}
}
