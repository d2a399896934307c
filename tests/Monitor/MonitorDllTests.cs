/*
 * Runs MonitorDll against the device that MonitorSession provides, through the calls a monitoring
 * editor makes. These cover connecting, passwords, versions, file reads, the current-value table,
 * variable reads and writes, forcing, run state and online editing. Most tests call StartMonitor
 * for the table and CreateMonitorThread to keep it refreshed. Changes made to the device from the
 * test are taken under lock(s.Device) and then awaited with MonitorSession.WaitFor rather than
 * read at once. Failures surface as MonitorDllException with an ErrorCode, or through WaitForError
 * from the background threads. The last tests use MonitorDll directly for framing and status
 * decoding.
 */
using System;
using System.Linq;
using System.Text;
using BradeVel.Monitor;
using BradeVel.Monitor.Device;
using BradeVel.Monitor.Interface;
using BradeVel.Monitor.Net;
using Designer.Monitor;
using Xunit;

namespace Tests.Monitor
{
	/// <summary>
	/// Tests in the Monitor collection never run in parallel with each other.
	/// </summary>
	[Collection("Monitor")]
	public class MonitorDllTests
	{
		/// <summary>
		/// The areas used below are byte offsets into the device's current table, and the element
		/// steps by size: area 2048, element 1, size 4 is bytes 2052 to 2055, and area 36608,
		/// element 4, size 16 starts at 36608 + 4 * 16.
		/// </summary>
		static byte[] Ticket(int area, int element, int size, int member = 0) { return MonitorSession.Ticket(area, element, size, member); }

		[Fact]
		public void OpensAndClosesASessionAndReportsTheLostDevice()
		{
			using (var s = new MonitorSession())
			{
				Assert.Equal(s.Device.CtrlPort, s.Monitor.gnCtrlServerPort);
				// The keep-alive thread sees logic ID 1 once connected; stopping the device makes
				// the session report error 23.
				Assert.True(MonitorSession.WaitFor(() => s.Monitor.monitoringKeepAliveThread.GetLogicID() == 1));
				s.Device.Stop();
				Assert.True(s.WaitForError(23));
			}
			using (var s = new MonitorSession())
			{
				// EndMonitor ends the keep-alive thread and clears its field.
				s.Monitor.EndMonitor(ResetMonitor.NotReset);
				Assert.Null(s.Monitor.monitoringKeepAliveThread);
			}
		}

		[Fact]
		public void OpensASessionOverTheUsbLink()
		{
			// lan: false reaches the same device over the USB link, and the ID read back matches
			// the LAN one.
			using (var s = new MonitorSession(lan: false))
			{
				string id, version;
				s.Monitor.GetVersions(out id, out version);
				Assert.Equal("1A2B", id);
			}
		}

		[Fact]
		public void TellsWhetherAPasswordIsSetAndTheLevelOfAUser()
		{
			using (var s = new MonitorSession())
			{
				// A password is set at level 2; the op user's password gives level 1, and a wrong
				// or empty one gives none.
				Assert.Equal(PasswordState.Level2, s.Monitor.IsExistPassword());
				Assert.Equal(PasswordLevel.Level1, s.Monitor.GetPasswordLevel("op", "1111"));
				Assert.Equal(PasswordLevel.None, s.Monitor.GetPasswordLevel("admin", "bad"));
				Assert.Equal(PasswordLevel.None, s.Monitor.GetPasswordLevel("admin", ""));
			}
		}

		[Fact]
		public void ReadsTheVersions()
		{
			using (var s = new MonitorSession())
			{
				string id, version;
				s.Monitor.GetVersions(out id, out version);
				Assert.Equal("1A2B", id);
				Assert.Equal("V1.20.03", version);
			}
		}

