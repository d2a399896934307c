/*
 * Runs a background worker that polls a device's variable table and status block, decodes the
 * status into the shared `monitor.gCurrentTable`, and answers current-value and forced-value reads
 * from byte buffers held by `CurrentTable`. The constructor starts the worker at once. Each poll
 * gathers the table in numbered passes through `RenewCurrentTable`, hands it to
 * `monitor.SetVarTable`, then checks the logic ID, the edit count and the status bits. When the
 * device reports editing in progress, the worker switches to a heartbeat loop built on
 * `SendDummyCmd` until editing ends. The volatile flags `gThreadRun`, `gThreadState` and
 * `gThreadError` are how `Start`, `Pause`, `Resume` and `Stop` talk to the worker. The keep-alive
 * thread is paused around each exchange.
 */
using System;
using System.Threading;
using System.IO;
using BradeVel.Monitor;
using BradeVel.Monitor.Interface;
using BradeVel.Monitor.Net;

namespace Designer.Monitor
{
	/// <summary>Monitoringスレッドクラス"</summary>
	public class MonitoringThread
	{
		//==============================================================================
		//	Member variants
		//==============================================================================

		private int Cycle;			//更新周期
		private int Retry;			//リトライ回数

		/// <summary>
		/// `gThreadRun` is the command flag: `Start`, `Pause`, `Resume` and `Stop` write it, and
		/// the worker clears it itself on a fatal error. `gThreadState` is written only by the
		/// worker and shows whether it is inside an active loop; the control methods poll it.
		/// `gThreadError` is set by the worker on failure and cleared by `Start` and `Resume`.
		/// </summary>
		private volatile bool gThreadRun;   //スレッドオペレーションフラグ
													//true：スレッドにオペレーションさせる
													//false：スレッドが待機状態
		private volatile bool gThreadState; //スレッド動作状態
													//true：スレッドが動作状態
													//false：スレッドが停止状態
		private volatile bool gThreadError; //スレッドの終了形態
													//true：スレッドがエラーで終了した
													//false：スレッドが正常終了した

		private MonitorDll monitor;
		private ThreadStart threadStart;		//スレッド作成用クラスのインスタンス
		private Thread MainThread;				//スレッドクラスのインスタンス
		/// <summary>
		/// One field is reused for every exception this class builds and throws; it is overwritten
		/// each time.
		/// </summary>
		private MonitorDllException exception;	//監視エラー通知例外のインスタンス

		/// <summary>
		/// Called on the worker thread with an error code and a one-element object array whose
		/// element is left null.
		/// </summary>
		ErrorHandler	errorCallback;

		//==============================================================================
		//	Constructor
		//==============================================================================

		/// <summary>MonitoringThreadクラスの初期化</summary>
		public MonitoringThread(MonitorDll monitordll, int nCycle, int nRetry, ErrorHandler errorcallback)
		{
			monitor = monitordll;
			// The sleep interval between polls is half the requested cycle, with a floor of 200
			// ms. For example, nCycle 1000 gives 500 ms, while nCycle 300 gives 150, which is
			// raised to 200.
			Cycle = nCycle / 2;		// 2015.03.12 Check No.37
			if (Cycle < 200)		// 2015.03.12 Check No.37
			{
				Cycle = 200;
			}
			Retry = nRetry;			// 2015.03.12 Check No.37
			gThreadRun = false;
			gThreadState = false;
			errorCallback = errorcallback;
			// The worker starts from the constructor. `gThreadRun` is set to true before `Start`,
			// so the first pass of `RenewTable` enters the active branch instead of idling.
			threadStart = new ThreadStart(this.RenewTable);
			MainThread = new Thread(threadStart);
			gThreadRun = true;
			MainThread.Start();
		}

		//==============================================================================
		//	Methods
		//==============================================================================

