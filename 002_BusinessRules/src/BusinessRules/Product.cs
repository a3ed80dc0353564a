/*
 * Holds one Product record of an Id, a ProductCode string and an int Quantity, each behind a
 * property that stores the value as given.
 */
namespace Evmero.Syvitor.BusinessRules
{
    public partial class Product : PersistenceLayer.EntityObject
    {
        private string m_Id;
        private string m_ProductCode;
        /// <summary>
        /// Quantity starts at 0 and accepts negative values.
        /// </summary>
        private int m_Quantity;
        public Product()
        {
        }
        #region 表字段对应属性
        //Id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //ProductCode 
        public string ProductCode
        {
            get { return m_ProductCode; }
            set { m_ProductCode = value; }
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
