/*
 * Edits an instruction header whose id comes from the IId query string and lists its production
 * task lines. On first load it fills the line and date drop-downs, enables the flag drop-down only
 * for super users, and loads the instruction's fields and lines. btnAdd_Click writes the edited
 * fields onto the retrieved record and saves it. Lines are added on InstructionAdd2 and edited on
 * InstructionMod2, each reached with the instruction id in the query string, and lines are deleted
 * on this page. Adding and deleting are refused once InstructionSystem reports the instruction
 * complete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;
using PersistenceLayer;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	///		备料管理>修改生产指令
	/// </summary>
	public class InstructionMod1 : BasePage
	{

		#region 控制变量声明

		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.TextBox txtSerialNO;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlLine;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWD;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList drpYear;
		protected System.Web.UI.WebControls.DropDownList drpMonth;
		protected System.Web.UI.WebControls.DropDownList drpDay;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList drpEYear;
		protected System.Web.UI.WebControls.DropDownList drpEMonth;
		protected System.Web.UI.WebControls.DropDownList drpEDay;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label3;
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
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.DropDownList ddlInstructionFlag;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;
		
		#endregion

		#region 页面初始化

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal curUser = CurrentUser();
			// The permission check runs on every request, postbacks included.
			CheckPermissionPage(curUser.Id,"","202");
			lblMessage.Visible = false;

			// 使用公共的脚本代码
			ResponseWriteDeleteScript();

			if(!IsPostBack)
			{
				DataTable dtLine = LineSystem.AllLine("Y");
				Common.BindDrop(ddlLine,dtLine,"Code","Id");
				Common.BindDropDate(drpYear,drpMonth,drpDay);
				Common.BindDropDate(drpEYear,drpEMonth,drpEDay);
				// The flag can be changed only when IsSuper is "Y"; other users see it but cannot
				// edit it.
				if(curUser.IsSuper=="Y")
				{
					ddlInstructionFlag.Enabled=true;
				}
				else
				{
					ddlInstructionFlag.Enabled=false;
				}
				string iId="";
				if(Request.QueryString["IId"]!=null)
					iId=Request.QueryString["IId"];
				// Kept in view state because every later handler reads the instruction id from
				// here.
				ViewState["IID"]=iId;
				InitPage();
			}	
		}
		#endregion

		/// <summary>
		/// 初始化页面
		/// </summary>
		private void InitPage()
		{
			string iId=ViewState["IID"].ToString();
			// An empty id or a missing record leaves the fields at their defaults, but the grid is
			// still bound.
			if(iId!="")
			{
				Instruction instruction = new Instruction();
				instruction.Id = iId;
				instruction.Retrieve();
				if(instruction.IsPersistent)
				{
					txtId.Text=instruction.Id;
					txtSerialNO.Text=instruction.SerialNO;
					txtRemark.Text=instruction.Remark;
					// Selects the stored line and flag in their drop-downs and sets the date
					// drop-downs from the stored start and end dates.
					Common.SelectFlg(ddlLine,instruction.LineId);
					Common.BindDrop(drpYear,drpMonth,drpDay,instruction.FromDate);
					Common.BindDrop(drpEYear,drpEMonth,drpEDay,instruction.EndDate);
					Common.SelectFlg(ddlInstructionFlag,instruction.Flag);
					lblInsertDate.Text=instruction.InsertDate.ToString();
					lblInsertOperater.Text=instruction.InsertOperater;
				}
			}
			BindGrid();
		}

		/// <summary>
		/// 绑定物料数据
		/// </summary>
		private void BindGrid()
		{
			// Loads the task lines belonging to this instruction.
			DataTable dt=InstructionSystem.AllInstructionLine(ViewState["IID"].ToString());
			Common.ReSet(grid,dt.DefaultView);
			grid.DataSource = dt;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpYear_SelectedIndexChanged);
			this.drpMonth.SelectedIndexChanged += new System.EventHandler(this.drpMonth_SelectedIndexChanged);
			this.drpEYear.SelectedIndexChanged += new System.EventHandler(this.drpEYear_SelectedIndexChanged);
			this.drpEMonth.SelectedIndexChanged += new System.EventHandler(this.drpEMonth_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		/// <summary>
		/// 添加/修改处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			//  增加备注长度检查
			if(!(Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许500个字符之内",500)))
			{
				return ;
			}
			string serialNO=txtSerialNO.Text.Trim();

			Instruction instruction = new Instruction();
			instruction.Id = txtId.Text.Trim();
			// Retrieves the stored record by the hidden id first, so the values set below are
			// written over the loaded record before it is saved.
			instruction.Retrieve();
			// The line is assigned only when the drop-down has entries; otherwise the retrieved
			// value stays.
			if(ddlLine.Items.Count>0)
			{
				instruction.LineId=ddlLine.SelectedItem.Value;
			}
			instruction.Remark=txtRemark.Text.Trim();
			instruction.Flag=ddlInstructionFlag.SelectedItem.Value;
			instruction.FromDate= Common.GetApplicationTime(drpYear,drpMonth,drpDay);
			instruction.EndDate=Common.GetApplicationTime(drpEYear,drpEMonth,drpEDay);

			// 保存
			try
			{
				instruction.Save();
			}
			catch(LeaseException lx)
			{
				// Only a primary key conflict becomes a message; any other lease error is thrown
				// again.
				if(lx.ErrorType ==LeaseExceptionType.PrimaryConflictException)
				{
					lblMessage.Text = "失败：修改记录时,主关键字冲突";
					lblMessage.Visible = true;
					return;
				}
				else
				{
					throw lx;
				}
			}
			lblMessage.Text = "成功：修改记录成功";
			lblMessage.Visible = true;
		}

		/// <summary>
		/// 年选择
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refills the start-date day list for the newly chosen year and current month.
			Common.BindDayTo(drpDay,Convert.ToInt16(drpYear.SelectedItem.Value),Convert.ToInt16(drpMonth.SelectedItem.Value));
		}

		/// <summary>
		/// 月选择
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void drpMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refills the start-date day list for the current year and newly chosen month.
			Common.BindDayTo(drpDay,Convert.ToInt16(drpYear.SelectedItem.Value),Convert.ToInt16(drpMonth.SelectedItem.Value));
		}

		/// <summary>
		/// 年选择
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void drpEYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refills the end-date day list for the newly chosen year.
			Common.BindDayTo(drpEDay,Convert.ToInt16(drpEYear.SelectedItem.Value),Convert.ToInt16(drpEMonth.SelectedItem.Value));
		}

		/// <summary>
		/// 月选择
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void drpEMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refills the end-date day list for the newly chosen month.
			Common.BindDayTo(drpEDay,Convert.ToInt16(drpEYear.SelectedItem.Value),Convert.ToInt16(drpEMonth.SelectedItem.Value));
		}

		/// <summary>
		/// 新增生产任务
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Refuses to add a task once the instruction is complete or cancelled.
			if(InstructionSystem.InstructionIsComplete(ViewState["IID"].ToString()))
			{
				lblMessage.Text = "失败：此指令已经完成或取消,你无法添加新生产任务";
				lblMessage.Visible = true;
				return;
			}
			// Passes the instruction id on so InstructionAdd2 adds lines to this instruction.
			Response.Redirect("InstructionAdd2.aspx?IID="+ViewState["IID"].ToString());
			Response.End();
		}
		/// <summary>
		/// 物料项初始化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
			{
				// Cell 3 holds the order head id, which is replaced by its order code; only data
				// rows are touched.
				e.Item.Cells[3].Text=OrderTicketSystem.GetOrderCode(e.Item.Cells[3].Text.Trim());
			}
		}
		/// <summary>
		/// 转向物料修改
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The data key at the clicked row's ItemIndex is the id of that instruction line.
			string ilId=grid.DataKeys[e.Item.ItemIndex].ToString();
			if(ilId!="")
			{
				Response.Redirect("InstructionMod2.aspx?IID="+ViewState["IID"].ToString()+"&ILID="+ilId);
				Response.End();
			}
		}

		/// <summary>
		/// 删除物料项
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string ilId=grid.DataKeys[e.Item.ItemIndex].ToString();
			if(ilId!="")
			{
				// Deleting is refused once the instruction is complete or cancelled.
				if(InstructionSystem.InstructionIsComplete(ViewState["IID"].ToString()))
				{
					lblMessage.Text = "失败：此指令已经完成或取消,你无法删除生产任务";
					lblMessage.Visible = true;
					return;
				}
				if(InstructionSystem.DeleteInstructionLineWithDetail(ilId))
				{
					lblMessage.Text = "成功：删除生产任务成功";
					lblMessage.Visible = true;
					// Rebinds only after a successful delete so the removed row disappears; on
					// failure the grid stays as it was.
					BindGrid();
				}
				else
				{
					lblMessage.Text = "失败：删除过程中遇到错误";
					lblMessage.Visible = true;
				}

			}
		}

		/// <summary>
		/// 转回定单列表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			// Returns to the list without deleting anything, unlike the back button on
			// InstructionAdd2.
			Response.Redirect("InstructionWeb.aspx");
			Response.End();
		}

	}
}
