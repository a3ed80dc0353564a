/*
 * Holds one CheckTicket record in twenty-eight private fields, each behind a public property whose
 * getter returns the field and whose setter stores the value with no check. The class declares no
 * constructor, so C# gives it a public parameterless one that sets nothing: strings start null,
 * the ints and InPrice start at 0, and all six DateTime fields start at DateTime.MinValue.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class CheckTicket : EntityObject
    {
        private string m_Id;
        private string m_Code;
        private string m_LineId;
        /// <summary>
        /// BOMCode holds a code string, not an id like BOMLine.BOMId; no lookup or existence check
        /// is made here.
        /// </summary>
        private string m_BOMCode;
        /// <summary>
        /// Quantity, Boxs, BoxUnit and Other are ints, so unlike the double quantities on the line
        /// classes they hold only whole numbers, up to int.MaxValue, and the setters accept zero
        /// and negatives as given.
        /// </summary>
        private int m_Quantity;
        private string m_InstructionId;
        private string m_Period;
        private DateTime m_CheckDate;
        /// <summary>
        /// The three CheckValue and CheckOperater pairs are independent fields: setting one never
        /// fills or clears another, and the values are strings, so any numeric reading of them is
        /// the caller's parse.
        /// </summary>
        private string m_CheckValue1;
        private string m_CheckOperater1;
        private string m_CheckValue2;
        private string m_CheckOperater2;
        private string m_CheckValue3;
        private string m_CheckOperater3;
        private int m_Boxs;
        private int m_BoxUnit;
        private int m_Other;
        private string m_TodayOut;
        /// <summary>
        /// DateTime is a value type, so InDate and the other dates cannot be null; a caller tells
        /// "never set" only by comparing with DateTime.MinValue.
        /// </summary>
        private DateTime m_InDate;
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        private string m_Flag;
        private string m_Remark;
        private string m_OrderHeadId;
        /// <summary>
        /// CheckDate1 to CheckDate3 are separate from CheckDate and from each other; nothing here
        /// keeps them in step or in order.
        /// </summary>
        private DateTime m_CheckDate1;
        private DateTime m_CheckDate2;
        private DateTime m_CheckDate3;
        /// <summary>
        /// InPrice is a double starting at 0; no price is computed from Quantity or any other field
        /// in this class.
        /// </summary>
        private double m_InPrice;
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
        //LineId 
        public string LineId
        {
            get { return m_LineId; }
            set { m_LineId = value; }
        }
        //BOMCode 
        public string BOMCode
        {
            get { return m_BOMCode; }
            set { m_BOMCode = value; }
        }
        //Quantity 
        public int Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        //InstructionId 
        public string InstructionId
        {
            get { return m_InstructionId; }
            set { m_InstructionId = value; }
        }
        //Period 
        public string Period
        {
            get { return m_Period; }
            set { m_Period = value; }
        }
        //CheckDate 
        public DateTime CheckDate
        {
            get { return m_CheckDate; }
            set { m_CheckDate = value; }
        }
        //CheckValue1 
        public string CheckValue1
        {
            get { return m_CheckValue1; }
            set { m_CheckValue1 = value; }
        }
        //CheckOperater1 
        public string CheckOperater1
        {
            get { return m_CheckOperater1; }
            set { m_CheckOperater1 = value; }
        }
        //CheckValue2 
        public string CheckValue2
        {
            get { return m_CheckValue2; }
            set { m_CheckValue2 = value; }
        }
        //CheckOperater2 
        public string CheckOperater2
        {
            get { return m_CheckOperater2; }
            set { m_CheckOperater2 = value; }
        }
        //CheckValue3 
        public string CheckValue3
        {
            get { return m_CheckValue3; }
            set { m_CheckValue3 = value; }
        }
        //CheckOperater3 
        public string CheckOperater3
        {
            get { return m_CheckOperater3; }
            set { m_CheckOperater3 = value; }
        }
        //Boxs 
        public int Boxs
        {
            get { return m_Boxs; }
            set { m_Boxs = value; }
        }
        //BoxUnit 
        public int BoxUnit
        {
            get { return m_BoxUnit; }
            set { m_BoxUnit = value; }
        }
        //Other
        public int Other
        {
            get { return m_Other; }
            set { m_Other = value; }
        }
        //TodayOut 
        public string TodayOut
        {
            get { return m_TodayOut; }
            set { m_TodayOut = value; }
        }
        //InDate 
        public DateTime InDate
        {
            get { return m_InDate; }
            set { m_InDate = value; }
        }
        //InsertDate 
        public DateTime InsertDate
        {
            get { return m_InsertDate; }
            set { m_InsertDate = value; }
        }
        //InsertOperater 
        public string InsertOperater
        {
            get { return m_InsertOperater; }
            set { m_InsertOperater = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        //Remark 
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }
        //OrderHeadId 
        public string OrderHeadId
        {
            get { return m_OrderHeadId; }
            set { m_OrderHeadId = value; }
        }
        //CheckDate1 
        public DateTime CheckDate1
        {
            get { return m_CheckDate1; }
            set { m_CheckDate1 = value; }
        }
        //CheckDate2 
        public DateTime CheckDate2
        {
            get { return m_CheckDate2; }
            set { m_CheckDate2 = value; }
        }
        //CheckDate3 
        public DateTime CheckDate3
        {
            get { return m_CheckDate3; }
            set { m_CheckDate3 = value; }
        }
        //InPrice 
        public double InPrice
        {
            get { return m_InPrice; }
            set { m_InPrice = value; }
        }
        #endregion
    }
}
