/*
 * Holds one return ticket's header values as an EntityObject. Each value sits in a private field
 * behind a get/set property with no checks, so any string (including null) and any DateTime are
 * kept exactly as assigned.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class ReturnTicket : EntityObject
    {
        private string m_Id;
        private string m_LineId;
        private string m_Code;
        /// <summary>
        /// Until they are assigned, both date fields hold default(DateTime), which equals
        /// DateTime.MinValue, so an unset date looks like a real value of that type.
        /// </summary>
        private DateTime m_ReturnDate;
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        private string m_Remark;
        /// <summary>
        /// Flag is a free string, and no set of allowed values is enforced here.
        /// </summary>
        private string m_Flag;
        public ReturnTicket()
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
        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }
        public DateTime ReturnDate
        {
            get { return m_ReturnDate; }
            set { m_ReturnDate = value; }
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
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
    }
}
