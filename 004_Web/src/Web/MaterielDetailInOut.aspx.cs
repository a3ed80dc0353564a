/*
 * Shows one material's master data and its transaction lines. Page_Load checks the page permission
 * and calls BindGrid on first load only. BindGrid reads Id from the query string, loads that
 * Materiel through Retrieve, and fills the labels only when IsPersistent confirms a stored record.
 * The transaction grid reuses InventorySystem.AllTransLine with only the material code set, and
 * grid_ItemDataBound swaps customer and line ids for their codes.
 */
using System;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// MaterielDetailInOut 的摘要说明。
	/// </summary>
	public class MaterielDetailInOut : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label label11;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblMaterialCat;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblSpec;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblCost;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label lblNowLocation;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Framework.Principal principal = this.CurrentUser();
			CheckPermissionPage(principal.Id, "", "406");
		
			if( this.Page.IsPostBack == false )
			{
				this.BindGrid();
			}
		}
		

		private void BindGrid()
		{
			//路径参数 － 数据库中记录Id 
			string Id = "";
			if ( Request.QueryString["Id"] != null )
			{
				Id = Request.QueryString["Id"];
			}

			// A missing or empty Id, or an Id with no stored record, leaves every label as it is
			// in the markup and the grid unbound, with no message.
			if ( Id != "" )
			{
				//根据 Id 将数据库中的一条记录实例化成一个代理对象
				Materiel theMateriel = new Materiel();
				theMateriel.Id = Id;
				theMateriel.Retrieve();

				if ( theMateriel.IsPersistent )
				{
					//公司名称
					this.lblCompanyName.Text = Application["CompanyInfo"].ToString();
					this.lblCode.Text = theMateriel.Code;
					this.lblInsertDate.Text = theMateriel.InsertDate.ToShortDateString();
					this.lblInsertOperater.Text = theMateriel.InsertOperater;
					//材料类别
					this.lblMaterialCat.Text = MaterielSystem.GetMaterielCatName(theMateriel.CatalogId);
					//单位
					this.lblUnit.Text = UnitSystem.GetUnitCode(theMateriel.Unit);
					this.lblSpec.Text = theMateriel.Spec;
					//存放库位
					this.lblLocation.Text = WarehouseSystem.GetLocationCode(theMateriel.LocationId);
					this.lblCost.Text = theMateriel.Cost.ToString();
					this.lblFlag.Text = theMateriel.Flag;
					this.lblDescription.Text = Common.GetHtmlCode(theMateriel.Description);

					//现存量的库位
					this.lblNowLocation.Text = MaterielSystem.GetMaterielLocations(Id);

					//加载材料交易
					DataTable dataTable = InventorySystem.AllTransLine("", "", "", "", "", theMateriel.Code, "", "");
					Common.ReSet(this.grid, dataTable.DefaultView);
					this.grid.DataSource = dataTable;
					this.grid.DataBind();
				}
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
			this.grid.ItemDataBound += new DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Only data rows are converted. Here cell 2 holds the customer id and cell 3 the line id,
		/// one column further right than on the search page, so these indices follow this page's
		/// own grid layout.
		/// </summary>
		private void grid_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				e.Item.Cells[2].Text = Evmero.Syvitor.BusinessFacade.CustomSystem.GetCustomCodeName(e.Item.Cells[2].Text.Trim());
				e.Item.Cells[3].Text = Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(e.Item.Cells[3].Text.Trim());
			}
		}
	}
}
