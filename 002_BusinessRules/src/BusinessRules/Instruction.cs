/*
 * Holds one Instruction record in thirteen fields behind pass-through properties. Unlike the other
 * entity classes, its constructor has a body: it sets GongDanNO to an empty string, so a new
 * instance reads GongDanNO as "" rather than null, while the other strings stay null and the four
 * DateTime fields sit at DateTime.MinValue.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Instruction : EntityObject
    {
        private string m_Id;
        private string m_SerialNO;
        /// <summary>
        /// Line is an int and LineId a string: two separate fields, and neither is derived from the
        /// other.
        /// </summary>
        private int m_Line;
        private string m_LineId;
        private string m_GongDanNO;
        /// <summary>
        /// FromDate and EndDate are not checked against each other, so EndDate may be set earlier
        /// than FromDate.
        /// </summary>
        private DateTime m_FromDate;
        private DateTime m_EndDate;
        private string m_InsertOperater;
        private DateTime m_InsertDate;
        private string m_Remark;
        private string m_Flag;
        /// <summary>
        /// CompleteDate is a DateTime, not a nullable one, so an instruction never given one reads
        /// DateTime.MinValue.
        /// </summary>
        private DateTime m_CompleteDate;
        private string m_OrderHeadId;
        public Instruction()
        {
         
            m_Line = 0;
            // Because of this assignment, code reading GongDanNO on a fresh instance gets a string
            // it can call members on, such as Length, without a null check.
            m_GongDanNO = "";
        }
        #region 表字段对应属性
        //Id 
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        //SerialNO 
        public string SerialNO
        {
            get { return m_SerialNO; }
            set { m_SerialNO = value; }
        }
        //Line 
        public int Line
        {
            get { return m_Line; }
            set { m_Line = value; }
        }
        //LineId 
        public string LineId
        {
            get { return m_LineId; }
            set { m_LineId = value; }
        }
        //GongDanNO 
        public string GongDanNO
        {
            get { return m_GongDanNO; }
            set { m_GongDanNO = value; }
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
        //InsertOperater 
        public string InsertOperater
        {
            get { return m_InsertOperater; }
            set { m_InsertOperater = value; }
        }
        //InsertDate 
        public DateTime InsertDate
        {
            get { return m_InsertDate; }
            set { m_InsertDate = value; }
        }
        //Remark 
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        //CompleteDate 
        public DateTime CompleteDate
        {
            get { return m_CompleteDate; }
            set { m_CompleteDate = value; }
        }
        //OrderHeadId 
        public string OrderHeadId
        {
            get { return m_OrderHeadId; }
            set { m_OrderHeadId = value; }
        }
        #endregion
    }
}
