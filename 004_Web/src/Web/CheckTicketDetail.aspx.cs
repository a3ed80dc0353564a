/*
 * Shows one check ticket read-only. On first load the page takes the Id query value, loads that
 * ticket and copies its fields into labels and into paired Y/N check boxes. Foreign ids for line,
 * BOM, instruction and order are turned into display codes or names through business facade
 * lookups, so the raw ids are not shown. Free-text fields are HTML-encoded before they go into
 * labels. Nothing is written back, and postbacks skip the binding.
 */
namespace Evmero.Syvitor.Web
{
	using System;
	using System.Web;
	using Evmero.Syvitor.BusinessRules; 

	/// <summary>
	///		送检单详情
	/// </summary>
	public class CheckTicketDetail : Evmero.Syvitor.Web.BasePage
	{
		protected System.Web.UI.WebControls.Label lblCompanyName;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblLine;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblQuantity;
		protected System.Web.UI.WebControls.Label lblPeriod;
		protected System.Web.UI.WebControls.Label lblInstruction;
		protected System.Web.UI.WebControls.Label lblOrderHead;
		protected System.Web.UI.WebControls.Label lblCheckDate1;
		protected System.Web.UI.WebControls.Label lblCheckDate2;
		protected System.Web.UI.WebControls.Label lblCheckDate3;
		protected System.Web.UI.WebControls.Label lblCheckOperater1;
		protected System.Web.UI.WebControls.Label lblCheckOperater3;
		protected System.Web.UI.WebControls.Label lblCheckOperater2;
		protected System.Web.UI.WebControls.Label lblUntiBox;
		protected System.Web.UI.WebControls.Label lblOther;
		protected System.Web.UI.WebControls.Label lblBoxs;
		protected System.Web.UI.WebControls.Label lblMonth;
		protected System.Web.UI.WebControls.Label lblYear;
		protected System.Web.UI.WebControls.Label lblDay;
		protected System.Web.UI.WebControls.Label lblHour;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label lblCode;
		/// <summary>
		/// Each Y/N pair is set together in BindGrid, so at most one box of a pair is checked and
		/// the pair reads as a single flag.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chkTodayY;
		protected System.Web.UI.WebControls.CheckBox chkTodayN;
		protected System.Web.UI.WebControls.CheckBox chkValue1Y;
		protected System.Web.UI.WebControls.CheckBox chkValue1N;
		protected System.Web.UI.WebControls.CheckBox chkValue2Y;
		protected System.Web.UI.WebControls.CheckBox chkValue2N;
		protected System.Web.UI.WebControls.CheckBox chkValue3Y;
		protected System.Web.UI.WebControls.CheckBox chkValue3N;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label lblFlag;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Label lblTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			Evmero.Syvitor.Framework.Principal user;	//主体
			// The user is fetched first because its Id is what the permission check needs; the
			// check runs on every request, postbacks included, before any data is bound.
			user = this.CurrentUser();	//记录主体信息
			this.CheckPermissionPage(user.Id, "", "604");
			
