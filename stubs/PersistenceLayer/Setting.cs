// Stand-in for the third-party O/R mapper "PersistenceLayer", which is missing from the first commit and
// cannot be had. It maps the entity classes onto PostgreSQL tables (through Npgsql) by the map file that
// Setting.DatabaseMapFile names, with only the members the Syvitor code calls.
namespace PersistenceLayer
{
	public class Setting
	{
		private static Setting instance = new Setting();
		private string databaseMapFile;

		private Setting()
		{
		}

		public static Setting Instance()
		{
			return instance;
		}

		public string DatabaseMapFile
		{
			get { return databaseMapFile; }
			set
			{
				databaseMapFile = value;
				Mapping.Reset();
			}
		}
	}
}