		/// <summary>変数テーブル</summary>
		private void RenewTable()
		{
			// Selects the inner loop: false means table polling, true means the heartbeat loop. It
			// survives outer iterations, so after a `Pause` and `Resume` the worker returns to
			// whichever mode it was in.
			bool	HBCheckOK = false;

			// The outer loop never exits. The thread ends only through `MainThread.Abort` in
			// `Stop`, and it idles in the else branch while `gThreadRun` is false.
			while (true)
			{
				if (gThreadRun == true)
				{
					while ((gThreadRun == true) && (HBCheckOK != true))
					{
						// Set on every pass so that `Resume`, which waits for this flag, sees the
						// worker as running.
						gThreadState = true;
						// This array is replaced by the out argument of `RenewCurrentTable` before
						// it is read.
						byte[] byCycleErrStatus = new byte[IpcCmd.StatusDataSize];

						// 2015.08.27 Consultation No.10 START
						// 監視KeepAlive通信中断
						if (monitor.monitoringKeepAliveThread != null)
						{
							// The keep-alive thread is paused for the whole exchange. Success
							// paths resume it inside this loop; error paths rely on the resume
							// after the loops.
							monitor.monitoringKeepAliveThread.Pause();
						}
						// 2015.08.27 Consultation No.10 END

						// 変数テーブルを取得する
						// 2015.02.19 Check No.30 モデル変更時の対応 START
						if (RenewCurrentTable(out byCycleErrStatus) != true)
						// 2015.02.19 Check No.30 モデル変更時の対応 END
						{
							// The error flags are set before the callback, so a following `Pause`
							// or `Stop` returns false. The break leaves `gThreadRun` false, so the
							// worker drops to the idle branch until `Start` or `Resume`.
							gThreadRun = false;
							gThreadError = true;
							object[] objErrMsg = new object[1];
							errorCallback((ulong)MonitorDll.ExceptionCode.ERR_GET_CURRENT, objErrMsg);

							break;		// 2015.03.12 Check No.37
						}

						// The status block is read with little-endian `BinaryReader` calls in this
						// order: Int16 logic ID, Int16 edit count, status byte, reserved byte,
						// Int16 forced-entry count.
						MemoryStream ms = new MemoryStream(byCycleErrStatus);
						BinaryReader reader = new BinaryReader(ms);

						// 論理素子の選択確認
						if (reader.ReadInt16() != (short)monitor.gCurrentTable.nLogicID)
						{
							gThreadRun = false;
							gThreadError = true;

							reader.Close();
							ms.Close();

							object[] objErrMsg = new object[1];
							errorCallback((ulong)MonitorDll.ExceptionCode.ERR_UPDATE_LOGICINFO, objErrMsg);

							break;		// 2015.03.12 Check No.37
						}

						// 変数表示設定変更確認
						if (reader.ReadInt16() != (short)monitor.gCurrentTable.nEditCount)
						{
							gThreadRun = false;
							gThreadError = true;

							reader.Close();
							ms.Close();

							object[] objErrMsg = new object[1];
							errorCallback((ulong)MonitorDll.ExceptionCode.ERR_UPDATE_LOGICINFO, objErrMsg);

							break;		// 2015.03.12 Check No.37
						}

						// Status bit map: 0x01 is editing, 0x02 is forced, 0x04 is IO update, 0x18
						// is a two-bit control-error field, 0x20 is fault RUN switch, and 0xC0 is
						// a two-bit control state.
						byte byStatus = reader.ReadByte();

						// 編集中フラグチェック
						// 2015.05.29 Check No.45 Mod
						if (((byStatus & 0x01) == 0x01) &&
							(monitor.gCurrentTable.bEditFlag != true))
						{
							// The device reports editing while the local edit flag is false, so
							// the worker moves to heartbeat mode. `gThreadRun` stays true and
							// `gThreadError` is untouched, so `ERR_RETRY` is only a notice, not a
							// stop.
							HBCheckOK = true;

							reader.Close();
							ms.Close();

							// 2015.08.27 Consultation No.10 START
							// 監視KeepAlive通信再開
							if (monitor.monitoringKeepAliveThread != null)
							{
								monitor.monitoringKeepAliveThread.Resume();
							}
							// 2015.08.27 Consultation No.10 END

							object[] objErrMsg = new object[1];
							errorCallback((ulong)MonitorDll.ExceptionCode.ERR_RETRY, objErrMsg);

							break;		// 2015.03.12 Check No.37
						}
						// 2015.05.29 Check No.45 Mod

						// 強制中状態
						if ((byStatus & 0x02) == 0x02)
						{
							monitor.gCurrentTable.bForceState = true;
						}
						else
						{
							monitor.gCurrentTable.bForceState = false;
						}

						// IO更新中状態
						if ((byStatus & 0x04) == 0x04)
						{
							monitor.gCurrentTable.bIOState = true;
						}
						else
						{
							monitor.gCurrentTable.bIOState = false;
						}

						// 制御エラー状態
						if (((byStatus & 0x18) == 0x08) || ((byStatus & 0x18) == 0x18))
						{
							// The field is decided by `byStatus & 0x18`: 0x08 or 0x18 gives Prev,
							// 0x10 gives Curr, and 0x00 gives Off. For example, status 0x5A gives
							// 0x18, so Prev, and the same byte gives force true, IO false and
							// control state 0x40, which is Pause.
							monitor.gCurrentTable.ctrlErroState = CtrlErrState.ctrlErrorPrev;
						}
						else if ((byStatus & 0x18) == 0x10)
						{
							monitor.gCurrentTable.ctrlErroState = CtrlErrState.ctrlErrorCurr;
						}
						else
						{
							monitor.gCurrentTable.ctrlErroState = CtrlErrState.ctrlErrorOff;
						}

						// 故障時RUN切替状態
						if ((byStatus & 0x20) == 0x20)
						{
							monitor.gCurrentTable.bFaultRunSwitch = true;
						}
						else
						{
							monitor.gCurrentTable.bFaultRunSwitch = false;
						}

						// 2015.03.12 Check No.37 Modify Start
						// 制御状態
						if ((byStatus & 0xC0) == 0xC0)
						{
							// The control state comes from `byStatus & 0xC0`: 0xC0 is Run, 0x80 is
							// Stop and 0x40 is Pause. The value 0x00 stops the worker with
							// `ERR_READ_CONTROLSTATE`, after the flags above have already been
							// written.
							monitor.gCurrentTable.ctrlState = CtrlState.ctrlRun;
						}
						else if ((byStatus & 0xC0) == 0x80)
						{
							monitor.gCurrentTable.ctrlState = CtrlState.ctrlStop;
						}
						else if ((byStatus & 0xC0) == 0x40)
						{
							monitor.gCurrentTable.ctrlState = CtrlState.ctrlPause;
						}
						else
						{
							gThreadRun = false;
							gThreadError = true;

							reader.Close();
							ms.Close();

							object[] objErrMsg = new object[1];
							errorCallback((ulong)MonitorDll.ExceptionCode.ERR_READ_CONTROLSTATE, objErrMsg);

							break;
						}
						// 2015.03.12 Check No.37 Modify End

						// 予約エリア
						reader.ReadByte();

						// 強制設定変数テーブル数
						monitor.gCurrentTable.nForceCount = reader.ReadInt16();

						// 2015.08.27 Consultation No.10 START
						if (monitor.monitoringKeepAliveThread != null)
						{
							monitor.monitoringKeepAliveThread.Resume();
						}
						// 2015.08.27 Consultation No.10 END

						reader.Close();
						ms.Close();

						// Waits one interval before the next poll. A `Pause` issued meanwhile
						// takes effect only after this sleep, when the loop condition is checked
						// again.
						Thread.Sleep(Cycle);
					}

					// 編集中はダミー命令で通信を維持する
					while ((gThreadRun == true) && (HBCheckOK == true))
					{
						// Heartbeat loop: while the device is in edit mode, a dummy command keeps
						// the link active instead of reading the table.
						gThreadState = true;

						try
						{
							// A nonzero return code means editing has ended or the logic changed.
							// The worker clears `HBCheckOK` and breaks with `gThreadRun` still
							// true, so the next outer pass resumes table polling. A thrown
							// exception instead stops the worker with the error flag set.
							UInt64 uRetCode = SendDummyCmd();
							if (uRetCode != 0)
							{
								HBCheckOK = false;
								object[] objErrMsg = new object[1];
								errorCallback(uRetCode, objErrMsg);

								break;
							}
						}
						catch (MonitorDllException e)
						{
							gThreadRun = false;
							gThreadError = true;
							object[] objErrMsg = new object[1];
							errorCallback(e.uErrorCode, objErrMsg);

							break;
						}

						Thread.Sleep(Cycle);
					}

					// エラーで停止した場合も監視KeepAlive通信再開
					if ((gThreadError == true) && (monitor.monitoringKeepAliveThread != null))
					{
						// Error exits break out of the loops before their in-loop resume calls, so
						// the keep-alive thread is restarted here.
						monitor.monitoringKeepAliveThread.Resume();
					}
				}
				else
				{
					// Idle state: `Pause` and `Stop` wait for this false value, and the thread
					// sleeps one interval before checking the command flag again.
					gThreadState = false;
					Thread.Sleep(Cycle);
				}
			}
		}

