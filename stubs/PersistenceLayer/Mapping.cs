// Part of the PersistenceLayer stand-in: reads the map file (entity class -> table, key and columns;
// database name -> connection string) and opens connections.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Npgsql;

namespace PersistenceLayer
{
	internal class AttributeMap
	{
		public string Name;
		public string Column;
		public PropertyInfo Property;
	}

	internal class ClassMap
	{
		public string Table;
		public List<AttributeMap> Attributes = new List<AttributeMap>();
		public List<AttributeMap> Keys = new List<AttributeMap>();

		public AttributeMap Attribute(string name)
		{
			foreach (AttributeMap a in Attributes)
			{
				if (string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase))
					return a;
			}
			throw new ArgumentException("Unknown attribute " + name + " of " + Table);
		}
	}

	internal class Mapping
	{
		private static Mapping current;
		private Dictionary<string, XmlElement> classes = new Dictionary<string, XmlElement>();
		private Dictionary<Type, ClassMap> maps = new Dictionary<Type, ClassMap>();
		private Dictionary<string, string> connections = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private string defaultDatabase;

		internal static void Reset()
		{
			lock (typeof(Mapping))
			{
				current = null;
			}
		}

		internal static Mapping Current
		{
			get
			{
				lock (typeof(Mapping))
				{
					if (current == null)
						current = new Mapping(Setting.Instance().DatabaseMapFile);
					return current;
				}
			}
		}

		private Mapping(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			foreach (XmlElement db in doc.DocumentElement.GetElementsByTagName("database"))
			{
				string conn = db.GetAttribute("connection");
				string env = db.GetAttribute("environment");
				if (env != "" && !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(env)))
					conn = Environment.GetEnvironmentVariable(env);
				connections[db.GetAttribute("name")] = conn;
				if (defaultDatabase == null)
					defaultDatabase = db.GetAttribute("name");
			}
			foreach (XmlElement c in doc.DocumentElement.GetElementsByTagName("class"))
				classes[c.GetAttribute("name")] = c;
		}

		internal ClassMap Map(Type type)
		{
			lock (maps)
			{
				ClassMap map;
				if (maps.TryGetValue(type, out map))
					return map;
				XmlElement c;
				if (!classes.TryGetValue(type.Name, out c))
					throw new ArgumentException("The map file does not name the class " + type.Name);
				map = new ClassMap();
				map.Table = c.GetAttribute("table");
				foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (!p.CanRead || !p.CanWrite)
						continue;
					AttributeMap a = new AttributeMap();
					a.Name = p.Name;
					a.Property = p;
					a.Column = p.Name.ToUpperInvariant();
					foreach (XmlElement col in c.GetElementsByTagName("attribute"))
					{
						if (col.GetAttribute("name") == p.Name)
							a.Column = col.GetAttribute("column");
					}
					map.Attributes.Add(a);
				}
				foreach (string key in c.GetAttribute("key").Split(','))
					map.Keys.Add(map.Attribute(key.Trim()));
				maps[type] = map;
				return map;
			}
		}

		internal NpgsqlConnection Open(string database)
		{
			string conn;
			if (!connections.TryGetValue(database ?? defaultDatabase, out conn))
				throw new ArgumentException("The map file does not name the database " + database);
			NpgsqlConnection connection = new NpgsqlConnection(conn);
			connection.Open();
			return connection;
		}

		internal static string Quote(string identifier)
		{
			return "\"" + identifier.ToLowerInvariant() + "\"";
		}
	}
}