			// Binding happens only on the first request, so BindGrid runs once per visit to the
			// page.
			if(!this.Page.IsPostBack)
			{
				this.BindGrid();
			}
		}
		
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindGrid()
		{
			string id = "";

			// Without an Id query value, id stays empty and BindGrid leaves every label blank
			// without showing a message.
			if(this.Request.QueryString["Id"] != null)
			{
				id = this.Request.QueryString["Id"];
			}

			if( id != "")
			{
				CheckTicket ct = new CheckTicket();
				ct.Id = id;
				ct.Retrieve();
				// Labels are filled only when IsPersistent is true after Retrieve; if no stored
				// ticket matches the Id, the page stays blank and shows no error.
				if(ct.IsPersistent)
				{
					Evmero.Syvitor.BusinessRules.Config cfg =  Evmero.Syvitor.BusinessFacade.ConfigSystem.GetConfig();
					// The company name is set only when a config object comes back; otherwise the
					// label keeps its markup text.
					if (cfg != null)
					{
						this.lblCompanyName.Text = cfg.CompanyName;
					}
					// Label.Text is written to the page as raw HTML, so user-entered text such as
					// code, period and operator is HtmlEncoded first.
					this.lblCode.Text = HttpUtility.HtmlEncode(ct.Code);
					this.lblFlag.Text = Evmero.Syvitor.BusinessFacade.ProductSystem.GetCheckTicketFlagName(ct.Flag);
					this.lblLine.Text = Evmero.Syvitor.BusinessFacade.LineSystem.GetLineCode(ct.LineId);
					this.lblName.Text = Evmero.Syvitor.BusinessFacade.BOMSystem.GetBOMName(ct.BOMCode);
					this.lblQuantity.Text = ct.Quantity.ToString();
					this.lblPeriod.Text = HttpUtility.HtmlEncode(ct.Period);
					this.lblInstruction.Text = Evmero.Syvitor.BusinessFacade.InstructionSystem.GetInstructionCode(ct.InstructionId);
					this.lblOrderHead.Text = Evmero.Syvitor.BusinessFacade.OrderTicketSystem.GetOrderCode(ct.OrderHeadId);
					this.lblRemark.Text = Evmero.Syvitor.Framework.Common.GetHtmlCode(ct.Remark);
					this.lblInsertDate.Text = ct.InsertDate.ToString();
					this.lblInsertOperater.Text = HttpUtility.HtmlEncode(ct.InsertOperater);

					// Each of BoxUnit, Boxs and Other falls back to the text "0" when its string
					// form is empty; otherwise that string is shown as it is.
					if(ct.BoxUnit.ToString() != "")
					{
						this.lblUntiBox.Text = ct.BoxUnit.ToString();
					}
					else
					{
						this.lblUntiBox.Text = "0";
					}
					
					if(ct.Boxs.ToString() != "")
					{
						this.lblBoxs.Text = ct.Boxs.ToString();
					}
					else
					{
						this.lblBoxs.Text = "0";
					}

					if(ct.Other.ToString() != "")
					{
						this.lblOther.Text = ct.Other.ToString();
					}
					else
					{
						this.lblOther.Text = "0";
					}

					// Only the exact value "Y" checks the Y box; any other TodayOut value, null
					// included, checks the N box.
					if(ct.TodayOut == "Y")
					{
						this.chkTodayY.Checked = true;
						this.chkTodayN.Checked = false;
					}
					else
					{
						this.chkTodayY.Checked = false;
						this.chkTodayN.Checked = true;
					}

					// Year, month, day and hour of InDate are shown only for flag "C"; for any
					// other flag those four labels keep their markup values.
					if(ct.Flag =="C")
					{
						this.lblYear.Text = ct.InDate.Year.ToString();
						this.lblMonth.Text = ct.InDate.Month.ToString();
						this.lblDay.Text = ct.InDate.Day.ToString();
						this.lblHour.Text = ct.InDate.Hour.ToString();
					}

					// Each of the three checks is shown only when its value is non-null and
					// non-empty, and then any value other than "Y" counts as N. For example, a
					// ticket with only CheckValue1 set leaves the date, boxes and operator of
					// checks 2 and 3 blank.
					if(ct.CheckValue1 != null && ct.CheckValue1 != "")
					{
						// ToShortDateString formats the date by the server's current culture.
						this.lblCheckDate1.Text = ct.CheckDate1.ToShortDateString();
						if(ct.CheckValue1 == "Y")
						{
							this.chkValue1Y.Checked = true;
							this.chkValue1N.Checked = false;
						}
						else
						{
							this.chkValue1Y.Checked = false;
							this.chkValue1N.Checked = true;
						}
						this.lblCheckOperater1.Text = HttpUtility.HtmlEncode(ct.CheckOperater1);
					}
					if(ct.CheckValue2 != null && ct.CheckValue2 != "")
					{
						this.lblCheckDate2.Text = ct.CheckDate2.ToShortDateString();
						if(ct.CheckValue2 == "Y")
						{
							this.chkValue2Y.Checked = true;
							this.chkValue2N.Checked = false;
						}
						else
						{
							this.chkValue2Y.Checked = false;
							this.chkValue2N.Checked = true;
						}
						this.lblCheckOperater2.Text = HttpUtility.HtmlEncode(ct.CheckOperater2);
					}
					if(ct.CheckValue3 != null && ct.CheckValue3 != "")
					{
						this.lblCheckDate3.Text = ct.CheckDate3.ToShortDateString();
						if(ct.CheckValue3 == "Y")
						{
							this.chkValue3Y.Checked = true;
							this.chkValue3N.Checked = false;
						}
						else
						{
							this.chkValue3Y.Checked = false;
							this.chkValue3N.Checked = true;
						}
						this.lblCheckOperater3.Text = HttpUtility.HtmlEncode(ct.CheckOperater3);
					}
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
			// Load is wired to Page_Load inside InitializeComponent, which runs before
			// base.OnInit.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
