/*
 * Second step of building a delivery ticket: for the header whose Id comes in the query string,
 * the user picks one of the customer's order tickets, enters quantities and box counts per order
 * line, and saves them as DeliverTicketLine rows. txtOTId carries the header Id across postbacks,
 * and DeliverTicket_C1 shows the lines already saved. The order drop-down drives BindMateriel,
 * which loads the order lines and, per row, fills in stock and locations and caps the quantity
 * validator at the stock level. After saving, the user may add lines from another order, go on to
 * DeliverTicketOut, or leave, in which case a header without any lines is deleted.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessFacade;
    using Evmero.Syvitor.Web.Controls;

	/// <summary>
	/// OrderAdd 的摘要说明。
	/// </summary>
	public class DeliverTicketAdd2 : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label6;
		/// <summary>
		/// Holds the Id of the order head picked in ddlOrderHead, or empty when nothing valid is
		/// picked.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtIId;
		/// <summary>
		/// Holds the delivery ticket header Id; InitPage, Button2_Click, btnGoBack_Click and
		/// btnOTOut_Click all read it from here.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOTId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.DataGrid gridOrderLine;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button btnContinue;
		protected System.Web.UI.WebControls.Button btnOTOut;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.HtmlControls.HtmlTable tableBOM;
        protected System.Web.UI.WebControls.DropDownList ddlOrderHead;
        protected DeliverTicket_C DeliverTicket_C1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            #region ***固定写法***
            Principal ls_Principal = CurrentUser();
            this.CheckPermissionPage(ls_Principal.Id, "", "603");
            lblMessage.Visible = false;
            #endregion
			if(!this.Page.IsPostBack)
			{
                string ID = "";
                if (Request.QueryString["ID"] != null)
                {
                    ID = Request.QueryString["ID"];
                }
                // A missing query value leaves the Id empty, so InitPage finds no persistent
                // ticket and the order list stays unfilled.
                this.txtOTId.Text = ID;
                InitPage();
			}
		}

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            // The display control gets the header Id before Bind so it shows the lines already
            // saved for this ticket.
            DeliverTicket_C1.DID = this.txtOTId.Text.Trim();
            DeliverTicket_C1.Bind();

            DeliverTicket ct = new DeliverTicket();
            ct.Id = this.txtOTId.Text.Trim();
            ct.Retrieve();
            if (ct.IsPersistent)
            {
                // Only order tickets of the ticket's own customer are offered; BindDrop adds a
                // first entry whose value is empty, which BindMateriel treats as no selection.
                DataTable tempSource = OrderTicketSystem.AllOrderTicketByCustom(ct.CustomId);
                Common.BindDrop(this.ddlOrderHead, tempSource, "Code", "Id", "请选择...", "");
            }
        }
	
		#region 固定的Web 窗体设计器修改的代码和方法
		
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
            this.ddlOrderHead.SelectedIndexChanged += new System.EventHandler(this.ddlOrderHead_SelectedIndexChanged);
            this.gridOrderLine.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.gridOrderLine_ItemDataBound);
			this.gridOrderLine.SelectedIndexChanged += new System.EventHandler(this.gridOrderLine_SelectedIndexChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			this.btnOTOut.Click += new System.EventHandler(this.btnOTOut_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void ddlOrderHead_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindMateriel();
        }

        /// <summary>
        /// 绑定物料
        /// </summary>
        private void BindMateriel()
        {
            string OrderId = ddlOrderHead.SelectedItem.Value;
            // txtIId is set to the picked Id only when that order head exists in storage;
            // otherwise it is cleared.
            if (OrderId != "")
            {
                OrderHead myOrderHead = new OrderHead();
                myOrderHead.Id = OrderId;
                myOrderHead.Retrieve();
                if (myOrderHead.IsPersistent)
                {
                    this.txtIId.Text = OrderId;
                }
                else
                {
                    this.txtIId.Text = "";
                }
            }
            else
            {
                this.txtIId.Text = "";
            }

            if (OrderId == "")
            {
                // With nothing picked, "*" is passed to OrderTicketSystem.AllOrder in place of the
                // empty value.
                OrderId = "*";
            }

            DataTable OrderSource = OrderTicketSystem.AllOrder(OrderId);
            Common.ReSet(this.gridOrderLine, OrderSource.DefaultView);
            this.gridOrderLine.DataSource = OrderSource;
            this.gridOrderLine.DataBind();
        }

        private void gridOrderLine_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                // Cell 0 holds the product code, which the stock, location and validator lookups
                // below all use.
                string productCode = e.Item.Cells[0].Text.Trim();
                e.Item.Cells[2].Text = UnitSystem.GetUnitCode(e.Item.Cells[2].Text.Trim());
                e.Item.Cells[5].Text = Common.GetHtmlCode(ProductSystem.GetProductLocationsByCode(productCode));//库位
                // For example, a product with 40 in stock shows 40 in cell 1, and a quantity of 50
                // then fails the row's RangeNums validator, so Button2_Click returns at its
                // Page.IsValid check.
                int TotalNums = ProductSystem.GetProductInventory(productCode);//取得总库存量
                e.Item.Cells[1].Text = TotalNums.ToString();
                ((RangeValidator)e.Item.FindControl("RangeNums")).MaximumValue = TotalNums.ToString();//验证库存
            }
        }

		private void Button2_Click(object sender, System.EventArgs e)
		{
            // The per-row range validators set in gridOrderLine_ItemDataBound are checked here
            // before anything is saved.
            if (!this.Page.IsValid)
            {
                return;
            }
            // Becomes true once at least one line has been saved, and decides which message and
            // buttons are shown afterwards.
            bool operateLock = false;

            string DID = this.txtOTId.Text.Trim();

			for(int i=0;i<this.gridOrderLine.Items.Count;i++)//循环输入行
			{
                string nums = ((TextBox)this.gridOrderLine.Items[i].FindControl("txtNums")).Text.Trim();
                // Rows with an empty quantity are skipped, so only rows the user filled in become
                // lines.
                if (nums != "")
                {
                    DeliverTicketLine deliverTicketLine = new DeliverTicketLine();
                    deliverTicketLine.Id = LoginSystem.GetTableId("DeliverTakeLine").ToString();
                    // Line is the row's index on the grid, so skipped rows leave gaps: filling
                    // rows 0 and 2 gives lines numbered 0 and 2.
                    deliverTicketLine.Line = i;
                    Order ri = new Order();
                    string orderId = this.gridOrderLine.DataKeys[i].ToString();
                    ri.Id = orderId;
                    ri.Retrieve();
                    // BOM code and unit come from the order line stored under the row's data key;
                    // if that order cannot be found both are stored empty.
                    if (ri.IsPersistent)
                    {
                        deliverTicketLine.BOMCode = ri.BOMCode;
                        deliverTicketLine.UnitId = ri.UnitId;
                    }
                    else
                    {
                        deliverTicketLine.BOMCode = "";
                        deliverTicketLine.UnitId = "";
                    }
                    deliverTicketLine.BOMName = BOMSystem.GetBOMName(deliverTicketLine.BOMCode);

                    string boxs = ((TextBox)this.gridOrderLine.Items[i].FindControl("txtBoxs")).Text.Trim();
                    if (boxs != "")
                    {
                        deliverTicketLine.Boxs = int.Parse(boxs);
                    }
                    else
                    {
                        // An empty box count is stored as 0.
                        deliverTicketLine.Boxs = 0;
                    }
                    deliverTicketLine.DeliverTicketId = DID;
                    // Every line saved in this pass gets the order head currently selected in the
                    // drop-down.
                    deliverTicketLine.OrderHeadId = ddlOrderHead.SelectedItem.Value;
                    deliverTicketLine.Quantity = int.Parse(nums);
                    // Each line is saved on its own as the loop reaches it.
                    deliverTicketLine.Save();
                    operateLock = true;
                }
			}
            if (operateLock)
            {
                this.lblMessage.Text = "成功：添加出库成品成功";
                lblMessage.Visible = true;
                this.Button2.Visible = false;
                btnContinue.Visible = true;
                btnOTOut.Visible = true;
                // Rebinding the display control shows the lines just saved; Button2 is hidden so
                // the same input is not submitted twice.
                DeliverTicket_C1.Bind();//重新绑定
                btnGoBack.Text = " 完成 ";
            }
            else
            {
                this.lblMessage.Text = "提示：请输入出库的成品数量";
                lblMessage.Visible = true;
            }
            
		}

		private void btnContinue_Click(object sender, System.EventArgs e)
		{
            // Going back to the first entry and calling BindMateriel clears txtIId and reloads the
            // grid, ready for lines from another order.
            this.ddlOrderHead.SelectedIndex = 0;
            BindMateriel();
			this.btnContinue.Visible = false;
			this.Button2.Visible = true;
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
            string DeliverTicketHeadId = this.txtOTId.Text.Trim();
            DataTable myTempSource = ProductSystem.AllDeliverTicketLine(DeliverTicketHeadId);
            // Leaving without having added any line deletes the header made in DeliverTicketAdd1,
            // so no ticket without lines is left behind.
            if (myTempSource.Rows.Count <= 0)//如果没有属于此送货单的任何行,则删除本单
            {
                DeliverTicket ot = new DeliverTicket();
                ot.Id = DeliverTicketHeadId;
                ot.Delete();
            }

            Response.Redirect("DeliverTicketWeb.aspx",true);
		}

		private void btnOTOut_Click(object sender, System.EventArgs e)
		{
            // ASP.NET query string lookups ignore case, so the lowercase "id" here is found by the
            // "ID" lookup in DeliverTicketOut.
            Response.Redirect("DeliverTicketOut.aspx?id=" + this.txtOTId.Text.Trim(),true);
		}

        private void gridOrderLine_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }
	}
}
