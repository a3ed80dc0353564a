/*
 * Holds one transaction line as an EntityObject. Each field is reached only through a property
 * that stores and returns the value unchanged.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class TransLine : EntityObject
    {
        private string m_Id;
        /// <summary>
        /// Stores an id string, not a TransHead object, so no link is checked when it is set.
        /// </summary>
        private string m_TransHeadId;
        private int m_Line;
        private string m_MaterielId;
        /// <summary>
        /// ReferenceQuantity and ActualQuantity are independent doubles that start at 0. Nothing
        /// here compares them or rejects negative values.
        /// </summary>
        private double m_ReferenceQuantity;
        private string m_UnitId;
        private double m_ActualQuantity;
        /// <summary>
        /// UnitCost is stored as given, with no rounding or range check, and no line total is
        /// computed here.
        /// </summary>
        private double m_UnitCost;
        public TransLine()
        { }
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public string TransHeadId
        {
            get { return m_TransHeadId; }
            set { m_TransHeadId = value; }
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
        public double ReferenceQuantity
        {
            get { return m_ReferenceQuantity; }
            set { m_ReferenceQuantity = value; }
        }
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
        }
        public double ActualQuantity
        {
            get { return m_ActualQuantity; }
            set { m_ActualQuantity = value; }
        }
        public double UnitCost
        {
            get { return m_UnitCost; }
            set { m_UnitCost = value; }
        }
    }
}
