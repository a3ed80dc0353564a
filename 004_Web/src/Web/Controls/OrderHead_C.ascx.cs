/*
 * User control that displays one order header. The host assigns OrderHeadId and then calls Bind,
 * which retrieves the OrderHead and fills the labels. The customer id and flag are turned into
 * display text through CustomSystem and OrderTicketSystem. Bind calls ToString on ViewState["ID"],
 * so the id must be set before Bind is called.
 */
using System;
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
    ///		OrderHead_C 的摘要说明。
    /// </summary>
    public abstract class OrderHead_C : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label lblCustomCode;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label lblFlag;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label lblInsertOperater;
        protected System.Web.UI.WebControls.Label lblInsertDate;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label lblRemark;
        protected System.Web.UI.WebControls.Label lblOrderHeadCode;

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
            // An empty id leaves the labels as they are.
            if (Id!="")
            {
                OrderHead oh=new OrderHead();
                oh.Id=Id;
                oh.Retrieve();
                // IsPersistent is false when no header matched the id, and then nothing is shown.
                if(oh.IsPersistent)
                {
                    lblOrderHeadCode.Text=oh.Code;
                    // The label shows the code and name that CustomSystem returns for the stored
                    // customer id.
                    lblCustomCode.Text=CustomSystem.GetCustomCodeName(oh.CustomId);
                    // The stored flag is shown as the name returned by
                    // OrderTicketSystem.GetFlagName.
                    lblFlag.Text=OrderTicketSystem.GetFlagName(oh.Flag);
                    // The insert date is shown with its time.
                    lblInsertDate.Text=oh.InsertDate.ToString();
                    lblInsertOperater.Text=oh.InsertOperater;
                    // The remark is passed through Common.GetHtmlCode.
                    lblRemark.Text=Common.GetHtmlCode(oh.Remark);
                }
            }
        }

        public string OrderHeadId
        {
            // The getter throws if the id was never set.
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
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