		[Fact]
		public void ReadsFilesBackAndNothingForAMissingOne()
		{
			using (var s = new MonitorSession())
			{
				byte[][] files;
				// One output per screen number in each entry's range: 0x0B00 screen 2 gives the
				// logic file, 0x0B00 screen 3 gives null, and 0x0200 screen 2 gives a file whose
				// bytes after a 12-byte header read screen 2.
				s.Monitor.GetRUNFile(new[] {
					new ScreenStruct { usAttribute = 0x0B00, usScreenStartNo = 2, usScreenEndNo = 2 },
					new ScreenStruct { usAttribute = 0x0B00, usScreenStartNo = 3, usScreenEndNo = 3 },
					new ScreenStruct { usAttribute = 0x0200, usScreenStartNo = 2, usScreenEndNo = 2 } }, out files);
				Assert.Equal(s.Device.Files["/LOGIC/LGProg.dat"], files[0]);
				Assert.Null(files[1]);
				Assert.Equal("screen 2", Encoding.ASCII.GetString(files[2], 12, files[2].Length - 12));
				// Screens 5 and 6 take outputs 0 and 1, so the logic file lands at index 2.
				s.Monitor.GetRUNFile(new[] {
					new ScreenStruct { usAttribute = 0x0200, usScreenStartNo = 5, usScreenEndNo = 6 },
					new ScreenStruct { usAttribute = 0x0B00, usScreenStartNo = 2, usScreenEndNo = 2 } }, out files);
				Assert.Equal(s.Device.Files["/LOGIC/LGProg.dat"], files[2]);
			}
		}

		[Fact]
		public void KeepsTheMonitorTableFresh()
		{
			using (var s = new MonitorSession())
			{
				ICurrentTable table = s.Monitor.StartMonitor();
				// Device 66 element 0 is the four bytes at 2048 of the device's table.
				Assert.Equal(1234, table.GetCurrentValue(66, 0));
				Assert.Equal(CtrlState.Run, table.GetCtrlState());
				s.Monitor.CreateMonitorThread();
				Assert.Throws<MonitorDllException>(() => s.Monitor.ChangeCtrlState((CtrlState)0));	// the threads run on after a failed operation
				// The device is changed under its own lock and the table is polled, because the
				// refresh comes from the monitor thread.
				lock (s.Device) { BitConverter.GetBytes(77).CopyTo(s.Device.Current, 2048); s.Device.IOManual = true; }
				Assert.True(MonitorSession.WaitFor(() => 77.Equals(table.GetCurrentValue(66, 0)) && table.GetIOState()));
			}
		}

		[Fact]
		public void ReadsVariables()
		{
			using (var s = new MonitorSession())
			{
				s.Monitor.StartMonitor();
				s.Monitor.CreateMonitorThread();
				object[] values;
				object one;
				s.Monitor.ReadVarData(Ticket(2048, 0, 4), 66, 1, out values);
				Assert.Equal(new object[] { 1234 }, values);
				s.Monitor.ReadVarDataArray(Ticket(2048, 0, 4), 66, 1, 2, out values);
				Assert.Equal(new object[] { -5, 100000 }, values);
				// Member 2 of the first timer, in 16-byte elements from 36608, reads 40.
				s.Monitor.ReadVarDataStructMember(Ticket(36608, 0, 16), 98, 2, out one);
				Assert.Equal(40, one);
				byte[] d0 = Ticket(2048, 0, 4), t0 = Ticket(36608, 0, 16);	// a ticket used again reads the same place
				s.Monitor.ReadVarDataArray(d0, 66, 1, 2, out values);
				s.Monitor.ReadVarDataArray(d0, 66, 1, 2, out values);
				Assert.Equal(new object[] { -5, 100000 }, values);
				s.Monitor.ReadVarDataStructMember(t0, 98, (int)Device.TimerMember.Q, out one);
				s.Monitor.ReadVarDataStructMember(t0, 98, 2, out one);
				Assert.Equal(40, one);
				// Read as 32 bits, the 8-byte value yields the first four of the double 2.25's
				// little-endian bytes as an int.
				s.Monitor.ReadVarDataSymbol(Ticket(35584, 0, 8), (int)DataLength.DATA_SIZE_32BIT, out one);
				Assert.Equal(BitConverter.ToInt32(BitConverter.GetBytes(2.25), 0), one);
				// Block 82 comes back as 128 values, the first 1.5f.
				s.Monitor.ReadVarBlock(82, out values);
				Assert.Equal(128, values.Length);
				Assert.Equal(1.5f, values[0]);
			}
		}

