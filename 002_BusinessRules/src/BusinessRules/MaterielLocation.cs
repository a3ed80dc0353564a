/*
 * Holds one MaterielLocation row pairing a MaterielId string with a LocationId string, plus an int
 * Order, all through plain get/set properties.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class MaterielLocation : EntityObject
    {
        private string m_Id;
        private string m_MaterielId;
        private string m_LocationId;
        /// <summary>
        /// Order is a plain int that starts at 0; nothing here keeps it unique or in sequence among
        /// rows for the same MaterielId.
        /// </summary>
        private int m_Order;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MaterielLocation()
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
        //MaterielId 
        public string MaterielId
        {
            get { return m_MaterielId; }
            set { m_MaterielId = value; }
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
