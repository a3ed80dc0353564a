/*
 * Holds one ProductLocation row linking a ProductId string to a LocationId string with an int
 * Order, all through plain get/set properties.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class ProductLocation : EntityObject
    {
        private string m_Id;
        /// <summary>
        /// No check stops two rows from having the same ProductId and LocationId.
        /// </summary>
        private string m_ProductId;
        private string m_LocationId;
        /// <summary>
        /// Order starts at 0; nothing here keeps it unique or in sequence among the rows for one
        /// ProductId.
        /// </summary>
        private int m_Order;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProductLocation()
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
        //ProductId 
        public string ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }
        //LocationId 
        public string LocationId
        {
            get { return m_LocationId; }
            set { m_LocationId = value; }
        }
        //Order 
        public int Order
        {
            get { return m_Order; }
            set { m_Order = value; }
        }
        #endregion
    }
}
