/*
 * Holds fixed names for the login page, the error page and the database, shared as constants.
 */
using System.Web.Security;
using PersistenceLayer;

namespace Evmero.Syvitor.Framework
{
    /// <summary>
    /// 全局对象
    /// </summary>
	public class AppConstants
	{
		public const string LOGIN_PAGE = "Default.aspx";
		public const string DATABASENAME = "lease"; 
		public const string ERROR_PAGE = "ErrorPage.aspx";

		private AppConstants(){}
		

	}
}
