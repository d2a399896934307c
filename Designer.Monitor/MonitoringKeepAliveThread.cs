/*
 * Runs a background thread that regularly sends a dummy command through the monitor object, checks
 * the reply frame (command number, result code, checksum, CR, LF) and keeps the logic ID, edit
 * count and edit flag from its status payload. Start, Pause, Resume and Stop steer the loop only
 * through three volatile flags: gThreadRun asks for work, gThreadState shows an exchange is under
 * way, and gThreadError marks a failed exchange. Any failure clears gThreadRun, sets gThreadError
 * and reports code 23 through the monitor's error callback. The loop then idles until Start or
 * Resume sets gThreadRun again.
 */
namespace Designer.Monitor
{
	using System;
	using System.Threading;
	using System.IO;
	using BradeVel.Monitor.Interface;
	using BradeVel.Monitor;
	using BradeVel.Monitor.Net;

	public class MonitoringKeepAliveThread
	{
		/// <summary>
		/// Values from the last parsed status payload. Other threads read them through the getters
		/// without locking.
		/// </summary>
		int	nLogicID;
		int	nEditCount;
		int	nKeepAliveSpan;

		bool bEditFlag;

		/// <summary>
		/// The thread starts polling at once, before any call to Start, because gThreadRun is
		/// already true when Start() is called on it.
		/// </summary>
		public MonitoringKeepAliveThread( MonitorDll monitordll, int nSpan )
		{
			this.monitor		= monitordll;
			this.nKeepAliveSpan	= nSpan;
			gThreadRun			= false;
			gThreadState		= false;
			errorCallback		= monitor.errorCallback;

			threadKeepStart	= new ThreadStart( KeepAlive );
			MainKeepThread	= new Thread( threadKeepStart );
			gThreadRun		= true;

			MainKeepThread.Start();
		}

		private void KeepAlive()
		{
			while( true )
			{
				if( gThreadRun )
				{
					gThreadState = true;
					// The request body is only the dummy command byte; CreateSendCmd builds the
					// full frame around it.
					byte	[]byMessage = { IpcCmd.DummyNo };
					byte[]	byKeepBuf = new byte[IpcCmd.StatusDataSize];
					int		nRecv;

					MemoryStream			RecvStream = null;
					MemoryStream			KeepStream = null;
					BinaryReader			RecvReader;
					BinaryReader			KeepReader;
					byte[]					bySendCmd;

					bySendCmd = monitor.CreateSendCmd( byMessage );
					try
					{
						RecvStream = monitor.parse( bySendCmd.Length, bySendCmd, IpcCmd.DummyRepSize, out nRecv, Constants.CmdDefaltRepWait );
					}
					catch( MonitorDllException )
					{
						gThreadRun		= false;
						gThreadError	= true;
						object[]	args = new object[1];
						errorCallback( 23, args );
						continue;
					}

					if( RecvStream == null )
					{
						gThreadRun		= false;
						gThreadError	= true;
						object[]	args = new object[1];
						errorCallback( 23, args );
						continue;
					}

					RecvReader		= new BinaryReader( RecvStream );
					// The reply is laid out as command byte, result byte, StatusDataSize status
					// bytes, a 2-byte checksum, then CR and LF. Subtracting 4 leaves out the
					// checksum and the two trailer bytes.
					ushort usCheckSum	= monitor.GetCheckSum( RecvStream, nRecv-4 ); // check sum except BCC.

					int nCmd = RecvReader.ReadByte();

					try
					{
						monitor.CheckCmdNo( IpcCmd.DummyNo , nCmd );
					}
					catch( MonitorDllException )
					{
						gThreadRun		= false;
						gThreadError	= true;
						RecvStream.Close();
						RecvReader.Close();
						object[]	args = new object[1];
						errorCallback( 23, args );
						continue;
					}

					if( RecvReader.ReadByte() != (byte)ErrorCode.RES_NORMAL )
					{
						gThreadRun		= false;
						gThreadError	= true;
						RecvStream.Close();
						RecvReader.Close();
						object[]	args = new object[1];
						errorCallback( 23, args );
						continue;
					}

					byKeepBuf		= RecvReader.ReadBytes( IpcCmd.StatusDataSize );
					KeepStream		= new MemoryStream( byKeepBuf );
					KeepReader		= new BinaryReader( KeepStream );

					// These values are stored before the checksum and trailer are checked, so a
					// reply rejected below has already updated them.
					this.nLogicID	= KeepReader.ReadInt16();
					this.nEditCount	= KeepReader.ReadInt16();

					byte	ucData = KeepReader.ReadByte();

					// Only bit 0 of the flag byte counts: 0x03 gives true, 0x02 gives false.
					if( ( ucData & 1 ) == 1 )
					{
						this.bEditFlag = true;
					}
					else
					{
						this.bEditFlag = false;
					}

					if( usCheckSum != RecvReader.ReadUInt16() )
					{
						gThreadRun		= false;
						gThreadError	= true;
						RecvStream.Close();
						RecvReader.Close();
						KeepStream.Close();
						KeepReader.Close();
						object[]	args = new object[1];
						errorCallback( 23, args );
						continue;
					}

					if( RecvReader.ReadByte() != MonitorConst.CR )
					{
						gThreadRun		= false;
						gThreadError	= true;
						RecvStream.Close();
						RecvReader.Close();
						KeepStream.Close();
						KeepReader.Close();
						object[]	args = new object[1];
						errorCallback( 23, args );
						continue;
					}

					if( RecvReader.ReadByte() != MonitorConst.LF )
					{
						gThreadRun		= false;
						gThreadError	= true;
						RecvStream.Close();
						RecvReader.Close();
						KeepStream.Close();
						KeepReader.Close();
						object[]	args = new object[1];
						errorCallback( 23, args );
						continue;
					}
					RecvStream.Close();
					RecvReader.Close();
					KeepStream.Close();
					KeepReader.Close();
				}
				else
				{
					// While paused, the loop spins without sleeping. A false gThreadState tells
					// Pause and Stop that no exchange is in progress.
					gThreadState = false;
					continue;
				}
				gThreadState = false;
				// The sleep comes only after a good exchange, because every failure path skips it
				// with continue.
				Thread.Sleep( nKeepAliveSpan );
			}
		}

