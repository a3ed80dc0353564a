/*
 * Lets a user create an Instruction record, then sends them to InstructionAdd2.aspx to continue
 * with it. On the first request the page checks permission "202", fills the line list with lines
 * from LineSystem.AllLine("Y"), sets two year/month/day date pickers to today, and pre-fills the
 * operator, insert time and a generated serial number. Changing a picker's year or month rebuilds
 * that picker's day list. The Add click checks the remark length and that the serial is unique,
 * then builds and saves the Instruction. After saving it redirects with the new id, and a
 * primary-key conflict is reported on the page instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using PersistenceLayer;

namespace Evmero.Syvitor.Web
{
	public class InstructionAdd1 : BasePage
	{
        protected Label lblTitle;
        protected Label lblCode;
        protected RequiredFieldValidator reqId;
        protected ValidationSummary ErrorSummary;
        protected Label Label1;
        protected RequiredFieldValidator ReqPWD;
        protected Label Label9;
        protected TextBox txtRemark;
        protected Label Label3;
        protected Label Label4;
        protected Label lblInsertOperater;
        protected Label Label5;
        protected Label lblInsertDate;
        protected Button btnAdd;
        protected Button btnGoBack;
        protected Label lblMessage;
        protected TextBox txtSerialNO;
        protected DropDownList ddlLine;
        protected DropDownList drpDay;
        protected DropDownList drpMonth;
        protected DropDownList drpYear;
        protected DropDownList drpEDay;
        protected DropDownList drpEMonth;
        protected DropDownList drpEYear;
        protected Label Label2;
        protected Label Label6;
        protected HtmlTable tableMod;

		private void Page_Load(object sender, System.EventArgs e)
		{
            //CheckPermission
            Principal p                              =   this.CurrentUser();
            // Runs on every request, postbacks included, and before the click and selection
            // handlers run.
            this.CheckPermissionPage(p.Id,"","202");
            // Hidden on each request so that a message from an earlier postback does not linger;
            // the handlers make it visible again when they set one.
            lblMessage.Visible         =   false;  
	        GoBackFunction(this.btnGoBack);//返回原页面


		    // Only the first request fills the controls; on postback view state keeps the lists
		    // and the user's selections, which rebinding here would reset.
		    if(!this.Page.IsPostBack)
		    {	
		        DataTable dt           =   LineSystem.AllLine("Y");
		        Common.BindDrop(ddlLine,dt,"Code","Id");
                Common.BindDropDate(this.drpYear,this.drpMonth,this.drpDay);
                Common.BindDropDate(this.drpEYear,this.drpEMonth,this.drpEDay);
                // Both the start and end pickers open on today's date.
                Common.BindDrop(this.drpYear,this.drpMonth,this.drpDay,System.DateTime.Now);
                Common.BindDrop(this.drpEYear,this.drpEMonth,this.drpEDay,System.DateTime.Now);
                this.lblInsertDate.Text=System.DateTime.Now.ToString();
                // The Add handler reads the operator id back from this label, not from the current
                // user.
                this.lblInsertOperater.Text=this.CurrentUser().Id;
                // The serial is an editable text box, so the Add handler checks it for uniqueness
                // again rather than relying on the generator.
                this.txtSerialNO.Text=UniqueSerialGenerator.GetSerialNo();                
		    }                                                      
		}
		
        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpYear_SelectedIndexChanged);
            this.drpMonth.SelectedIndexChanged += new System.EventHandler(this.drpMonth_SelectedIndexChanged);
            this.drpEYear.SelectedIndexChanged += new System.EventHandler(this.drpEYear_SelectedIndexChanged);
            this.drpEMonth.SelectedIndexChanged += new System.EventHandler(this.drpEMonth_SelectedIndexChanged);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

	  
	    private void btnAdd_Click(object sender, System.EventArgs e)
		{
            // Stops when the remark is over 500 characters, passing the failure text to the
            // helper.
            if(!Common.CheckMultTextBox(txtRemark,lblMessage,"失败：备注只允许500个字符之内",500))
            {
                return ;	
			}

            string strSerialNO = txtSerialNO.Text.Trim();
            //检查是否唯一
            if(!OrderTicketSystem.CheckOrderTicketIsUnique(strSerialNO))
            {
                this.lblMessage.Text   =   "失败： 定单号已经存在,请确保唯一";
                this.lblMessage.Visible=   true;
                return ;	
            }
            Instruction w              =   new Instruction();
            // The record id comes from LoginSystem.GetTableId for "Instruction" and is separate
            // from the serial number.
            w.Id                       =   LoginSystem.GetTableId("Instruction").ToString();
            w.SerialNO                 =   this.txtSerialNO.Text.Trim();

            // With an empty line list SelectedItem would be null, so LineId falls back to an empty
            // string.
            if(this.ddlLine.Items.Count> 0 )
            {
                w.LineId               =   ddlLine.SelectedItem.Value;
            }
            else
            {
                w.LineId               =   "";
            }
                      
            w.Remark                   =   txtRemark.Text.Trim();
            w.Flag                     =   "Y";
            w.InsertDate               =   System.DateTime.Now;                
            w.InsertOperater           =   this.lblInsertOperater.Text.Trim();
            // CompleteDate is given the value of Common.NullDate instead of being left at its
            // default.
            w.CompleteDate             =   Common.NullDate();
            w.FromDate                 =   Common.GetApplicationTime(drpYear,drpMonth,drpDay);
            w.EndDate                  =   Common.GetApplicationTime(drpEYear,drpEMonth,drpEDay);
            try
            {
                w.Save();                
            }
            catch(LeaseException ee)
            {
                // Only a primary-key conflict is turned into a page message; any other
                // LeaseException is rethrown to the caller.
                if(ee.ErrorType==LeaseExceptionType.PrimaryConflictException)
                {
                    this.lblMessage.Text   =   "失败：新增记录时,主关键字冲突";
                    this.lblMessage.Visible=   true;                    
                    return ;
                }
                else
                {
                    throw ee;
                }
            }
            //the output message
            lblMessage.Text            =   "成功：新增记录成功";
            lblMessage.Visible         =   true;
            // The new id is passed as the IID query value, and Response.End stops the rest of the
            // request.
            Response.Redirect("InstructionAdd2.aspx?IID="+w.Id);        
            Response.End();
	     }

        private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebuilds the start day list from the selected year and month, so a year change alone
            // can change how many days February gets; Convert.ToInt16 throws if a value is not
            // numeric.
            Common.BindDayTo(drpDay,Convert.ToInt16(this.drpYear.SelectedItem.Value),Convert.ToInt16(drpMonth.SelectedItem.Value));
        }

        private void drpMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Common.BindDayTo(drpDay,Convert.ToInt16(this.drpYear.SelectedItem.Value),Convert.ToInt16(drpMonth.SelectedItem.Value));
        }

        private void drpEYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Same rebuild for the end picker, using its own year and month lists.
            Common.BindDayTo(drpEDay,Convert.ToInt16(this.drpEYear.SelectedItem.Value),Convert.ToInt16(drpEMonth.SelectedItem.Value));
        }

        private void drpEMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Common.BindDayTo(drpEDay,Convert.ToInt16(this.drpEYear.SelectedItem.Value),Convert.ToInt16(drpEMonth.SelectedItem.Value));
        }
	}
}
