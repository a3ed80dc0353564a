/*
 * Shows one InstructionLine and its detail rows. MId keeps the line id in ViewState under "ID".
 * Bind retrieves the line, fills its labels with values and looked-up codes, and binds the detail
 * rows from InstructionSystem to the grid. grid_ItemDataBound then rewrites each data row,
 * numbering it and replacing ids at fixed column positions, so those positions must match the
 * grid's column layout.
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
	///		InstructionLineDetail_C 的摘要说明。
	/// </summary>
	public abstract class InstructionLineDetail_C : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.Label lblPriceAll;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblCostAll;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblOrderHead;
		protected System.Web.UI.WebControls.DataGrid grid;
	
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
			// MId must be set before Bind, since a missing ViewState key gives null and ToString
			// throws. An empty id does nothing.
			string cid = ViewState["ID"].ToString();
			if (cid != "")
			{
				InstructionLine my = new InstructionLine();
				my.Id = cid;
				my.Retrieve();
				if (my.IsPersistent)
				{
					// Only BOMCode is HTML-encoded. Unit and order head show codes looked up from
					// their ids, and quantity, cost and price are plain ToString output.
					lblCode.Text = HttpUtility.HtmlEncode(my.BOMCode);
					lblQuantity.Text = my.Quantity.ToString() ;
					lblUnit.Text = UnitSystem.GetUnitCode(my.UnitId ) ;
					lblCostAll.Text = my.JGCost.ToString() ;
					lblPriceAll.Text = my.JGPrice.ToString() ;
					lblOrderHead.Text = OrderTicketSystem.GetOrderCode(my.OrderHeadId);

					// The detail table is passed to Common.ReSet through its default view and then
					// bound directly.
					DataTable dt = InstructionSystem.GetAllInstructionLineDet(my.Id);
					Common.ReSet(grid,dt.DefaultView);
					grid.DataSource = dt;
					grid.DataBind();
				}
			}
		}

		public string MId 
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
		/// Skips non-data rows. Column 0 gets a 1-based number from ItemIndex, so the first data
		/// row shows "1" and the third shows "3". Columns 1, 3 and 4 turn trimmed ids into the
		/// materiel code, unit code and materiel category name. Column 5 passes through
		/// Common.GetLeftString with a limit of 20.
		/// </summary>
		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType ==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem ) //项或交替项
			{
				e.Item.Cells[0].Text =(e.Item.ItemIndex+1).ToString();
				e.Item.Cells[1].Text = MaterielSystem.GetMaterielCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[3].Text = UnitSystem.GetUnitCode(e.Item.Cells[3].Text.Trim());
				e.Item.Cells[4].Text = MaterielSystem.GetMaterielCatName(e.Item.Cells[4].Text.Trim());
				e.Item.Cells[5].Text = Common.GetLeftString(e.Item.Cells[5].Text.Trim(),20);
			}
		}
	}
}
