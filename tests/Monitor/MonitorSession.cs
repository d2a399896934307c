/*
 * Starts the device, then, when open is true, points the monitor at the device's FTP port,
 * connects it and registers a callback that adds each reported code to Errors under a lock.
 * WaitForError polls that list, and Dispose ends the monitor before it stops the device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BradeVel.Monitor.Interface;
using Designer.Monitor;

namespace Tests.Monitor
{
	/// <summary>A stand-in device on free loopback ports and a monitor session to it; Dispose ends both.</summary>
	sealed class MonitorSession : IDisposable
	{
		public readonly global::MonitorDevice.Device Device = new global::MonitorDevice.Device();
		public readonly MonitorDll Monitor = new MonitorDll();
		public readonly List<ulong> Errors = new List<ulong>();

		public MonitorSession(bool lan = true, bool open = true)
		{
			Device.Start(0, 0);
			if (!open) return;
			try
			{
				if (!lan)
				{
					// The variable is set before InitMonitor and never cleared here, so it stays
					// set for the rest of the process.
					Environment.SetEnvironmentVariable("MONITOR_USB_PORT", Device.CtrlPort.ToString());
				}
				Monitor.InitMonitor(1, lan, "127.0.0.1", Device.FtpPort, 200, 1);
				Monitor.ConnectAGP();
				Monitor.CreateCtrlServer((code, args) => { lock (Errors) Errors.Add(code); });
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public static byte[] Ticket(int area, int element, int size, int member = 0)
		{
			// Little-endian layout: area 0x0102 puts bytes 2 and 1 at indexes 2–3 and element
			// fills 4–5. Member and size take one byte each, at 6 and 7, so only their low bytes
			// are kept.
			return new byte[] { 0, 0, (byte)area, (byte)(area >> 8), (byte)element, (byte)(element >> 8), (byte)member, (byte)size, 0, 0 };
		}

		/// <summary>Waits up to 5 s for a condition the monitor threads bring about.</summary>
		public static bool WaitFor(Func<bool> condition)
		{
			// Subtracting two TickCount values still works across the counter's wraparound; the
			// condition is tried every 20 ms.
			for (int t = Environment.TickCount; Environment.TickCount - t < 5000; Thread.Sleep(20))
				if (condition()) return true;
			return false;
		}

		public bool WaitForError(ulong code)
		{
			return WaitFor(() => { lock (Errors) return Errors.Contains(code); });
		}

		public void Dispose()
		{
			if (Monitor.ipc != null) Monitor.EndMonitor(ResetMonitor.NotReset);
			Device.Stop();
		}
	}
}
