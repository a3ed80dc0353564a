/*
 * Collects the header of a new over-take record. On first load it pre-fills a code made of "o"
 * plus a serial number, fills the line and customer lists, and shows the current time and user. On
 * Add it checks the remark length and the code's uniqueness, builds an OverTake with a fresh table
 * id and Flag "N", saves it, and redirects to OverTakeAdd2.aspx with the new id in OTID so its
 * detail lines can be entered there. A primary-key conflict during Save is reported on lblMessage,
 * and any other LeaseException is rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Evmero.Syvitor.BusinessFacade;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.Framework;
namespace Evmero.Syvitor.Web
{
	public class OverTakeAdd1 : BasePage 
	{
		#region web to do

		#region webcontrols to do
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlLine;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWD;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;
		protected System.Web.UI.WebControls.DropDownList ddlCustom;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.Label lblMessage;
		#endregion
		
	
		private void Page_Load(object sender, System.EventArgs e) 
		{
			//权限设定
			Principal p=CurrentUser();
			CheckPermissionPage(p.Id,"","205");

			//写删除的时候的Script
			ResponseWriteDeleteScript();
			// The message label is hidden on every request, so a message set by a click handler
			// shows only in the response that set it.
			lblMessage.Visible=false;
			// The pre-filled values are set only on the first request; postbacks keep the posted
			// values, so the code is not replaced by a new serial number.
			if(!Page.IsPostBack)
			{
				//获取超领单号
				this.txtCode.Text="o"+UniqueSerialGenerator.GetSerialNo();

				//生产线
				DataTable dtLine=LineSystem.AllLine("Y");
				Common.BindDrop(ddlLine,dtLine,"Code","Id");

				//客户
				DataTable dt=CustomSystem.AllCustom("Y");
				Common.BindDrop(ddlCustom,dt,"Code","Id");
				//记录添加人和操作人
				this.lblInsertDate.Text=DateTime.Now.ToString();
				// The operator shown here is read back from this label and stored as
				// InsertOperater when the record is saved.
				this.lblInsertOperater.Text=CurrentUser().Id;
			}
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			// Returns to MaterielOTWeb.aspx without saving anything.
			Response.Redirect("MaterielOTWeb.aspx",true);
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			//检测备注是否超过500个字符
			if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许500个字符之内",500))
			{
				return;
			}
			string code=txtCode.Text.Trim();
			// Uniqueness is checked before a key is taken, so a duplicate code returns without
			// calling GetTableId.
			if(!InventorySystem.CheckOverTakeIsUnique(code))
			{
				lblMessage.Text="失败： 超领单号已经存在,请确保唯一";
				lblMessage.Visible=true;
				return;
			}

			OverTake overTake=new OverTake();

			//设置主键
			overTake.Id=LoginSystem.GetTableId("OverTake").ToString();
			// The Id from GetTableId is the stored key, separate from the user-visible Code
			// checked above.
			overTake.Code=code;
			overTake.CustomId=ddlCustom.SelectedItem.Value;
			overTake.Flag="N";
			overTake.InsertDate=DateTime.Now;
			overTake.InsertOperater=lblInsertOperater.Text.Trim();
			overTake.LineId=ddlLine.SelectedItem.Value;
			overTake.Remark=txtRemark.Text;
		
			try
			{
				overTake.Save();
			}
			catch(LeaseException ex)
			{
                 if(ex.ErrorType==LeaseExceptionType.PrimaryConflictException)
				 {
					 lblMessage.Text="失败：新增记录时,主关键字冲突";
					 lblMessage.Visible=true;
					 return;
				 }
				 else
					 throw ex;
			}
			lblMessage.Text="成功：新增记录成功";
			lblMessage.Visible=true;
			// The new record's Id, not its Code, is passed on as OTID; OverTakeAdd2 reads that
			// parameter to load this header and attach lines to it.
			Response.Redirect("OverTakeAdd2.aspx?OTID="+overTake.Id,true);


		}

		#endregion
	}
}
