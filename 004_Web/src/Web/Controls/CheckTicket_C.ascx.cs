/*
 * Shows a single check ticket read-only. A page sets RID to the record's key and then calls Bind,
 * which loads the ticket and fills the labels. The key is kept in ViewState, so it survives
 * postbacks and Bind can be called again later without setting RID again. Related codes and names
 * come from the LineSystem, InstructionSystem, OrderTicketSystem and ProductSystem facades.
 */
namespace Evmero.Syvitor.Web.Controls
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Evmero.Syvitor.Framework;
	using Evmero.Syvitor.BusinessRules;
	using Evmero.Syvitor.BusinessFacade;
	using CustomValidator=System.Web.UI.WebControls.CustomValidator;

	/// <summary>
	///		CheckTicket_C 的摘要说明。
	/// </summary>
	public abstract class CheckTicket_C : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblInstruction;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblOrderHead;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lblBao;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label lblCheck;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label lblCheckDate;
		protected System.Web.UI.WebControls.Label lblProduct;
		protected System.Web.UI.WebControls.Label lblRemark;
	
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
			// RID must be set first, because an unset ViewState entry is null and ToString would
			// throw. An empty key loads nothing, and every label keeps its previous text.
			string cid = ViewState["ID"].ToString();
			if (cid != "")
			{
				CheckTicket my = new CheckTicket();
				my.Id = cid;
				my.Retrieve();
				// When no record matches the key, IsPersistent is false and the labels are left
				// untouched.
				if (my.IsPersistent)
				{
					lblCode.Text = HttpUtility.HtmlEncode(my.Code) ;
					lblLine.Text = LineSystem.GetLineCode(my.LineId);
					lblInstruction.Text = InstructionSystem.GetInstructionCode(my.InstructionId);
					lblOrderHead.Text=OrderTicketSystem.GetOrderCode(my.OrderHeadId);
					lblProduct.Text = HttpUtility.HtmlEncode(my.BOMCode) ;
					lblQuantity.Text = my.Quantity.ToString();
					// Joins three numbers into one label, so BoxUnit 12, Boxs 5 and Other 3 give
					// "12(每箱) 5(箱数) 3(尾数)".
					lblBao.Text = my.BoxUnit.ToString() + "(每箱) " + my.Boxs  + "(箱数) " + my.Other +"(尾数)";
					string check ="";
					string checkOperater="";
					// The check result and its operator are queried only when Flag is not "N";
					// otherwise both labels are set to empty strings.
					if (my.Flag!="N")
					{
						ProductSystem.GetCheckTicketCheckValue(my.Id,out check,out checkOperater);
					}
					lblCheck.Text = check;
					lblCheckDate.Text=checkOperater;
					lblFlag.Text=ProductSystem.GetCheckTicketFlagName(my.Flag);
					lblInsertDate.Text = my.InsertDate.ToString();
					lblInsertOperater.Text = HttpUtility.HtmlEncode(my.InsertOperater);
					lblRemark.Text= Common.GetHtmlCode(my.Remark);
				}
			}
		}

		/// <summary>
		/// Key of the ticket to show, stored in ViewState under "ID"; reading it before any set
		/// throws, as in Bind.
		/// </summary>
		public string RID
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
	}
}
