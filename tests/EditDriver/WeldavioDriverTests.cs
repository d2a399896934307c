/*
 * Drives the WELDAVIO driver through DriverManager for one device. It turns address text into
 * 16-byte device items and back, does offset and map arithmetic on those items, reads property
 * keys and defaults, and runs the WinForms panels that read and write the driver's settings. xUnit
 * makes a new instance per test, so the constructor builds a fresh manager and driver and Dispose
 * ends both, while the panels all go onto one shared form through Show. Throughout, 0u is success
 * and any other code a refusal. Each panel's effect is checked by key through the manager's
 * indexer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

namespace Tests.EditDriver
{
	// The WELDAVIO driver as an editor host joins it: DriverManager on the protocol folder that the
	// build lays out, the driver's address panel from NewGUI and EditDriver's settings panels given
	// the driver's APIs. One class, so the forms are made one after another.
	public class WeldavioDriverTests : IDisposable
	{
		/// <summary>
		/// The protocol folder of the UpdatePlcInfo build: four levels up from the test output,
		/// then bin, a folder name taken from the test output path, net48 and Protocol.
		/// </summary>
		static readonly string Proto = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
			"..", "..", "..", "..", "UpdatePlcInfo", "bin",
			Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))), "net48", "Protocol"));
		const uint Id = 501;
		/// <summary>
		/// Model 2 has bit 0x0002 set, which AddressGrammar shows X_ addresses need.
		/// </summary>
		const ushort Model = 2;
		readonly DriverManager _dm = new DriverManager();
		readonly Form _form = new Form();

		public WeldavioDriverTests()
		{
			// Both calls must return 0 before any test runs, so a missing protocol folder fails
			// every test here.
			Assert.Equal(0u, _dm.Initialize(Proto));
			Assert.Equal(0u, _dm.CreateDriver(Id, "WELDAVIO"));
		}

		public void Dispose()
		{
			// The form and its panels are disposed before the manager is terminated.
			_form.Dispose();
			_dm.Terminate();
		}

		/// <summary>
		/// Parses with model 2 unless told otherwise; the same false flag is passed in both
		/// directions, and any nonzero code fails the test at once.
		/// </summary>
		byte[] Item(string text, ushort model = Model)
		{
			Assert.Equal(0u, _dm.StringToDeviceItem(Id, model, text, out byte[] item, false));
			return item;
		}

		string Text(byte[] item, ushort model = Model)
		{
			Assert.Equal(0u, _dm.DeviceItemToString(Id, model, item, out string text, false));
			return text;
		}

		/// <summary>
		/// DoEvents runs the messages queued by showing the form, such as load and layout, before
		/// the test reads the controls.
		/// </summary>
		T Show<T>(T panel) where T : Control
		{
			_form.Controls.Add(panel);
			_form.Show();
			Application.DoEvents();
			return panel;
		}

		/// <summary>
		/// Searches every nested control by name; Single fails if the name is missing or appears
		/// twice.
		/// </summary>
		static T Find<T>(Control panel, string name) where T : Control => (T)panel.Controls.Find(name, true).Single();

		// Clicks OK on the next message box and gives back its title.
		static Func<string> AnswerNextMessageBox()
		{
			string title = null;
			// A WinForms timer ticks on the UI thread, and a modal message box runs its own
			// message loop, so the tick still fires while the click that opened the box is
			// blocked; that is why it must be armed before that click.
			var timer = new Timer { Interval = 20 };
			timer.Tick += (s, e) =>
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				Button ok = box?.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
				// The box may not be open yet, so the timer waits for its next tick.
				if (ok == null) return;
				// Stopped before clicking so that a later box is not answered too.
				timer.Dispose();
				title = box.Text;
				ok.PerformClick();
			};
			timer.Start();
			// The title stays null until a box has been answered.
			return () => title;
		}

		/// <summary>
		/// A new DriverProperty on each use, handing panels the API object for driver Id.
		/// </summary>
		IDriverAPIs Apis => new DriverProperty().DriverAPIs(Id);

		// Job 1
		[Fact]
		public void AddressTextToDeviceItemAndBack()
		{
			// Bytes 2 and 3 of the item hold a little-endian 16-bit value, here 226; formatting
			// drops the dot before the member.
			byte[] item = Item("T_0012.ET");
			Assert.Equal(16, item.Length);
			Assert.Equal(226, item[2] | item[3] << 8);
			Assert.Equal("T_0012ET", Text(item));
			// T_0600 lies past T_0511, the last T_ address, beyond which
			// ArithmeticBoundsAndBitCarry shows stepping is refused.
			Assert.NotEqual(0u, _dm.StringToDeviceItem(Id, Model, "T_0600", out _, false));
		}

		// Job 2
		[Fact]
		public void AddressArithmetic()
		{
			byte[] d100 = Item("D_0100");
			// With a last argument of 2 the offset steps whole addresses: D_0100 + 12 gives
			// D_0112, and formatting adds the .ALL member.
			Assert.Equal(0u, _dm.GetDeviceItemFromOffset(Id, Model, d100, 12, out byte[] d112, 2));
			Assert.Equal("D_0112.ALL", Text(d112));
			Assert.Equal(0u, _dm.GetFirstAddress(Id, Model, d112, out byte[] first, 2));
			Assert.Equal(0u, _dm.GetLastAddress(Id, Model, d112, out byte[] last, 2));
			Assert.Equal(new[] { "D_0000.ALL", "D_8191.ALL" }, new[] { Text(first), Text(last) });
			Assert.Equal(0u, _dm.CompareDeviceItem(Id, Model, d100, d112, out long offset, 2));
			Assert.Equal(12, offset);
			// Three items 5 apart, packed back to back at 16 bytes each, so item i is the slice
			// starting at 16 * i.
			Assert.Equal(0u, _dm.GetDeviceItemArray(Id, Model, d100, 3, out byte[] items, 5, 2));
			Assert.Equal(new[] { "D_0100.ALL", "D_0105.ALL", "D_0110.ALL" },
				Enumerable.Range(0, 3).Select(i => Text(items.Skip(16 * i).Take(16).ToArray())));
			// Any two D_ items share a type; D_ and M_ do not.
			Assert.True(_dm.IsSameDeviceType(Id, Model, d100, d112));
			Assert.False(_dm.IsSameDeviceType(Id, Model, d100, Item("M_0100")));
		}

		// Job 3
		[Fact]
		public void DeviceMapHeaderAndBitMap()
		{
			byte[] a = Item("A_0000");
			// A_ is laid out as 26 rows of 10 columns, so A_0123 is row 12, column 3 (12 * 10 +
			// 3).
			Assert.Equal(0u, _dm.GetDeviceMapHeader(Id, Model, a, out string name, out string[] cols, out uint rows, 2));
			Assert.Equal("A_", name);
			Assert.Equal(Enumerable.Range(0, 10).Select(i => i.ToString()), cols);
			Assert.Equal(26u, rows);
			// Two rows from row 24: row 24 has all ten columns set (0x3FF), row 25 only six
			// (0x3F), since A_ ends at A_0255; asking for rows 25 and 26 is refused in
			// ArithmeticBoundsAndBitCarry.
			Assert.Equal(0u, _dm.GetDeviceBitMap(Id, Model, a, 24, 2, out ulong[] map, out string[] labels, 2));
			Assert.Equal(new ulong[] { 0x3FF, 0x3F }, map);
			Assert.Equal(new[] { "A_0240", "A_0250" }, labels);
			Assert.Equal(0u, _dm.DeviceItemToDeviceMap(Id, Model, Item("A_0123"), out uint col, out uint row, 2));
			Assert.Equal(new uint[] { 3, 12 }, new[] { col, row });
			// Column 5 of row 25 maps back to 25 * 10 + 5, A_0255.
			Assert.Equal(0u, _dm.DeviceMapToDeviceItem(Id, Model, a, 5, 25, out byte[] item, 2));
			Assert.Equal("A_0255.ALL", Text(item));
		}

		// Job 4
		[Fact]
		public void PropertyKeysAndDefaults()
		{
			// The guiportsio group has 10 keys reached by index; "all" covers every group, so it
			// counts more.
			Assert.Equal(0u, _dm.EnumPropertyCount(Id, "guiportsio", out uint count));
			Assert.Equal(10u, count);
			Assert.Equal(0u, _dm.EnumProperty(Id, "guiportsio", 1, out string key));
			Assert.Equal("[sio],siotype", key);
			// Defaults are stored as text, 0192 here, which the serial panel shows as 19200.
			Assert.Equal(0u, _dm.GetDefaultProperty(Id, "[sio],speed", out string speed));
			Assert.Equal("0192", speed);
			Assert.Equal(0u, _dm.EnumPropertyCount(Id, "all", out uint all));
			Assert.True(all > count);
		}

		// Job 5
		[Fact]
		public void AddressPanelStoresAnAddressAndRefusesAWrongOne()
		{
			// NewGUI gives the driver's own address panel for the word group; Closed counts the
			// entries it accepts.
			var panel = Show((DriverControl)_dm.NewGUI(Id, "guiworddevice").Control);
			int closed = 0;
			((IDriverControl)panel).Closed += (s, e) => closed++;
			var type = Find<ComboBox>(panel, "ComboDeviceType");
			var address = Find<TextBox>(panel, "EditAddress");
			var enter = Find<Button>(panel, "BtnEnt");

			Assert.Equal(new object[] { "T_", "C_", "N_", "J_", "U_" }, type.Items.Cast<object>());
			// Type C_ with sub-type CV and address 0034 is stored as C_0034CV and closes the panel
			// once.
			type.SelectedItem = "C_";
			Find<ComboBox>(panel, "ComboDevSubType").SelectedItem = "CV";
			address.Text = "0034";
			enter.PerformClick();
			Assert.Equal(1, closed);
			Assert.Equal("C_0034CV", _dm[Id, "dev,address"]);

			// 0999 is refused: the panel stays open, the stored address keeps its old value, and
			// all four digits are selected for retyping.
			address.Text = "0999";
			enter.PerformClick();
			Assert.Equal(1, closed);
			Assert.Equal("C_0034CV", _dm[Id, "dev,address"]);
			Assert.Equal(4, address.SelectionLength);
		}

		// Job 6
		[Fact]
		public void SerialPortPanelLoadsChangesSavesAndRestoresDefaults()
		{
			// The panel loads the current settings, still the defaults: 19200 and even parity.
			var panel = Show(new PortSIOControl { DriverAPIs = Apis });
			var speed = Find<ComboBox>(panel, "cbSpeed");
			Assert.Equal("19200", speed.Text);
			Assert.True(Find<RadioButton>(panel, "rdParityEven").Checked);

			// Index 6 and odd parity reach the driver only through UpdateData(true), stored as
			// 1152 and 4.
			speed.SelectedIndex = 6;
			Find<RadioButton>(panel, "rdParityOdd").Checked = true;
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal(new object[] { "1152", "4" }, new[] { _dm[Id, "[sio],speed"], _dm[Id, "[sio],parity"] });

			// Armed before the click because the Default button's message box blocks until
			// answered; afterwards both keys and the combo are back at their defaults.
			Func<string> title = AnswerNextMessageBox();
			Find<Button>(panel, "bnDefault").PerformClick();
			Assert.Equal("Default", title());
			Assert.Equal(new object[] { "0192", "2" }, new[] { _dm[Id, "[sio],speed"], _dm[Id, "[sio],parity"] });
			Assert.Equal("19200", speed.Text);
		}

		// DTR flow follows the flag of the interface type chosen; a negative spin value keeps its
		// minus sign before the padding zeros.
		[Fact]
		public void SerialPortPanelDtrFlagPerTypeAndNegativeSpinValue()
		{
			// Set before the panel is made, so DTR flow starts disabled for the interface type the
			// panel opens with.
			_dm[Id, "@bool@enablers232cdtr"] = "False";
			var panel = Show(new PortSIOControl { DriverAPIs = Apis });
			var dtr = Find<RadioButton>(panel, "rdFlowEr");
			Assert.False(dtr.Enabled);
			// Choosing the RS422_2 type enables DTR flow.
			Find<RadioButton>(panel, "rdRS422_2").Checked = true;
			Assert.True(dtr.Enabled);

			var wait = Find<NumericUpDown>(panel, "udTxWait");
			// NumericUpDown refuses a Value below its Minimum, which defaults to 0, so the minimum
			// is lowered first; -5 is stored as -005, four characters with the sign first.
			wait.Minimum = -100;
			wait.Value = -5;
			Assert.Equal(0u, panel.UpdateData(true));
			Assert.Equal("-005", _dm[Id, "[sio],txwait"]);
		}

		// Job 7
		[Fact]
		public void IpControlTakesTextGivesOctetsAndClampsOver255()
		{
			var ip = Show(new IPControl());
			// Each octet is padded to three digits.
			ip.Text = "192.168.1.10";
			Assert.Equal("192.168.001.010", ip.Text);
			Func<string> title = AnswerNextMessageBox();
			// Typing 300 into the third octet shows a message titled IP Address and sets that
			// octet to 255.
			Find<TextBox>(ip, "textIpC").Text = "300";
			Assert.Equal("IP Address", title());
			Assert.Equal("192.168.255.010", ip.Text);
		}

		// Job 8
		[Fact]
		public void GmuUsbAndMachinePanelsLoadAndRestoreDefaults()
		{
			// Four panels, each with one key and the default that SetDefaultValue writes back
			// after the key is set to 9; all are added to the one shared form.
			foreach (var (panel, key, def) in new (DriverControl, string, string)[] {
				(new PortGMUControl(), "[gmu],timeout", "3"), (new PortUSBControl(), "[usb],retry", "2"),
				(new MachineSIOControl(), "[node],station", "1"), (new MachineGMUControl(), "[node],unit", "0") })
			{
				panel.DriverAPIs = Apis;
				Show(panel);
				_dm[Id, key] = "9";
				Assert.Equal(0u, ((IDriverControl)panel).SetDefaultValue());
				Assert.Equal(def, _dm[Id, key]);
			}
		}

		// The address grammar: prefixes by model bit 0x0002, four digits, members by type, D_ bits.
		[Fact]
		public void AddressGrammar()
		{
			// Model 2 accepts X_; model 0 refuses X_ but takes T_.
			Assert.Equal("X_0012.ALL", Text(Item("X_0012")));
			Assert.NotEqual(0u, _dm.StringToDeviceItem(Id, 0, "X_0012", out _, false));
			Assert.Equal("T_0012.ALL", Text(Item("T_0012", 0), 0));
			// Bit 5 of D_0012 formats as D_00125, and both spellings parse to the same bytes, as
			// do T_0012.ET and T_0012ET.
			Assert.Equal("D_00125", Text(Item("D_0012.X[5]")));
			Assert.Equal(Item("D_0012.X[5]"), Item("D_00125"));
			Assert.Equal(Item("T_0012.ET"), Item("T_0012ET"));
			// Refused: two or five digits, ET on X_, CV on T_, bit 32 (a D_ word's bits run 0 to
			// 31), an unknown prefix, and empty text.
			foreach (string bad in new[] { "T_12", "T_00123", "X_0012.ET", "T_0012.CV", "D_0012.X[32]", "Z_0001", "" })
				Assert.NotEqual(0u, _dm.StringToDeviceItem(Id, Model, bad, out _, false));
		}

		// Stepping and comparing stay inside one type: D_ bits carry into the next word, the ends
		// and other types are refused.
		[Fact]
		public void ArithmeticBoundsAndBitCarry()
		{
			// With a last argument of 1 the offset counts bits: bit 30 + 5 = 35 carries into
			// D_0101 bit 3, shown as D_01013, and CompareDeviceItem gives back 5.
			Assert.Equal(0u, _dm.GetDeviceItemFromOffset(Id, Model, Item("D_0100.X[30]"), 5, out byte[] d, 1));
			Assert.Equal("D_01013", Text(d));
			Assert.Equal(0u, _dm.CompareDeviceItem(Id, Model, Item("D_0100.X[30]"), d, out long bits, 1));
			Assert.Equal(5, bits);
			// Stepping below T_0000 or past T_0511, comparing T_ with C_, and a bit map running
			// past A_'s last row are all refused.
			Assert.NotEqual(0u, _dm.GetDeviceItemFromOffset(Id, Model, Item("T_0000"), -1, out _, 2));
			Assert.NotEqual(0u, _dm.GetDeviceItemFromOffset(Id, Model, Item("T_0511"), 1, out _, 2));
			Assert.NotEqual(0u, _dm.CompareDeviceItem(Id, Model, Item("T_0001"), Item("C_0001"), out _, 2));
			Assert.NotEqual(0u, _dm.GetDeviceBitMap(Id, Model, Item("A_0000"), 25, 2, out _, out _, 2));
		}

		// NewGUI takes a decimal group or the bit and word group names; the panel's default address
		// comes from its lowest group bit.
		[Fact]
		public void NewGuiGroupsAndDefaultAddresses()
		{
			_dm[Id, "dev,model"] = Model.ToString();
			// Neither the system group nor group 0 gives a panel.
			Assert.Null(_dm.NewGUI(Id, "guidsystemdevice"));
			Assert.Null(_dm.NewGUI(Id, "0"));
			Assert.NotNull(_dm.NewGUI(Id, "guibitdevice"));
			Assert.Equal("X_0000.ALL", _dm[Id, "dev,address"]);
			// Cleared so the next panel writes its own default; 12 is 4 + 8, and its lowest bit,
			// 4, selects F_.
			_dm[Id, "dev,address"] = null;
			Assert.NotNull(_dm.NewGUI(Id, "12"));
			Assert.Equal("F_0000.ALL", _dm[Id, "dev,address"]);
			// For model 0, group 2 defaults to T_0000, and group 3 is refused.
			Assert.Equal(0u, _dm.GetDefaultAddress(Id, 0, 2, out byte[] word));
			Assert.Equal("T_0000.ALL", Text(word, 0));
			Assert.NotEqual(0u, _dm.GetDefaultAddress(Id, 0, 3, out _));
			// EditDriver's own address control, its types filled as a driver's control fills them.
			foreach (var (group, def) in new[] { ("4", "F_0000.ALL"), ("8", "R_0000.ALL") })
			{
				_dm[Id, "dev,address"] = null;
				// Setting Group on EditDriver's DeviceControl writes that group's default address
				// from the type table: 4 gives F_, 8 gives R_.
				new DeviceControl { m_Tbl = new System.Collections.Hashtable { [82] = "F_", [84] = "R_" }, DriverAPIs = Apis }.Group = group;
				Assert.Equal(def, _dm[Id, "dev,address"]);
			}
		}
	}
}
