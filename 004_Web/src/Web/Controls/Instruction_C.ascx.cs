/*
 * Shows one Instruction read-only. The host writes an id through OrderHeadId, which Bind then
 * loads as the Instruction's Id from the ViewState key "ID", and calls Bind to retrieve the record
 * and fill the labels. Line and flag show lookups through LineSystem and InstructionSystem. From
 * and end dates use the short date form. The completion label and date appear only for certain
 * flag values.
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
	///		Instruction_C 的摘要说明。
	/// </summary>
	public abstract class Instruction_C : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblSerialNO;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.Label lblFromDate;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.Label lblCompleteDate;
		protected System.Web.UI.WebControls.Label lblComplete;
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
			// OrderHeadId must be set first, or the null ViewState entry throws on ToString. An
			// empty id leaves the labels untouched.
			string cid = ViewState["ID"].ToString();
			if (cid != "")
			{
				Instruction my = new Instruction();
				my.Id = cid;
				my.Retrieve();
				if	(	my.IsPersistent)
				{
					lblSerialNO.Text = HttpUtility.HtmlEncode(my.SerialNO) ;
					lblLine.Text = LineSystem.GetLineCode(my.LineId);
					lblFlag.Text = InstructionSystem.GetFlagName(my.Flag);
					lblInsertDate.Text = my.InsertDate.ToString();
					lblInsertOperater.Text = HttpUtility.HtmlEncode(my.InsertOperater);
					lblRemark.Text= Common.GetHtmlCode(my.Remark);
					// ToShortDateString uses the current culture's short date pattern and drops
					// the time, while InsertDate keeps its full ToString output.
					lblFromDate.Text = my.FromDate.ToShortDateString();
					lblEndDate.Text = my.EndDate.ToShortDateString();
					// Completion is shown only for the flags "O", "A" and "C". For any other flag,
					// lblComplete is hidden and the date is cleared, so a rebind never leaves an
					// old date visible.
					if (my.Flag=="O" || my.Flag=="A" || my.Flag=="C")
					{
						lblComplete.Visible=true;
						lblCompleteDate.Text = my.CompleteDate.ToShortDateString();
					}
					else
					{
						lblComplete.Visible=false;
						lblCompleteDate.Text="";
					}
				}
			}
		}

		/// <summary>
		/// Shares the ViewState key "ID" with Bind; reading it before any set throws.
		/// </summary>
		public string OrderHeadId 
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
