/*
 * Holds one Unit record in four string fields, each behind a get/set property that stores the
 * value as given, with no validation.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Unit : EntityObject
    {
        private string m_Id;
        /// <summary>
        /// Code and Name are independent strings that start null; neither is required or checked
        /// for uniqueness here.
        /// </summary>
        private string m_Code;
        private string m_Name;
        private string m_Flag;
        public Unit()
        {
        }
        #region 表字段对应属性
        //Id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //Code 
        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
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
