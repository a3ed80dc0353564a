/*
 * Holds one Order record in eighteen fields behind pass-through properties, with an empty
 * constructor and no computed values. It carries a BOMId beside BOMCode and BOMName strings,
 * JGCost and JGPrice beside UnitJGCost and UnitJGPrice, and Quantity beside CompleteQuantity, but
 * keeps no rule among any of them.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Order : EntityObject
    {
        private string m_Id;
        private string m_OrderHeadId;
        /// <summary>
        /// BOMId, BOMCode and BOMName are three separate strings; setting BOMId does not fill the
        /// other two, so all three have to be assigned for them to agree.
        /// </summary>
        private string m_BOMId;
        private string m_BOMCode;
        private string m_BOMName;
        /// <summary>
        /// JGCost and UnitJGCost, like JGPrice and UnitJGPrice, are stored independently: the class
        /// never multiplies anything by Quantity, so with Quantity 10 and UnitJGCost 2.5, JGCost
        /// stays whatever was last assigned, not 25.
        /// </summary>
        private double m_JGCost;
        private double m_JGPrice;
        /// <summary>
        /// DeliDate and ShipDate are not compared, and both start at DateTime.MinValue until set.
        /// </summary>
        private DateTime m_DeliDate;
        private DateTime m_ShipDate;
        private string m_UnitId;
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        private string m_Remark;
        /// <summary>
        /// Quantity is an int, so a fractional amount such as 2.5 cannot be stored; an explicit
        /// (int) cast would drop it to 2.
        /// </summary>
        private int m_Quantity;
        private string m_Flag;
        /// <summary>
        /// CompleteQuantity is not bounded by Quantity; the setter accepts a value above Quantity
        /// or below 0 as given.
        /// </summary>
        private int m_CompleteQuantity;
        private double m_UnitJGCost;
        private double m_UnitJGPrice;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Order()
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
        //OrderHeadId 
        public string OrderHeadId
        {
            get { return m_OrderHeadId; }
            set { m_OrderHeadId = value; }
        }
        //BOMId 
        public string BOMId
        {
            get { return m_BOMId; }
            set { m_BOMId = value; }
        }
        //BOMCode 
        public string BOMCode
        {
            get { return m_BOMCode; }
            set { m_BOMCode = value; }
        }
        //BOMName 
        public string BOMName
        {
            get { return m_BOMName; }
            set { m_BOMName = value; }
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
        //DeliDate 
        public DateTime DeliDate
        {
            get { return m_DeliDate; }
            set { m_DeliDate = value; }
        }
        //ShipDate 
        public DateTime ShipDate
        {
            get { return m_ShipDate; }
            set { m_ShipDate = value; }
        }
        //UnitId 
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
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
        //Remark 
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
        //Quantity 
        public int Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        //CompleteQuantity 
        public int CompleteQuantity
        {
            get { return m_CompleteQuantity; }
            set { m_CompleteQuantity = value; }
        }
        //UnitJGCost 
        public double UnitJGCost
        {
            get { return m_UnitJGCost; }
            set { m_UnitJGCost = value; }
        }
        //UnitJGPrice 
        public double UnitJGPrice
        {
            get { return m_UnitJGPrice; }
            set { m_UnitJGPrice = value; }
        }
        #endregion
    }
}
