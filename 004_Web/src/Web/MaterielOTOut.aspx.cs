/*
 * Lists the lines of the ticket whose id arrives in the ID query string, showing the header
 * through the OverTake_C control and the lines in a grid from AllOverTakeLines. For each row,
 * grid_ItemDataBound fills the quantity box with the smaller of the remaining quantity and the
 * current stock, and caps its RangeValidator at that value. btnIn_Click gathers the non-empty,
 * nonzero quantities into a MaterielOverTakeTransaction for the ticket id and the current user,
 * then processes it.
 */
using System;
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
using System.Data.SqlClient;
using PersistenceLayer;
using Evmero.Syvitor.Web.Controls;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// MaterielOTOut 的摘要说明。
	/// </summary>
	public class MaterielOTOut : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Button btnIn;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected Evmero.Syvitor.Web.Controls.OverTake_C OverTake_C1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal p = CurrentUser();
			CheckPermissionPage(p.Id,"","207"); 
			this.lblMessage.Visible=false;		
			// Asks for confirmation before submitting. If the user confirms, client validation
			// runs when it exists; if the user cancels, returning false stops the postback.
			this.btnIn.Attributes.Add("onClick","if(confirm('请检查一下[领料数量]是否正确？')){if(typeof(Page_ClientValidate)== 'function'){Page_ClientValidate();}}else{return false;}");						
			if(!this.Page.IsPostBack)
			{										
				string id="";
				if(Request.QueryString["ID"]!=null)
				{
					id=Request.QueryString["ID"];						
				}
				// Kept in ViewState so that postbacks use the same ticket id; without the query
				// string the id is empty.
				this.ViewState["ID"]=id;
				InitPage();
			}	
		}

		private void InitPage()
		{
			OverTake_C1.TID=this.ViewState["ID"].ToString();
			OverTake_C1.Bind();
			DataTable dt=InventorySystem.AllOverTakeLines(this.ViewState["ID"].ToString());
			Common.ReSet(this.grid,dt.DefaultView);		
			this.grid.DataSource=dt;
			this.grid.DataBind();
			// With no lines there is nothing to issue, so the issue button is hidden.
			if(dt.Rows.Count<=0)
			{
				this.btnIn.Visible=false;
			}
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType ==ListItemType.Item   || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// remaining is column 3 minus column 5. Example: 10 and 4 give 6. With 5 in stock,
				// the row turns red and the box and its limit become 5; with 8 in stock, they
				// become 6.
				double remaining=double.Parse(e.Item.Cells[3].Text)-double.Parse(e.Item.Cells[5].Text.Trim());
				RangeValidator rv=(RangeValidator)e.Item.FindControl("RangeInNums");
				string mid=e.Item.Cells[0].Text.Trim();
				double outnums=InventorySystem.GetInventorys(mid);
				if(remaining>outnums)
				{					
					e.Item.ForeColor=Color.Red;
					rv.MaximumValue=outnums.ToString();
					rv.ErrorMessage+=outnums.ToString();
					((TextBox)e.Item.FindControl("txtInNums")).Text=outnums.ToString();

				}	
				else
				{
					rv.MaximumValue=remaining.ToString();
					rv.ErrorMessage+=remaining.ToString();
					((TextBox)e.Item.FindControl("txtInNums")).Text=remaining.ToString();
				}
				// The id lookups read the raw cells, so mid is taken from column 0 before it is
				// replaced by the code.
				e.Item.Cells[6].Text=InventorySystem.GetInventorys(mid).ToString();
				e.Item.Cells[8].Text=Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(mid));
				e.Item.Cells[1].Text=UnitSystem.GetUnitCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[2].Text=InstructionSystem.GetInstructionCode(e.Item.Cells[2].Text.Trim());				
				e.Item.Cells[0].Text=MaterielSystem.GetMaterielCode(mid);					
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
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.btnIn.Click += new System.EventHandler(this.btnIn_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnIn_Click(object sender, System.EventArgs e)
		{
			if(!this.Page.IsValid)
			{
				return;
			}
			MaterielOverTakeTransaction iMT=new MaterielOverTakeTransaction(this.ViewState["ID"].ToString(),CurrentUser().Id);						
			for(int i=0;i<grid.Items.Count;i++)
			{				
				string innums=((TextBox)grid.Items[i].FindControl("txtInNums")).Text.Trim();
				// Blank and "0" entries are skipped. DataKeys[i] gives the line key of grid row i.
				if(innums!="" && innums!="0")
				{						
					iMT.AddLines(grid.DataKeys[i].ToString(),double.Parse(innums));
				}
			}
			try
			{
				iMT.Process();
			}
			catch
			{
				this.lblMessage.Text="失败：领料过程中遇到错误";
				this.lblMessage.Visible=true;
				return;
			}
			this.lblMessage.Text="成功：超领料操作成功";
			this.lblMessage.Visible=true;
			this.btnIn.Visible=false;
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			this.Response.Redirect("MaterielOTWeb.aspx");
			this.Response.End();	
		}

	}
}
