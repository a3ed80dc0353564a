/*
 * Second step of entering an over-take record. It receives the header id in the OTID query string,
 * keeps it in txtOTId, and shows the header through the OverTake_C control. Instructions for the
 * header's line and customer fill ddlInstruction, and choosing one loads its detail rows into
 * gridOrderLine, where each row has a txtNums box. Button2 saves an OverTakeLine for each row with
 * a typed quantity; btnContinue then lets the user pick another instruction for the same header,
 * and btnOTOut moves on to MaterielOTOut.aspx. Leaving through btnGoBack deletes the header when
 * it has no lines.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	public class OverTakeAdd2 : BasePage
	{
	

		#region webcontrols to do
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DataGrid gridOrderLine;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.DropDownList ddlInstruction;
		protected System.Web.UI.WebControls.TextBox txtOTId;
		protected System.Web.UI.WebControls.Label lblFromDate;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.TextBox txtIId;
		protected System.Web.UI.WebControls.Button btnOTOut;
		protected Evmero.Syvitor.Web.Controls.OverTake_C OverTake_C1;
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			//权限设定
			Principal p=CurrentUser();
			CheckPermissionPage(p.Id,"","205");
			lblMessage.Visible=false;
			if(!Page.IsPostBack)
			{
				string id="";
				// Without OTID the id stays empty, and InitPage then works with an empty header
				// id.
				if(Request.QueryString["OTID"]!=null)
				{
					id=Request.QueryString["OTID"];
				}
				
				// txtOTId holds the header id across postbacks; every later handler reads it from
				// here instead of the query string.
				this.txtOTId.Text=id;
				this.InitPage();

			}

		}
		private void InitPage()
		{
			this.OverTake_C1.TID=this.txtOTId.Text.Trim();
			this.OverTake_C1.Bind();

			OverTake overTake =new OverTake();
			overTake.Id=this.txtOTId.Text.Trim();
			overTake.Retrieve();
			// Instructions are loaded only when the header was found; otherwise ddlInstruction is
			// left unbound.
			if(overTake.IsPersistent)
			{
				DataTable dt=InstructionSystem.GetInstrForOT(overTake.LineId,overTake.CustomId);
		    
         
				// The extra item with an empty value is what BindMateriel treats as no instruction
				// selected.
				Common.BindDrop(this.ddlInstruction,dt,"SerialNO","Id","请选择...","");


			}
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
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
			this.BindMateriel();
		}
		/// <summary>
		/// Shows the selected instruction's dates and copies its id to txtIId, which Button2_Click
		/// stores on each line as StructionId. When nothing is selected or the instruction is not
		/// found, the dates and txtIId are cleared.
		/// </summary>
		private void BindMateriel()
		{
			string instrId=this.ddlInstruction.SelectedItem.Value;
			if(instrId!="")
			{
				Instruction instruction=new Instruction();
				instruction.Id=instrId;
				instruction.Retrieve();
				if(instruction.IsPersistent)
				{
					this.lblFromDate.Text=instruction.FromDate.ToShortDateString();
					this.lblEndDate.Text=instruction.EndDate.ToShortDateString();
					this.txtIId.Text=instrId;
				}
				else
				{
					this.lblEndDate.Text="";
					this.lblFromDate.Text="";
					this.txtIId.Text="";
				}
			
			}
			else
			{
				this.lblEndDate.Text="";
				this.lblFromDate.Text="";
				this.txtIId.Text="";
			}

			// An empty selection is sent to AllInstructionDet as "*" rather than as an empty
			// string.
			if(instrId=="")
			{
				instrId="*";
			}


			DataTable dt=InstructionSystem.AllInstructionDet(instrId);

           
			Common.ReSet(gridOrderLine,dt.DefaultView);
			gridOrderLine.DataSource=dt;
			gridOrderLine.DataBind();
		}

		private void gridOrderLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows are rewritten; header and footer rows keep their text.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				//物料Id
				string materialId=e.Item.Cells[0].Text.Trim();

				//替换物料的可用位置
				e.Item.Cells[6].Text=Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(materialId));
				//替换其他的
				e.Item.Cells[2].Text=UnitSystem.GetUnitCode(e.Item.Cells[2].Text.Trim());
				// Cell 0 is replaced last because the locations lookup above needs the raw
				// material id it held.
				e.Item.Cells[0].Text=MaterielSystem.GetMaterielCode(materialId);
			}		
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			//检查是否有填写超领数量
			bool flag=false;
			string overTakeId=this.txtOTId.Text.Trim();
			// Rows are matched to DataKeys by index, so the grid's items and keys must come from
			// the same binding.
			for(int i=0;i<gridOrderLine.Items.Count;i++)
			{
						//获取指令明细ID
						string id=gridOrderLine.DataKeys[i].ToString();

						InstructionLineDet instrLine=new InstructionLineDet();
						instrLine.Id=id;
						instrLine.Retrieve();

						//获取超领数量
						string num=((TextBox)gridOrderLine.Items[i].FindControl("txtNums")).Text.Trim();
						// Rows with an empty box, or whose instruction detail is no longer
						// persistent, are skipped.
						if(num!="" && instrLine.IsPersistent)
						{
							OverTakeLine overtakeline=new OverTakeLine();

							//设置主键
							overtakeline.Id=LoginSystem.GetTableId("OverTakeLine").ToString();

							overtakeline.Flag="N";
							// Line is the row's index in the grid, starting at 0.
							overtakeline.Line=i;
							overtakeline.MaterielId=instrLine.MaterielId;
							overtakeline.OverTakeId=overTakeId;
							overtakeline.OverTakeQuantity=double.Parse(num);
							overtakeline.UnitId=instrLine.UnitId;
							overtakeline.StructionId=this.txtIId.Text.Trim();
							overtakeline.InstructionLineDetId=id;
							overtakeline.InstructionLineDetQuantity=instrLine.Quantity;
							// OverTakePercent is a fraction, not a percentage: 15 requested
							// against a detail quantity of 60 gives 0.25. A zero quantity stores 0
							// instead of dividing.
							if(instrLine.Quantity==0)
							{
								overtakeline.OverTakePercent=0;

							}
							else
							{
								overtakeline.OverTakePercent=double.Parse(num)/instrLine.Quantity;
							}
							
							overtakeline.Save();
                   
							//设置Flag为真
							flag=true;
						}
			
			}

			// flag is true when at least one line was saved; only then does the page switch to the
			// after-save buttons.
			if(flag)
			{
				
				this.lblMessage.Text="成功：申请超领成功";
				this.lblMessage.Visible=true;
				this.Button2.Visible=false;
				this.btnContinue.Visible=true;
				this.btnOTOut.Visible=true;
				btnGoBack.Text=" 完成 ";

			}
			else
			{
				this.lblMessage.Text="提示：请输入需超领的数量";
				this.lblMessage.Visible=true;
			}
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
			// Resetting to index 0 and rebinding clears the dates and txtIId and reloads the grid
			// for an empty choice, so the next batch starts fresh under the same header.
			this.ddlInstruction.SelectedIndex=0;
			this.BindMateriel();
			this.btnContinue.Visible=false;
			this.Button2.Visible=true;
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			//检查是否有超领明细，如果没有则删除超领单
			string overTakeId=this.txtOTId.Text.Trim();
			// A header left without any lines, for example when nothing was saved through Button2,
			// is deleted here so no empty over-take remains.
			DataTable dt=InventorySystem.AllOverTakeLines(overTakeId);
			if(dt.Rows.Count<=0)
			{
				OverTake overTake=new OverTake();
				overTake.Id=overTakeId;
				overTake.Delete();
			}

			Response.Redirect("MaterielOTWeb.aspx",true);
		}

		private void btnOTOut_Click(object sender, System.EventArgs e)
		{
			// MaterielOTOut.aspx receives the header id in its id parameter.
			Response.Redirect("MaterielOTOut.aspx?id="+txtOTId.Text.Trim(),true);
		}
	}
}
