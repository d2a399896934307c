using System;
using System.IO;
using System.Xml;
using UpdatePlcInfo;
using Xunit;

namespace Tests.UpdatePlcInfo
{
	// One class, so its tests (which share the program's folder for its log) run one after another.
	public class UpdatePlcInfoTests : IDisposable
	{
		// The program's folder and the protocol folder that the build lays out in it.
		static readonly string ExeDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
			"..", "..", "..", "..", "010_UpdatePlcInfo", "bin",
			Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))), "net48"));

		readonly string _dir = Path.Combine(Path.GetTempPath(), "plcinfo-" + Guid.NewGuid().ToString("N"));
		readonly string _proto;

		public UpdatePlcInfoTests()
		{
			_proto = Path.Combine(_dir, "Protocol");
			CopyDir(Path.Combine(ExeDir, "Protocol"), _proto);
		}

		public void Dispose() => Directory.Delete(_dir, true);

		static void CopyDir(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
			foreach (string d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
		}

		XmlDocument PlcInfo()
		{
			var doc = new XmlDocument();
			doc.Load(Path.Combine(_proto, "DB", "PlcInfo.xml"));
			return doc;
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
			doc.Save(Path.Combine(_proto, "DB", "PlcInfo.xml"));
			Assert.Equal(ProcessStatusCode.UPDATE_END, Update());
			Assert.Equal(prop.Version, PlcInfo().SelectSingleNode(driverPath + "/@version").Value);

			// Nothing changed: the file is left alone.
			string before = File.ReadAllText(Path.Combine(_proto, "DB", "PlcInfo.xml"));
			Assert.Equal(ProcessStatusCode.NORMAL_END, Update());
			Assert.Equal(before, File.ReadAllText(Path.Combine(_proto, "DB", "PlcInfo.xml")));

			// The maker was renamed since: its entry takes the driver's maker name.
			doc = PlcInfo();
			doc.SelectSingleNode(makerPath + "/@name").Value = "Old Maker Name";
			doc.Save(Path.Combine(_proto, "DB", "PlcInfo.xml"));
			Assert.Equal(ProcessStatusCode.UPDATE_END, Update());
			doc = PlcInfo();
			Assert.Equal(1, doc.SelectNodes("/PlcInfo/Maker").Count);
			Assert.Equal(prop.MakerName, doc.SelectSingleNode(makerPath + "/@name").Value);
			Assert.NotNull(doc.SelectSingleNode(driverPath));
			logger.Close();
		}
	}
}
