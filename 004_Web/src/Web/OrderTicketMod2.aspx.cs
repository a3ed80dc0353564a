/*
 * A page for editing one product line of an order. On the first request it reads the order header
 * id (OHID) and the product order id (OID) from the query string into ViewState. It then binds the
 * header control, the product and unit lists and two year/month/day date selectors, and fills the
 * form from the stored Order. A grid lists the materials of the chosen product code, with check
 * boxes preset from the order. Saving checks the data again and passes the Order and the checked
 * material ids to OrderTicketSystem. Every handler after the first load reads both ids from
 * ViewState, so Page_Load must store them before anything else.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using PersistenceLayer;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	/// <summary>
	/// The code-behind for the edit page. The control fields are filled by ASP.NET from the markup,
	/// and InitializeComponent attaches all of the page's event handlers.
	/// </summary>
	public class OrderTicketMod2 : BasePage
	{
		//控件
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtOrderId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.DropDownList ddlBOMCode;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.DropDownList drpYear;
		protected System.Web.UI.WebControls.DropDownList drpMonth;
		protected System.Web.UI.WebControls.DropDownList drpDay;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.DropDownList drpEYear;
		protected System.Web.UI.WebControls.DropDownList drpEMonth;
		protected System.Web.UI.WebControls.DropDownList drpEDay;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox txtOrderRemark;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DataGrid gridOrderLine;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		protected Evmero.Syvitor.Web.Controls.OrderHead_C OrderHead_C1;
	
		/// <summary>
		/// Checks the permission on every request, including postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
				//验证权限
			Principal objP = CurrentUser();
				CheckPermissionPage(objP.Id ,"","201");
				//将错误信息隐藏
				lblMessage.Visible = false;
				if(!this.Page.IsPostBack)
				{ 
					//定单ID
					string strId = "";
					// Missing query parameters become "" rather than null, so the later
					// ViewState[...].ToString() calls always get a value.
					if(Request.QueryString["OHID"] != null)
					{
						strId =	Request.QueryString["OHID"];
					}
					//成品ID
					string strOrderId = "";
					if(Request.QueryString["OID"] != null)
					{
						strOrderId = Request.QueryString["OID"];
					}
					this.ViewState["OID"] = strOrderId;
					this.ViewState["OHID"] = strId;
					// InitPage must run after the ViewState writes above, because it reads both
					// keys.
					InitPage();
				}
		}
		//绑定下拉数据
		private void InitPage()
		{
				//绑定定单页面
				OrderHead_C1.OrderHeadId = this.ViewState["OHID"].ToString();
				// The header control needs OrderHeadId set before Bind.
				OrderHead_C1.Bind();
				
				//绑定成品编号
				DataTable dtIBOM = BOMSystem.AllBOM();
				Common.BindDrop(ddlBOMCode,dtIBOM,"Code", "Code","请选择...","");
				
				//绑定单位
				DataTable dtUnit = UnitSystem.AllUnit("Y");
				Common.BindDrop(ddlUnit,dtUnit,"Code", "Id");
				
				//绑定交货日期
				BindDropDate(this.drpYear,this.drpMonth,this.drpDay);
				
				//确认交货日期
				BindDropDate(this.drpEYear,this.drpEMonth,this.drpEDay);
				Evmero.Syvitor.Framework.Common.BindDrop(this.drpYear,this.drpMonth,this.drpDay,System.DateTime.Now);
				Evmero.Syvitor.Framework.Common.BindDrop(this.drpEYear,this.drpEMonth,this.drpEDay,System.DateTime.Now);

				//绑定成品
				InitUpdate();
		}
		//绑定成品
		private void InitUpdate()
		{
			// An empty OID means there is no stored item to load, and the else branch runs
			// instead.
			string strOrderId = this.ViewState["OID"].ToString();
			if(strOrderId != "")
			{
				Order objO = new Order();
				objO.Id = strOrderId;
				objO.Retrieve();	
				// If no record was found, the form keeps the defaults that InitPage bound.
				if(objO.IsPersistent)
				{
					//将数据绑定在界面
					txtOrderId.Text = strOrderId;
					//成品编号
					txtBOMCode.Text = objO.BOMCode;
					// The text box is the value that BindBOMLine reads, so it is set before the
					// grid is bound. The dropdown only mirrors it.
					Evmero.Syvitor.Framework.Common.SelectFlg(ddlBOMCode,objO.BOMCode);
					BindBOMLine();
					
					//成品数量
					txtQuantity.Text =objO.Quantity.ToString();
					//单位
					Framework.Common.SelectFlg(ddlUnit,objO.UnitId);
					//申请交货日期
					if(objO.DeliDate.ToShortDateString() != "")
					{
						Evmero.Syvitor.Framework.Common.BindDrop(this.drpYear,this.drpMonth,this.drpDay,objO.DeliDate);
					}
					//确认交货日期
					if(objO.ShipDate.ToShortDateString() != "")
					{
						Evmero.Syvitor.Framework.Common.BindDrop(this.drpEYear,this.drpEMonth,this.drpEDay,objO.ShipDate);	
					}
					//备注
					this.txtOrderRemark.Text = objO.Remark;
					//状态
					Evmero.Syvitor.Framework.Common.SelectFlg(this.ddlFlag,objO.Flag);
				}
				// Returns whether or not the record was found.
				return;
			}
			else
			{
				this.lblMessage.Text = ""; 
				this.lblMessage.Visible = true;
				return;
			}
		}
		//绑定生产交货时间
		private void BindDropDate(DropDownList yearList,DropDownList monthList,DropDownList dayList)
		{
			//年
			Evmero.Syvitor.Framework.Common.BindYearTo(yearList,2003,36); 
			//月
			Evmero.Syvitor.Framework.Common.BindMonthTo(monthList); 
			//日
			Evmero.Syvitor.Framework.Common.BindDayTo(dayList,
				System.Convert.ToInt16(yearList.SelectedItem.Value),
				System.Convert.ToInt16(monthList.SelectedItem.Value));	
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the handlers, including Page_Load, are
		/// attached before the Load event is raised.
		/// </summary>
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
			this.txtBOMCode.TextChanged += new System.EventHandler(this.txtBOMCode_TextChanged);
			this.ddlBOMCode.SelectedIndexChanged += new System.EventHandler(this.ddlBOMCode_SelectedIndexChanged);
			this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpYear_SelectedIndexChanged);
			this.drpMonth.SelectedIndexChanged += new System.EventHandler(this.drpMonth_SelectedIndexChanged);
			this.drpEYear.SelectedIndexChanged += new System.EventHandler(this.drpEYear_SelectedIndexChanged);
			this.drpEMonth.SelectedIndexChanged += new System.EventHandler(this.drpEMonth_SelectedIndexChanged);
			this.gridOrderLine.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.gridOrderLine_ItemDataBound);
			this.gridOrderLine.SelectedIndexChanged += new System.EventHandler(this.gridOrderLine_SelectedIndexChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		//成品编号选择
		private void ddlBOMCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the chosen code into the text box and rebinds the grid. Picking the prompt
			// item gives "", which BindBOMLine turns into "*".
			txtBOMCode.Text =ddlBOMCode.SelectedItem.Value ;
			BindBOMLine();
		}
		//绑定成品清单成品
		private void BindBOMLine()
		{
			// If the code is empty, "*" is passed to the query instead.
			string strBOMCode = txtBOMCode.Text.Trim();
			if(strBOMCode == "")
			{
				strBOMCode = "*";
			}
			DataTable dtBOMLine = BOMSystem.AllBOMLineByCode(strBOMCode,"");
			// ReSet is called on the grid before the new source is bound.
			Evmero.Syvitor.Framework.Common.ReSet(this.gridOrderLine,dtBOMLine.DefaultView);
			this.gridOrderLine.DataSource = dtBOMLine;
			// DataBind raises gridOrderLine_ItemDataBound for each row, and that handler presets
			// the check boxes.
			this.gridOrderLine.DataBind();					
		}
		//成品变化
		private void txtBOMCode_TextChanged(object sender, System.EventArgs e)
		{
			BindBOMLine();
		}
		//保存
		private void Button2_Click(object sender, System.EventArgs e)
		{
			// Saves the edited item. If the product code is empty, nothing happens and no message
			// is shown.
			string strOHID = this.ViewState["OHID"].ToString();
			//成品编号
			string strBOMCode = txtBOMCode.Text.Trim();
			if(strBOMCode != "")
			{
				//判断此成品是否已经被删除(按修改前的成品编号)
				Order oldOrder = new Order();
				// Loads the stored record by the current item id, so the check uses the product
				// code from before the edit.
				oldOrder.Id = this.txtOrderId.Text.Trim();
				oldOrder.Retrieve();
				if(!OrderTicketSystem.OrderIsInOrderHead(oldOrder.BOMCode,strOHID))
				{
					this.lblMessage.Text = "失败：此定单中已经不包含此成品,可能被其他人删除";
					this.lblMessage.Visible = true;					
					return;
				}
				
				//判断成品编号是否存在
				DataTable dtBOM = BOMSystem.AllBOM(strBOMCode,"");
				if(dtBOM.Rows.Count  <= 0 )
				{
					this.lblMessage.Text = "失败：没有此成品编号,请确认";
					this.lblMessage.Visible = true;					
					return;
				}
				//数据绑定
				Order objOrder = new Order();
				//定单ID
				objOrder.Id = this.txtOrderId.Text.Trim();
				objOrder.Retrieve();
				//判断此成品是否属于此定单
				if(objOrder.IsPersistent && objOrder.OrderHeadId != strOHID)
				{
					this.lblMessage.Text = "失败：此定单中已经不包含此成品,可能被其他人删除";
					this.lblMessage.Visible = true;					
					return;
				}
				//定单清单ID
				objOrder.OrderHeadId = strOHID;
				//成品编号
				objOrder.BOMCode = strBOMCode;
				//成品	
				DataRow drBOM = dtBOM.Rows[0];
				objOrder.BOMId = drBOM["Id"].ToString();
				//成品名称
				objOrder.BOMName = drBOM["Name"].ToString();
				//数量
				objOrder.Quantity = int.Parse(txtQuantity.Text.Trim());
				//单成本
				objOrder.UnitJGCost = double.Parse(drBOM["JGCost"].ToString());
				//单价格
				objOrder.UnitJGPrice = double.Parse(drBOM["JGPrice"].ToString());
				//成本
				objOrder.JGCost = objOrder.Quantity * objOrder.UnitJGCost;
				//价格
				objOrder.JGPrice = objOrder.Quantity * objOrder.UnitJGPrice;
				//申请交货时间
				objOrder.DeliDate = Evmero.Syvitor.Framework.Common.GetApplicationTime(this.drpYear,this.drpMonth,this.drpDay);
				//确认交货时间
				objOrder.ShipDate = Evmero.Syvitor.Framework.Common.GetApplicationTime(this.drpEYear,this.drpEMonth,this.drpEDay);
				//单位
				if(this.ddlUnit.Items.Count >0)
				{
					objOrder.UnitId = this.ddlUnit.SelectedItem.Value;
				}
				else
				{
					objOrder.UnitId =  "";
				}
				//备注
				objOrder.Remark = this.txtOrderRemark.Text.Trim();
				//状态
				objOrder.Flag = this.ddlFlag.SelectedItem.Value;
				//获取scope
				System.Collections.ArrayList alScope = new System.Collections.ArrayList();
				// DataKeys and Items share the same row index, so each checked row adds its key to
				// the scope list.
				for(int intI =0;intI < this.gridOrderLine.Items.Count;intI ++)
				{
					string strId	 =	this.gridOrderLine.DataKeys[intI].ToString();
					CheckBox chkTake = (CheckBox)gridOrderLine.Items[intI].FindControl("chkTake");
					if(chkTake.Checked)
					{
						alScope.Add(strId);
					}
				}
				//判断是否至少选择一种物料
				if(alScope.Count == 0)
				{
					this.lblMessage.Text = "失败：请选择需要的物料，至少需要一种";
					this.lblMessage.Visible = true;					
					return;
				}
				// Any exception from the save shows a failure message and leaves the save button
				// visible.
				try
				{
					//保存定单
					OrderTicketSystem.SaveOrderWithOrderLine(objOrder,alScope);
				}
				catch
				{
					this.lblMessage.Text = "失败：修改成品遇到错误";
					this.lblMessage.Visible = true;					
					return;
				}
				this.lblMessage.Text = "成功：修改成品成功";
				this.lblMessage.Visible = true;
				// After a successful save the save button is hidden. btnContinue_Click makes it
				// visible again.
				this.Button2.Visible = false;
			}
		}
		//绑定列表
		private void gridOrderLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows are handled. Header and footer rows have no chkTake box.
			if((e.Item.ItemType == ListItemType.Item) ||(e.Item.ItemType == ListItemType.AlternatingItem))
			{
				//判断某个物料是否在定单中
				if(OrderTicketSystem.MaterielInOrder(e.Item.Cells[0].Text.Trim(),this.txtOrderId.Text.Trim()))
				{
					CheckBox chkTake = (CheckBox)e.Item.FindControl("chkTake");
					chkTake.Checked = true;
				}
				e.Item.Cells[0].Text = MaterielSystem.GetMaterielCode(e.Item.Cells[0].Text.Trim());

				//单位
				e.Item.Cells[2].Text = UnitSystem.GetUnitCode(e.Item.Cells[2].Text.Trim());
				//成品耗损
				e.Item.Cells[3].Text = e.Item.Cells[3].Text.Trim()+"%";
			}
		}
		//line中选择物料
		private void gridOrderLine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		//返回
		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			// Goes back to the header page, passing the header id as "id".
			Response.Redirect("OrderTicketMod1.aspx?id="+this.ViewState["OHID"].ToString());
			Response.End();
		}
		//继续添加成品
		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			// Resets the form for another item. The dates go back to today, and the grid is
			// rebound with "*" because the code is now empty.
			txtOrderId.Text = "";	
			txtBOMCode.Text = "";
			ddlBOMCode.SelectedIndex = 0;
			ddlUnit.SelectedIndex = 0;
			txtQuantity.Text = "";
			BindDropDate(this.drpYear,this.drpMonth,this.drpDay);
			BindDropDate(this.drpEYear,this.drpEMonth,this.drpEDay);
			Evmero.Syvitor.Framework.Common.BindDrop(this.drpYear,this.drpMonth,this.drpDay,System.DateTime.Now);
			Evmero.Syvitor.Framework.Common.BindDrop(this.drpEYear,this.drpEMonth,this.drpEDay,System.DateTime.Now);
			txtOrderRemark.Text = "";
			BindBOMLine();
			// Shows the save button again and hides this button until the next reset.
			this.Button2.Visible = true;
			this.btnContinue.Visible = false;
		}
		//年修改
		private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//天
			Evmero.Syvitor.Framework.Common.BindDayTo(drpDay,
				System.Convert.ToInt16(drpYear.SelectedItem.Value),
				System.Convert.ToInt16(drpMonth.SelectedItem.Value));
		}
		/// <summary>
		/// The same rebinding of the request-date day list, when the month changes.
		/// </summary>
		private void drpMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//天
			Evmero.Syvitor.Framework.Common.BindDayTo(drpDay,
				System.Convert.ToInt16(drpYear.SelectedItem.Value),
				System.Convert.ToInt16(drpMonth.SelectedItem.Value));
		}
		/// <summary>
		/// The same rebinding for the confirmed-date selector, when its year changes.
		/// </summary>
		private void drpEYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//天
			Evmero.Syvitor.Framework.Common.BindDayTo(drpEDay,
				System.Convert.ToInt16(drpEYear.SelectedItem.Value),
				System.Convert.ToInt16(drpEMonth.SelectedItem.Value));
		}
		/// <summary>
		/// The same rebinding for the confirmed-date selector, when its month changes.
		/// </summary>
		private void drpEMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//天
			Evmero.Syvitor.Framework.Common.BindDayTo(drpEDay,
				System.Convert.ToInt16(drpEYear.SelectedItem.Value),
				System.Convert.ToInt16(drpEMonth.SelectedItem.Value));
		}
	}
}
