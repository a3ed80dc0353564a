/*
 * Holds a transaction header as an EntityObject. Each private field sits behind a get/set property
 * with no validation, so values are kept exactly as assigned.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class TransHead : EntityObject
    {
        private string m_Id;
        private string m_LineId;
        /// <summary>
        /// TransType and Reference are free strings, and any value, including null, is accepted.
        /// </summary>
        private string m_TransType;
        private string m_Reference;
        private string m_CustomId;
        /// <summary>
        /// InsertDate stays at default(DateTime), equal to DateTime.MinValue, until a caller sets
        /// it; no timestamp is filled in automatically.
        /// </summary>
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        public TransHead()
        { }
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public string LineId
        {
            get { return m_LineId; }
            set { m_LineId = value; }
        }
        public string TransType
        {
            get { return m_TransType; }
            set { m_TransType = value; }
        }
        public string Reference
        {
            get { return m_Reference; }
            set { m_Reference = value; }
        }
        public string CustomId
        {
            get { return m_CustomId; }
            set { m_CustomId = value; }
        }
        public DateTime InsertDate
        {
            get { return m_InsertDate; }
            set { m_InsertDate = value; }
        }
        public string InsertOperater
        {
            get { return m_InsertOperater; }
            set { m_InsertOperater = value; }
        }
    }
}
