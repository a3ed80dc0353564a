/*
 * Holds one Custom record in nine fields, each behind a get/set property that stores the value as
 * given. Nothing here checks format, emptiness or uniqueness, so Code, Name or Telephone may be
 * null, blank or repeated across instances.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Custom : EntityObject
    {
        private string m_Id;
        private string m_Code;
        private string m_Name;
        private string m_LinkMan;
        private string m_Telephone;
        private string m_Address;
        private string m_Flag;
        /// <summary>
        /// Starts as DateTime.MinValue, not the current time, so a caller that never sets
        /// InsertDate reads DateTime.MinValue back.
        /// </summary>
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        /// <summary>
        /// Does no setup: every string field starts null and InsertDate starts at DateTime.MinValue
        /// until callers fill the properties.
        /// </summary>
        public Custom()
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
        //Name 
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        //LinkMan 
        public string LinkMan
        {
            get { return m_LinkMan; }
            set { m_LinkMan = value; }
        }
        //Telephone 
        public string Telephone
        {
            get { return m_Telephone; }
            set { m_Telephone = value; }
        }
        //Address 
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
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
            // Returns whatever string was last set, or null by default; nothing ties it to
            // InsertDate or sets either one automatically.
            get { return m_InsertOperater; }
            set { m_InsertOperater = value; }
        }
        #endregion
    }
}
