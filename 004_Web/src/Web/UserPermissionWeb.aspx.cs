/*
 * Lets an operator edit one user's page permissions as tick lists grouped by catalog and save
 * them. On the first request, Page_Load fills the user drop-down and InitPageContent builds the
 * table, ticking each page that CheckPermission grants. Each postback rebuilds identical rows
 * through InitPageContentAgain so the posted ticks land back in them. A user change re-ticks the
 * lists from stored permissions via BindDrop, and the save button sends every ticked page code to
 * SavePermission. The page lists stay enabled, so the operator can change ticks before saving.
 */
using System;
using System.Web.UI.WebControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessFacade;

namespace Evmero.Syvitor.Web
{
	/// <summary>
	/// UserPermissionWeb 的摘要说明。
	/// </summary>
	public class UserPermissionWeb : Evmero.Syvitor.Web.BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// Built entirely in code as alternating rows: one with a catalog CheckBox, then one with
		/// that catalog's CheckBoxList of pages.
		/// </summary>
		protected System.Web.UI.WebControls.Table tablePermission;
		protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnGoBack;
        protected System.Web.UI.WebControls.DropDownList ddlUser;

		#region 页面事件
		private void Page_Load(object sender, System.EventArgs e)
		{
            Principal oPrincipal = CurrentUser();
            // Checked on every request, postbacks included, with page code "302" and "Y" as the
            // second argument, before any data is loaded.
            CheckPermissionPage(oPrincipal.Id, "Y", "302");
			this.ResponseWriteDeleteScript();
			// Reset each time, so a save result appears only on the response produced by that
			// save.
			this.lblMessage.Visible = false;
			this.GoBackFunction(btnGoBack);
			if (!Page.IsPostBack)
			{
                System.Data.DataTable dt = LoginSystem.AllUser("", "", "", "Y");
                DropDownList ddlTarget = this.ddlUser;
                ddlTarget.Items.Clear();
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // Text is Id[Name] and value is Id; for example, Id u01 and Name Li show
                    // "u01[Li]" with value "u01".
                    ddlTarget.Items.Add(new ListItem(dr["Id"].ToString() + "[" + dr["Name"].ToString() + "]", dr["Id"].ToString()));
                }
                ddlTarget.DataBind();
                // Must follow the fill and precede InitPageContent, which uses SelectedItem for
                // the initial ticks. With no UserID given, the first user in the list is the one
                // shown.
                if (Request.QueryString["UserID"] != null && Request.QueryString["UserID"] != "")
                {
                    Framework.Common.SelectFlg(ddlUser, Request.QueryString["UserID"]);
                }
                this.InitPageContent();
			}