		[Fact]
		public void WritesVariableValues()
		{
			using (var s = new MonitorSession())
			{
				s.Monitor.StartMonitor();
				s.Monitor.CreateMonitorThread();
				s.Monitor.ChangeCurrentValue(Ticket(2048, 1, 4), 66, 1, new object[] { 4321 });
				// Bits 8 and 9 of area 256 are bits 0 and 1 of byte 257, so that byte becomes
				// 0x03.
				s.Monitor.ChangeCurrentValueArray(Ticket(256, 0, 1), 50, 8, 9, new object[] { true, true });
				Assert.Equal(4321, BitConverter.ToInt32(s.Device.Current, 2052));
				Assert.Equal(0x03, s.Device.Current[257]);
				var words = new object[] { 7, 8 };
				byte[] timer16 = Ticket(2048, 10, 4);
				// Byte 1 of the ticket is changed by hand; writing twice with it leaves the
				// caller's value array as it was.
				timer16[1] = 3;
				s.Monitor.ChangeCurrentValueSymbolArray(timer16, (int)DataLength.DATA_SIZE_32BIT, 0, 1, words);
				s.Monitor.ChangeCurrentValueSymbolArray(timer16, (int)DataLength.DATA_SIZE_32BIT, 0, 1, words);
				Assert.Equal(new object[] { 7, 8 }, words);
			}
		}

		[Fact]
		public void ReadsBackBitsFlagsAndTimerArraysAsWritten()
		{
			using (var s = new MonitorSession())
			{
				object one;
				object[] values;
				foreach (bool on in new[] { true, false })
				{
					// Each flag is set and then cleared, and read back each time, for a plain bit
					// and for the Q, QU and IF members of timer, counter and PID elements.
					s.Monitor.ChangeCurrentValueSymbol(Ticket(256, 40, 1), (int)DataLength.DATA_SIZE_BIT, on);
					s.Monitor.ReadVarDataSymbol(Ticket(256, 40, 1), (int)DataLength.DATA_SIZE_BIT, out one);
					Assert.Equal(on, one);
					foreach (var flag in new[] { Tuple.Create(98, 36608, 16, (int)Device.TimerMember.Q), Tuple.Create(100, 44800, 12, (int)Device.CounterMember.QU),
						Tuple.Create(106, 52736, 32, (int)Device.PIDMember.IF) })
					{
						s.Monitor.ChangeCurrentValueStructMember(Ticket(flag.Item2, 1, flag.Item3), (byte)flag.Item1, flag.Item4, on);
						s.Monitor.ReadVarDataStructMember(Ticket(flag.Item2, 1, flag.Item3), (byte)flag.Item1, flag.Item4, out one);
						Assert.Equal(on, one);
					}
				}
				var bits = new object[] { true, false, true, true, false };
				s.Monitor.ChangeCurrentValue(Ticket(256, 0, 1), 50, 5, bits);
				s.Monitor.ReadVarData(Ticket(256, 0, 1), 50, 5, out values);
				Assert.Equal(bits, values);
				foreach (int count in new[] { 5, 20 })
				{
					// Starting at bit 64, 5 bits stay in byte 8 while 20 bits run from byte 8 into
					// byte 10; the pattern true, false, true keeps neighbouring bits different.
					bits = Enumerable.Range(0, count).Select(i => (object)(i % 3 != 1)).ToArray();
					s.Monitor.ChangeCurrentValueSymbolArray(Ticket(256, 0, 1), (int)DataLength.DATA_SIZE_BIT, 64, 63 + count, bits);
					s.Monitor.ReadVarDataSymbolArray(Ticket(256, 0, 1), (int)DataLength.DATA_SIZE_BIT, 64, 63 + count, out values);
					Assert.Equal(bits, values);
				}
				foreach (int member in new[] { (int)Device.TimerMember.ET2, (int)Device.TimerMember.TB })
				{
					// ET2 and TB take values above 65535 and read them back unchanged.
					s.Monitor.ChangeCurrentValueStructMember(Ticket(36608, 1, 16), 98, member, 70000 + member);
					s.Monitor.ReadVarDataStructMember(Ticket(36608, 1, 16), 98, member, out one);
					Assert.Equal(70000 + member, one);
				}
				var timers = new object[] { new TimerStruct { PT = 500, ET = 20, ET2 = 7, TB = 3, Q = true, R = true },
					new TimerStruct { PT = 600, ET = 30, TB = 2, TI = true } };
				// Two timers at elements 2 and 3 round-trip whole, and the first byte of element 4
				// is left at 0.
				s.Monitor.ChangeCurrentValue(Ticket(36608, 2, 16), 98, 2, timers);
				s.Monitor.ReadVarData(Ticket(36608, 2, 16), 98, 2, out values);
				Assert.Equal(timers, values);
				Assert.Equal(0, s.Device.Current[36608 + 4 * 16]);
			}
		}

