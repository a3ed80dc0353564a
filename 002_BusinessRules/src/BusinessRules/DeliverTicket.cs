/*
 * Holds one DeliverTicket header in eight fields behind pass-through properties, each stored as
 * given. CustomId is a string with no check against any other record; DeliverDate and InsertDate
 * start at DateTime.MinValue and the strings at null until assigned.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class DeliverTicket : EntityObject
    {
        private string m_Id;
        private string m_Code;
        private string m_CustomId;
        /// <summary>
        /// DeliverDate and InsertDate are separate values; setting one never changes the other, so
        /// a ticket can carry a DeliverDate earlier than its InsertDate.
        /// </summary>
        private DateTime m_DeliverDate;
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        /// <summary>
        /// Flag takes any string; no set of allowed values is enforced here.
        /// </summary>
        private string m_Flag;
        private string m_Remark;
        public DeliverTicket()
        {
        }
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
        //CustomId 
        public string CustomId
        {
            get { return m_CustomId; }
            set { m_CustomId = value; }
        }
        //DeliverDate 
        public DateTime DeliverDate
        {
            get { return m_DeliverDate; }
            set { m_DeliverDate = value; }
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
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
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
