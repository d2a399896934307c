// The host's part of EditDriver: load EditDriver.dll from a protocol folder, create the WELDAVIO
// driver through IDriverManager, convert addresses each way, step one by an offset, then show the
// driver's address panel (NewGUI) and the serial port panel in a form.
// Arguments: [protocol folder] [seconds to show the form, 0 = until closed]
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

static class Program
{
	[STAThread]
	static int Main(string[] args)
	{
		string dir = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine("UpdatePlcInfo", "bin", "Debug", "net48", "Protocol"));
		int seconds = args.Length > 1 ? int.Parse(args[1]) : 0;
		Assembly asm = Assembly.LoadFrom(Path.Combine(dir, "EditDriver.dll"));
		var dm = (IDriverManager)Activator.CreateInstance(asm.GetType("BradeVel.BaseClasses.EditDriver.DriverManager"));
		const uint id = 1;
		if (dm.Initialize(dir) != 0 || dm.CreateDriver(id, "WELDAVIO") != 0)
		{
			Console.WriteLine("WELDAVIO could not be created from " + dir);
			return 1;
		}
		const ushort model = 2;	// model bit 0x0002 opens the X_ Y_ M_ I_ Q_ F_ R_ A_ types
		dm[id, "dev,model"] = model.ToString();

		foreach (string text in new[] { "X_0012", "T_0012.ET", "D_0100.X[5]", "T_0600", "Z_0001" })
		{
			if (dm.StringToDeviceItem(id, model, text, out byte[] item, false) != 0)
			{
				Console.WriteLine("{0,-12} refused", text);
				continue;
			}
			dm.DeviceItemToString(id, model, item, out string back, false);
			Console.WriteLine("{0,-12} -> {1} -> {2}", text, BitConverter.ToString(item, 0, 9), back);
		}
		dm.StringToDeviceItem(id, model, "D_0100.X[30]", out byte[] from, false);
		dm.GetDeviceItemFromOffset(id, model, from, 5, out byte[] to, 1);
		dm.DeviceItemToString(id, model, to, out string stepped, false);
		Console.WriteLine("D_0100.X[30] + 5 -> " + stepped);

		// The address panel comes from the driver; the serial port panel is EditDriver's, given the
		// driver's APIs.
		IDriverControl address = dm.NewGUI(id, "guiworddevice");
		var sio = (IDriverControl)Activator.CreateInstance(asm.GetType("BradeVel.BaseClasses.EditDriver.PortSIOControl"));
		Type property = asm.GetType("BradeVel.BaseClasses.EditDriver.DriverProperty");
		object apis = property.GetMethod("DriverAPIs").Invoke(Activator.CreateInstance(property), new object[] { id });
		sio.GetType().GetProperty("DriverAPIs").SetValue(sio, apis);
		address.Closed += (s, e) => Console.WriteLine("address panel stored " + dm[id, "dev,address"]);

		var form = new Form { Text = "WELDAVIO", AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
		var panels = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown };
		panels.Controls.Add(address.Control);
		panels.Controls.Add(sio.Control);
		form.Controls.Add(panels);
		if (seconds > 0)
		{
			var timer = new Timer { Interval = seconds * 1000 };
			timer.Tick += (s, e) => form.Close();
			timer.Start();
		}
		Application.Run(form);

		sio.UpdateData(true);
		Console.WriteLine("address {0}, serial speed {1}", dm[id, "dev,address"], dm[id, "[sio],speed"]);
		dm.ReleaseDriver(id);
		dm.Terminate();
		return 0;
	}
}
