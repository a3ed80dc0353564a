/*
 * Holds one IdGenerate record of a TableName, an int BeginId and an IdDate, each behind a property
 * that stores the value unchanged.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class IdGenerate : EntityObject
    {
        private string m_TableName;
        /// <summary>
        /// BeginId is an int, so it holds at most int.MaxValue (2147483647); nothing here
        /// increments it or checks its range.
        /// </summary>
        private int m_BeginId;
        private DateTime m_IdDate;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public IdGenerate()
        {
        }
        #endregion
        #region 表字段对应属性
        //TableName 
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }
        //BeginId 
        public int BeginId
        {
            get { return m_BeginId; }
            set { m_BeginId = value; }
        }
        //IdDate 
        public DateTime IdDate
        {
            get { return m_IdDate; }
            set { m_IdDate = value; }
        }
        #endregion
    }
}
