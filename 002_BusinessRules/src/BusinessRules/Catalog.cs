/*
 * Holds one Catalog record in four fields, each behind a get/set property that stores the value
 * exactly as given, with no checks.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Catalog : EntityObject
    {
        private string m_Id;
        private string m_Name;
        /// <summary>
        /// Starts at 0 until set; any int is accepted, including negative or repeated values.
        /// </summary>
        private int m_Order;
        /// <summary>
        /// Free-form string that starts as null; no set of allowed values is enforced here.
        /// </summary>
        private string m_Flag;
        public Catalog()
        {
        }
        #region 表字段对应属性
        //Id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //Name 
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        //Order 
        public int Order
        {
            get { return m_Order; }
            set { m_Order = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        #endregion
    }
}