		// Thread Control Functions

		public void Start()
		{
			gThreadError = false;
			gThreadRun = true;
		}

		/// <summary>
		/// Waits up to 5000 ms for the loop to leave its exchange. It returns true only if the loop
		/// went idle with no error recorded. It also returns at once if the loop is between
		/// exchanges, including during its sleep.
		/// </summary>
		public bool Pause()
		{
			int	TimeTick;
			TimeTick	= Environment.TickCount;
			gThreadRun	= false;
			while( true )
			{
				if( gThreadState == false )
				{
					if( gThreadError == true )
					{
						return false;
					}
					return true;
				}
				// Unchecked int subtraction keeps the elapsed time correct even when TickCount
				// wraps past int.MaxValue.
				if( ( Environment.TickCount - TimeTick ) > 5000 )
				{
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Success here means the loop has begun a new exchange. If the thread is in its sleep,
		/// Resume must wait for that sleep to end.
		/// </summary>
		public bool Resume()
		{
			int	TimeTick;
			TimeTick	= Environment.TickCount;
			gThreadError	= false;
			gThreadRun	= true;
			while( true )
			{
				if( gThreadState == true )
				{
					if( gThreadError == true )
					{
						return false;
					}
					return true;
				}
				if( ( Environment.TickCount - TimeTick ) > 5000 )
				{
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Aborts the thread once it goes idle without error and returns true. On an error or a
		/// timeout, it aborts only when bForceAbort is set, and it returns false.
		/// </summary>
		public bool Stop( bool bForceAbort )
		{
			int	TimeTick;
			TimeTick	= Environment.TickCount;

			gThreadRun	= false;
			while( true )
			{
				if( gThreadState == false )
				{
					if( gThreadError == true )
					{
						if( bForceAbort == true )
						{
							MainKeepThread.Abort();
						}
						return false;
					}
					MainKeepThread.Abort();
					return true;
				}
				if( ( Environment.TickCount - TimeTick ) > 5000 )
				{
					break;
				}
			}
			if( bForceAbort == true )
			{
				MainKeepThread.Abort();
			}
			return false;
		}

		/// <summary>
		/// Before the first parsed reply, these getters return the field defaults: false and 0.
		/// </summary>
		public bool GetEditFlag()
		{
			return bEditFlag;
		}

		public int GetLogicID()
		{
			return nLogicID;
		}

		public int GetEditCount()
		{
			return nEditCount;
		}

		private volatile bool	gThreadRun;
		private volatile bool	gThreadState;
		private volatile bool	gThreadError;

		private MonitorDll monitor;
		private ThreadStart		threadKeepStart;
		private Thread			MainKeepThread;
		private ErrorHandler	errorCallback;
	}
}
