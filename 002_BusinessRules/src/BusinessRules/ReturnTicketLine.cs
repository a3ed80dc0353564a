/*
 * Holds one line of a return ticket as an EntityObject. Each value sits in a private field exposed
 * by a property that stores and returns it unchanged, with no validation and no rule between
 * fields.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class ReturnTicketLine : EntityObject
    {
        private string m_Id;
        /// <summary>
        /// Backs the InstructionLineDetId property, whose name differs from this field's name.
        /// </summary>
        private string m_INSLINEDET;
        /// <summary>
        /// Only an id string is kept, and nothing here checks that a ticket with this id exists.
        /// </summary>
        private string m_ReturnTicketId;
        /// <summary>
        /// Line starts at 0, and nothing here prevents two lines from sharing the same number.
        /// </summary>
        private int m_Line;
        private string m_MaterielId;
        private string m_UnitId;
        private string m_StructionId;
        private double m_Quantity;
        /// <summary>
        /// Quantity and ReturnTicketQuantity are separate doubles that are both 0 until set.
        /// Nothing here relates them, for example by keeping one no larger than the other, and
        /// negative values are accepted.
        /// </summary>
        private double m_ReturnTicketQuantity;
        private string m_REMARK;
        public ReturnTicketLine()
        { }
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public string InstructionLineDetId
        {
            get { return m_INSLINEDET; }
            set { m_INSLINEDET = value; }
        }
        public string ReturnTicketId
        {
            get { return m_ReturnTicketId; }
            set { m_ReturnTicketId = value; }
        }
        public int Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        public string MaterielId
        {
            get { return m_MaterielId; }
            set { m_MaterielId = value; }
        }
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
        }
        public string StructionId
        {
            get { return m_StructionId; }
            set { m_StructionId = value; }
        }
        public double Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        public double ReturnTicketQuantity
        {
            get { return m_ReturnTicketQuantity; }
            set { m_ReturnTicketQuantity = value; }
        }
        public string REMARK
        {
            get { return m_REMARK; }
            set { m_REMARK = value; }
        }
    }
}