		/// <summary>ダミー命令送信処理</summary>
		private UInt64 SendDummyCmd()
		{
			//==============================================================================
			//	ローカル変数定義
			//==============================================================================
			byte[] byRecvPacket;
			// The one-byte command body is wrapped into a full packet by `CreateSendCmd`, and
			// `parse` then exchanges it and returns the reply.
			byte[] byExtCmd = { IpcCmd.DummyNo };
			byte[] byLogicStatus = new byte[IpcCmd.StatusDataSize];
			Int16 nLogicID = 0;
			Int16 nEditCount = 0;
			byte byEditFlag;
			int nAck;
			MemoryStream ms = null;
			MemoryStream mslogic = null;
			BinaryReader br = null;
			BinaryReader brlogic = null;
			UInt64 uRetryErrCode;

			byRecvPacket = monitor.CreateSendCmd(byExtCmd);

			// 2015.08.27 Consultation No.10 START
			// 監視KeepAlive通信中断
			if (monitor.monitoringKeepAliveThread != null)
			{
				// The keep-alive thread is resumed here only on the return-0 path. On the other
				// exits, `RenewTable`'s polling loop or its post-loop resume restarts it.
				monitor.monitoringKeepAliveThread.Pause();
			}
			// 2015.08.27 Consultation No.10 END

			try
			{
				// Every reply failure is reported as `ERR_READ_PROGRAMINFO`, whatever the cause:
				// an exception from `parse`, a null stream, a wrong command number, a nonzero
				// compression byte, a checksum mismatch, or a missing CR or LF.
				ms = monitor.parse(byRecvPacket.Length, byRecvPacket, IpcCmd.DummyRepSize,
						out nAck, Constants.CmdDefaltRepWait);
			}
			catch (MonitorDllException)
			{
				uRetryErrCode = (ulong)MonitorDll.ExceptionCode.ERR_READ_PROGRAMINFO;
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(uRetryErrCode, objErrMsg);
				throw (exception);
			}

			if (ms == null)
			{
				uRetryErrCode = (ulong)MonitorDll.ExceptionCode.ERR_READ_PROGRAMINFO;
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(uRetryErrCode, objErrMsg);
				throw (exception);
			}

			br = new BinaryReader(ms);

			// The checksum covers the first nAck - 4 bytes. The reply is read as command byte,
			// compression byte, status block, 2-byte checksum, CR and LF, so the excluded 4 bytes
			// match the checksum and terminator fields read at the end.
			UInt32 tmpSumValue = monitor.GetCheckSum(ms, nAck - 4);

			int nExtCmdNo = br.ReadByte();
			try
			{
				monitor.CheckCmdNo(IpcCmd.DummyNo, nExtCmdNo);
			}
			catch (MonitorDllException)
			{
				br.Close();
				ms.Close();

				uRetryErrCode = (ulong)MonitorDll.ExceptionCode.ERR_READ_PROGRAMINFO;
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(uRetryErrCode, objErrMsg);
				throw (exception);
			}

			// 圧縮情報のチェック(圧縮しない場合は0x0）
			if (br.ReadByte() != 0x00)
			{
				br.Close();
				ms.Close();

				uRetryErrCode = (ulong)MonitorDll.ExceptionCode.ERR_READ_PROGRAMINFO;
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(uRetryErrCode, objErrMsg);
				throw (exception);
			}

			//監視状態
			byLogicStatus = br.ReadBytes(IpcCmd.StatusDataSize);

			//受信データのチェック1
			//チェックサムの取得
			//受信データより取得したチェックサムと計算したチェックサムのチェック
			if (tmpSumValue != br.ReadUInt16())
			{
				br.Close();
				ms.Close();

				uRetryErrCode = (ulong)MonitorDll.ExceptionCode.ERR_READ_PROGRAMINFO;
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(uRetryErrCode, objErrMsg);
				throw (exception);
			}

			//受信データのチェック2
			//正常に通信が行われたのかのチェック
			if (br.ReadByte() != MonitorConst.CR)
			{
				br.Close();
				ms.Close();

				uRetryErrCode = (ulong)MonitorDll.ExceptionCode.ERR_READ_PROGRAMINFO;
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(uRetryErrCode, objErrMsg);
				throw (exception);
			}

			//受信データのチェック3
			//正常に通信が行われたのかのチェック
			if (br.ReadByte() != MonitorConst.LF)
			{
				br.Close();
                ms.Close();

				uRetryErrCode = (ulong)MonitorDll.ExceptionCode.ERR_READ_PROGRAMINFO;
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(uRetryErrCode, objErrMsg);
				throw (exception);
			}

			// The status block copied out of the reply is parsed the same way as in `RenewTable`:
			// logic ID, edit count, then the status byte.
			mslogic = new MemoryStream(byLogicStatus);
			brlogic = new BinaryReader(mslogic);

			// 論理素子のチェック
			nLogicID = brlogic.ReadInt16();

			// 変数表示のチェック
			nEditCount = brlogic.ReadInt16();

			// ステータスチェック
			byEditFlag = brlogic.ReadByte();

			// 編集中フラグ
			if ((byEditFlag & 0x01) != 0x01)
			{
                if (nLogicID != (short)monitor.gCurrentTable.nLogicID ||
                    nEditCount != (short)monitor.gCurrentTable.nEditCount)
                {
                    br.Close();
                    ms.Close();
                    brlogic.Close();
                    mslogic.Close();

                    return (ulong)(MonitorDll.ExceptionCode.ERR_UPDATE_LOGICINFO);
                }

				br.Close();
                ms.Close();
                brlogic.Close();
                mslogic.Close();

				return (ulong)(MonitorDll.ExceptionCode.ERR_READ_EDITSTATE);
			}

			// 2015.08.27 Consultation No.10 START
			if (monitor.monitoringKeepAliveThread != null)
			{
				monitor.monitoringKeepAliveThread.Resume();
			}
			// 2015.08.27 Consultation No.10 END

			br.Close();
                                ms.Close();
                                brlogic.Close();
                                mslogic.Close();

			return 0;
		}

