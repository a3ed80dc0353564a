/*
 * Edits an existing check ticket. On first load the line list is filled, then the ticket named by
 * the Id query value is loaded. Line, instruction and BOM item are then selected in cascade, and
 * each list is built from the selection in the list before it, so that order must be kept.
 * Changing the line rebuilds the instruction and BOM lists, changing the instruction rebuilds the
 * BOM list, and changing the BOM item resets quantity and its range limit. Saving copies the form
 * onto a freshly retrieved ticket; a primary-key conflict is reported on the page.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using Evmero.Syvitor.BusinessFacade;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.Framework;

	/// <summary>
	///		修改送检单
	/// </summary>
	public class CheckTicketMod : Evmero.Syvitor.Web.BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlLineId;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlInstructionId;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlPCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.RangeValidator RangeQ;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPeriod;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox txtBoxUnit;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.TextBox txtBoxs;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.WebControls.TextBox txtOther;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator4;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.CheckBox chkTodayOut;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlFlag;
		/// <summary>
		/// txtId carries the ticket Id across the save postback; BindAttribute reads it from here.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			Evmero.Syvitor.Framework.Principal user;	//主体
			user = this.CurrentUser();	//记录主体信息
			this.CheckPermissionPage(user.Id, "Y", "601");
			
			this.ResponseWriteDeleteScript();

			this.lblMessage.Visible = false;

			if(!this.Page.IsPostBack)
			{
				//绑定生产线
				DataTable dt = LineSystem.AllLine("Y");
				// The line list must be filled before the ticket is read so that its LineId can be
				// selected in it.
				Common.BindDrop(this.ddlLineId,dt,"Code","Id");
				
				//绑定修改的数据
				string id = "";

				if(this.Request.QueryString["Id"] != null)
				{
					id = this.Request.QueryString["Id"];
				}

				this.ViewState["Id"] = id;

				CheckTicket ct = new CheckTicket();
				ct.Id = id;
				ct.Retrieve();
				if(ct.IsPersistent)
				{
					//绑定生产线数据
					this.ddlLineId.SelectedIndex = this.ddlLineId.Items.IndexOf(this.ddlLineId.Items.FindByValue(ct.LineId));

					//绑定生产指令
					this.BindInstruction();
					// BindInstruction filters by the selected line, so it must run after the line
					// is selected. If FindByValue finds nothing it returns null, IndexOf gives -1
					// and the selection is cleared.
					this.ddlInstructionId.SelectedIndex = this.ddlInstructionId.Items.IndexOf(this.ddlInstructionId.Items.FindByValue(ct.InstructionId));

					//绑定指令主件
					this.BindBomCode();
					// The BOM item is matched by Text because each item's Value holds an
					// instruction line Id, not the BOM code.
					this.ddlPCode.SelectedIndex = this.ddlPCode.Items.IndexOf(this.ddlPCode.Items.FindByText(ct.BOMCode));
					
					//绑定指令数量
					this.BindPQ();

					//记录其它数据
					this.txtId.Text = ct.Id;
					this.txtCode.Text = ct.Code;
					// This runs after BindPQ, so the ticket's stored quantity replaces the
					// instruction-line quantity BindPQ put in the box, while RangeQ keeps the
					// maximum BindPQ set.
					this.txtQuantity.Text = ct.Quantity.ToString();
					this.txtPeriod.Text = ct.Period;
					this.txtBoxs.Text = ct.Boxs.ToString();
					this.txtBoxUnit.Text = ct.BoxUnit.ToString();
					this.txtOther.Text = ct.Other.ToString();
					this.chkTodayOut.Checked = (ct.TodayOut=="Y"?true:false);
					this.txtRemark.Text = ct.Remark;
					Evmero.Syvitor.Framework.Common.SelectFlg(this.ddlFlag,ct.Flag);
					this.lblInsertDate.Text = ct.InsertDate.ToString();
					this.lblInsertOperater.Text = ct.InsertOperater;
				}
				else
				{
					// When the ticket is missing, the save button is hidden so no record can be
					// written from the empty form.
					this.lblMessage.Text = "失败：此送检单不存在，可能已经被删除";
					this.lblMessage.Visible = true;
					this.btnAdd.Visible = false;
					return;
				}
			}
		}

		/// <summary>
		/// 绑定生产指令
		/// </summary>
		private void BindInstruction()
		{
			string LineId = "";

			// When the line list is empty, an empty LineId is passed instead of reading a
			// selection that is not there.
			if(this.ddlLineId.Items.Count > 0)
			{
				LineId = this.ddlLineId.SelectedItem.Value;
			}

			DataTable dt = InstructionSystem.AllInstruction("","",LineId,"","","*");
			Common.BindDrop(this.ddlInstructionId,dt,"SerialNO","Id");
		}

		/// <summary>
		/// 绑定生产指令主件
		/// </summary>
		private void BindBomCode()
		{
			string InstructionId = "";

			if(this.ddlInstructionId.Items.Count >0)
			{
				InstructionId = this.ddlInstructionId.SelectedItem.Value;
			}

			DataTable dt = InstructionSystem.AllInstructionLine(InstructionId);
			
			// The list is cleared first so that rebinding from the SelectedIndexChanged handlers
			// does not append duplicates. The text is the BOM code and the value is the
			// instruction line Id; BindAttribute and BindPQ both rely on this split.
			this.ddlPCode.Items.Clear();
			foreach(DataRow dr in dt.Rows)
			{
				this.ddlPCode.Items.Add(new System.Web.UI.WebControls.ListItem(dr["BOMCode"].ToString(),dr["Id"].ToString()));
			}
			this.ddlPCode.DataBind();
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
			this.ddlLineId.SelectedIndexChanged += new System.EventHandler(this.ddlLineId_SelectedIndexChanged);
			this.ddlInstructionId.SelectedIndexChanged += new System.EventHandler(this.ddlInstructionId_SelectedIndexChanged);
			this.ddlPCode.SelectedIndexChanged += new System.EventHandler(this.ddlPCode_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Validators include RangeQ, whose maximum BindPQ keeps in step with the chosen
			// instruction line.
			if(!this.Page.IsValid)
			{
				return;
			}
			//检验文本框长度是否超出
			if(!Common.CheckMultTextBox(this.txtRemark,this.lblMessage,"失败：备注只允许250个字符之内",250))
			{
				return;
			}
			
			CheckTicket ct = new CheckTicket();

			this.BindAttribute(ct);

			//如果是新插入记录
			if(ct.Id == "")
			{
				ct.Id = LoginSystem.GetTableId("CheckTicket").ToString();
			}

			try
			{
				ct.Save();
			}
			catch(LeaseException le)
			{
				//捕获主关键字发生冲突的错误
				if(le.ErrorType == LeaseExceptionType.PrimaryConflictException)
				{
					this.lblMessage.Text = "失败：修改记录时,主关键字冲突";
					this.lblMessage.Visible = true;
					return;
				}
				else
				{
					throw le;
				}
			}

			this.lblMessage.Text = "成功：修改记录成功";
			this.lblMessage.Visible = true;
			// After success the save button is hidden.
			this.btnAdd.Visible = false;
		}
		
		/// <summary>
		/// 在页面中绑定数据
		/// </summary>
		/// <param name="ct">送检单对象</param>
		private void BindAttribute(CheckTicket ct)
		{
			ct.Id = this.txtId.Text.Trim();
			// Retrieve runs before the form values are copied, so fields this method does not set,
			// such as the insert operator and date, keep their stored values.
			ct.Retrieve();
			ct.LineId = this.ddlLineId.SelectedItem.Value;
			ct.BOMCode = this.ddlPCode.SelectedItem.Text;

			//绑定计划单主表编号
			InstructionLine il = new InstructionLine();
			il.Id = this.ddlPCode.SelectedItem.Value;
			il.Retrieve();
			// The order head is taken from the chosen instruction line; if that line is not found,
			// OrderHeadId becomes "".
			if(il.IsPersistent)
			{
				ct.OrderHeadId = il.OrderHeadId;
			}
			else
			{
				ct.OrderHeadId = "";
			}

			// int.Parse throws on non-numeric text. btnAdd_Click calls this method only after
			// Page.IsValid.
			ct.Quantity = int.Parse(this.txtQuantity.Text.Trim());
			ct.InstructionId = this.ddlInstructionId.SelectedItem.Value; 
			ct.Period = this.txtPeriod.Text.Trim();
			ct.Boxs= int.Parse(this.txtBoxs.Text.Trim());
			ct.BoxUnit= int.Parse(this.txtBoxUnit.Text.Trim());
			string Other = this.txtOther.Text.Trim();
			// An empty Other box is saved as 0, while an empty Boxs or BoxUnit box would make
			// int.Parse throw.
			if( Other != "")
			{
				ct.Other = int.Parse(Other);
			}
			else
			{
				ct.Other = 0;
			}
			ct.TodayOut = this.chkTodayOut.Checked?"Y":"N";
			ct.Flag = this.ddlFlag.SelectedItem.Value;
			ct.Remark = this.txtRemark.Text;
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			this.Response.Redirect("CheckTicketWeb.aspx");
		}

		private void ddlLineId_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The instruction list is rebuilt first so that BindBomCode reads the new instruction
			// selection. BindPQ is not called here, so the quantity box keeps its old value.
			this.BindInstruction();
			this.BindBomCode();
		}

		private void ddlInstructionId_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindBomCode();
		}

		private void ddlPCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindPQ();
		}

		/// <summary>
		/// 绑定指令数量
		/// </summary>
		private void BindPQ()
		{
			InstructionLine il = new InstructionLine();

			// With an empty BOM list, both the quantity box and RangeQ are left as they were. If
			// the instruction line has quantity 500, the box shows "500" and RangeQ's maximum
			// becomes "500". If the line is not found, the box is cleared and the maximum becomes
			// "0".
			if(this.ddlPCode.Items.Count >0)
			{
				il.Id = this.ddlPCode.SelectedItem.Value;
				il.Retrieve();
				
				if(il.IsPersistent)
				{
					this.txtQuantity.Text = il.Quantity.ToString();
					this.RangeQ.MaximumValue = il.Quantity.ToString();
				}
				else
				{
					this.txtQuantity.Text = "";
					this.RangeQ.MaximumValue = "0";
				}
			}
		}

	}
}
