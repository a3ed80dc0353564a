/*
 * User control that displays one order and its BOM lines. The host assigns MId and calls Bind,
 * which retrieves the Order, fills the labels (including a computed total price) and binds the
 * lines from OrderTicketSystem.GetAllOrderLine into the grid. As each data row binds,
 * grid_ItemDataBound replaces the ids held in its cells with codes and names and passes the third
 * column through Common.GetLeftString. MId has to be set before Bind, which calls ToString on
 * ViewState["ID"].
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PersistenceLayer;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;

namespace Evmero.Syvitor.Web.Controls
{
    /// <summary>
    ///		OrderDetail_C 的摘要说明。
    /// </summary>
    public abstract class OrderDetail_C : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.DataGrid grid;
        protected System.Web.UI.WebControls.Label lblCode;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label lblQuantity;
        protected System.Web.UI.WebControls.Label lblUnit;
        protected System.Web.UI.WebControls.Label lblPrice;
        protected System.Web.UI.WebControls.Label lblPriceAll;
        protected System.Web.UI.WebControls.Label lblDeliveDate;
        protected System.Web.UI.WebControls.Label lblShipDate;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.Label lblCQ;
        protected System.Web.UI.WebControls.Label Label6;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void Bind()
        {
            //绑定订单基本信息
            string Id=this.ViewState["ID"].ToString();
            // An empty id leaves both the labels and the grid untouched.
            if (Id!="")
            {
                Order order=new Order();
                order.Id=Id;
                order.Retrieve();
                // The lines are loaded and bound only when the order itself was found, so a
                // missing order leaves the grid unbound.
                if(order.IsPersistent)
                {
                    lblCode.Text=order.BOMCode;
                    lblName.Text=order.BOMName;
                    lblPrice.Text=order.UnitJGPrice.ToString();
                    // The order stores a unit id, which is shown as its unit code.
                    lblUnit.Text=UnitSystem.GetUnitCode(order.UnitId);
                    lblQuantity.Text=order.Quantity.ToString();
                    // The total is worked out here rather than read from the order: a quantity of
                    // 10 at a unit price of 2.5 shows 25.
                    lblPriceAll.Text=(order.Quantity*order.UnitJGPrice).ToString();
                    lblCQ.Text=order.CompleteQuantity.ToString();
                    // The delivery and ship dates are shown without a time.
                    lblDeliveDate.Text=order.DeliDate.ToShortDateString();
                    lblShipDate.Text=order.ShipDate.ToShortDateString();

                    //订单BOM细单信息
                    DataTable dt=OrderTicketSystem.GetAllOrderLine(order.Id);
                    // Common.ReSet receives the table's default view, while the grid is bound to
                    // the table itself.
                    Common.ReSet(grid,dt.DefaultView);
                    grid.DataSource =dt;
                    grid.DataBind();
                }
            }
        }

        public string MId
        {
            // The getter throws if MId was never assigned.
            set{ this.ViewState["ID"] = value; }
            get{ return this.ViewState["ID"].ToString(); }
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows are rewritten; header, footer and pager rows hold no line fields.
            if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem )
            {
                // Cells hold the bound field text, with "&nbsp;" for an empty field. Cell 0's
                // materiel id becomes its code and cell 1's catalog id becomes a category name.
                e.Item.Cells[0].Text=MaterielSystem.GetMaterielCode(e.Item.Cells[0].Text.Trim());
                e.Item.Cells[1].Text=MaterielSystem.GetMaterielCatName(e.Item.Cells[1].Text.Trim());
                // The description text is passed to Common.GetLeftString with a limit of 20.
                e.Item.Cells[2].Text=Common.GetLeftString(e.Item.Cells[2].Text.Trim(),20);
                // Cell 5 holds a unit id and is replaced by its unit code.
                e.Item.Cells[5].Text=UnitSystem.GetUnitCode(e.Item.Cells[5].Text.Trim());
            }
        }
    }
}
