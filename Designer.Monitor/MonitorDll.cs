using BradeVel.Monitor;
using BradeVel.Monitor.Device;
using BradeVel.Monitor.Interface;
using BradeVel.Monitor.Net;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Designer.Monitor
{
	/// <summary>
	/// Holds one connection's state: the Ipc link, the CurrentTable snapshot, the two background
	/// threads, and flags recording which of them exist. CurrentTable and both thread classes are
	/// given this instance in their constructors. The gb flags, not just the null checks, decide
	/// whether an operation pauses a thread, so each flag is set and cleared together with its
	/// reference.
	/// </summary>
	public class MonitorDll : IMonitorDll
	{
		/// <summary>
		/// Codes the monitor threads give the error callback (NO_ERROR: no error)
		/// </summary>
		public enum ExceptionCode
		{
			/// <summary>
			/// NO_ERROR is the first member and so has the value 0; the other members follow in
			/// declaration order with the values 1 through 7.
			/// </summary>
			NO_ERROR, ERR_GET_CURRENT, ERR_UPDATE_LOGICINFO, ERR_RETRY, ERR_READ_CONTROLSTATE,
			ERR_READ_PROGRAMINFO, ERR_READ_EDITSTATE, ERR_GET_DESIGNDATA
		}
		/// <summary>
		/// モニタモード
		/// </summary>
		public int gnMonitorMode = 0x01;
		/// <summary>
		/// モニタリトライ数
		/// </summary>
		public int gnMonitorRetry = 0;
		/// <summary>
		/// モニタタイムアウト
		/// </summary>
		public int gnMonitorTimeOut = 0;
		/// <summary>
		/// モニタ周期
		/// </summary>
		public int gnMonitorCycle = 0;
		/// <summary>
		/// LAN転送フラグ
		/// </summary>
		public bool gbLANTrans = false;
		/// <summary>
		/// IPアドレス
		/// </summary>
		public string gstrIPAddress = null;
		/// <summary>
		/// FTPポート番号
		/// </summary>
		public int gnFtpPort = 21;
		/// <summary>
		/// 制御サーバポート番号
		/// </summary>
		public int gnCtrlServerPort = 8005;

		/// <summary>
		/// 制御サーバ
		/// </summary>
		private bool gbCtrlServer = false;
		/// <summary>
		/// CurrentTable生成済み
		/// </summary>
		private bool gbCurrentTable;
		/// <summary>
		/// モニタスレッド生成済み
		/// </summary>
		private bool gbThreadCreate = false;
		/// <summary>
		/// 常時監視スレッド生成済み
		/// </summary>
		private bool gbKeepAliveThreadCreate = false;
		/// <summary>
		/// オンラインエディット
		/// </summary>
		private bool gbStartOnlineEdit;

		/// <summary>
		/// Ipcクラスのハンドル
		/// </summary>
		public Ipc ipc = null;
		/// <summary>
		/// CurrentTableクラスのハンドル
		/// </summary>
		public CurrentTable gCurrentTable = null;
		/// <summary>
		/// MonitoringThreadクラスのハンドル
		/// </summary>
		public MonitoringThread monitoringThread = null;
		/// <summary>
		/// MonitoringKeepAliveThreadクラスのハンドル
		/// </summary>
		public MonitoringKeepAliveThread monitoringKeepAliveThread = null;
		/// <summary>
		/// 例外オブジェクト
		/// </summary>
		private MonitorDllException exception = null;

		/// <summary>
		/// コールバック関数型
		/// </summary>
		public BradeVel.Monitor.Interface.ErrorHandler errorCallback;


		/// <summary>
		/// Empty; the field initializers supply the defaults. The instance only becomes usable
		/// after InitMonitor, ConnectAGP and CreateCtrlServer have run in that order.
		/// </summary>
		public MonitorDll()
		{
		}
		#region (publicメソッド)
		//==========================================
		/// <summary>
		/// 監視初期化処理
		/// </summary>
		/// <param name="usMonitorMode">監視モード</param>
		/// <param name="bTransLAN">LAN転送フラグ</param>
		/// <param name="strIPAddress">IPアドレス</param>
		/// <param name="nPort">ポート番号</param>
		/// <param name="nCycle">サイクル時間</param>
		/// <param name="nRetry">リトライ数</param>
		public void InitMonitor(ushort usMonitorMode, bool bTransLAN, string strIPAddress, int nPort, int nCycle, int nRetry)
		{
			// The LAN flag drives most later choices: parse's 64-byte padding rule, the reply
			// buffer sizes and waits in the Receive methods, the reconnect in CreateCtrlServer,
			// and the chunk size in WriteDataPacket.
			gbLANTrans = bTransLAN;
			if (gbLANTrans)
			{
				// The address and port are stored only for LAN. Over USB the previous values, null
				// and 21 by default, stay as they are, and ConnectAGP does not read them in that
				// case.
				gstrIPAddress = strIPAddress;
				gnFtpPort = nPort;
			}
			// In this file only bit 0x01 of the mode is examined, in CreateCtrlServer, where it
			// requires the device to be running logic monitoring.
			gnMonitorMode = usMonitorMode;
			// gnMonitorCycle is handed to the monitoring thread and is also the Thread.Sleep
			// interval, in milliseconds, between completion polls in WriteLogicData.
			gnMonitorCycle = nCycle;
			// gnMonitorRetry is read in several places: Ipc construction, parse's receive loop (up
			// to 4 + retry attempts), GetLogicData's failure budget for a whole transfer, the
			// CreateCtrlServer discard loop, and the WriteLogicData timeout.
			gnMonitorRetry = nRetry;
		}
		//=============================
		/// <summary>
		/// AGPとの通信を開始(IPCのconnect)
		/// </summary>
		public void ConnectAGP()
		{
			//Ipcクラス初期化
			ipc = new Ipc(gbLANTrans, gnMonitorRetry);

			// Each call creates a new Ipc that replaces any earlier one. Over LAN it targets the
			// address and port kept by InitMonitor, and the PC-side port is left at 0.
			if (gbLANTrans)
			{
				ipc.gstrIPAdress = gstrIPAddress;		//AGPのIPアドレス
				ipc.gnIpcAGPCtrlPort = gnFtpPort;
				ipc.gnIpcPCCtrlPort = 0;				//設定無し
			}

			try
			{
				// A failure from connect keeps its exception object but is relabelled
				// RES_ERR_CONNECT_AGP, so the caller sees one code for the whole connect step.
				ipc.connect();								// connect処理
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ulong)ErrorCode.RES_ERR_CONNECT_AGP;
				throw e;
			}

			// Over LAN the peer sends a greeting line first, and it is read here before any
			// command goes out. USB skips this handshake.
			if (gbLANTrans)
			{
				//"220 Service ready"で返答
				int nRecvCmdSize = 0;
				MemoryStream mst;
				try
				{
					mst = ipc.receive(Constants.CmdDefaltRepWait, FtpCmd.ReadyRepSize, out nRecvCmdSize);
				}
				catch (MonitorDllException e)
				{
					e.uErrorCode = (ulong)ErrorCode.RES_ERR_CONNECT_AGP;
					throw e;
				}

				ASCIIEncoding Encode = new ASCIIEncoding();
				// The greeting must be exactly 19 bytes: 17 bytes of ASCII text followed by CR LF.
				// A 19-byte read gives a 17-byte byMsg that must equal FtpCmd.FtpServerConnectOK
				// in full, and the remaining two bytes are then checked as CR and LF.
				if (nRecvCmdSize != 19)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CONNECT_AGP);
					throw exception;
				}

				// The text and the terminator are read separately. That leaves the stream just
				// past the text, so the following two-byte Read lands on the CR LF pair.
				byte[] byMsg = new byte[nRecvCmdSize - 2];
				mst.Read(byMsg, 0, byMsg.Length);
				string recvMsg = Encode.GetString(byMsg);     // recive

				if (recvMsg.CompareTo(FtpCmd.FtpServerConnectOK) != 0)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CONNECT_AGP);
					throw exception;
				}
				byte[] byBuf = new byte[2];
				mst.Read(byBuf, 0, 2);
				if (byBuf[0] != MonitorConst.CR || byBuf[1] != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
					throw exception;
				}
			} // if (gbLANTrans)
		}
		//=============================
		/// <summary>
		/// 制御サーバ生成
		/// </summary>
		/// <param name="onErrorFunc"></param>
		public void CreateCtrlServer(ErrorHandler onErrorFunc)
		{

			// Over USB, a NOOP line is sent first and any failure from it is ignored. The loop
			// after it then reads up to gnMonitorRetry + 1 times and stops at the first read that
			// returns nothing, so replies already waiting on the link are read and thrown away
			// before the csrv command.
			if (!gbLANTrans)
			{
				byte[] bySoftBreak = { (byte)'N', (byte)'O', (byte)'O', (byte)'P', MonitorConst.CR, MonitorConst.LF };
				int nReadSize;
				MemoryStream mst;

				try
				{
					mst = parse(bySoftBreak.Length, bySoftBreak, FtpCmd.CreateCServerRepSize, out nReadSize, Constants.CmdDefaltRepWait);
				}
				catch (MonitorDllException) { }

				for (int i = 0; i <= gnMonitorRetry; i++)
				{
					try
					{
						// A receive exception here aborts creation with
						// RES_ERR_CREATE_CTRL_SERVER, unlike the NOOP send above, whose failure is
						// swallowed.
						mst = ipc.receive(Constants.CmdDefaltRepWait, FtpCmd.ReadyRepSize, out nReadSize);
					}
					catch (MonitorDllException e)
					{
						e.uErrorCode = (ulong)ErrorCode.RES_ERR_CREATE_CTRL_SERVER;
						throw e;
					}
					if (mst == null || nReadSize == 0)
						break;
				}
			}
			///AGPの制御サーバ生成
			byte[] create_ctrl_server = { (byte)'c', (byte)'s', (byte)'r', (byte)'v', MonitorConst.CR, MonitorConst.LF };

			int recvSize;
			MemoryStream mstr;

			try
			{
				// csrv CR LF is passed to parse raw, not through CreateSendCmd, so it carries no
				// checksum. The reply is a text line whose first three characters are a status
				// code, not the binary reply layout used elsewhere.
				mstr = parse(create_ctrl_server.Length, create_ctrl_server, FtpCmd.CreateCServerRepSize, out recvSize, Constants.CmdDefaltRepWait);
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ulong)ErrorCode.RES_ERR_CREATE_CTRL_SERVER;
				throw e;
			}
			if (mstr == null)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
				throw exception;
			}

			byte[] byMsg = new byte[recvSize];
			ASCIIEncoding Encode = new ASCIIEncoding();
			string sMsg, sAns, sPort;
			string sAnsMsg = FtpCmd.CreateCServerOK;

			// recvSize includes the trailing CR LF, so only recvSize - 2 bytes are read as text. A
			// reply of two bytes or fewer cannot hold a status code and is rejected.
			if (byMsg.Length > 2)
			{
				mstr.Read(byMsg, 0, recvSize - 2);
				sMsg = Encode.GetString(byMsg);     // recive					
				// sAns holds the three-character status code; comparing it with CreateCServerRepNo
				// chooses between the success and failure branches.
				sAns = sMsg.Substring(0, 3);
			}
			else
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
				throw exception;
			}

			// 200 CSRV Created
			if (sAns.CompareTo(FtpCmd.CreateCServerRepNo) == 0)
			{
				if (gbLANTrans)
				{
					try
					{
						// Over LAN the success text is followed by one space and a four-digit
						// port. With success text T, the reply "T 8123" gives sPort "8123",
						// gnCtrlServerPort 8123 and the expected full text "T 8123". A short reply
						// or non-numeric digits end in the catch with RES_ERR_CREATE_CTRL_SERVER.
						sPort = sMsg.Substring(sAnsMsg.Length + 1, 4);
						sAnsMsg = sAnsMsg + " " + sPort;
						gnCtrlServerPort = System.Convert.ToInt32(sPort);
					}
					catch (System.Exception)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
						throw exception;
					}

					// A parsed port outside 5001..65526 is replaced by 8010. The full-text
					// comparison that follows still uses the four digits actually received.
					if (gnCtrlServerPort < 5001 || gnCtrlServerPort > 65526)
					{
						// 直接接続用ポート8010にて制御サーバを生成します
						gnCtrlServerPort = 8010;
					}
				}

				//制御サーバから返答"200 CSRV Created"
				if (sMsg.CompareTo(sAnsMsg) != 0)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
					throw exception;
				}
			}

			// 500 CSRV Failed,500 Unsupported command
			else
			{
				// The two recognised failure texts and any other reply all raise the same
				// RES_ERR_CREATE_CTRL_SERVER exception.
				if (sMsg.CompareTo(FtpCmd.CreateCServerNG) == 0) // 既に制御サーバは存在しています
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
					throw exception;
				}
				if (sMsg.CompareTo(FtpCmd.CreateCServerERR) == 0) //　CSRVコマンドをサポートしていません
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
					throw exception;
				}
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
				throw exception;
			}
			//制御サーバから返答"200 CSRV Created"
			byte[] byBuf = new byte[2];
			// The stream is still just past the text, so these two bytes are the reply's line
			// terminator and must be CR then LF.
			mstr.Read(byBuf, 0, 2);
			if (byBuf[0] != MonitorConst.CR || byBuf[1] != MonitorConst.LF)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER);
				throw exception;
			}

			///制御サーバ生成した
			gbCtrlServer = true;

			// gbCtrlServer is already true at this point, so EndMonitor will send the close
			// command even if the reconnect fails. Over LAN the link is closed and reopened on
			// gnCtrlServerPort, and every later command goes to the control server there.
			if (gbLANTrans)
			{
				try
				{
					ipc.disconnect();
					ipc.gnIpcAGPCtrlPort = gnCtrlServerPort;
					ipc.connect();
				}
				catch (MonitorDllException e)
				{
					e.uErrorCode = (ulong)ErrorCode.RES_ERR_CONNECT_AGP;
					throw e;
				}
			} // if (gbLANTrans)

			///★論理状態監視中か
			bool bLogicMonitor;
			try
			{
				// IsLogicMonitor sends a binary status query. Bit 0 of the fourth status byte in
				// its reply says whether the device is running logic monitoring.
				bLogicMonitor = IsLogicMonitor();
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ushort)ErrorCode.RES_ERR_CREATE_CTRL_SERVER;
				throw exception;
			}
			// When mode bit 0x01 is set, a device that is not monitoring logic is refused with
			// RES_ERR_AGP_NOT_MONITOR_LOGIC before the callback is stored or any thread is
			// started.
			if (((gnMonitorMode & 0x01) == 0x01) && (!bLogicMonitor))
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_AGP_NOT_MONITOR_LOGIC);
				throw exception;
			}


			// The callback is only stored here. CreateMonitorThread later passes it to
			// MonitoringThread, so this method has to run first for the monitoring thread to get a
			// callback.
			errorCallback = onErrorFunc;

			///常時監視スレッドの生成
			monitoringKeepAliveThread = new MonitoringKeepAliveThread(this, 1000);
			// The keep-alive thread exists from here until CreateMonitorThread or EndMonitor stops
			// it. Its flag is what every operation checks before pausing or resuming it.
			gbKeepAliveThreadCreate = true;
		}
		//=============================
		/// <summary>
		/// 論理状態監視ができるかチェック
		/// </summary>
		/// <returns></returns>
		private bool IsLogicMonitor()
		{
			// The payload is the single MonitorLogic command byte, framed by CreateSendCmd.
			// CheckWriteCompleted sends the same request but reads a different bit of the reply.
			byte[] byMonitorLogic = { (byte)CmdNo.MonitorLogic };
			byte[] bySendCmd = CreateSendCmd(byMonitorLogic);
			byte[] byData = new byte[IpcCmd.StatusDataSize];
			int nReadSize;
			bool runState;

			// Each device exchange in this class pauses the monitoring thread and then the
			// keep-alive thread, holding both background threads while its request and reply use
			// the link. The finally block resumes them in the reverse order.
			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}
			}

			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}
			}
			try
			{
				MemoryStream mstr;
				try
				{
					// DummyRepSize is the expected reply length for this query. Any send or
					// receive failure, and a null stream, is reported as RES_ERR_ILLEGAL_DATA_AGP.
					mstr = parse(bySendCmd.Length, bySendCmd, IpcCmd.DummyRepSize, out nReadSize, Constants.CmdDefaltRepWait);
				}
				catch (MonitorDllException)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}

				if (mstr == null)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}

				BinaryReader br_mst = new BinaryReader(mstr);

				// GetCheckSum sums the first nReadSize - 4 bytes, which is everything except the
				// two checksum bytes and CR LF. It then rewinds the stream, so br_mst starts again
				// at the command number.
				ushort wSum = GetCheckSum(mstr, nReadSize - 4);
				// Binary replies start with the echoed command number and a result byte. Then come
				// a status block of IpcCmd.StatusDataSize bytes, the command-specific fields, the
				// checksum and CR LF.
				int nCmdNo = br_mst.ReadByte();

				if (!CheckCmdNo((int)CmdNo.MonitorLogic, nCmdNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}

				if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}

				byData = br_mst.ReadBytes(IpcCmd.StatusDataSize);
				//RunState
				MemoryStream mstDataBuf = new MemoryStream(byData);
				BinaryReader brDataBuf = new BinaryReader(mstDataBuf);
				brDataBuf.ReadInt16();	// 論理ID
				brDataBuf.ReadInt16(); // 編集ID
				brDataBuf.ReadByte();
				// The status block holds the logic ID (int16), the edit ID (int16), a state byte,
				// and a fourth byte whose bit 0 is the run flag read here. A fourth byte of 0x03
				// gives true; 0x02 gives false.
				runState = (brDataBuf.ReadByte() & 0x01) == 0x01 ? true : false;

				// The received checksum sits after all the fields in the stream, so it can only be
				// compared once they have been read.
				if (wSum != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}


				if (br_mst.ReadByte() != MonitorConst.CR)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}

				if (br_mst.ReadByte() != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}
			}
			finally
			{
				// These resumes run whether the exchange succeeded or threw, and a failed Resume
				// raises the same error code as the method's other failures.
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
						throw exception;
					}
				}
			}

			// runState is only assigned inside the try, so reaching this return means every
			// framing check passed.
			return runState;
		}
		//************************************
		/// <summary>
		/// パスワードがかけてあるかどうか調べる
		/// </summary>
		/// <returns></returns>
		public PasswordState IsExistPassword()
		{
			// This is the password-level request with a zero-length password and a zero-length
			// user ID. GetPasswordLevel builds the same layout: CR, password length, password
			// bytes, user ID length, user ID bytes.
			byte[] byIsExistPassword = { (byte)ASCII_ControlCode.CR, 0, 0 };
			byte[] bySendCmd = CreateSendCmd(byIsExistPassword);
			PasswordState pwState = PasswordState.None;
			int nReadSize;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
					throw exception;
				}
			}
			try
			{
				MemoryStream mstr;

				try
				{
					// A send or receive failure is relabelled RES_ERR_OTHER, the code used for
					// every failure in this method.
					mstr = parse(bySendCmd.Length, bySendCmd, IpcCmd.CheckPasswordRepSize, out nReadSize, Constants.CmdDefaltRepWait);
				}
				catch (MonitorDllException e)
				{
					e.uErrorCode = (ushort)ErrorCode.RES_ERR_OTHER;
					throw e;
				}

				if (mstr == null)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
					throw exception;
				}

				BinaryReader br_mst = new BinaryReader(mstr);

				ushort wSum = GetCheckSum(mstr, nReadSize - 4);
				int nCmdNo = br_mst.ReadByte();

				if (!CheckCmdNo((int)CmdNo.PasswordState, nCmdNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
					throw exception;
				}

				if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
					throw exception;
				}

				// The status block is skipped. The byte after it carries the password setting.
				br_mst.ReadBytes(IpcCmd.StatusDataSize);

				nCmdNo = br_mst.ReadByte();

				// If the low seven bits are zero, there is no password; otherwise bit 7 chooses
				// Level2, and its absence Level1. For example, 0x00 and 0x80 both give None, 0x81
				// gives Level2, and 0x01 gives Level1.
				if ((nCmdNo & 0x7f) == 0x00)
				{
					pwState = PasswordState.None;
				}
				else if ((nCmdNo & 0x80) == 0x80)
				{
					pwState = PasswordState.Level2;
				}
				else
				{
					pwState = PasswordState.Level1;
				}

				if (wSum != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.CR)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
					throw exception;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_OTHER);
						throw exception;
					}
				}
			}

			return pwState;
		}
		//============================
		/// <summary>
		/// 入力されたパスワードからレベルを返す
		/// </summary>
		/// <param name="strUserID">ユーザーID</param>
		/// <param name="strPassword">パスワード</param>
		/// <returns></returns>
		public PasswordLevel GetPasswordLevel(string strUserID, string strPassword)
		{
			bool CheckInstall = false;
			PasswordLevel pwLevel;

			// A null password is replaced by the literal four-character placeholder and switches
			// on the check branch at the end, which takes the level from the status block instead
			// of the reply's level byte.
			if (strPassword == null)
			{
				strPassword = "####";
				CheckInstall = true; // 本番機チェック
			}
			else if (strPassword == "")
			{
				// An empty password returns None without contacting the device or pausing any
				// thread.
				return PasswordLevel.None; // パスワード無し
			}

			if (strUserID == null)
			{
				strUserID = String.Empty;
			}

			// Both strings are encoded as ASCII, so any character outside ASCII is sent as a '?'
			// byte.
			byte[] _strUserID = Encoding.ASCII.GetBytes(strUserID);
			byte[] _strPassword = Encoding.ASCII.GetBytes(strPassword);

			// Layout: CR, password length, password, user ID length, user ID. For password "ab"
			// and user "u" the payload is CR, 2, 'a', 'b', 1, 'u', six bytes in all. Each length
			// is stored in a single byte.
			byte[] byGetPasswordLevel = new byte[3 + _strPassword.Length + _strUserID.Length];
			byte[] bySet = new byte[IpcCmd.StatusDataSize];

			byGetPasswordLevel[0] = (byte)ASCII_ControlCode.CR;
			byGetPasswordLevel[1] = (byte)_strPassword.Length;
			_strPassword.CopyTo(byGetPasswordLevel, 2);
			byGetPasswordLevel[2 + _strPassword.Length] = (byte)_strUserID.Length;
			_strUserID.CopyTo(byGetPasswordLevel, 3 + _strPassword.Length);

			byte[] bySendCmd = CreateSendCmd(byGetPasswordLevel);
			int nReadSize;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}
			}
			try
			{
				MemoryStream mstr;
				try
				{
					mstr = parse(bySendCmd.Length, bySendCmd, IpcCmd.CheckPasswordRepSize, out nReadSize, Constants.CmdDefaltRepWait);
				}
				catch (MonitorDllException e)
				{
					e.uErrorCode = (ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL;
					throw e;
				}

				if (mstr == null)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}

				BinaryReader br_mst = new BinaryReader(mstr);

				ushort wSum = GetCheckSum(mstr, nReadSize - 4);
				int nCmdNo = br_mst.ReadByte();

				if (!CheckCmdNo((int)CmdNo.PasswordState, nCmdNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}

				if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}

				// The status block is kept in bySet because the check branch reads its fourth
				// byte.
				bySet = br_mst.ReadBytes(IpcCmd.StatusDataSize);

				nCmdNo = br_mst.ReadByte();

				// Only the low seven bits are compared: 0, 1 and 2 map to None, Level1 and Level2,
				// and any other value raises RES_ERR_GET_PASSWORD_LEVEL. For example, 0x82 gives
				// Level2 because bit 7 is masked off.
				if ((nCmdNo & 0x7f) == 0x00)
				{
					pwLevel = PasswordLevel.None;
				}
				else if ((nCmdNo & 0x7f) == 0x01)
				{
					pwLevel = PasswordLevel.Level1;
				}
				else if ((nCmdNo & 0x7f) == 0x02)
				{
					pwLevel = PasswordLevel.Level2;
				}
				else
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}

				if (wSum != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.CR)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
					throw exception;
				}

				// The check branch overrides the level parsed above. Bit 1 of the fourth status
				// byte set gives Level2, and clear gives Level1, so this branch never returns
				// None.
				if (CheckInstall)
				{
					// 本番機チェック
					MemoryStream mstBuf = new MemoryStream(bySet);
					BinaryReader brBuf = new BinaryReader(mstBuf);
					brBuf.ReadInt16(); // 論理ID
					brBuf.ReadInt16(); // 編集ID
					brBuf.ReadByte();
					int nSysState = brBuf.ReadByte();

					//インストール用ユーザーIDは認めない
					if ((nSysState & 0x02) == 0x02)
					{
						pwLevel = PasswordLevel.Level2;
					}
					else
					{
						pwLevel = PasswordLevel.Level1;
					}
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_PASSWORD_LEVEL);
						throw exception;
					}
				}
			}

			return pwLevel;

		}
		//************************************************************
		/// <summary>
		/// IDとVersionを取得
		/// </summary>
		/// <param name="strID"></param>
		/// <param name="strVersion"></param>
		public void GetVersions(out string strID, out string strVersion)
		{
			strID = null;
			strVersion = null;

			// The request is the single FF control-code byte. After the status block the reply
			// holds a type byte, an int16 ID, an int16, eight version characters and five reserved
			// int16 values.
			byte[] byGetVersions = { (byte)ASCII_ControlCode.FF };
			byte[] bySendCmd = CreateSendCmd(byGetVersions);
			int nReadSize;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
					throw exception;
				}
			}
			try
			{
				MemoryStream mstr;
				try
				{
					mstr = parse(bySendCmd.Length, bySendCmd, IpcCmd.CheckAGPInfoRepSize, out nReadSize, Constants.CmdDefaltRepWait);
				}
				catch (MonitorDllException e)
				{
					e.uErrorCode = (ushort)ErrorCode.RES_ERR_GET_VERSIONS;
					throw e;
				}

				if (mstr == null)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
					throw exception;
				}

				BinaryReader br_mst = new BinaryReader(mstr);

				ushort wSum = GetCheckSum(mstr, nReadSize - 4);
				int nCmdNo = br_mst.ReadByte();

				if (!CheckCmdNo((int)CmdNo.Versions, nCmdNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
					throw exception;
				}

				if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
					throw exception;
				}

				br_mst.ReadBytes(IpcCmd.StatusDataSize);

				br_mst.ReadByte();		// 格納データ型

				// CPU ID
				nCmdNo = br_mst.ReadInt16();
				// The ID is formatted as four upper-case hex digits; for example, 0x1A2B becomes
				// "1A2B".
				strID = nCmdNo.ToString("X4");

				// CPU バージョン
				nCmdNo = br_mst.ReadInt16();
				// ReadChars uses the reader's default UTF-8 decoding, so eight ASCII bytes give
				// eight characters. The loop joins them without trimming, so any padding or NUL
				// characters stay in strVersion.
				char[] temp = br_mst.ReadChars(8);
				strVersion = "";

				for (int i = 0; i < 8; i++)
				{
					strVersion = strVersion + temp[i].ToString();
				}

				// 予約領域
				nCmdNo = br_mst.ReadInt16();
				// These five reads only move the stream past the reserved area, so the checksum
				// read that follows lines up.
				nCmdNo = br_mst.ReadInt16();
				nCmdNo = br_mst.ReadInt16();
				nCmdNo = br_mst.ReadInt16();
				nCmdNo = br_mst.ReadInt16();


				if (wSum != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.CR)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
					throw exception;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VERSIONS);
						throw exception;
					}
				}
			}
		}
		//=============================
		/// <summary>
		/// RUNシステムプロジェクト取得
		/// </summary>
		/// <param name="screenInfoArray"></param>
		/// <param name="byPrjDataArray"></param>
		public void GetRUNFile(ScreenStruct[] screenInfoArray, out byte[][] byPrjDataArray)
		{
			byPrjDataArray = null;
			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_RUNFILE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_RUNFILE);
					throw exception;
				}
			}

			try
			{
				int nAllSize = 0;
				// The result has one slot per screen number across all entries, in entry order.
				// For entries 1..3 and 5..5 there are 3 + 1 = 4 slots: slots 0 to 2 for the first
				// entry and slot 3 for the second.
				for (int i = 0; i < screenInfoArray.Length; i++)
				{
					nAllSize = nAllSize + (screenInfoArray[i].usScreenEndNo - (screenInfoArray[i].usScreenStartNo) + 1);
				}
				byPrjDataArray = new byte[nAllSize][];
				byte[] byLogicData = null;
				long lPos;
				ushort usSize;
				uint ulTimeStamp;
				ushort usAttribute, usNo;
				int nCntRead = 0;

				for (int i = 0; i < screenInfoArray.Length; i++)
				{
					try
					{
						// Attributes whose upper twelve bits are 0x0B00 or 0x0100 are fetched by
						// file path as one blob and stored whole in the entry's first slot.
						// GetLogicData requires such entries to have equal start and end numbers.
						if ((screenInfoArray[i].usAttribute & 0xFFF0) == 0x0B00 ||
							(screenInfoArray[i].usAttribute & 0xFFF0) == 0x0100)
						{
							byPrjDataArray[nCntRead] = GetLogicData(screenInfoArray[i].usAttribute, screenInfoArray[i].usScreenStartNo, screenInfoArray[i].usScreenEndNo);
						}
						else
						{
							// Other attributes return a stream of records covering the range. Each
							// record goes into the slot for its own number, so numbers the device
							// does not return leave null slots.
							byLogicData = GetLogicData(screenInfoArray[i].usAttribute, screenInfoArray[i].usScreenStartNo, screenInfoArray[i].usScreenEndNo);
							if (byLogicData == null) byLogicData = new byte[0];	// 該当なしでも格納位置は進める
							MemoryStream mst = new MemoryStream(byLogicData);
							BinaryReader br = new BinaryReader(mst);
							while (br.BaseStream.Position < br.BaseStream.Length)
							{
								// The record header as read here: two bytes skipped, usSize, a
								// 32-bit field, the attribute and the number, twelve bytes in all
								// from lPos.
								lPos = br.BaseStream.Position;
								br.BaseStream.Position = lPos + sizeof(ushort);
								usSize = br.ReadUInt16();
								ulTimeStamp = br.ReadUInt32();
								usAttribute = br.ReadUInt16();
								usNo = br.ReadUInt16();

								// A record is kept only when its attribute, with the low four bits
								// cleared, equals the entry's attribute and its number lies in the
								// entry's range. With start number 10, a record numbered 12 goes
								// to slot nCntRead + 2.
								if ((usAttribute & 0xFFF0) == screenInfoArray[i].usAttribute &&
									usNo >= screenInfoArray[i].usScreenStartNo && usNo <= screenInfoArray[i].usScreenEndNo)
								{
									br.BaseStream.Position = lPos;
									// The position is reset to the record start, so the stored
									// bytes include the header. The length taken is usSize plus
									// the 32-bit field plus eight bytes.
									byPrjDataArray[usNo - screenInfoArray[i].usScreenStartNo + nCntRead] = br.ReadBytes(usSize + (int)ulTimeStamp + sizeof(ushort) + sizeof(uint) + sizeof(ushort));
								}
								else
								{
									// A non-matching record is skipped by usSize plus the 32-bit
									// field, counted from the end of its twelve-byte header.
									br.BaseStream.Position = br.BaseStream.Position + usSize + ulTimeStamp;
								}
							}
						}
						// nCntRead advances by the entry's full range even when records are
						// missing, which keeps each entry's slots at fixed positions.
						nCntRead = nCntRead + screenInfoArray[i].usScreenEndNo - (screenInfoArray[i].usScreenStartNo) + 1; //その都度読んでゆくので
					}
					catch (MonitorDllException)
					{
						// Only MonitorDllException is converted to RES_ERR_GET_RUNFILE. Other
						// exceptions raised while reading the records pass through unchanged.
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_RUNFILE);
						throw exception;
					}
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_RUNFILE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_RUNFILE);
						throw exception;
					}
				}
			}

		}
		//============================
		/// <summary>
		/// public StructGetLogicFile 呼び出し用
		/// </summary>
		/// <param name="usGetAttribute"></param>
		/// <param name="usGetStartNo"></param>
		/// <param name="usGetEndNo"></param>
		/// <returns></returns>
		private byte[] GetLogicData(ushort usGetAttribute, ushort usGetStartNo, ushort usGetEndNo)
		{
			// Blocks are requested one at a time, starting at block 1. nRetry counts failed
			// requests over the whole transfer and is never reset after a success.
			byte byGetBlockNum = 1;
			byte byBlockNum, byAllBlockNum;
			int nGetDataSize, nAllDataSize;
			byte[] byGetData = null;
			byte[] byLogicData;
			int nCnt = 0;
			int nRetry = 0;

			// The exact attributes 0x0B00 and 0x0100 name files by number. The number maps to a
			// fixed path in Constants, and an unknown number raises RES_ERR_ILLEGAL_DATA_AGP
			// before anything is sent.
			if (usGetAttribute == 0x0B00 ||
				usGetAttribute == 0x0100)
			{
				//ファイル名で取得
				string smFilePass = null;

				// A file request names one file, so the range must be a single number.
				if (usGetStartNo != usGetEndNo)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
					throw exception;
				}

				//パス名取得
				if (usGetAttribute == 0x0B00)
				{
					switch ((LogicFileNum)usGetStartNo)
					{
						case LogicFileNum.LGSysDat:		//システムファイル
							smFilePass = Constants.LGSysFilePass;
							break;
						case LogicFileNum.LGProgDat:	//プログラムファイル
							smFilePass = Constants.LGProgFilePass;
							break;
						case LogicFileNum.LGRefInfDat:	//参照情報ファイル
							smFilePass = Constants.LGRefInfFilePass;
							break;
						case LogicFileNum.LGVDataDat:	//定数ファイル
							smFilePass = Constants.LGVDataFilePass;
							break;
						case LogicFileNum.LGIOInfDat:		//IO情報ファイル
							smFilePass = Constants.LGIOInfFilePass;
							break;
						case LogicFileNum.LGIOCfgDat:	//IO構成情報ファイル
							smFilePass = Constants.LGIOCfgFilePass;
							break;
						case LogicFileNum.LGVarDBDat:	//可変データベースファイル
							smFilePass = Constants.LGVarDBFilePass;
							break;
						default:
							exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
							throw exception;
					}

				}
				else if (usGetAttribute == 0x0100)
				{
					switch ((SystemFileNum)usGetStartNo)
					{
						case SystemFileNum.SystemCfg:	//システムファイル
							smFilePass = Constants.SystemCfgFilePass;
							break;
						case SystemFileNum.ComsysCfg:	//システムファイル
							smFilePass = Constants.ComsysCfgFilePass;
							break;
						case SystemFileNum.DriverExt0:	//システムファイル
							smFilePass = Constants.DriverExt0FilePass;
							break;
						case SystemFileNum.DriverExt1:	//システムファイル
							smFilePass = Constants.DriverExt1FilePass;
							break;
						case SystemFileNum.DriverExt2:	//システムファイル
							smFilePass = Constants.DriverExt2FilePass;
							break;
						case SystemFileNum.DriverExt3:	//システムファイル
							smFilePass = Constants.DriverExt3FilePass;
							break;
						default:
							exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
							throw exception;
					}
				}

				while (true)
				{
					// With gnMonitorRetry 2, the third failed request makes nRetry 3 and the next
					// pass throws. Successful blocks in between do not restore the budget.
					if (nRetry > gnMonitorRetry)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
						throw exception;
					}
					if (!ReceiveLogicDataFilePass(smFilePass, byGetBlockNum, out byBlockNum,
						out byAllBlockNum, out nGetDataSize, out nAllDataSize, out byLogicData))
					{
						nRetry++;
						continue;
					}
					// A total size of 0 ends the transfer with byGetData still null.
					// ReceiveLogicDataFilePass reports a FileOpen result this way, and GetRUNFile
					// then stores the null, or treats it as an empty array for ranged reads.
					if (nAllDataSize == 0) break;

					// A reply for a different block number counts as a failure, and the same block
					// is requested again.
					if (byGetBlockNum != byBlockNum)
					{
						nRetry++;
						continue;
					}

					// The buffer is sized from the first block's announced total, and each block
					// is copied at the running offset. For a total of 100 sent as 60 and 40 bytes,
					// block 1 fills 0..59, block 2 fills 60..99, and the loop ends when the block
					// number equals the block count.
					if (nCnt == 0) byGetData = new byte[nAllDataSize];
					// A block that would run past the announced total is rejected with an
					// exception rather than retried.
					if (byGetData.Length >= (nCnt + nGetDataSize))
					{
						byLogicData.CopyTo(byGetData, nCnt);
					}
					else
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
						throw exception;
					}

					if (byBlockNum == byAllBlockNum) break;
					byGetBlockNum++;
					nCnt = nCnt + nGetDataSize;

				}
			}
			else
			{
				//属性と先頭NOで取得
				while (true)
				{
					// The attribute branch follows the same block, retry and assembly rules; only
					// the request differs.
					if (nRetry > gnMonitorRetry)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
						throw exception;
					}
					if (!ReceiveLogicDataAttribute(usGetAttribute, usGetStartNo, usGetEndNo, byGetBlockNum,
						out byBlockNum, out byAllBlockNum, out nGetDataSize, out nAllDataSize, out byLogicData))
					{
						nRetry++;
						continue;
					}
					if (nAllDataSize == 0) break;
					if (byGetBlockNum != byBlockNum)
					{
						nRetry++;
						continue;
					}

					if (nCnt == 0) byGetData = new byte[nAllDataSize];
					if (byGetData.Length >= (nCnt + nGetDataSize))
					{
						byLogicData.CopyTo(byGetData, nCnt);
					}
					else
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
						throw exception;
					}

					if (byBlockNum == byAllBlockNum) break;
					byGetBlockNum++;
					nCnt = nCnt + nGetDataSize;
				}
			}
			return byGetData;
		}
		//============================
		/// <summary>
		/// ファイルパスで取得
		/// </summary>
		/// <param name="strFilePass"></param>
		/// <param name="byGetBlockNum"></param>
		/// <param name="byBlockNum"></param>
		/// <param name="byAllBlockNum"></param>
		/// <param name="nDataSize"></param>
		/// <param name="nAllDataSize"></param>
		/// <param name="byLogicData"></param>
		/// <returns></returns>
		///<remarks>
		///※nAllDataSizeに0が来た時の処理で分けた為
		///</remarks>
		private bool ReceiveLogicDataFilePass(string strFilePass, byte byGetBlockNum,
			out byte byBlockNum, out byte byAllBlockNum, out int nDataSize,
			out int nAllDataSize, out byte[] byLogicData)
		{
			// This method returns false rather than throwing, so GetLogicData can count the
			// attempt and retry. The outputs are reset first, so a false return leaves them at
			// zero and null.
			byBlockNum = 0;
			byAllBlockNum = 0;
			nDataSize = 0;
			nAllDataSize = 0;
			byLogicData = null;

			// The payload is 130 bytes: SO at index 0, the ASCII path from index 1 (the rest
			// zero-filled), and the block number at index 129.
			byte[] byGetLogicDataFilePass = new byte[128 + 2];
			ASCIIEncoding Encode = new ASCIIEncoding();

			byGetLogicDataFilePass[0] = (byte)ASCII_ControlCode.SO;
			Encode.GetBytes(strFilePass).CopyTo(byGetLogicDataFilePass, 1);
			byGetLogicDataFilePass[128 + 1] = byGetBlockNum;

			byte[] bySendCmd = CreateSendCmd(byGetLogicDataFilePass);
			int nReceiveCmdSize;
			int nBufLength;
			int nTimeOut;

			// LAN and USB use different reply buffer sizes and wait values for parse. The same
			// buffer size also bounds the announced total below.
			if (gbLANTrans)
			{
				nBufLength = 70656;
				nTimeOut = 1;
			}
			else
			{
				nBufLength = Constants.UsbTransMax;
				nTimeOut = 300;
			}

			MemoryStream mst;
			try
			{
				mst = parse(bySendCmd.Length, bySendCmd, nBufLength, out nReceiveCmdSize, nTimeOut);
			}
			catch (MonitorDllException)
			{
				return false;
			}

			if (mst == null)
			{
				return false;
			}

			BinaryReader br_mst = new BinaryReader(mst);

			int nCmdPos;
			// When the reply fills exactly UsbTransMax bytes, the checksum covers five bytes fewer
			// than the reply length instead of four.
			if (nReceiveCmdSize == Constants.UsbTransMax)
			{
				nCmdPos = 5;
			}
			else
			{
				nCmdPos = 4;
			}
			ushort wSumCalc;
			wSumCalc = GetCheckSum(mst, nReceiveCmdSize - nCmdPos);
			int nCmdNo;

			nCmdNo = br_mst.ReadByte();
			if (!CheckCmdNo((int)CmdNo.LogicDataFilePass, nCmdNo))
			{
				return false;
			}
			byte byRes = br_mst.ReadByte();

			// A FileOpen result is reported as success with a total of 0, so GetLogicData stops
			// and returns null for that file instead of retrying.
			if (byRes == (byte)CServerErrNo.FileOpen)
			{
				byBlockNum = 1;
				byAllBlockNum = 1;
				nDataSize = 0;
				nAllDataSize = 0;
				byLogicData = null;
				return true;
			}

			if (byRes != (byte)ErrorCode.RES_NORMAL)
			{
				return false;
			}

			br_mst.ReadBytes(IpcCmd.StatusDataSize);

			// Block fields in order: block count (byte), total size (int32), this block's number
			// (byte), this block's size (int32).
			byAllBlockNum = br_mst.ReadByte();
			nAllDataSize = br_mst.ReadInt32();

			byBlockNum = br_mst.ReadByte();
			nDataSize = br_mst.ReadInt32();

			// The total may not be negative or exceed the block count times the buffer size. For
			// example, 2 blocks over LAN allow at most 2 * 70656 = 141312 bytes.
			if (nAllDataSize < 0 || nAllDataSize > (long)byAllBlockNum * nBufLength)
			{
				return false;
			}
			// The block size must fit in the bytes left in the stream, so ReadBytes returns the
			// full block before the checksum and CR LF are read.
			if (nDataSize < 0 || nDataSize > mst.Length - mst.Position)
			{
				return false;
			}

			byLogicData = new byte[nDataSize];
			byLogicData = br_mst.ReadBytes(nDataSize);

			if (wSumCalc != br_mst.ReadUInt16())
			{
				return false;
			}

			if (br_mst.ReadByte() != MonitorConst.CR)
			{
				return false;
			}

			if (br_mst.ReadByte() != MonitorConst.LF)
			{
				return false;
			}

			return true;
		}
		//============================
		/// <summary>
		/// アトリビュートで取得
		/// </summary>
		/// <param name="usAttribute"></param>
		/// <param name="usStartNo"></param>
		/// <param name="usEndNo"></param>
		/// <param name="byGetBlockNum"></param>
		/// <param name="byBlockNum"></param>
		/// <param name="byAllBlockNum"></param>
		/// <param name="nDataSize"></param>
		/// <param name="nAllDataSize"></param>
		/// <param name="byLogicData"></param>
		/// <returns></returns>
		private bool ReceiveLogicDataAttribute(ushort usAttribute, ushort usStartNo, ushort usEndNo, byte byGetBlockNum,
						out byte byBlockNum, out byte byAllBlockNum,
						out int nDataSize, out int nAllDataSize, out byte[] byLogicData)
		{

			//GETパラメータ設定
			byBlockNum = 0;
			byAllBlockNum = 0;
			nDataSize = 0;
			nAllDataSize = 0;
			byLogicData = null;  //out 値

			byte[] bySendCmd;
			// The payload is 8 bytes: the command number; the attribute, first number and last
			// number as 16-bit values in BitConverter byte order; then the block number. For
			// attribute 0x0200, range 1..5 and block 1 on a little-endian machine the bytes are
			// cmd, 00 02, 01 00, 05 00, 01.
			byte[] byGetLogicDataAttribute = new byte[3 * 2 + sizeof(byte) + sizeof(byte)];

			//取得ブロックNOデータ
			int iStar = 0;
			byGetLogicDataAttribute[iStar] = (byte)CmdNo.LogicDataAttribute;
			// Marshal.SizeOf of a byte is 1, so each single-byte field moves iStar on by one.
			iStar = iStar + Marshal.SizeOf((byte)CmdNo.LogicDataAttribute);
			//アトリビュート
			byte[] bAttribute = new byte[sizeof(ushort)];
			bAttribute = BitConverter.GetBytes(usAttribute);
			Array.Copy(bAttribute, 0, byGetLogicDataAttribute, iStar, bAttribute.Length);
			iStar = iStar + bAttribute.Length;
			//先頭ID
			byte[] bStart = new byte[sizeof(ushort)];
			bStart = BitConverter.GetBytes(usStartNo);
			Array.Copy(bStart, 0, byGetLogicDataAttribute, iStar, bStart.Length);
			iStar = iStar + bStart.Length;
			//最大ID
			byte[] bEnd = new byte[sizeof(ushort)];
			bEnd = BitConverter.GetBytes(usEndNo);
			Array.Copy(bEnd, 0, byGetLogicDataAttribute, iStar, bEnd.Length);
			iStar = iStar + bEnd.Length;
			//ブロックNO
			byGetLogicDataAttribute[iStar] = byGetBlockNum;

			bySendCmd = CreateSendCmd(byGetLogicDataAttribute);

			int nReceiveCmdSize;
			int nBufLength;
			int nTimeOut;

			if (gbLANTrans)
			{
				// The buffer, wait and checksum-length rules are the same as for the file-path
				// request, apart from the LAN buffer size.
				nBufLength = 69656;
				nTimeOut = 1;
			}
			else
			{
				nBufLength = Constants.UsbTransMax;
				nTimeOut = 300;
			}

			MemoryStream mst;
			try
			{
				mst = parse(bySendCmd.Length, bySendCmd, nBufLength, out nReceiveCmdSize, nTimeOut);
			}
			catch (MonitorDllException)
			{
				return false;
			}

			if (mst == null)
			{
				return false;
			}

			BinaryReader br_mst = new BinaryReader(mst);

			int nCmdPos;
			if (nReceiveCmdSize == Constants.UsbTransMax)
			{
				nCmdPos = 5;
			}
			else
			{
				nCmdPos = 4;
			}
			ushort wSumCalc;

			wSumCalc = GetCheckSum(mst, nReceiveCmdSize - nCmdPos);
			int nCmdNo;

			nCmdNo = br_mst.ReadByte();
			if (!CheckCmdNo((int)CmdNo.LogicDataAttribute, nCmdNo))
			{
				return false;
			}

			// Unlike the file-path form, no result code counts as an empty success here; any
			// result other than RES_NORMAL returns false.
			if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
			{
				return false;
			}

			br_mst.ReadBytes(IpcCmd.StatusDataSize);

			byAllBlockNum = br_mst.ReadByte();
			nAllDataSize = br_mst.ReadInt32();

			byBlockNum = br_mst.ReadByte();
			nDataSize = br_mst.ReadInt32();

			if (nAllDataSize < 0 || nAllDataSize > (long)byAllBlockNum * nBufLength)
			{
				return false;
			}
			if (nDataSize < 0 || nDataSize > mst.Length - mst.Position)
			{
				return false;
			}

			byLogicData = new byte[nDataSize];
			byLogicData = br_mst.ReadBytes(nDataSize);

			if (wSumCalc != br_mst.ReadUInt16())
			{
				return false;
			}

			if (br_mst.ReadByte() != MonitorConst.CR)
			{
				return false;
			}

			if (br_mst.ReadByte() != MonitorConst.LF)
			{
				return false;
			}

			return true;
		}
		//****************************************
		/// <summary>
		/// 監視スレッド起動
		/// </summary>
		/// <returns>CurrentTableクラスのインタフェースを返す</returns>
		public ICurrentTable StartMonitor()
		{
			// Each call creates a new CurrentTable that replaces the previous snapshot. It is
			// returned only after the variable table has been loaded into it.
			gCurrentTable = new CurrentTable(this);

			byte byGetBlockNum;
			// The variable table is assembled in a fixed 69632-byte buffer, the exact length
			// SetVarTable requires.
			byte[] byGetTable = new byte[69632];
			byte byBlockNum, byAllBlockNum;
			int nDataSize;
			byte[] byStatus = new byte[IpcCmd.StatusDataSize];
			byte[] byGetLogicData;

			// Only the keep-alive thread is paused here; the monitoring thread is left as it is.
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VAR_TABLE);
					throw exception;
				}
			}

			try
			{
				//変数テーブル受信
				byGetBlockNum = 1;
				int nCnt = 0;
				while (true)
				{
					// A failed or mismatched block aborts with RES_ERR_GET_VAR_TABLE, with no
					// retry, unlike GetLogicData. The wait passed down to parse is 30.
					if (!ReceiveVarTable(byGetBlockNum, out byBlockNum, out byAllBlockNum, out nDataSize,
									out byStatus, out byGetLogicData, 30))
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VAR_TABLE);
						throw exception;
					}

					if (byGetBlockNum != byBlockNum)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VAR_TABLE);
						throw exception;
					}

					// Blocks are appended at the running offset, and a block that would pass the
					// end of the 69632-byte buffer is rejected. The status from the last block
					// received is the one passed to SetVarTable.
					if (byGetTable.Length >= (nCnt + nDataSize))
					{
						byGetLogicData.CopyTo(byGetTable, nCnt);
					}
					else
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VAR_TABLE);
						throw exception;
					}
					if (byBlockNum == byAllBlockNum) break;
					byGetBlockNum++;
					nCnt = nCnt + nDataSize;
				}

				//カレントテーブルに値を設定する
				SetVarTable(ref gCurrentTable, byGetTable, byStatus);
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VAR_TABLE);
						throw exception;
					}
				}
			}

			// The flag tells EndMonitor that a table exists to release.
			gbCurrentTable = true;

			return gCurrentTable;

		}
		//============================
		/// <summary>
		/// 変数テーブル取得
		/// </summary>
		/// <param name="byGetBlockNum"></param>
		/// <param name="byBlockNum"></param>
		/// <param name="byAllBlockNum"></param>
		/// <param name="nDataSize"></param>
		/// <param name="byStatus"></param>
		/// <param name="byLogicData"></param>
		/// <param name="nWait"></param>
		/// <returns></returns>
		public bool ReceiveVarTable(byte byGetBlockNum, out byte byBlockNum, out byte byAllBlockNum, out int nDataSize, out byte[] byStatus, out byte[] byLogicData, int nWait)
		{
			//GETパラメータ設定
			byBlockNum = 0;
			byAllBlockNum = 0;
			nDataSize = 0;
			byStatus = null;
			byLogicData = null;  //out 値

			byte[] bySendCmd;
			byte[] byGetVarTableCmd = new byte[2];

			// The request is STX followed by the block number. After the result byte the reply
			// holds the status block (returned to the caller), the block count, the block number,
			// an int32 size and the data.
			byGetVarTableCmd[0] = (byte)ASCII_ControlCode.STX;
			byGetVarTableCmd[1] = byGetBlockNum;

			bySendCmd = CreateSendCmd(byGetVarTableCmd);

			int nReceiveCmdSize;
			int nBufLength;

			// Over LAN the reply buffer is 69652 bytes; over USB it is UsbTransMax, which also
			// changes the checksum length below.
			if (gbLANTrans)
				nBufLength = 69652;
			else
				nBufLength = Constants.UsbTransMax;

			MemoryStream mst;
			try
			{
				mst = parse(bySendCmd.Length, bySendCmd, nBufLength, out nReceiveCmdSize, nWait);
			}
			catch (MonitorDllException)
			{
				return false;
			}

			if (mst == null)
			{
				return false;
			}

			BinaryReader br_mst = new BinaryReader(mst);

			int nCmdPos;
			if (nReceiveCmdSize == Constants.UsbTransMax)
			{
				nCmdPos = 5;
			}
			else
			{
				nCmdPos = 4;
			}
			ushort wSumCalc;

			wSumCalc = GetCheckSum(mst, nReceiveCmdSize - nCmdPos);
			int nCmdNo;

			nCmdNo = br_mst.ReadByte();
			if (!CheckCmdNo((int)CmdNo.VarTable, nCmdNo))
			{
				return false;
			}

			if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
			{
				return false;
			}

			byStatus = br_mst.ReadBytes(IpcCmd.StatusDataSize);

			byAllBlockNum = br_mst.ReadByte();
			byBlockNum = br_mst.ReadByte();
			nDataSize = br_mst.ReadInt32();

			// The announced size must fit in the bytes left in the stream, or the block is refused
			// with false.
			if (nDataSize < 0 || nDataSize > mst.Length - mst.Position)
			{
				return false;
			}

			byLogicData = new byte[nDataSize];
			byLogicData = br_mst.ReadBytes(nDataSize);

			if (wSumCalc != br_mst.ReadUInt16())
			{
				return false;
			}

			if (br_mst.ReadByte() != MonitorConst.CR)
			{
				return false;
			}

			if (br_mst.ReadByte() != MonitorConst.LF)
			{
				return false;
			}

			return true;

		}
		//============================
		/// <summary>
		/// 変数テーブル設定
		/// </summary>
		/// <param name="varTable"></param>
		/// <param name="byGetTable"></param>
		/// <param name="byGetStatus"></param>
		public void SetVarTable(ref CurrentTable varTable, byte[] byGetTable, byte[] byGetStatus)
		{

			// The table must be exactly 69632 bytes and the status exactly StatusDataSize bytes.
			// Both are checked before anything in varTable is changed.
			if (byGetTable.Length != 69632 || byGetStatus.Length != IpcCmd.StatusDataSize)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_GET_VAR_TABLE);
				throw exception;
			}

			byte[] byCurrent = new byte[Constants.CurrentVarTableSize];
			// The first CurrentVarTableSize bytes are current values, and the remaining 69632
			// minus CurrentVarTableSize bytes are force values.
			Array.Copy(byGetTable, 0, byCurrent, 0, byCurrent.Length);
			byte[] byForce = new byte[byGetTable.Length - byCurrent.Length];
			Array.Copy(byGetTable, byCurrent.Length, byForce, 0, byForce.Length);

			varTable.SetCurrentValue(byCurrent);
			varTable.SetForceValue(byForce);

			//ステータスデータ設定
			MemoryStream mstrTmp = new MemoryStream(byGetStatus);
			BinaryReader brStatus = new BinaryReader(mstrTmp);

			// Status layout: logic ID, edit count, state byte, one skipped byte, force count.
			varTable.nLogicID = brStatus.ReadInt16();
			varTable.nEditCount = brStatus.ReadInt16();

			int nSysState;
			// State byte bits: 0x02 force in use, 0x04 manual IO, 0x08 and 0x10 error state, 0x20
			// fault-run switch, 0x40 and 0x80 control state.
			nSysState = brStatus.ReadByte();

			if ((nSysState & 0x02) == 0x02) // 強制使用中?
			{
				varTable.bForceState = true;
			}
			else
			{
				varTable.bForceState = false;
			}
			if ((nSysState & 0x04) == 0x04) // IO手動使用中
			{
				varTable.bIOState = true;
			}
			else
			{
				varTable.bIOState = false;
			}

			// With 0x08 set the state is an error whether or not 0x10 is also set; 0x10 alone is a
			// warning, and neither bit means Run. For example, 0x18 and 0x08 give Erro, and 0x10
			// gives Warning.
			if ((nSysState & (0x08 | 0x10)) == 0x08 || (nSysState & (0x08 | 0x10)) == (0x08 | 0x10)) // 異常
			{
				varTable.ctrlErroState = CtrlErrState.Erro;
			}
			else if ((nSysState & (0x08 | 0x10)) == 0x10) // 警告
			{
				varTable.ctrlErroState = CtrlErrState.Warning;
			}
			else
			{
				varTable.ctrlErroState = CtrlErrState.Run;
			}

			if ((nSysState & 0x20) == 0x20) // ラダー強制使用中
			{
				varTable.bFaultRunSwitch = true;
			}
			else
			{
				varTable.bFaultRunSwitch = false;
			}

			// Both 0x40 and 0x80 set gives Run, 0x80 alone StepRun, 0x40 alone Stop. Neither bit
			// raises RES_ERR_ILLEGAL_DATA_AGP after the earlier fields have already been written.
			// For example, 0xC2 means force on, IO off, no error and Run.
			if ((nSysState & (0x40 | 0x80)) == (0x40 | 0x80)) // Run
			{
				varTable.ctrlState = CtrlState.Run;
			}
			else if ((nSysState & (0x40 | 0x80)) == 0x80) // Step Run
			{
				varTable.ctrlState = CtrlState.StepRun;
			}
			else if ((nSysState & (0x40 | 0x80)) == 0x40) // Stop
			{
				varTable.ctrlState = CtrlState.Stop;
			}
			else
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ILLEGAL_DATA_AGP);
				throw exception;
			}

			brStatus.ReadByte(); //size
			varTable.nForceCount = brStatus.ReadInt16();

		}
		//=============================
		/// <summary>
		/// monitorThreadインスタンスの生成
		/// </summary>
		public void CreateMonitorThread()
		{
			// The monitoring thread is given the cycle, the retry count and the callback stored by
			// CreateCtrlServer.
			monitoringThread = new MonitoringThread(this, gnMonitorCycle, gnMonitorRetry, errorCallback);

			gbThreadCreate = true;
			// Once the monitoring thread exists, the keep-alive thread is stopped and dropped and
			// its flag cleared, so afterwards only the monitoring thread is paused and resumed.
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				monitoringKeepAliveThread.Stop(true); //スレッドを止める
				monitoringKeepAliveThread = null;
				gbKeepAliveThreadCreate = false;
			}

		}
		//============================
		/// <summary>
		/// 終了処理
		/// </summary>
		/// <param name="reset"></param>
		public void EndMonitor(ResetMonitor reset)
		{
			/* スレッドの停止 */
			if (gbStartOnlineEdit == true)
			{
				// An online edit that is still open is cancelled first. CancelOnlineEdit clears
				// the flag itself on success, and a failure is ignored so shutdown carries on.
				try
				{
					CancelOnlineEdit();
					gbStartOnlineEdit = false;
				}
				catch (MonitorDllException) { }
			}
			// Stop(true) is called before the reference is dropped, and the flag is cleared so
			// later operations no longer try to pause this thread.
			if (gbThreadCreate && monitoringThread != null)
			{
				monitoringThread.Stop(true);
				monitoringThread = null;
				gbThreadCreate = false;
			}

			/* CurrentTableの終了処理 */
			if (gbCurrentTable)
			{
				// After this, StartOnlineEdit, WriteLogicData and CheckWriteCompleted would meet a
				// null table until StartMonitor runs again.
				gCurrentTable = null;
			}

			/* ContrpServerコマンド送信 */
			if (reset == ResetMonitor.NotReset)
			{
				//常時監視スレッドの停止
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					// Only a NotReset shutdown stops the keep-alive thread and closes the control
					// server and the link.
					monitoringKeepAliveThread.Stop(true); //スレッドを止める
					monitoringKeepAliveThread = null;
					gbKeepAliveThreadCreate = false;
				}

				/* close control server */
				if (gbCtrlServer)
				{
					// Closing the control server sends SOH framed by CreateSendCmd. The reply is
					// expected to echo CmdNo.ControlServerOpen.
					byte[] byCloseCtrlServer = { (byte)ASCII_ControlCode.SOH }; //制御サーバ終了のコード(SOH = 0x01)
					byte[] bySendCmd = CreateSendCmd(byCloseCtrlServer);

					int nReadSize;
					MemoryStream mstr;
					try
					{

						mstr = parse(bySendCmd.Length, bySendCmd, IpcCmd.DeleteCServerRepSize, out nReadSize, Constants.CmdDefaltRepWait);
					}
					catch (MonitorDllException)
					{
						// Every failure on the close path disconnects and returns at once, which
						// skips the reset of gbCtrlServer at the end.
						if (ipc != null)
						{
							ipc.disconnect();
						}
						return;
					}

					if (mstr != null)
					{
						BinaryReader br_mst = new BinaryReader(mstr);

						ushort wRecvSum = GetCheckSum(mstr, nReadSize - 4);
						int nCmdNo = br_mst.ReadByte();

						if (!CheckCmdNo((int)CmdNo.ControlServerOpen, nCmdNo))
						{
							if (ipc != null)
							{
								ipc.disconnect();
							}
							return;
						}

						if ((ErrorCode)br_mst.ReadByte() != ErrorCode.RES_NORMAL)
						{
							if (ipc != null)
							{
								ipc.disconnect();
							}
							return;
						}

						br_mst.ReadBytes(IpcCmd.StatusDataSize);

						if (wRecvSum != br_mst.ReadUInt16())
						{
							if (ipc != null)
							{
								ipc.disconnect();
							}
							return;
						}

						if (br_mst.ReadByte() != MonitorConst.CR)
						{
							if (ipc != null)
							{
								ipc.disconnect();
							}
							return;
						}

						if (br_mst.ReadByte() != MonitorConst.LF)
						{
							if (ipc != null)
							{
								ipc.disconnect();
							}
							return;
						}
					}
					else
					{
						if (ipc != null)
						{
							ipc.disconnect();
						}
						return;
					}
				}

				// On success the link is closed and the flag cleared. With any other reset value,
				// the keep-alive thread, the control server and the link are all left open.
				if (ipc != null)
				{
					ipc.disconnect();
				}

				gbCtrlServer = false;
			}

		}
		//===========================================
		#region (オンラインアクセスメソッド)
		/// <summary>
		/// カレント値の変更
		/// </summary>
		///<param name="byAccessTicket">アクセスチケット情報</param>
		///<param name="byDevcode">デバイスコード(ラベル識別)</param>
		///<param name="nDevNum">デバイス点数</param>
		///<param name="WriteDataArray">格納データ配列</param>
		public void ChangeCurrentValue(byte[] byAccessTicket, byte byDevcode, int nDevNum, object[] WriteDataArray)
		{
			byte byDataSize;
			byte[] byData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}

			try
			{
				// ConvertCurrentData turns the boxed values into the layout chosen by the device
				// code, and SendCurrentValue frames and sends them. A false return, from a count
				// mismatch or an unknown code, raises RES_ERR_CHANGE_CURRENT_VALUE.
				if (!ConvertCurrentData(byDevcode, nDevNum, WriteDataArray, out byDataSize, out byData))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}

				try
				{
					// Exceptions from SendCurrentValue are rethrown unchanged: reply errors carry
					// RES_ERR_CHANGE_CURRENT_VALUE, while link errors keep the RES_ERR_CONNECT_AGP
					// set by parse.
					SendCurrentValue(byAccessTicket, byDataSize, nDevNum, byData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
			}
		}
		//=============================
		/// <summary>
		/// カレント値の変更:配列指定変更
		/// </summary>
		///<param name="byAccessTicket">アクセスチケット情報</param>
		///<param name="byDevcode">デバイスコード(ラベル識別)</param>
		///<param name="nStartArrayNo">配列指定:スタート側</param>
		///<param name="nEndArrayNo">配列指定:エンド側</param>
		///<param name="WriteDataArray">格納データ配列</param>
		public void ChangeCurrentValueArray(byte[] byAccessTicket, byte byDevcode, int nStartArrayNo, int nEndArrayNo, object[] WriteDataArray)
		{
			int nDevNum;
			byte byDataSize;
			byte[] byData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}

			try
			{
				// nDevNum counts both ends, so elements 3..7 give 5 values, and WriteDataArray
				// must hold exactly that many.
				nDevNum = nEndArrayNo - nStartArrayNo + 1;
				// The ticket is cloned and moved to the start element, so the caller's ticket
				// array is not modified.
				if (!ConvertAccessTicketArray(ref byAccessTicket, byDevcode, nStartArrayNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}

				if (!ConvertCurrentData(byDevcode, nDevNum, WriteDataArray, out byDataSize, out byData))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}

				try
				{
					SendCurrentValue(byAccessTicket, byDataSize, nDevNum, byData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
			}
		}
		//============================
		/// <summary>
		/// カレント値の変更:構造体メンバー指定変更
		/// </summary>
		///<param name="byAccessTicket">アクセスチケット情報</param>
		///<param name="byDevcode">デバイスコード(ラベル識別)</param>
		///<param name="nStrID">メンバID</param>
		///<param name="WriteData">格納データ</param>
		public void ChangeCurrentValueStructMember(byte[] byAccessTicket, byte byDevcode, int nStrID, object WriteData)
		{
			byte byDataSize;
			byte[] byData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}


			try
			{
				// The ticket is rewritten for the member first. The single value is then converted
				// according to the member ID and sent with a count of one.
				if (!ConvertAccessTicketStruct(ref byAccessTicket, byDevcode, nStrID))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}

				if (!ConvertCurrentDataStructMember(byDevcode, nStrID, WriteData, out byDataSize, out byData))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}

				try
				{
					SendCurrentValue(byAccessTicket, byDataSize, 1, byData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
			}
		}
		//==========================
		/// <summary>
		/// カレント値の変更:変数のサイズを指定した変更
		/// </summary>
		///<param name="byAccessTicket">アクセスチケット情報</param>
		///<param name="nDataSize">格納先のボリューム</param>
		///<param name="WriteData">格納データ</param>
		public void ChangeCurrentValueSymbol(byte[] byAccessTicket, int nDataSize, object WriteData)
		{
			byte byDataSize;
			byte[] byData;
			object[] objWriteData = new object[1];
			int nDevNum = 1;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}

			try
			{
				/**********************************************/
				/* 16bitタイマの場合は特別に32bit→16bitに変換*/
				/**********************************************/
				if (nDataSize == (int)DataLength.DATA_SIZE_32BIT &&
					(byAccessTicket[1] & 0x07) == 0x03)
				{
					// A 32-bit write whose ticket byte 1 has its low three bits equal to 3 is sent
					// as 16 bits. The int is truncated, so 70000 (0x11170) is written as 0x1170 =
					// 4464. WriteData must be a boxed int here, or the unboxing cast throws.
					nDataSize = (int)DataLength.DATA_SIZE_16BIT;
					int nTemp = (int)WriteData;
					Int16 Temp = (Int16)nTemp;
					WriteData = Temp;
				}

				// The single value goes through the same array-based converter as the array form,
				// with a count of one.
				objWriteData[0] = WriteData;

				if (!ConvertCurrentDataSymbol(nDataSize, nDevNum, objWriteData, out byDataSize, out byData))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}

				try
				{
					SendCurrentValue(byAccessTicket, byDataSize, nDevNum, byData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
			}

		}
		//============================
		/// <summary>
		/// カレント値の変更:
		/// 変数のサイズを指定し、配列指定変更
		/// </summary>
		///<param name="byAccessTicket">アクセスチケット情報</param>
		///<param name="nDataSize">格納先のボリューム</param>
		///<param name="nStartArrayNo">配列指定:スタート側</param>
		///<param name="nEndArrayNo">配列指定:エンド側</param>
		///<param name="WriteDataArray">格納データ配列</param>
		public void ChangeCurrentValueSymbolArray(byte[] byAccessTicket, int nDataSize, int nStartArrayNo, int nEndArrayNo, object[] WriteDataArray)
		{
			int nDevNum;
			byte byDataSize;
			byte[] byData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}

			try
			{
				nDevNum = nEndArrayNo - nStartArrayNo + 1;

				/**********************************************/
				/* 16bitタイマの場合は特別に32bit→16bitに変換*/
				/**********************************************/
				if (nDataSize == (int)DataLength.DATA_SIZE_32BIT &&
					(byAccessTicket[1] & 0x07) == 0x03)
				{
					int[] nTemp = new int[WriteDataArray.Length];
					Int16[] Temp = new Int16[WriteDataArray.Length];
					nDataSize = (int)DataLength.DATA_SIZE_16BIT;
					// The array is cloned before the 16-bit conversion, so the caller's boxed ints
					// are not replaced with shorts.
					WriteDataArray = (object[])WriteDataArray.Clone();

					for (int i = 0; i < WriteDataArray.Length; i++)
					{
						nTemp[i] = (int)WriteDataArray[i];
						Temp[i] = (Int16)nTemp[i];
						WriteDataArray[i] = Temp[i];
					}
				}

				// Only the element number in the ticket is advanced; this symbol form gets no
				// change to the bit position in byte 0.
				if (!ConvertAccessTicketArraySymbol(ref byAccessTicket, nStartArrayNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}

				if (!ConvertCurrentDataSymbol(nDataSize, nDevNum, WriteDataArray, out byDataSize, out byData))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}

				try
				{
					SendCurrentValue(byAccessTicket, byDataSize, nDevNum, byData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
						throw exception;
					}
				}
			}

		}
		//======================
		/// <summary>
		/// アクセスチケットを配列の値に変更
		/// </summary>
		/// <param name="byTicket"></param>
		/// <param name="byDevCode"></param>
		/// <param name="nStartArrayNo"></param>
		/// <returns></returns>
		private bool ConvertAccessTicketArray(ref byte[] byTicket, byte byDevCode, int nStartArrayNo)
		{
			// A ticket of the wrong length is refused. The clone keeps the caller's array
			// unchanged, because only the ref parameter is pointed at the copy.
			if (byTicket.Length != Constants.AccessTicketSize) return false; //アクセスチケット取得されてなかった
			byTicket = (byte[])byTicket.Clone();

			ushort nElSize;
			byte[] byTmp = new byte[2];

			Array.Copy(byTicket, Constants.AccessTicketDevNoPos, byTmp, 0, Constants.AccessTicketDevNoSize);
			nElSize = BitConverter.ToUInt16(byTmp, 0);

			// The ticket's element number is advanced by the start index, wrapping at 65536
			// because of the ushort cast. For example, element 100 with start 5 becomes 105.
			nElSize = (ushort)(nElSize + nStartArrayNo);

			byTmp = BitConverter.GetBytes(nElSize);
			Array.Copy(byTmp, 0, byTicket, Constants.AccessTicketDevNoPos, Constants.AccessTicketDevNoSize);

			switch (byDevCode)
			{
				case Device.MSP1_code:
				case Device.MSP2_code:
				case Device.X_code:
				case Device.Y_code:
				case Device.M_code:
				case Device.MBIG_code:
				case Device.S_code:
				case Device.SBIG_code:
				case Device.MSP1_kcode:
				case Device.MSP2_kcode:
				case Device.MBIG_kcode:
				case Device.SBIG_kcode:
					// For bit devices, the low six bits of byte 0 are advanced by the start index
					// modulo 16, and the top two bits are kept. For byte 0 = 0x4E and start 5:
					// 0x0E + 5 = 19, and 19 % 16 = 3, giving 0x43.
					byte lowACheck;
					lowACheck = byTicket[0];
					lowACheck &= 0x3f;
					lowACheck = (byte)((lowACheck + (byte)nStartArrayNo) % 16);
					byTicket[0] = (byte)((byTicket[0] & 0xc0) | lowACheck);
					break;
				default:
					break;
			}

			return true;
		}
		//==============================
		/// <summary>
		/// アクセスチケットを構造体の値に変更
		/// </summary>
		/// <param name="byTicket"></param>
		/// <param name="byCode"></param>
		/// <param name="nStrID"></param>
		/// <returns></returns>
		private bool ConvertAccessTicketStruct(ref byte[] byTicket, byte byCode, int nStrID)
		{
			if (byTicket.Length != Constants.AccessTicketSize) return false; //アクセスチケット取得されてなかった
			byTicket = (byte[])byTicket.Clone();

			byte res;

			switch (byCode)
			{
				case Device.T_code:
				case Device.T_kcode:
					// An ID above the device's member count is refused. IDs at or below it that
					// have no case below leave byte 0 untouched.
					if (nStrID > Device.T_MemberCnt) //変数構造タイマのメンバID数
					{
						return false;
					}

					switch ((Device.TimerMember)nStrID)
					{
						case Device.TimerMember.Q:
							// Flag members replace the low six bits of byte 0 with a per-member
							// value, 0x1f for Q and then 0x1e, 0x1d and downward, keeping the top
							// two bits. For example, byte 0 = 0x85 with timer member Q becomes
							// 0x80 | 0x1f = 0x9F.
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1f);
							byTicket[0] = res;
							break;
						case Device.TimerMember.TI:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1e);
							byTicket[0] = res;
							break;
						case Device.TimerMember.R:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1d);
							byTicket[0] = res;
							break;
					}
					break;

				case Device.C_code:
				case Device.C_kcode:
					if (nStrID > Device.C_MemberCnt) //変数構造カウンタのメンバ数
					{
						return false;
					}

					switch ((Device.CounterMember)nStrID)
					{
						case Device.CounterMember.Q:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1f);
							byTicket[0] = res;
							break;
						case Device.CounterMember.QD:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1e);
							byTicket[0] = res;
							break;
						case Device.CounterMember.QU:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1d);
							byTicket[0] = res;
							break;
						case Device.CounterMember.UP:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1c);
							byTicket[0] = res;
							break;
						case Device.CounterMember.R:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1b);
							byTicket[0] = res;
							break;
					}
					break;

				case Device.N_code:
				case Device.N_kcode:
					if (nStrID > Device.N_MemberCnt) //変数構造日付のメンバ数
					{
						return false;
					}
					break;

				case Device.J_code:
				case Device.J_kcode:
					if (nStrID > Device.J_MemberCnt) //変数構造時刻のメンバ数
					{
						return false;
					}
					break;
				case Device.U_code:
				case Device.U_kcode:
					if (nStrID > Device.U_MemberCnt) //変数構造演算PIDのメンバ数
					{
						return false;
					}

					switch ((Device.PIDMember)nStrID)
					{
						case Device.PIDMember.Q:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1f);
							byTicket[0] = res;
							break;
						case Device.PIDMember.UO:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1e);
							byTicket[0] = res;
							break;
						case Device.PIDMember.TO:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1d);
							byTicket[0] = res;
							break;
						case Device.PIDMember.PF:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1c);
							byTicket[0] = res;
							break;
						case Device.PIDMember.IF:
							res = (byte)(byTicket[0] & 0xc0);
							res = (byte)(res | 0x1b);
							byTicket[0] = res;
							break;
					}
					break;

				case Device.A_code:
				case Device.A_kcode:
					if (nStrID > Device.A_MemberCnt)
					{
						return false;
					}
					break;
			}
			// Every accepted member, including device codes with no case above, ends with the low
			// byte of nStrID written at AccessTicketStrID; member 258 would be written as 2.
			byTicket[Constants.AccessTicketStrID] = (byte)(nStrID & 0xff);

			return true;
		}
		//============================
		/// <summary>
		/// 変数を配列から変数指定に戻す
		/// </summary>
		/// <param name="byTicket"></param>
		/// <param name="nStartArrayNo"></param>
		/// <returns></returns>
		private bool ConvertAccessTicketArraySymbol(ref byte[] byTicket, int nStartArrayNo)
		{
			// This does the same clone and element shift as ConvertAccessTicketArray, without the
			// bit-device adjustment of byte 0.
			if (byTicket.Length != Constants.AccessTicketSize) return false; //アクセスチケット取得されてなかった
			byTicket = (byte[])byTicket.Clone();

			//配列エレメントサイズ
			ushort nElSize;
			byte[] byTemp = new byte[2];

			Array.Copy(byTicket, Constants.AccessTicketDevNoPos, byTemp, 0, Constants.AccessTicketDevNoSize);
			nElSize = BitConverter.ToUInt16(byTemp, 0);

			nElSize = (ushort)(nElSize + nStartArrayNo);

			byTemp = BitConverter.GetBytes(nElSize);
			Array.Copy(byTemp, 0, byTicket, Constants.AccessTicketDevNoPos, Constants.AccessTicketDevNoSize);
			return true;
		}
		//============================
		/// <summary>
		/// データサイズの値からそのサイズのデータを作成
		/// 配列指定変更
		/// </summary>
		/// <param name="byDevcode"></param>
		/// <param name="nDevNum"></param>
		/// <param name="VarDataArray"></param>
		/// <param name="byDataSize"></param>
		/// <param name="byVarData"></param>
		/// <returns></returns>
		private bool ConvertCurrentData(byte byDevcode, int nDevNum, object[] VarDataArray,
										out byte byDataSize, out byte[] byVarData)
		{
			byDataSize = 0;
			byVarData = null;

			// The count must equal the array length. Each value is then unboxed with a cast that
			// throws InvalidCastException if its boxed type differs, for example a boxed short for
			// an int device.
			if (nDevNum != VarDataArray.Length)
			{
				return false;
			}

			byte[] byCnv;

			int nTempPos;
			bool[] bVarData;
			int[] dwVarData;
			float[] fVarData;

			double[] dlbVarData;
			TimerStruct[] TimerVarData;
			CounterStruct[] CounterVarData;
			DateStruct[] DateVarData;
			TimeStruct[] TimeVarData;
			PIDStruct[] PIDVarData;

			switch (byDevcode)
			{
				// ビット
				case Device.MSP1_code:
				case Device.MSP2_code:
				case Device.X_code:
				case Device.Y_code:
				case Device.M_code:
				case Device.MBIG_code:
				case Device.S_code:
				case Device.SBIG_code:
				case Device.EM_code:
				case Device.MSP1_kcode:
				case Device.MSP2_kcode:
				case Device.MBIG_kcode:
				case Device.SBIG_kcode:
					bVarData = new bool[nDevNum];

					for (int i = 0; i < nDevNum; i++)
					{
						bVarData[i] = (bool)VarDataArray[i];
					}

					// Bits are packed eight per byte, least significant bit first, with at least
					// one byte. Ten values produce 2 bytes, and the values true, false, true give
					// 0x05 in byte 0.
					int dataAry;
					if (nDevNum < 8)
					{
						dataAry = 1;
					}
					else
					{
						dataAry = nDevNum / 8;
						if (nDevNum % 8 != 0)
						{
							dataAry++;
						}
					}
					byVarData = new byte[dataAry];

					for (int i = 0; i < dataAry; i++)
					{
						for (int j = 0; j < 8; j++)
						{
							if (bVarData.Length <= (i * 8) + j)
							{
								break;
							}

							if (bVarData[(i * 8) + j] == true)
							{
								byVarData[i] |= (byte)(1 << j);
							}
						}
					}

					byDataSize = (int)DataLength.DATA_SIZE_BIT;
					break;
				// 整数
				case Device.DSP_code:
				case Device.I_code:
				case Device.Q_code:
				case Device.D_code:
				case Device.ED_code:
				case Device.EH_code:
				case Device.DSP_kcode:
				case Device.D_kcode:

					dwVarData = new int[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						dwVarData[i] = (int)VarDataArray[i];
					}

					// Integers, floats and doubles are laid out back to back in BitConverter byte
					// order, taking 4, 4 and 8 bytes each; three ints take 12 bytes.
					byCnv = new byte[sizeof(int)];
					byVarData = new byte[nDevNum * sizeof(int)];

					for (int i = 0; i < nDevNum; i++)
					{
						byCnv = BitConverter.GetBytes(dwVarData[i]);
						Array.Copy(byCnv, 0, byVarData, i * sizeof(int), sizeof(int));
					}

					byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					break;

				// 実数
				case Device.F_code:
				case Device.EF_code:
				case Device.F_kcode:

					fVarData = new float[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						fVarData[i] = (float)VarDataArray[i];
					}

					byCnv = new byte[sizeof(float)];
					byVarData = new byte[nDevNum * sizeof(float)];

					for (int i = 0; i < nDevNum; i++)
					{
						byCnv = BitConverter.GetBytes(fVarData[i]);
						Array.Copy(byCnv, 0, byVarData, i * sizeof(float), sizeof(float));
					}

					byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					break;

				// 倍精度実数
				case Device.R_code:
				case Device.ER_code:
				case Device.R_kcode:

					dlbVarData = new double[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						dlbVarData[i] = (double)VarDataArray[i];
					}

					byCnv = new byte[sizeof(double)];
					byVarData = new byte[nDevNum * sizeof(double)];

					for (int i = 0; i < nDevNum; i++)
					{
						byCnv = BitConverter.GetBytes(dlbVarData[i]);
						Array.Copy(byCnv, 0, byVarData, i * sizeof(double), sizeof(double));
					}

					byDataSize = (int)DataLength.DATA_SIZE_64BIT;
					break;

				// タイマ
				case Device.T_code:
				case Device.T_kcode:

					TimerVarData = new TimerStruct[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						TimerVarData[i] = (TimerStruct)VarDataArray[i];
					}

					byCnv = new byte[sizeof(int)];
					// Each timer takes 16 bytes: PT, ET and ET2, then a word holding TB's low 16
					// bits with R, TI and Q in bits 29, 30 and 31. TB 100 with Q set gives the
					// word 0x80000064.
					byVarData = new byte[nDevNum * (sizeof(int) * (3 + 1))];

					for (int i = 0; i < nDevNum; i++)
					{
						nTempPos = 0;
						byCnv = BitConverter.GetBytes(TimerVarData[i].PT);
						// Offsets advance by Marshal.SizeOf of each field, so the three leading
						// fields fill the first 12 bytes only when each of them is 4 bytes wide.
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (3 + 1))) + nTempPos), Marshal.SizeOf(TimerVarData[i].PT));
						nTempPos = nTempPos + Marshal.SizeOf(TimerVarData[i].PT);

						byCnv = BitConverter.GetBytes(TimerVarData[i].ET);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (3 + 1))) + nTempPos), Marshal.SizeOf(TimerVarData[i].ET));
						nTempPos = nTempPos + Marshal.SizeOf(TimerVarData[i].ET);

						byCnv = BitConverter.GetBytes(TimerVarData[i].ET2);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (3 + 1))) + nTempPos), Marshal.SizeOf(TimerVarData[i].ET2));
						nTempPos = nTempPos + Marshal.SizeOf(TimerVarData[i].ET2);

						byCnv = BitConverter.GetBytes(TimerVarData[i].TB & 0xffff);
						if (TimerVarData[i].R)
						{
							byte[] TMerInfo = BitConverter.GetBytes(0x20000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= TMerInfo[j];
							}
						}
						if (TimerVarData[i].TI)
						{
							byte[] TMerInfo = BitConverter.GetBytes(0x40000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= TMerInfo[j];
							}
						}
						if (TimerVarData[i].Q)
						{
							byte[] TMerInfo = BitConverter.GetBytes(0x80000000u);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= TMerInfo[j];
							}
						}
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (3 + 1))) + nTempPos), byCnv.Length);
					}

					byDataSize = (int)DataLength.DATA_SIZE_TIMER;
					break;
				// カウンタ
				case Device.C_code:
				case Device.C_kcode:

					CounterVarData = new CounterStruct[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						CounterVarData[i] = (CounterStruct)VarDataArray[i];
					}

					byCnv = new byte[sizeof(int)];
					// Each counter takes 12 bytes: PV, CV, and a flag word built from zero with R,
					// UP, QU, QD and Q in bits 27 to 31. For example, Q and UP together give
					// 0x90000000.
					byVarData = new byte[nDevNum * (sizeof(int) * (2 + 1))];

					for (int i = 0; i < nDevNum; i++)
					{
						nTempPos = 0;
						byCnv = BitConverter.GetBytes(CounterVarData[i].PV);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (2 + 1))) + nTempPos), Marshal.SizeOf(CounterVarData[i].PV));
						nTempPos = nTempPos + Marshal.SizeOf(CounterVarData[i].PV);

						byCnv = BitConverter.GetBytes(CounterVarData[i].CV);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (2 + 1))) + nTempPos), Marshal.SizeOf(CounterVarData[i].CV));
						nTempPos = nTempPos + Marshal.SizeOf(CounterVarData[i].CV);

						byCnv = new byte[sizeof(int)];
						if (CounterVarData[i].R)
						{
							byte[] CMerInfo = BitConverter.GetBytes(0x08000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= CMerInfo[j];
							}
						}
						if (CounterVarData[i].UP)
						{
							byte[] CMerInfo = BitConverter.GetBytes(0x10000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= CMerInfo[j];
							}
						}
						if (CounterVarData[i].QU)
						{
							byte[] CMerInfo = BitConverter.GetBytes(0x20000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= CMerInfo[j];
							}
						}
						if (CounterVarData[i].QD)
						{
							byte[] CMerInfo = BitConverter.GetBytes(0x40000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= CMerInfo[j];
							}
						}
						if (CounterVarData[i].Q)
						{
							byte[] CMerInfo = BitConverter.GetBytes(0x80000000u);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= CMerInfo[j];
							}
						}
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (2 + 1))) + nTempPos), byCnv.Length);
					}

					byDataSize = (int)DataLength.DATA_SIZE_COUNTER;
					break;
				// 日付
				case Device.N_code:
				case Device.N_kcode:

					DateVarData = new DateStruct[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						DateVarData[i] = (DateStruct)VarDataArray[i];
					}

					byCnv = new byte[sizeof(int)];
					// Dates take 12 bytes (YR, MO, DAY) and times take 16 bytes (HR, MIN, SEC,
					// MS), with each field 4 bytes.
					byVarData = new byte[nDevNum * (sizeof(int) * 3)];

					for (int i = 0; i < nDevNum; i++)
					{
						nTempPos = 0;
						byCnv = BitConverter.GetBytes(DateVarData[i].YR);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * 3)) + nTempPos), Marshal.SizeOf(DateVarData[i].YR));
						nTempPos = nTempPos + Marshal.SizeOf(DateVarData[i].YR);

						byCnv = BitConverter.GetBytes(DateVarData[i].MO);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * 3)) + nTempPos), Marshal.SizeOf(DateVarData[i].MO));
						nTempPos = nTempPos + Marshal.SizeOf(DateVarData[i].MO);

						byCnv = BitConverter.GetBytes(DateVarData[i].DAY);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * 3)) + nTempPos), Marshal.SizeOf(DateVarData[i].DAY));
					}

					byDataSize = (int)DataLength.DATA_SIZE_DATE;
					break;
				// 時刻
				case Device.J_code:
				case Device.J_kcode:

					TimeVarData = new TimeStruct[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						TimeVarData[i] = (TimeStruct)VarDataArray[i];
					}

					byCnv = new byte[sizeof(int)];
					byVarData = new byte[nDevNum * (sizeof(int) * 4)];

					for (int i = 0; i < nDevNum; i++)
					{
						nTempPos = 0;
						byCnv = BitConverter.GetBytes(TimeVarData[i].HR);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * 4)) + nTempPos), Marshal.SizeOf(TimeVarData[i].HR));
						nTempPos = nTempPos + Marshal.SizeOf(TimeVarData[i].HR);

						byCnv = BitConverter.GetBytes(TimeVarData[i].MIN);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * 4)) + nTempPos), Marshal.SizeOf(TimeVarData[i].MIN));
						nTempPos = nTempPos + Marshal.SizeOf(TimeVarData[i].MIN);

						byCnv = BitConverter.GetBytes(TimeVarData[i].SEC);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * 4)) + nTempPos), Marshal.SizeOf(TimeVarData[i].SEC));
						nTempPos = nTempPos + Marshal.SizeOf(TimeVarData[i].SEC);

						byCnv = BitConverter.GetBytes(TimeVarData[i].MS);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * 4)) + nTempPos), Marshal.SizeOf(TimeVarData[i].MS));
					}

					byDataSize = (int)DataLength.DATA_SIZE_TIME;
					break;
				// PID
				case Device.U_code:
				case Device.U_kcode:

					PIDVarData = new PIDStruct[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						PIDVarData[i] = (PIDStruct)VarDataArray[i];
					}

					byCnv = new byte[sizeof(int)];
					// Each PID entry takes 32 bytes: seven 4-byte fields KP, TR, TD, PA, BA, ST
					// and Reserve, then a flag word with IF, PF, TO, UO and Q in bits 27 to 31.
					byVarData = new byte[nDevNum * (sizeof(int) * (7 + 1))];

					for (int i = 0; i < nDevNum; i++)
					{
						nTempPos = 0;
						byCnv = BitConverter.GetBytes(PIDVarData[i].KP);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (7 + 1))) + nTempPos), Marshal.SizeOf(PIDVarData[i].KP));
						nTempPos = nTempPos + Marshal.SizeOf(PIDVarData[i].KP);

						byCnv = BitConverter.GetBytes(PIDVarData[i].TR);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (7 + 1))) + nTempPos), Marshal.SizeOf(PIDVarData[i].TR));
						nTempPos = nTempPos + Marshal.SizeOf(PIDVarData[i].TR);

						byCnv = BitConverter.GetBytes(PIDVarData[i].TD);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (7 + 1))) + nTempPos), Marshal.SizeOf(PIDVarData[i].TD));
						nTempPos = nTempPos + Marshal.SizeOf(PIDVarData[i].TD);

						byCnv = BitConverter.GetBytes(PIDVarData[i].PA);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (7 + 1))) + nTempPos), Marshal.SizeOf(PIDVarData[i].PA));
						nTempPos = nTempPos + Marshal.SizeOf(PIDVarData[i].PA);

						byCnv = BitConverter.GetBytes(PIDVarData[i].BA);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (7 + 1))) + nTempPos), Marshal.SizeOf(PIDVarData[i].BA));
						nTempPos = nTempPos + Marshal.SizeOf(PIDVarData[i].BA);

						byCnv = BitConverter.GetBytes(PIDVarData[i].ST);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (7 + 1))) + nTempPos), Marshal.SizeOf(PIDVarData[i].ST));
						nTempPos = nTempPos + Marshal.SizeOf(PIDVarData[i].ST);

						byCnv = BitConverter.GetBytes(PIDVarData[i].Reserve);
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (7 + 1))) + nTempPos), byCnv.Length);
						nTempPos = nTempPos + byCnv.Length;

						byCnv = new byte[4];
						if (PIDVarData[i].IF)
						{
							byte[] PMerInfo = BitConverter.GetBytes(0x08000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= PMerInfo[j];
							}
						}
						if (PIDVarData[i].PF)
						{
							byte[] PMerInfo = BitConverter.GetBytes(0x10000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= PMerInfo[j];
							}
						}
						if (PIDVarData[i].TO)
						{
							byte[] PMerInfo = BitConverter.GetBytes(0x20000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= PMerInfo[j];
							}
						}
						if (PIDVarData[i].UO)
						{
							byte[] PMerInfo = BitConverter.GetBytes(0x40000000);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= PMerInfo[j];
							}
						}
						if (PIDVarData[i].Q)
						{
							byte[] PMerInfo = BitConverter.GetBytes(0x80000000u);
							for (int j = 0; j < byCnv.Length; j++)
							{
								byCnv[j] |= PMerInfo[j];
							}
						}
						Array.Copy(byCnv, 0, byVarData, ((i * (sizeof(int) * (7 + 1))) + nTempPos), byCnv.Length);
					}
					byDataSize = (int)DataLength.DATA_SIZE_PID;
					break;
				default:
					// Any other device code returns false, which the callers turn into
					// RES_ERR_CHANGE_CURRENT_VALUE.
					return false;
			}
			return true;
		}
		//============================
		/// <summary>
		/// データサイズの値からそのサイズのデータを作成
		/// 構造体メンバー指定
		/// </summary>
		/// <param name="byDevcode"></param>
		/// <param name="nStrID"></param>
		/// <param name="VarData"></param>
		/// <param name="byDataSize"></param>
		/// <param name="byVarData"></param>
		/// <returns></returns>
		private bool ConvertCurrentDataStructMember(byte byDevcode, int nStrID, object VarData, out byte byDataSize, out byte[] byVarData)
		{
			byDataSize = 0;
			byVarData = null;

			int intData;
			bool boolData;

			switch (byDevcode)
			{
				// タイマ
				case Device.T_code:
				case Device.T_kcode:
					intData = 0;
					boolData = false;
					// Timer members 1-2 and 6-7 are written as 4-byte ints. All other timer IDs
					// are written as one byte, 1 for true and 0 for false, and the boxed value
					// must match that type.
					if ((nStrID >= 1 && nStrID <= 2) || (nStrID >= 6 && nStrID <= 7))
					{
						intData = (int)VarData;
					}
					else
					{
						boolData = (bool)VarData;
					}

					if ((nStrID >= 1 && nStrID <= 2) || (nStrID >= 6 && nStrID <= 7))
					{
						byVarData = new byte[sizeof(int)];
					}
					else
					{
						byVarData = new byte[1];
					}

					if ((nStrID >= 1 && nStrID <= 2) || (nStrID >= 6 && nStrID <= 7))
					{
						byVarData = BitConverter.GetBytes(intData);
					}
					else if (boolData == true)
					{
						byVarData[0] = 0x01;
					}

					if ((nStrID >= 1 && nStrID <= 2) || (nStrID >= 6 && nStrID <= 7))
					{
						byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					}
					else
					{
						byDataSize = (int)DataLength.DATA_SIZE_BIT;
					}
					break;
				// カウンタ
				case Device.C_code:
				case Device.C_kcode:
					intData = 0;
					boolData = false;
					// Counter members 1-2 are ints; the rest are single-byte flags.
					if (nStrID >= 1 && nStrID <= 2)
					{
						intData = (int)VarData;
					}
					else
					{
						boolData = (bool)VarData;
					}

					if (nStrID >= 1 && nStrID <= 2)
					{
						byVarData = new byte[sizeof(int)];
					}
					else
					{
						byVarData = new byte[1];
					}

					if (nStrID >= 1 && nStrID <= 2)
					{
						byVarData = BitConverter.GetBytes(intData);
					}
					else if (boolData == true)
					{
						byVarData[0] = 0x01;
					}

					if (nStrID >= 1 && nStrID <= 2)
					{
						byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					}
					else
					{
						byDataSize = (int)DataLength.DATA_SIZE_BIT;
					}
					break;
				// 日付
				case Device.N_code:
				case Device.N_kcode:
					// Date and time members are always written as ints, whatever the member ID.
					intData = (int)VarData;

					byVarData = new byte[sizeof(int)];
					byVarData = BitConverter.GetBytes(intData);

					byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					break;
				// 時刻
				case Device.J_code:
				case Device.J_kcode:
					intData = (int)VarData;

					byVarData = new byte[sizeof(int)];
					byVarData = BitConverter.GetBytes(intData);

					byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					break;
				// PID
				case Device.U_code:
				case Device.U_kcode:
					intData = 0;
					boolData = false;

					// PID members 1-7 are ints and other IDs are single-byte flags. The size code
					// sent with the data tells the device which.
					if (nStrID >= 1 && nStrID <= 7)
					{
						intData = (int)VarData;
					}
					else
					{
						boolData = (bool)VarData;
					}

					if (nStrID >= 1 && nStrID <= 7)
					{
						byVarData = new byte[sizeof(int)];
					}
					else
					{
						byVarData = new byte[1];
					}

					if (nStrID >= 1 && nStrID <= 7)
					{
						byVarData = BitConverter.GetBytes(intData);
					}
					else if (boolData == true)
					{
						byVarData[0] = 0x01;
					}

					if (nStrID >= 1 && nStrID <= 7)
					{
						byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					}
					else
					{
						byDataSize = (int)DataLength.DATA_SIZE_BIT;
					}
					break;
				default:
					return false;
			}
			return true;
		}
		//==============================
		/// <summary>
		/// データサイズの値からそのサイズのデータを作成
		/// 変数のサイズを指定する場合の関数
		/// </summary>
		/// <param name="nDataSize"></param>
		/// <param name="nDevNum"></param>
		/// <param name="VarDataArray"></param>
		/// <param name="byDataSize"></param>
		/// <param name="byVarData"></param>
		/// <returns></returns>
		private bool ConvertCurrentDataSymbol(int nDataSize, int nDevNum, object[] VarDataArray,
												out byte byDataSize, out byte[] byVarData)
		{
			byDataSize = 0;
			byVarData = null;

			byte[] byCnv;
			bool[] boolData;
			short[] shortData;
			int[] intData;

			// Here the size code comes from the caller, not from a device code. Bits take one byte
			// each, 1 for true and 0 for false, so three flags give three bytes.
			switch (nDataSize)
			{
				case (int)DataLength.DATA_SIZE_BIT:
					boolData = new bool[nDevNum];

					for (int i = 0; i < nDevNum; i++)
					{
						boolData[i] = (bool)VarDataArray[i];
					}

					byCnv = new byte[sizeof(bool)];
					byVarData = new byte[nDevNum];

					for (int i = 0; i < nDevNum; i++)
					{
						byCnv = BitConverter.GetBytes(boolData[i]);
						Array.Copy(byCnv, 0, byVarData, i, sizeof(bool));
					}

					byDataSize = (int)DataLength.DATA_SIZE_BIT;
					break;
				// 16-bit values must be boxed shorts (the 16-bit timer path converts them) and
				// 32-bit values boxed ints; any other size code returns false.
				case (int)DataLength.DATA_SIZE_16BIT:

					shortData = new short[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						shortData[i] = (short)VarDataArray[i];
					}

					byCnv = new byte[sizeof(short)];
					byVarData = new byte[nDevNum * sizeof(short)];

					for (int i = 0; i < nDevNum; i++)
					{
						byCnv = BitConverter.GetBytes(shortData[i]);
						Array.Copy(byCnv, 0, byVarData, i * sizeof(short), sizeof(short));
					}

					byDataSize = (int)DataLength.DATA_SIZE_16BIT;
					break;
				case (int)DataLength.DATA_SIZE_32BIT:

					intData = new int[nDevNum];
					for (int i = 0; i < nDevNum; i++)
					{
						intData[i] = (int)VarDataArray[i];
					}

					byCnv = new byte[sizeof(int)];
					byVarData = new byte[nDevNum * sizeof(int)];

					for (int i = 0; i < nDevNum; i++)
					{
						byCnv = BitConverter.GetBytes(intData[i]);
						Array.Copy(byCnv, 0, byVarData, i * sizeof(int), sizeof(int));
					}

					byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					break;
				default:
					return false;
			}
			return true;
		}
		//============================
		/// <summary>
		/// カレント値より送信データ作成
		/// 送信データを送って返信のチェック
		/// </summary>
		/// <param name="byAccessTicket"></param>
		/// <param name="byDataSize"></param>
		/// <param name="nDevNum"></param>
		/// <param name="byData"></param>
		private void SendCurrentValue(byte[] byAccessTicket, byte byDataSize, int nDevNum, byte[] byData)
		{

			// The count is sent as a signed 16-bit value, so a count above 32767 is sent as a
			// negative number.
			byte[] bySetData = new byte[2];
			bySetData = BitConverter.GetBytes((short)nDevNum);

			// Layout: command number, size code, count, the full access ticket, then the values.
			// Three ints with a ticket of K bytes take 1 + 1 + 2 + K + 12 bytes.
			byte[] byChangeCurrentValue = new byte[1 + 1 + sizeof(short) + Constants.AccessTicketSize + byData.Length];
			byte[] bySendCmd;

			int iStar = 0;
			byChangeCurrentValue[iStar] = (byte)CmdNo.ChangeCurrentValue;
			iStar = iStar + Marshal.SizeOf((byte)CmdNo.ChangeCurrentValue);
			byChangeCurrentValue[iStar] = byDataSize;
			iStar = iStar + Marshal.SizeOf(byDataSize);

			Array.Copy(bySetData, 0, byChangeCurrentValue, iStar, bySetData.Length);
			iStar = iStar + bySetData.Length;
			Array.Copy(byAccessTicket, 0, byChangeCurrentValue, iStar, byAccessTicket.Length);
			iStar = iStar + byAccessTicket.Length;
			Array.Copy(byData, 0, byChangeCurrentValue, iStar, byData.Length);
			iStar = iStar + byData.Length;

			bySendCmd = CreateSendCmd(byChangeCurrentValue);

			int nReceiveCmdSize;
			// parse is not wrapped here, so link failures reach the caller with
			// RES_ERR_CONNECT_AGP.
			MemoryStream mst = parse(bySendCmd.Length, bySendCmd, IpcCmd.SetCurrentValueRepSize, out nReceiveCmdSize, Constants.CmdDefaltRepWait);

			if (mst == null)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
				throw exception;
			}

			BinaryReader br_mst = new BinaryReader(mst);

			ushort wSum = GetCheckSum(mst, nReceiveCmdSize - 4);
			int nCmdNo;

			byte[] temp_byAccessTicket = new byte[Constants.AccessTicketSize];

			nCmdNo = br_mst.ReadByte();
			if (!CheckCmdNo((int)CmdNo.ChangeCurrentValue, nCmdNo))
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
				throw exception;
			}

			if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
				throw exception;
			}

			br_mst.ReadBytes(IpcCmd.StatusDataSize);

			// The reply echoes the ticket, and any byte that differs from the one sent fails the
			// write.
			temp_byAccessTicket = br_mst.ReadBytes(Constants.AccessTicketSize);

			for (int i = 0; i < Constants.AccessTicketSize; i++)
			{
				if (byAccessTicket[i] != temp_byAccessTicket[i])
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
					throw exception;
				}
			}
			if (wSum != br_mst.ReadUInt16())
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.CR)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.LF)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CURRENT_VALUE);
				throw exception;
			}

		}
		//===========================
		/// <summary>
		/// 強制値の変更
		/// </summary>
		/// <param name="byDevCode"></param>
		/// <param name="uAddress"></param>
		/// <param name="force"></param>
		public void ChangeForceValue(byte byDevCode, ushort uAddress, ForceValue force)
		{
			// This method does not pause anything itself; ChangeForceValueSendCmd does the pausing
			// and resuming.
			ChangeForceValueSendCmd(byDevCode, uAddress, force);
		}
		//===========================
		/// <summary>
		/// 強制値の変更:配列指定変更
		/// </summary>
		/// <param name="byDevCode"></param>
		/// <param name="uAddress"></param>
		/// <param name="nArrayNo"></param>
		/// <param name="force"></param>
		public void ChangeForceValueArray(byte byDevCode, ushort uAddress, int nArrayNo, ForceValue force)
		{
			// The array index is added to the address with 16-bit wrap, so address 0xFFFE with
			// index 3 becomes 1.
			uAddress = (ushort)(uAddress + nArrayNo);
			ChangeForceValueSendCmd(byDevCode, uAddress, force);
		}
		//================================
		/// <summary>
		/// 強制値の変更:
		/// コマンドを送って返信(強制値の変更)
		/// </summary>
		/// <param name="byDevCode"></param>
		/// <param name="uAddress"></param>
		/// <param name="force"></param>
		private void ChangeForceValueSendCmd(byte byDevCode, ushort uAddress, ForceValue force)
		{
			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}
			}

			try
			{
				byte[] bySendCmd;
				// The payload is 6 bytes: the command number, the device code widened to 16 bits,
				// the address, and the force value as one byte.
				byte[] byChangeForceValue = new byte[1 + sizeof(short) + sizeof(short) + sizeof(byte)];

				int iStar = 0;
				byChangeForceValue[iStar] = (byte)CmdNo.ForceValueSet;
				iStar = iStar + Marshal.SizeOf((byte)CmdNo.ForceValueSet);

				ushort sDevcode = byDevCode;
				byte[] byTmp = new byte[2];
				byTmp = BitConverter.GetBytes(sDevcode);
				Array.Copy(byTmp, 0, byChangeForceValue, iStar, byTmp.Length);
				iStar = iStar + byTmp.Length;

				byte[] bAddress = new byte[2];
				bAddress = BitConverter.GetBytes(uAddress);
				Array.Copy(bAddress, 0, byChangeForceValue, iStar, bAddress.Length);
				iStar = iStar + bAddress.Length;

				byChangeForceValue[iStar] = (byte)force;
				iStar = iStar + Marshal.SizeOf((byte)force);

				bySendCmd = CreateSendCmd(byChangeForceValue);

				int nReceiveCmdSize;
				MemoryStream mst = parse(bySendCmd.Length, bySendCmd, IpcCmd.SetForceValueRepSize, out nReceiveCmdSize, Constants.CmdDefaltRepWait);

				if (mst == null)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}

				BinaryReader br_mst = new BinaryReader(mst);

				ushort wSum = GetCheckSum(mst, nReceiveCmdSize - 4);
				int nCmdNo;

				nCmdNo = br_mst.ReadByte();
				if (!CheckCmdNo((int)CmdNo.ForceValueSet, nCmdNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}

				if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}

				br_mst.ReadBytes(IpcCmd.StatusDataSize);

				// The reply echoes the device code and the address as 16-bit values, and both must
				// match what was sent.
				if (byDevCode != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}
				if (uAddress != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}
				if (wSum != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.CR)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
					throw exception;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_FORCE_VALUE);
						throw exception;
					}
				}
			}
		}
		//=============================
		/// <summary>
		/// 動作状態の変更
		/// </summary>
		/// <param name="state"></param>
		public void ChangeCtrlState(CtrlState state)
		{
			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
					throw exception;
				}
			}


			try
			{
				// The payload is the command number and the requested state as one byte. The reply
				// carries only the status block between the result byte and the checksum.
				byte[] byChangeCtrlState = { (byte)CmdNo.CtrlStateCh, (byte)state };
				byte[] bySendCmd;

				bySendCmd = CreateSendCmd(byChangeCtrlState);

				int nReceiveCmdSize;
				MemoryStream mst = parse(bySendCmd.Length, bySendCmd, IpcCmd.ChangeCtrlStateRepSize, out nReceiveCmdSize, Constants.CmdDefaltRepWait);

				if (mst == null)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
					throw exception;
				}

				BinaryReader br_mst = new BinaryReader(mst);

				ushort wSum = GetCheckSum(mst, nReceiveCmdSize - 4);
				int nCmdNo;

				nCmdNo = br_mst.ReadByte();
				if (!CheckCmdNo((int)CmdNo.CtrlStateCh, nCmdNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
					throw exception;
				}

				if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
					throw exception;
				}

				br_mst.ReadBytes(IpcCmd.StatusDataSize);

				if (wSum != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.CR)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
					throw exception;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CHANGE_CTRL_STATE);
						throw exception;
					}
				}
			}

		}
		//======================
		/// <summary>
		/// カレント値の取得
		/// </summary>
		/// <param name="byAccessTicket">アクセスチケット情報</param>
		/// <param name="byDevcode">デバイスコード(ラベル識別)</param>
		/// <param name="nDevNum">デバイス点数</param>
		/// <param name="ReadDataArray">格納データ配列</param>
		public void ReadVarData(byte[] byAccessTicket, byte byDevcode, int nDevNum, out object[] ReadDataArray)
		{

			byte byDataSize;
			int nReadDataSize;
			byte[] byReadData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}

			try
			{
				// GetDataSize gives the size code and the expected byte count, ReadCurrentValue
				// fetches that many data bytes, and ConvertReadData unpacks them with member ID 0,
				// the value GetDataSizeStructMember treats as a whole structure.
				if (!GetDataSize(byDevcode, nDevNum, out byDataSize, out nReadDataSize))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				try
				{
					ReadCurrentValue(byAccessTicket, byDataSize, nDevNum, nReadDataSize, out byReadData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}

				if (!ConvertReadData(byDevcode, nDevNum, 0, byReadData, out ReadDataArray))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
			}

		}
		//==========================
		/// <summary>
		/// カレント値の取得:配列指定読み出し
		/// </summary>
		/// <param name="byAccessTicket">アクセスチケット情報</param>
		/// <param name="byDevcode">デバイスコード(ラベル識別)</param>
		/// <param name="nStartArrayNo">配列指定:スタート側</param>
		/// <param name="nEndArrayNo">配列指定:エンド側</param>
		/// <param name="ReadDataArray">格納データ配列</param>
		public void ReadVarDataArray(byte[] byAccessTicket, byte byDevcode, int nStartArrayNo, int nEndArrayNo, out object[] ReadDataArray)
		{
			int nDevNum;
			byte byDataSize;
			int nReadDataSize;
			byte[] byReadData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}

			try
			{
				// The count rule is the same as in the write form: start 0 and end 9 read 10
				// values, and the ticket is moved to element 0 before sizing.
				nDevNum = nEndArrayNo - nStartArrayNo + 1;
				if (!ConvertAccessTicketArray(ref byAccessTicket, byDevcode, nStartArrayNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				if (!GetDataSize(byDevcode, nDevNum, out byDataSize, out nReadDataSize))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				try
				{
					ReadCurrentValue(byAccessTicket, byDataSize, nDevNum, nReadDataSize, out byReadData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}

				if (!ConvertReadData(byDevcode, nDevNum, 0, byReadData, out ReadDataArray))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
			}

		}
		//*****************************
		/// <summary>
		/// カレント値の取得:
		/// 構造体メンバー指定読み出し
		/// </summary>
		/// <param name="byAccessTicket">アクセスチケット情報</param>
		/// <param name="byDevcode">デバイスコード(ラベル識別)</param>
		/// <param name="nStrID">メンバID</param>
		/// <param name="ReadData">格納データ</param>
		public void ReadVarDataStructMember(byte[] byAccessTicket, byte byDevcode, int nStrID, out object ReadData)
		{

			byte byDataSize;
			int nReadDataSize;
			byte[] byReadData;
			object[] objReadData;
			int nDevNum = 1;

			objReadData = new object[1];

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}


			try
			{
				// The ticket rewrite, the size lookup and the decoding all use the same member ID
				// with a count of one, and ReadData receives the first decoded value.
				if (!ConvertAccessTicketStruct(ref byAccessTicket, byDevcode, nStrID))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				if (!GetDataSizeStructMember(byDevcode, nStrID, out byDataSize, out nReadDataSize))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				try
				{
					ReadCurrentValue(byAccessTicket, byDataSize, 1, nReadDataSize, out byReadData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}

				if (!ConvertReadData(byDevcode, nDevNum, nStrID, byReadData, out objReadData))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
				ReadData = objReadData[0];
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
			}
		}
		//*******************************
		/// <summary>
		/// カレント値の取得
		/// 変数のサイズを指定する場合の関数
		/// </summary>
		/// <param name="byAccessTicket">アクセスチケット情報</param>
		/// <param name="nDataSize">格納先のボリューム</param>
		/// <param name="ReadData">格納データ</param>
		public void ReadVarDataSymbol(byte[] byAccessTicket, int nDataSize, out object ReadData)
		{
			byte byDataSize;
			int nReadDataSize;
			byte[] byReadData;
			object[] objReadData;
			int nDevNum = 1;


			objReadData = new object[1];

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}

			try
			{
				// With an explicit size code, the byte count comes from GetDataSizeSymbol and
				// decoding from ConvertReadDataSymbol. The ticket is sent exactly as given.
				if (!GetDataSizeSymbol(nDataSize, nDevNum, out byDataSize, out nReadDataSize))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
				try
				{
					ReadCurrentValue(byAccessTicket, byDataSize, nDevNum, nReadDataSize, out byReadData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}
				if (!ConvertReadDataSymbol(nDataSize, nDevNum, byReadData, out objReadData))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}


				ReadData = objReadData[0];
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
			}

		}
		//****************************
		/// <summary>
		/// カレント値の取得:配列指定読み出し
		/// </summary>
		/// <param name="byAccessTicket">アクセスチケット情報</param>
		/// <param name="nDataSize">格納先のボリューム</param>
		/// <param name="nStartArrayNo">配列指定:スタート側</param>
		/// <param name="nEndArrayNo">配列指定:エンド側</param>
		/// <param name="ReadDataArray">格納データ配列</param>
		public void ReadVarDataSymbolArray(byte[] byAccessTicket, int nDataSize, int nStartArrayNo, int nEndArrayNo, out object[] ReadDataArray)
		{
			int nDevNum;
			byte byDataSize;
			int nReadDataSize;
			byte[] byReadData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}

			try
			{
				// Only the element number in the ticket is advanced before the values from start
				// to end are read, as in ChangeCurrentValueSymbolArray.
				nDevNum = nEndArrayNo - nStartArrayNo + 1;
				if (!ConvertAccessTicketArraySymbol(ref byAccessTicket, nStartArrayNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				if (!GetDataSizeSymbol(nDataSize, nDevNum, out byDataSize, out nReadDataSize))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				try
				{
					ReadCurrentValue(byAccessTicket, byDataSize, nDevNum, nReadDataSize, out byReadData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}

				if (!ConvertReadDataSymbol(nDataSize, nDevNum, byReadData, out ReadDataArray))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
			}

		}
		//=======================
		/// <summary>
		/// データサイズ取得
		/// </summary>
		/// <param name="byDevcode"></param>
		/// <param name="nDevNum"></param>
		/// <param name="byDataSize"></param>
		/// <param name="nReadDataSize"></param>
		/// <returns></returns>
		private bool GetDataSize(byte byDevcode, int nDevNum,
								  out byte byDataSize, out int nReadDataSize)
		{
			byDataSize = 0;
			nReadDataSize = 0;

			switch (byDevcode)
			{
				// ビット
				case Device.MSP1_code:
				case Device.MSP2_code:
				case Device.X_code:
				case Device.Y_code:
				case Device.M_code:
				case Device.MBIG_code:
				case Device.S_code:
				case Device.SBIG_code:
				case Device.EM_code:
				case Device.MSP1_kcode:
				case Device.MSP2_kcode:
				case Device.MBIG_kcode:
				case Device.SBIG_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_BIT;

					// Bit devices read ceil(n / 8) bytes, with a minimum of one: 7 bits read 1
					// byte, 8 read 1, and 20 read 3.
					if (nDevNum < 8)
					{
						nReadDataSize = 1;
					}
					else
					{
						nReadDataSize = nDevNum / 8;

						if (nDevNum % 8 != 0)
						{
							nReadDataSize++;
						}
					}
					break;
				// 整数
				case Device.DSP_code:
				case Device.I_code:
				case Device.Q_code:
				case Device.D_code:
				case Device.ED_code:
				case Device.EH_code:
				case Device.DSP_kcode:
				case Device.D_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					// The other device types read a fixed width per value: 4 bytes for integers
					// and reals, 8 for doubles, 16 per timer, 12 per counter, 12 per date, 16 per
					// time and 32 per PID.
					nReadDataSize = 1 * 4 * nDevNum;
					break;
				// 実数
				case Device.F_code:
				case Device.EF_code:
				case Device.F_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					nReadDataSize = 1 * 4 * nDevNum;
					break;
				// 倍精度実数
				case Device.R_code:
				case Device.ER_code:
				case Device.R_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_64BIT;
					nReadDataSize = 1 * 8 * nDevNum;
					break;
				// タイマ
				case Device.T_code:
				case Device.T_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_TIMER;
					nReadDataSize = (sizeof(int) * 4) * nDevNum;
					break;
				// カウンタ
				case Device.C_code:
				case Device.C_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_COUNTER;
					nReadDataSize = (sizeof(int) * 3) * nDevNum;
					break;
				// 日付
				case Device.N_code:
				case Device.N_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_DATE;
					nReadDataSize = (sizeof(int) * 3) * nDevNum;
					break;
				// 時刻
				case Device.J_code:
				case Device.J_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_TIME;
					nReadDataSize = (sizeof(int) * 4) * nDevNum;
					break;
				// PID
				case Device.U_code:
				case Device.U_kcode:
					byDataSize = (int)DataLength.DATA_SIZE_PID;
					nReadDataSize = (sizeof(int) * 8) * nDevNum;
					break;
				default:
					return false;
			}
			return true;
		}
		//==================
		/// <summary>
		/// データサイズ取得
		/// </summary>
		/// <param name="byDevcode"></param>
		/// <param name="nStrID"></param>
		/// <param name="byDataSize"></param>
		/// <param name="nReadDataSize"></param>
		/// <returns></returns>
		private bool GetDataSizeStructMember(byte byDevcode, int nStrID, out byte byDataSize, out int nReadDataSize)
		{
			byDataSize = 0;
			nReadDataSize = 0;

			switch (byDevcode)
			{
				// タイマ
				case Device.T_code:
				case Device.T_kcode:
					// Timer members 1-2 and 6-7 read 4 bytes, member 3 reads 2 bytes as 16-bit,
					// member 0 reads the whole 16-byte timer, and any other ID reads one byte.
					if ((nStrID >= 1 && nStrID <= 2) || (nStrID >= 6 && nStrID <= 7))
					{
						byDataSize = (int)DataLength.DATA_SIZE_32BIT;
						nReadDataSize = sizeof(int);
					}
					else if (nStrID == 3)
					{
						byDataSize = (int)DataLength.DATA_SIZE_16BIT;
						nReadDataSize = sizeof(short);
					}
					else if (nStrID == 0)
					{
						byDataSize = (int)DataLength.DATA_SIZE_TIMER;
						nReadDataSize = (sizeof(int) * 4);
					}
					else
					{
						byDataSize = (int)DataLength.DATA_SIZE_BIT;
						nReadDataSize = sizeof(byte);
					}
					break;
				// カウンタ
				case Device.C_code:
				case Device.C_kcode:
					// Counter members 1-2 read 4 bytes, member 0 reads the whole 12-byte counter,
					// and any other ID reads one byte.
					if (nStrID >= 1 && nStrID <= 2)
					{
						byDataSize = (int)DataLength.DATA_SIZE_32BIT;
						nReadDataSize = sizeof(int);
					}
					else if (nStrID == 0)
					{
						byDataSize = (int)DataLength.DATA_SIZE_COUNTER;
						nReadDataSize = (sizeof(int) * 3);
					}
					else
					{
						byDataSize = (int)DataLength.DATA_SIZE_BIT;
						nReadDataSize = sizeof(byte);
					}
					break;
				// 日付
				case Device.N_code:
				case Device.N_kcode:
					// Date and time members read 4 bytes, except member 0, which reads the whole
					// 12- or 16-byte structure.
					if (nStrID == 0)
					{
						byDataSize = (int)DataLength.DATA_SIZE_DATE;
						nReadDataSize = (sizeof(int) * 3);
					}
					else
					{
						byDataSize = (int)DataLength.DATA_SIZE_32BIT;
						nReadDataSize = sizeof(int);
					}
					break;
				// 時刻
				case Device.J_code:
				case Device.J_kcode:
					if (nStrID == 0)
					{
						byDataSize = (int)DataLength.DATA_SIZE_TIME;
						nReadDataSize = (sizeof(int) * 4);
					}
					else
					{
						byDataSize = (int)DataLength.DATA_SIZE_32BIT;
						nReadDataSize = sizeof(int);
					}
					break;
				// PID
				case Device.U_code:
				case Device.U_kcode:
					// PID members 1-7 read 4 bytes, member 0 reads the whole 32-byte entry, and
					// flag IDs read one byte.
					if (nStrID >= 1 && nStrID <= 7)
					{
						byDataSize = (int)DataLength.DATA_SIZE_32BIT;
						nReadDataSize = sizeof(int);
					}
					else if (nStrID == 0)
					{
						byDataSize = (int)DataLength.DATA_SIZE_PID;
						nReadDataSize = (sizeof(int) * 8);
					}
					else
					{
						byDataSize = (int)DataLength.DATA_SIZE_BIT;
						nReadDataSize = sizeof(byte);
					}
					break;
				default:
					return false;
			}
			return true;
		}
		//==================
		/// <summary>
		/// データサイズ取得
		/// 変数のサイズを指定する場合の関数
		/// </summary>
		/// <param name="nDataSize"></param>
		/// <param name="nDevNum"></param>
		/// <param name="byDataSize"></param>
		/// <param name="nReadDataSize"></param>
		/// <returns></returns>
		private bool GetDataSizeSymbol(int nDataSize, int nDevNum,
										out byte byDataSize, out int nReadDataSize)
		{
			byDataSize = 0;
			nReadDataSize = 0;

			switch (nDataSize)
			{
				case (int)DataLength.DATA_SIZE_BIT:
					byDataSize = (int)DataLength.DATA_SIZE_BIT;
					// The bit rounding matches GetDataSize; 16-bit values take 2 bytes each and
					// 32-bit values 4 bytes each.
					if (nDevNum < 8)
					{
						nReadDataSize = 1;
					}
					else
					{
						nReadDataSize = nDevNum / 8;
						if (nDevNum % 8 != 0)
						{
							nReadDataSize++;
						}
					}
					break;
				case (int)DataLength.DATA_SIZE_16BIT:
					byDataSize = (int)DataLength.DATA_SIZE_16BIT;
					nReadDataSize = sizeof(short) * nDevNum;
					break;
				case (int)DataLength.DATA_SIZE_32BIT:
					byDataSize = (int)DataLength.DATA_SIZE_32BIT;
					nReadDataSize = sizeof(int) * nDevNum;
					break;
				default:
					return false;
			}
			return true;
		}
		//===================
		/// <summary>
		/// カレント値取得:コマンドを送って返信
		/// </summary>
		/// <param name="byAccessTicket"></param>
		/// <param name="byDataSize"></param>
		/// <param name="nDevNum"></param>
		/// <param name="nReadDataSize"></param>
		/// <param name="byReadData"></param>
		private void ReadCurrentValue(byte[] byAccessTicket, byte byDataSize, int nDevNum,
				   int nReadDataSize, out byte[] byReadData)
		{
			byte[] bySetData = new byte[2];
			bySetData = BitConverter.GetBytes((short)nDevNum);

			// The request uses the write layout without values: command number, size code, 16-bit
			// count and the ticket.
			byte[] byReadCurrentValue = new byte[1 + 1 + sizeof(short) + Constants.AccessTicketSize];
			byte[] bySendCmd;

			int iStar = 0;
			byReadCurrentValue[iStar] = (byte)CmdNo.CurCurrentDataShow;
			iStar = iStar + Marshal.SizeOf((byte)CmdNo.CurCurrentDataShow);
			byReadCurrentValue[iStar] = byDataSize;
			iStar = iStar + Marshal.SizeOf(byDataSize);

			Array.Copy(bySetData, 0, byReadCurrentValue, iStar, bySetData.Length);
			iStar = iStar + bySetData.Length;
			Array.Copy(byAccessTicket, 0, byReadCurrentValue, iStar, byAccessTicket.Length);
			iStar = iStar + byAccessTicket.Length;

			bySendCmd = CreateSendCmd(byReadCurrentValue);

			int nReceiveCmdSize;

			MemoryStream mst;
			try
			{
				// The expected reply length is the fixed reply size plus the data bytes, so a
				// larger count waits for a longer reply.
				mst = parse(bySendCmd.Length, bySendCmd, (IpcCmd.GetCurrentValueRepSize + nReadDataSize), out nReceiveCmdSize, Constants.CmdDefaltRepWait);
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ushort)ErrorCode.RES_ERR_READ_VAR_DATA;
				throw e;
			}

			if (mst == null)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			BinaryReader br_mst = new BinaryReader(mst);

			ushort wSum = GetCheckSum(mst, nReceiveCmdSize - 4);
			int nCmdNo;
			byte[] temp_bySetData = new byte[bySetData.Length];
			byReadData = new byte[nReadDataSize];
			byte[] temp_byAccessTicket = new byte[Constants.AccessTicketSize];

			nCmdNo = br_mst.ReadByte();
			if (!CheckCmdNo((int)CmdNo.CurCurrentDataShow, nCmdNo))
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			br_mst.ReadBytes(IpcCmd.StatusDataSize);

			nCmdNo = br_mst.ReadByte();
			// The reply echoes the size code, the count and the ticket, and each must match the
			// request before the data bytes are taken.
			if (nCmdNo != byDataSize)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			temp_bySetData = br_mst.ReadBytes(temp_bySetData.Length);
			for (int i = 0; i < bySetData.Length; i++)
			{
				if (bySetData[i] != temp_bySetData[i])
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}

			temp_byAccessTicket = br_mst.ReadBytes(Constants.AccessTicketSize);
			for (int i = 0; i < Constants.AccessTicketSize; i++)
			{
				if (byAccessTicket[i] != temp_byAccessTicket[i])
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}

			// Exactly nReadDataSize bytes are taken here, the count the size lookup produced for
			// this request.
			byReadData = br_mst.ReadBytes(byReadData.Length);
			if (wSum != br_mst.ReadUInt16())
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			if (br_mst.ReadByte() != MonitorConst.CR)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.LF)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}
		}
		//=========================
		/// <summary>
		/// データサイズから推測する処理
		/// </summary>
		/// <param name="byDevcode"></param>
		/// <param name="nDevNum"></param>
		/// <param name="nStrID"></param>
		/// <param name="byReadData"></param>
		/// <param name="ReadDataArray"></param>
		/// <returns></returns>
		public bool ConvertReadData(byte byDevcode, int nDevNum, int nStrID, byte[] byReadData, out object[] ReadDataArray)
		{
			ReadDataArray = null;

			int devAryNum;
			int dataAry, datasu, datasuc, databyte;
			bool[] boolData;
			int[] intData;
			byte[] byConv;

			float[] fData;
			byte[] byFCnv;

			double[] dData;
			byte[] byDCnv;

			TimerStruct[] TimerData;
			CounterStruct[] CounterData;
			DateStruct[] DateData;
			TimeStruct[] TimeData;
			PIDStruct[] PIDData;

			int databyC, iStart;

			switch (byDevcode)
			{
				// ビット
				case Device.MSP1_code:
				case Device.MSP2_code:
				case Device.X_code:
				case Device.Y_code:
				case Device.M_code:
				case Device.MBIG_code:
				case Device.S_code:
				case Device.SBIG_code:
				case Device.EM_code:
				case Device.MSP1_kcode:
				case Device.MSP2_kcode:
				case Device.MBIG_kcode:
				case Device.SBIG_kcode:

					// Bits are unpacked least significant bit first from ceil(n/8) bytes, stopping
					// after n values. For n = 10, bytes 0x05 and 0x02 give true, false, true, five
					// false, then false, true.
					if (nDevNum < 8)
					{
						devAryNum = nDevNum;
						dataAry = 1;
					}
					else
					{
						devAryNum = nDevNum;
						dataAry = nDevNum / 8;

						if (nDevNum % 8 != 0)
						{
							dataAry++;
						}
					}

					boolData = new bool[devAryNum];
					databyte = 0;

					for (datasu = 0; datasu < dataAry; datasu++)
					{
						for (datasuc = 0; datasuc < 8; datasuc++)
						{
							if (((byReadData[datasu] >> datasuc) & 0x1) == 0x0)
							{
								boolData[databyte] = false;
							}
							else
							{
								boolData[databyte] = true;
							}
							databyte++;

							if (boolData.Length <= databyte)
							{
								break;
							}
						}
					}

					ReadDataArray = new object[boolData.Length];

					for (int i = 0; i < boolData.Length; i++)
					{
						ReadDataArray[i] = boolData[i];
					}
					break;
				// 整数
				case Device.DSP_code:
				case Device.I_code:
				case Device.Q_code:
				case Device.D_code:
				case Device.ED_code:
				case Device.EH_code:
				case Device.DSP_kcode:
				case Device.D_kcode:

					intData = new int[nDevNum];
					byConv = new byte[sizeof(int)];

					// Integers, floats and doubles are read back to back from offset 0 in
					// BitConverter byte order.
					for (datasu = 0; datasu < nDevNum; datasu++)
					{
						Array.Copy(byReadData, datasu * sizeof(int), byConv, 0, byConv.Length);
						intData[datasu] = BitConverter.ToInt32(byConv, 0);
					}

					ReadDataArray = new object[intData.Length];

					for (int i = 0; i < intData.Length; i++)
					{
						ReadDataArray[i] = intData[i];
					}
					break;

				// 実数
				case Device.F_code:
				case Device.EF_code:
				case Device.F_kcode:

					fData = new float[nDevNum];
					byFCnv = new byte[sizeof(float)];

					for (datasu = 0; datasu < nDevNum; datasu++)
					{
						Array.Copy(byReadData, datasu * sizeof(float), byFCnv, 0, byFCnv.Length);
						fData[datasu] = BitConverter.ToSingle(byFCnv, 0);
					}

					ReadDataArray = new object[fData.Length];

					for (int i = 0; i < fData.Length; i++)
					{
						ReadDataArray[i] = fData[i];
					}
					break;
				// 倍精度実数
				case Device.R_code:
				case Device.ER_code:
				case Device.R_kcode:

					dData = new double[nDevNum];
					byDCnv = new byte[sizeof(double)];

					for (datasu = 0; datasu < nDevNum; datasu++)
					{
						Array.Copy(byReadData, datasu * sizeof(double), byDCnv, 0, byDCnv.Length);
						dData[datasu] = BitConverter.ToDouble(byDCnv, 0);
					}

					ReadDataArray = new object[dData.Length];

					for (int i = 0; i < dData.Length; i++)
					{
						ReadDataArray[i] = dData[i];
					}
					break;
				// タイマ
				case Device.T_code:
				case Device.T_kcode:
					// For timers, the member ID decides the decoding: value members give ints,
					// flag members give booleans, and Entire gives TimerStruct values. Any other
					// ID returns false.
					switch ((Device.TimerMember)nStrID)
					{
						case Device.TimerMember.PT:
						case Device.TimerMember.ET:
						case Device.TimerMember.ET2:
						case Device.TimerMember.TB:

							intData = new int[nDevNum];
							byConv = new byte[sizeof(int)];

							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								Array.Copy(byReadData, datasu * sizeof(int), byConv, 0, byConv.Length);
								intData[datasu] = BitConverter.ToInt32(byConv, 0);
							}

							ReadDataArray = new object[intData.Length];

							for (int i = 0; i < intData.Length; i++)
							{
								ReadDataArray[i] = intData[i];
							}
							break;

						case Device.TimerMember.Q:
						case Device.TimerMember.TI:
						case Device.TimerMember.R:
							// For a single flag member (a count of up to 16), one boolean is taken
							// from bit 0 of the first byte, matching the one-byte flag read sized
							// by GetDataSizeStructMember.
							if (nDevNum <= 16)
							{
								devAryNum = 1;
								dataAry = 1;
							}
							else
							{
								devAryNum = nDevNum;
								dataAry = nDevNum / 16;
							}

							boolData = new bool[devAryNum];
							databyte = 0;

							for (datasu = 0; datasu < dataAry; datasu++)
							{
								for (datasuc = 0; datasuc < 8; datasuc++)
								{
									if (((byReadData[datasu] >> datasuc) & 0x1) == 0x0)
									{
										boolData[databyte] = false;
									}
									else
									{
										boolData[databyte] = true;
									}
									databyte++;

									if (boolData.Length <= databyte)
									{
										break;
									}
								}
							}

							ReadDataArray = new object[boolData.Length];
							for (int i = 0; i < boolData.Length; i++)
							{
								ReadDataArray[i] = boolData[i];
							}
							break;
						// Entire mirrors ConvertCurrentData's 16-byte timer record: TB is the low
						// 16 bits of the fourth word, and Q, TI and R come from bits 31, 30 and
						// 29. The word 0xC0000064 gives TB 100, Q and TI true, and R false.
						case Device.TimerMember.Entire:
							TimerData = new TimerStruct[nDevNum];

							iStart = 0;
							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								databyC = 0;
								TimerData[datasu].PT = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								TimerData[datasu].ET = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								TimerData[datasu].ET2 = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);

								databyC = BitConverter.ToInt32(byReadData, iStart);
								TimerData[datasu].TB = databyC & 0xffff;
								// databyC is an int, so this test widens both sides to long. The
								// mask still isolates bit 31 only.
								if ((databyC & 0x80000000) == 0x80000000)
								{
									TimerData[datasu].Q = true;
								}
								if ((databyC & 0x40000000) == 0x40000000)
								{
									TimerData[datasu].TI = true;
								}
								if ((databyC & 0x20000000) == 0x20000000)
								{
									TimerData[datasu].R = true;
								}
								iStart = iStart + sizeof(int);
							}

							ReadDataArray = new object[TimerData.Length];

							for (int i = 0; i < TimerData.Length; i++)
							{
								ReadDataArray[i] = TimerData[i];
							}
							break;
						default:
							return false;
					}
					break;
				// カウンタ
				case Device.C_code:
				case Device.C_kcode:
					switch ((Device.CounterMember)nStrID)
					{
						case Device.CounterMember.PV:
						case Device.CounterMember.CV:

							intData = new int[nDevNum];
							byConv = new byte[sizeof(int)];

							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								Array.Copy(byReadData, datasu * sizeof(int), byConv, 0, byConv.Length);
								intData[datasu] = BitConverter.ToInt32(byConv, 0);
							}

							ReadDataArray = new object[intData.Length];
							for (int i = 0; i < intData.Length; i++)
							{
								ReadDataArray[i] = intData[i];
							}
							break;
						case Device.CounterMember.Q:
						case Device.CounterMember.QD:
						case Device.CounterMember.QU:
						case Device.CounterMember.UP:
						case Device.CounterMember.R:
							if (nDevNum <= 16)
							{
								devAryNum = 1;
								dataAry = 1;
							}
							else
							{
								devAryNum = nDevNum;
								dataAry = nDevNum / 16;
							}
							boolData = new bool[devAryNum];
							databyte = 0;

							for (datasu = 0; datasu < dataAry; datasu++)
							{
								for (datasuc = 0; datasuc < 8; datasuc++)
								{
									if (((byReadData[datasu] >> datasuc) & 0x1) == 0x0)
									{
										boolData[databyte] = false;
									}
									else
									{
										boolData[databyte] = true;
									}
									databyte++;

									if (boolData.Length <= databyte)
									{
										break;
									}
								}
							}

							ReadDataArray = new object[boolData.Length];
							for (int i = 0; i < boolData.Length; i++)
							{
								ReadDataArray[i] = boolData[i];
							}
							break;
						// Counter Entire reads PV, CV and a flag word with Q, QD, QU, UP and R in
						// bits 31 down to 27, the inverse of the write layout.
						case Device.CounterMember.Entire:
							CounterData = new CounterStruct[nDevNum];

							iStart = 0;
							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								databyC = 0;
								CounterData[datasu].PV = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								CounterData[datasu].CV = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);

								databyC = BitConverter.ToInt32(byReadData, iStart);
								if ((databyC & 0x80000000) == 0x80000000)
								{
									CounterData[datasu].Q = true;
								}
								if ((databyC & 0x40000000) == 0x40000000)
								{
									CounterData[datasu].QD = true;
								}
								if ((databyC & 0x20000000) == 0x20000000)
								{
									CounterData[datasu].QU = true;
								}
								if ((databyC & 0x10000000) == 0x10000000)
								{
									CounterData[datasu].UP = true;
								}
								if ((databyC & 0x08000000) == 0x08000000)
								{
									CounterData[datasu].R = true;
								}
								iStart = iStart + sizeof(int);
							}

							ReadDataArray = new object[CounterData.Length];

							for (int i = 0; i < CounterData.Length; i++)
							{
								ReadDataArray[i] = CounterData[i];
							}
							break;
						default:
							return false;
					}
					break;
				// 日付
				case Device.N_code:
				case Device.N_kcode:
					// Named date and time members give ints; Entire gives structures of 3 or 4
					// ints per value.
					switch ((Device.DateMember)nStrID)
					{
						case Device.DateMember.YR:
						case Device.DateMember.MO:
						case Device.DateMember.DAY:

							intData = new int[nDevNum];
							byConv = new byte[sizeof(int)];

							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								Array.Copy(byReadData, datasu * sizeof(int), byConv, 0, byConv.Length);
								intData[datasu] = BitConverter.ToInt32(byConv, 0);
							}

							ReadDataArray = new object[intData.Length];

							for (int i = 0; i < intData.Length; i++)
							{
								ReadDataArray[i] = intData[i];
							}
							break;

						case Device.DateMember.Entire:
							DateData = new DateStruct[nDevNum];

							iStart = 0;
							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								DateData[datasu].YR = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								DateData[datasu].MO = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								DateData[datasu].DAY = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
							}

							ReadDataArray = new object[DateData.Length];

							for (int i = 0; i < DateData.Length; i++)
							{
								ReadDataArray[i] = DateData[i];
							}
							break;
						default:
							return false;
					}
					break;
				// 時刻
				case Device.J_code:
				case Device.J_kcode:
					switch ((Device.TimeMember)nStrID)
					{
						case Device.TimeMember.HR:
						case Device.TimeMember.MIN:
						case Device.TimeMember.SEC:
						case Device.TimeMember.MS:

							intData = new int[nDevNum];
							byConv = new byte[sizeof(int)];

							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								Array.Copy(byReadData, datasu * sizeof(int), byConv, 0, byConv.Length);
								intData[datasu] = BitConverter.ToInt32(byConv, 0);
							}

							ReadDataArray = new object[intData.Length];

							for (int i = 0; i < intData.Length; i++)
							{
								ReadDataArray[i] = intData[i];
							}
							break;

						case Device.TimeMember.Entire:
							TimeData = new TimeStruct[nDevNum];

							iStart = 0;
							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								TimeData[datasu].HR = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								TimeData[datasu].MIN = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								TimeData[datasu].SEC = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								TimeData[datasu].MS = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
							}

							ReadDataArray = new object[TimeData.Length];

							for (int i = 0; i < TimeData.Length; i++)
							{
								ReadDataArray[i] = TimeData[i];
							}
							break;
						default:
							return false;
					}
					break;
				// PID
				case Device.U_code:
				case Device.U_kcode:
					// PID value members, including Reserve, give ints; flag members give booleans;
					// Entire gives PIDStruct values.
					switch ((Device.PIDMember)nStrID)
					{
						case Device.PIDMember.KP:
						case Device.PIDMember.TR:
						case Device.PIDMember.TD:
						case Device.PIDMember.PA:
						case Device.PIDMember.BA:
						case Device.PIDMember.ST:
						case Device.PIDMember.Reserve:

							intData = new int[nDevNum];
							byConv = new byte[sizeof(int)];

							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								Array.Copy(byReadData, datasu * sizeof(int), byConv, 0, byConv.Length);
								intData[datasu] = BitConverter.ToInt32(byConv, 0);
							}

							ReadDataArray = new object[intData.Length];
							for (int i = 0; i < intData.Length; i++)
							{
								ReadDataArray[i] = intData[i];
							}
							break;
						case Device.PIDMember.Q:
						case Device.PIDMember.UO:
						case Device.PIDMember.TO:
						case Device.PIDMember.PF:
						case Device.PIDMember.IF:
							if (nDevNum <= 16)
							{
								devAryNum = 1;
								dataAry = 1;
							}
							else
							{
								devAryNum = nDevNum;
								dataAry = nDevNum / 16;
							}
							boolData = new bool[devAryNum];
							databyte = 0;

							for (datasu = 0; datasu < dataAry; datasu++)
							{
								for (datasuc = 0; datasuc < 8; datasuc++)
								{
									if (((byReadData[datasu] >> datasuc) & 0x1) == 0x0)
									{
										boolData[databyte] = false;
									}
									else
									{
										boolData[databyte] = true;
									}
									databyte++;

									if (boolData.Length <= databyte)
									{
										break;
									}
								}
							}
							ReadDataArray = new object[boolData.Length];
							for (int i = 0; i < boolData.Length; i++)
							{
								ReadDataArray[i] = boolData[i];
							}
							break;
						// PID Entire reads seven ints and a flag word with Q, UO, TO, PF and IF in
						// bits 31 down to 27, 32 bytes per entry.
						case Device.PIDMember.Entire:
							PIDData = new PIDStruct[nDevNum];

							iStart = 0;
							for (datasu = 0; datasu < nDevNum; datasu++)
							{
								databyC = 0;
								PIDData[datasu].KP = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								PIDData[datasu].TR = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								PIDData[datasu].TD = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								PIDData[datasu].PA = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								PIDData[datasu].BA = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								PIDData[datasu].ST = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);
								PIDData[datasu].Reserve = BitConverter.ToInt32(byReadData, iStart);
								iStart = iStart + sizeof(int);

								databyC = BitConverter.ToInt32(byReadData, iStart);
								if ((databyC & 0x80000000) == 0x80000000)
								{
									PIDData[datasu].Q = true;
								}
								if ((databyC & 0x40000000) == 0x40000000)
								{
									PIDData[datasu].UO = true;
								}
								if ((databyC & 0x20000000) == 0x20000000)
								{
									PIDData[datasu].TO = true;
								}
								if ((databyC & 0x10000000) == 0x10000000)
								{
									PIDData[datasu].PF = true;
								}
								if ((databyC & 0x08000000) == 0x08000000)
								{
									PIDData[datasu].IF = true;
								}
								iStart = iStart + sizeof(int);
							}

							ReadDataArray = new object[PIDData.Length];

							for (int i = 0; i < PIDData.Length; i++)
							{
								ReadDataArray[i] = PIDData[i];
							}
							break;

						default:
							return false;
					}
					break;
				default:
					return false;
			}
			return true;
		}
		//========================================
		/// <summary>
		/// データサイズから推測する処理
		/// </summary>
		/// <param name="nDataSize"></param>
		/// <param name="nDevNum"></param>
		/// <param name="byReadData"></param>
		/// <param name="ReadDataArray"></param>
		/// <returns></returns>
		private bool ConvertReadDataSymbol(int nDataSize, int nDevNum, byte[] byReadData, out object[] ReadDataArray)
		{
			ReadDataArray = null;
			int devAryNum;
			int dataAry, datasu, datasuc, databyte;
			bool[] boolData;
			short[] shortData;
			byte[] byConv;
			int[] intData;
			byte[] byIConv;

			switch (nDataSize)
			{
				// Bits unpack the same way as in ConvertReadData; 16-bit values come back as boxed
				// shorts and 32-bit values as boxed ints.
				case (int)DataLength.DATA_SIZE_BIT:
					if (nDevNum < 8)
					{
						devAryNum = nDevNum;
						dataAry = 1;
					}
					else
					{
						devAryNum = nDevNum;
						dataAry = nDevNum / 8;
						if (nDevNum % 8 != 0)
						{
							dataAry++;
						}
					}

					boolData = new bool[devAryNum];
					databyte = 0;

					for (datasu = 0; datasu < dataAry; datasu++)
					{
						for (datasuc = 0; datasuc < 8; datasuc++)
						{
							if (((byReadData[datasu] >> datasuc) & 0x1) == 0x0)
							{
								boolData[databyte] = false;
							}
							else
							{
								boolData[databyte] = true;
							}
							databyte++;
							if (boolData.Length <= databyte)
							{
								break;
							}
						}
					}

					ReadDataArray = new object[boolData.Length];
					for (int i = 0; i < boolData.Length; i++)
					{
						ReadDataArray[i] = boolData[i];
					}
					break;

				case (int)DataLength.DATA_SIZE_16BIT:
					shortData = new short[nDevNum];
					byConv = new byte[sizeof(short)];

					for (datasu = 0; datasu < nDevNum; datasu++)
					{
						Array.Copy(byReadData, datasu * sizeof(short), byConv, 0, byConv.Length);
						shortData[datasu] = BitConverter.ToInt16(byConv, 0);
					}

					ReadDataArray = new object[shortData.Length];
					for (int i = 0; i < shortData.Length; i++)
					{
						ReadDataArray[i] = shortData[i];
					}
					break;

				case (int)DataLength.DATA_SIZE_32BIT:
					intData = new int[nDevNum];
					byIConv = new byte[sizeof(int)];

					for (datasu = 0; datasu < nDevNum; datasu++)
					{
						Array.Copy(byReadData, datasu * sizeof(int), byIConv, 0, byIConv.Length);
						intData[datasu] = BitConverter.ToInt32(byIConv, 0);
					}

					ReadDataArray = new object[intData.Length];
					for (int i = 0; i < intData.Length; i++)
					{
						ReadDataArray[i] = intData[i];
					}
					break;
				default:
					return false;
			}
			return true;
		}
		//=================================
		/// <summary>
		/// ブロックリードを実行する処理
		/// 読み込みたい変数エリアの取得
		/// </summary>
		/// <param name="byDevcode"></param>
		/// <param name="ReadDataBlock"></param>
		public void ReadVarBlock(byte byDevcode, out object[] ReadDataBlock)
		{
			int nDevNum, nAllSize, nGetSize, nAll;
			byte byGetBlockNum;
			byte byDataSize, byBlockNum, byAllBlockNum;
			byte[] byVarData, byWriteData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}

			try
			{
				// The whole area of the device is read: GetDeviceNum gives the point count and
				// GetDataSize its byte length. For example, 256 X bits give 32 bytes and 512
				// timers give 8192 bytes.
				if (!GetDeviceNum(byDevcode, out nDevNum))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				if (!GetDataSize(byDevcode, nDevNum, out byDataSize, out nAll))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}

				byWriteData = new byte[nAll];


				nAllSize = 0;
				byGetBlockNum = 1;

				while (true)
				{
					try
					{
						// Each block is requested with a wait of 10, and its errors are relabelled
						// RES_ERR_READ_VAR_DATA. A block number mismatch aborts rather than
						// retrying.
						ReceiveVarBlock(byDevcode, byGetBlockNum, out byBlockNum, out byAllBlockNum,
							out nGetSize, out byVarData, 10);
					}
					catch (MonitorDllException e)
					{
						e.uErrorCode = (ushort)ErrorCode.RES_ERR_READ_VAR_DATA;
						throw e;
					}

					if (byGetBlockNum != byBlockNum)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}

					// Blocks are appended at the running offset. CopyTo throws ArgumentException
					// if a block would run past the end of byWriteData.
					byVarData.CopyTo(byWriteData, nAllSize);

					if (byBlockNum == byAllBlockNum) break;
					byGetBlockNum++;
					nAllSize = nAllSize + nGetSize;
				}

				if (!ConvertReadData(byDevcode, nDevNum, 0, byWriteData, out ReadDataBlock))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
					throw exception;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
						throw exception;
					}
				}
			}

		}
		//============================
		/// <summary>
		/// コマンドを送る処理
		/// </summary>
		/// <param name="nDevCode"></param>
		/// <param name="byGetBlockNum"></param>
		/// <param name="byBlockNum"></param>
		/// <param name="byAllBlockNum"></param>
		/// <param name="nDataSize"></param>
		/// <param name="byVarData"></param>
		/// <param name="nWait"></param>
		public void ReceiveVarBlock(int nDevCode, byte byGetBlockNum,
										out byte byBlockNum, out byte byAllBlockNum,
										out int nDataSize, out byte[] byVarData, int nWait)
		{
			byte[] bySendCmd;
			// The request is 4 bytes: EOT, the device code as 16 bits, and the block number.
			byte[] byGetVarBlock = new byte[2 + sizeof(short)];

			byGetVarBlock[0] = (byte)ASCII_ControlCode.EOT;

			byte[] byDevcode = new byte[sizeof(short)];
			byDevcode = BitConverter.GetBytes((ushort)nDevCode);
			Array.Copy(byDevcode, 0, byGetVarBlock, 1, byDevcode.Length);

			byGetVarBlock[3] = byGetBlockNum;

			bySendCmd = CreateSendCmd(byGetVarBlock);

			int nReceiveCmdSize, nBufLength;

			if (gbLANTrans)
				nBufLength = 69652;
			else
				nBufLength = Constants.UsbTransMax;

			MemoryStream mst;
			try
			{
				mst = parse(bySendCmd.Length, bySendCmd, nBufLength, out nReceiveCmdSize, nWait);
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ushort)ErrorCode.RES_ERR_READ_VAR_DATA;
				throw e;
			}
			if (mst == null)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			BinaryReader br_mst = new BinaryReader(mst);

			int nCmdPos;

			if (nReceiveCmdSize == Constants.UsbTransMax)
			{
				nCmdPos = 5;
			}
			else
			{
				nCmdPos = 4;
			}

			ushort wSumCalc;
			wSumCalc = GetCheckSum(mst, nReceiveCmdSize - nCmdPos);

			int nCmdNo;
			nCmdNo = br_mst.ReadByte();
			if (!CheckCmdNo((int)CmdNo.VarRead, nCmdNo))
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			br_mst.ReadBytes(IpcCmd.StatusDataSize);

			// The reply echoes the device code as a signed 16-bit value, which must equal the
			// requested code.
			if (br_mst.ReadInt16() != nDevCode)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			byAllBlockNum = br_mst.ReadByte();
			byBlockNum = br_mst.ReadByte();

			nDataSize = br_mst.ReadInt32();

			if (nDataSize < 0 || nDataSize > mst.Length - mst.Position)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}

			byVarData = new byte[nDataSize];
			byVarData = br_mst.ReadBytes(nDataSize);

			if (wSumCalc != br_mst.ReadUInt16())
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.CR)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.LF)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_READ_VAR_DATA);
				throw exception;
			}
		}
		//==============================
		/// <summary>
		/// 読み出すデバイスの数を求める
		/// デバイスコードからデバイスの点数を求める
		/// </summary>
		/// <param name="byDevcode"></param>
		/// <param name="nDevNum"></param>
		/// <returns></returns>
		private bool GetDeviceNum(byte byDevcode, out int nDevNum)
		{
			nDevNum = 0;

			// Point counts per device code: some come from Device constants, others are fixed at
			// 256, 512, 64 or 128. An unknown code returns false.
			switch (byDevcode)
			{
				case Device.S_code:
					nDevNum = Device.S_num;
					break;
				case Device.MSP1_code:
				case Device.MSP2_code:
				case Device.X_code:
				case Device.Y_code:
				case Device.ED_code:
				case Device.MSP1_kcode:
				case Device.MSP2_kcode:
					nDevNum = 256;
					break;
				case Device.M_code:
					nDevNum = Device.M_num;
					break;
				case Device.MBIG_code:
				case Device.MBIG_kcode:
					nDevNum = Device.MBIG_num;
					break;
				case Device.SBIG_code:
				case Device.SBIG_kcode:
					nDevNum = Device.SBIG_num;
					break;
				case Device.DSP_code:
				case Device.T_code:
				case Device.C_code:
				case Device.EM_code:
				case Device.DSP_kcode:
				case Device.T_kcode:
				case Device.C_kcode:
					nDevNum = 512;
					break;
				case Device.D_code:
				case Device.D_kcode:
					nDevNum = Device.D_num;
					break;
				case Device.I_code:
				case Device.Q_code:
				case Device.N_code:
				case Device.J_code:
				case Device.EH_code:
				case Device.EF_code:
				case Device.ER_code:
				case Device.N_kcode:
				case Device.J_kcode:
					nDevNum = 64;
					break;
				case Device.F_code:
				case Device.R_code:
				case Device.F_kcode:
				case Device.R_kcode:
					nDevNum = 128;
					break;
				case Device.U_code:
				case Device.U_kcode:
					nDevNum = Device.U_num;
					break;
				default:
					return false;
			}
			return true;
		}
		//=============================
		/// <summary>
		/// オンラインエディットの開始処理
		/// </summary>
		/// <returns></returns>
		public OnlineEditState StartOnlineEdit()
		{
			// The result starts as Sucseed and can be changed to Running or LogicMissmatch by the
			// reply; only transport or format problems throw.
			OnlineEditState bResult = OnlineEditState.Sucseed;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}
			}

			try
			{
				byte[] bySendCmd;
				byte[] byOnlineEdit = { (byte)CmdNo.OnlineEdit };
				byte[] byData = new byte[IpcCmd.StatusDataSize];

				bySendCmd = CreateSendCmd(byOnlineEdit);
				int nReceiveCmdSize;

				MemoryStream mst;
				try
				{
					mst = parse(bySendCmd.Length, bySendCmd, IpcCmd.StartOnlineEditRepSize, out nReceiveCmdSize, Constants.CmdDefaltRepWait);
				}
				catch (MonitorDllException e)
				{
					e.uErrorCode = (ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START;
					throw e;
				}
				if (mst == null)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}

				BinaryReader br_mst = new BinaryReader(mst);

				ushort wSumCalc;

				wSumCalc = GetCheckSum(mst, nReceiveCmdSize - 4);

				int nCmdNo;

				nCmdNo = br_mst.ReadByte();
				if (!CheckCmdNo((int)CmdNo.OnlineEdit, nCmdNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}

				byte byRes;
				byRes = br_mst.ReadByte();
				// A LogicEditting result is not an error: it reports Running, and the status block
				// is still read and checked.
				if (byRes == (byte)CServerErrNo.LogicEditting)
				{
					bResult = OnlineEditState.Running;
				}
				else if (byRes != (byte)ErrorCode.RES_NORMAL)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}

				byData = br_mst.ReadBytes(IpcCmd.StatusDataSize);

				MemoryStream mstDataBuf = new MemoryStream(byData);
				BinaryReader brDataBuf = new BinaryReader(mstDataBuf);

				int nID;
				int nEditID;

				nID = brDataBuf.ReadInt16();
				nEditID = brDataBuf.ReadInt16();

				byte byTemp;
				byTemp = brDataBuf.ReadByte();
				// A logic ID or edit count that differs from the table (loaded by StartMonitor, or
				// with the edit count raised by WriteLogicData) gives LogicMissmatch.
				// gCurrentTable must exist, so StartMonitor has to have run.
				if (nID != gCurrentTable.nLogicID ||						// 論理IDが違っている
					 nEditID != gCurrentTable.nEditCount)					// 編集回数が違っている
				{
					bResult = OnlineEditState.LogicMissmatch;
				}
				// Bit 0 of the state byte must be set in this reply; otherwise the start fails
				// with RES_ERR_ONLINE_EDIT_START, even when a mismatch was already noted.
				if ((byTemp & 0x01) != 0x01)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}

				if (wSumCalc != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.CR)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
					throw exception;
				}

				// Both Sucseed and LogicMissmatch mark the edit as started, so EndMonitor will
				// cancel it; Running leaves the flags as they were.
				if (bResult != OnlineEditState.Running)
				{
					gbStartOnlineEdit = true;
					gCurrentTable.bEditFlag = true;
				}
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_START);
						throw exception;
					}
				}
			}

			return bResult;
		}
		//======================================
		/// <summary>
		/// 論理ファイルの転送の開始処理
		/// </summary>
		/// <param name="byLogicData"></param>
		/// <param name="screenInfoArray"></param>
		/// <param name="byVarTableData"></param>
		/// <param name="byInitialTableData"></param>
		public void WriteLogicData(byte[] byLogicData, ScreenStruct[] screenInfoArray, byte[] byVarTableData, byte[] byInitialTableData)
		{
			byte[] byWriteData;

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
					throw exception;
				}
			}

			try
			{
				// The variable table is sent first and then the logic data. Either may be null,
				// and a null one is skipped.
				if (byVarTableData != null)
				{
					try
					{
						WriteDataPacket(Constants.CtrlDeviceDataID, byVarTableData);		// 変数テーブル
					}
					catch (MonitorDllException e)
					{
						e.uErrorCode = (ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE_VAR_TABLE;
						throw e;
					}
				}
				if (byLogicData != null)
				{

					// When an initial table is given, it is appended after the logic data and sent
					// in the same LogicDataID transfer.
					if (byInitialTableData != null)
					{
						byWriteData = new byte[byLogicData.Length + byInitialTableData.Length];

						Array.Copy(byLogicData, 0, byWriteData, 0, byLogicData.Length);
						Array.Copy(byInitialTableData, 0, byWriteData, byLogicData.Length, byInitialTableData.Length);
					}
					else
					{
						byWriteData = new byte[byLogicData.Length];

						Array.Copy(byLogicData, byWriteData, byWriteData.Length);
					}
					try
					{
						WriteDataPacket(Constants.LogicDataID, byWriteData);		// 論理データ
					}
					catch (MonitorDllException e)
					{
						e.uErrorCode = (ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE;
						throw e;
					}
				}

				// The local edit count is raised by one before polling, so CheckWriteCompleted
				// accepts completion only when the device reports the new count; for example, 7
				// becomes 8 and the device must report 8.
				gCurrentTable.nEditCount++;

				try
				{
					OnlineEditState nRet;
					int dwTimeOut;
					int dwTickCount;
					dwTickCount = Environment.TickCount;
					// The timeout is WriteLogicDataTimeoutRetry times the retry count, but never
					// less than WriteLogicDataTimeout, measured in Environment.TickCount
					// milliseconds.
					dwTimeOut = Constants.WriteLogicDataTimeoutRetry * gnMonitorRetry;
					if (dwTimeOut < Constants.WriteLogicDataTimeout) dwTimeOut = Constants.WriteLogicDataTimeout;

					while (true)
					{
						// Each pass sleeps one monitor cycle before asking. Running keeps polling
						// until the timeout, Sucseed ends the loop, and any check failure inside
						// CheckWriteCompleted propagates relabelled RES_ERR_ONLINE_EDIT_WRITE.
						Thread.Sleep(gnMonitorCycle);
						nRet = CheckWriteCompleted();
						if (!OnlineEditState.Sucseed.Equals(nRet))
						{
							if ((Environment.TickCount - dwTickCount) > dwTimeOut)
							{
								exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
								throw exception;
							}
						}
						else
						{
							break;
						}
					}
				}
				catch (MonitorDllException e)
				{
					e.uErrorCode = (ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE;
					throw e;
				}

				// The flags are cleared only after completion. If anything threw, they stay set,
				// and EndMonitor will try to cancel the edit.
				gbStartOnlineEdit = false;
				gCurrentTable.bEditFlag = false;
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
						throw exception;
					}
				}
			}

		}
		//====================================
		/// <summary>
		/// 分割送信
		/// </summary>
		/// <param name="byDataID"></param>
		/// <param name="byData"></param>
		private void WriteDataPacket(byte byDataID, byte[] byData)
		{
			byte[] byWriteData;

			int nBufSize;
			int nSendSize;

			if (!gbLANTrans)
			{
				// The chunk size is 32755 bytes over USB and 65524 bytes over LAN.
				nBufSize = 32755;
			}
			else
			{
				nBufSize = 65524;
			}

			// The chunk count is the length divided by the chunk size, rounded up: 70000 bytes
			// over LAN give 2 chunks, of 65524 and 4476 bytes. Empty data gives 0 chunks, so
			// nothing is sent. Counts and numbers are passed as bytes, numbered from 1.
			int nMaxNum = byData.Length / nBufSize;

			if (byData.Length % nBufSize != 0)
			{
				nMaxNum++;
			}

			int nCntPos = 0;

			for (int i = 0; i < nMaxNum; i++)
			{
				if (byData.Length - nCntPos > nBufSize)
				{
					nSendSize = nBufSize;
				}
				else
				{
					nSendSize = byData.Length - nCntPos;
				}
				byWriteData = new byte[nSendSize];
				Array.Copy(byData, nCntPos, byWriteData, 0, nSendSize);

				try
				{
					// Each chunk carries the total count and its own number, and must be
					// acknowledged before the next one is sent.
					WriteDataPeace(byDataID, (byte)nMaxNum, (byte)(i + 1), nSendSize, byWriteData);
				}
				catch (MonitorDllException e)
				{
					throw e;
				}

				nCntPos = nCntPos + nSendSize;
			}
		}
		//================================
		/// <summary>
		/// 送信を実行し、返信を確認する
		/// </summary>
		/// <param name="byDataID"></param>
		/// <param name="byAllBlockNum"></param>
		/// <param name="bySendBlockNum"></param>
		/// <param name="nDataSize"></param>
		/// <param name="byData"></param>
		private void WriteDataPeace(byte byDataID, byte byAllBlockNum, byte bySendBlockNum, int nDataSize, byte[] byData)
		{
			byte[] bySendCmd;
			// The header is 8 bytes: command number, data ID, block count, block number and an
			// int32 chunk size, followed by the chunk itself.
			byte[] byGetVarBlock = new byte[1 + 1 + 1 + 1 + sizeof(int) + byData.Length];

			int iStar = 0;
			byGetVarBlock[iStar] = (byte)CmdNo.OnlineEditSend;
			iStar = iStar + Marshal.SizeOf((byte)CmdNo.OnlineEditSend);
			byGetVarBlock[iStar] = byDataID;
			iStar = iStar + Marshal.SizeOf(byDataID);
			byGetVarBlock[iStar] = byAllBlockNum;
			iStar = iStar + Marshal.SizeOf(byAllBlockNum);
			byGetVarBlock[iStar] = bySendBlockNum;
			iStar = iStar + Marshal.SizeOf(bySendBlockNum);

			byte[] bTmp = new byte[sizeof(int)];
			bTmp = BitConverter.GetBytes(nDataSize);
			Array.Copy(bTmp, 0, byGetVarBlock, iStar, bTmp.Length);
			iStar = iStar + bTmp.Length;


			Array.Copy(byData, 0, byGetVarBlock, iStar, byData.Length);
			iStar = iStar + byData.Length;

			bySendCmd = CreateSendCmd(byGetVarBlock);

			int nReceiveCmdSize;
			int nTimeOut;

			// Both data IDs get a wait of 10.
			if (byDataID == Constants.CtrlDeviceDataID)
			{
				nTimeOut = 10;
			}
			else
			{
				nTimeOut = 10;
			}

			MemoryStream mst;
			try
			{
				// Because the first byte is OnlineEditSend, parse sleeps 1500 ms after sending
				// this command before it reads the reply.
				mst = parse(bySendCmd.Length, bySendCmd, IpcCmd.WriteLogicDataRepSize, out nReceiveCmdSize, nTimeOut);
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE;
				throw e;
			}
			if (mst == null)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
				throw exception;
			}

			BinaryReader br_mst = new BinaryReader(mst);

			ushort wSumCalc;

			wSumCalc = GetCheckSum(mst, nReceiveCmdSize - 4);

			int nCmdNo;

			nCmdNo = br_mst.ReadByte();  // Response code
			if (!CheckCmdNo((int)CmdNo.OnlineEditSend, nCmdNo))
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
				throw exception;
			}

			if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
				throw exception;
			}

			br_mst.ReadBytes(IpcCmd.StatusDataSize);

			// The reply echoes the block count and the block number, and a mismatch in either
			// fails the write.
			if (byAllBlockNum != br_mst.ReadByte())
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
				throw exception;
			}
			if (bySendBlockNum != br_mst.ReadByte())
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
				throw exception;
			}

			if (wSumCalc != br_mst.ReadUInt16())
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.CR)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.LF)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_WRITE);
				throw exception;
			}
		}
		//=============================
		/// <summary>
		/// 論理ファイル転送後のイニシャル演算結果のチェック
		/// </summary>
		/// <returns></returns>
		public OnlineEditState CheckWriteCompleted()
		{
			// Sends the same MonitorLogic query as IsLogicMonitor, with the WriteCheckRepWait
			// wait, and does not pause any thread itself; WriteLogicData calls it while both
			// threads are already paused.
			OnlineEditState bRet = OnlineEditState.Running;
			byte[] bySendCmd;
			byte[] byCheckWriteCompled = { (byte)CmdNo.MonitorLogic };
			byte[] byData = new byte[IpcCmd.StatusDataSize];

			bySendCmd = CreateSendCmd(byCheckWriteCompled);

			int nReceiveCmdSize;
			MemoryStream mst;

			try
			{
				mst = parse(bySendCmd.Length, bySendCmd, IpcCmd.DummyRepSize, out nReceiveCmdSize, Constants.WriteCheckRepWait);
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK;
				throw e;
			}
			if (mst == null)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK);
				throw exception;
			}

			BinaryReader br_mst = new BinaryReader(mst);

			ushort wSumCalc;

			wSumCalc = GetCheckSum(mst, nReceiveCmdSize - 4);

			int nCmdNo;

			nCmdNo = br_mst.ReadByte();
			if (!CheckCmdNo((int)CmdNo.MonitorLogic, nCmdNo))
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK);
				throw exception;
			}

			if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK);
				throw exception;
			}

			byData = br_mst.ReadBytes(IpcCmd.StatusDataSize);

			MemoryStream mstDataBuf = new MemoryStream(byData);
			BinaryReader brDataBuf = new BinaryReader(mstDataBuf);

			int nID;
			int nEditID;
			byte byTemp;

			nID = brDataBuf.ReadInt16();
			nEditID = brDataBuf.ReadInt16();
			byTemp = brDataBuf.ReadByte();

			// 演算終了をチェック
			if ((byTemp & 0x01) == 0x01)
			{
				// Bit 0 of the state byte set means the calculation is still running. When it is
				// clear, the logic ID and edit count must match the table or the check throws.
				bRet = OnlineEditState.Running;
			}
			else
			{
				if (nID != gCurrentTable.nLogicID)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK);
					throw exception;
				}
				if (nEditID != gCurrentTable.nEditCount)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK);
					throw exception;
				}
				bRet = OnlineEditState.Sucseed;
			}

			if (wSumCalc != br_mst.ReadUInt16())
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.CR)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK);
				throw exception;
			}
			if (br_mst.ReadByte() != MonitorConst.LF)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CHECK);
				throw exception;
			}

			return bRet;
		}
		//==========================================
		/// <summary>
		/// 論理ファイル転送後に、オンラインエディット中断処理
		/// </summary>
		public void CancelOnlineEdit()
		{

			if (gbThreadCreate && monitoringThread != null)
			{
				bool bRet = monitoringThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
					throw exception;
				}
			}
			if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
			{
				bool bRet = monitoringKeepAliveThread.Pause();
				if (!bRet)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
					throw exception;
				}
			}

			try
			{
				byte[] bySendCmd;
				// The request is the single OnlineEditExe command byte. A clean reply clears both
				// edit flags.
				byte[] byCheckWriteCompled = { (byte)CmdNo.OnlineEditExe };

				bySendCmd = CreateSendCmd(byCheckWriteCompled);

				int nReceiveCmdSize;
				MemoryStream mst;
				try
				{
					mst = parse(bySendCmd.Length, bySendCmd, IpcCmd.CancelOnlineEditRepSize, out nReceiveCmdSize, Constants.CmdDefaltRepWait);
				}
				catch (MonitorDllException e)
				{
					e.uErrorCode = (ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL;
					throw e;
				}
				if (mst == null)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
					throw exception;
				}
				BinaryReader br_mst = new BinaryReader(mst);

				ushort wSumCalc;

				wSumCalc = GetCheckSum(mst, nReceiveCmdSize - 4);

				int nCmdNo;

				nCmdNo = br_mst.ReadByte();
				if (!CheckCmdNo((int)CmdNo.OnlineEditExe, nCmdNo))
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
					throw exception;
				}

				if (br_mst.ReadByte() != (byte)ErrorCode.RES_NORMAL)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
					throw exception;
				}

				br_mst.ReadBytes(IpcCmd.StatusDataSize);

				if (wSumCalc != br_mst.ReadUInt16())
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.CR)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
					throw exception;
				}
				if (br_mst.ReadByte() != MonitorConst.LF)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
					throw exception;
				}

				// The flags are cleared only after every reply check has passed, so a failed
				// cancel leaves the edit marked as open.
				gbStartOnlineEdit = false;
				gCurrentTable.bEditFlag = false;
			}
			finally
			{
				if (gbKeepAliveThreadCreate && monitoringKeepAliveThread != null)
				{
					bool bRet = monitoringKeepAliveThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
						throw exception;
					}
				}
				if (gbThreadCreate && monitoringThread != null)
				{
					bool bRet = monitoringThread.Resume();
					if (!bRet)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_ONLINE_EDIT_CANCEL);
						throw exception;
					}
				}
			}

		}
		//=============================

		#endregion オンラインアクセスメソッド
		#endregion publicメソッド
		#region プロトコル処理
		//***********************************
		//* IPCparse 送信受信処理関数
		//*====================================
		//* パラメータ:
		//* int   nSendCmdSize		送信するコマンドのサイズ
		//* byte	*pSendCmd		送信するコマンドのポインタ
		//* int   nRepCmdSize		待機するコマンドのサイズ
		//* int 	*pRetReadSize	読み取ったコマンドのサイズのポインタ
		//* int	 	nWait		待ち時間
		//*====================================
		//* 返り値:	パースしたデータポインタ
		//***********************************
		public MemoryStream parse(int nSendCmdSize, byte[] bySendCmd, int nRepCmdSize, out int nRetReadSize, int nWait)
		{
			MemoryStream mst;
			int nWriteSize;
			int iCnt = 0;
			nRetReadSize = 0;

			// send char
			try
			{
				// The whole framed command is sent with the caller's wait. A send error or a short
				// write becomes RES_ERR_CONNECT_AGP.
				ipc.send(nWait, bySendCmd, nSendCmdSize, out nWriteSize);
			}
			catch (MonitorDllException)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CONNECT_AGP);
				throw exception;
			}

			if (nWriteSize != nSendCmdSize)
			{
				exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CONNECT_AGP);
				throw exception;
			}

			// Over USB, a command whose length is a multiple of 64 is followed by a zero-length
			// send, and a reply of such a length by a zero-length receive. A 64-byte command
			// triggers this; a 65-byte one does not.
			if (!gbLANTrans)
			{
				// データサイズが64の倍数ならダミーを投げる
				if ((bySendCmd.Length % 64) == 0)
				{
					try
					{
						ipc.send(nWait, bySendCmd, 0, out nWriteSize);
					}
					catch (MonitorDllException)
					{
						exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CONNECT_AGP);
						throw exception;
					}
				}
			}

			if (bySendCmd[0] == (byte)CmdNo.OnlineEditSend)
			{
				// コマンドNo9(論理転送)直後にコマンドNo3(変数読み出し)を送信すると
				// 変数読み出しデータを受信できない場合があるため、少し待ち時間を入れる
				System.Threading.Thread.Sleep(1500);
			}
			else
			{
				// 受信・送信のバランスを取るためwaitする(ちょっとだけ)
				System.Threading.Thread.Sleep(1);
			}

			// パケット受信	
			int maxretry = 3 + gnMonitorRetry;
			while (true)
			{
				// Failures and null streams each increase iCnt. The first four attempts run back
				// to back, later ones wait 200 ms, and an iCnt above 3 + gnMonitorRetry throws.
				// With a retry count of 2 there are up to six attempts, the last two after a
				// pause.
				if ((iCnt > 3) && (iCnt <= maxretry))
				{
					// リトライ数を増やし、かつウエイトを入れる
					System.Threading.Thread.Sleep(200);
				}
				else if (iCnt > maxretry)
				{
					exception = new MonitorDllException((ushort)ErrorCode.RES_ERR_CONNECT_AGP);
					throw exception;
				}

				try
				{
					// nRetReadSize is the reply's byte count, which every caller uses to work out
					// its checksum length.
					mst = ipc.receive(nWait, nRepCmdSize, out nRetReadSize);

					if (!gbLANTrans)
					{
						if ((nRetReadSize % 64) == 0)
						{
							int nSize = 0;
							ipc.receive(nWait, 0, out nSize);
						}
					}
				}
				catch (MonitorDllException)
				{
					iCnt++;
					continue;
				}

				// 正しくないデータが出る特別な場合の切り捨て
				if (mst == null)
				{
					iCnt++;
					continue;
				}
				else
				{
					break;
				}
			}
			return mst;
		}

		//***********************************
		/// <summary>
		/// コマンド応答確認 
		/// </summary>
		/// <param name="nCmdNo"></param>
		/// <param name="nGetCmdNo"></param>
		/// <returns></returns>
		public bool CheckCmdNo(int nCmdNo, int nGetCmdNo)
		{
			// A reply whose first byte is RES_UNKNOWN is rejected before the command numbers are
			// compared.
			if (nGetCmdNo == (int)ErrorCode.RES_UNKNOWN)
			{
				return false;
			}
			if (nGetCmdNo != nCmdNo)
			{
				return false;
			}
			return true;
		}

		//***********************************
		/// <summary>
		/// チェックサムを算出し返します
		/// </summary>
		/// <param name="mCheckStream"></param>
		/// <param name="lSize"></param>
		/// <returns></returns>
		public ushort GetCheckSum(System.IO.MemoryStream mCheckStream, long lSize)
		{
			int i;
			ushort wCheckSum = 0;
			// Sums little-endian 16-bit words over the first lSize bytes from the stream's current
			// position, adds an odd trailing byte, and wraps at 65536. The bytes 01 02 03 give
			// 0x0201 + 0x03 = 0x0204.
			BinaryReader br_mst = new BinaryReader(mCheckStream);

			for (i = 0; i < (lSize / 2); i++)
			{
				wCheckSum += br_mst.ReadUInt16();
			}

			if ((lSize % 2) > 0)
			{
				wCheckSum += br_mst.ReadByte();
			}

			// The stream is rewound so the caller's own reader starts again from the first byte
			// after the sum is computed.
			mCheckStream.Seek(0, SeekOrigin.Begin);

			return wCheckSum;
		}
		//***********************************
		/// <summary>
		/// チェックサム＋コントロールコードを付けた 送信配列を作ります
		/// </summary>
		/// <param name="bySendData"></param>
		/// <returns></returns>
		public byte[] CreateSendCmd(byte[] bySendData)
		{
			ushort wSum;
			MemoryStream mst = new MemoryStream(bySendData);
			// The frame is the payload, its 16-bit checksum in BitConverter byte order, then CR
			// and LF, so it is four bytes longer than the payload. The payload 05 gives 05 05 00
			// CR LF on a little-endian machine.
			byte[] bySendCmd = new byte[bySendData.Length + 4];
			byte[] byData = new byte[2];

			wSum = GetCheckSum(mst, mst.Length);
			byData = BitConverter.GetBytes(wSum);

			Array.Copy(bySendData, 0, bySendCmd, 0, bySendData.Length);
			Array.Copy(byData, 0, bySendCmd, bySendData.Length, byData.Length);
			bySendCmd[bySendData.Length + byData.Length] = MonitorConst.CR;
			bySendCmd[bySendData.Length + byData.Length + 1] = MonitorConst.LF;

			return bySendCmd;
		}
		#endregion プロトコル処理
	}
}
