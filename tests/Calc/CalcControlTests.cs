/*
 * Runs the device-address dialog through CalcControl on the UI thread and drives it from a timer.
 * CalcServer is created once per collection and prepares a temp server folder, with files copied
 * from the test output and a registry value pointing at it. Show writes a node list for each call
 * and points PROEASY_STUB_DIR at it. It then calls ShowCalcDialog, during which timer ticks run
 * one step at a time on the open dialog. The fixture, the registry and the environment variable
 * are all process-wide, so the collection runs its tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests.Calc
{
	/// <summary>The server folder the registry names (read once a process): Protocol with
	/// EditDriver.dll and the WELDAVIO driver in its own folder, as the server installs them.</summary>
	public class CalcServer : IDisposable
	{
		/// <summary>
		/// The GUID gives each fixture its own folder, and Dispose deletes the whole folder.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "calc-server-" + Guid.NewGuid().ToString("N"));

		public CalcServer()
		{
			// The variable is set only if it is not already set. When it is set here, Mono keeps
			// the registry under root, so the key written below is removed with the folder.
			if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			string protocol = Path.Combine(root, "server", "Protocol");
			Directory.CreateDirectory(Path.Combine(protocol, "WELDAVIO"));
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			// Every file is taken from the output folder by its bare file name. Names with a
			// WELDAVIO/ prefix land in that subfolder, so the output folder must hold all of them
			// flat.
			foreach (string f in new[] { "EditDriver.dll", "EditDriver.dll.config", "libwin32stub.so", "WELDAVIO/WELDAVIOGUI.dll",
				"WELDAVIO/WELDAVIOGUI.dll.config", "WELDAVIO/WELDAVIO.w32", "WELDAVIO/libwin32stub.so" })
				File.Copy(Path.Combine(bin, Path.GetFileName(f)), Path.Combine(protocol, f));
			// The value stored is the server folder with a trailing directory separator.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(EasyCalcDialog.Define.APSTApplicationInfo.sRegKeyTargetDir))
				key.SetValue(EasyCalcDialog.Define.APSTApplicationInfo.sRegNameTargetDir, Path.Combine(root, "server") + Path.DirectorySeparatorChar);
		}

		public void Dispose() => Directory.Delete(root, true);
	}

	[CollectionDefinition("Calc", DisableParallelization = true)]
	public class CalcCollection : ICollectionFixture<CalcServer> { }

	/// <summary>The device-address dialog as the editor host opens it: through CalcControl, the
	/// dialog's controls driven from a timer while it is open.</summary>
	[Collection("Calc")]
	public class CalcControlTests
	{
		const string Plant =
			"node PLANT1 0 127.0.0.1\n" +
			"machine PLC1 PLCLINK mchno 1 8\n" +
			"device X bit hex 7FF\n" +
			"device D word dec 9999\n" +
			"device TMR word dec 255 PV,SV\n" +
			"node PANEL1 0 127.0.0.1\n" +
			"machine PLC2 PLCLINK\n" +
			"device D word dec 9999\n";

		/// <summary>
		/// The server argument is not used, but asking for it makes xUnit build the fixture before
		/// the test runs.
		/// </summary>
		public CalcControlTests(CalcServer server) { }

		/// <summary>Runs ShowCalcDialog as the host does, on its own stand-in data, doing one step a
		/// tick on the open dialog; a dialog still open after the steps is closed and fails the test.</summary>
		static (uint result, string devName) Show(string data, string node, string machine, string init, ushort appKind, params Action<Form>[] steps)
		{
			string dir = Path.Combine(Path.GetTempPath(), "calc-data-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "nodes.txt"), data);
			// The variable stays set after this call returns, pointing at a folder that the
			// finally block deletes. The next call to Show overwrites it.
			Environment.SetEnvironmentVariable("PROEASY_STUB_DIR", dir);
			int step = 0, idle = 0;
			bool leftOpen = false;
			Exception failed = null;
			// A Windows Forms timer raises Tick through this thread's message loop, so steps run
			// only while ShowCalcDialog is pumping messages.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				// Ticks before the dialog is visible do nothing and are not counted as idle.
				Form dlg = Application.OpenForms.OfType<EasyCalcDialog.EasyMultiCalcDialog>().FirstOrDefault(f => f.Visible);
				if (dlg == null)
					return;
				// The helper runs one step per tick. The first exception stops all further steps
				// and closes the dialog, and that exception is kept for the caller.
				if (step < steps.Length && failed == null)
				{
					try { steps[step++](dlg); }
					catch (Exception ex) { failed = ex; dlg.Close(); }
				}
				else if (++idle > 40)
				{
					leftOpen = true;
					dlg.Close();
				}
			};
			timer.Start();
			try
			{
				var calc = new CalcControl.CalcControl { Node = node, MachineName = machine, InitDevName = init, AppKind = appKind };
				uint result = calc.ShowCalcDialog();
				// step was incremented before the failing call, so the number given counts from 1.
				// For example, a failing first step reports "step 1".
				if (failed != null)
					throw new Exception("step " + step, failed);
				Assert.False(leftOpen, "the dialog stayed open");
				Assert.Equal(steps.Length, step);
				return (result, calc.DevName);
			}
			finally
			{
				timer.Dispose();
				Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// Find searches nested controls too. Single throws unless exactly one control has the
		/// name.
		/// </summary>
		static T Get<T>(Form dlg, string name) where T : Control => (T)dlg.Controls.Find(name, true).Single();
		static Action<Form> Click(string name) => dlg => Get<Button>(dlg, name).PerformClick();
		// A key as the form sees it first (KeyPreview): its OnKeyDown.
		static Action<Form> Key(Keys key) => dlg => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Invoke(dlg, new object[] { new KeyEventArgs(key) });

		[Fact]
		public void OrdinaryNodeKeypadEntReturnsTheMergedAddress()
		{
			// The keypad types into the focused field, so Btn3 fills the option field and Btn1
			// Btn2 fill the address with 12. These merge into 3#TMR12.SV.
			var r = Show(Plant, "PLANT1", "PLC1", "", 2,
				dlg => Get<ComboBox>(dlg, "ComboDeviceType").SelectedItem = "TMR",
				dlg => Get<ComboBox>(dlg, "comboMemberName").SelectedItem = "SV",
				dlg => Get<TextBox>(dlg, "txtOption").Focus(), Click("Btn3"),
				dlg => Get<TextBox>(dlg, "EditAddress").Focus(),
				Click("Btn1"), Click("Btn2"), Click("BtnEnt"));
			Assert.Equal(0u, r.result);
			Assert.Equal("3#TMR12.SV", r.devName);
		}

		[Fact]
		public void EscKeepsTheInitialAddressAndAnUnfairAddressIsRefused()
		{
			// The initial address is split into the fields; 5 digits pass D's highest address 9999.
			var r = Show(Plant, "PANEL1", "PLC2", "D100", 2,
				dlg => Assert.Equal(new object[] { "D", "100" },
					new object[] { Get<ComboBox>(dlg, "ComboDeviceType").SelectedItem, Get<TextBox>(dlg, "EditAddress").Text }),
				Click("Btn5"), Click("Btn0"), Click("BtnEnt"),
				dlg => Assert.True(dlg.Visible),
				Key(Keys.Escape));
			// Esc closes the dialog with result 0 and gives back the initial name unchanged.
			Assert.Equal(0u, r.result);
			Assert.Equal("D100", r.devName);
		}

		[Fact]
		public void ShowCalcDialogReportsServerNodeAndMachineErrors()
		{
			// The three calls fail in different places: a runmode 0 line in the data, a node not
			// in the list, and a machine not on the node. Each gets its own result code.
			Assert.Equal(0xC0B00006u, Show("runmode 0\n" + Plant, "PLANT1", "PLC1", "", 2).result);
			Assert.Equal(0xC0B00067u, Show(Plant, "NOSUCH", "PLC1", "", 2).result);
			Assert.Equal(0xC0B00253u, Show(Plant, "PLANT1", "NOSUCH", "", 2).result);
		}

		[Fact]
		public void DriverPanelNodeReturnsTheAddressChosenThere()
		{
			// Node type 33 with a WELDAVIO machine opens the driver's panel. The initial address
			// shows there as the digits 0012, which BtnClr clears before 0042 is typed.
			var r = Show("node HMI1 33 127.0.0.1\nmachine WELD1 WELDAVIO\n", "HMI1", "WELD1", "T_0012", 2,
				dlg => Assert.Equal("0012", Get<TextBox>(dlg, "EditAddress").Text),
				Click("BtnClr"), Click("Btn0"), Click("Btn0"), Click("Btn4"), Click("Btn2"), Click("BtnEnt"));
			Assert.Equal(0u, r.result);
			Assert.Equal("T_0042.ALL", r.devName);	// the driver's form: ".ALL" for no member
		}

		[Fact]
		public void ReturnKeyGivesTheFairFormOrFallsBackToTheTypeAtZero()
		{
			var fair = Show(Plant, "PANEL1", "PLC2", "D100", 2, Click("Btn0"), Key(Keys.Return));
			Assert.Equal("D100", fair.devName);		// "D0100" in its fair form
			var unfair = Show(Plant, "PANEL1", "PLC2", "D100", 2, Click("Btn5"), Click("Btn5"), Key(Keys.Return));
			Assert.Equal("D0", unfair.devName);		// 55100 passes 9999: the type at address 0
		}

		[Fact]
		public void MouseHookWithNoPanelLeftShowsItsMessageAndDoesNotThrow()
		{
			// A failed hook call empties the panels' stack while another panel's hook stays installed.
			EasyCalcDialog.Form.OutRangeClickPanel.stOutRangeClickPanel.Clear();
			// Each tick closes every open form, so any message box the hook shows is dismissed and
			// the call below can return.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); };
			timer.Start();
			try { Assert.Equal(0, EasyCalcDialog.Form.OutRangeClickPanel.DelegateMouseHookProc(0, (IntPtr)0x200, IntPtr.Zero)); }
			finally { timer.Dispose(); }
		}

		[Fact]
		public void NodeKindsWithTheirOwnDriverPanel()
		{
			// Each listed byte is cast to NodeTypeNumberEx and must give true from IsAGP, and the
			// bytes on the next line must give false.
			var agp = new byte[] { 1, 3, 33, 49, 65, 129, 0x21 + 0x40, 0x13 };
			Assert.All(agp, t => Assert.True(EasyCalcDialog.Data.NodeTypeExUtl.IsAGP((EasyCalcDialog.Data.NodeTypeNumberEx)t)));
			Assert.All(new byte[] { 0, 2, 0x12, 0xF0 }, t => Assert.False(EasyCalcDialog.Data.NodeTypeExUtl.IsAGP((EasyCalcDialog.Data.NodeTypeNumberEx)t)));
		}
	}
}
