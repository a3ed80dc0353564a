/*
 * Holds one Config record in six fields behind plain get/set properties, with an empty
 * constructor, so every value starts at its default until set.
 */
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Config : EntityObject
    {
        private string m_Id;
        private string m_CompanyName;
        /// <summary>
        /// UserDate is a string, not a DateTime, so it is stored exactly as given with no date
        /// parsing or check.
        /// </summary>
        private string m_UserDate;
        private string m_Author;
        /// <summary>
        /// IsFirst is a string too, not a bool; any text is accepted.
        /// </summary>
        private string m_IsFirst;
        /// <summary>
        /// PrintCount starts at 0 and the setter takes any int, negatives included.
        /// </summary>
        private int m_PrintCount;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Config()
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
        //CompanyName 
        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }
        //UserDate 
        public string UserDate
        {
            get { return m_UserDate; }
            set { m_UserDate = value; }
        }
        //Author 
        public string Author
        {
            get { return m_Author; }
            set { m_Author = value; }
        }
        //IsFirst 
        public string IsFirst
        {
            get { return m_IsFirst; }
            set { m_IsFirst = value; }
        }
        //PrintCount 
        public int PrintCount
        {
            get { return m_PrintCount; }
            set { m_PrintCount = value; }
        }
        #endregion
    }
}
