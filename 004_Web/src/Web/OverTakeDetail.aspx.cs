/*
 * Shows one OverTake record, chosen by the "Id" query string, with its lines in a grid, after
 * checking permission "708" on every request. BindGrid fills the header labels with code, insert
 * date and time, operator, customer, flag name, line code and remark, then binds the rows from
 * InventorySystem.GetOverTakeLine. grid_ItemDataBound swaps ids in the rows for codes and shows
 * one column as a percentage. Paging and sorting call BindGrid again, and it re-reads the query
 * string, so they redisplay the same record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// OverTakeDetail 汇总/// </summary>
	public class OverTakeDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblTime;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblCustom;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.DataGrid grid;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			Principal thePrincipal = CurrentUser();
			CheckPermissionPage(thePrincipal.Id,"","708");
			if(!this.Page.IsPostBack)
			{
				BindGrid();
			}
		}

		private void BindGrid()
		{
			string theMasterId="";
			if(Request.QueryString["Id"]!=null)
			{
				theMasterId=Request.QueryString["Id"];
			}
			
			// An empty or missing Id skips retrieval altogether, leaving the labels and the grid
			// unbound.
			if(theMasterId!="")
			{
				OverTake theOverTake=new OverTake();
				theOverTake.Id=theMasterId;
				theOverTake.Retrieve();
				if(theOverTake.IsPersistent)
				{
					lblCompanyName.Text=Application["CompanyInfo"].ToString();
					lblCode.Text=theOverTake.Code;
					lblDate.Text=theOverTake.InsertDate.ToShortDateString();
					lblTime.Text=theOverTake.InsertDate.ToShortTimeString();
					lblOperater.Text=theOverTake.InsertOperater;
					lblCustom.Text= CustomSystem.GetCustomCodeName(theOverTake.CustomId);
					lblFlag.Text=InventorySystem.GetOTFlagName(theOverTake.Flag);
					lblLine.Text=LineSystem.GetLineCode(theOverTake.LineId);
					lblRemark.Text=Common.GetHtmlCode(theOverTake.Remark);

					DataTable theBill=InventorySystem.GetOverTakeLine(theMasterId);
					// A DataTable binds through its DefaultView, which is the same view passed to
					// Common.ReSet.
					Common.ReSet(grid,theBill.DefaultView);
					grid.DataSource=theBill;
					grid.DataBind();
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
			this.grid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.grid_PageIndexChanged);
			this.grid.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.grid_SortCommand);
			this.grid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.grid_ItemDataBound);
			this.grid.SelectedIndexChanged += new System.EventHandler(this.grid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				// The raw ids in cells 0, 1 and 3 are read before they are replaced by codes. The
				// cell positions must match the grid's column order.
				string theMaterielId=e.Item.Cells[0].Text.Trim();
				e.Item.Cells[0].Text= MaterielSystem.GetMaterielCode(theMaterielId);
				e.Item.Cells[1].Text= UnitSystem.GetUnitCode(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[3].Text= InstructionSystem.GetInstructionCode(e.Item.Cells[3].Text.Trim());
				// Cell 5 holds a fraction that is shown as a percentage rounded to two decimals.
				// For example, 0.256 becomes 25.6 and is shown as "25.6%". An empty cell, or the
				// "&nbsp;" a DataGrid writes for an empty value, shows "0%". double.Parse uses the
				// current culture and throws on any other non-numeric text.
				string txt=e.Item.Cells[5].Text;
				if (txt!="" && txt!="&nbsp;")
                    e.Item.Cells[5].Text= Math.Round(double.Parse(txt)*100,2) + "%";
				else
					e.Item.Cells[5].Text = "0%";
			}
		}

		private void grid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			grid.CurrentPageIndex=e.NewPageIndex;
			BindGrid();
		}

		private void grid_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clearing the selection before sorting stops a selected index from pointing at a
			// different row once the rows are reordered.
			grid.SelectedIndex=-1;
			Evmero.Syvitor.Framework.Common.SortGrid(grid,e.SortExpression);

			BindGrid();
		}

		private void grid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}
	}
}
