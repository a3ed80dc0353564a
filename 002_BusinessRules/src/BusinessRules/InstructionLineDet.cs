/*
 * Holds one InstructionLineDet row in ten fields behind get/set properties, with its five quantity
 * values all doubles that start at 0. The class computes nothing, so no relation among
 * UnitQuantity, Quantity, ActualQuantity, OverTake and ReturnQuantity is kept here.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class InstructionLineDet : EntityObject
    {
        private string m_Id;
        private string m_InstructionLineId;
        private int m_Line;
        private string m_MaterielId;
        /// <summary>
        /// UnitQuantity and Quantity are stored separately; Quantity is not recalculated when
        /// UnitQuantity changes, so a caller that changes one sets the other itself if they are
        /// meant to agree.
        /// </summary>
        private double m_UnitQuantity;
        private string m_UnitId;
        private double m_Quantity;
        private double m_ActualQuantity;
        /// <summary>
        /// This OverTake is a double field that shares its name with the OverTake class; it holds a
        /// number and no reference to an OverTake record.
        /// </summary>
        private double m_OverTake;
        private double m_ReturnQuantity;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public InstructionLineDet()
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
        //InstructionLineId 
        public string InstructionLineId
        {
            get { return m_InstructionLineId; }
            set { m_InstructionLineId = value; }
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
        //UnitQuantity 
        public double UnitQuantity
        {
            get { return m_UnitQuantity; }
            set { m_UnitQuantity = value; }
        }
        //UnitId 
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
        }
        //Quantity 
        public double Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        //ActualQuantity 
        public double ActualQuantity
        {
            get { return m_ActualQuantity; }
            set { m_ActualQuantity = value; }
        }
        //OverTake 
        public double OverTake
        {
            get { return m_OverTake; }
            set { m_OverTake = value; }
        }
        //ReturnQuantity 
        public double ReturnQuantity
        {
            get { return m_ReturnQuantity; }
            set { m_ReturnQuantity = value; }
        }
        #endregion
    }
}
