/*
 * Lists the material lines of one instruction, whose ID comes from the query string, and issues
 * them from stock. On the first request Page_Load stores the ID in ViewState and InitPage binds
 * both the instruction header control and the detail grid. During binding, grid_ItemDataBound
 * fills each row's quantity box, capping it at current stock. On submit, btnIn_Click reads those
 * boxes back by row index and sends one MaterielOutTransaction for the whole grid.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Data;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessFacade;
	public class MaterielSTOut : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnIn;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label Label1;
		protected Evmero.Syvitor.Web.Controls.Instruction_C Instruction_C1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal principal=CurrentUser();
			CheckPermissionPage(principal.Id,"","204");

			lblMessage.Visible = false;
			// When the user cancels the confirm dialog, the handler returns false and no postback
			// happens. When they confirm, client validation runs only if the validator script
			// defined Page_ClientValidate.
			btnIn.Attributes.Add("onClick","if(confirm('请检查一下[领料数量]是否正确？')){if(typeof(Page_ClientValidate)== 'function'){Page_ClientValidate();}}else{return false;}");
			if(!Page.IsPostBack)
			{
				string strId="";
				if (Request.QueryString["ID"] != null)
				{
					strId=Request.QueryString["ID"];
				}
				// A missing query-string ID is stored as an empty string, not null, so the later
				// ViewState["ID"].ToString() calls on postback do not meet a null.
				this.ViewState["ID"]=strId;
				InitPage();
			}
		}

		private void InitPage()
		{
			Instruction_C1.OrderHeadId=this.ViewState["ID"].ToString();
			Instruction_C1.Bind();
			
			// The same ID keys both the header control and this detail query.
			DataTable dt=InstructionSystem.AllInstructionDet(this.ViewState["ID"].ToString());
			//如果在分页时没有数据，则让数据回到第一页上
			Common.ReSet(grid,dt.DefaultView);
			grid.DataSource=dt;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.btnIn.Click += new System.EventHandler(this.btnIn_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				//在行绑定数据后，计算领料数量
				double count=double.Parse(e.Item.Cells[2].Text)-double.Parse(e.Item.Cells[3].Text);
				
				// The validator is capped only when stock is short. Otherwise it keeps the maximum
				// it was declared with.
				RangeValidator rv=(RangeValidator)e.Item.FindControl("RangeInNums");
				//通过物料找到物料代码
				string strId=e.Item.Cells[0].Text.Trim();
				double InventoryCount=InventorySystem.GetInventorys(strId);
				//如果[领料数量]大于[库存数量]，则显示[库存数量]，并打红[未物料]。
				if(count>InventoryCount)
				{
					e.Item.ForeColor=System.Drawing.Color.Red;
					rv.MaximumValue=InventoryCount.ToString();
					// The stock figure is appended to the declared message, so the error shows the
					// actual limit.
					rv.ErrorMessage+=InventoryCount.ToString();
					((TextBox)e.Item.FindControl("txtInNums")).Text=InventoryCount.ToString();
				}
				else
				{
					((TextBox)e.Item.FindControl("txtInNums")).Text=count.ToString();
				}
				// Cells 4 and 6 are filled from the material ID read out of cell 0. Cell 0 is
				// overwritten with the code only afterwards, so this order must hold.
				e.Item.Cells[4].Text=InventorySystem.GetInventorys(strId).ToString();//库存数量
				e.Item.Cells[6].Text=Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(strId));//货位
				e.Item.Cells[0].Text=MaterielSystem.GetMaterielCode(strId);
			}

		}

		#region 装入记录

		private void btnIn_Click(object sender, System.EventArgs e)
		{
			// The transaction carries the instruction ID and the current user, and lines are added
			// to it before Process is called.
			MaterielOutTransaction trans = new MaterielOutTransaction(this.ViewState["ID"].ToString(),CurrentUser().Id);
			// Row i of the grid pairs with DataKeys[i], so only the rows on the current page are
			// submitted.
			for (int i=0; i<grid.Items.Count; i++)
			{	
				string quantity=((TextBox)grid.Items[i].FindControl("txtInNums")).Text.Trim();
				// A blank box adds no line for that row.
				if (quantity != "")
				{
					//参数一:主健 参数二:领料数量
					trans.AddLines(grid.DataKeys[i].ToString(),double.Parse(quantity));
				}
			}
			//如果处理过程中遇到错误，则以一种优雅的方式来处理。
			try
			{
				// If Process throws for any reason, the failure message is shown and the button
				// stays visible. Only after success is the button hidden, so the same lines cannot
				// be submitted again from this page.
				trans.Process();
			}
			catch
			{
				lblMessage.Text="失败：领料过程中遇到错误";
				lblMessage.Visible=true;
				return;
			}
			lblMessage.Text="成功：生产领料操作成功";
			lblMessage.Visible=true;
			btnIn.Visible=false;
		}
		#endregion

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			// Response.End stops the rest of the page from running after the redirect.
			Response.Redirect("MaterielSTWeb.aspx");
			Response.End();		
		}
	}
}
