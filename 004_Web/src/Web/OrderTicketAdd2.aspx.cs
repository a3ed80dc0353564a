/*
 * Adds a finished product, with the material lines chosen for it, to an existing order header
 * whose id comes in the OHID query string. The id is kept in view state on the first load, and
 * every later handler reads it from there. Choosing or typing a product code fills the line grid.
 * The save handler checks the code, builds an order with totals computed from the product's unit
 * cost and price, gathers the ticked grid rows and saves order and lines together. The back button
 * removes the header if it still has no orders.
 */
namespace Evmero.Syvitor.Web
{
using System;
using System.Collections;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

	using Evmero.Syvitor.Web.Controls ;
	using Evmero.Syvitor.Framework ;
	using Evmero.Syvitor.BusinessFacade;
	using Evmero.Syvitor.BusinessRules ;
	using PersistenceLayer;

	public class OrderTicketAdd2 :BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DataGrid gridOrderLine;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox txtOrderRemark;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.DropDownList drpEDay;
		protected System.Web.UI.WebControls.DropDownList drpEMonth;
		protected System.Web.UI.WebControls.DropDownList drpEYear;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.DropDownList drpDay;
		protected System.Web.UI.WebControls.DropDownList drpMonth;
		protected System.Web.UI.WebControls.DropDownList drpYear;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddlBOMCode;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtOrderId;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected Evmero.Syvitor.Web.Controls.OrderHead_C OrderHead_C1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The permission check runs on every request, postbacks included, before any control
			// is touched.
			Principal user=this.CurrentUser() ;
			this.CheckPermissionPage(user.Id,"","201") ;
			// Hidden on each request so a message shows only for the postback that set it.
			this.lblMessage.Visible=false ;
			if(!this.Page.IsPostBack)
			{
				// A missing OHID is stored as an empty string, so later ToString calls on the
				// view-state entry do not fail on null.
				string OHID="" ;
				if(Request.QueryString["OHID"]!=null)
				{
					OHID=Request.QueryString["OHID"] ;
				}
				this.ViewState["OHID"]=OHID ;
				this.InitPage() ;
			}
		}

		/// <summary>
		/// 初始化页面
		/// </summary>
		private void InitPage()
		{
			// The header control is given its id before Bind, which it needs for loading.
			this.OrderHead_C1.OrderHeadId=this.ViewState["OHID"].ToString() ;
			this.OrderHead_C1.Bind() ;
			DataTable dtBOM=BOMSystem.AllBOM() ;
			Common.BindDrop(this.ddlBOMCode,dtBOM,"Code","Code","请选择...","") ;
			DataTable dtUnit=UnitSystem.AllUnit("Y") ;
			Common.BindDrop(this.ddlUnit,dtUnit,"Code","Id") ;
			this.BindDropDate(this.drpYear,this.drpMonth,this.drpDay) ;
			this.BindDropDate(this.drpEYear,this.drpEMonth,this.drpEDay) ;
			// After the lists are filled, each date triple is given DateTime.Now, so both dates
			// start at today's date.
			Common.BindDrop(this.drpYear,this.drpMonth,this.drpDay,DateTime.Now) ;
			Common.BindDrop(this.drpEYear,this.drpEMonth,this.drpEDay,DateTime.Now) ;
		}

		private void BindDropDate(DropDownList yearList,DropDownList monthList,DropDownList dayList)
		{
			// The day list is built from the year and month already selected, so years and months
			// must be bound first.
			Common.BindYearTo(yearList,2003,36) ;
			Common.BindMonthTo(monthList) ;
			Common.BindDayTo(dayList,Convert.ToInt16(yearList.SelectedItem.Value),Convert.ToInt16(monthList.SelectedItem.Value)) ;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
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

		private void ddlBOMCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the chosen code into the text box, which is what BindBOMLine and the save
			// handler read.
			this.txtBOMCode.Text=this.ddlBOMCode.SelectedItem.Value ;
			this.BindBOMLine() ;
		}

		private void BindBOMLine()
		{
			string bomCode=this.txtBOMCode.Text.Trim() ;
			if(bomCode=="")
			{
				// An empty box is sent to the lookup as "*" rather than as an empty string.
				bomCode="*" ;
			}
			DataTable dt=BOMSystem.AllBOMLineByCode(bomCode,"") ;
			// The grid is reset against the new view before rebinding, so it does not keep state
			// from the previous product.
			Common.ReSet(this.gridOrderLine,dt.DefaultView) ;
			this.gridOrderLine.DataSource=dt ;
			this.gridOrderLine.DataBind() ;
		}

		private void txtBOMCode_TextChanged(object sender, System.EventArgs e)
		{
			this.BindBOMLine() ;
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			// Stops here when any validator on the page failed; quantity is only parsed after this
			// check passes.
			if(!this.Page.IsValid)
			{
				return;
			}
			string oHId=this.ViewState["OHID"].ToString() ;
			string bomCode=this.txtBOMCode.Text.Trim() ;
			// With an empty product code the handler does nothing and shows no message.
			if(bomCode!="")
			{
				// One order header may contain each product code only once.
				if(OrderTicketSystem.OrderIsInOrderHead(bomCode,oHId))
				{
					this.lblMessage.Text="失败：此定单中已经包含此成品" ;
					this.lblMessage.Visible=true ;
					return ;
				}
				DataTable dtBOM=BOMSystem.AllBOM(bomCode,"") ;
				if(dtBOM.Rows.Count<=0)
				{
					this.lblMessage.Text="失败：没有此成品编号,请确认" ;
					this.lblMessage.Visible=true ;
					return ;
				}
				Evmero.Syvitor.BusinessRules.Order order=new Evmero.Syvitor.BusinessRules.Order() ;
				order.Id=LoginSystem.GetTableId("Order").ToString() ;
				order.OrderHeadId=oHId ;
				order.BOMCode=bomCode ;
				// Only the first matching product row is used for id, name, cost and price.
				DataRow row=dtBOM.Rows[0] ;
				order.BOMId=row["Id"].ToString() ;
				order.BOMName=row["Name"].ToString() ;
				order.Quantity=int.Parse(this.txtQuantity.Text.Trim()) ;
				order.UnitJGCost=double.Parse(row["JGCost"].ToString()) ;
				order.UnitJGPrice=double.Parse(row["JGPrice"].ToString()) ;
				// Totals are quantity times unit value; for example 10 units at a unit cost of 2.5
				// give a cost of 25.
				order.JGCost=order.Quantity*order.UnitJGCost ;
				order.JGPrice=order.Quantity*order.UnitJGPrice ;
				order.DeliDate=Common.GetApplicationTime(this.drpYear,this.drpMonth,this.drpDay) ;
				order.ShipDate=Common.GetApplicationTime(this.drpEYear,this.drpEMonth,this.drpEDay) ;
				// An empty unit list leaves the order with an empty unit id instead of reading
				// SelectedItem.
				if(this.ddlUnit.Items.Count > 0)
				{
					order.UnitId=this.ddlUnit.SelectedItem.Value ;
				}
				else
				{
					order.UnitId="" ;
				}
				order.Remark=this.txtOrderRemark.Text.Trim() ;
				order.InsertDate=DateTime.Now ;
				order.InsertOperater=this.CurrentUser().Id ;
				order.Flag="Y" ;
				order.CompleteQuantity=0 ;
				ArrayList lineIds=new ArrayList() ;
				// DataKeys[i] and Items[i] refer to the same row, so the grid must have a key
				// field and be bound from the current product.
				for(int i=0;i<this.gridOrderLine.Items.Count;i++)
				{
					string lineId=this.gridOrderLine.DataKeys[i].ToString() ;
					CheckBox chkTake=(CheckBox)this.gridOrderLine.Items[i].FindControl("chkTake") ;
					if(chkTake.Checked)
					{
						lineIds.Add(lineId) ;
					}
				}
				// The order is refused unless at least one material line is ticked; nothing has
				// been saved at this point.
				if(lineIds.Count==0)
				{
					this.lblMessage.Text="失败：请选择需要的物料，至少需要一种" ;
					this.lblMessage.Visible=true ;
					return ;
				}
				try
				{
					OrderTicketSystem.SaveOrderWithOrderLine(order,lineIds) ;
				}
				catch
				{
					this.lblMessage.Text="失败：添加成品遇到错误" ;
					this.lblMessage.Visible=true ;
					return ;
				}
				this.lblMessage.Text="成功：添加成品成功" ;
				this.lblMessage.Visible=true ;
				// After a success the add button is swapped for the continue button, so the same
				// form cannot be submitted twice.
				this.Button2.Visible=false ;
				this.btnContinue.Visible=true ;
				this.btnGoBack.Text=" 完成 " ;
			}
		}

		private void gridOrderLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer rows are skipped; only data rows are changed.
			if(e.Item.ItemType==ListItemType.Item ||e.Item.ItemType==ListItemType.AlternatingItem )
			{
				// A "Y" in the fifth cell pre-ticks the row's checkbox.
				if(e.Item.Cells[4].Text.Trim()=="Y")
				{
					CheckBox chkTake=(CheckBox)e.Item.FindControl("chkTake") ;
					chkTake.Checked=true ;
				}
				// Cells holding ids are replaced by the matching material and unit codes, and the
				// percentage cell gets a "%" sign.
				e.Item.Cells[0].Text=MaterielSystem.GetMaterielCode(e.Item.Cells[0].Text.Trim()) ;
				e.Item.Cells[2].Text=UnitSystem.GetUnitCode(e.Item.Cells[2].Text.Trim()) ;
				e.Item.Cells[3].Text=e.Item.Cells[3].Text.Trim()+"%" ;
			}
		}

		private void gridOrderLine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			string oHId=this.ViewState["OHID"].ToString() ;
			DataTable dt=OrderTicketSystem.AllOrder(oHId) ;
			// A header left with no orders is deleted, so leaving right after creating a header
			// does not keep an empty one.
			if(dt.Rows.Count<=0)
			{
				OrderHead oh=new OrderHead() ;
				oh.Id=oHId ;
				oh.Retrieve() ;
				if(oh.IsPersistent)
				{
					oh.Delete() ;
				}
			}
			// Response.End stops the rest of the page from running after the redirect.
			Response.Redirect("OrderTicketWeb.aspx") ;
			Response.End() ;
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			this.txtOrderId.Text="" ;
			this.txtBOMCode.Text="" ;
			// Setting index 0 needs at least one item in each list.
			this.ddlBOMCode.SelectedIndex=0 ;
			this.ddlUnit.SelectedIndex=0 ;
			this.txtQuantity.Text="" ;
			this.BindDropDate(this.drpYear,this.drpMonth,this.drpDay) ;
			this.BindDropDate(this.drpEYear,this.drpEMonth,this.drpEDay) ;
			Common.BindDrop(this.drpYear,this.drpMonth,this.drpDay,DateTime.Now) ;
			Common.BindDrop(this.drpEYear,this.drpEMonth,this.drpEDay,DateTime.Now) ;
			this.txtOrderRemark.Text="" ;
			// The product code is now empty, so the grid is rebound through the "*" path.
			this.BindBOMLine() ;
			this.Button2.Visible=true ;
			this.btnContinue.Visible=false ;
		}

		private void drpMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The day list is rebuilt whenever year or month changes so its length matches the new
			// month; the two handlers of each date do the same work.
			Common.BindDayTo(this.drpDay,Convert.ToInt16(this.drpYear.SelectedItem.Value),Convert.ToInt16(this.drpMonth.SelectedItem.Value)) ;
		}

		private void drpEYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Common.BindDayTo(this.drpEDay,Convert.ToInt16(this.drpEYear.SelectedItem.Value),Convert.ToInt16(this.drpEMonth.SelectedItem.Value)) ;
		}

		private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Common.BindDayTo(this.drpDay,Convert.ToInt16(this.drpYear.SelectedItem.Value),Convert.ToInt16(this.drpMonth.SelectedItem.Value)) ;
		}

		private void drpEMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Common.BindDayTo(this.drpEDay,Convert.ToInt16(this.drpEYear.SelectedItem.Value),Convert.ToInt16(this.drpEMonth.SelectedItem.Value)) ;
		}
	}
}
