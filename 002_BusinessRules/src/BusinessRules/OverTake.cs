/*
 * Holds one OverTake header in eight fields behind plain get/set properties, each stored as given
 * and starting at its default.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class OverTake : EntityObject
    {
        private string m_Id;
        /// <summary>
        /// CustomId and LineId are strings with no check against any other record.
        /// </summary>
        private string m_CustomId;
        private string m_LineId;
        /// <summary>
        /// InsertDate is not set by the empty constructor, so it reads DateTime.MinValue until
        /// assigned.
        /// </summary>
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        private string m_Flag;
        /// <summary>
        /// Code is separate from Id; nothing here generates either one or keeps Code unique.
        /// </summary>
        private string m_Code;
        private string m_Remark;
        public OverTake()
        {
        }

        /// <summary>
        /// Id returns whatever was last assigned, and null for a new instance.
        /// </summary>
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //CustomId 
        public string CustomId
        {
            get { return m_CustomId; }
            set { m_CustomId = value; }
        }
        //LineId 
        public string LineId
        {
            get { return m_LineId; }
            set { m_LineId = value; }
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
        //Code 
        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }
        //Remark 
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
    }
}
