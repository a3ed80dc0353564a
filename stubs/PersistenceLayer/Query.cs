// Part of the PersistenceLayer stand-in: a select over one class, inner-joined to sub-queries, with sums,
// grouping and order; and plain SQL and stored procedures on a named database.
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;

namespace PersistenceLayer
{
	public class Query
	{
		private class Item
		{
			public AttributeMap Attribute;
			public string Alias;
			public bool Sum;
		}

		private class Join
		{
			public AttributeMap Own;
			public Query Sub;
			public AttributeMap SubAttribute;
		}

		private Type type;
		private ClassMap map;
		private Condition condition;
		private List<Item> items = new List<Item>();
		private List<Join> joins = new List<Join>();
		private List<AttributeMap> groups = new List<AttributeMap>();
		private List<KeyValuePair<AttributeMap, bool>> orders = new List<KeyValuePair<AttributeMap, bool>>();

		public Query(Type type)
		{
			this.type = type;
			map = Mapping.Current.Map(type);
			condition = new Condition(map);
		}

		public void AddAttribute(string attribute)
		{
			AddAttribute(attribute, null);
		}

		public void AddAttribute(string attribute, string alias)
		{
			Item i = new Item();
			i.Attribute = map.Attribute(attribute);
			i.Alias = alias ?? i.Attribute.Name;
			items.Add(i);
		}

		public void SelectSum(string attribute, string alias)
		{
			AddAttribute(attribute, alias);
			items[items.Count - 1].Sum = true;
		}

		public Condition GetQueryCondition()
		{
			return condition;
		}

		public void AddJoinQuery(string attribute, Query subQuery, string subAttribute)
		{
			Join j = new Join();
			j.Own = map.Attribute(attribute);
			j.Sub = subQuery;
			j.SubAttribute = subQuery.map.Attribute(subAttribute);
			joins.Add(j);
		}

		public void GroupBy(string attribute)
		{
			groups.Add(map.Attribute(attribute));
		}

		public void OrderBy(string attribute)
		{
			OrderBy(attribute, true);
		}

		public void OrderBy(string attribute, bool ascending)
		{
			orders.Add(new KeyValuePair<AttributeMap, bool>(map.Attribute(attribute), ascending));
		}

		private class Parts
		{
			public List<string> Select = new List<string>();
			public List<string> Names = new List<string>();
			public List<string> Where = new List<string>();
			public List<string> Group = new List<string>();
			public List<string> Order = new List<string>();
			public string From = "";
			public int Tables;
		}

		private void Build(Parts p, string alias, NpgsqlCommand cmd)
		{
			foreach (Item i in items)
			{
				string name = i.Alias;
				for (int n = 1; p.Names.Exists(delegate(string s) { return string.Equals(s, name, StringComparison.OrdinalIgnoreCase); }); n++)
					name = i.Alias + n;
				p.Names.Add(name);
				string column = alias + "." + Mapping.Quote(i.Attribute.Column);
				p.Select.Add((i.Sum ? "SUM(" + column + ")" : column) + " AS \"" + name + "\"");
			}
			if (!condition.IsEmpty)
				p.Where.Add(condition.ToSql(alias, cmd));
			foreach (AttributeMap g in groups)
				p.Group.Add(alias + "." + Mapping.Quote(g.Column));
			foreach (KeyValuePair<AttributeMap, bool> o in orders)
				p.Order.Add(alias + "." + Mapping.Quote(o.Key.Column) + (o.Value ? "" : " DESC"));
			foreach (Join j in joins)
			{
				string subAlias = "t" + (++p.Tables);
				p.From += " INNER JOIN " + Mapping.Quote(j.Sub.map.Table) + " " + subAlias + " ON " + alias + "." + Mapping.Quote(j.Own.Column) + "=" + subAlias + "." + Mapping.Quote(j.SubAttribute.Column);
				j.Sub.Build(p, subAlias, cmd);
			}
		}

		public DataTable Execute()
		{
			using (NpgsqlConnection conn = Mapping.Current.Open(null))
			using (NpgsqlCommand cmd = conn.CreateCommand())
			{
				Parts p = new Parts();
				Build(p, "t0", cmd);
				string sql = "SELECT " + string.Join(",", p.Select.ToArray()) + " FROM " + Mapping.Quote(map.Table) + " t0" + p.From;
				if (p.Where.Count > 0)
					sql += " WHERE " + string.Join(" AND ", p.Where.ToArray());
				if (p.Group.Count > 0)
					sql += " GROUP BY " + string.Join(",", p.Group.ToArray());
				if (p.Order.Count > 0)
					sql += " ORDER BY " + string.Join(",", p.Order.ToArray());
				cmd.CommandText = sql;
				return Sql.Fill(cmd, type.Name);
			}
		}

		public static DataTable ProcessSql(string sql, string dbName)
		{
			using (NpgsqlConnection conn = Mapping.Current.Open(dbName))
			using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
				return Sql.Fill(cmd, "Table");
		}

		public static void RunProcedure(string name, IDataParameter[] parameters, string dbName)
		{
			using (NpgsqlConnection conn = Mapping.Current.Open(dbName))
			using (NpgsqlCommand cmd = conn.CreateCommand())
			{
				List<string> names = new List<string>();
				if (parameters != null)
				{
					foreach (IDataParameter parameter in parameters)
						names.Add(Sql.Parameter(cmd, parameter.Value));
				}
				cmd.CommandText = "SELECT " + Mapping.Quote(name) + "(" + string.Join(",", names.ToArray()) + ")";
				cmd.ExecuteNonQuery();
			}
		}
	}
}