		/// <summary>変数テーブル取得</summary>
		private bool RenewCurrentTable(out byte[] byCycleErrStatus)
		{
			// 65536 + 4096 equals this size, the sum of the two table sizes in
			// `CurrentTable.Constants`. Chunks from each pass are copied in at growing offsets.
			byte[] byCurrentValue = new byte[69632];

			byCycleErrStatus = null;

			// 変数テーブル取得
			byte byPassNo = 1;
			byte byRecvPassNo;
			byte byEndPassNo;
			Int32 nRecvDataSize;
			byte[] byRecvData;
			int nOffset = 0;
			int nTimeOut;

			// The timeout handed to `ReceiveVarTable` is 1 when `gbLANTrans` is set and 300
			// otherwise; its unit is decided by that method.
			if (monitor.gbLANTrans == true)
			{
				nTimeOut = 1;
			}
			else
			{
				nTimeOut = 300;
			}

			// Passes are requested from 1 upward, and each reply must echo the requested pass
			// number. The loop ends when the received pass equals the reported end pass. For
			// example, with an end pass of 3 and 1024 bytes per pass, data lands at offsets 0,
			// 1024 and 2048. The status passed on is the one from the last pass.
			while (true)
			{
				if (monitor.ReceiveVarTable(byPassNo, out byRecvPassNo, out byEndPassNo,
												out nRecvDataSize, out byCycleErrStatus, out byRecvData, nTimeOut) != true)
				{
					return (false);
				}
				else
				{
					if (byPassNo != byRecvPassNo)
					{
						return (false);
					}
				}

				// The offset advances by the reported `nRecvDataSize`, not by the length of the
				// received array.
				byRecvData.CopyTo(byCurrentValue, nOffset);

				if (byRecvPassNo == byEndPassNo)
				{
					break;
				}

				byPassNo++;
				nOffset += nRecvDataSize;
			}

			try
			{
				// The assembled buffer and the last status go to `SetVarTable`. Any
				// `MonitorDllException` there becomes a false return, which `RenewTable` reports
				// as `ERR_GET_CURRENT`.
				monitor.SetVarTable(ref monitor.gCurrentTable, byCurrentValue, byCycleErrStatus);
			}
			catch (MonitorDllException)
			{
				return (false);
			}

			return (true);
		}

		/// <summary>
		/// Clears the error flag and requests running. A new `Thread` is created only if the old
		/// one has ended (for example after `Stop` aborted it), since a finished `Thread` cannot be
		/// started again.
		/// </summary>
		public void Start()
		{
			gThreadError = false;
			gThreadRun = true;
			if (MainThread.IsAlive != true)
			{
				threadStart = new ThreadStart(this.RenewTable);
				MainThread = new Thread(threadStart);
				MainThread.Start();
			}
		}

