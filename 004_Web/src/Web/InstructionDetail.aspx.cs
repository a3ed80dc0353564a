/*
 * Shows one instruction record with its lines. Page_Load checks permission code "701", reads the
 * Id from the query string, loads the Instruction and, if it exists, fills the header labels from
 * the record and from lookups, then binds the instruction's lines to a DataList. The loading has
 * no IsPostBack check, so it runs on every request. For each list item, DataList1_ItemDataBound
 * finds the embedded InstructionLineDetail_C control, gives it that item's data key as MId and
 * binds it, so each line renders its own detail block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// InstructionDetail 的摘要说明。
	/// </summary>
	public class InstructionDetail : BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		
		protected System.Web.UI.WebControls.Label lblTitle;

		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblOperater;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblNetPrice;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DataList DataList1;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.Label lblSerial;
		protected System.Web.UI.WebControls.Label lblFromDate;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.Label lblRemark;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			Evmero.Syvitor.Framework.Principal employee;
			employee=this.CurrentUser();
			//检查是否有修改权限
			CheckPermissionPage(employee.Id,"","701");
			//获取传过来的流水号
			string sId="";
			if(Request.QueryString["Id"]!=null)
			{
				sId=Request.QueryString["Id"];
			}
			// With no Id, sId stays empty and Retrieve still runs with it; the labels are filled
			// only when IsPersistent is true.
			Instruction ins=new Instruction();
			ins.Id=sId;
			ins.Retrieve();
			if(ins.IsPersistent)
			{
                // The application-level "CompanyInfo" entry must already be set, because ToString
                // is called on it directly.
                this.lblCompanyName.Text = base.Application["CompanyInfo"].ToString();
				this.lblLine.Text=LineSystem.GetLineCode(ins.LineId);
				this.lblSerial.Text=ins.SerialNO;
				this.lblDate.Text=ins.InsertDate.ToString();  
				this.lblFlag.Text=InstructionSystem.GetFlagName(ins.Flag);
				this.lblOperater.Text=ins.InsertOperater;
				// Only the date part is shown for the from and end dates, while the insert date
				// keeps its time.
				this.lblFromDate.Text=ins.FromDate.ToShortDateString();
				this.lblEndDate.Text=ins.EndDate.ToShortDateString();
                // The net price is not a field of the record; InstructionSystem computes it from
                // the instruction Id.
                this.lblNetPrice.Text = InstructionSystem.GetNetPrice(ins.Id).ToString();
                this.lblRemark.Text = Common.GetHtmlCode(ins.Remark);
				//Grid内容
				DataTable dt=InstructionSystem.AllInstructionLine(sId);
				// DataList1_ItemDataBound reads DataKeys, which the DataList fills from its
				// DataKeyField, so the key column has to be configured on the control for each
				// line to get the right MId.
				this.DataList1.DataSource=dt;
				this.DataList1.DataMember="Id";
				this.DataList1.DataBind();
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
			this.DataList1.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.DataList1_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataList1_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			// Only data items carry the line control; header, footer and separator items are
			// skipped.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				Evmero.Syvitor.Web.Controls.InstructionLineDetail_C instructionLineDetail = (Evmero.Syvitor.Web.Controls.InstructionLineDetail_C)e.Item.FindControl("InstructionLineDetail_C1");
				// Items whose template has no control with the id "InstructionLineDetail_C1" are
				// left as rendered.
				if (instructionLineDetail!=null)
				{
					// Keys are matched by position, so item N receives DataKeys[N], and the child
					// binds during the parent's own DataBind.
					instructionLineDetail.MId=this.DataList1.DataKeys[e.Item.ItemIndex].ToString();
					instructionLineDetail.Bind();
				}
			}
		}

	}
}
