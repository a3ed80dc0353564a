/*
 * Holds one ReceiveTicketLine row in eight fields behind properties that store values unchanged,
 * tied to its header by the ReceiveTicketId string and a Line int.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class ReceiveTicketLine : EntityObject
    {
        private string m_Id;
        private string m_ReceiveTicketId;
        private int m_Line;
        private string m_MaterielId;
        /// <summary>
        /// ReferenceQuantity and ActualQuantity are separate doubles; nothing here compares them,
        /// so an ActualQuantity above or below ReferenceQuantity is stored as given.
        /// </summary>
        private double m_ReferenceQuantity;
        private string m_UnitId;
        private double m_ActualQuantity;
        /// <summary>
        /// UnitCost is a per-line double and no amount is computed here: with ActualQuantity 4 and
        /// UnitCost 2.5, the class holds no 10 anywhere, so any total is the caller's to work out.
        /// </summary>
        private double m_UnitCost;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReceiveTicketLine()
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
        //ReceiveTicketId 
        public string ReceiveTicketId
        {
            get { return m_ReceiveTicketId; }
            set { m_ReceiveTicketId = value; }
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
        //ReferenceQuantity 
        public double ReferenceQuantity
        {
            get { return m_ReferenceQuantity; }
            set { m_ReferenceQuantity = value; }
        }
        //UnitId 
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
        }
        //ActualQuantity 
        public double ActualQuantity
        {
            get { return m_ActualQuantity; }
            set { m_ActualQuantity = value; }
        }
        //UnitCost 
        public double UnitCost
        {
            get { return m_UnitCost; }
            set { m_UnitCost = value; }
        }
        #endregion
    }
}
