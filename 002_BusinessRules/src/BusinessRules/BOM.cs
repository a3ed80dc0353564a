/*
 * Holds one BOM record in eight private fields, each behind a public property whose getter returns
 * the field and whose setter stores the value as given, with no check or conversion. Strings start
 * null, the two doubles start at 0 and InsertDate at DateTime.MinValue until a caller assigns
 * them.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class BOM : EntityObject
    {
        private string m_Id;
        private string m_Code;
        private string m_Name;
        /// <summary>
        /// JGCost and JGPrice are doubles, so amounts are binary floating point: 0.1 plus 0.2 reads
        /// back as 0.30000000000000004, not exactly 0.3.
        /// </summary>
        private double m_JGCost;
        private double m_JGPrice;
        private string m_Remark;
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        public BOM()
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
        //JGCost 
        public double JGCost
        {
            get { return m_JGCost; }
            set { m_JGCost = value; }
        }
        //JGPrice 
        public double JGPrice
        {
            get { return m_JGPrice; }
            set { m_JGPrice = value; }
        }
        //Remark 
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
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
