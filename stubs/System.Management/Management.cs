// Stand-in for WMI (System.Management), which Mono does not implement and which is a Windows service
// that cannot be had here. It answers only what Enc.GetCPUInfo asks: the Win32_Processor instances and
// their ProcessorId, taken from this machine's own id (/etc/machine-id). It does not pass the licence check.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	public class ManagementClass
	{
		private string path;

		public ManagementClass(string path)
		{
			this.path = path;
		}

		public ManagementObjectCollection GetInstances()
		{
			List<ManagementObject> list = new List<ManagementObject>();
			if (path == "Win32_Processor")
			{
				string id = File.ReadAllText("/etc/machine-id").Trim().ToUpperInvariant();
				ManagementObject mo = new ManagementObject();
				mo.Properties.Add("ProcessorId", id.Substring(0, 16));
				list.Add(mo);
			}
			return new ManagementObjectCollection(list);
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		private List<ManagementObject> items;

		internal ManagementObjectCollection(List<ManagementObject> items)
		{
			this.items = items;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public class ManagementObject
	{
		private PropertyDataCollection properties = new PropertyDataCollection();

		public PropertyDataCollection Properties
		{
			get { return properties; }
		}
	}

	public class PropertyDataCollection
	{
		private Dictionary<string, PropertyData> items = new Dictionary<string, PropertyData>();

		internal void Add(string name, object value)
		{
			items[name] = new PropertyData(value);
		}

		public PropertyData this[string name]
		{
			get { return items[name]; }
		}
	}

	public class PropertyData
	{
		private object value;

		internal PropertyData(object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
		}
	}
}
