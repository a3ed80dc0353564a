/*
 * Points the persistence layer's shared Setting instance at the given database map file.
 */
using System.Web;
using PersistenceLayer;

namespace Evmero.Syvitor.Framework
{
	/// <summary>
	/// Database描述的摘要说明。
	/// </summary>
	public class DatabaseSetting
	{
		public DatabaseSetting()
		{

		}

		public static void SettingDatabase(string DatabaseXmlUrl)
		{
			Setting.Instance().DatabaseMapFile = DatabaseXmlUrl;		
		}
	}
}
