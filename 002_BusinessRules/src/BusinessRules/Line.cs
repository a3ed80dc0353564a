/*
 * Holds one Line record in eight fields, each behind a get/set property that stores the value as
 * given, with no validation of length, emptiness or uniqueness.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Line : EntityObject
    {
        private string m_Id;
        private string m_Code;
        private string m_Name;
        /// <summary>
        /// Plain string with no check that it refers to any existing record; it is null until set.
        /// </summary>
        private string m_Master;
        private string m_Remark;
        private string m_Flag;
        /// <summary>
        /// Defaults to DateTime.MinValue rather than the current time if the caller never sets it.
        /// </summary>
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        /// <summary>
        /// Does no setup: every string field starts null, so Code and Name must be assigned before
        /// they can be read as non-null.
        /// </summary>
        public Line()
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
        //Master 
        public string Master
        {
            get { return m_Master; }
            set { m_Master = value; }
        }
        //Remark 
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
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
            get { return m_InsertOperater; }
            set { m_InsertOperater = value; }
        }
        #endregion
    }
}
