/*
 * Holds one warehouse record as an EntityObject. Each value sits in a private field reached
 * through a property that stores and returns it with no validation, so null strings and unset
 * dates pass through unchanged.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    /// <summary>
    /// 仓库
    /// </summary>
    public partial class Warehouse : EntityObject
    {
        private string m_Id;
        private string m_Name;
        private string m_Code;
        /// <summary>
        /// Master is a free string, and nothing here ties it to a User or any other record.
        /// </summary>
        private string m_Master;
        private string m_Remark;
        private string m_Flag;
        /// <summary>
        /// Defaults to DateTime.MinValue until set, like the InsertDate fields of the other
        /// entities.
        /// </summary>
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        /// <summary>
        /// IsFinishProduct is a string, not a bool. Any value is accepted, and no meaning is
        /// assumed when it is null.
        /// </summary>
        private string m_IsFinishProduct;
        public Warehouse()
        { }
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }
        public string Master
        {
            get { return m_Master; }
            set { m_Master = value; }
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
        public string IsFinishProduct
        {
            get { return m_IsFinishProduct; }
            set { m_IsFinishProduct = value; }
        }
    }
}