		/// <summary>
		/// Requests idle, then polls without sleeping for up to 5000 ms of `TickCount` until the
		/// worker reports idle. It returns false if the worker stopped on an error or the wait
		/// times out. The wait is at least until the worker's current sleep ends.
		/// </summary>
		public bool Pause()
		{
			int nStartTime = Environment.TickCount;

			gThreadRun = false;
			do
			{
				if (gThreadState == false)
				{
					if (gThreadError == true)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
			}
			while ((Environment.TickCount - nStartTime) <= 5000);

			return false;
		}

		/// <summary>
		/// Clears the error flag, requests running and waits up to 5000 ms for the worker to report
		/// active. If the worker was never paused, `gThreadState` is already true and the method
		/// returns at once.
		/// </summary>
		public bool Resume()
		{
			int nStartTime = System.Environment.TickCount;

			gThreadError = false;
			gThreadRun = true;
			do
			{
				if (gThreadState == true)
				{
					if (gThreadError == true)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
			}
			while ((Environment.TickCount - nStartTime) <= 5000);

			return false;
		}

		/// <summary>
		/// Waits up to 5000 ms for the worker to go idle. A clean idle aborts the thread and
		/// returns true. An idle reached after an error, or a timeout, returns false and aborts
		/// only when bForceAbort is true.
		/// </summary>
		public bool Stop(bool bForceAbort)
		{
			int nStartTime = Environment.TickCount;

			gThreadRun = false;
			do
			{
				if (gThreadState == false)
				{
					if (gThreadError == true)
					{
						if (bForceAbort == true)
						{
							MainThread.Abort();
						}
						return false;

					}
					else
					{
						MainThread.Abort();
						return true;
					}
				}
			}
			while ((Environment.TickCount - nStartTime) <= 5000);

			if (bForceAbort == true)
			{
				MainThread.Abort();
			}
			return false;
		}
	}

	/// <summary>現在値テーブルクラス</summary>
	public partial class CurrentTable : ICurrentTable
	{
		//==========================================================================
		//	定義
		//==========================================================================
		public struct Constants
		{
			public const int CurrentVarTableSize = 65536;	// 変数用データエリアのバイト数

			public const int ForceTableSize = 4096;			//強制用データエリアバイト数

			/// <summary>
			/// `CheckForceValue` reads a device's forced flag at `nDeviceOffset` plus the byte
			/// index, and the forced value's bit this many bytes further on in the same table.
			/// </summary>
			public const int ForceStateOffset = 2048;		//強制状態テーブルオフセット
		}

		//==========================================================================
		//	変数
		//==========================================================================
		private MemoryStream msCurrentTable;				//現在値テーブル
		/// <summary>
		/// Both streams stay null until `SetCurrentValue` or `SetForceValue` is called. Any read
		/// before then throws `NullReferenceException` at the first `Seek`.
		/// </summary>
		private MemoryStream msForceTable;					//設定値テーブル

		private MonitorDllException exception;				//監視エラー通知例外のインスタンス

		private MonitorDll monitor;

		/// <summary>
		/// These public fields are written by `MonitoringThread.RenewTable` on its worker thread
		/// and read through the getters below.
		/// </summary>
		public CtrlState ctrlState;							//制御状態
        public CtrlErrState ctrlErroState;					//制御エラー状態
		public bool bFaultRunSwitch;						//故障時RUN切り替え状態
		public bool bIOState;								//IO更新状態
		public bool bForceState;							//強制状態
		public bool bEditFlag;								//編集中状態
		public int nForceCount;								//強制設定変数テーブル数
		/// <summary>
		/// `RenewTable` compares this ID and `nEditCount`, each cast to short, against the first
		/// two Int16 values of every status block; a mismatch stops polling with
		/// `ERR_UPDATE_LOGICINFO`.
		/// </summary>
		public int nLogicID;								//論理素子ID(ダイアログ表示時）
		public int nEditCount;								//変数表示設定更新回数（ダイアログ表示時）

		//==========================================================================
		//	コンストラクタ
		//==========================================================================
		public CurrentTable(MonitorDll monitorDll)
		{
			msCurrentTable = null;
			msForceTable = null;

			// These defaults stand until the worker's first successful status decode overwrites
			// them.
			ctrlState = CtrlState.ctrlRun;
            ctrlErroState = CtrlErrState.ctrlErrorOff;
			bFaultRunSwitch = false;
			bIOState = false;
			bForceState = false;
			bEditFlag = false;
			nForceCount = 0;
			nLogicID = 0;						// 2015.02.10 Check No.47 Mod facility:Rev.3.60
			nEditCount = 0;						// 2015.02.10 Check No.47 Mod facility:Rev.3.60

			monitor = monitorDll;
		}

		//==========================================================================
		//	メソッド
		//==========================================================================

		/// <summary>現在値テーブル情報格納</summary>
		public void SetCurrentValue(byte[] byCurrentValue)
		{
			// The stream wraps the given array and serves all later current-value reads; the same
			// bytes are also handed to `varTable`.
			msCurrentTable = new MemoryStream(byCurrentValue);
			varTable.SetCurrentValue(byCurrentValue);
		}

		/// <summary>現在値テーブル情報取得</summary>
		public object GetCurrentValue(byte byDevice, ushort uAddress)
		{
			object obRetValue = null;

			//返信データのエラーコードを格納する変数
			UInt64 uResErrCode = (ulong)(MonitorDll.ExceptionCode.ERR_GET_CURRENT);
			object[] objErrMsg = new object[1];

			try
			{

				// The code and its `_kcode` counterpart share a case. Some devices rebase the
				// address before the range check: for example, MSP1 address 8010 becomes index 10.
				// An address below the base wraps to a large ushort, which the helper rejects only
				// if it is not below the device count.
				switch (byDevice)
				{
				case Device.S_code:
					obRetValue = GetBitDeviceValue(uAddress, Device.S_num, Device.S_offset);	/* X:0-1023 */
					break;

				case Device.X_code:
					obRetValue = GetBitDeviceValue(uAddress, Device.X_num, Device.X_offset);	/* Y:0-255 */
					break;

				case Device.Y_code:
					obRetValue = GetBitDeviceValue(uAddress, Device.Y_num, Device.Y_offset);	/* P:0-255 */
					break;

				case Device.M_code:
					obRetValue = GetBitDeviceValue(uAddress, Device.M_num, Device.M_offset);	/* M:0-1535 */
					break;

				case Device.MSP1_code:
				case Device.MSP1_kcode:
					obRetValue = GetBitDeviceValue((ushort)(uAddress - 8000), Device.MSP1_num, Device.MSP1_offset);	/* L:8000-8255 */
					break;

				case Device.MSP2_code:
				case Device.MSP2_kcode:
					obRetValue = GetBitDeviceValue((ushort)(uAddress - 8256), Device.MSP2_num, Device.MSP2_offset);	/* V:8256-8511 */
					break;

				case Device.MBIG_code:
				case Device.MBIG_kcode:
					obRetValue = GetBitDeviceValue((ushort)(uAddress - 1536), Device.MBIG_num, Device.MBIG_offset);
					break;

				case Device.SBIG_code:
				case Device.SBIG_kcode:
					obRetValue = GetBitDeviceValue((ushort)(uAddress - 1024), Device.SBIG_num, Device.SBIG_offset);
					break;

				case Device.EM_code:
					obRetValue = GetBitDeviceValue(uAddress, Device.EM_num, Device.EM_offset);
					break;

				case Device.D_code:
				case Device.D_kcode:
					obRetValue = GetInt32DeviceValue(uAddress, Device.D_num, Device.D_offset);
					break;

				case Device.I_code:
					obRetValue = GetInt32DeviceValue(uAddress, Device.I_num, Device.I_offset);
					break;

				case Device.Q_code:
					obRetValue = GetInt32DeviceValue(uAddress, Device.Q_num, Device.Q_offset);
					break;

				case Device.F_code:
				case Device.F_kcode:
					obRetValue = GetFloatDeviceValue(uAddress, Device.F_num, Device.F_offset);
					break;

				case Device.R_code:
				case Device.R_kcode:
					obRetValue = GetRealDeviceValue(uAddress, Device.R_num, Device.R_offset);
					break;

				case Device.T_code:
				case Device.T_kcode:
					obRetValue = GetStructDeviceValue(byDevice, uAddress, Device.T_num, Device.T_offset, Device.T_size);
					break;

				case Device.C_code:
				case Device.C_kcode:
					obRetValue = GetStructDeviceValue(byDevice, uAddress, Device.C_num, Device.C_offset, Device.C_size);
					break;

				case Device.N_code:
				case Device.N_kcode:
					obRetValue = GetStructDeviceValue(byDevice, uAddress, Device.N_num, Device.N_offset, Device.N_size);
					break;

				case Device.J_code:
				case Device.J_kcode:
					obRetValue = GetStructDeviceValue(byDevice, uAddress, Device.J_num, Device.J_offset, Device.J_size);
					break;

				case Device.U_code:
				case Device.U_kcode:
					obRetValue = GetStructDeviceValue(byDevice, uAddress, Device.U_num, Device.U_offset, Device.U_size);
					break;

				case Device.A_code:
				case Device.A_kcode:
					obRetValue = GetStructDeviceValue(byDevice, uAddress, Device.A_num, Device.A_offset, Device.A_size);
					break;

				case Device.ED_code:
					obRetValue = GetInt32DeviceValue(uAddress, Device.ED_num, Device.ED_offset);
					break;

				case Device.EF_code:
					obRetValue = GetFloatDeviceValue(uAddress, Device.EF_num, Device.EF_offset);
					break;

				case Device.ER_code:
					obRetValue = GetRealDeviceValue(uAddress, Device.ER_num, Device.ER_offset);
					break;

				case Device.EH_code:
					obRetValue = GetInt32DeviceValue(uAddress, Device.EH_num, Device.EH_offset);
					break;

				case Device.DSP_code:
				case Device.DSP_kcode:
					obRetValue = GetInt32DeviceValue((ushort)(uAddress - 8000), Device.DSP_num, Device.DSP_offset);
					break;

				default:
					uResErrCode = (ulong)(MonitorDll.ExceptionCode.ERR_GET_CURRENT);
					exception = new MonitorDllException(uResErrCode, objErrMsg);
					throw (exception);
				}
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ulong)(MonitorDll.ExceptionCode.ERR_GET_CURRENT);
				throw (e);
			}

			return (obRetValue);
		}

		/// <summary>現在値テーブルよりビット値取得</summary>
		private bool GetBitDeviceValue(ushort uAddress, int nDeviceNum, int nDeviceOffset)
		{
			bool bRetValue;

			// Bits are packed eight per byte, lowest bit first. For example, address 13 reads byte
			// `nDeviceOffset` + 1 and shifts right by 5.
			if (uAddress >= nDeviceNum)
			{
				UInt64 tmpRetStatus = (ulong)(MonitorDll.ExceptionCode.NO_ERROR);
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(tmpRetStatus, objErrMsg);
				throw (exception);
			}

			int nOffset = uAddress / 8;
			int nBit = uAddress % 8;
			int nGetData;

			msCurrentTable.Seek((nDeviceOffset + nOffset), SeekOrigin.Begin);
			nGetData = msCurrentTable.ReadByte();

			int nRetValue = nGetData >> nBit;

			if ((nRetValue & 0x0001) == 0x0001)
			{
				bRetValue = true;
			}
			else
			{
				bRetValue = false;
			}
			msCurrentTable.Seek(0, SeekOrigin.Begin);

			return (bRetValue);
		}

		/// <summary>現在値テーブルより4byte整数型値取得</summary>
		private Int32 GetInt32DeviceValue(ushort uAddress, int nDeviceNum, int nDeviceOffset)
		{
			Int32 nRetValue;

			if (uAddress >= nDeviceNum)
			{
				UInt64 tmpRetStatus = (ulong)(MonitorDll.ExceptionCode.NO_ERROR);
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(tmpRetStatus, objErrMsg);
				throw (exception);
			}

			// Each element takes 4 bytes; for example, address 3 is read at `nDeviceOffset` + 12.
			int nOffset = uAddress * 4;

			msCurrentTable.Seek(nDeviceOffset + nOffset, SeekOrigin.Begin);

			// The reader is not disposed because disposing it would close `msCurrentTable`, which
			// every later read still needs.
			BinaryReader reader = new BinaryReader(msCurrentTable);

			nRetValue = reader.ReadInt32();

			msCurrentTable.Seek(0, SeekOrigin.Begin);

			return (nRetValue);
		}

		/// <summary>現在値テーブルより1口（4byte）浮動小数点型値取得</summary>
		private float GetFloatDeviceValue(ushort uAddress, int nDeviceNum, int nDeviceOffset)
		{
			float fRetValue = 0;

			if (uAddress >= nDeviceNum)
			{
				UInt64 tmpRetStatus = (ulong)(MonitorDll.ExceptionCode.NO_ERROR);
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(tmpRetStatus, objErrMsg);
				throw (exception);
			}

			int nOffset = uAddress * 4;

			msCurrentTable.Seek(nDeviceOffset + nOffset, SeekOrigin.Begin);

			BinaryReader reader = new BinaryReader(msCurrentTable);

			fRetValue = reader.ReadSingle();

			msCurrentTable.Seek(0, SeekOrigin.Begin);

			return (fRetValue);
		}

		/// <summary>現在値テーブルより2口（8byte）浮動小数点型値取得</summary>
		private double GetRealDeviceValue(ushort uAddress, int nDeviceNum, int nDeviceOffset)
		{
			double dbRetValue = 0;

			if (uAddress >= nDeviceNum)
			{
				UInt64 tmpRetStatus = (ulong)(MonitorDll.ExceptionCode.NO_ERROR);
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(tmpRetStatus, objErrMsg);
				throw (exception);
			}

			// Each element takes 8 bytes; for example, address 2 is read at `nDeviceOffset` + 16.
			int nOffset = uAddress * 8;

			msCurrentTable.Seek(nDeviceOffset + nOffset, SeekOrigin.Begin);

			BinaryReader reader = new BinaryReader(msCurrentTable);

			dbRetValue = reader.ReadDouble();

			msCurrentTable.Seek(0, SeekOrigin.Begin);

			return (dbRetValue);
		}

		/// <summary>構造体型値の取得</summary>
		private object GetStructDeviceValue(byte byDevCode, ushort uAddress, int nDeviceNum, int nDeviceOffset, int nStructSize)
		{
			byte[] byStructData = new byte[nStructSize];
			object[] objData;

			if (uAddress >= nDeviceNum)
			{
				UInt64 tmpRetStatus = (ulong)(MonitorDll.ExceptionCode.NO_ERROR);
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(tmpRetStatus, objErrMsg);
				throw (exception);
			}

			// Elements are `nStructSize` bytes apart. One element's raw bytes are converted by
			// `monitor.ConvertReadData`, and a failed conversion throws, which `GetCurrentValue`
			// relabels as `ERR_GET_CURRENT`.
			int nOffset = uAddress * nStructSize;

			msCurrentTable.Seek(nDeviceOffset + nOffset, SeekOrigin.Begin);

			BinaryReader reader = new BinaryReader(msCurrentTable);

			byStructData = reader.ReadBytes(nStructSize);

			if (monitor.ConvertReadData(byDevCode, 1, 0, byStructData, out objData) != true)
			{
				UInt64 tmpRetStatus = (ulong)(MonitorDll.ExceptionCode.NO_ERROR);
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(tmpRetStatus, objErrMsg);
				throw (exception);
			}

			msCurrentTable.Seek(0, SeekOrigin.Begin);

			//取得データには対応していないデータ型が１つのみ格納されているので
			//0番目の配列データを取得
			return (objData[0]);
		}

		/// <summary>設定値テーブル情報格納</summary>
		public void SetForceValue(byte[] byForceValue)
		{
			// The stream wraps the given array, whose layout holds forced flags at the device
			// offsets and forced values `ForceStateOffset` bytes later.
			msForceTable = new MemoryStream(byForceValue);
			varTable.SetForceValue(byForceValue);
		}

		/// <summary>設定値テーブル情報取得</summary>
		public ForceValue GetForceValue(byte byDevice, ushort uAddress)
		{
			// Only bit devices are supported here. Any other code, or any helper failure, surfaces
			// as `MonitorDllException` with code `ERR_GET_DESIGNDATA`.
			ForceValue obRetValue = ForceValue.fvInit;
			UInt64 uResErrCode;
			object[] objErrMsg;

			try
			{
				switch (byDevice)
				{
				case Device.S_code:
					obRetValue = CheckForceValue(uAddress, Device.S_num, Device.S_offset);	/* X:0-1023 */
					break;

				case Device.X_code:
					obRetValue = CheckForceValue(uAddress, Device.X_num, Device.X_offset);	/* Y:0-255 */
					break;

				case Device.Y_code:
					obRetValue = CheckForceValue(uAddress, Device.Y_num, Device.Y_offset);	/* P:0-255 */
					break;

				case Device.M_code:
					obRetValue = CheckForceValue(uAddress, Device.M_num, Device.M_offset);	/* M:0-1535 */
					break;

				case Device.MSP1_code:
				case Device.MSP1_kcode:
					obRetValue = CheckForceValue((ushort)(uAddress - 8000), Device.MSP1_num, Device.MSP1_offset);	/* L:8000-8255 */
					break;

				case Device.MSP2_code:
				case Device.MSP2_kcode:
					obRetValue = CheckForceValue((ushort)(uAddress - 8256), Device.MSP2_num, Device.MSP2_offset);	/* V:8256-8511 */
					break;

				case Device.MBIG_code:
				case Device.MBIG_kcode:
					obRetValue = CheckForceValue((ushort)(uAddress - 1536), Device.MBIG_num, Device.MBIG_offset);
					break;

				case Device.SBIG_code:
				case Device.SBIG_kcode:
					obRetValue = CheckForceValue((ushort)(uAddress - 1024), Device.SBIG_num, Device.SBIG_offset);
					break;

				case Device.EM_code:
					obRetValue = CheckForceValue(uAddress, Device.EM_num, Device.EM_offset);
					break;

				default:
					uResErrCode = (ulong)(MonitorDll.ExceptionCode.ERR_GET_DESIGNDATA);
					objErrMsg = new object[1];
					exception
							= new MonitorDllException(uResErrCode, objErrMsg);
					throw (exception);
				}
			}
			catch (MonitorDllException e)
			{
				e.uErrorCode = (ulong)(MonitorDll.ExceptionCode.ERR_GET_DESIGNDATA);
				throw (e);
			}

			return (obRetValue);
		}


		/// <summary>設定値テーブル情報より設定値取得</summary>
		public ForceValue GetForceValueArray(byte byDevice, ushort uAddress, int nArrayNo)
		{
			//返信データのエラーコードを格納する変数
			ForceValue obRetValue = ForceValue.fvInit;

			//配列で渡されてきた場合には、添字番号を渡されるので、
			//添字番号＋先頭番号を行って
			//デバイス番号に置き換えて処理を行う。

			uAddress = (ushort)(uAddress + nArrayNo);

			// The element index is added to the base address before lookup. For example, base 100
			// and index 5 query address 105; the sum is cast to ushort, so it wraps above 65535.
			obRetValue = GetForceValue(byDevice, uAddress);
			
			return obRetValue;
		}

		/// <summary>設定値よりビット値取得</summary>
		private ForceValue CheckForceValue(ushort uAddress, int nDeviceNum, int nDeviceOffset)
		{
			// Returns `fvInit` when the device's forced flag bit is clear, and otherwise `fvOn` or
			// `fvOff` from the matching bit in the value area. For example, address 10 checks bit
			// 2 of byte `nDeviceOffset` + 1, then bit 2 of byte 2048 + `nDeviceOffset` + 1.
			ForceValue fvRetValue = ForceValue.fvInit;

			//格納データサイズオーバーのチェック
			if (uAddress >= nDeviceNum)
			{
				UInt64 tmpRetStatus = (ulong)(MonitorDll.ExceptionCode.NO_ERROR);
				object[] objErrMsg = new object[1];
				exception
						= new MonitorDllException(tmpRetStatus, objErrMsg);
				throw (exception);
			}
			
			//強制中状態取得
			int nOffset = uAddress / 8;		
			int nLen = uAddress % 8;		
			byte byGetData;				
			int temp;					

			msForceTable.Seek(nDeviceOffset + nOffset, SeekOrigin.Begin);

			byGetData = (byte)msForceTable.ReadByte();	

			temp = byGetData >> nLen;		

			if ((temp & 0x0001) == 0x0001)
			{
				msForceTable.Seek(0, SeekOrigin.Begin);

				//強制値取得
				msForceTable.Seek(Constants.ForceStateOffset + nDeviceOffset + nOffset, SeekOrigin.Begin);

				byGetData = (byte)msForceTable.ReadByte();	// 指定したビット位置の状態を取り出す。

				temp = byGetData >> nLen;		// 指定したビット位置の状態を取り出す。
				if ((temp & 0x0001) == 0x0001)
				{// 2015.03.12 Check No.37
					fvRetValue = ForceValue.fvOn;
				}
				else
				{
					fvRetValue = ForceValue.fvOff;
				}
			}
			else
			{
				fvRetValue = ForceValue.fvInit;
			}

			msForceTable.Seek(0, SeekOrigin.Begin);

			return (fvRetValue);
		}

		//==========================================================================
		//	Interface Method
		//==========================================================================

		/// <summary>制御状態の取得</summary>
		public CtrlState GetCtrlState()
		{
			// These getters return fields last written by the monitoring worker, so they reflect
			// the most recent successful status decode.
			return (ctrlState);
		}

		/// <summary>IO更新状態の取得</summary>
		public bool GetIOState()
		{
			return (bIOState);
		}

		/// <summary>強制状態の取得</summary>
		public bool GetForceState()
		{
			return (bForceState);
		}

		/// <summary>強制設定変数テーブル数の取得</summary>
		public int GetForceCount()
		{
			return (nForceCount);
		}

		/// <summary>制御エラー状態の取得</summary>
        public CtrlErrState GetErrorState()
		{
			return (ctrlErroState);
		}

		/// <summary>故障時RUN切替状態の取得</summary>
		public bool GetFaultRunSwitchState()
		{
			return (bFaultRunSwitch);
		}

		/// <summary>編集中状態の取得</summary>
		public bool GetEditFlagState()
		{
			return (bEditFlag);
		}


	}
}
