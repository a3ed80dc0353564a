/*
 * Holds one InstructionLine in ten fields behind properties that store and return values
 * unchanged. Its OrderId, InstructionId and OrderHeadId fields are plain strings, and it carries
 * BOMCode as a code rather than an id; none of these is checked against any record here.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class InstructionLine : EntityObject
    {
        private string m_Id;
        private string m_OrderId;
        private string m_InstructionId;
        private int m_Line;
        private int m_Quantity;
        private double m_JGCost;
        private double m_JGPrice;
        private string m_UnitId;
        private string m_BOMCode;
        private string m_OrderHeadId;
        public InstructionLine()
        {
        }
        #region 表字段对应属性

        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public string OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }
        public string InstructionId
        {
            get { return m_InstructionId; }
            set { m_InstructionId = value; }
        }
        public int Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        /// <summary>
        /// Quantity is an int while JGCost and JGPrice are doubles; nothing in this class
        /// multiplies them or keeps any total in step, so a change to Quantity leaves JGCost and
        /// JGPrice as they were.
        /// </summary>
        public int Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public double JGCost
        {
            get { return m_JGCost; }
            set { m_JGCost = value; }
        }

        public double JGPrice
        {
            get { return m_JGPrice; }
            set { m_JGPrice = value; }
        }
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
        }

        public string BOMCode
        {
            get { return m_BOMCode; }
            set { m_BOMCode = value; }
        }
        public string OrderHeadId
        {
            get { return m_OrderHeadId; }
            set { m_OrderHeadId = value; }
        }

        #endregion
    }
}
