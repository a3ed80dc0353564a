/*
 * Holds one Page record in six fields behind get/set properties; Page declares no Id field, unlike
 * the other entity classes here.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Page : EntityObject
    {
        private string m_Name;
        private string m_Code;
        private string m_CatalogId;
        /// <summary>
        /// Oerder is an int starting at 0; nothing here keeps it unique or in sequence.
        /// </summary>
        private int m_Oerder;
        private string m_Flag;
        private string m_URL;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Page()
        {
        }
        #endregion
        #region 表字段对应属性
        //Name 
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        //Code 
        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }
        //CatalogId 
        public string CatalogId
        {
            get { return m_CatalogId; }
            set { m_CatalogId = value; }
        }
        //Oerder 
        public int Oerder
        {
            get { return m_Oerder; }
            set { m_Oerder = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        //Url 
        public string Url
        {
            // The Url property reads and writes the field m_URL, so the property and field names
            // differ in case.
            get { return m_URL; }
            set { m_URL = value; }
        }
        #endregion
    }
}
