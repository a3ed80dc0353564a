/*
 * Holds a user record as an EntityObject. Every property is a plain get/set over a private field,
 * so no value is trimmed, checked or transformed on the way in or out.
 */
using System;
using PersistenceLayer;

namespace Evmero.Syvitor.BusinessRules
{
    public partial class User:EntityObject
    {
        private string m_Id;
        /// <summary>
        /// The setter keeps exactly the string it receives, and the getter returns it unchanged.
        /// </summary>
        private string m_Password;
        private string m_Flag;
        private string m_Telephone;
        /// <summary>
        /// IsSuper and Flag are strings rather than bools, and any value, including null, is
        /// accepted; no particular value is required here.
        /// </summary>
        private string m_IsSuper;
        private DateTime m_InsertDate;
        private string m_InsertOperater;
        private string m_Name;
        public User()
        { }
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }
        public string Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
        public string Telephone
        {
            get { return m_Telephone; }
            set { m_Telephone = value; }
        }
        public string IsSuper
        {
            get { return m_IsSuper; }
            set { m_IsSuper = value; }
        }
        public DateTime InsertDate
        {
            get { return m_InsertDate; }
            set { m_InsertDate = value; }
        }
        public string InsertOperater
        {
            get { return m_InsertOperater; }
            set { m_InsertOperater = value; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }
}
