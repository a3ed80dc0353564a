// Part of the PersistenceLayer stand-in: saves and deletes, run in the order added, in one database transaction.
using System.Collections.Generic;
using Npgsql;

namespace PersistenceLayer
{
	public class Transaction
	{
		private List<EntityObject> objects = new List<EntityObject>();
		private List<bool> saves = new List<bool>();

		public void AddSaveObject(EntityObject o)
		{
			objects.Add(o);
			saves.Add(true);
		}

		public void AddDeleteObject(EntityObject o)
		{
			objects.Add(o);
			saves.Add(false);
		}

		public void Process()
		{
			using (NpgsqlConnection conn = Mapping.Current.Open(null))
			using (NpgsqlTransaction tran = conn.BeginTransaction())
			{
				try
				{
					for (int i = 0; i < objects.Count; i++)
					{
						if (saves[i])
							objects[i].Save(conn, tran);
						else
							objects[i].Delete(conn, tran);
					}
					tran.Commit();
				}
				catch
				{
					tran.Rollback();
					throw;
				}
			}
		}
	}
}
