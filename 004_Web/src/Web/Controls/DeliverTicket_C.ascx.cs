/*
 * Shows a DeliverTicket and its lines. DID keeps the ticket id in ViewState under "ID". Bind
 * retrieves the ticket, fills the header labels and then binds the ticket's lines to the grid. As
 * each grid row binds, grid_ItemDataBound swaps raw ids in two columns for codes, so the grid's
 * column order must match the indexes used there.
 */
namespace Evmero.Syvitor.Web.Controls
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	using CustomValidator=System.Web.UI.WebControls.CustomValidator;

	/// <summary>
	///		DeliverTicket_C 的摘要说明。
	/// </summary>
	public abstract class DeliverTicket_C : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblCustomCode;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblDeliverDate;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label lblRemark;
	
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		public void Bind()
		{
			// DID must be set before Bind, or the null ViewState entry throws on ToString. An
			// empty id skips everything.
			string cid = ViewState["ID"].ToString();
			if (cid != "")
			{
				DeliverTicket my = new DeliverTicket();
				my.Id = cid;
				my.Retrieve();
				if (my.IsPersistent)
				{
					lblCode.Text = HttpUtility.HtmlEncode(my.Code) ;
					// The custom and flag labels show values looked up through CustomSystem and
					// ProductSystem, not the stored ids.
					lblCustomCode.Text = CustomSystem.GetCustomCodeName(my.CustomId);
					lblFlag.Text=ProductSystem.GetDeliverTicketFlagName(my.Flag);
					lblInsertDate.Text = my.InsertDate.ToString();
					lblInsertOperater.Text = HttpUtility.HtmlEncode(my.InsertOperater);
					lblRemark.Text= Common.GetHtmlCode(my.Remark);
					// A deliver date is shown only when Flag equals "Y". Any other flag clears the
					// label, so a rebind after the flag changes does not keep an old date.
					if (my.Flag=="Y")
					{
						lblDeliverDate.Text = my.DeliverDate.ToString();
					}
					else
					{
						lblDeliverDate.Text = "";
					}
					// The line table's default view is passed to Common.ReSet before the table
					// itself is bound as the grid's data source.
					DataTable dt = ProductSystem.AllDeliverTicketLine(my.Id);
					Common.ReSet(grid,dt.DefaultView);
					grid.DataSource = dt;
					grid.DataBind();
				}
			}
		}

		public string DID 
		{
			get
			{
				return ViewState["ID"].ToString();
			}
			set
			{
				ViewState["ID"]=value;
			}
		}


		/// <summary>
		/// Runs once per bound row and skips header, footer and pager rows. Column 1 holds an order
		/// id that is trimmed and replaced by GetOrderCode's result. Column 6 holds a unit id that
		/// is replaced by GetUnitCode's result.
		/// </summary>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType ==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem ) //项或交替项
			{
				e.Item.Cells[1].Text = OrderTicketSystem.GetOrderCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[6].Text = UnitSystem.GetUnitCode(e.Item.Cells[6].Text.Trim());
			}
		}
	}
}
