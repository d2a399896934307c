// The host's part of an online monitor session with Designer.Monitor: connect to the device on
// 127.0.0.1 (LAN: its FTP port; "usb": through the USB link set by MONITOR_USB_PORT), then run
// each operation once and print what comes back.
using System;
using System.Text;
using BradeVel.Monitor;
using BradeVel.Monitor.Device;
using BradeVel.Monitor.Interface;
using Designer.Monitor;

static class Program
{
	// Access ticket of a variable: [2..3] its area in the current-value table, [4..5] element, [7] element size.
	static byte[] Ticket(int area, int element, int size)
	{
		// Area and element are stored low byte first and cut to 16 bits. For example, Ticket(2048,
		// 1, 4) gives {0, 0, 0x00, 0x08, 1, 0, 0, 4, 0, 0}.
		return new byte[] { 0, 0, (byte)area, (byte)(area >> 8), (byte)element, (byte)(element >> 8), 0, (byte)size, 0, 0 };
	}

	static int Main(string[] args)
	{
		// The default is LAN; a first argument of "usb" switches to USB. In LAN mode the first
		// argument must be a number, and with no arguments the port is 0. A bad number throws
		// before the try, so EndMonitor does not run.
		bool lan = !(args.Length > 0 && args[0] == "usb");
		int port = lan && args.Length > 0 ? int.Parse(args[0]) : 0;
		var monitor = new MonitorDll();
		try
		{
			// The session is opened in this order: init, connect, then the control server. Only
			// after that do the queries run.
			monitor.InitMonitor(1, lan, "127.0.0.1", port, 200, 1);
			monitor.ConnectAGP();
			// The callback prints only the error code and ignores its second argument.
			monitor.CreateCtrlServer((code, a) => Console.WriteLine("error callback: " + code));
			Console.WriteLine("session open ({0})", lan ? "LAN, control port " + monitor.gnCtrlServerPort : "USB");

			Console.WriteLine("password set: " + monitor.IsExistPassword());
			Console.WriteLine("level admin/1234: " + monitor.GetPasswordLevel("admin", "1234"));
			Console.WriteLine("level admin/bad: " + monitor.GetPasswordLevel("admin", "bad"));

			string id, version;
			monitor.GetVersions(out id, out version);
			Console.WriteLine("CPU id {0}, version {1}", id, version);

			byte[][] files;
			// Requests screens 1 and 3. The first returned file is printed as ASCII text, and the
			// second is only checked for null.
			monitor.GetRUNFile(new[] { new ScreenStruct { usAttribute = 0x0B00, usScreenStartNo = 1, usScreenEndNo = 1 },
				new ScreenStruct { usAttribute = 0x0B00, usScreenStartNo = 3, usScreenEndNo = 3 } }, out files);
			Console.WriteLine("LGSys.dat: \"{0}\"; LGRefInf.dat: {1}", Encoding.ASCII.GetString(files[0]), files[1] == null ? "missing" : "present");

			// The table comes from StartMonitor, and the monitor thread is created after it. The
			// output labels area 66 as D and area 50 as M.
			ICurrentTable table = monitor.StartMonitor();
			monitor.CreateMonitorThread();
			Console.WriteLine("table: D0 {0}, M0 {1}, state {2}, error state {3}", table.GetCurrentValue(66, 0), table.GetCurrentValue(50, 0), table.GetCtrlState(), table.GetErrorState());

			object[] values;
			object member;
			monitor.ReadVarData(Ticket(2048, 0, 4), 66, 3, out values);
			Console.WriteLine("D0..D2: " + string.Join(", ", values));
			monitor.ReadVarDataStructMember(Ticket(36608, 0, 16), 98, 1, out member);
			Console.WriteLine("T0.PT: " + member);
			monitor.ReadVarBlock(38, out values);
			Console.WriteLine("I block: {0} values", values.Length);

			// Writes D1 and then reads the same ticket back to show the stored value.
			monitor.ChangeCurrentValue(Ticket(2048, 1, 4), 66, 1, new object[] { 4321 });
			monitor.ReadVarData(Ticket(2048, 1, 4), 66, 1, out values);
			Console.WriteLine("D1 after write: " + values[0]);
			monitor.ChangeCurrentValueSymbol(Ticket(256, 40, 1), (int)DataLength.DATA_SIZE_BIT, true);
			monitor.ReadVarDataSymbol(Ticket(256, 40, 1), (int)DataLength.DATA_SIZE_BIT, out member);
			Console.WriteLine("M40 (BOOL symbol) after writing true: " + member);
			monitor.ChangeCurrentValueStructMember(Ticket(36608, 0, 16), 98, (int)Device.TimerMember.Q, false);
			monitor.ReadVarDataStructMember(Ticket(36608, 0, 16), 98, (int)Device.TimerMember.Q, out member);
			Console.WriteLine("T0.Q after writing false: " + member);
			// Writes two timers starting at element 1. The read-back values are cast to
			// TimerStruct, one per element.
			monitor.ChangeCurrentValue(Ticket(36608, 1, 16), 98, 2, new object[] {
				new TimerStruct { PT = 500, ET = 20, TB = 3, Q = true }, new TimerStruct { PT = 600, ET = 30, TB = 2, TI = true, R = true } });
			monitor.ReadVarData(Ticket(36608, 1, 16), 98, 2, out values);
			for (int i = 0; i < values.Length; i++)
			{
				var t = (TimerStruct)values[i];
				Console.WriteLine("T{0}: PT {1}, ET {2}, TB {3}, Q {4}, TI {5}, R {6}", i + 1, t.PT, t.ET, t.TB, t.Q, t.TI, t.R);
			}

			monitor.ChangeForceValue(50, 1, ForceValue.fvOn);
			// Waits 600 ms after forcing before the table is read back.
			System.Threading.Thread.Sleep(600);
			Console.WriteLine("M1 forced: {0}, {1}, forcing {2}", table.GetForceValue(50, 1), table.GetCurrentValue(50, 1), table.GetForceState());
			byte device, bit;
			ushort address, forceAddress, forceByte;
			((CurrentTable)table).GetForceDeviceInfo(0, out device, out address, out forceAddress, out forceByte, out bit);
			Console.WriteLine("first forced variable: device {0}, address {1}, force byte {2}, bit 0x{3:X2}", device, address, forceByte, bit);
			// Puts M1 back to fvInit so the force does not outlast the session.
			monitor.ChangeForceValue(50, 1, ForceValue.fvInit);

			// Stops the controller, waits, prints the state, then sets it to Run again.
			monitor.ChangeCtrlState(CtrlState.Stop);
			System.Threading.Thread.Sleep(600);
			Console.WriteLine("after stop: " + table.GetCtrlState());
			monitor.ChangeCtrlState(CtrlState.Run);

			Console.WriteLine("online edit: " + monitor.StartOnlineEdit());
			monitor.WriteLogicData(Encoding.ASCII.GetBytes("new logic"), null, null, null);
			monitor.monitoringThread.Pause();	// CheckWriteCompleted runs with the monitor thread paused, as in WriteLogicData
			Console.WriteLine("write completed: {0}, edit count {1}", monitor.CheckWriteCompleted(), monitor.gCurrentTable.nEditCount);
			monitor.monitoringThread.Resume();
			// StartOnlineEdit is called a second time after the write, then CancelOnlineEdit ends
			// the edit.
			Console.WriteLine("online edit again: " + monitor.StartOnlineEdit());
			monitor.CancelOnlineEdit();
			Console.WriteLine("edit cancelled");
			return 0;
		}
		catch (MonitorDllException e)
		{
			Console.WriteLine("monitor error " + e.uErrorCode);
			return 1;
		}
		finally
		{
			// Runs on the normal return path and after a MonitorDllException, closing the session
			// without a reset.
			monitor.EndMonitor(ResetMonitor.NotReset);
			Console.WriteLine("session closed");
		}
	}
}
