using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class BOMLine : EntityObject
    {
        private string m_Id;
        private string m_BOMId;
        private int m_Line;
        private string m_MaterielId;
        private double m_Quantity;
        /// <summary>
        /// Percent is kept as a string, unlike the double Quantity, so any arithmetic on it needs a
        /// parse step by the caller; the setter accepts any text, null included.
        /// </summary>
        private string m_Percent;
        private string m_UnitId;
        private string m_Flag;
        private string m_DefaultUse;
        public BOMLine()
        {
        }
        #region 表字段对应属性
        //id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //bom_id 
        public string BOMId
        {
            get { return m_BOMId; }
            set { m_BOMId = value; }
        }
        //line 
        public int Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        //materiel_id 
        public string MaterielId
        {
            get { return m_MaterielId; }
            set { m_MaterielId = value; }
        }
        //quantity 
        public double Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        //percent 
        public string Percent
        {
            get { return m_Percent; }
            set { m_Percent = value; }
        }
        //unit_id 
        public string UnitId
        {
            get { return m_UnitId; }
            set { m_UnitId = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        //default_use 
        public string DefaultUse
        {
            get { return m_DefaultUse; }
            set { m_DefaultUse = value; }
        }
        #endregion
    }
}
