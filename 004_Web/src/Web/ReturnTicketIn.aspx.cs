/*
 * Receives the lines of one return ticket into inventory. The ticket id is read from the query
 * string and held in ViewState. The grid lists the ticket's lines, with each quantity box
 * prefilled and capped by a range validator. On submit, every non-empty quantity is added to a
 * single ReturnTicketTransaction, and the transaction is processed once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Web;
using System.Web.Security;	
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.Web
{
	public class ReturnTicketIn : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnIn;
		protected System.Web.UI.WebControls.Button btnGoBack;
	
		protected Evmero.Syvitor.Web.Controls.ReturnTicket_C ReturnTicket_C1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal p=CurrentUser();
			CheckPermissionPage(p.Id,"","208");

			this.lblMessage.Visible=false;
			// Asks for confirmation first. If the user confirms, client-side validation runs when
			// it is present; if the user cancels, returning false stops the postback.
			this.btnIn.Attributes.Add("onClick","if(confirm('请检查一下[入库数量]是否正确？')){if(typeof(Page_ClientValidate)== 'function'){Page_ClientValidate();}}else{return false;}");

			if(!Page.IsPostBack)
			{
				string id="";
				if(Request.QueryString["ID"]!=null)
				{
					id=Request.QueryString["ID"];
				}
				// ViewState carries the id across postbacks for InitPage and btnIn_Click. A
				// missing ID is stored as an empty string.
				this.ViewState["ID"]=id;

				InitPage();
			}
		}

		private void InitPage()
		{
			ReturnTicket_C1.RID=this.ViewState["ID"].ToString();
			ReturnTicket_C1.Bind();

			DataTable dt=InventorySystem.AllReturnTicketLine(this.ViewState["ID"].ToString());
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
			this.grid.SelectedIndexChanged += new System.EventHandler(this.grid_SelectedIndexChanged);
			this.btnIn.Click += new System.EventHandler(this.btnIn_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Cell 4 is parsed and reformatted, so "3.50" becomes "3.5". That value is both the
		/// validator's maximum and the default quantity, so a row left untouched submits its full
		/// amount. The raw ids are read before their cells are replaced with codes.
		/// </summary>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		
			if(e.Item.ItemType==ListItemType.AlternatingItem ||e.Item.ItemType ==ListItemType.Item )
			{
                string required=double.Parse(e.Item.Cells[4].Text).ToString();
				RangeValidator rv=(RangeValidator)e.Item.FindControl("RangeInNums");
				rv.MaximumValue=required;
				rv.ErrorMessage=rv.ErrorMessage+required;

				TextBox txt=(TextBox)e.Item.FindControl("txtInNums");
                txt.Text=required;
                                
				string matid=e.Item.Cells[0].Text.Trim();
				e.Item.Cells[6].Text=Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(matid));//物料库位
				e.Item.Cells[0].Text=MaterielSystem.GetMaterielCode(matid);//编码
				e.Item.Cells[1].Text=UnitSystem.GetUnitCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[2].Text=InstructionSystem.GetInstructionCode(e.Item.Cells[2].Text.Trim());

			}

		}

		/// <summary>
		/// Lines are keyed by the grid's DataKeys. Any exception from Process shows the failure
		/// message and returns early, so btnIn stays visible for another try; on success it is
		/// hidden.
		/// </summary>
		private void btnIn_Click(object sender, System.EventArgs e)
		{
			if(!this.Page.IsValid)
			{
				return;
			}
			ReturnTicketTransaction rtt=new ReturnTicketTransaction(this.ViewState["ID"].ToString(),CurrentUser().Id);
			for(int i=0;i<this.grid.Items.Count ;i++)
			{
				string qua=((TextBox)grid.Items[i].FindControl("txtInNums")).Text.Trim();
				if(qua!="")
				{
					rtt.AddLines(grid.DataKeys[i].ToString(),double.Parse(qua));
				}
			}
			try
			{
				rtt.Process();
			}
			catch
			{
				this.lblMessage.Text="失败：入库过程中遇到错误";
				lblMessage.Visible=true;
				return;
			}
			this.lblMessage.Text="成功：入库操作成功";
			lblMessage.Visible=true;
			this.btnIn.Visible=false;
		}

		private void grid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			// Response.End stops the rest of the page from running after the redirect is queued.
			Response.Redirect("ReturnTicketWeb.aspx");
			Response.End();
		}
	}
}
