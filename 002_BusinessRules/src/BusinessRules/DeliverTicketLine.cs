/*
 * Holds one DeliverTicketLine in nine fields behind get/set properties with no logic.
 * DeliverTicketId and OrderHeadId are strings, so nothing here checks that they point at an
 * existing DeliverTicket or order head.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class DeliverTicketLine : EntityObject
    {
        private string m_Id;
        private string m_DeliverTicketId;
        private int m_Line;
        private string m_OrderHeadId;
        /// <summary>
        /// BOMCode and BOMName are stored on the line as plain strings, so nothing in this class
        /// keeps them in step with a BOM record's Code and Name.
        /// </summary>
        private string m_BOMCode;
        private string m_BOMName;
        /// <summary>
        /// Boxs and Quantity are separate ints; neither is derived from the other, so a line with
        /// Boxs 3 and Quantity 0 is accepted.
        /// </summary>
        private int m_Boxs;
        private string m_UnitId;
        private int m_Quantity;
        public DeliverTicketLine()
        {
        }
        #region 表字段对应属性
        //Id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //DeliverTicketId 
        public string DeliverTicketId
        {
            get { return m_DeliverTicketId; }
            set { m_DeliverTicketId = value; }
        }
        //Line 
        public int Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        //OrderHeadId 
        public string OrderHeadId
        {
            get { return m_OrderHeadId; }
            set { m_OrderHeadId = value; }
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
        //Boxs 
        public int Boxs
        {
            get { return m_Boxs; }
            set { m_Boxs = value; }
        }
        //UnitId 
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
        }
        //Quantity 
        public int Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        #endregion
    }
}
