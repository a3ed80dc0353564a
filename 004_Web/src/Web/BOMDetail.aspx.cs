/*
 * Shows one BOM record chosen by the "Id" query string. On the first request it checks permission
 * "405", copies the retrieved BOM fields into the header labels and binds the BOM's lines into the
 * grid. The grid's ItemDataBound handler then turns the ids stored in each data row into codes and
 * names. The company name and page size are read from Application state, which BasePage.OnInit
 * fills before this page's Load handler runs.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// BOM 的摘要说明。
	/// </summary>
	public class BOMDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblCost;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.DataGrid grid;
        protected System.Web.UI.WebControls.Label lblCompanyName;
    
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
        this.Load += new System.EventHandler(this.Page_Load);
    }
#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			//权限检查
			Evmero.Syvitor.Framework.Principal principal=CurrentUser(); 
			// When the check fails, CheckPermissionPage writes a message and ends the response, so
			// the binding below does not run.
			CheckPermissionPage(principal.Id,"","405");

			if (!this.IsPostBack)
			{
				// Application["PageSize"] may hold an int (the default 20) or cfg.PrintCount, so
				// it is turned into text and parsed back; a value that is not numeric makes
				// int.Parse throw.
				lblCompanyName.Text=Application["CompanyInfo"].ToString();
				grid.PageSize=int.Parse(Application["PageSize"].ToString());
				
				BindGrid();
			}
		}

		
		private void BindGrid()
		{
			// If there is no Id in the query string, id stays "". The header labels stay empty,
			// but the grid is still bound with GetBOMLine("").
			string id="";
			if(Request.QueryString["Id"] != null)
			{
				id=Request.QueryString["Id"];
			}
			if(id!="")
			{
				BOM bom=new BOM();
				
				bom.Id=id;
				bom.Retrieve();
				// IsPersistent is false when Retrieve found no stored row for this id, and then
				// the labels are left unchanged.
				if( bom.IsPersistent )
				{
					lblCode.Text=bom.Code;
					lblName.Text=bom.Name;
					lblInsertDate.Text=bom.InsertDate.ToShortDateString();
					lblOperater.Text=bom.InsertOperater;
					lblCost.Text=bom.JGCost.ToString();
					lblPrice.Text=bom.JGPrice.ToString();
					// The remark is passed through Common.GetHtmlCode before it is shown, while
					// the other fields are assigned as they are.
					lblRemark.Text=Common.GetHtmlCode(bom.Remark);
				}
			}

			DataView dv = BOMSystem.GetBOMLine(id).DefaultView;
			// Common.ReSet receives the same view that becomes the DataSource, before DataBind
			// runs.
			Common.ReSet(grid,dv);
			grid.DataSource=dv;
			grid.DataBind();
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows carry a DataKeys entry at their ItemIndex, so the header, footer and
			// pager rows are skipped.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem  )
			{
				// DataKeys is filled only when the grid's DataKeyField is set, so this lookup
				// depends on the markup naming the materiel id column.
				String MaterielId=grid.DataKeys[e.Item.ItemIndex].ToString();
				e.Item.Cells[0].Text = MaterielSystem.GetMaterielCode(MaterielId);
				// A BoundColumn cell holds the field's text (an empty field arrives as "&nbsp;"),
				// so cells 1 and 5 are looked up by the trimmed id. Cell 6 only gets a suffix, so
				// a value of 5 shows as "5%".
				e.Item.Cells[1].Text = MaterielSystem.GetMaterielCatName(e.Item.Cells[1].Text.Trim());
				e.Item.Cells[5].Text = UnitSystem.GetUnitCode(e.Item.Cells[5].Text.Trim());
				e.Item.Cells[6].Text = e.Item.Cells[6].Text.Trim() + "%";
			}
		}
    }
}
