/*
 * An ASP.NET page for changing the quantity of one instruction line. On first load it takes the
 * IID and ILID query values into ViewState, binds the instruction header control and fills the
 * line's fields and detail grid. On postback, Button2 rewrites the line quantity, recomputes its
 * costs and shifts the parent order's completed quantity by the same difference.
 */
using System;
using System.ComponentModel;
using System.Data;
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
	/// InstructionMod2 的摘要说明。
	/// </summary>
	public class InstructionMod2 : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtOrderId;
		protected System.Web.UI.WebControls.TextBox txtOrderHeadId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DataGrid gridOrderLine;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
		protected System.Web.UI.WebControls.TextBox txtOrderCode;
		protected Controls.Instruction_C Instruction_C1;

		/// <summary>
		/// The permission check runs on every request, including postbacks. Later handlers read the
		/// IDs back from ViewState rather than the query string.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Principal p = CurrentUser();
			CheckPermissionPage (p.Id, "" ,"202");
			lblMessage.Visible = false;


			if (!Page.IsPostBack)
			{
				String iid="";
				String ilid="";
				if (Request.QueryString ["IID"] != null)
				{
					iid = Request.QueryString ["IID"];
				}
				if (Request.QueryString ["ILID"] != null)
				{
					ilid = Request.QueryString ["ILID"];

				}
				// A missing query value is stored as an empty string, so the ToString calls in
				// later handlers do not meet null.
				ViewState["IID"] = iid;
				ViewState["ILID"] = ilid;
				InitPage ();

		
			}
		}

		private void InitPage()
		{
			Instruction_C1.OrderHeadId = ViewState["IID"].ToString ();
			Instruction_C1.Bind ();
			InitIL ();

		}
		/// <summary>
		/// The text boxes are filled only when the line exists. The detail grid is bound either
		/// way, keyed by whatever txtOrderId holds.
		/// </summary>
		private void InitIL()
		{
			String id = ViewState["ILID"].ToString ();
			InstructionLine il = new InstructionLine ();
			il.Id = id;
			il.Retrieve ();
			if (il.IsPersistent)
			{

                txtOrderId.Text = il.Id;
				txtOrderCode.Text = il.BOMCode;
				txtQuantity.Text = il.Quantity.ToString ();
			}

			BindBOMLine ();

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
			this.gridOrderLine.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.gridOrderLine_ItemDataBound);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindBOMLine()
		{
			String ilId=txtOrderId.Text.Trim ();
			DataTable dt = InstructionSystem.AllInstructionDetByIL (ilId);
			Common.ReSet (gridOrderLine,dt.DefaultView);
			gridOrderLine.DataSource = dt;
			gridOrderLine.DataBind ();

		}

		/// <summary>
		/// An empty IID skips the update entirely, and no message is shown.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			// 修改字表
			String id = ViewState["IID"].ToString ();
			if (id != "")
			{
                // The change is refused if any detail row's fifth cell is not "0". Such a row
                // means material has already been drawn for the instruction.
                for(int i=0;i<gridOrderLine.Items.Count;i++)
                {
                    if(gridOrderLine.Items[i].Cells[4].Text.Trim()!="0")
                    {
                        lblMessage.Text ="失败：此指令已经领料生产,无法修改指令数量";
                        lblMessage.Visible = true;
                        return ;
                    }
                }
				InstructionLine il = new InstructionLine ();
				il.Id = ViewState["ILID"].ToString (); 
				il.Retrieve ();

				//取指令主表中的单价
				Order o = new Order ();
				o.Id = il.OrderId;
				o.Retrieve ();
				
				// The order is adjusted by the difference, not the new total. For example,
				// changing 10 to 12 adds 2 to CompleteQuantity. This must happen before
				// il.Quantity is overwritten.
				o.CompleteQuantity += int.Parse (txtQuantity.Text.Trim ()) - il.Quantity;
				il.Quantity = int.Parse (txtQuantity.Text.Trim ());
                // Costs are the new quantity times the order's unit rates. For example, 12 × 3.5
                // gives 42.
                il.JGCost = il.Quantity * o.UnitJGCost;
                il.JGPrice = il.Quantity * o.UnitJGPrice;
				try
				{
					// The line is updated before the order is saved. An exception from either
					// shows the failure message.
					InstructionSystem.UpdateILQuantity (il);
					o.Save ();
				}
				catch 
				{
					lblMessage.Text ="失败：修改指令遇到错误";
					lblMessage.Visible = true;						
					return;
				}
				lblMessage.Text ="成功：修改指令成功";
				lblMessage.Visible = true;
				// Hiding the button after success stops the same change from being submitted
				// again.
				Button2.Visible = false;
			}
		}

		/// <summary>
		/// Only data rows are rewritten, so header and footer rows keep their text. Cell 0 goes
		/// from a materiel ID to its code, and cell 2 from a unit value to its unit code.
		/// </summary>
		private void gridOrderLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{	
				String materielId = e.Item.Cells [0].Text.Trim ();
				e.Item.Cells[0].Text = MaterielSystem.GetMaterielCode(materielId);
				e.Item.Cells [2].Text = UnitSystem.GetUnitCode (e.Item.Cells [2].Text.Trim ());

			}
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("InstructionWeb.aspx");
			Response.End();

		}
	}
}
