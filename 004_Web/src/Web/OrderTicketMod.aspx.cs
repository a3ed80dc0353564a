/*
 * Serves an add/edit form whose Id comes from the query string and is kept in ViewState["Id"]
 * across postbacks: a non-empty Id loads a User record into the form, and an empty one prepares a
 * blank entry. InitBoth fills the customer, BOM, unit and two year/month/day date pickers.
 * BindGrid shows an order list that is fetched once and cached in ViewState["Orders"]. Button1 and
 * Button3 show and hide the BOM panel (tableBOM), whose line grid is rebound from the BOM code
 * whenever that code, the BOM selection or the quantity changes. The Add, Update and Delete
 * buttons save or remove User records and report the outcome in lblMessage.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		指令票录入页面
	/// </summary>
	public class OrderTicketModWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWD;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.CheckBox chkFlag;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.TextBox txtCodeHide;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.DropDownList ddlBOMCode;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox txtOrderRemark;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DataGrid gridOrderLine;
		protected System.Web.UI.WebControls.DropDownList drpDay;
		protected System.Web.UI.WebControls.DropDownList drpMonth;
		protected System.Web.UI.WebControls.DropDownList drpYear;
		protected System.Web.UI.WebControls.DropDownList drpEDay;
		protected System.Web.UI.WebControls.DropDownList drpEMonth;
		protected System.Web.UI.WebControls.DropDownList drpEYear;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox txtOrderId;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;

		/// <summary>
		/// Runs on every request, so lblMessage is hidden first and only the current action's
		/// result is shown. The delete button's client-side confirm cancels the postback when the
		/// user declines.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		
			Evmero.Syvitor.Framework.Principal u = this.CurrentUser();
			this.CheckPermissionPage(u.Id,"Y","301");
			this.ResponseWriteDeleteScript();
			this.lblMessage.Visible=false;
			this.btnDelete.Attributes.Add("onClick","javascript:return confirm('确定要删除此记录吗?');");	
			this.GoBackFunction(this.btnGoBack);
			//在此处放置初始化页面的用户代码
			if (!this.Page.IsPostBack) 
			{
				if (this.Request.QueryString["Id"]!=null) 
				{
					// The Id is stored in ViewState so later postbacks still know which record is
					// being edited.
					this.ViewState["Id"] = this.Request.QueryString["Id"];
				}
				else
				{
					// An empty string rather than null marks add mode, so the ToString calls on
					// ViewState["Id"] in InitUpdate and BindGrid never meet null.
					this.ViewState["Id"]="";
				}
                			
				if (this.ViewState["Id"].ToString()!="")
				{
					this.InitUpdate();
				}
				else
				{
					this.InitAdd();
				}	
				// Runs after InitUpdate or InitAdd, and only on first load; on postbacks the grid
				// keeps its state and the cache in ViewState["Orders"].
				this.BindGrid();
			}
		}

		/// <summary>
		/// Add mode shows only Add; edit mode shows Update and Delete instead.
		/// </summary>
		private void InitButton(bool isAdd)
		{
			this.btnAdd.Visible=isAdd;
			this.btnUpdate.Visible=!isAdd;
			this.btnDelete.Visible=!isAdd;	
		}
		/// <summary>
		/// Retrieve loads the record by Id; when IsPersistent is false no record was found, so
		/// every action button except Go Back is hidden and a message is shown.
		/// </summary>
		private void InitUpdate()
		{		
			this.InitButton(false);
			this.InitBoth();
			//字段初始化
			string Id = this.ViewState["Id"].ToString();
			Evmero.Syvitor.BusinessRules.User u = new Evmero.Syvitor.BusinessRules.User();
			u.Id = Id;
			u.Retrieve();
			if (u.IsPersistent)
			{
				this.txtId.Text = u.Id;
				// Holds the original Id so btnUpdate_Click can tell whether the user changed it.
				this.txtCodeHide.Text=u.Id;

				this.lblInsertDate.Text=u.InsertDate.ToString();
				this.lblInsertOperater.Text =u.InsertOperater;		
				this.chkFlag.Checked = u.Flag=="Y"?true:false;
				// In edit mode the Id is locked and the password validator is turned off.
				this.txtId.Enabled=false;
				this.ReqPWD.Enabled=false;		
			}
			else
			{
				this.lblMessage.Text="此记录可能已经删除，请返回刷新";	
				this.lblMessage.Visible=true;
				btnAdd.Visible=false;
				btnDelete.Visible=false;
				btnUpdate.Visible=false;
				btnGoBack.Visible=true;
			}
		}
		private void InitAdd()
		{
			this.InitBoth();
			this.txtId.Text ="";
			this.chkFlag.Checked = true;
			this.lblInsertOperater.Text =CurrentUser().Id;
			this.lblInsertDate.Text =System.DateTime.Now.ToShortDateString();
			this.InitButton(true);
		}
		/// <summary>
		/// Called by both add and edit setup. The BOM dropdown gets a leading prompt item with an
		/// empty value, which ClearBOMLine selects again through SelectedIndex 0. Both date pickers
		/// are filled and then set to today.
		/// </summary>
		private void InitBoth()
		{
			this.tableBOM.Visible =false;
			DataTable dtCustom = Evmero.Syvitor.BusinessFacade.CustomSystem.AllCustom("Y");
			Evmero.Syvitor.Framework.Common.BindDrop(this.ddlCustom,dtCustom,"Code","Id");
			DataTable dtBOM = Evmero.Syvitor.BusinessFacade.BOMSystem.AllBOM();
			Evmero.Syvitor.Framework.Common.BindDrop(this.ddlBOMCode,dtBOM,"Code","Code","请选择...","");
			DataTable dtUnit = Evmero.Syvitor.BusinessFacade.UnitSystem.AllUnit("Y");
			Evmero.Syvitor.Framework.Common.BindDrop(this.ddlUnit,dtUnit,"Code","Id");
			this.BindDropDate(this.drpYear,this.drpMonth,this.drpDay);
			this.BindDropDate(this.drpEYear,this.drpEMonth,this.drpEDay);
			Evmero.Syvitor.Framework.Common.BindDrop(this.drpYear,this.drpMonth,this.drpDay,System.DateTime.Now);
			Evmero.Syvitor.Framework.Common.BindDrop(this.drpEYear,this.drpEMonth,this.drpEDay,System.DateTime.Now);
		}
		/// <summary>
		/// Passes 2003 and 36 for the year list. The day list is built from the selected year and
		/// month, so it must be bound after those two lists.
		/// </summary>
		private void BindDropDate(DropDownList yearList,DropDownList monthList,DropDownList dayList)
		{
			Evmero.Syvitor.Framework.Common.BindYearTo(yearList,2003,36);
			Evmero.Syvitor.Framework.Common.BindMonthTo(monthList);
			Evmero.Syvitor.Framework.Common.BindDayTo(dayList,Convert.ToInt16(yearList.SelectedItem.Value),Convert.ToInt16(monthList.SelectedItem.Value));
		}
		/// <summary>
		/// The order table is fetched only when the cache is empty and is then kept in
		/// ViewState["Orders"]. Later binds reuse that copy and do not see changes made elsewhere
		/// until the page is loaded fresh.
		/// </summary>
		private void BindGrid()
		{
			DataTable dt;
			if (ViewState["Orders"]==null)
			{
				dt = Evmero.Syvitor.BusinessFacade.OrderTicketSystem.AllOrder(this.ViewState["Id"].ToString());
				ViewState["Orders"] = dt;
			}
			DataView myDataView= ((DataTable)ViewState["Orders"]).DefaultView;
			Evmero.Syvitor.Framework.Common.ReSet(grid,myDataView);
			grid.DataSource = myDataView;
			grid.DataBind();
		}

		#region Web Form Designer generated code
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.txtBOMCode.TextChanged += new System.EventHandler(this.txtBOMCode_TextChanged);
			this.ddlBOMCode.SelectedIndexChanged += new System.EventHandler(this.ddlBOMCode_SelectedIndexChanged);
			this.txtQuantity.TextChanged += new System.EventHandler(this.txtQuantity_TextChanged);
			this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpYear_SelectedIndexChanged);
			this.drpMonth.SelectedIndexChanged += new System.EventHandler(this.drpMonth_SelectedIndexChanged);
			this.drpEYear.SelectedIndexChanged += new System.EventHandler(this.drpEYear_SelectedIndexChanged);
			this.drpEMonth.SelectedIndexChanged += new System.EventHandler(this.drpEMonth_SelectedIndexChanged);
			this.gridOrderLine.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.gridOrderLine_ItemDataBound);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// An empty Id is replaced by a generated one from GetTableId("User"). Uniqueness is
		/// checked before saving. A primary-key conflict during Save is shown as a message; any
		/// other LeaseException is rethrown.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{		
			Evmero.Syvitor.BusinessRules.User u = new Evmero.Syvitor.BusinessRules.User();		
			this.BindAttribute(u);
			if (u.Id =="")
			{
				u.Id = Evmero.Syvitor.BusinessFacade.LoginSystem.GetTableId("User").ToString();
			}
			if (!Evmero.Syvitor.BusinessFacade.LoginSystem.CheckUserIsUnique(u))
			{
				lblMessage.Text="失败：用户名已经存在,请确保唯一";
				lblMessage.Visible =true;
				return;
			}
			try
			{
				u.Save();
			}
			catch(Evmero.Syvitor.Framework.LeaseException th)
			{
				if (th.ErrorType == Evmero.Syvitor.Framework.LeaseExceptionType.PrimaryConflictException)
				{
					lblMessage.Text = "失败：新增记录时,主关键字冲突";
					lblMessage.Visible = true;
					return;
				}
				else
					throw th;
			}
			lblMessage.Text="成功：新增记录成功";
			this.lblMessage.Visible=true;
		}
		/// <summary>
		/// Sets InsertDate and InsertOperater to now and the current user on both add and update.
		/// </summary>
		private void BindAttribute(Evmero.Syvitor.BusinessRules.User u)
		{		
			u.Id = txtId.Text.Trim();
			u.Flag = this.chkFlag.Checked?"Y":"N";	
			u.InsertDate =DateTime.Now;
			u.InsertOperater= this.CurrentUser().Id ;		
		}

		/// <summary>
		/// Copies a Custom record into the form; a Flag of "Y" ticks the checkbox.
		/// </summary>
		private void SetFormBy(Evmero.Syvitor.BusinessRules.Custom c)
		{
			this.txtId.Text = c.Id;
			
			this.chkFlag.Checked = c.Flag=="Y"?true:false;
			this.lblInsertDate.Text =c.InsertDate.ToString();
			this.lblInsertOperater.Text =c.InsertOperater;
			
		}
		/// <summary>
		/// The Id "admin" is refused after trimming and lower-casing, so " Admin " is refused too.
		/// A CompareException from Delete means the record no longer exists.
		/// </summary>
		public void DeleteRecord(Evmero.Syvitor.BusinessRules.User u)
		{
			if (u.Id.Trim().ToLower()=="admin")
			{
				lblMessage.Text="失败：admin是系统保留管理员,无法删除";
				lblMessage.Visible =true;
				return;
			}
			try
			{
				u.Delete();
			}
			catch(Evmero.Syvitor.Framework.LeaseException th)
			{
				if (th.ErrorType == Evmero.Syvitor.Framework.LeaseExceptionType.CompareException )
				{
					lblMessage.Text = "失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible = true;
					return;
				}
				else
					throw th;
			}
			this.lblMessage.Text="成功：删除记录成功";
			lblMessage.Visible =true;
		}

		/// <summary>
		/// An empty Id does nothing; no message is shown.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{			
			string Code = txtId.Text.Trim();
			if (Code != "")
			{
				Evmero.Syvitor.BusinessRules.User u = new Evmero.Syvitor.BusinessRules.User();
				u.Id =Code;
				this.DeleteRecord(u);
			}
		}
		
		
		/// <summary>
		/// Retrieve loads stored values before BindAttribute overwrites the form fields. Saving is
		/// refused if the Id differs from the one kept in txtCodeHide when the record was loaded.
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{			
			Evmero.Syvitor.BusinessRules.User u = new Evmero.Syvitor.BusinessRules.User();
			u.Id = txtId.Text.Trim();
			u.Retrieve();
			this.BindAttribute(u);
			if (this.txtCodeHide.Text.Trim() != this.txtId.Text.Trim())
			{
				lblMessage.Text="不能修改用户名,请设置未激活或删除";
				lblMessage.Visible =true;				
			}
			else
			{
				u.Save();
				this.lblMessage.Text="成功：更新记录成功";
				lblMessage.Visible =true;
			}
		}

		/// <summary>
		/// Both show and hide clear the BOM entry fields, so the panel always opens blank.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			this.tableBOM.Visible = true;
			this.ClearBOMLine();
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			this.tableBOM.Visible = false;
			this.ClearBOMLine();
		}


		/// <summary>
		/// Resets every BOM field, sets both date pickers back to today and rebinds the line grid.
		/// The BOM code is now empty, so BindBOMLine passes "*".
		/// </summary>
		private void ClearBOMLine()
		{
			this.txtOrderId.Text="";
			this.txtBOMCode.Text="";
			this.ddlBOMCode.SelectedIndex=0;
			this.txtQuantity.Text="";
			this.ddlUnit.SelectedIndex=0;
			this.txtOrderRemark.Text="";
			this.BindDropDate(this.drpYear,this.drpMonth,this.drpDay);
			this.BindDropDate(this.drpEYear,this.drpEMonth,this.drpEDay);
			Evmero.Syvitor.Framework.Common.BindDrop(this.drpYear,this.drpMonth,this.drpDay,System.DateTime.Now);
			Evmero.Syvitor.Framework.Common.BindDrop(this.drpEYear,this.drpEMonth,this.drpEDay,System.DateTime.Now);
			this.BindBOMLine();
		}
		/// <summary>
		/// The day list is rebuilt because the valid days depend on the month and, for February, on
		/// the year.
		/// </summary>
		private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.Framework.Common.BindDayTo(this.drpDay,Convert.ToInt16(this.drpYear.SelectedItem.Value),Convert.ToInt16(this.drpMonth.SelectedItem.Value));
		}

		private void drpMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.Framework.Common.BindDayTo(this.drpDay,Convert.ToInt16(this.drpYear.SelectedItem.Value),Convert.ToInt16(this.drpMonth.SelectedItem.Value));
		}

		/// <summary>
		/// Same rebuild for the end-date picker.
		/// </summary>
		private void drpEYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.Framework.Common.BindDayTo(this.drpEDay,Convert.ToInt16(this.drpEYear.SelectedItem.Value),Convert.ToInt16(this.drpEMonth.SelectedItem.Value));
		}

		private void drpEMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.Framework.Common.BindDayTo(this.drpEDay,Convert.ToInt16(this.drpEYear.SelectedItem.Value),Convert.ToInt16(this.drpEMonth.SelectedItem.Value));
		}

		/// <summary>
		/// Copies the selected code into the text box that BindBOMLine reads. Choosing the prompt
		/// item copies an empty value.
		/// </summary>
		private void ddlBOMCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.txtBOMCode.Text =this.ddlBOMCode.SelectedItem.Value;
			this.BindBOMLine();
		}

		/// <summary>
		/// An empty or blank BOM code is sent as "*". ReSet is given the DefaultView, but the grid
		/// binds to the table itself.
		/// </summary>
		private void BindBOMLine()
		{					
			string BOMCode = this.txtBOMCode.Text.Trim();
			if (BOMCode=="")
				BOMCode ="*";
			DataTable dt = Evmero.Syvitor.BusinessFacade.BOMSystem.AllBOMLineByCode(BOMCode,"");			
			Evmero.Syvitor.Framework.Common.ReSet(this.gridOrderLine,dt.DefaultView);
			this.gridOrderLine.DataSource =dt;
			this.gridOrderLine.DataBind();
		}


		/// <summary>
		/// Rebinding reruns gridOrderLine_ItemDataBound, which refreshes the ticked lines.
		/// </summary>
		private void txtQuantity_TextChanged(object sender, System.EventArgs e)
		{
			this.BindBOMLine();
		}

		private void txtBOMCode_TextChanged(object sender, System.EventArgs e)
		{
			this.BindBOMLine();
		}

		/// <summary>
		/// Only data rows are checked. The first cell's text and txtOrderId are passed to
		/// MaterielInOrder; a true result ticks chkTake. A false result leaves the checkbox as the
		/// template set it.
		/// </summary>
		private void gridOrderLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if ((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType == ListItemType.AlternatingItem))
			{   
				if (Evmero.Syvitor.BusinessFacade.OrderTicketSystem.MaterielInOrder(e.Item.Cells[0].Text.Trim(),this.txtOrderId.Text.Trim()))
				{
					CheckBox chk = (CheckBox)e.Item.FindControl("chkTake");
					chk.Checked = true;
				}
			}			
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
            
		}
	}
}
