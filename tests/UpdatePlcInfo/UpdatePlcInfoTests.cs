using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using UpdatePlcInfo;
using Xunit;

namespace Tests.UpdatePlcInfo
{
	// Jobs 1-4 run the program as a user does (a mono process, -q so that no dialog waits) on a copy of
	// its folder, with the protocol folder the build lays out there; job 5 calls Processor in-process.
	public class UpdatePlcInfoTests : IDisposable
	{
		static readonly string ExeDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
			"..", "..", "..", "..", "UpdatePlcInfo", "bin",
			Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))), "net48"));

		// A registered WELDAVIO entry, and another maker with a driver whose folder is gone.
		const string Seed = "<?xml version=\"1.0\"?><PlcInfo lang=\"en\">" +
			"<Maker id=\"66\" name=\"WELDAVIO Controls\"><Driver id=\"4325377\" type=\"1\" name=\"WELDAVIO Series\" dllName=\"WELDAVIO\" vendorName=\"Example Automation Ltd.\" version=\"1.00.00\" /></Maker>" +
			"<Maker id=\"7\" name=\"Other Maker\"><Driver id=\"458753\" type=\"1\" name=\"Other\" dllName=\"OTHER\" vendorName=\"x\" version=\"1\" />" +
			"<Driver id=\"458754\" type=\"2\" name=\"Gone\" dllName=\"GONE\" vendorName=\"x\" version=\"1\" /></Maker></PlcInfo>";

		readonly string _dir = Path.Combine(Path.GetTempPath(), "plcinfo-" + Guid.NewGuid().ToString("N"));
		readonly string _proto;

		public UpdatePlcInfoTests()
		{
			CopyDir(ExeDir, _dir);
			_proto = Path.Combine(_dir, "Protocol");
			Directory.Delete(Path.Combine(_proto, "DB"), true);
			Directory.CreateDirectory(Path.Combine(_proto, "DB"));
		}

		public void Dispose() => Directory.Delete(_dir, true);

		static void CopyDir(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string f in Directory.GetFiles(from).Where(f => !f.EndsWith(".log") && !f.EndsWith(".sts")))
				File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
			foreach (string d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
		}

		string PlcInfoFile => Path.Combine(_proto, "DB", "PlcInfo.xml");
		string Log => Path.Combine(_dir, "UpdatePlcInfo.log");
		string Sts => Path.Combine(_dir, "UpdatePlcInfo.sts");

		XmlDocument PlcInfo()
		{
			var doc = new XmlDocument();
			doc.Load(PlcInfoFile);
			return doc;
		}

		int Run(params string[] args)
		{
			var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(_dir, "UpdatePlcInfo.exe") + "\" " +
				string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false, WorkingDirectory = _dir };
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(psi))
			{
				if (!p.WaitForExit(60000)) { p.Kill(); throw new TimeoutException(); }
				return p.ExitCode;
			}
		}

		// Job 1: the driver is read, refused by the Certifier, its entries removed, status NG, exit code 1.
		[Fact]
		public void DirectModeRefusesTheDriverAndRemovesItsEntries()
		{
			File.WriteAllText(PlcInfoFile, Seed);
			Assert.Equal(1, Run(_proto, "WELDAVIO", "-c", "-q"));
			Assert.Equal("WELDAVIO,NG", File.ReadAllText(Sts).Trim());
			Assert.Contains("0042-0001 (WELDAVIO)", File.ReadAllText(Log));
			XmlDocument doc = PlcInfo();
			Assert.Null(doc.SelectSingleNode("//Maker[@id='66']"));
			Assert.NotNull(doc.SelectSingleNode("//Driver[@dllName='OTHER']"));

			// -l works on that language's file only; -nl/-ns write no log or status file.
			File.WriteAllText(PlcInfoFile, Seed);
			string ja = Path.Combine(_proto, "DB", "ja", "PlcInfo.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(ja));
			File.WriteAllText(ja, Seed);
			File.Delete(Log);
			File.Delete(Sts);
			Assert.Equal(1, Run(_proto, "WELDAVIO", "-q", "-l", "ja", "-nl", "-ns"));
			Assert.DoesNotContain("WELDAVIO", File.ReadAllText(ja));
			Assert.Equal(Seed, File.ReadAllText(PlcInfoFile));
			Assert.False(File.Exists(Log) || File.Exists(Sts));
		}

		// Job 2: a name in the list whose folder is missing has its entries removed; a driver that
		// doesn't load (BROKEN, a folder without a driver) is NG and the run goes on to the next.
		[Fact]
		public void FileModeRemovesTheEntriesOfAMissingDriver()
		{
			File.WriteAllText(PlcInfoFile, Seed);
			Directory.CreateDirectory(Path.Combine(_proto, "BROKEN"));
			string list = Path.Combine(_dir, "list.txt");
			File.WriteAllLines(list, new[] { "BROKEN", "WELDAVIO", "GONE" });
			Assert.Equal(1, Run(_proto, "-f", list));
			XmlDocument doc = PlcInfo();
			Assert.Null(doc.SelectSingleNode("//Driver[@dllName='GONE']"));
			Assert.NotNull(doc.SelectSingleNode("//Driver[@dllName='OTHER']"));
			Assert.Equal(new[] { "BROKEN,NG", "WELDAVIO,NG" }, File.ReadAllLines(Sts));
		}

		// Job 3: only folders holding <name>.w32 and <name>GUI.dll are processed.
		[Fact]
		public void RebuildProcessesEveryCompleteDriverFolder()
		{
			Directory.CreateDirectory(Path.Combine(_proto, "EMPTY"));
			Directory.CreateDirectory(Path.Combine(_proto, "HALF"));
			File.WriteAllText(Path.Combine(_proto, "HALF", "HALFGUI.dll"), "");
			Assert.Equal(1, Run(_proto, "-rebuild"));
			Assert.Equal(new[] { "WELDAVIO,NG" }, File.ReadAllLines(Sts));
		}

		// Job 4: a missing protocol folder, an unknown option and a repeated one end with -1.
		[Fact]
		public void ArgumentAndFolderErrorsEndTheRun()
		{
			string missing = Path.Combine(_dir, "NoSuchFolder");
			Assert.Equal(255, Run(missing, "WELDAVIO", "-q"));
			Assert.Contains(missing, File.ReadAllText(Log));
			Assert.Equal(255, Run(_proto, "WELDAVIO", "-q", "-x"));
			Assert.Equal(255, Run(_proto, "WELDAVIO", "-q", "-c", "-c"));
			Assert.False(File.Exists(PlcInfoFile));
		}

		// Job 5, behind the certification check: what UpdatePlcInfoApp does for a driver that passed it.
		[Fact]
		public void ProcessorWritesUpdatesKeepsAndRenamesEntries()
		{
			var wp = new WakeupParam(new[] { _proto, "WELDAVIO", "-c", "-q" });
			var logger = new Logger(_dir, true, true);
			var acc = new DriverAccessor("en", logger, _proto);
			Assert.Equal(0u, acc.Create("WELDAVIO"));
			Property prop = acc.GetProperty("en");
			acc.Release();
			acc.Terminate();
			Assert.Equal(0x0042u, prop.MakerID);

			ProcessStatusCode Update() => new Processor(logger, wp, prop.Name).DoUpdate("en", "WELDAVIO");
			string makerPath = "/PlcInfo/Maker[@id='66']";
			string driverPath = makerPath + "/Driver[@dllName='WELDAVIO']";

			Assert.Equal(ProcessStatusCode.UPDATE_END, Update());
			XmlDocument doc = PlcInfo();
			Assert.Equal(prop.MakerName, doc.SelectSingleNode(makerPath + "/@name").Value);
			XmlNode driver = doc.SelectSingleNode(driverPath);
			Assert.Equal(prop.PLCID.ToString(), driver.Attributes["id"].Value);
			Assert.Equal("16", driver.SelectSingleNode("Property[@name='DeviceItemSize']").InnerText);
			Assert.Equal("1", driver.SelectSingleNode("Property[@name='PortSIO']").InnerText);

			// An older version on file is brought up to the driver's.
			driver.Attributes["version"].Value = "0.90";
			doc.Save(PlcInfoFile);
			Assert.Equal(ProcessStatusCode.UPDATE_END, Update());
			Assert.Equal(prop.Version, PlcInfo().SelectSingleNode(driverPath + "/@version").Value);

			// Nothing changed: the file is left alone.
			string before = File.ReadAllText(PlcInfoFile);
			Assert.Equal(ProcessStatusCode.NORMAL_END, Update());
			Assert.Equal(before, File.ReadAllText(PlcInfoFile));

			// The maker was renamed since: its entry takes the driver's maker name.
			doc = PlcInfo();
			doc.SelectSingleNode(makerPath + "/@name").Value = "Old Maker Name";
			doc.Save(PlcInfoFile);
			Assert.Equal(ProcessStatusCode.UPDATE_END, Update());
			doc = PlcInfo();
			Assert.Equal(1, doc.SelectNodes("/PlcInfo/Maker").Count);
			Assert.Equal(prop.MakerName, doc.SelectSingleNode(makerPath + "/@name").Value);
			Assert.NotNull(doc.SelectSingleNode(driverPath));

			// An entry from before PortUSB, or with a value saved empty, is filled in.
			driver = doc.SelectSingleNode(driverPath);
			driver.RemoveChild(driver.SelectSingleNode("Property[@name='PortUSB']"));
			driver.SelectSingleNode("Property[@name='DeviceItemSize']").InnerText = "";
			doc.Save(PlcInfoFile);
			Assert.Equal(ProcessStatusCode.UPDATE_END, Update());
			driver = PlcInfo().SelectSingleNode(driverPath);
			Assert.Equal(prop.PortUSB, driver.SelectSingleNode("Property[@name='PortUSB']").InnerText);
			Assert.Equal("16", driver.SelectSingleNode("Property[@name='DeviceItemSize']").InnerText);

			// The renamed maker holds other drivers but not this one, which is under an older name:
			// a new maker entry takes it, the older one goes.
			File.WriteAllText(PlcInfoFile, "<PlcInfo lang=\"en\"><Maker id=\"66\" name=\"Old Maker Name\">" +
				"<Driver id=\"" + prop.PLCID + "\" dllName=\"OLD1\" /><Driver id=\"1\" dllName=\"OLD2\" /></Maker>" +
				"<Maker id=\"66\" name=\"Older Name\"><Driver id=\"2\" dllName=\"WELDAVIO\" /></Maker></PlcInfo>");
			Assert.Equal(ProcessStatusCode.UPDATE_END, Update());
			doc = PlcInfo();
			Assert.Equal(2, doc.SelectNodes("/PlcInfo/Maker").Count);
			Assert.Equal(2, doc.SelectNodes("/PlcInfo/Maker[@name='Old Maker Name']/Driver").Count);
			Assert.Equal(prop.MakerName, doc.SelectSingleNode("//Driver[@dllName='WELDAVIO']/../@name").Value);
			logger.Close();
		}
	}
}
