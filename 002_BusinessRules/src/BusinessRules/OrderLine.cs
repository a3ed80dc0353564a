/*
 * Holds one OrderLine row in seven fields behind get/set properties, tied to an order by an
 * OrderId string and a Line ordinal, neither of which is checked here.
 */
using PersistenceLayer;


namespace Evmero.Syvitor.BusinessRules
{
    public partial class OrderLine : EntityObject
    {
        private string m_Id;
        private string m_OrderId;
        private int m_Line;
        /// <summary>
        /// The field and property are spelled MaterielID with a capital D, unlike MaterielId on the
        /// other line classes; C# names are case-sensitive, so code naming this member has to use
        /// this exact spelling.
        /// </summary>
        private string m_MaterielID;
        /// <summary>
        /// Quantity and UnitQuantity are stored independently; neither is recomputed from the
        /// other.
        /// </summary>
        private double m_Quantity;
        private double m_UnitQuantity;
        private string m_UnitId;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderLine()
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
        //OrderId 
        public string OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }
        //Line 
        public int Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        //MaterielID 
        public string MaterielID
        {
            get { return m_MaterielID; }
            set { m_MaterielID = value; }
        }
        //Quantity 
        public double Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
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
        #endregion


    }
}
