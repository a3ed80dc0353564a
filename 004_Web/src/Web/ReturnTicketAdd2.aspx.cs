/*
 * Lets the user add lines to an existing return ticket, whose id comes from the query string. The
 * id is kept in txtRTId and the chosen instruction's id in txtIId, so later postbacks can read
 * both. On first load the page binds the ticket header control and fills the instruction dropdown.
 * Picking an instruction fills the detail grid. Button2 saves one ReturnTicketLine for each row
 * that has a quantity. After saving, the user can pick another instruction, go on to
 * ReturnTicketIn, or leave; leaving deletes the ticket if it still has no lines.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;	
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.Framework;


namespace Evmero.Syvitor.Web
{
	public class ReturnTicketAdd2 : BasePage
	{
	
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtIId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlInstruction;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblFromDate;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DataGrid gridOrderLine;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.WebControls.Button btnOTOut;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
		protected System.Web.UI.WebControls.TextBox txtRTId;
		protected Evmero.Syvitor.Web.Controls.ReturnTicket_C ReturnTicket_C1;

		/// <summary>
		/// The permission check and hiding lblMessage run on every request, postbacks included, so
		/// a message shows only on the postback that sets it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal p=CurrentUser();
			CheckPermissionPage(p.Id,"","206");

			this.lblMessage.Visible=false;
			if(!Page.IsPostBack)
			{
				string id="";
				if(Request.QueryString["RTID"]!=null)
				{
					id=Request.QueryString["RTID"];
				}
				// Kept in a text box so that later click handlers read the ticket id from posted
				// state. A missing RTID leaves it as an empty string.
				this.txtRTId.Text=id;
				

				InitPage();



			}
		}


		/// <summary>
		/// The header control is bound first. The dropdown is filled only when the ticket exists,
		/// and is limited to the instructions for the ticket's LineId.
		/// </summary>
		private void InitPage()
		{
			this.ReturnTicket_C1.RID=this.txtRTId.Text.Trim();
			this.ReturnTicket_C1.Bind();

            ReturnTicket returnticket=new ReturnTicket();
            returnticket.Id=this.txtRTId.Text.Trim();
            returnticket.Retrieve();
            if(returnticket.IsPersistent)
            {
                DataTable dt=InstructionSystem.GetInstrForReturnTicket(returnticket.LineId);
			    // The last two arguments pass a prompt text and an empty value. BindMateriel
			    // treats an empty selected value as no instruction.
			    Common.BindDrop(ddlInstruction,dt,"SerialNO","Id","请选择...","");                
            }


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
			this.ddlInstruction.SelectedIndexChanged += new System.EventHandler(this.ddlInstruction_SelectedIndexChanged);
			this.gridOrderLine.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.gridOrderLine_ItemDataBound);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			this.btnOTOut.Click += new System.EventHandler(this.btnOTOut_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ddlInstruction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindMateriel();
		}

		/// <summary>
		/// A found instruction shows its dates and copies its id into txtIId, which Button2_Click
		/// stamps on every saved line. Any other case clears all three fields. The grid is rebound
		/// in every case.
		/// </summary>
		private void BindMateriel()
		{
			string id=this.ddlInstruction.SelectedItem.Value ;
			if(id!="")
			{
				Instruction ins=new Instruction();
				ins.Id=id;
				ins.Retrieve();
				if(ins.IsPersistent)
				{
					this.lblFromDate.Text=ins.FromDate.ToShortDateString();
					this.lblEndDate.Text=ins.EndDate.ToShortDateString();
					this.txtIId.Text=id;
				}
				else
				{
					this.lblEndDate.Text="";
					this.lblFromDate.Text="";
					txtIId.Text="";	
				}						
			}
			else
			{
				this.lblEndDate.Text="";
				this.lblFromDate.Text="";
				txtIId.Text="";	
			}
			//选择*号表示不按领料指令单查询物料信息
			if(id=="")
			{
				id="*";
			}
			DataTable dt=InstructionSystem.AllInstructionDet(id);
			Common.ReSet(gridOrderLine,dt.DefaultView);
			gridOrderLine.DataSource=dt;
			gridOrderLine.DataBind();				
		}

		/// <summary>
		/// Runs for data rows only. The row's maximum return quantity is cells 3 plus 4: for
		/// example 5 and 2.5 give 7.5. That value becomes the range validator's maximum and is
		/// appended to its message.
		/// </summary>
		private void gridOrderLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
			if(e.Item.ItemType==ListItemType.AlternatingItem ||e.Item.ItemType ==ListItemType.Item )
			{
				// The raw material id must be read here, because the last line of this block
				// overwrites cell 0 with the material code.
				string matid=e.Item.Cells[0].Text.Trim();
                double maxquan=double.Parse(e.Item.Cells[3].Text)+ double.Parse(e.Item.Cells[4].Text);
				RangeValidator rv=(RangeValidator)e.Item.FindControl("RangeNums");
				rv.MaximumValue=maxquan.ToString();
				rv.ErrorMessage=rv.ErrorMessage+maxquan.ToString();


				e.Item.Cells[6].Text=Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(matid));//物料库位
				e.Item.Cells[2].Text=UnitSystem.GetUnitCode(e.Item.Cells[2].Text.Trim());
				e.Item.Cells[0].Text=MaterielSystem.GetMaterielCode(matid);//编码


			}

		}

		/// <summary>
		/// Leaves early when any range validator fails. Each row is matched to its instruction
		/// detail through DataKeys[i] and reloaded. A line is saved only when the row has a
		/// quantity and the detail still exists. The grid row index becomes the line number.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			if(!this.Page.IsValid)
			{
				return;
			}
			//分析每条指令单明细,把要退料的保存到退领单明细
			bool flag=false;
			string rtid=this.txtRTId.Text.Trim();
			for(int i=0;i<this.gridOrderLine.Items.Count ;i++)
			{
				string insdetid=this.gridOrderLine.DataKeys[i].ToString() ;
				InstructionLineDet insd=new InstructionLineDet();
				insd.Id=insdetid;
				insd.Retrieve();
				string qua=((TextBox)gridOrderLine.Items[i].FindControl("txtNums")).Text.Trim();
				if(qua!="" && insd.IsPersistent)
				{
					ReturnTicketLine rtLine=new ReturnTicketLine();
					rtLine.Id=LoginSystem.GetTableId("ReturnTicketLine").ToString();
					rtLine.Line=i;
					rtLine.MaterielId=insd.MaterielId;
					rtLine.Quantity=insd.Quantity ;
					rtLine.ReturnTicketQuantity=double.Parse(qua);
					rtLine.UnitId=insd.UnitId;
					rtLine.StructionId=this.txtIId.Text.Trim();
					rtLine.InstructionLineDetId=insdetid;
					rtLine.ReturnTicketId=rtid;
					
					rtLine.Save();
					flag=true;
				}
			}
			// If at least one line was saved, Button2 is swapped for the continue and receive
			// buttons, and the back button is relabelled.
			if(flag)
			{
				this.lblMessage.Text="成功：填写退料单成功";
				lblMessage.Visible=true;
				this.Button2.Visible=false;
				this.btnContinue.Visible=true;
				this.btnOTOut.Visible=true;
				this.btnGoBack.Text =" 完成 ";
			}
			else
			{
				this.lblMessage.Text="提示：请输入需退料的数量";
				lblMessage.Visible=true;
			}
		}

		/// <summary>
		/// Selecting the first entry and rebinding clears the dates, txtIId and the grid, ready for
		/// another instruction on the same ticket.
		/// </summary>
		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			this.ddlInstruction.SelectedIndex=0;
			BindMateriel();

			this.btnContinue.Visible=false;
			this.Button2.Visible=true;
		}

		/// <summary>
		/// Deleting a ticket that has no lines means that abandoning the page right after creating
		/// a ticket leaves no empty ticket behind.
		/// </summary>
		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			string rtid=this.txtRTId.Text.Trim();
            DataTable rtLineDT=InventorySystem.AllReturnTicketLine(rtid);
            if(rtLineDT.Rows.Count<=0)
            {
                //如果此退领单里没有退领数据,删除此退领单
                ReturnTicket rt=new ReturnTicket();
                rt.Id=rtid;
                rt.Delete();
            }

			Response.Redirect("ReturnTicketWeb.aspx",true);
		}

		private void btnOTOut_Click(object sender, System.EventArgs e)
		{
			// The query key here is "id" while ReturnTicketIn reads "ID". ASP.NET query string
			// lookups ignore case, so both refer to the same key.
			Response.Redirect("ReturnTicketIn.aspx?id="+this.txtRTId.Text.Trim(),true);
		}

	}
}
