/*
 * Holds one Materiel record in eleven fields behind properties that store each value as given. It
 * keeps a single LocationId string of its own, separate from the MaterielLocation class, and a
 * Cost double; nothing here keeps these in step with other records.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class Materiel : EntityObject
    {
        private string m_Id;
        private string m_Description;
        private string m_CatalogId;
        private string m_Code;
        private string m_Spec;
        /// <summary>
        /// Unit is free text, unlike the UnitId strings on the line classes; any value, null
        /// included, is stored.
        /// </summary>
        private string m_Unit;
        /// <summary>
        /// Cost is a double, so sums of costs carry binary rounding: 0.1 plus 0.2 reads back as
        /// 0.30000000000000004.
        /// </summary>
        private double m_Cost;
        private string m_LocationId;
        private string m_Flag;
        /// <summary>
        /// InsertDate is not filled in by the constructor; a new Materiel reads DateTime.MinValue
        /// until a caller sets it.
        /// </summary>
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Materiel()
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
        //Description 
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        //CatalogId 
        public string CatalogId
        {
            get { return m_CatalogId; }
            set { m_CatalogId = value; }
        }
        //Code 
        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }
        //Spec 
        public string Spec
        {
            get { return m_Spec; }
            set { m_Spec = value; }
        }
        //Unit 
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }
        //Cost 
        public double Cost
        {
            get { return m_Cost; }
            set { m_Cost = value; }
        }
        //LocationId 
        public string LocationId
        {
            get { return m_LocationId; }
            set { m_LocationId = value; }
        }
        //Flag 
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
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
        #endregion
    }
}
