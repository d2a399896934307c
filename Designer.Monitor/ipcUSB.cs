/*
 * Talks to the device through the usblink native library: connect opens a handle, send and receive
 * move raw bytes over it, and disconnect closes it and sets the handle back to -1. A negative
 * result from the library is thrown as a MonitorDllException carrying an IPCExceptionNo code.
 */
using System.IO;
using System.Runtime.InteropServices;
using BradeVel.Monitor;
using BradeVel.Monitor.Net;
namespace Designer.Monitor
{
	/// <summary>IPC over the USB link: the same frames as ipcLAN, through the USB link driver.</summary>
	public class ipcUSB
	{
		[DllImport("usblink")] static extern int usb_open();
		[DllImport("usblink")] static extern int usb_write(int h, byte[] buf, int len);
		[DllImport("usblink")] static extern int usb_read(int h, byte[] buf, int off, int len, int timeoutMs);
		[DllImport("usblink")] static extern void usb_close(int h);

		public int gnIpcRetry;

		private int handle = -1;

		public void connect()
		{
			handle = usb_open();
			if (handle < 0)
			{
				throw new MonitorDllException((ulong)IPCExceptionNo.FoundDevice, new object[1]);
			}
		}

		/// <summary>Waits nWait ms for a reply and reads it up to its CR LF; null when none came.</summary>
		public MemoryStream receive(int nWait, int nReadSize, out int nRetSize, int nRetry)
		{
			byte[] buffer = new byte[nReadSize];
			int n;
			nRetSize = 0;
			// The first read waits nWait ms and later reads wait 1000 ms. Reading stops when the
			// buffer is full, when a read returns 0, or when the bytes so far end in CR LF.
			while (nRetSize < nReadSize && (n = usb_read(handle, buffer, nRetSize, nReadSize - nRetSize, nRetSize == 0 ? nWait : 1000)) != 0)
			{
				if (n < 0)
				{
					throw new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				}
				nRetSize += n;
				if (nRetSize >= 2 && buffer[nRetSize - 2] == MonitorConst.CR && buffer[nRetSize - 1] == MonitorConst.LF)
				{
					break;
				}
			}
			// The stream spans the whole nReadSize buffer, so callers must use nRetSize for the
			// number of valid bytes.
			return nRetSize == 0 ? null : new MemoryStream(buffer);
		}

		public void send(int nWait, byte[] bySendBuf, int nSendSize, out int nRetSize, int nRetry)
		{
			nRetSize = usb_write(handle, bySendBuf, nSendSize);
			if (nRetSize < 0)
			{
				throw new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
			}
		}

		public void disconnect()
		{
			usb_close(handle);
			handle = -1;
		}
	}
}
