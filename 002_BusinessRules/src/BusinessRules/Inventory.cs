/*
 * Holds one Inventory row in six fields behind pass-through properties, keyed by strings for
 * location, warehouse and materiel that nothing here validates.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Inventory : EntityObject
    {
        private string m_Id;
        private string m_LocationId;
        /// <summary>
        /// LocationId and WarehouseId are independent strings, so nothing here checks that a
        /// location belongs to the warehouse.
        /// </summary>
        private string m_WarehouseId;
        private string m_MaterielId;
        /// <summary>
        /// Quantity and UnitCost are doubles starting at 0; the setters accept negatives, and no
        /// stock value is derived from them in this class.
        /// </summary>
        private double m_Quantity;
        private double m_UnitCost;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Inventory()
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
        //LocationId 
        public string LocationId
        {
            get { return m_LocationId; }
            set { m_LocationId = value; }
        }
        //WarehouseId 
        public string WarehouseId
        {
            get { return m_WarehouseId; }
            set { m_WarehouseId = value; }
        }
        //MaterielId 
        public string MaterielId
        {
            get { return m_MaterielId; }
            set { m_MaterielId = value; }
        }
        //Quantity 
        public double Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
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
