/*
 * Holds one Permission record pairing a Code with a UserId in three string fields. Each field sits
 * behind a get/set property that stores the value as given.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Permission : EntityObject
    {
        private string m_Id;
        private string m_Code;
        /// <summary>
        /// Unchecked; nothing here stops two instances from holding the same UserId and Code.
        /// </summary>
        private string m_UserId;
        public Permission()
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
        //UserId 
        public string UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }
        #endregion
    }
}
