/*
 * Opens a TCP socket bound to a chosen local port and connected to a remote host, sends raw bytes,
 * and reads replies until they end in the CR and LF bytes. connect must run first, because it
 * creates the socket that receive, send and disconnect all use. Each library exception caught here
 * is rethrown as a MonitorDllException carrying an IPCExceptionNo code, which is also kept in the
 * exception field.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BradeVel.Monitor;
using BradeVel.Monitor.Net;
namespace Designer.Monitor
{
	public class ipcLAN
	{
		/// <summary>
		/// The timeouts are in milliseconds. DefaultFtpPortNo is the remote port used when connect
		/// is given 0.
		/// </summary>
		public struct Constants
		{
			public const int DefaultFtpPortNo = 21;

			public const int BuffReadSpan = 1000;

			public const int TimeoutRead = 1000;

			public const int TimeoutWrite = 1000;
		}

		private IPAddress gIPAddress;

		private int gnAGPCtrlPort;

		private IPEndPoint endAGPPoint;

		private IPEndPoint endPCPoint;

		private Socket socket;

		private MonitorDllException exception;

		public ipcLAN()
		{
			// These are starting values only; connect replaces both.
			gIPAddress = IPAddress.Parse("0.0.0.0");
			gnAGPCtrlPort = Constants.DefaultFtpPortNo;
		}

		public void connect(string strIPAddress, int nAGPCtrlPort, int nPCCtrlPort)
		{
			try
			{
				// A null or malformed address string both give the Format code.
				gIPAddress = IPAddress.Parse(strIPAddress);
			}
			catch (FormatException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.Format, new object[1]);
				throw exception;
			}
			catch (ArgumentNullException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.Format, new object[1]);
				throw exception;
			}
			// A port of 0 selects the default, so connect(ip, 0, p) dials port 21.
			if (nAGPCtrlPort == 0)
			{
				gnAGPCtrlPort = Constants.DefaultFtpPortNo;
			}
			else
			{
				gnAGPCtrlPort = nAGPCtrlPort;
			}
			try
			{
				// IPEndPoint rejects ports outside 0 to 65535, which is reported as the
				// ArgumentOutOfRange code.
				endAGPPoint = new IPEndPoint(gIPAddress, gnAGPCtrlPort);
			}
			catch (ArgumentOutOfRangeException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.ArgumentOutOfRange, new object[1]);
				throw exception;
			}
			try
			{
				socket = new Socket(endAGPPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			}
			catch (SocketException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				throw exception;
			}
			try
			{
				// With the 1000 ms receive timeout, a read that gets no data for a second throws
				// SocketException, which receive reports as the Socket code. Linger enabled with 0
				// seconds makes Close reset the connection at once and drop unsent data.
				socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, Constants.TimeoutRead);
				socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 70656);
				socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, Constants.TimeoutWrite);
				LingerOption lingerOption = new LingerOption(enable: true, 0);
				socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, lingerOption);
			}
			catch (SocketException)
			{
				// The socket is closed before rethrowing, so a failed connect leaves no open
				// handle behind.
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				throw exception;
			}
			catch (ObjectDisposedException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.ObjectDisposed, new object[1]);
				throw exception;
			}
			try
			{
				// The local end point listens on any interface. Binding it before Connect fixes
				// the local port that the remote side sees, and a port of 0 lets the system choose
				// one.
				endPCPoint = new IPEndPoint(IPAddress.Any, nPCCtrlPort);
			}
			catch (ArgumentOutOfRangeException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.ArgumentOutOfRange, new object[1]);
				throw exception;
			}
			try
			{
				// This fails with the Socket code if the local port is already in use.
				socket.Bind(endPCPoint);
			}
			catch (SocketException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				throw exception;
			}
			catch (ObjectDisposedException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.ObjectDisposed, new object[1]);
				throw exception;
			}
			catch (System.Security.SecurityException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.Security, new object[1]);
				throw exception;
			}
			catch (ArgumentNullException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				throw exception;
			}
			try
			{
				socket.Connect(endAGPPoint);
			}
			catch (SocketException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				throw exception;
			}
			catch (ObjectDisposedException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.ObjectDisposed, new object[1]);
				throw exception;
			}
			catch (System.Security.SecurityException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.Security, new object[1]);
				throw exception;
			}
			catch (ArgumentNullException)
			{
				socket.Close();
				exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				throw exception;
			}
		}

		/// <summary>
		/// Reads chunks into a fixed buffer of nReadSize bytes. The loop stops on a zero-byte read,
		/// which means the peer closed the connection. It also stops once no more data is waiting
		/// and the last two bytes collected are CR and then LF.
		/// </summary>
		public MemoryStream receive(int nWait, int nReadSize, out int nRetSize, int nRetry)
		{
			byte[] buffer = new byte[nReadSize];
			// A MemoryStream over a fixed array cannot grow, so the check below guards against
			// overflow.
			MemoryStream memoryStream = new MemoryStream(buffer);
			int nRecvSize = 0;
			int nTotalSize = 0;
			do
			{
				byte[] byRecvBuf = new byte[nReadSize];
				try
				{
					nRecvSize = socket.Receive(byRecvBuf);
				}
				catch (SocketException)
				{
					exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
					throw exception;
				}
				catch (ObjectDisposedException)
				{
					exception = new MonitorDllException((ulong)IPCExceptionNo.ObjectDisposed, new object[1]);
					throw exception;
				}
				catch (ArgumentOutOfRangeException)
				{
					exception = new MonitorDllException((ulong)IPCExceptionNo.ArgumentOutOfRange, new object[1]);
					throw exception;
				}
				catch (ArgumentNullException)
				{
					exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
					throw exception;
				}
				catch (Exception)
				{
					exception = new MonitorDllException((ulong)IPCExceptionNo.Exception, new object[1]);
					throw exception;
				}
				if (nRecvSize == 0)
				{
					break;
				}
				try
				{
					// For example, with nReadSize 10, position 8 and a 4-byte chunk, 12 exceeds 10
					// and the call throws. That throw is caught just below and rethrown with the
					// same code.
					if (buffer.Length >= nRecvSize + memoryStream.Position)
					{
						memoryStream.Write(byRecvBuf, 0, nRecvSize);
						nTotalSize += nRecvSize;
					}
					else
					{
						exception = new MonitorDllException((ulong)IPCExceptionNo.Exception, new object[1]);
						throw exception;
					}
				}
				catch (Exception)
				{
					exception = new MonitorDllException((ulong)IPCExceptionNo.Exception, new object[1]);
					throw exception;
				}
				// The wait between chunks is skipped once the buffer is full.
				if (nReadSize > nTotalSize)
				{
					Thread.Sleep(nWait);
				}
			}
			while (socket.Available != 0 || nTotalSize < 2 || buffer[nTotalSize - 2] != MonitorConst.CR || buffer[nTotalSize - 1] != MonitorConst.LF);
			// The stream's Length is always nReadSize, so callers must use nRetSize for the real
			// byte count. Position is reset to 0 so the caller reads from the start.
			nRetSize = (int)memoryStream.Position;
			memoryStream.Position = 0L;
			return memoryStream;
		}

		public void send(int nWait, byte[] bySendBuf, int nSendSize, out int nRetSize, int nRetry)
		{
			try
			{
				// Only the first nSendSize bytes are sent. This call blocks for up to the 1000 ms
				// send timeout, and nRetSize is the count that Send reports.
				nRetSize = socket.Send(bySendBuf, nSendSize, SocketFlags.None);
			}
			catch (SocketException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				throw exception;
			}
			catch (ObjectDisposedException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.ObjectDisposed, new object[1]);
				throw exception;
			}
			catch (ArgumentOutOfRangeException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.ArgumentOutOfRange, new object[1]);
				throw exception;
			}
			catch (ArgumentNullException)
			{
				exception = new MonitorDllException((ulong)IPCExceptionNo.Socket, new object[1]);
				throw exception;
			}
		}

		public void disconnect()
		{
			// Because of the zero linger, this resets the connection. Any later receive or send
			// fails with the ObjectDisposed code.
			socket.Close();
		}
	}
}
