using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// InstructionWeb 的摘要说明。
	/// </summary>
	public class InstructionWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnDelAll;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.TextBox txtSerialNO;
		protected System.Web.UI.WebControls.TextBox txtBOMCode;
		protected DateBegToEnd DateBegToEnd1;
		protected System.Web.UI.WebControls.DropDownList ddlOrderTicketFlag;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal p = CurrentUser();
			CheckPermissionPage (p.Id, "" ,"202");
			ResponseWriteDeleteScript ();
			lblMessage.Visible = false;
			// The confirm prompt is attached on every load. Cancelling it stops the postback, so
			// btnDelAll_Click never runs.
			btnDelAll.Attributes.Add("onClick", "javascript:return confirm('警告：确定要删除本页所有记录吗? \\n 删除本页记录可能会误删除一些记录，请谨慎操作!');");
			
			if (!Page.IsPostBack)
			{
				grid.PageSize = int.Parse(Application ["PageSize"].ToString ());
				BindGrid ();

			}
		}
		private void BindGrid()
		{
			String serialNO=txtSerialNO.Text.Trim ();
			String bomCode=txtBOMCode.Text.Trim ();
			string beginDate="";
			string endDate="";
			switch(txtLastUpdate.SelectedItem.Value)
			{
				case "T":
					beginDate=System.DateTime.Now.ToShortDateString();
					endDate=System.DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W":
					beginDate=System.DateTime.Now.AddDays(-7).ToString();
					endDate=System.DateTime.Now.ToString();
					break;
				case "M":
					beginDate=System.DateTime.Now.AddMonths(-1).ToString();
					endDate=System.DateTime.Now.ToString();
					break;
				case "Y":
					beginDate=System.DateTime.Now.AddYears(-1).ToString();
					endDate=System.DateTime.Now.ToString();
					break;
				case "L":
					beginDate=DateBegToEnd1.Bdate.ToString();
					endDate=DateBegToEnd1.Edate.ToString();
					break;
			}
            String flag = ddlOrderTicketFlag.SelectedItem.Value;

			DataView dv = InstructionSystem.AllInstruction(serialNO,bomCode,"",beginDate,endDate,flag).DefaultView ;
			Common.ReSet (grid,dv);
			grid.DataSource = dv;
			grid.DataBind ();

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
			this.txtLastUpdate.SelectedIndexChanged += new System.EventHandler(this.txtLastUpdate_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_EditCommand);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.grid_DeleteCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			grid.SelectedIndex =-1 ;
			Common.SortGrid (grid ,e.SortExpression);
			BindGrid ();

		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex = e.NewPageIndex;
			BindGrid ();
		}

		private void grid_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			grid.SelectedIndex = e.Item.ItemIndex;
			// DataKeys is indexed by the item's position on the current page.
			String id = grid.DataKeys[e.Item.ItemIndex].ToString();
			if (id != "")
			{
				// Editing continues on InstructionMod1.aspx, with the key passed as "iid".
				Response.Redirect ("InstructionMod1.aspx?iid="+id);
				Response.End ();

			}
		}

		private void grid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			grid.SelectedIndex = e.Item.ItemIndex;
			String id = grid.DataKeys[e.Item.ItemIndex].ToString();
			if (id != "")
			{
				Instruction i = new Instruction ();
				i.Id=id;

				DeleteRecord (i);
				BindGrid ();

			}
		}
		/// <summary>
		/// The checks run in order. A completed instruction is refused first, then any flag other
		/// than "Y" or empty. Only after both pass is the delete attempted.
		/// </summary>
		public void DeleteRecord(Instruction i)
		{
			i.Retrieve ();
			if (InstructionSystem.InstructionIsComplete(i.Id))
			{
				lblMessage.Text ="失败：此指令已经完成,无法删除";
				lblMessage.Visible = true;  
				return;
			}
            if (i.Flag !="Y" && i.Flag !="")
            {
                lblMessage.Text = "失败：此指令已经领料,不能删除此指令";
                lblMessage.Visible = true;
                return;
            }
            //如果指令是已经领料状态(N),不能删除
			try
			{
				InstructionSystem.DeleteInstruction(i.Id);
			}
			catch (LeaseException lex)
			{
				// A CompareException is reported as the record having already gone. Any other
				// LeaseException is rethrown.
				if(lex.ErrorType == LeaseExceptionType.CompareException)
				{
					lblMessage.Text ="失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible = true;
					return;
				}
				else
					throw(lex); 			
			}

			lblMessage.Text ="成功：删除记录成功";
			lblMessage.Visible = true;           	

		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid ();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{	
				//地点
				String lineId = e.Item.Cells [3].Text .Trim ();
				e.Item.Cells[3].Text = LineSystem.GetLineCode (lineId);
				//标志
				String flag=e.Item.Cells [7].Text.Trim ();
				if (flag == "O" || flag == "C" || flag == "A")
				{
					e.Item.ForeColor = Color.Red;
				}
				e.Item.Cells[7].Text = InstructionSystem.GetFlagName (flag);
			}
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("InstructionAdd1.aspx");
			Response.End();

		}
		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			// Only rows on the current page are affected, since DataKeys covers only the bound
			// page.
			int i=grid.Items .Count ;
			String[] ids = new String[i];
			for(int j=0;j<i;j++)
			{
				ids[j]= grid.DataKeys[j].ToString();
			}
			bool delResult = true;//已经完成或领料的指令不删除
			for(int j=0;j<i;j++)
			{
				Instruction ins = new Instruction();
				ins.Id = ids[j];
				ins.Retrieve();
				// Only flags "Y" or empty are deleted here, and other rows are skipped. A single
				// skip turns the whole message into failure, even though the other rows were
				// deleted.
				if (ins.Flag == "Y" || ins.Flag == "")
					InstructionSystem.DeleteInstruction(ins.Id);
				else
					delResult = false;
			}
			// The grid is rebound before the message is written, so it shows the page without the
			// deleted rows.
			BindGrid ();
			if (delResult)
			{
				lblMessage.Text ="成功：本页所有记录删除成功";
				lblMessage.Visible = true;          	
			}
			else
			{
				lblMessage.Text ="失败：本页批量删除失败";
				lblMessage.Visible = true;          	
			}

		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(txtLastUpdate.SelectedItem.Value=="L")
			{
                DateBegToEnd1.Visible = true;
			}
			else
			{
				DateBegToEnd1.Visible =false;
			}
		}
	}
}
