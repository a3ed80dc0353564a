/*
 * Builds and saves a new inspection ticket from a form whose dropdowns cascade. The selected line
 * filters the instructions, and the selected instruction supplies its instruction lines, shown by
 * BOM code. The selected instruction line then fills the quantity and caps it through RangeQ.
 * Page_Load fills the whole chain on first load, and each dropdown's change handler rebinds
 * everything below it. On add, BindAttribute copies the form into a CheckTicket and the code is
 * checked for uniqueness. The ticket is then saved, and ChangeInstructionFlag recomputes the
 * owning instruction's flag.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PersistenceLayer;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
namespace Evmero.Syvitor.Web
{
	/// <summary>
	///送检单
	/// </summary>
	public class CheckTicketAdd : Evmero.Syvitor.Web.BasePage
	{


		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;

		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;

		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlLineId;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlInstructionId;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlPCode;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox txtBoxUnit;
		protected System.Web.UI.WebControls.TextBox txtBoxs;
		protected System.Web.UI.WebControls.TextBox txtOther;
		protected System.Web.UI.WebControls.CheckBox chkTodayOut;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator3;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPeriod;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.WebControls.RangeValidator RangeQ;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal principal = this.CurrentUser();
			// Every request, postbacks included, passes the permission check for code "601" before
			// any form data is read.
			this.CheckPermissionPage(principal.Id, "", "601");

			this.ResponseWriteDeleteScript();

			this.lblMessage.Visible = false;

			if (!Page.IsPostBack)
			{
				//对验货单编码起始码进行重新编码
				this.txtCode.Text="c"+UniqueSerialGenerator.GetSerialNo();

				//绑定线体下拉表
				DataTable dt=LineSystem.AllLine("Y");
				Common.BindDrop(this.ddlLineId,dt,"Code","Id");
				// These bind calls must run in this order, because each one reads the current
				// selection of the dropdown filled just before it.
				this.BindInstruction();

				//绑定BOM表名
				this.BindBomCode();

				//绑定数量
				this.BindPQ();

				// These labels only display values; BindAttribute stamps the saved ticket with its
				// own time and user when Add is clicked.
				this.lblInsertDate.Text=System.DateTime.Now.ToString();
				this.lblInsertOperater.Text=CurrentUser().Id;

			}
		}
		#region 绑定方法
		/// <summary>
		/// 绑定指令
		/// </summary>
		private void BindInstruction()
		{
			string lineid="";
			// With no lines bound, lineid stays empty and is passed as such to the instruction
			// query.
			if(this.ddlLineId.Items.Count>0)
			{
				lineid=this.ddlLineId.SelectedItem.Value;
			}
			//分割查询状态符
			//要去除送待验状态
			string[] Flags={"T","B"};
			// Only the flags "T" and "B" are requested. ChangeInstructionFlag sets an instruction
			// to "B" or "C" after a ticket is saved, so an instruction moved to "C" is not among
			// the requested flags on later binds.
			DataTable dt=InstructionSystem.GetInstruction("","",lineid,"","",Flags);
			Evmero.Syvitor.Framework.Common.BindDrop(ddlInstructionId,dt,"SerialNO","Id");
		}

		/// <summary>
		/// 绑定表名
		/// </summary>
		private void BindBomCode()
		{
			string instructionId="";
			if(this.ddlInstructionId.Items.Count>0)
			{
				instructionId=this.ddlInstructionId.SelectedItem.Value;
			}
			
			//绑定表名
			DataTable dt=InstructionSystem.AllInstructionLine(instructionId);
			DropDownList drop=this.ddlPCode;
			//绑定bom的名字
			drop.Items.Clear();
			foreach(DataRow dr in dt.Rows)
			{
				// Item text is the BOM code and item value is the instruction-line Id;
				// BindAttribute stores the text as the ticket's BOMCode and uses the value to look
				// up the instruction line.
				drop.Items.Add(new ListItem(dr["BOMCode"].ToString(),dr["Id"].ToString()));
			}

			drop.DataBind();

		}

		#endregion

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
			// Stops when any validator on the page failed, before BindAttribute parses the numeric
			// text boxes with int.Parse.
			if(!this.Page.IsValid)
			{
				return;
			}
			//备注
			if(!Common.CheckMultTextBox(this.txtRemark,this.lblMessage,"失败：备注只允许250个字符之内",250))
			{
				return;
			}
			CheckTicket ct=new CheckTicket();
			this.BindAttribute(ct);

			//id
			if(ct.Id=="")
			{
				//自动生成id
				ct.Id=LoginSystem.GetTableId("CheckTicket").ToString();
			}

			// Uniqueness is checked once the ticket has its code and Id; a duplicate shows a
			// message and nothing is saved.
			if(!ProductSystem.CheckCheckTicketIsUnique(ct))
			{
				this.lblMessage.Text="失败：送检单编号已经存在,请确保唯一";
				this.lblMessage.Visible=true;
				return;
			}

			try
			{
				// The instruction flag is updated only after the ticket saved without throwing, so
				// a failed save leaves the instruction unchanged.
				ct.Save();
				//更改指令状态
				this.ChangeInstructionFlag();
			}
			catch(Evmero.Syvitor.Framework.LeaseException RecordException)
			{
				// A primary-key conflict becomes a user message; every other LeaseException is
				// rethrown.
				if(RecordException.ErrorType==LeaseExceptionType.PrimaryConflictException)
				{
					this.lblMessage.Text="失败：新增记录时,主关键字冲突";
					this.lblMessage.Visible=true;
					return;
				}
				else
				{
					throw(RecordException);
				}
			}
			this.lblMessage.Text="成功：新增记录成功";
			this.lblMessage.Visible=true;
			// Hiding the Add button after success keeps the same form from being submitted again
			// on this page.
			this.btnAdd.Visible=false;
		}
		/// <summary>
		/// 更改指令状态
		/// 分两种情况，如果是都送检状态那么更改为已经验收
		/// 如果不是，那么保持送检状态
		/// </summary>
		private void ChangeInstructionFlag()
		{
			InstructionLine il=new InstructionLine();
			// The instruction is found through the selected instruction line rather than through
			// ddlInstructionId, so the flag change follows the line the ticket was saved against.
			il.Id=this.ddlPCode.SelectedItem.Value;
			il.Retrieve();

			Instruction instruction=new Instruction();
			instruction.Id=il.InstructionId;
			instruction.Retrieve();
			// Only an instruction that could be retrieved is updated. It becomes "C" when
			// IsCheckSendAll returns true for it, otherwise "B".
			if(instruction.IsPersistent)
			{
				//如果线体的订单状态都为Y，那么更改指令状态
				if(InstructionSystem.IsCheckSendAll(instruction.Id))
				{
					instruction.Flag="C";
				}
				else
				{
					instruction.Flag="B";
				}
				instruction.Save();
			}
		}
		/// <summary>
		/// 绑定实例
		/// </summary>
		/// <param name="ct"></param>
		private void BindAttribute(CheckTicket ct)
		{
			//编码
			ct.Id="";//自动生成的id
			// The code is trimmed before saving, so " c123 " and "c123" count as the same code in
			// the uniqueness check.
			ct.Code=this.txtCode.Text.Trim();
			//线体
			ct.LineId=this.ddlLineId.SelectedItem.Value;
			//bom编码
			ct.BOMCode=this.ddlPCode.SelectedItem.Text;
			//订单行号
			InstructionLine il=new InstructionLine();
			il.Id=this.ddlPCode.SelectedItem.Value;
			il.Retrieve();
			// An instruction line that cannot be retrieved leaves OrderHeadId empty rather than
			// failing the add.
			if(il.IsPersistent)
			{
				ct.OrderHeadId=il.OrderHeadId;
			}
			else
			{
				ct.OrderHeadId="";
			}

			//数量
			ct.Quantity=int.Parse(this.txtQuantity.Text.Trim());
			//制令单
			ct.InstructionId=this.ddlInstructionId.SelectedItem.Value;
			//最后需求日期
			ct.Period=this.txtPeriod.Text.Trim();
			//箱数
			ct.Boxs=int.Parse(this.txtBoxs.Text.Trim());
			//箱单位数
			ct.BoxUnit=int.Parse(this.txtBoxUnit.Text.Trim());
			//另外所占数
			string other=this.txtOther.Text.Trim();
			// An empty box stores 0; any non-empty text must parse as an int or the add throws.
			if(other!="")
			{
				ct.Other=int.Parse(other);
			}
			else
			{
				ct.Other=0;
			}
			//是否当日出货
			ct.TodayOut=this.chkTodayOut.Checked?"Y":"N";
			//插入时间
			ct.InsertDate=System.DateTime.Now;
			//插入操作人
			ct.InsertOperater=CurrentUser().Id;
			//标志位
			ct.Flag="N";
			//备注
			ct.Remark=this.txtRemark.Text;
			//插入时间默认化
			ct.CheckDate=Common.NullDate();
			// CheckDate stays at this placeholder until a check in CheckTicketCheck sets it to the
			// check time.
			ct.InDate=Common.NullDate();
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("CheckTicketWeb.aspx",true);
		}

		private void ddlLineId_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new line can change the instruction list, so the BOM list and quantity below it
			// are rebound too.
			this.BindInstruction();
			this.BindBomCode();
			this.BindPQ();
		}

		private void ddlInstructionId_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindBomCode();
			this.BindPQ();
		}

		private void ddlPCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.BindPQ();
		}
		/// <summary>
		/// 查询数量
		/// </summary>
		private void BindPQ()
		{
			#region 绑定q值
			InstructionLine il=new InstructionLine();
			// With no instruction lines bound, the quantity box and RangeQ keep whatever values
			// they already had.
			if(this.ddlPCode.Items.Count>0)
			{
				il.Id=ddlPCode.SelectedItem.Value;
				il.Retrieve();
				if(il.IsPersistent)
				{
					// Example: an instruction line with Quantity 500 fills the box with "500" and
					// sets RangeQ's maximum to "500", so a value above 500 fails RangeQ.
					this.txtQuantity.Text=il.Quantity.ToString();
					//设置数量验证属性
					this.RangeQ.MaximumValue=il.Quantity.ToString();
				}
				else
				{
					// An instruction line that cannot be retrieved clears the box and sets the
					// maximum to "0".
					this.txtQuantity.Text="";
					this.RangeQ.MaximumValue="0";
				}
			}
			#endregion
		}
	}
}
