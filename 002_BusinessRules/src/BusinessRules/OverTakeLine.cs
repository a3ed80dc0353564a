/*
 * Holds one OverTakeLine row in thirteen fields behind pass-through properties; every amount
 * except the int Line is a double starting at 0. Beside its own OverTakeQuantity and
 * OverTakePercent it keeps ReceiveTicketQuantity, ReceiveTicketAmount and
 * InstructionLineDetQuantity as separate values, and nothing in the class derives one from
 * another.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class OverTakeLine : EntityObject
    {
        private string m_Id;
        private string m_OverTakeId;
        private int m_Line;
        private string m_MaterielId;
        private string m_UnitId;
        private double m_OverTakeQuantity;
        /// <summary>
        /// OverTakePercent is a double here, while BOMLine.Percent is a string; the setter limits
        /// it to no range, so 150 or -5 is stored as given, and nothing here fixes whether 0.05 or
        /// 5 means five percent.
        /// </summary>
        private double m_OverTakePercent;
        /// <summary>
        /// StructionId and InstructionLineDetId are separate strings; neither is checked against
        /// any record here.
        /// </summary>
        private string m_StructionId;
        private double m_ReceiveTicketQuantity;
        private double m_ReceiveTicketAmount;
        private string m_Flag;
        private string m_InstructionLineDetId;
        /// <summary>
        /// InstructionLineDetQuantity is held on this line as its own double, so it does not follow
        /// later changes to any InstructionLineDet's values.
        /// </summary>
        private double m_InstructionLineDetQuantity;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public OverTakeLine()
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
        //OverTakeId 
        public string OverTakeId
        {
            get { return m_OverTakeId; }
            set { m_OverTakeId = value; }
        }
        //Line 
        public int Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        //MaterielId 
        public string MaterielId
        {
            get { return m_MaterielId; }
            set { m_MaterielId = value; }
        }
        //UnitId 
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
        }
        //OverTakeQuantity 
        public double OverTakeQuantity
        {
            get { return m_OverTakeQuantity; }
            set { m_OverTakeQuantity = value; }
        }
        //OverTakePercent 
        public double OverTakePercent
        {
            get { return m_OverTakePercent; }
            set { m_OverTakePercent = value; }
        }
        //StructionId 
        public string StructionId
        {
            get { return m_StructionId; }
            set { m_StructionId = value; }
        }
        //ReceiveTicketQuantity 
        public double ReceiveTicketQuantity
        {
            get { return m_ReceiveTicketQuantity; }
            set { m_ReceiveTicketQuantity = value; }
        }
        //ReceiveTicketAmount 
        public double ReceiveTicketAmount
        {
            get { return m_ReceiveTicketAmount; }
            set { m_ReceiveTicketAmount = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        //InstructionLineDetId 
        public string InstructionLineDetId
        {
            get { return m_InstructionLineDetId; }
            set { m_InstructionLineDetId = value; }
        }
        //InstructionLineDetQuantity 
        public double InstructionLineDetQuantity
        {
            get { return m_InstructionLineDetQuantity; }
            set { m_InstructionLineDetQuantity = value; }
        }
        #endregion
    }
}
