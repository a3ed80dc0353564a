// Part of the PersistenceLayer stand-in: an entity is one row of its table, found by its key.
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace PersistenceLayer
{
	public class EntityObject
	{
		private bool isPersistent;

		public bool IsPersistent
		{
			get { return isPersistent; }
			set { isPersistent = value; }
		}

		public void Retrieve()
		{
			ClassMap map = Mapping.Current.Map(GetType());
			using (NpgsqlConnection conn = Mapping.Current.Open(null))
			using (NpgsqlCommand cmd = conn.CreateCommand())
			{
				cmd.CommandText = "SELECT " + Columns(map, "") + " FROM " + Mapping.Quote(map.Table) + " WHERE " + KeyWhere(map, cmd);
				using (NpgsqlDataReader reader = cmd.ExecuteReader())
				{
					isPersistent = reader.Read();
					if (isPersistent)
						Fill(map, reader);
				}
			}
		}

		public void Save()
		{
			using (NpgsqlConnection conn = Mapping.Current.Open(null))
				Save(conn, null);
		}

		public void Delete()
		{
			using (NpgsqlConnection conn = Mapping.Current.Open(null))
				Delete(conn, null);
		}

		internal static string Columns(ClassMap map, string prefix)
		{
			List<string> columns = new List<string>();
			foreach (AttributeMap a in map.Attributes)
				columns.Add(prefix + Mapping.Quote(a.Column));
			return string.Join(",", columns.ToArray());
		}

		internal void Fill(ClassMap map, IDataRecord record)
		{
			for (int i = 0; i < map.Attributes.Count; i++)
				map.Attributes[i].Property.SetValue(this, Sql.FromDb(record.GetValue(i), map.Attributes[i].Property.PropertyType), null);
			isPersistent = true;
		}

		private string KeyWhere(ClassMap map, NpgsqlCommand cmd)
		{
			List<string> parts = new List<string>();
			foreach (AttributeMap k in map.Keys)
				parts.Add(Mapping.Quote(k.Column) + "=" + Sql.Parameter(cmd, k.Property.GetValue(this, null)));
			return string.Join(" AND ", parts.ToArray());
		}

		internal void Save(NpgsqlConnection conn, NpgsqlTransaction tran)
		{
			ClassMap map = Mapping.Current.Map(GetType());
			using (NpgsqlCommand cmd = new NpgsqlCommand("", conn, tran))
			{
				List<string> names = new List<string>();
				List<string> values = new List<string>();
				foreach (AttributeMap a in map.Attributes)
				{
					names.Add(Mapping.Quote(a.Column));
					values.Add(Sql.Parameter(cmd, a.Property.GetValue(this, null)));
				}
				if (isPersistent)
				{
					List<string> sets = new List<string>();
					for (int i = 0; i < names.Count; i++)
						sets.Add(names[i] + "=" + values[i]);
					cmd.CommandText = "UPDATE " + Mapping.Quote(map.Table) + " SET " + string.Join(",", sets.ToArray()) + " WHERE " + KeyWhere(map, cmd);
					if (cmd.ExecuteNonQuery() == 0)
						throw new DataException("No " + map.Table + " row has this key any more");
				}
				else
				{
					cmd.CommandText = "INSERT INTO " + Mapping.Quote(map.Table) + " (" + string.Join(",", names.ToArray()) + ") VALUES (" + string.Join(",", values.ToArray()) + ")";
					cmd.ExecuteNonQuery();
					isPersistent = true;
				}
			}
		}

		internal void Delete(NpgsqlConnection conn, NpgsqlTransaction tran)
		{
			ClassMap map = Mapping.Current.Map(GetType());
			using (NpgsqlCommand cmd = new NpgsqlCommand("", conn, tran))
			{
				cmd.CommandText = "DELETE FROM " + Mapping.Quote(map.Table) + " WHERE " + KeyWhere(map, cmd);
				cmd.ExecuteNonQuery();
				isPersistent = false;
			}
		}
	}
}
