/*
 * Holds one ReceiveTicket header in eight fields behind get/set properties, none of them computed.
 * It keeps CustomId and OrderHeadId as plain strings, so nothing here checks that they match
 * existing records.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class ReceiveTicket : EntityObject
    {
        private string m_Id;
        /// <summary>
        /// Code and Id are separate strings; the class neither generates them nor keeps Code
        /// unique.
        /// </summary>
        private string m_Code;
        /// <summary>
        /// InsertDate starts at DateTime.MinValue, not the current time, because the constructor
        /// does not set it.
        /// </summary>
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        private string m_CustomId;
        /// <summary>
        /// Flag accepts any string, null included.
        /// </summary>
        private string m_Flag;
        /// <summary>
        /// OrderHeadId is a single string, so one ticket refers to at most one order head value.
        /// </summary>
        private string m_OrderHeadId;
        private string m_Remark;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReceiveTicket()
        {
        }
        #endregion
        #region 表字段对应属性
        //Id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //Code 
        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }
        //InsertDate 
        public DateTime InsertDate
        {
            get { return m_InsertDate; }
            set { m_InsertDate = value; }
        }
        //InsertOperater 
        public string InsertOperater
        {
            get { return m_InsertOperater; }
            set { m_InsertOperater = value; }
        }
        //CustomId 
        public string CustomId
        {
            get { return m_CustomId; }
            set { m_CustomId = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        //OrderHeadId 
        public string OrderHeadId
        {
            get { return m_OrderHeadId; }
            set { m_OrderHeadId = value; }
        }
        //Remark 
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
        #endregion
    }
}
