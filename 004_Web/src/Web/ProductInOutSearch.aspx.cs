/*
 * Searches product in/out transaction lines by transaction type, reference number, date window,
 * operator, product code and customer, and lists them in a DataGrid. Page_Load checks the page
 * permission, and on the first request it fills the type, customer and user drop-downs, relabels
 * the reference field for the chosen type, and binds the grid. BindGrid reads every filter control
 * and turns the date choice into begin and end strings before calling ProductSystem.AllTransLine.
 * Search clicks and type changes run BindGrid again, and row binding replaces the raw type and
 * customer codes with display names.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;

using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// ProductInOutSearch 的摘要说明。
	/// </summary>
	public class ProductInOutSearch : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblTransType;
		protected System.Web.UI.WebControls.DropDownList ddlTransType;
		protected System.Web.UI.WebControls.Label lblReference;
		protected System.Web.UI.WebControls.TextBox txtReference;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Despite its prefix this is a drop-down; its values T, W, M, Y and L pick the date window
		/// in BindGrid, and L also shows DateBegToEnd1.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList txtLastUpdate;
		protected System.Web.UI.WebControls.Label lblCustom;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.DropDownList ddlUser;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtProductCode;
		protected System.Web.UI.WebControls.DataGrid grid;
	
		/// <summary>
		/// Custom range control; BindGrid reads its Bdate and Edate only when txtLastUpdate is L.
		/// </summary>
		protected DateBegToEnd DateBegToEnd1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal userInfo = CurrentUser();
			// The permission check runs on every request, postbacks included, before any control
			// is filled.
			CheckPermissionPage(userInfo.Id,"","705");
			lblMessage.Visible = false;
	
			// Put user code to initialize the page here
			if(!IsPostBack)
			{
				// The page size comes from the application-wide PageSize value, so a missing or
				// non-numeric value stops the first load.
				grid.PageSize = int.Parse(Application["PageSize"].ToString());

				DataTable dtProductType = ProductTransType.GetProductTransType();
				// Each drop-down gets a leading "所有" item with an empty value, and BindGrid passes
				// that empty value on as the filter.
				Common.BindDrop(ddlTransType,dtProductType,"Name","Code","所有","");
				
				DataTable dt = CustomSystem.AllCustom("Y");
				Common.BindDrop(ddlCustom, dt, "Code", "Id", "所有", "");

				//送货单\送检单显示
				TransTypeChanged();

				DataTable dtUser = LoginSystem.AllUser("","","","Y");
				Common.BindDrop(ddlUser, dtUser, "Id", "Id", "所有", "");

				// Binding comes last because BindGrid reads SelectedItem from every drop-down
				// filled above.
				BindGrid();
				
			}
		}

		/// <summary>
		/// Only delivery and inspection tickets relabel the field and header; any other value,
		/// including the empty "所有", leaves the previous text in place.
		/// </summary>
		private void TransTypeChanged()
		{
			string transType = ddlTransType.SelectedItem.Value;
			switch(transType)
			{
				case ProductTransType.DELIVERTICKET:
					lblReference.Text = "送货单号：";
					grid.Columns[1].HeaderText = "送货单号";
					break;
				case ProductTransType.CHECKTICKET:
					lblReference.Text = "送检单号：";
					grid.Columns[1].HeaderText = "送检单号";
					break;
			}
		}

		/// <summary>
		/// Shows or hides the customer filter together with grid column 1, and column 2 on its own;
		/// hiding the filter also resets it to its first item, "所有", so a hidden filter does not
		/// keep narrowing results.
		/// </summary>
		private void BindCustomLine(bool custom,bool line)
		{
			if(custom)
			{
				lblCustom.Visible = true;
				ddlCustom.Visible = true;
				grid.Columns[1].Visible = true;
			}
			else
			{
				lblCustom.Visible = false;
				ddlCustom.Visible = false;
				ddlCustom.SelectedIndex = 0;
				grid.Columns[1].Visible = false;
			}

			if(line)
			{
				grid.Columns[2].Visible =true;
			}
			else
			{
				grid.Columns[2].Visible =false; 
			}

		}

		private void BindGrid()
		{
			string transType = ddlTransType.SelectedItem.Value;
			string reference = txtReference.Text.Trim();
			string bt = "";
			string et = "";

			string lastUpdate = txtLastUpdate.SelectedItem.Value;

			//时间段选择
			switch(lastUpdate)
			{
				case "T":
					//当天
					bt = DateTime.Now.ToShortDateString();
					et = DateTime.Now.AddDays(1).ToShortDateString();
					break;
				case "W":
					bt = DateTime.Now.AddDays(-7).ToString();
					et = DateTime.Now.ToString();
					break;
				case "M":
					bt = DateTime.Now.AddMonths(-1).ToString();
					et = DateTime.Now.ToString();
					break;
				case "Y":
					bt = DateTime.Now.AddYears(-1).ToString();
					et = DateTime.Now.ToString();
					break;
				case "L":
					// The custom range is passed as the control's own values converted to strings.
					bt = DateBegToEnd1.Bdate.ToString();
					et= DateBegToEnd1.Edate.ToString();
					break;
				default:
					bt = "";
					et = "";
					break;
			}

			string operater = ddlUser.SelectedItem.Value;
			string orderProductCode = txtProductCode.Text.Trim();
			string customId = ddlCustom.SelectedItem.Value;

			// Every filter goes in as a string, and the order of the arguments must match
			// AllTransLine's parameters.
			DataTable dt = ProductSystem.AllTransLine(transType,reference, bt, et,operater,orderProductCode,customId);
			Common.ReSet(grid,dt.DefaultView);
			grid.DataSource = dt;
			grid.DataBind();

		}

		#region 前台事件

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}

		private void ddlTransType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The relabel runs before the rebind so the header text fits the new results.
			TransTypeChanged();
			BindGrid();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows are skipped; only data rows carry codes.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Cell 0 holds the raw type code and cell 2 the raw customer id, and each cell is
				// overwritten with its display name.
				e.Item.Cells[0].Text = ProductTransType.GetTypeName(e.Item.Cells[0].Text.Trim());
				e.Item.Cells[2].Text = CustomSystem.GetCustomCodeName(e.Item.Cells[2].Text.Trim());
			}
		}

		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches the Load handler before base.OnInit, so Page_Load is
			// wired before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlTransType.SelectedIndexChanged += new System.EventHandler(this.ddlTransType_SelectedIndexChanged);
			this.txtLastUpdate.SelectedIndexChanged += new System.EventHandler(this.txtLastUpdate_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// This only toggles the range control; results change only on the next BindGrid call.
		/// </summary>
		private void txtLastUpdate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(txtLastUpdate.SelectedItem.Value == "L")
			{
				DateBegToEnd1.Visible = true;
			}
			else
			{
				DateBegToEnd1.Visible = false;
			}
		}

	}
}
