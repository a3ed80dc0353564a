using System;
using System.IO;
using Evmero.Syvitor.BusinessFacade;
using PersistenceLayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evmero.Syvitor.Tests
{
	/// Each test starts on the test database (syvitor_test, loaded by tests/run) with its business data emptied.
	public abstract class Database
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this runs before every one. Tests run one
		/// at a time because they share the database.
		/// </summary>
		protected Database()
		{
			// A connection string already in the environment is kept.
			if (Environment.GetEnvironmentVariable("SYVITOR_CONNECTION") == null)
				Environment.SetEnvironmentVariable("SYVITOR_CONNECTION", "Host=127.0.0.1;Database=syvitor_test;Username=syvitor;Password=syvitor");
			Setting.Instance().DatabaseMapFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DatabaseMap.xml");
			Query.RunProcedure("restoreBlank", null, "syvitor");
		}
	}
}
