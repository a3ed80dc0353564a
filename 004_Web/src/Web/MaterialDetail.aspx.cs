/*
 * Shows one material's details and, on request, the transaction lines recorded for it over a
 * chosen period. On first load InitPage reads the Id query value, retrieves the Materiel, fills
 * the labels and keeps its Code in ViewState. BindGrid later filters InventorySystem.AllTransLine
 * by that Code and by the period chosen in txtLastUpdate. The grid stays empty until Button1 is
 * clicked or a sort is requested, and grid_ItemDataBound turns raw codes in each data row into
 * display text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using PersistenceLayer;


namespace Evmero.Syvitor.Web 
{
	/// <summary>
	/// Summary description for MaterialDetail.
	/// </summary>
	public class MaterialDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblTitle;
	
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblMaterialCat;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblLocation;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblSpec;
		protected System.Web.UI.WebControls.Label lblCost;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label label11;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblNowLocation;
		protected System.Web.UI.WebControls.DataGrid grid;
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.Label lblInventory;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label lblTime;
		protected DateBegToEnd DateBegToEnd1;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			Framework.Principal currentUser = CurrentUser();
			// Runs before the IsPostBack test, so permission "406" is checked on every request,
			// postbacks included.
			CheckPermissionPage( currentUser.Id, "", "406" ); 
			if( !Page.IsPostBack )
			{
				InitPage();
			}
		}

		private void InitPage()
		{
			// Appends rather than assigns, so any text the label already holds stays in front of
			// the current time.
			this.lblTime.Text += DateTime.Now.ToString();
			string id = "";
			if(Request.QueryString["Id"]!=null)
			{
				id = Request.QueryString["Id"];
			}

			// Set before the lookup so BindGrid can call ToString on it even when no Id was given
			// or no record was found; the transaction query then gets an empty code.
			ViewState["Code"] = "";
			if(id!="")
			{
				Materiel m = new Materiel();
				m.Id = id;
				m.Retrieve();
				// The labels are filled only when Retrieve found the record; otherwise they keep
				// their markup values.
				if( m.IsPersistent )
				{
					this.lblCompanyName.Text = Application["CompanyInfo"].ToString();
					this.lblCode.Text = m.Code;
					ViewState["Code"] = m.Code;
					this.lblInsertDate.Text = m.InsertDate.ToShortDateString();
					this.lblInsertOperater.Text = m.InsertOperater;
					this.lblMaterialCat.Text = MaterielSystem.GetMaterielCatName(m.CatalogId);
					this.lblUnit.Text = UnitSystem.GetUnitCode(m.Unit);

					this.lblSpec.Text = m.Spec;
					this.lblLocation.Text = WarehouseSystem.GetLocationCode(m.LocationId);
					this.lblCost.Text = m.Cost.ToString();
					this.lblFlag.Text = m.Flag;
					this.lblDescription.Text = Framework.Common.GetHtmlCode(m.Description);
					
					// These two values are looked up by the material Id rather than read from the
					// retrieved object.
					this.lblNowLocation.Text = MaterielSystem.GetMaterielLocations(id);
					this.lblInventory.Text = InventorySystem.GetInventorys(id).ToString();
					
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
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.txtLastUpdate.SelectedIndexChanged += new System.EventHandler(this.txtLastUpdate_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		

		/// <summary>
		/// Rebuilds the transaction grid from the period in txtLastUpdate and the Code saved by
		/// InitPage. "T" spans today to tomorrow as short dates. "W", "M" and "Y" run from one
		/// week, month or year back up to now, with the time included. "L" takes the two dates of
		/// DateBegToEnd1, and any other value leaves both strings empty.
		/// </summary>
		private void BindGrid()
		{
			string beg = "",end = "";
			switch( this.txtLastUpdate.SelectedItem.Value.Trim() )
			{
				case "T":
					beg = System.DateTime.Now.ToShortDateString();
					end = System.DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W":
					beg = System.DateTime.Now.AddDays(-7).ToString();
					end = System.DateTime.Now.ToString();
					break;
				case "M":
					beg = System.DateTime.Now.AddMonths(-1).ToString();
					end = System.DateTime.Now.ToString();
					break;
				case "Y":
					beg = System.DateTime.Now.AddYears(-1).ToString();
					end = System.DateTime.Now.ToString();
					break;
				case "L":
					beg = this.DateBegToEnd1.Bdate.ToString();
					end = this.DateBegToEnd1.Edate.ToString();
					break;
				default:
					break;
			}
			
			// Only the begin and end dates and the material code are passed; every other filter is
			// an empty string.
			System.Data.DataTable dt = InventorySystem.AllTransLine("","",beg,end,"",this.ViewState["Code"].ToString(),"","");

			Framework.Common.ReSet( this.grid, dt.DefaultView );
			this.grid.DataSource = dt;
			this.grid.DataBind();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
	
			// Header, footer and pager rows are skipped so only data cells are translated.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				// Column 0 holds a transaction type code, replaced by its name; column 2 holds a
				// line value, replaced by its line code.
				e.Item.Cells[0].Text = MaterialTransType.GetTypeName(e.Item.Cells[0].Text.Trim());
				e.Item.Cells[2].Text = LineSystem.GetLineCode(e.Item.Cells[2].Text.Trim());
			}
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sort the data.
			this.grid.SelectedIndex = -1;
			// The selection is cleared first and the grid rebound afterwards, so the sort set by
			// SortGrid applies to freshly loaded data.
			Framework.Common.SortGrid( this.grid, e.SortExpression);
			this.BindGrid();
		}

		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the "L" choice shows the custom range picker, and "L" is the only case in which
			// BindGrid reads it.
			if( txtLastUpdate.SelectedItem.Value == "L")
			{
				this.DateBegToEnd1.Visible = true;
			}
			else
			{
				this.DateBegToEnd1.Visible = false;
			}
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// The grid is rebound only here and on sort, so changing the period alone does not
			// refresh the results.
			BindGrid();		
		}

	}
}
