/*
 * Picks one transport when it is built, LAN or USB, and forwards connect, receive, send and
 * disconnect to it. Only the chosen transport object is created, so gbTransLAN must not change
 * after construction. In LAN mode the address and both port fields are read only by connect, so
 * they must be set before it is called.
 */
using System.IO;
using System.Net.Sockets;
using BradeVel.Monitor;
namespace Designer.Monitor
{
	public class Ipc
	{
		public bool gbTransLAN;

		public string gstrIPAdress;

		public int gnIpcAGPCtrlPort;

		public int gnIpcPCCtrlPort;

		public int gnIpcRetry;

		private ipcLAN ipclan;

		private ipcUSB ipcusb;

		public Ipc(bool bTransLAN, int nRetry)
		{
			gbTransLAN = bTransLAN;
			gstrIPAdress = null;
			gnIpcAGPCtrlPort = 0;
			gnIpcPCCtrlPort = 0;
			gnIpcRetry = nRetry;
			// The address starts as null, so connect in LAN mode fails with the Format code unless
			// gstrIPAdress is set first.
			if (gbTransLAN)
			{
				ipclan = new ipcLAN();
				return;
			}
			ipcusb = new ipcUSB();
			// The USB object gets its own copy of the retry count here, while receive and send
			// also pass the current gnIpcRetry on each call.
			ipcusb.gnIpcRetry = gnIpcRetry;
		}

		public void connect()
		{
			if (gbTransLAN)
			{
				ipclan.connect(gstrIPAdress, gnIpcAGPCtrlPort, gnIpcPCCtrlPort);
				return;
			}
			ipcusb.connect();
		}

		public MemoryStream receive(int nWait, int nReadSize, out int nRetSize)
		{
			if (gbTransLAN)
			{
				return ipclan.receive(nWait, nReadSize, out nRetSize, gnIpcRetry);
			}
			return ipcusb.receive(nWait, nReadSize, out nRetSize, gnIpcRetry);
		}

		public void send(int nWait, byte[] bySendBuf, int nSendSize, out int nRetSize)
		{
			if (gbTransLAN)
			{
				ipclan.send(nWait, bySendBuf, nSendSize, out nRetSize, gnIpcRetry);
				return;
			}
			ipcusb.send(nWait, bySendBuf, nSendSize, out nRetSize, gnIpcRetry);
		}

		public void disconnect()
		{
			if (gbTransLAN)
			{
				ipclan.disconnect();
				return;
			}
			ipcusb.disconnect();
		}
	}
}