		[Fact]
		public void ForcesAndReleasesABit()
		{
			using (var s = new MonitorSession())
			{
				ICurrentTable table = s.Monitor.StartMonitor();
				s.Monitor.CreateMonitorThread();
				// Forcing bit 1 of device 50 on shows in the table after a refresh as one force,
				// and the bit then reads true.
				s.Monitor.ChangeForceValue(50, 1, ForceValue.fvOn);
				Assert.True(MonitorSession.WaitFor(() => table.GetForceValue(50, 1) == ForceValue.fvOn && table.GetForceCount() == 1));
				Assert.True((bool)table.GetCurrentValue(50, 1));
				// Releasing with fvInit clears the force state.
				s.Monitor.ChangeForceValueArray(50, 0, 1, ForceValue.fvInit);
				Assert.True(MonitorSession.WaitFor(() => table.GetForceValue(50, 1) == ForceValue.fvInit && !table.GetForceState()));
			}
		}

		[Fact]
		public void CurrentTableAnswersFromTheDeviceTables()
		{
			using (var s = new MonitorSession())
			{
				var table = (CurrentTable)s.Monitor.StartMonitor();
				s.Monitor.CreateMonitorThread();
				s.Monitor.ChangeForceValue(20, 8257, ForceValue.fvOff);
				Assert.True(MonitorSession.WaitFor(() => table.GetForceValue(20, 8257) == ForceValue.fvOff));
				byte device, bit;
				ushort address, forceAddress, forceByte;
				// Describes the first force entry; forceAddress is not checked, and index 1 has no
				// entry because only one bit is forced.
				Assert.True(table.GetForceDeviceInfo(0, out device, out address, out forceAddress, out forceByte, out bit));
				Assert.Equal(new object[] { (byte)20, (ushort)8257, (ushort)0x200, (byte)2 }, new object[] { device, address, forceByte, bit });
				Assert.False(table.GetForceDeviceInfo(1, out device, out address, out forceAddress, out forceByte, out bit));
				ForceValue force;
				int ret;
				table.GetForceValue(20, 8257, out force, out ret);
				Assert.Equal(Tuple.Create(ForceValue.fvOff, 0), Tuple.Create(force, ret));
				// An address that is not forced reports 11 in ret.
				table.GetForceValue(20, 8000, out force, out ret);
				Assert.Equal(11, ret);
				int badge;
				// The raw table holds the same 1234 at offset 2048.
				Assert.Equal(1234, BitConverter.ToInt32(table.GetCurrentTable(out badge), 2048));
			}
		}

		[Fact]
		public void StopsAndRunsTheDevice()
		{
			using (var s = new MonitorSession())
			{
				ICurrentTable table = s.Monitor.StartMonitor();
				s.Monitor.CreateMonitorThread();
				s.Monitor.ChangeCtrlState(CtrlState.Stop);
				Assert.True(MonitorSession.WaitFor(() => table.GetCtrlState() == CtrlState.Stop));
				s.Monitor.ChangeCtrlState(CtrlState.Run);
				// Run leaves the device's control bits at 0xC0, the value DecodesTheStatusBlock
				// reads as Run.
				Assert.Equal(0xC0, s.Device.CtrlBits);
			}
		}

