/*
 * Shows one receive ticket with its lines still open for stock-in, prefills each line's quantity
 * input with the amount that remains, and posts the entered quantities as one
 * MaterielInTransaction. The ticket id comes from the ID query string on first load and is kept in
 * ViewState, where InitPage and btnIn_Click both read it. After a successful stock-in the In
 * button is hidden; a failure only shows a message.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using PersistenceLayer;	
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;

	/// <summary>
	///		MaterielRTIn 的摘要说明。
	/// </summary>
	public class MaterielRTIn : BasePage
	{		
		protected System.Web.UI.WebControls.Label  lblTitle;		
		protected System.Web.UI.WebControls.DataGrid grid;				
		protected System.Web.UI.WebControls.Label  lblMessage;
		protected System.Web.UI.WebControls.ValidationSummary  ErrorSummary;
		protected System.Web.UI.WebControls.Button  btnIn;
		protected System.Web.UI.WebControls.Button  btnGoBack;
		protected Evmero.Syvitor.Web.Controls.ReceiveTicket_C ReceiveTicket_C1;		
		protected DataTable dtLocation;

		private void Page_Load(object sender, System.EventArgs e)
		{			
			// 在此处放置用户代码以初始化页面			
			Principal principal=CurrentUser();
			CheckPermissionPage(principal.Id,"","203"); 					
			lblMessage.Visible=false;					
			// If the user confirms, client validation runs when Page_ClientValidate exists;
			// cancelling returns false and suppresses the postback.
			btnIn.Attributes.Add("onClick","if(confirm('请检查一下[入库数量]是否正确？')){if(typeof(Page_ClientValidate)== 'function'){Page_ClientValidate();}}else{return false;}");
			if(!Page.IsPostBack)
			{
				string id="";
				if(Request.QueryString["ID"]!=null)
					id=Request.QueryString["ID"];
				// Kept in ViewState so postbacks still know the ticket; a missing query parameter
				// stores an empty string rather than null, so later ToString calls don't fail.
				ViewState["ID"]=id;
				
				InitPage();
			}					
		}

		private void InitPage()
		{
			//初始化收货单信息
			ReceiveTicket_C1.RTID=ViewState["ID"].ToString();
			ReceiveTicket_C1.Bind();

			// 取出所有可供入库的物料
			DataTable dtLines=InventorySystem.AllMaterielRTLine(ViewState["ID"].ToString());																		

			Common.ReSet (grid , dtLines.DefaultView);
			grid.DataSource=dtLines ; 
			grid.DataBind() ;						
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
		///		设计器支持所需的方法 - 不要使用代码编辑器 
		///		修改此方法的内容。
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

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// Prefills the remaining quantity as cell 2 minus cell 3, so 100 and 40 give 60;
				// both cells must hold numbers or Double.Parse throws.
				string yetInNums=(Double.Parse((e.Item.Cells[2].Text) )- Double.Parse(e.Item.Cells[3].Text)).ToString();
				((TextBox)e.Item.FindControl("txtInNums")).Text=yetInNums;			

				// mid is read before cell 0 is overwritten with the materiel code, because the
				// location lookup needs the raw value.
				string mid=e.Item.Cells[0].Text.Trim();
				//绑定存放位置
				e.Item.Cells[5].Text=Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(mid));		
					
				//名称和规格对应
				e.Item.Cells[0].Text=MaterielSystem.GetMaterielCode(mid);
			}		
		}

		private void btnIn_Click(object sender, System.EventArgs e)
		{
			// 入库操作
			MaterielInTransaction mit=new MaterielInTransaction(ViewState["ID"].ToString(),CurrentUser().Id);                                                                      			
			for(int i=0;i<grid.Items.Count;i++)
			{
				string InNum=((TextBox)grid.Items[i].FindControl("txtInNums")).Text.Trim();
				// Rows left blank are skipped; each other row adds its DataKeys entry, the parsed
				// quantity and the unit cost from cell 1, and a non-numeric entry throws here,
				// before Process runs.
				if(InNum!="")
				{
					string unitCost=grid.Items[i].Cells[1].Text.Trim();
					mit.AddLines(grid.DataKeys[i].ToString(),Double.Parse(InNum),Double.Parse(unitCost));
				}
			}
			
			//process
			try
			{
				// Any exception from Process is caught and shown as a failure, and btnIn stays
				// visible for another try.
				mit.Process();
			}
			catch
			{						
				lblMessage.Text="失败：入库过程中遇到错误";
				lblMessage.Visible=true;
				return;
			}

			lblMessage.Text="成功：入库操作成功";
			lblMessage.Visible=true;							
			// Hiding btnIn after success keeps the same quantities from being posted again from
			// this page.
			btnIn.Visible=false;						
		}

		private void grid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("MaterielRTWeb.aspx");
			Response.End() ;
		}		
		
	}
}
