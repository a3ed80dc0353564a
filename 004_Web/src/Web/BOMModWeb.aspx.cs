/*
 * Edits one BOM: its header fields plus a table of material lines. On first load, Page_Load takes
 * Id from the query string into ViewState; a non-empty Id opens edit mode through InitUpdate, and
 * an empty one opens add mode through InitAdd. Both call InitBoth, which fills the lookup lists
 * and puts the line table into ViewState["BOMLine"]. The line handlers (Button1, Button2, Button3
 * and grid selection) only change that ViewState table and rebind the grid. Nothing reaches the
 * database until btnAdd or btnUpdate passes the header and the table to BOMSystem.SaveBOM.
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
	/// BOMModWeb 的摘要说明。
	/// </summary>
	public class BOMModWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtId;
		/// <summary>
		/// Holds the code as it was loaded, or "" in add mode. Comparing it with txtCode tells the
		/// save handlers whether the user changed the code.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCodeHide;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.TextBox txtJGCost;
		protected System.Web.UI.WebControls.TextBox txtJGPrice;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlMaterielCat;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.ListBox lstMateriel;
		/// <summary>
		/// This is a Label despite its name: it shows the code of the material loaded into the line
		/// editor.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtMCode;
		protected System.Web.UI.WebControls.TextBox txtMQ;
		protected System.Web.UI.WebControls.DropDownList ddlPercent;
		/// <summary>
		/// Id of the material currently in the line editor, filled from the list or the grid;
		/// Button1 refuses to run while it is empty.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMId;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.RangeValidator Rangevalidator3;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.CheckBox chkUse;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal p=CurrentUser();
			// Runs on every request, postbacks included, before any control event handler.
			CheckPermissionPage(p.Id,"","104");
			ResponseWriteDeleteScript();
			// Hidden on each request, so a message shows only when a handler sets it on this
			// request.
			lblMessage.Visible=false;
			// If the user cancels the confirm dialog, the script returns false and the postback,
			// with its server click handler, never happens.
			this.btnDelete.Attributes.Add("onClick","javascript:return confirm('确定要删除整个BOM吗?请谨慎操作');");
			this.Button3.Attributes.Add("onClick","javascript:return confirm('确定清除所有已选的物料吗?');");
			
			if(!this.Page.IsPostBack) 
			{
				// ViewState["Id"] is what InitBoth and the mode choice read; "" means add mode.
				if(Request.QueryString ["Id"] != null )
				{
					ViewState ["Id"] = Request.QueryString ["Id"] ;
				}
				else
				{
					ViewState ["Id"] = "";
				}

				if(ViewState["Id"].ToString()!="") 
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
		/// Add mode shows only Add; edit mode shows Update and Delete.
		/// </summary>
		private void InitButton(bool isAdd)
		{
			this.btnAdd.Visible  = isAdd;
			this.btnUpdate.Visible =!isAdd;
			this.btnDelete.Visible = !isAdd;
		}
		private void InitUpdate()
		{
			//从数据库中提取数据
			String Id=ViewState["Id"].ToString();

			InitButton(false);
			// Called before the header is read, so the lines for this Id are loaded even when the
			// header turns out to be missing.
			InitBoth();

			BOM t=new BOM();
			t.Id= Id;
			
			t.Retrieve();
			// After Retrieve, IsPersistent tells whether a stored record with this Id was found.
			if (t.IsPersistent)
			{
				//若能查找到该记录
				//在界面显示对象属性
				txtId.Text =t.Id  ; 
				txtCode.Text=t.Code    ; 
				txtCodeHide.Text = t.Code;
				txtName.Text=t.Name    ; 
				txtJGCost.Text=t.JGCost .ToString()   ; 
				txtJGPrice.Text=t.JGPrice .ToString()   ; 
				txtRemark.Text=t.Remark    ; 
				
				lblInsertDate.Text= t.InsertDate.ToString();
				lblInsertOperater.Text= t.InsertOperater;
			
			}
			else
			{
				//若不能查到该记录，修改显示失败信息，控制删除按钮不可用
				lblMessage.Text="此记录可能已经删除，请返回刷新";
				lblMessage.Visible =true;
				//Control visible
				btnAdd.Visible=false;
				btnDelete.Visible=false;
				btnUpdate.Visible=false;
				btnGoBack.Visible=true;
			}
		}

		/// <summary>
		/// Also runs after a successful add. ViewState["Id"] is still "" then, so InitBoth reloads
		/// the lines through its "0" path and the working table is replaced.
		/// </summary>
		private void InitAdd()
		{
			InitBoth();
			txtId.Text ="";
			txtCode.Text="";
			txtCodeHide .Text  = "";
			txtName.Text="";
			txtJGCost.Text="";
			txtJGPrice.Text="";
			txtRemark.Text="";

			lblInsertOperater.Text= CurrentUser().Id;
			lblInsertDate.Text= DateTime.Now.ToString();
			InitButton(true);
		}

		/// <summary>
		/// Rebuilds the category list, the unit list, the material list and the working line table,
		/// which both modes share.
		/// </summary>
		private void InitBoth()
		{
			//物料类别信息
			DataTable dtMaterielCat=MaterielSystem.AllMaterielCatalog("Y");
			Common.BindDrop(ddlMaterielCat,dtMaterielCat,"Name","Id","所有","");
			//计量单位信息
			DataTable dtUnit=UnitSystem.AllUnit("Y");
			Common.BindDrop(ddlUnit,dtUnit,"Code","Id");
			//物料信息
			DataTable dtMateriel=MaterielSystem.AllMateriel(ddlMaterielCat.SelectedItem.Value,"Y");
			ListBox lst=lstMateriel;
			lst.Items.Clear();
			foreach(DataRow dr in dtMateriel.Rows)
			{
				// Each item shows the code in brackets followed by the description passed through
				// GetLeftString with 20. The item value is the material Id, which
				// BindAttribute(string) and Button1 rely on.
				lst.Items.Add(new ListItem("["+dr["Code"].ToString()+"]"+Common.GetLeftString(dr["Description"].ToString(),20),dr["Id"].ToString()));
			}
			lst.DataBind();
			//子项
			DataTable dtBOMLine;
			if(ViewState["Id"].ToString()!="")
			{
				dtBOMLine=BOMSystem.AllBOMLine(ViewState["Id"].ToString(),"");
			}
			else
			{
				// A new BOM has no Id yet, so lines are requested with "0".
				dtBOMLine=BOMSystem.AllBOMLine("0","");
			}
			// This ViewState table is the single working copy of the lines. It travels with the
			// page across postbacks, and every line handler reads it back from here.
			ViewState["BOMLine"]=dtBOMLine;			
			Common.ReSet(grid,dtBOMLine.DefaultView); 
			grid.DataSource=dtBOMLine.DefaultView;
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
			this.ddlMaterielCat.SelectedIndexChanged += new System.EventHandler(this.ddlMaterielCat_SelectedIndexChanged);
			this.lstMateriel.SelectedIndexChanged += new System.EventHandler(this.lstMateriel_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.grid.SelectedIndexChanged += new System.EventHandler(this.grid_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The flow is: check the remark length (100 characters at most), copy the form into a new
		/// BOM, get a fresh Id if the field is empty, check that the code is unique, then save the
		/// header and lines together.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(!Common.CheckMultTextBox(this.txtRemark,lblMessage,"失败：BOM备注只允许100个字符之内",100))
			{
				return;
			}
			BOM t=new BOM();
			BindAttribute(t);
			if(t.Id=="")
			{
				t.Id=LoginSystem.GetTableId("BOM").ToString();
			}
			if(!BOMSystem.CheckBOMIsUnique(t))
			{
				// Uniqueness is only enforced when the code differs from the loaded one. In add
				// mode txtCodeHide is "", so any non-empty duplicate code is rejected.
				if(this.txtCodeHide.Text.Trim() != this.txtCode.Text.Trim())
				{
					lblMessage.Text="失败：成品编号已经存在,请确保唯一";
					lblMessage.Visible=true;
					return;
				}
				
			}
			try
			{
				DataTable dt=(DataTable)ViewState["BOMLine"];
				// AcceptChanges removes rows marked deleted and marks the rest unchanged before
				// the table is handed to SaveBOM.
				dt.AcceptChanges();
				BOMSystem.SaveBOM(t,dt);	   
			}
			catch (LeaseException be)
			{
				// Only a primary key conflict becomes a message; other LeaseException types go up
				// to the caller.
				if (be.ErrorType == LeaseExceptionType.PrimaryConflictException)
				{
					//若关键字（主键）冲突
					lblMessage.Text="失败：新增记录时,主关键字冲突";
					lblMessage.Visible=true;
					return;
				}
				else
				{
					//其他异常则由上层处理
					throw be;
				}
			}
			//提示新增成功
			lblMessage.Text="成功：新增记录成功";
			lblMessage.Visible=true;
			//界面设置无效
			InitAdd();
			
		}
		/// <summary>
		/// Copies the header fields from the form. An empty cost or price becomes 0; otherwise
		/// double.Parse is used, so "12.5" gives 12.5 and non-numeric text throws.
		/// </summary>
		private void BindAttribute(BOM b)
		{
			b.Id =this.txtId.Text.Trim();
			b.Code=this.txtCode.Text.Trim();
			b.Name=this.txtName.Text.Trim();
			string amount=this.txtJGCost.Text.Trim();
			if(amount=="")
			{
				b.JGCost=0;
			}
			else
			{
				b.JGCost=double.Parse(amount);
			}
			amount=this.txtJGPrice.Text.Trim();
			if(amount=="")
			{
				b.JGPrice=0;
			}
			else
			{
				b.JGPrice=double.Parse(amount);
			}
			b.Remark=this.txtRemark.Text.Trim();
			
			// Insert date and operator are stamped only for a non-persistent object. btnUpdate
			// sets IsPersistent to true first, so an update keeps the retrieved values.
			if(!b.IsPersistent)
			{
				b.InsertDate=DateTime.Now; 
				b.InsertOperater=CurrentUser().Id; 
			}
			
		}
		/// <summary>
		/// 设置界面属性
		/// </summary>
		private void SetFormBy(Custom c)
		{
			this.txtId.Text=c.Id;
			this.txtCode.Text=c.Code;
			this.txtCodeHide.Text  =c.Code;
			this.lblInsertDate.Text=c.InsertDate.ToString();
			this.lblInsertOperater.Text =c.InsertOperater;
		}
		/// <summary>
		/// Deletes by Id alone. CompareException is reported as the record no longer existing;
		/// other errors are rethrown.
		/// </summary>
		public void DeleteRecord(BOM b)
		{
			try
			{

				BOMSystem.DeleteBOM(b.Id);
			}
			catch (LeaseException be)
			{
				//删除遇到错误
				if (be.ErrorType == LeaseExceptionType.CompareException)
					//若错误类型为对象不存在
				{
					//提示文件删除出错
					lblMessage.Text="失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible=true;
					return;
				}
				else
				{
					//其他的异常
					//由上层处理
					throw be;
				}
			}
			
			//提示删除操作成功
			lblMessage.Text="成功：删除记录成功";
			lblMessage.Visible=true;
		}
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			
			// In add mode txtId is empty, so the click does nothing.
			string id=this.txtId.Text.Trim();
			if (id!="")
			{
				BOM b=new BOM();
				b.Id=id;
				DeleteRecord(b);
				
			}
		}
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if(!Common.CheckMultTextBox(this.txtRemark,lblMessage,"失败：BOM备注只允许100个字符之内",100))
			{
				return;
			}
			
			BOM t=new BOM();
			t.Id=this.txtId.Text.Trim();
			// Retrieve loads the stored insert date and operator. Forcing IsPersistent to true
			// stops BindAttribute from replacing them with the current time and user.
			t.Retrieve();//保留录入时间和录入人
			t.IsPersistent=true;
			BindAttribute(t);
			
			if(!BOMSystem.CheckBOMIsUnique(t))
			{
				if(this.txtCodeHide.Text.Trim() != this.txtCode.Text.Trim())
				{
					lblMessage.Text="失败：成品编号已经存在,请确保唯一";
					lblMessage.Visible=true;
					return;
				}
				
			}
			
			DataTable dt=(DataTable)ViewState["BOMLine"];
			dt.AcceptChanges();
			BOMSystem.SaveBOM(t,dt);
			//显示更新成功
			lblMessage.Text="成功：更新记录成功";
			lblMessage.Visible=true;
		}

		private void lstMateriel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the picked material into the line editor without touching the line table.
			BindAttribute(lstMateriel.SelectedItem.Value);
		}
		/// <summary>
		/// Fills the material id, the code and the unit selection from the stored material. If no
		/// material is found, the editor is left unchanged.
		/// </summary>
		private void BindAttribute(string id)
		{
			Materiel c=new Materiel();
			c.Id =id;
			c.Retrieve();
			if(c.IsPersistent)
			{
				this.txtMId.Text =id;
				this.txtMCode.Text =c.Code;
				Common.SelectFlg(ddlUnit,c.Unit);
			}
		}

		private void ddlMaterielCat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the list in the same text and value format as InitBoth, but through the
			// three-argument AllMateriel overload with an empty middle argument.
			DataTable dtMateriel=MaterielSystem.AllMateriel(ddlMaterielCat.SelectedItem.Value,"","Y");
			ListBox lst=lstMateriel;
			lst.Items.Clear();
			foreach(DataRow dr in dtMateriel.Rows)
			{
				lst.Items.Add(new ListItem("["+dr["Code"].ToString()+"]"+Common.GetLeftString(dr["Description"].ToString(),20),dr["Id"].ToString()));
			}
			lst.DataBind();	
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			if( this.txtMId.Text.Trim()=="")
			{
				lblMessage.Text="请选择要添加的物料";
				lblMessage.Visible=true;
				return;
			}
			if( this.txtMQ.Text=="")
			{
				lblMessage.Text="请输入所需物料的数量";
				lblMessage.Visible=true;
				return;
			}
			string materielId=this.txtMId.Text.Trim();
			if(materielId!="")
			{
				bool IsExists=false;
				DataTable dt=(DataTable)ViewState["BOMLine"];
				dt.AcceptChanges();
				// The loop does not stop at the first match, so every row with this material is
				// updated.
				foreach(DataRow row in dt.Rows)
				{
					if(row["MaterielId"].ToString()==materielId)
					{
						row["Quantity"]=double.Parse(this.txtMQ.Text.Trim());
						row["UnitId"]=this.ddlUnit.SelectedItem.Value;
						row["Percent"]=this.ddlPercent.SelectedItem.Value;
						row["DefaultUse"]=this.chkUse.Checked?"Y":"N";
						IsExists=true;
					}
				}
				if(!IsExists)
				{
					
					DataRow row2=dt.NewRow();
					row2["BOMId"]=materielId;
					row2["Flag"]="Y";
					// The line Id is reserved here, when the line is added, not when the BOM is
					// saved.
					row2["Id"]=LoginSystem.GetTableId("BOMLine");
					row2["Line"]=dt.Rows.Count+1;
					row2["MaterielId"]=this.txtMId.Text;
					row2["Percent"]=this.ddlPercent.SelectedItem.Value;
					row2["Quantity"]=double.Parse(this.txtMQ.Text.Trim());
					row2["UnitId"]=this.ddlUnit.SelectedItem.Value;
					row2["DefaultUse"]=this.chkUse.Checked?"Y":"N";
					dt.Rows.Add(row2);
				}
				BindBOMLine(dt);
			}

			
		}
		/// <summary>
		/// Every line handler ends here, so the ViewState copy and the grid always show the same
		/// table.
		/// </summary>
		private void BindBOMLine(DataTable dtBOMLine)
		{
			ViewState["BOMLine"]=dtBOMLine;
			Common.ReSet(this.grid,dtBOMLine.DefaultView); 
			this.grid.DataSource=dtBOMLine.DefaultView; 
			this.grid.DataBind();
		}
		private void lstBOMLine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindAttribute(this.lstMateriel.SelectedItem.Value);
		}

		private void grid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The grid's selected index is used directly as a row index into the table, so the
			// grid must list the table rows in table order.
			string id=grid.DataKeys[grid.SelectedIndex].ToString();
			if( id != "")
			{
				DataTable dt=(DataTable)ViewState["BOMLine"];
				// Like the other line handlers, this calls AcceptChanges first, so rows marked
				// deleted are gone and indexes line up with dt.Rows again.
				dt.AcceptChanges();
				DataRow row=dt.Rows[grid.SelectedIndex];
				this.txtMId.Text =row["MaterielId"].ToString();
				txtMQ.Text=row["Quantity"].ToString();
				Common.SelectFlg(ddlUnit,row["UnitId"].ToString());
				Common.SelectFlg(ddlPercent,row["Percent"].ToString());
				Materiel m=new Materiel();
				m.Id=this.txtMId.Text ;
				m.Retrieve();
				this.txtMCode.Text = m.Code;
				this.chkUse.Checked=true;
				this.chkUse.Checked=row["DefaultUse"].ToString()=="Y"?true:false;
			}
		}
		/// <summary>
		/// Only data rows are rewritten. Cell 1 turns a material id into its code, cell 3 turns a
		/// unit id into its code, and cell 4 gets a percent sign, so "50" becomes "50%".
		/// </summary>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType ==ListItemType.Item)
			{
				e.Item.Cells[1].Text=MaterielSystem.GetMaterielCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[3].Text=UnitSystem.GetUnitCode(e.Item.Cells[3].Text.Trim());
				e.Item.Cells[4].Text=e.Item.Cells[4].Text+"%";
			}
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			// -1 means no line is selected.
			if(this.grid.SelectedIndex != -1)
			{
				DataTable dt=(DataTable)ViewState["BOMLine"];
				dt.AcceptChanges();
				// After AcceptChanges the row is unchanged, so Delete only marks it deleted. The
				// grid view hides it, and the next AcceptChanges removes it.
				dt.Rows[grid.SelectedIndex].Delete();
				clearLine();
				BindBOMLine(dt);
			}
			else
			{
				lblMessage.Text="请选择要取消的物料";
				lblMessage.Visible=true;
			}
		}
		/// <summary>
		/// Resets the line editor to its defaults; chkUse defaults to checked.
		/// </summary>
		private void clearLine()
		{
			this.txtMId.Text="";
			this.txtMCode .Text="";
			this.txtMQ.Text="";
			this.ddlUnit.SelectedIndex =0;
			this.ddlPercent.SelectedIndex =0;
			this.chkUse.Checked =true;
		}
		private void Button3_Click(object sender, System.EventArgs e)
		{
			DataTable dt=(DataTable)ViewState["BOMLine"];
			dt.AcceptChanges();
			// Rows.Clear removes the rows outright instead of marking them deleted.
			dt.Rows.Clear();
			clearLine();
			BindBOMLine(dt);
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			// Passing true ends the current response once the redirect is issued.
			Response.Redirect("BOMWeb.aspx",true);
		}
		
	
	
	}
}
