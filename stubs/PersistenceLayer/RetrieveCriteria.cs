// Part of the PersistenceLayer stand-in: the entities of one class that meet its condition.
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace PersistenceLayer
{
	public class RetrieveCriteria
	{
		private Type type;
		private ClassMap map;
		private Condition condition;
		private List<string> orders = new List<string>();

		public RetrieveCriteria(Type type)
		{
			this.type = type;
			map = Mapping.Current.Map(type);
			condition = new Condition(map);
		}

		public Condition GetNewCondition()
		{
			return condition;
		}

		public void OrderBy(string attribute)
		{
			OrderBy(attribute, true);
		}

		public void OrderBy(string attribute, bool ascending)
		{
			orders.Add("t0." + Mapping.Quote(map.Attribute(attribute).Column) + (ascending ? "" : " DESC"));
		}

		private NpgsqlCommand Command(NpgsqlConnection conn)
		{
			NpgsqlCommand cmd = conn.CreateCommand();
			string sql = "SELECT " + EntityObject.Columns(map, "t0.") + " FROM " + Mapping.Quote(map.Table) + " t0";
			if (!condition.IsEmpty)
				sql += " WHERE " + condition.ToSql("t0", cmd);
			if (orders.Count > 0)
				sql += " ORDER BY " + string.Join(",", orders.ToArray());
			cmd.CommandText = sql;
			return cmd;
		}

		public DataTable AsDataTable()
		{
			DataTable dt = new DataTable(type.Name);
			foreach (AttributeMap a in map.Attributes)
				dt.Columns.Add(a.Name, a.Property.PropertyType);
			using (NpgsqlConnection conn = Mapping.Current.Open(null))
			using (NpgsqlCommand cmd = Command(conn))
			using (NpgsqlDataReader reader = cmd.ExecuteReader())
			{
				object[] values = new object[map.Attributes.Count];
				while (reader.Read())
				{
					for (int i = 0; i < values.Length; i++)
						values[i] = reader.IsDBNull(i) ? DBNull.Value : Sql.ToType(reader.GetValue(i), map.Attributes[i].Property.PropertyType);
					dt.Rows.Add(values);
				}
			}
			return dt;
		}

		public ObjectCursor AsCursor()
		{
			List<EntityObject> list = new List<EntityObject>();
			using (NpgsqlConnection conn = Mapping.Current.Open(null))
			using (NpgsqlCommand cmd = Command(conn))
			using (NpgsqlDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					EntityObject o = (EntityObject)Activator.CreateInstance(type);
					o.Fill(map, reader);
					list.Add(o);
				}
			}
			return new ObjectCursor(list);
		}
	}
}
