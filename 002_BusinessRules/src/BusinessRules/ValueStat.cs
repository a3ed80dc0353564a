/*
 * Holds one ValueStat record: a name, a FromDate/EndDate pair and a LineId string. Each value sits
 * in a field behind a get/set property that stores it as given.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class ValueStat : EntityObject
    {
        private string m_Id;
        private string m_Name;
        /// <summary>
        /// Both dates default to DateTime.MinValue, and nothing enforces FromDate being on or
        /// before EndDate.
        /// </summary>
        private DateTime m_FromDate;
        private DateTime m_EndDate;
        /// <summary>
        /// Plain string with no check against any Line record; it is null until set.
        /// </summary>
        private string m_LineId;
        public ValueStat()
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
        //FromDate 
        public DateTime FromDate
        {
            get { return m_FromDate; }
            set { m_FromDate = value; }
        }
        //EndDate 
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }
        //LineId 
        public string LineId
        {
            get { return m_LineId; }
            set { m_LineId = value; }
        }
        #endregion
    }
}
