/*
 * Administrator page for adding, editing and deleting user records. Page_Load calls
 * CheckPermissionPage with code "301". On the first request it opens edit mode when an Id query
 * value is present, where InitUpdate loads the record and shows the update and delete buttons.
 * Otherwise it opens add mode, where InitAdd clears the form and shows the add button. The add and
 * update handlers share BindAttribute to build a User from the form. The reserved "admin" account
 * keeps IsSuper "Y" and cannot be deleted.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Evmero.Syvitor.Framework;
using Evmero.Syvitor.BusinessRules;
using Evmero.Syvitor.BusinessFacade;
using PersistenceLayer;

namespace Evmero.Syvitor.Web
{
	public class UserModWeb : BasePage
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqId;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.CheckBox chkFlag;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblInsertOperater;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblInsertDate;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnGoBack;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ValidationSummary ErrorSummary;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPWD;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtPWDCM;
		protected System.Web.UI.WebControls.TextBox txtTel;
		protected System.Web.UI.WebControls.CheckBox chkIsSuper;
		protected System.Web.UI.WebControls.Label lblCode;
		/// <summary>
		/// Keeps the Id loaded in edit mode; btnUpdate_Click refuses to save when the posted txtId
		/// no longer matches it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtIdHide;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RegPWD;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWD;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqPWDCM;
		protected System.Web.UI.WebControls.Label lblAle;
		protected System.Web.UI.WebControls.Label lblPWDAle;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.HtmlControls.HtmlTable tableMod;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//需要先验证授权

			Principal cUser = CurrentUser();
			CheckPermissionPage(cUser.Id,"Y","301");

			ResponseWriteDeleteScript();

			lblMessage.Visible = false;

			//Delete
			this.btnDelete.Attributes.Add("onClick","javascript:return confirm('确定要删除此记录吗?');");

			//转向前页面传回值:XX=XX&XX=XX
			if(!Page.IsPostBack)
			{
				//未传回或传回错误值,认为是一个NEW
				if(Request.QueryString["Id"]!=null)
				{
					ViewState["Id"] = Request.QueryString["Id"];
				}
				else
				{
					ViewState["Id"] = "";
				}

				// An empty Id, such as "?Id=" with no value, also opens add mode.
				if(ViewState["Id"].ToString()!="")
				{
					//第一次访问数据编辑框
					InitUpdate();
				}
				else
				{
					//可能用来横向复制,编辑框出现后不显示删除按钮,加入按钮
					//出现,修改按钮出现
					InitAdd();
				}
			}
		}

		//初始化页面,如果isAdd为真,确保加入按钮出现，修改按钮消失,
		//如果isAdd为假,这种情况发生在选择了树结点的子结点,使得
		//新增可用,而修改和删除不可用
		private void InitButton(bool isAdd)
		{
			btnAdd.Visible = isAdd;
			btnUpdate.Visible = !isAdd;
			btnDelete.Visible = !isAdd;
		}

		//初始化更新状态编辑框,如果数据编辑也有主次从关系,
		//则基本上是把子表和附属表还当做主表处理。
		private void InitUpdate()
		{
			//从数据库中取出数据，放置页面信息
			InitButton(false);

			string id = ViewState["Id"].ToString();

			User rUser = new User();

			rUser.Id = id;

			rUser.Retrieve();

			//增强的安全机制，确保提交的是数据库里面的合法数据
			//这一点比delphi enterprise 里的fields验证更可控
			if(rUser.IsPersistent)
			{
				txtId.Text = rUser.Id;
				txtIdHide.Text = rUser.Id;
				txtPWD.Text = rUser.Password;
				txtPWDCM.Text = rUser.Password;
				txtName.Text = rUser.Name;
				txtTel.Text=rUser.Telephone;
				chkIsSuper.Checked = (rUser.IsSuper=="Y"?true:false);
				/*审核信息*/	lblInsertDate.Text = rUser.InsertDate.ToString();
				lblInsertOperater.Text = rUser.InsertOperater;
				/*生效否?*/		chkFlag.Checked = (rUser.Flag=="Y"?true:false);

				//禁止编辑用户名.
				txtId.Enabled = false;
				//禁止编辑 不能更改 只能增加(增加时恢复)
				ReqPWD.Enabled = false;
				// With the required validators off, a blank password passes validation, and
				// BindAttribute leaves the retrieved password in place.
				ReqPWDCM.Enabled = false;
				lblPWDAle.Text="[密码为空表示保持原密码不变]";
				lblPWDAle.Visible = true;

				if(rUser.Id.Trim().ToLower()=="admin")
				{
					lblAle.Text = "[此为系统保留管理员,不能删除]";
					lblAle.Visible = true;
				}
			}
			else
			{
				// When no row matches the Id, every action button except back is hidden, so a
				// stale Id cannot be saved or deleted.
				this.lblMessage.Text = "此记录可能已经删除，请返回刷新";
				this.lblMessage.Visible = true;

				//更新状态下记录不存在后,抑制其它按钮功能.
				btnAdd.Visible = false;
				btnDelete.Visible = false;
				btnUpdate.Visible = false;
				btnGoBack.Visible = true;
			}
		}


		//初始化插入状态编辑框
		private void InitAdd()
		{
			txtId.Text = "";
			txtPWD.Text="";
			txtPWDCM.Text="";
			txtTel.Text = "";
			txtName.Text = "";
			chkIsSuper.Checked = false;
			// New users default to active and not administrator. The operator and date labels are
			// for display only; BindAttribute sets the stored values at save time.
			chkFlag.Checked = true;
			lblInsertOperater.Text = CurrentUser().Id;
			
			lblInsertDate.Text = DateTime.Now.ToString();
			
			InitButton(true);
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
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// BindAttribute fills the new User from the form. When the Id box is empty, the Id
			// becomes the value that LoginSystem.GetTableId returns for "User".
			User rUser = new User();

			//绑定属性
			BindAttribute(rUser);

			//取标识列的下一个值
			//取表本身的IDENTITY属性
			if(rUser.Id == "")
				rUser.Id = LoginSystem.GetTableId("User").ToString();


			//保存记录
			//如果用户名存在,提示已经存在,
			bool isUnique = LoginSystem.CheckUserIsUnique(rUser);
			// Uniqueness is checked before saving; a duplicate user name stops here with a failure
			// message and nothing is written.
			if(!(isUnique)) 
			{
				lblMessage.Text = "失败：用户名已经存在,请确保唯一";
				lblMessage.Visible = true;
				return;
			}
			else
			{//捕获异常
				try
				{
					rUser.Save();
				}
				catch(Evmero.Syvitor.Framework.LeaseException er)
				{
					// A primary-key conflict raised by Save is shown as a failure message, and any
					// other LeaseException is rethrown.
					if(er.ErrorType==LeaseExceptionType.PrimaryConflictException)
					{
						lblMessage.Text = "失败：新增记录时,主关键字冲突";
						lblMessage.Visible = true;
						return;
					}
					else
						throw er;
				}
			}

			lblMessage.Text = "成功：新增记录成功";
			this.lblMessage.Visible = true;
		}

		//绑定属性
		private void BindAttribute(User u)
		{
			// On update this must run after Retrieve, so that values not on the form, and a blank
			// password, keep their stored values.
			u.Id = txtId.Text.Trim();
			u.Name = txtName.Text.Trim();
			u.IsSuper = (chkIsSuper.Checked?"Y":"N");
			if(u.Id.Trim().ToLower() == "admin")
			{
				u.IsSuper="Y";
			}
			if(!txtPWD.Text.Equals(""))
				u.Password = txtPWD.Text;
			u.Telephone=txtTel.Text.Trim();
			u.Flag = (chkFlag.Checked?"Y":"N");
			// Insert date and operator are set only for an unsaved record, so updates keep the
			// original audit values.
			if(!u.IsPersistent)
			{
				u.InsertDate = DateTime.Now;
				u.InsertOperater = CurrentUser().Id;
			}
		}

		
		//绑定属性值到FORM上显示
		private void SetFormBy(Custom c)
		{
			txtId.Text = c.Id;
			chkFlag.Checked = (c.Flag=="Y"?true:false);
			lblInsertDate.Text = c.InsertDate.ToString();
			lblInsertOperater.Text = c.InsertOperater;
		}


		/// <summary>
		/// Deletes by Id through LoginSystem.DeleteUser. The reserved admin account is refused
		/// before any database call. A CompareException, which the message reports as the row
		/// already being gone, becomes a failure message, while other LeaseExceptions propagate.
		/// </summary>
		public void DeleteRecord(User u)
		{
			//简单向导处理逻辑删除 普通记录物理删除
			if(u.Id.Trim().ToLower() == "admin")
			{
				lblMessage.Text = "失败：admin是系统保留管理员,无法删除";
				lblMessage.Visible = true;
				return;
			}
			try
			{
				LoginSystem.DeleteUser(u);
			}
			catch(Evmero.Syvitor.Framework.LeaseException er)
			{
				if(er.ErrorType==LeaseExceptionType.CompareException)
				{
					lblMessage.Text = "失败：删除记录遇到错误,记录已经不存在";
					lblMessage.Visible = true;
					return;
				}
				else
					throw er;
			}
			lblMessage.Text = "成功：删除记录成功";
			lblMessage.Visible = true;
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Only the Id is set on the User passed to DeleteRecord, and an empty Id does nothing.
			string id = txtId.Text.Trim();
			if(id!="")
			{
				User u = new User();
				u.Id = id;
				DeleteRecord(u);
			}
		}


		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			// Retrieving by the posted Id before binding means Save writes the stored row with
			// only the form fields changed.
			User rUser= new User();
			rUser.Id = txtId.Text.Trim();
			//先检索出整条记录
			rUser.Retrieve();
			//修改相应的要修改的字段的值
			BindAttribute(rUser);

			if(!this.txtIdHide.Text.Trim().Equals(txtId.Text.Trim()))
			{
				lblMessage.Text = "不能修改用户名,请设置未激活或删除";
				this.lblMessage.Visible = true;
				return;
			}

			//调用DAO更新记录
			rUser.Save();

			//更新成功,如果是更新状态更新,清除编辑信息
			lblMessage.Text = "成功：更新记录成功";
			this.lblMessage.Visible = true;
		}

		private void btnGoBack_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UserWeb.aspx");
			Response.End();
		}
	}
}
