/*
 * Holds one MaterielCatalog record as three string fields behind get/set properties that store
 * values unchanged. Each field starts null and accepts null, empty or repeated values.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class MaterielCatalog : EntityObject
    {
        private string m_Id;
        private string m_Name;
        /// <summary>
        /// Free-form string; no set of allowed values is enforced here.
        /// </summary>
        private string m_Flag;
        public MaterielCatalog()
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
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        #endregion
    }
}
