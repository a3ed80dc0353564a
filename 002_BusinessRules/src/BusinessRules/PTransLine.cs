/*
 * Holds one PTransLine row in five fields behind plain properties, tied to a header only through
 * the TransHeadId string.
 */
namespace Evmero.Syvitor.BusinessRules
{
    public partial class PTransLine : PersistenceLayer.EntityObject
    {
        private string m_Id;
        private string m_TransHeadId;
        /// <summary>
        /// Line starts at 0 and is not kept unique.
        /// </summary>
        private int m_Line;
        /// <summary>
        /// Product is a string and Quantity an int; nothing here checks Product against any Product
        /// record or stops a negative Quantity.
        /// </summary>
        private string m_Product;
        private int m_Quantity;
        public PTransLine()
        {
        }
        #region 表字段对应属性
        //Id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //TransHeadId 
        public string TransHeadId
        {
            get { return m_TransHeadId; }
            set { m_TransHeadId = value; }
        }
        //Line 
        public int Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        //Product 
        public string Product
        {
            get { return m_Product; }
            set { m_Product = value; }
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
