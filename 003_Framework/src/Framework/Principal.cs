/*
 * Checks a user id and password against the stored User record. On success it keeps the user's id,
 * name, super marker and flag for reading through its properties. The properties only read or
 * write these fields, so they stay null until Login succeeds or a caller sets them.
 */
using System;
using System.Security.Principal;
using Evmero.Syvitor.BusinessRules;
using PersistenceLayer;
namespace Evmero.Syvitor.Framework
{
    /// <summary>
    /// 通用用户身份类
    /// </summary>
	public class Principal
	{
        private string id;
        private string userName;
        private string isSuper;
        private string flag;
		
        /// <summary>
        /// 方法：验证用户名和密码是否合法
        /// </summary>
        /// <param name="userId">用户名</param>
        /// <param name="password">用户密码</param>
		public bool Login(string userId,string password)
		{
			User user = new User();
			user.Id=userId; 
			// The fields are filled only when the record is persistent after Retrieve and the
			// passwords match; otherwise earlier values remain.
			user.Retrieve();
			if(user.IsPersistent)
			{
                // Only the supplied password is trimmed before the exact, case-sensitive
                // comparison; the stored password is compared as is.
                if (user.Password == password.Trim())
                {
                    id = user.Id;
                    userName = user.Name;
                    isSuper = user.IsSuper;
                    flag = user.Flag;
                    return true;
                }
                else
                    return false;
			}
			else
			{
				return false;
			}
			
		}

        public string UserName 
		{
			set
			{
				userName=value;
			}
			get
			{
				return userName;
			}
		}

        public string Id 
		{
			set
			{
				id=value;
			}
			get
			{
				return id;
			}
		}

        public string IsSuper 
        {
            set
            {
                isSuper=value;
            }
            get
            {
                return isSuper;
            }

        }

        public string Flag 
        {
            set
            {
                this.flag =value;
            }
            get
            {
                return flag;
            }
        }
	}
}
