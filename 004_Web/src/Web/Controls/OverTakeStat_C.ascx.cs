/*
 * User control that lists statistic rows for one line id between a "from" and an "end" value,
 * using InventorySystem.GetOverTakeStatDetail. The host sets MId, From and End and then calls
 * Bind. Bind stores the quantity and amount sums in view state, which the grid footer and the
 * Amount property both read. All three ids must be set first, because Bind calls ToString on each
 * view state entry.
 */
namespace Evmero.Syvitor.Web.Controls
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Evmero.Syvitor.Framework;
    using Evmero.Syvitor.BusinessFacade;
    using Evmero.Syvitor.BusinessRules;

    /// <summary>
    ///    OverTakeStat 的摘要说明。
    /// </summary>
    public abstract class OverTakeStat_C : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.DataGrid grid;

        private void Page_Load(object sender, System.EventArgs e)
        {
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

		public string MId
		{
			set{ this.ViewState["ID"] = value; }
			get{ return this.ViewState["ID"].ToString(); }
		}
		
		public string From
		{
			set{ this.ViewState["from"] = value;}
			get{ return this.ViewState["from"].ToString(); }
		}

		/// <summary>
		/// Returns 0 before Bind has run, or when the stored sum is empty. For example,
		/// DataTable.Compute over no matching rows gives DBNull, whose ToString is "", so an empty
		/// result reads as 0.
		/// </summary>
		public double Amount
		{
			get
			{
				if(this.ViewState["AmountAll"]!=null && this.ViewState["AmountAll"].ToString()!="")
				{
					return double.Parse(this.ViewState["AmountAll"].ToString());
				}
				return 0;
			}
		}

		public string End
		{
			set{ this.ViewState["end"] = value; }
			get{ return this.ViewState["end"].ToString(); }
		}
		public void Bind()
		{
			//绑定
			string Id=this.ViewState["ID"].ToString();
			string from=this.ViewState["from"].ToString();
			string end = this.ViewState["end"].ToString();
			
			// An empty line id skips loading, and the sums stay unset.
			if (Id!="")
			{

			DataTable dt = InventorySystem.GetOverTakeStatDetail(Id,from,end);
				
				Common.ReSet(grid,dt.DefaultView);
				// The amount sums AllA only over rows whose LineId equals the id, which is pasted
				// into the filter text (id 7 gives "LineId=7"). The quantity sums AllQ over every
				// row. Both sums are stored before DataBind, so the footer can read them.
				this.ViewState["AmountAll"]=dt.Compute("sum(AllA)","LineId="+Id).ToString();
				this.ViewState["QuantityAll"]=dt.Compute("sum(AllQ)","").ToString();	
                grid.DataSource =dt;
				grid.DataBind();
			}
			
		}

		private void grid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem  )
			{
				// Only the first row of the rendered page shows the line code, and later rows are
				// blanked, so the line appears once at the top of the grid.
				if(e.Item.ItemIndex==0)
				{
					e.Item.Cells[0].Text =  LineSystem.GetLineCode(e.Item.Cells[0].Text.Trim());
				}
				else
				{
					e.Item.Cells[0].Text="";
				}
				// Cell 1 holds the materiel id, which is replaced by its code.
				String MaterielId=e.Item.Cells[1].Text.Trim();
				e.Item.Cells[1].Text = MaterielSystem.GetMaterielCode(MaterielId);
			}
			// The footer is rendered after the data rows and shows the two sums that Bind stored.
			// Reading QuantityAll throws if Bind skipped loading.
			if(e.Item.ItemType == ListItemType.Footer)
			{
				e.Item.Cells[1].Text = "小计：";
				e.Item.Cells[2].Text=this.ViewState["QuantityAll"].ToString();
				e.Item.Cells[3].Text=this.ViewState["AmountAll"].ToString();
			}
		}

	}
}
