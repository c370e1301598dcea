using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DatabaseHandler.EcoFactoryLink;
using Xunit;

namespace MultiOne.Tests
{
	public class CloudTests
	{
		[Fact]
		public void CppDownloadsTheLuminaireTypesPageByPageFromTheStandInCloudAndSavesThem()
		{
			DownloadFromTheStandInCloud(false);
		}

		[Fact]
		public void CppDownloadsTheLuminaireTypesASecondTimeOnTheSameInstanceAndSavesThemOnce()
		{
			DownloadFromTheStandInCloud(true);
		}

		private static void DownloadFromTheStandInCloud(bool again)
		{
			// 1500 types: two of Cpp's 1000-type pages, each arriving in 1024-byte chunks. The names
			// are new on each run, so rows saved by an earlier run do not count.
			string run = Guid.NewGuid().ToString("N");
			string[] table = Enumerable.Range(0, 1500).Select(i => $"Luminaire {i} {run};{i % 7}.{i % 3}").ToArray();
			string tableFile = Path.GetTempFileName();
			File.WriteAllLines(tableFile, table);
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			CloudServer.Program.Start(new[] { $"http://127.0.0.1:{port}/api/", "--luminaires", tableFile });

			// LuminaireApiHandler reads the API location from the configuration file, so the
			// download runs in a domain whose configuration names this server.
			string config = Path.GetTempFileName();
			File.WriteAllText(config, $"<configuration><appSettings><add key=\"CppApiLocation\" value=\"http://127.0.0.1:{port}/api/\" /></appSettings></configuration>");
			AppDomain domain = AppDomain.CreateDomain("Cpp", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
			try
			{
				if (again)
				{
					domain.SetData("again", true);
				}

				domain.DoCallBack(CheckConnectionAndDownload);
				Assert.True((bool)domain.GetData("connected"));
				Assert.Equal(new[] { true }, (bool[])domain.GetData("pages"));
			}
			finally
			{
				AppDomain.Unload(domain);
				File.Delete(config);
				File.Delete(tableFile);
			}

			var saved = new List<string>();
			string database = Path.Combine(Path.GetDirectoryName(typeof(CloudDatabaseHandler).Assembly.Location), "Database", "MultiOne.db");
			using (var connection = new SQLiteConnection($"Data Source={database};FailIfMissing=True"))
			using (var select = new SQLiteCommand("SELECT NAME, VERSION FROM LUMINAIRE_TYPES WHERE DATABASE_ENVIRONMENT = 'Cpp' ORDER BY rowid", connection))
			{
				connection.Open();
				using (SQLiteDataReader reader = select.ExecuteReader())
				{
					while (reader.Read())
					{
						saved.Add(reader.GetString(0) + ";" + reader.GetString(1));
					}
				}
			}

			Assert.Equal(table, saved);
		}

		/// <summary>
		/// As the program does: the connection check, then the download; the results are left in
		/// the domain's data.
		/// </summary>
		private static void CheckConnectionAndDownload()
		{
			var cpp = new Cpp.Cpp(new LuminaireApiHandler(DatabaseEnvironment.Cpp), new CloudDatabaseHandler(DatabaseEnvironment.Cpp), null);
			cpp.SetProxyPreference(false, null, null);
			var checkDone = new ManualResetEventSlim();
			bool connected = false;
			cpp.CheckConnectionDone += (s, e) =>
			{
				connected = e.Result;
				checkDone.Set();
			};
			cpp.CheckConnection();
			AppDomain.CurrentDomain.SetData("connected", checkDone.Wait(10000) && connected);

			var done = new ManualResetEventSlim();
			var results = new List<bool>();
			cpp.DownloadCompleted += (s, e) =>
			{
				results.Add(e.Result);
				done.Set();
			};
			cpp.DownloadLuminairesData();
			done.Wait(10000);
			AppDomain.CurrentDomain.SetData("pages", results.ToArray());

			// A second download on the same instance, as the program runs one each time the user asks.
			if (AppDomain.CurrentDomain.GetData("again") != null)
			{
				results.Clear();
				done.Reset();
				cpp.DownloadLuminairesData();
				done.Wait(10000);
				AppDomain.CurrentDomain.SetData("pages", results.ToArray());
			}
		}
	}
}
