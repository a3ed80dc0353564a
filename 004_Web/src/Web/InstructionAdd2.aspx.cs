/*
 * Adds production task lines to an existing instruction whose id comes from the IID query string
 * and is kept in view state across postbacks. The user picks an order from a drop-down of orders
 * flagged Y, D or O. BindBOMLine then loads that order's quantities and material lines into the
 * grid, and gridOrderLine_ItemDataBound scales each line by the entered quantity and sets the view
 * state flag "Over" to Y when stock falls short. Button2_Click rebinds and rechecks, then saves
 * the line together with the grid's material keys.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.BusinessFacade;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.Framework;
	using PersistenceLayer;

	/// <summary>
	///		备料管理>添加计划任务
	/// </summary>
	public class InstructionAdd2 : BasePage
	{

		#region 控制变量声明

		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtOrderId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DataGrid gridOrderLine;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
		protected System.Web.UI.WebControls.DropDownList ddlOrder;
		protected System.Web.UI.WebControls.TextBox txtOrderHeadId;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCompleteQ;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtNoetCQ;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected Evmero.Syvitor.Web.Controls.Instruction_C Instruction_C1;
		
		#endregion

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal curUser = CurrentUser();
			// The permission check runs on every request, postbacks included, before any other
			// work.
			CheckPermissionPage(curUser.Id,"","202");
			// Hidden on each request so a message from an earlier postback disappears unless a
			// handler sets it again.
			lblMessage.Visible = false;
			if(!IsPostBack)
			{
				string iId = "";
				if(Request.QueryString["IID"]!=null)
					iId=Request.QueryString["IID"];
				// Stored even when empty, because later handlers call ToString on it; an empty id
				// makes Button2_Click skip saving.
				ViewState["IID"]=iId;
				InitPage();
			}	
		}
		#endregion

		/// <summary>
		/// 初始化页面控件
		/// </summary>
		private void InitPage()
		{
			// 指令基本信息
			Instruction_C1.OrderHeadId=ViewState["IID"].ToString();
			Instruction_C1.Bind();

			// 处理定单下拉控件(标识-具体请参加BUSINESS中的定义)
			string[] flagRange={"Y","D","O"};
			DataTable dt=OrderTicketSystem.AllOrderByFlag(flagRange);
			ddlOrder.Items.Clear();
			// The first item has an empty value, which BindBOMLine treats as no order selected.
			ddlOrder.Items.Add(new ListItem("请选择...",""));
			foreach(DataRow dr in dt.Rows)
			{
				// Each item shows the order code in brackets followed by the BOM code; its value
				// is the order row Id that BindBOMLine retrieves.
				ddlOrder.Items.Add(new ListItem("["+OrderTicketSystem.GetOrderCode(dr["OrderHeadId"].ToString())+"]"+dr["BOMCode"].ToString(),dr["Id"].ToString()));
			}
			ddlOrder.DataBind();
		}

		/// <summary>
		/// 绑定日期下拉控件
		/// </summary>
		/// <param name="yearList"></param>
		/// <param name="monthList"></param>
		/// <param name="dayList"></param>
		private void BindDropDate(DropDownList yearList,DropDownList monthList,DropDownList dayList)
		{
			Common.BindYearTo(yearList,2003,36);
			Common.BindMonthTo(monthList);
			Common.BindDayTo(dayList,Convert.ToInt16(yearList.SelectedItem.Value),Convert.ToInt16(monthList.SelectedItem.Value));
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlOrder.SelectedIndexChanged += new System.EventHandler(this.ddlOrder_SelectedIndexChanged);
			this.txtQuantity.TextChanged += new System.EventHandler(this.txtQuantity_TextChanged);
			this.gridOrderLine.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.gridOrderLine_ItemDataBound);
			this.gridOrderLine.SelectedIndexChanged += new System.EventHandler(this.gridOrderLine_SelectedIndexChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region BOM 处理
		/// <summary>
		/// BOM物料改变切换到新的BOM的所有子BOM
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlOrder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindBOMLine();			
		}

		/// <summary>
		/// 根据新的BOM绑定BOM的物料信息
		/// </summary>
		private void BindBOMLine()
		{
			// 绑定定单信息
			string orderId=this.ddlOrder.SelectedItem.Value;
			if(orderId=="")
			{
				// An empty selection is replaced by "*" so Retrieve and AllOrderLine never get an
				// empty id; when no persistent order has that id, the text boxes are cleared.
				orderId="*";
			}
			
			Order order = new Order();
			order.Id = orderId;
			order.Retrieve();
			if(order.IsPersistent)
			{
				txtOrderHeadId.Text=order.OrderHeadId;
				txtOrderId.Text=order.Id;
				txtCompleteQ.Text=order.CompleteQuantity.ToString();
				// Shows the quantity still open: an order of 100 with 40 completed shows 60.
				txtNoetCQ.Text=(order.Quantity-order.CompleteQuantity).ToString();
				
			}
			else
			{
				txtOrderHeadId.Text="";
				txtOrderId.Text="";
				txtCompleteQ.Text="";
				txtNoetCQ.Text="";

			}
			
			
			DataTable dtBomLine = OrderTicketSystem.AllOrderLine(orderId);
			Common.ReSet(gridOrderLine,dtBomLine.DefaultView);
			gridOrderLine.DataSource = dtBomLine;
			// Reset to N before DataBind, because gridOrderLine_ItemDataBound can only set it to
			// Y, so afterwards it reflects just the rows bound now.
			ViewState["Over"]="N";
			gridOrderLine.DataBind();
		}
		/// <summary>
		/// BOM文本框改变切换到新的BOM的所有子BOM
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtBOMCode_TextChanged(object sender, System.EventArgs e)
		{

			BindBOMLine();
		}
		#endregion

		#region 指令操作

		/// <summary>
		/// 添加指令
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			// Stops when any validator on the page has failed.
			if(!this.Page.IsValid)
			{
				return;
			}
			// 对物料的校验
			BindBOMLine();
			string iheadId=ViewState["IID"].ToString();
			if(iheadId!="")
			{
				// Rebinds the grid with the current quantity and shows the stock warning or
				// notice, so the rows and keys collected below match what the user sees.
				txtQuantity_TextChanged(sender,e);

				Order order = new Order();
				order.Id=txtOrderId.Text.Trim();
				order.Retrieve();
				// The order id comes from txtOrderId, which BindBOMLine has just filled from the
				// drop-down; an unknown order ends here with a message.
				if(!(order.IsPersistent))
				{
					lblMessage.Text = "失败：没有此定单成品,请确认";
					lblMessage.Visible = true;
					return;
				}

				// 判断是否已经输入数量
				if(txtQuantity.Text.Trim()=="")
				{
					lblMessage.Text = "失败：请输入指令数量";
					lblMessage.Visible = true;
					return;
				}

				// 对已经输入的相关信息进行处理
				InstructionLine instructionLine = new InstructionLine();
				// The new line's id is taken from LoginSystem.GetTableId for the InstructionLine
				// table.
				instructionLine.Id=LoginSystem.GetTableId("InstructionLine").ToString();
				instructionLine.InstructionId=iheadId;
				instructionLine.OrderId=order.Id;
				instructionLine.OrderHeadId=txtOrderHeadId.Text.Trim();
				instructionLine.BOMCode=order.BOMCode;
				instructionLine.Quantity=int.Parse(txtQuantity.Text.Trim());
				instructionLine.UnitId=order.UnitId;
				// Cost and price grow with quantity: 10 units at a unit JG cost of 3 give 30.
				instructionLine.JGCost=instructionLine.Quantity*order.UnitJGCost;
				instructionLine.JGPrice=instructionLine.Quantity*order.UnitJGPrice;

				// 对物料的处理
				ArrayList ar = new ArrayList();
				// Collects each grid row's data key in display order; the keys go with the line so
				// the line and its detail records are saved in one call.
				for(int i=0;i<gridOrderLine.Items.Count;i++)
				{
					string id= gridOrderLine.DataKeys[i].ToString();
					ar.Add(id);
				}

				// 对指令的保存
				try
				{
					// Any exception from the save shows a generic failure message and leaves the
					// buttons as they were.
					InstructionSystem.SaveInstructionLineWithDetail(instructionLine,ar);
				}
				catch
				{
					lblMessage.Text ="失败：新增指令遇到错误";
					lblMessage.Visible =true;
					return;
				}
				lblMessage.Text ="成功：新增指令成功";
				lblMessage.Visible =true;
				// On success, save and cancel are hidden, continue is shown, and the back button
				// reads as a finish button.
				Button2.Visible=false;
				btnContinue.Visible=true;
				btnCancel.Visible=false;
				btnGoBack.Text=" 完成 ";
			}

		}

		/// <summary>
		/// 物料行的绑定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridOrderLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			int quantity;
			// An empty or non-integer quantity counts as 0, so every required amount is 0 and no
			// row is marked short.
			if(txtQuantity.Text.Trim()=="")
			{
				quantity=0;
			}
			else
			{
				int.TryParse(txtQuantity.Text.Trim(), out quantity);//非整数时按0计算,由验证控件提示
			}
			// Header and footer items are skipped, since only data rows carry material cells.
			if((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
			{
				string materielId = e.Item.Cells[0].Text.Trim();
				double inventorys = InventorySystem.GetInventorys(materielId);
				// Cell 0 still holds the material id here; the next line replaces it with the
				// code, so inventory must be read first.
				e.Item.Cells[4].Text = inventorys.ToString();
				e.Item.Cells[0].Text = MaterielSystem.GetMaterielCode(materielId);
				// The required amount is quantity times the per-unit amount in cell 1: 10 × 2.5 =
				// 25, and with 20 in stock the row turns red and Over becomes Y.
				double BOMLQ=quantity* double.Parse(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[3].Text = BOMLQ.ToString();
				if(BOMLQ> inventorys)
				{
					e.Item.ForeColor=Color.Red;
					ViewState["Over"]="Y";
				}
				// Replaces the unit id in cell 2 with its unit code.
				e.Item.Cells[2].Text=UnitSystem.GetUnitCode(e.Item.Cells[2].Text.Trim());
			}	
		}

		/// <summary>
		///物料行的选择
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridOrderLine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 返回按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			string iheadId=ViewState["IID"].ToString();
			DataTable dt=InstructionSystem.AllInstructionLine(iheadId);
			// If no task lines exist for the instruction, its header record is deleted before
			// leaving, so leaving without adding a task removes it.
			if(dt.Rows.Count<=0)
			{
				Instruction instruction = new Instruction();
				instruction.Id=iheadId;
				instruction.Delete();
			}
			Response.Redirect("InstructionWeb.aspx");
			Response.End();
		}

		/// <summary>
		/// 继续新增下一个生产指令
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			txtOrderId.Text="";
			txtOrderHeadId.Text="";
			txtQuantity.Text="";
			// Index 0 is the empty placeholder, so BindBOMLine clears the order fields and rebinds
			// the grid for "*".
			ddlOrder.SelectedIndex=0;
			BindBOMLine();
			Button2.Visible=true;
			btnContinue.Visible=false;
		}

		/// <summary>
		/// 发送数量改变同时发生对库存的检查
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtQuantity_TextChanged(object sender, System.EventArgs e)
		{
			BindBOMLine();
			// Read after BindBOMLine has rebound the grid; Y means at least one row needs more
			// than current stock, and the cancel button is shown while saving stays possible.
			if((ViewState["Over"]!=null)&&(ViewState["Over"].ToString()=="Y"))
			{
				btnCancel.Visible=true;
				lblMessage.Text="警告：部分物料当前库存量不足,[保存]为强行下指令;[放弃]为放弃下指令";
				lblMessage.Visible=true;
			}
			else
			{
				lblMessage.Text="提示：所有物料当前库存量充足，可以下指令";
				lblMessage.Visible=true;
			}
		}
		/// <summary>
		/// 取消操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			txtOrderId.Text="";
			txtOrderHeadId.Text="";
			txtQuantity.Text="";
			ddlOrder.SelectedIndex=0;
			BindBOMLine();
			Button2.Visible=true;
			btnContinue.Visible=false;
			// Same reset as btnContinue_Click, but the cancel button is also hidden again.
			btnCancel.Visible=false;
		}

		#endregion


	}
}