		[Fact]
		public void EditsOnline()
		{
			using (var s = new MonitorSession())
			{
				s.Monitor.StartMonitor();
				s.Monitor.CreateMonitorThread();
				Assert.Equal(OnlineEditState.Sucseed, s.Monitor.StartOnlineEdit());
				byte[] logic = Encoding.ASCII.GetBytes("new logic");
				// The written logic replaces the device's logic file.
				s.Monitor.WriteLogicData(logic, null, null, null);
				Assert.Equal(logic, s.Device.Files["/LOGIC/LGProg.dat"]);
				s.Monitor.monitoringThread.Pause();	// as WriteLogicData does around it
				Assert.Equal(OnlineEditState.Sucseed, s.Monitor.CheckWriteCompleted());
				s.Monitor.monitoringThread.Resume();
				// After the write, StartOnlineEdit succeeds again; called again while that edit is
				// open, it reports Running.
				Assert.Equal(OnlineEditState.Sucseed, s.Monitor.StartOnlineEdit());
				Assert.Equal(OnlineEditState.Running, s.Monitor.StartOnlineEdit());
				s.Monitor.CancelOnlineEdit();
				Assert.False(s.Device.Editing);
			}
		}

		[Fact]
		public void FramesCarryTheirWordSumAndCrLf()
		{
			var m = new MonitorDll();
			// A frame is the command, its 16-bit little-endian word sum, then CR LF: for 1, 2, 3
			// the sum is 0x0201 + 0x0003 = 0x0204, sent as 04 02; for FF FF 02 00 the sum 0xFFFF +
			// 0x0002 = 0x10001 keeps only 0x0001.
			Assert.Equal(new byte[] { 1, 2, 3, 0x04, 0x02, 13, 10 }, m.CreateSendCmd(new byte[] { 1, 2, 3 }));
			Assert.Equal(new byte[] { 0xFF, 0xFF, 2, 0, 0x01, 0x00, 13, 10 }, m.CreateSendCmd(new byte[] { 0xFF, 0xFF, 2, 0 }));
			// Command numbers match only when equal, and 0xFF does not match RES_UNKNOWN.
			Assert.True(m.CheckCmdNo(0x0F, 0x0F));
			Assert.False(m.CheckCmdNo(0x0F, 0x0E));
			Assert.False(m.CheckCmdNo(0xFF, (int)ErrorCode.RES_UNKNOWN));
			// Port 0 lets the system pick a free port; the listener stops after its one accept.
			var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);	// a frame whose first byte comes alone
			l.Start();
			var lan = new ipcLAN();
			lan.connect("127.0.0.1", ((System.Net.IPEndPoint)l.LocalEndpoint).Port, 0);
			using (var peer = l.AcceptSocket())
			{
				l.Stop();
				peer.Send(new byte[] { 7 });
				// The rest of the frame, ending in CR LF, comes 300 ms later; receive waits for it
				// and returns all 4 bytes, not the lone first byte.
				System.Threading.Tasks.Task.Delay(300).ContinueWith(_ => peer.Send(new byte[] { 8, 13, 10 }));
				int n;
				lan.receive(0, 16, out n, 0);
				Assert.Equal(4, n);
			}
			lan.disconnect();
		}

		[Fact]
		public void DecodesTheStatusBlock()
		{
			var m = new MonitorDll();
			var t = new CurrentTable(m);
			Func<byte, CurrentTable> decode = flags =>
			{
				// Status bytes: logic ID 7 in bytes 0 and 1, edit count 3 in bytes 2 and 3, flags
				// in byte 4, force count 5 in bytes 6 and 7; a table of 100 bytes is refused
				// below.
				m.SetVarTable(ref t, new byte[69632], new byte[] { 7, 0, 3, 0, flags, 0, 5, 0 });
				return t;
			};
			// 0xC0 is Run, 0x80 StepRun and 0x40 Stop; 0x02, 0x04 and 0x20 together set the force,
			// IO and fault-run switch flags.
			decode(0xC0 | 0x02 | 0x04 | 0x20);
			Assert.Equal(new object[] { 7, 3, CtrlState.Run, CtrlErrState.Run, true, true, true, 5 },
				new object[] { t.nLogicID, t.nEditCount, t.ctrlState, t.ctrlErroState, t.bForceState, t.bIOState, t.bFaultRunSwitch, t.nForceCount });
			Assert.Equal(new[] { CtrlState.StepRun, CtrlState.Stop }, new[] { decode(0x80).ctrlState, decode(0x40).ctrlState });
			// With Run, 0x08 or 0x18 means error and 0x10 alone a warning; 0x08 with neither state
			// bit set is refused as illegal data.
			Assert.Equal(new[] { CtrlErrState.Erro, CtrlErrState.Erro, CtrlErrState.Warning },
				new[] { decode(0xC8).ctrlErroState, decode(0xD8).ctrlErroState, decode(0xD0).ctrlErroState });
			Assert.Equal((ulong)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP, Assert.Throws<MonitorDllException>(() => decode(0x08)).uErrorCode);
			Assert.Equal((ulong)ErrorCode.RES_ERR_GET_VAR_TABLE,
				Assert.Throws<MonitorDllException>(() => m.SetVarTable(ref t, new byte[100], new byte[8])).uErrorCode);
		}

