/*
 * Tests the HMI catalogue builder by running a copy of its executable under mono in a temporary
 * folder. Each test writes HmiInfo.xml and model files under Targets, runs with the given options,
 * then reads the result back as series/model/inner_board_id/name strings. Quiet runs are awaited
 * for their exit code. Runs with -d or -segmentation keep a log window open, so they are polled
 * for a non-empty HmiInfo*.log and then killed. The error test also calls Program.Run in-process
 * with a form, so it can read the form's list box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Hmi = global::UpdateHmiInfo;

namespace Tests.UpdateHmiInfo
{
	// The program reads and writes beside its executable, so each test copies the built exe and the
	// shipped Targets\Base\NewHmi.xml into a temporary folder and runs it there with mono.
	public class UpdateHmiInfoTests : IDisposable
	{
		static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
		readonly string dir = Path.Combine(Path.GetTempPath(), "hmi" + Guid.NewGuid().ToString("N"));

		public UpdateHmiInfoTests()
		{
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(bin, "UpdateHmiInfo.exe"), Path.Combine(dir, "UpdateHmiInfo.exe"));
			LayTargets();
		}

		// A run removes the Targets folder, so it is laid out again before each run.
		void LayTargets()
		{
			Directory.CreateDirectory(Path.Combine(dir, "Targets", "Base"));
			Directory.CreateDirectory(Path.Combine(dir, "Targets", "Models"));
			File.Copy(Path.Combine(bin, "Targets", "Base", "NewHmi.xml"), Path.Combine(dir, "Targets", "Base", "NewHmi.xml"));
		}

		public void Dispose() => Directory.Delete(dir, true);

		static string Model(string series, string model, string inner, string name) =>
			$"<HmiInfo><Series id='{series}'><Model id='{model}' inner_board_id='{inner}' name='{name}'/></Series></HmiInfo>";

		void Put(string file, string xml) => File.WriteAllText(Path.Combine(dir, file), xml);

		Process Start(string args)
		{
			var psi = new ProcessStartInfo("mono", $"\"{Path.Combine(dir, "UpdateHmiInfo.exe")}\" {args}") { UseShellExecute = false };
			// MONO_IOMAP=all makes mono map path case and backslashes, so paths such as
			// Targets\Base resolve on a case-sensitive file system.
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			return Process.Start(psi);
		}

		int Run(string args)
		{
			using (var p = Start(args))
			{
				// A run that hasn't ended after 30 s is killed before the assert fails, so no
				// process outlives the test.
				bool ended = p.WaitForExit(30000);
				if (!ended)
					p.Kill();
				Assert.True(ended);
				return p.ExitCode;
			}
		}

		// -d and -segmentation show the log window: wait for the log file, then close the process.
		string RunWindowed(string args)
		{
			using (var p = Start(args))
			{
				string log = null;
				// Up to 300 tries 100 ms apart, about 30 s in all; the first log file with any
				// text in it is taken.
				for (int i = 0; i < 300 && log == null; i++)
				{
					Thread.Sleep(100);
					log = Directory.GetFiles(dir, "HmiInfo*.log").Select(File.ReadAllText).FirstOrDefault(t => t.Length > 0);
				}
				// The window must still be up when the log is found; a process that ended on its
				// own fails the test.
				bool open = !p.HasExited;
				if (open)
					p.Kill();
				// Waits for the killed process to end before Dispose deletes its folder.
				p.WaitForExit();
				Assert.True(open);
				Assert.NotNull(log);
				return log;
			}
		}

		static string[] Models(string file)
		{
			var doc = new XmlDocument();
			doc.Load(file);
			return doc.SelectNodes("/HmiInfo/Series/Model").Cast<XmlElement>()
				.Select(m => $"{((XmlElement)m.ParentNode).GetAttribute("id")}/{m.GetAttribute("id")}/{m.GetAttribute("inner_board_id")}/{m.GetAttribute("name")}").ToArray();
		}

		[Fact]
		public void MergesModelsIntoPreviousCatalogue()
		{
			Put("HmiInfo.xml", Model("A", "M1", "0", "old"));
			Put(@"Targets/Models/a1.xml", Model("A", "M1", "0", "new"));
			Put(@"Targets/Models/a2.xml", Model("A", "M2", "0", "two"));
			Put(@"Targets/Models/b1.xml", Model("B", "M1", "0", "bee"));

			Assert.Equal(0, Run("-q"));

			var got = Models(Path.Combine(dir, "HmiInfo.xml"));
			// A/M1 takes the new name and A/M2 and B/M1 are added; the order isn't checked.
			Assert.Equal(new[] { "A/M1/0/new", "A/M2/0/two", "B/M1/0/bee" }, got.OrderBy(s => s));
			// A successful quiet run leaves no backup file, removes Targets and writes no log.
			Assert.False(File.Exists(Path.Combine(dir, "HmiInfo_back.xml")));
			Assert.False(Directory.Exists(Path.Combine(dir, "Targets")));
			Assert.Empty(Directory.GetFiles(dir, "*.log"));
		}

		[Fact]
		public void RebuildStartsFromNewHmi()
		{
			Put("HmiInfo.xml", Model("Z", "M9", "0", "gone"));
			Put(@"Targets/Models/a1.xml", Model("A", "M1", "0", "one"));

			Assert.Equal(0, Run("-rebuild -q"));

			// The earlier Z/M9 is dropped, so the earlier catalogue isn't merged in.
			Assert.Equal(new[] { "A/M1/0/one" }, Models(Path.Combine(dir, "HmiInfo.xml")));
		}

		[Fact]
		public void DebugOutranksQuietShowsWindowAndWritesLog()
		{
			Put(@"Targets/Models/a2.xml", Model("A", "M2", "0", "two"));

			// -d wins over -q: the window opens and the log records each added model.
			string log = RunWindowed("-q -d");

			Assert.Contains("Add Series : Series = A, Model = M2, inner_board_id = 0", log);
			Assert.Contains("HmiInfo.xml Making completion", log);
		}

		[Fact]
		public void SegmentationWritesOneFilePerModel()
		{
			Put("HmiInfo.xml", "<HmiInfo><Series id='A'><Model id='M1' inner_board_id='0' name='AB-12(W)'/>"
				+ "<Model id='M2' inner_board_id='1' name='x'/></Series><Series id='B'><Model id='M1' inner_board_id='0' name='y'/></Series></HmiInfo>");

			Assert.Contains("Log   :HmiSegmentation Success", RunWindowed("-segmentation"));

			string models = Path.Combine(dir, "Models");
			// Names join series, model, inner_board_id and name with underscores; AB-12(W) becomes
			// AB12_W.
			Assert.Equal(new[] { "A_M1_0_AB12_W.xml", "A_M2_1_x.xml", "B_M1_0_y.xml" },
				Directory.GetFiles(models).Select(Path.GetFileName).OrderBy(s => s));
			// Each file holds only its own model, under its series.
			Assert.Equal(new[] { "A/M2/1/x" }, Models(Path.Combine(models, "A_M2_1_x.xml")));
		}

		[Fact]
		public void ErrorsStopTheRunAndKeepThePreviousCatalogue()
		{
			foreach (var args in new[] { new string[0], new[] { "-q", "-x" } })
			{
				using (var frm = new Hmi.UpdateHmiInfo())
				{
					// No arguments gives the usage text and -x gives an error line, and both
					// return 1. -q is still taken before -x, so Silent_Flg is set.
					Assert.Equal(1, Hmi.Program.Run(frm, args));
					Assert.Equal(args.Length != 0, frm.Silent_Flg);
					var lines = ((ListBox)frm.Controls[0]).Items.Cast<string>().ToArray();
					Assert.Contains(args.Length == 0 ? "This is a tool to make HmiInfo.xml." : "Error : An invalid argument is set.", lines);
				}
			}

			string prev = Model("A", "M1", "0", "old");
			Put("HmiInfo.xml", prev);
			// Without Targets/Models the run fails and HmiInfo.xml keeps its earlier text.
			Directory.Delete(Path.Combine(dir, "Targets", "Models"));
			Assert.Equal(1, Run("-q"));
			Assert.Equal(prev, File.ReadAllText(Path.Combine(dir, "HmiInfo.xml")));

			LayTargets();
			Put(@"Targets/Models/a2.xml", Model("A", "M2", "0", "two"));
			// Cut-off XML in one model file fails the whole run, so a2.xml isn't merged either and
			// no backup is left.
			Put(@"Targets/Models/bad.xml", "<HmiInfo><Series id='C'>");
			Assert.Equal(1, Run("-q"));
			Assert.Equal(prev, File.ReadAllText(Path.Combine(dir, "HmiInfo.xml")));
			Assert.False(File.Exists(Path.Combine(dir, "HmiInfo_back.xml")));
		}
	}
}
