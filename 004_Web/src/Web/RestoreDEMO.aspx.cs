/*
 * Lets a permitted user run the "restoreDemo" stored procedure on the "syvitor" connection from a
 * button guarded by a confirm prompt, or go back to the welcome page. Page_Load passes the flag
 * "Y" and page code 120 to CheckPermissionPage on every request, attaches the prompt, and hides
 * the message label.
 */
namespace Evmero.Syvitor.Web
{
	#region Using Derectives
	using System;
	using System.Data ;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using Evmero.Syvitor.BusinessFacade;
	using Evmero.Syvitor.Framework;
	#endregion
	/// <summary>
	/// Page RestoreDEMO ( Restore DEMO DATA ). </summary>
	///
	public class RestoreDEMO : Evmero.Syvitor.Web.BasePage
	{
		 protected System.Web.UI.WebControls.Label lblTitle;
		 protected System.Web.UI.WebControls.Label Label1;
		 protected System.Web.UI.WebControls.Button btnSubmit;
		 protected System.Web.UI.WebControls.Button btnCancel;
	protected System.Web.UI.WebControls.Label lblMessage;

		#region Web Form Designer generated code
		 protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void Page_Load(object sender, EventArgs e)
		{
			Principal principal = CurrentUser();
			CheckPermissionPage(principal.Id, "Y", "120");
			// If the user declines the confirm, the postback is cancelled and btnSubmit_Click does
			// not run.
			this.btnSubmit.Attributes.Add("onclick", "javascript:return confirm('"
			 	 + "此操作为不可逆操作,您继续吗?" 
				 + "')");
		  this.lblMessage.Visible = false;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Passing true ends the current response right after the redirect.
			Response.Redirect("../../Welcome.aspx", true);
		}

    private void btnSubmit_Click(object sender, System.EventArgs e)
    {
      try
      {
        // The procedure is called with no parameters. Any exception propagates out of the handler,
        // so the success text below is set only when the call returns normally.
        PersistenceLayer.Query.RunProcedure("restoreDemo", (IDataParameter[])null, "syvitor");
      }
      catch(Exception ex )
      {
        throw ex ;
      }
      // The message tells the user to log in again once the procedure has run.
      lblMessage.Text = "成功：导入DEMO数据成功！请重新登录";
      lblMessage.Visible=true;
    }    
	}
}
