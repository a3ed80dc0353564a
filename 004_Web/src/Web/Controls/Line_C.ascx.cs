/*
 * User control that displays one production line record. The host sets CID, which stores the id in
 * ViewState["ID"], and then calls Bind, which retrieves the Line and copies its fields into the
 * labels. The id survives postbacks in view state, but the control never calls Bind itself,
 * because Page_Load is empty. CID must therefore be set before Bind, since Bind calls ToString on
 * the stored id.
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
    ///		Line_C 的摘要说明。
    /// </summary>
    public abstract class Line_C : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblCode;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label lblFlag;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label lblInsertOperater;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label lblRemark;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label lblMaster;
        protected System.Web.UI.WebControls.Label lblInsertDate;

        private void Page_Load(object sender, System.EventArgs e)
        {			
        }

        public void Bind()
        {
            //根据ID显示具体生产线信息
            string Id=this.ViewState["ID"].ToString();
            // An empty id leaves the labels unchanged.
            if (Id!="")
            {
                Line line=new Line();
                line.Id=Id;
                line.Retrieve();
                // IsPersistent is false when no stored row matched the id, and then nothing is
                // shown.
                if(line.IsPersistent)
                {
                    lblCode.Text=line.Code;
                    lblName.Text=line.Name;
                    lblMaster.Text=line.Master;
                    lblFlag.Text=line.Flag;
                    // The full date and time is shown here, unlike the short date used on
                    // BOMDetail.
                    lblInsertDate.Text=line.InsertDate.ToString();
                    lblInsertOperater.Text=line.InsertOperater;
                    // The remark goes through Common.GetHtmlCode before display, while the other
                    // fields are assigned as they are.
                    lblRemark.Text=Common.GetHtmlCode(line.Remark);
                }
            }
        }

        public string CID
        {
            // The getter calls ToString on the view state entry, so reading CID before it has been
            // set throws.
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
