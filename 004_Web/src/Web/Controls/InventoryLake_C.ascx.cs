/*
 * Shows one material's stock and shortage details. A page sets MId, then Bind loads the material,
 * fills the header labels and binds two grids: grid with shortage rows and Datagrid1 with
 * instruction details. Each grid's ItemDataBound handler computes a per-row amount and adds it to
 * the shared lackTotal. Because grid is bound before Datagrid1, the Datagrid1 footer subtracts the
 * rows of both grids from the stock shown in lblQuantity.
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
	///		InventoryLake_C 的摘要说明。
	/// </summary>
	public abstract class InventoryLake_C : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblCatalog;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.DataGrid Datagrid1;

		/// <summary>
		/// 缺料总量
		/// </summary>
		double lackTotal=0;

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
			this.Datagrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.Datagrid1_ItemDataBound);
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
			string cid = ViewState["ID"].ToString();
			if (cid != "")
			{
				Materiel my = new Materiel();
				my.Id = cid;
				my.Retrieve();
				if (my.IsPersistent)
				{
					lblCode.Text = HttpUtility.HtmlEncode(my.Code);
					// This label is set before the grids are bound because the Datagrid1 footer
					// parses its text back into a number.
					lblQuantity.Text = InventorySystem.GetInventorys(my.Id).ToString();
					lblUnit.Text = UnitSystem.GetUnitCode(my.Unit) ;
					lblCatalog.Text = MaterielSystem.GetMaterielCatName(my.CatalogId ) ;
					lblDescription.Text = HttpUtility.HtmlEncode(my.Description);
					lblLocation.Text = Common.GetHtmlCode(MaterielSystem.GetMaterielLocations(my.Id)) ;
					DataTable dt = InventorySystem.GetLackMateriel(my.Id);
					Common.ReSet(grid,dt.DefaultView);
					grid.DataSource = dt;
					grid.DataBind();

					DataTable dtInsDet  = InstructionSystem.GetInsDetByMateriel(my.Id);
					Common.ReSet(Datagrid1,dtInsDet.DefaultView);
					Datagrid1.DataSource= dtInsDet;
					Datagrid1.DataBind();
				}
			}
		}

		/// <summary>
		/// Key of the material, stored in ViewState under "ID"; it must be set before Bind.
		/// </summary>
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


		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType ==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem ) //项或交替项
			{
				// The row amount is (cell 5 minus cell 6) times cell 7 and is written into cell 4,
				// so 10, 4 and 2 give 12. Any cell whose text is not a number makes double.Parse
				// throw.
				double lackQuantity =double.Parse(e.Item.Cells[5].Text.Trim()) - double.Parse(e.Item.Cells[6].Text.Trim());
				lackQuantity*=double.Parse(e.Item.Cells[7].Text.Trim());
				lackTotal+=lackQuantity;
				e.Item.Cells[4].Text  =lackQuantity.ToString();
			}
		}

		private void Datagrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType ==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem ) //项或交替项
			{
				// Here the amount is cell 3 minus cell 5 with no multiplier, so 8 and 3 give 5.
				double lackQuantity =double.Parse(e.Item.Cells[3].Text.Trim()) - double.Parse(e.Item.Cells[5].Text.Trim());
				lackTotal+=lackQuantity;
				e.Item.Cells[4].Text  =lackQuantity.ToString();
			}
			else if (e.Item.ItemType==ListItemType.Footer) //脚注
			{
				e.Item.Cells[3].Text ="缺料量：";
				// The footer value is stock minus every row amount from both grids, so stock 100
				// with row totals 12 and 5 gives 83.
				e.Item.Cells[4].Text=(double.Parse(lblQuantity.Text.Trim())-lackTotal).ToString();
			}
		}
	}
}