            // Controls added in code must exist again before postback data can be applied.
            // Rebuilding here in Load, with the IDs of the last response, lets ASP.NET put the
            // browser's ticks back before BindDrop or btnSave_Click run.
            if (IsPostBack)
            {
                this.InitPageContentAgain();
            }

		}

        #endregion 

        #region 其他函数
        /// <summary>
        /// For each catalog row i, adds checkbox "Cat{i}" followed by list "List{i}" of that
        /// catalog's pages, each selected when CheckPermission grants its code to the chosen user.
        /// Nothing is built when the drop-down is empty.
        /// </summary>
        private void InitPageContent()
        {
            if (ddlUser.Items.Count > 0)
            {
                string strUserID = ddlUser.SelectedItem.Value;
                System.Data.DataView dv = LoginSystem.GetCatalog("Y").DefaultView;
                int i = 0;
                // i starts at 0 and numbers catalog rows, giving the ID suffix and the ChangeAll
                // argument; the third catalog yields Cat2, List2 and ChangeAll('2').
                foreach (System.Data.DataRowView drvChild in dv)
                {
                    if (dv.Count > 0)
                    {
                        //  绑定数据
                        TableRow tExist = new TableRow();
                        TableCell tcExist = new TableCell();
                        CheckBox chkExist = new CheckBox();
                        chkExist.ID = "Cat" + i.ToString();
                        chkExist.AutoPostBack = false;
                        chkExist.Style.Add("width", "90%");
                        chkExist.Checked = false;
                        chkExist.Text = drvChild["Name"].ToString();
                        chkExist.ToolTip = drvChild["Id"].ToString();
                        chkExist.Attributes.Add("onClick", "ChangeAll('" + i.ToString() + "')");
                        tcExist.Controls.Add(chkExist);
                        tExist.Cells.Add(tcExist);
                        tablePermission.Rows.Add(tExist);
                        // No Enabled setting here, so the list stays editable and ticks made in
                        // the browser post back.
                        CheckBoxList chklst = new CheckBoxList();
                        chklst.ID = "List" + i.ToString();
                        chklst.RepeatColumns = 4;
                        chklst.RepeatDirection = RepeatDirection.Horizontal;
                        chklst.Style.Add("width", "90%");
                        // Page Name becomes the item text and page Code its value, the key tested
                        // by CheckPermission and saved by btnSave_Click.
                        System.Data.DataView subdv = LoginSystem.GetPage(drvChild["Id"].ToString(), "Y").DefaultView;
                        int count = subdv.Count;
                        for (int n = 0; n < count; n++)
                        {
                            string strName = subdv[n]["Name"].ToString();
                            string strCode = subdv[n]["Code"].ToString();
                            ListItem li = new ListItem(strName, strCode);
                            if (LoginSystem.CheckPermission(strUserID, "", strCode))
                            {
                                li.Selected = true;
                            }
                            else
                            {
                                li.Selected = false;
                            }
                            chklst.Items.Add(li);
                        }
                        TableRow t = new TableRow();
                        TableCell tc = new TableCell();
                        t.CssClass = "Table_General";
                        tc.HorizontalAlign = HorizontalAlign.Center;
                        tc.Controls.Add(chklst);
                        t.Cells.Add(tc);
                        tablePermission.Rows.Add(t);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Rebuilds the same rows as InitPageContent, in the same catalog order and with matching
        /// IDs, but with every page unticked, so only posted data or BindDrop sets the ticks.
        /// </summary>
        private void InitPageContentAgain()
        {
            string strUserID = ddlUser.SelectedItem.Value;
            System.Data.DataView dv = LoginSystem.GetCatalog("Y").DefaultView;
            int i = 0;
            foreach (System.Data.DataRowView drvChild in dv)
            {
                if (dv.Count != 0)
                {
                    //  绑定数据
                    TableRow tExist = new TableRow();
                    TableCell tcExist = new TableCell();
                    CheckBox chkExist = new CheckBox();
                    chkExist.ID = "Cat" + i.ToString();
                    chkExist.Style.Add("width", "90%");
                    chkExist.Checked = false;
                    chkExist.Text = drvChild["Name"].ToString();
                    chkExist.ToolTip = drvChild["Id"].ToString();
                    chkExist.AutoPostBack = false;
                    chkExist.Attributes.Add("onClick", "ChangeAll('" + i.ToString() + "')");
                    tcExist.Controls.Add(chkExist);
                    tExist.Cells.Add(tcExist);
                    tablePermission.Rows.Add(tExist);
                    CheckBoxList chklst = new CheckBoxList();
                    chklst.ID = "List" + i.ToString();
                    chklst.RepeatColumns = 4;
                    chklst.RepeatDirection = RepeatDirection.Horizontal;
                    chklst.Style.Add("width", "90%");
                    System.Data.DataView subdv = LoginSystem.GetPage(drvChild["Id"].ToString(), "Y").DefaultView;
                    int count = subdv.Count;
                    for (int n = 0; n < count; n++)
                    {
                        string strName = subdv[n]["Name"].ToString();
                        string strCode = subdv[n]["Code"].ToString();
                        ListItem li = new ListItem(strName, strCode);
                        chklst.Items.Add(li);
                    }
                    TableRow t = new TableRow();
                    TableCell tc = new TableCell();
                    t.CssClass = "Table_General";
                    tc.HorizontalAlign = HorizontalAlign.Center;
                    tc.Controls.Add(chklst);
                    t.Cells.Add(tc);
                    tablePermission.Rows.Add(t);
                }
                i++;
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired before base.OnInit so Page_Load is attached to Load in time.
        /// </summary>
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
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.ddlUser.SelectedIndexChanged += new System.EventHandler(this.ddlUser_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        #region 页面变化事件

        private void ddlUser_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reached after Page_Load has already recreated the table for this postback.
            BindDrop();
        }

        #endregion 

        #region 业务函数

        /// <summary>
        /// Disables saving when the drop-down has no users, then walks the table anyway. Each
        /// catalog checkbox is cleared, and each page item is selected exactly when CheckPermission
        /// grants it to the selected user, replacing whatever ticks were posted.
        /// </summary>
        private void BindDrop()
        {
            if (ddlUser.Items.Count <= 0)
            {
                btnSave.Enabled = false;
            }

            foreach (TableRow tRow in this.tablePermission.Rows)
            {
                foreach (TableCell tCell in tRow.Cells)
                {
                    // Compares the exact type name, so CheckBoxList cells fall to the else branch:
                    // row Cat1 is handled here, row List1 below.
                    if (tCell.Controls[0].GetType().Name == "CheckBox")
                    {
                        ((CheckBox)tCell.Controls[0]).Checked = false;
                    }
                    else
                    {
                        // The foreach casts each control in the cell to CheckBoxList; the builders
                        // place a single list in such cells.
                        foreach (CheckBoxList chklst in tCell.Controls)
                        {
                            foreach (ListItem li in chklst.Items)
                            {
                                if (LoginSystem.CheckPermission(ddlUser.SelectedItem.Value, "", li.Value))
                                {
                                    li.Selected = true;
                                }
                                else
                                {
                                    li.Selected = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion 

        #region 按钮事件

        /// <summary>
        /// Gathers the Code of every selected item from all lists into arrList and passes it, with
        /// the selected user's Id, to SavePermission, which returns the bool that picks the
        /// message. If the user selection changed in the same postback, BindDrop runs first, so the
        /// stored ticks of the new user are what get saved.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            foreach (TableRow tRow in this.tablePermission.Rows)
            {
                foreach (TableCell tCell in tRow.Cells)
                {
                    // Catalog checkboxes are only cleared; they contribute no codes.
                    if (tCell.Controls[0].GetType().Name == "CheckBox")
                    {
                        ((CheckBox)tCell.Controls[0]).Checked = false;
                    }
                    else
                    {
                        foreach (CheckBoxList chklst in tCell.Controls)
                        {
                            foreach (ListItem li in chklst.Items)
                            {
                                if (li.Selected)
                                {
                                    arrList.Add(li.Value);
                                }
                            }
                        }
                    }
                }
            }
            // For example, ticked items with codes A and B send [A, B], and nothing ticked sends
            // an empty list.
            if (LoginSystem.SavePermission(ddlUser.SelectedItem.Value, arrList))
            {
                lblMessage.Text = "成功：修改用户权限成功";
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Text = "失败：在修改用户权限中遇到错误";
                lblMessage.Visible = true;
            }
        }

        #endregion 

    }
}
