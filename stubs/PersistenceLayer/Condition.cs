// Part of the PersistenceLayer stand-in: the AND of the criteria added to it.
using System.Collections.Generic;
using Npgsql;

namespace PersistenceLayer
{
	public class Condition
	{
		private class Criterion
		{
			public AttributeMap Attribute;
			public string Operator;
			public object[] Values;
		}

		private ClassMap map;
		private List<Criterion> criteria = new List<Criterion>();

		internal Condition(ClassMap map)
		{
			this.map = map;
		}

		internal bool IsEmpty
		{
			get { return criteria.Count == 0; }
		}

		private void Add(string attribute, string op, params object[] values)
		{
			Criterion c = new Criterion();
			c.Attribute = map.Attribute(attribute);
			c.Operator = op;
			c.Values = new object[values.Length];
			for (int i = 0; i < values.Length; i++)
				c.Values[i] = op == "LIKE" ? values[i] : Sql.ToType(values[i], c.Attribute.Property.PropertyType);
			criteria.Add(c);
		}

		public void AddEqualTo(string attribute, object value)
		{
			Add(attribute, "=", value);
		}

		public void AddNotEqualTo(string attribute, object value)
		{
			Add(attribute, "IS DISTINCT FROM", value);
		}

		public void AddGreaterThanOrEqualTo(string attribute, object value)
		{
			Add(attribute, ">=", value);
		}

		public void AddLessThan(string attribute, object value)
		{
			Add(attribute, "<", value);
		}

		public void AddLessThanOrEqualTo(string attribute, object value)
		{
			Add(attribute, "<=", value);
		}

		public void AddMatch(string attribute, string value)
		{
			Add(attribute, "LIKE", "%" + value + "%");
		}

		public void AddIn(string attribute, object[] values)
		{
			Add(attribute, "IN", values);
		}

		internal string ToSql(string alias, NpgsqlCommand cmd)
		{
			List<string> parts = new List<string>();
			foreach (Criterion c in criteria)
			{
				string column = alias + "." + Mapping.Quote(c.Attribute.Column);
				if (c.Operator == "IN")
				{
					List<string> names = new List<string>();
					foreach (object v in c.Values)
						names.Add(Sql.Parameter(cmd, v));
					parts.Add(names.Count == 0 ? "FALSE" : column + " IN (" + string.Join(",", names.ToArray()) + ")");
				}
				else if (c.Values[0] == null)
					parts.Add(column + (c.Operator == "=" ? " IS NULL" : " IS NOT NULL"));
				else
					parts.Add(column + " " + c.Operator + " " + Sql.Parameter(cmd, c.Values[0]));
			}
			return string.Join(" AND ", parts.ToArray());
		}
	}
}
