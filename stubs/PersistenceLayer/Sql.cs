// Part of the PersistenceLayer stand-in: value conversion and result tables.
using System;
using System.Data;
using Npgsql;

namespace PersistenceLayer
{
	internal class Sql
	{
		/// a value as the attribute's type; a date given as a string is parsed
		internal static object ToType(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (type == typeof(DateTime) && value is string)
				return DateTime.Parse((string)value);
			return Convert.ChangeType(value, type);
		}

		/// an attribute's value as it is written: no string and no date are NULL
		internal static object ToDb(object value)
		{
			if (value == null || (value is DateTime && (DateTime)value == DateTime.MinValue))
				return DBNull.Value;
			return value;
		}

		/// a column's value as the attribute's type: NULL is "" for strings, the default otherwise
		internal static object FromDb(object value, Type type)
		{
			if (value == DBNull.Value)
				return type == typeof(string) ? "" : Activator.CreateInstance(type);
			return ToType(value, type);
		}

		internal static string Parameter(NpgsqlCommand cmd, object value)
		{
			string name = "@p" + cmd.Parameters.Count;
			cmd.Parameters.AddWithValue(name, ToDb(value));
			return name;
		}

		internal static DataTable Fill(NpgsqlCommand cmd, string tableName)
		{
			DataTable dt = new DataTable(tableName);
			using (NpgsqlDataReader reader = cmd.ExecuteReader())
			{
				for (int i = 0; i < reader.FieldCount; i++)
					dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
				object[] values = new object[reader.FieldCount];
				while (reader.Read())
				{
					reader.GetValues(values);
					dt.Rows.Add(values);
				}
			}
			return dt;
		}
	}
}
