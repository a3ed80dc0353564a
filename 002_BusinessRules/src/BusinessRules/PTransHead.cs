/*
 * Holds one PTransHead header in six fields behind get/set properties, deriving from
 * PersistenceLayer.EntityObject by its full name, since the file imports only System.
 */
using System;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class PTransHead : PersistenceLayer.EntityObject
    {
        private string m_Id;
        /// <summary>
        /// TransType and Reference are free strings; no set of transaction types is enforced here.
        /// </summary>
        private string m_TransType;
        private string m_Reference;
        /// <summary>
        /// InsertDate is left to the caller: the constructor sets nothing, so it reads
        /// DateTime.MinValue until assigned.
        /// </summary>
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        private string m_CustomId;
        public PTransHead()
        {
        }
        #region 表字段对应属性
        //Id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //TransType 
        public string TransType
        {
            get { return m_TransType; }
            set { m_TransType = value; }
        }
        //Reference 
        public string Reference
        {
            get { return m_Reference; }
            set { m_Reference = value; }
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
        #endregion
    }
}
