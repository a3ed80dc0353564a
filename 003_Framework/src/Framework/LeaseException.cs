using System;

namespace Evmero.Syvitor.Framework
{
	/// <summary>
	/// 异常枚举类型
	/// </summary>
	public enum LeaseExceptionType
	{
		RestrictException,//违反密集性异常
		PrimaryConflictException,//主键冲突异常
		UpdateFailException,//更新失败异常
		CompareException,//并发异常
		UnknownException,//未知异常
		DatabaseNotExist//数据库不存在异常		
	}
	/// <summary>
	/// 异常处理类
	/// </summary>
	public class LeaseException:Exception
	{
		private LeaseExceptionType error;
        /// <summary>
        /// 构造函数
        /// </summary>
		public LeaseException(string message,LeaseExceptionType type):base(message)			
		{
			error=type;
		}
        /// <summary>
        /// 构造函数
        /// </summary>
		public LeaseException(LeaseExceptionType type)			
		{
			error=type;
		}
        /// <summary>
        /// 构造函数
        /// </summary>
		public LeaseException(string message):base(message)			
		{
			// With only a message given, the type is always UnknownException.
			error=LeaseExceptionType.UnknownException;
		}
        /// <summary>
        /// 获得异常的类型
        /// </summary>
        public LeaseExceptionType ErrorType
        {
            // Read-only; the type is fixed when the exception is constructed.
            get
            {
                return error;
            }
        }
	}
}