		[Fact]
		public void RefusesSessionsItCannotUse()
		{
			// A free port is found and then closed, so nothing listens there and ConnectAGP fails.
			var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			l.Start();
			int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			var m = new MonitorDll();
			m.InitMonitor(1, true, "127.0.0.1", port, 200, 0);
			Assert.Equal((ulong)ErrorCode.RES_ERR_CONNECT_AGP, Assert.Throws<MonitorDllException>(() => m.ConnectAGP()).uErrorCode);
			using (var s = new MonitorSession(open: false))
			{
				s.Device.CanMonitorLogic = false;
				// The monitor is set up by hand against a device that refuses logic monitoring, so
				// the control server is refused.
				s.Monitor.InitMonitor(1, true, "127.0.0.1", s.Device.FtpPort, 200, 0);
				s.Monitor.ConnectAGP();
				Assert.Equal((ulong)ErrorCode.RES_ERR_AGP_NOT_MONITOR_LOGIC,
					Assert.Throws<MonitorDllException>(() => s.Monitor.CreateCtrlServer((c, a) => { })).uErrorCode);
			}
		}

		[Fact]
		public void ReportsWhatTheDeviceRejects()
		{
			using (var s = new MonitorSession())
			{
				object[] values;
				// Block 1 and control state 0 are refused by the device, each with its own error
				// code.
				Assert.Equal((ulong)ErrorCode.RES_ERR_READ_VAR_DATA,
					Assert.Throws<MonitorDllException>(() => s.Monitor.ReadVarBlock(1, out values)).uErrorCode);
				Assert.Equal((ulong)ErrorCode.RES_ERR_CHANGE_CTRL_STATE,
					Assert.Throws<MonitorDllException>(() => s.Monitor.ChangeCtrlState((CtrlState)0)).uErrorCode);
			}
		}

		[Fact]
		public void MonitorThreadReportsAnEditElsewhereAndAStateItCannotRead()
		{
			using (var s = new MonitorSession())
			{
				s.Monitor.StartMonitor();
				s.Monitor.CreateMonitorThread();
				// While the device reports an edit the thread reports ERR_RETRY, and once the edit
				// ends it reports ERR_READ_EDITSTATE.
				lock (s.Device) s.Device.Editing = true;
				Assert.True(s.WaitForError((ulong)MonitorDll.ExceptionCode.ERR_RETRY));
				lock (s.Device) s.Device.Editing = false;
				Assert.True(s.WaitForError((ulong)MonitorDll.ExceptionCode.ERR_READ_EDITSTATE));
				// Control bits 0 hold no state, so reading current values fails with
				// ERR_GET_CURRENT.
				lock (s.Device) s.Device.CtrlBits = 0;
				Assert.True(s.WaitForError((ulong)MonitorDll.ExceptionCode.ERR_GET_CURRENT));
				// With 0xC0 back, Resume restarts the thread and the session answers calls again.
				lock (s.Device) s.Device.CtrlBits = 0xC0;
				Assert.True(s.Monitor.monitoringThread.Resume());
				string id, version;
				s.Monitor.GetVersions(out id, out version);
			}
		}
	}
}
