/*
 * Command-line entry point that registers PLC protocol drivers into the per-language PlcInfo XML
 * files and reports the result. Main redirects console output to a temporary file, parses
 * arguments and runs Update. It then shows any captured text in a window unless quiet mode is on.
 * Update first removes entries for drivers listed as missing. It then loads each found driver,
 * checks its attestation, and either applies its data to every target language or removes its
 * entries on failure, writing one status line per driver. The UI culture captured at start is kept
 * in a static field that DoCertification and MessageOut use.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using System.Threading;
using System.Globalization;

namespace UpdatePlcInfo
{
	/// <summary>
	/// UpdatePlcInfoApp の概要の説明です。
	/// </summary>
	public class UpdatePlcInfoApp
	{
		#region [ 定数 ]

		/// <summary>
		/// 自社ベンダの名称
		/// </summary>
		private const string OWN_VENDOR_NAME = "Example Automation Ltd.";

		/// <summary>
		/// Console出力の一時ファイル名
		/// </summary>
		private const string SOUTFILE = "UpdatePlcInfo.out";

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private UpdatePlcInfoApp()
		{
		}

		#region [ アプリケーションのメイン エントリ ポイント ]
		/// <summary>
		/// アプリケーションのメイン エントリ ポイント
		/// </summary>
		[STAThread]
		private static int Main(string[] args)
		{
			//上書きモード
			if (File.Exists(SOUTFILE))
			{
				// The capture file is deleted first so that the window shows only this run's
				// output.
				File.Delete(SOUTFILE);
			}

			StreamWriter sw = new StreamWriter(SOUTFILE);
			//バッファリングさせずに書き込みさせる（Flushを待たない）
			sw.AutoFlush = true;
			// AutoFlush keeps the file current, and the synchronized wrapper serializes console
			// writes from more than one thread.
			TextWriter tw = TextWriter.Synchronized(sw);

			//StreamWriterはTextWriteを継承しているので渡せる。
			Console.SetOut(tw);

			//クラス変数に現在の地域情報を保存
			defaultCulture = Thread.CurrentThread.CurrentUICulture;

			// 起動パラメータ
			WakeupParam wp = new WakeupParam(args);

			//パラメータ不正の場合（開発者エラー）
			if (!wp.IsValid)
			{
				// Invalid arguments end with OPTION_ERROR (-1) after the message is captured and
				// shown, and Update is not run.
				Console.WriteLine(string.Format(wp.ErrorArg));

				ShowConsoleOut(sw, tw, wp);
				return (int)ExitStatusCode.OPTION_ERROR;
			}

			try
			{
				int exitCode = Update(wp);

				ShowConsoleOut(sw, tw, wp);
				return exitCode;
			}
			catch (Exception exp)
			{
				// An exception escaping Update is shown with its stack trace and mapped to
				// SYSTEM_ERROR (-9), and the captured output is still displayed.
				MessageBox.Show(string.Format("{0}\n{1}", exp.Message, exp.StackTrace),
					"SYSTEM ERROR");
				ShowConsoleOut(sw, tw, wp);
				return (int)ExitStatusCode.SYSTEM_ERROR;
			}
		}
		#endregion

		#region [ private 関数型メソッド "Update" の定義 ]
		/// <summary>
		/// PLC情報の更新処理
		/// </summary>
		private static int Update(WakeupParam wp)
		{
			// 終了コード初期値
			ExitStatusCode exitStatus = ExitStatusCode.NORMAL_END;

			// ログファイル名を取得する
			Logger logger = new Logger(Application.StartupPath, wp.IsGovernLogFileMode, wp.IsGovernStatusFileMode);
			// 起動時の引数をログに記録
			PutArgumentToLog(logger, wp);

			// When the protocol directory is missing, all processing is skipped and OPTION_ERROR
			// is returned.
			if (CheckProtocolDir(wp.ProtocolDir))
			{
				// ループ用に対象言語保持リストを作成する
				//	・指定なし・・・対応言語
				//	・指定あり・・・指定言語
				ArrayList targetLangList = new ArrayList();

				// A non-empty language given with the language option wins. Otherwise every
				// language from EditorLangs is processed.
				if (wp.IsSelectLang && wp.LanguageName.Length > 0)
				{
					// 指定
					targetLangList.Add(wp.LanguageName);
				}
				else
				{
					// 対応言語リストを取得してループ用リスト保持リストに登録
					EditorLangs langList = new EditorLangs();
					foreach (string lang in langList.EditorLangList)
					{
						targetLangList.Add(lang);
					}
				}

				// DriversInfoクラス生成
				DriversInfo driverInfo = new DriversInfo(logger, wp);
				// Stale entries are removed first in each language file. A file that cannot be
				// loaded is skipped, and a failed write ends the run with SYSTEM_ERROR after the
				// log is closed.
				if (driverInfo.NothingDriverList.Length > 0)
				{
					// プロトコルドライバは無いけどPLC情報はある場合
					foreach (string lang in targetLangList)
					{
						PlcInfos plcInfos = new PlcInfos(logger, wp.ProtocolDir, lang, false);
						if (plcInfos.Document != null)
						{
							foreach (string driverName in driverInfo.NothingDriverList)
							{
								// PLC情報から削除する
								plcInfos.RemoveEntry(lang, driverName);
							}
							if (!plcInfos.Write())
							{
								Console.WriteLine(string.Format(Resources.ConstValue.ErrorTextFileDontWrite, plcInfos.XmlFileName));
								logger.Put(string.Format(Resources.ConstValue.ErrorTextFileDontWrite, plcInfos.XmlFileName));
								logger.Close();
								return (int)ExitStatusCode.SYSTEM_ERROR;
							}
						}
					}
				}
				// Each driver is certified once and then applied to every language. exitStatus
				// keeps whichever failure was set last, and a later success does not reset it.
				if (driverInfo.Drivers.Length > 0)
				{
					// フォルダヨリ検索されたドライバのPLC情報反映ループ
					foreach (string dllName in driverInfo.Drivers)
					{
						Property prop = null;
						string seriesName = string.Empty;

						if (DoCertification(logger, wp, dllName, ref prop, out seriesName))
						{
							bool isRegist = false;

							// 1ドライバ分のデータを各言語のファイルに反映する
							foreach (string lang in targetLangList)
							{
								// PLC情報更新管理者生成
								Processor process = new Processor(logger, wp, seriesName);

								// 反映処理
								ProcessStatusCode pStat = process.DoUpdate(lang, dllName);

								// 終了値
								if (pStat == ProcessStatusCode.UPDATE_END)
								{
									// UPDATE_END in any language marks the driver as registered.
									// NORMAL_END means nothing changed, and any other code sets
									// OPTION_ERROR.
									isRegist = true;
								}
								else if (pStat != ProcessStatusCode.NORMAL_END)
								{
									exitStatus = ExitStatusCode.OPTION_ERROR;
								}
							}
							// Each driver gets one status line: OK with a notice when any language
							// was updated, and SKIP when none was.
							if (isRegist)
							{
								// ステータスファイル出力：Regist成功
								logger.PutStatus(prop.DllName, StatusCode.OK);
								// 反映完了を表示
								MessageOut(wp, prop, RegistResult.REGIST);
							}
							else
							{
								// ステータスファイル出力：Skip成功
								logger.PutStatus(prop.DllName, StatusCode.SKIP);
							}
						}
						else
						{
							// 終了値
							exitStatus = ExitStatusCode.CERTIFIED_ERROR;

							// ドライバを読めずプロパティが無い場合は、消す登録分を特定できないのでNGのみ出力
							if (prop == null)
							{
								// Without a Property there are no maker or dll data to remove by,
								// so only an NG status is written.
								logger.PutStatus(dllName, StatusCode.NG);
								continue;
							}

							// 異常のため登録分を消す処理
							foreach (string lang in targetLangList)
							{
								// PLC情報更新管理者生成
								Processor process = new Processor(logger, wp);

								// 廃止処理
								process.DoRemove(lang, prop);
							}

							// ステータスファイル出力：Regist失敗
							logger.PutStatus(prop.DllName, StatusCode.NG);
							// 登録失敗を表示
							MessageOut(wp, prop, RegistResult.REMOVE);
						}
					}
				}
				else
				{
					// ドライバがない場合は終了値を「オプションエラー」として返す
					exitStatus = ExitStatusCode.OPTION_ERROR;
				}
			}
			else
			{
				// プロトコルディレクトリが無い場合
				exitStatus = ExitStatusCode.OPTION_ERROR;
				Console.WriteLine(string.Format(Resources.ConstValue.ErrorTextDirectoryNotFound, wp.ProtocolDir));
				logger.Put(string.Format(Resources.ConstValue.ErrorTextDirectoryNotFound, wp.ProtocolDir));
			}
			// The logger is closed here and also before the early SYSTEM_ERROR return.
			logger.Close();
			return (int)exitStatus;
		}
		#endregion

		#region [ private メソッド "DoCertification" の定義 ]
		/// <summary>
		/// 対象ドライバのプロパティ取得を行う
		/// </summary>
		/// <param name="logger">ロガー</param>
		/// <param name="wp">起動パラメータ</param>
		/// <param name="dllName">Dll名</param>
		/// <param name="prop">プロパティ</param>
		/// <param name="seriesName">PLC系列名(英語)</param>
		/// <returns>処理結果</returns>
		private static bool DoCertification(Logger logger, WakeupParam wp, string dllName, ref Property prop, out string seriesName)
		{
			//初期化
			bool exitCode = false;
			// seriesName is an out parameter and is set on every path. prop is passed by ref so
			// the caller can tell whether the driver loaded, even when certification fails.
			seriesName = string.Empty;

			// ドライバアクセスモジュール作成
			DriverAccessor driAcc = new DriverAccessor(defaultCulture.Name, logger, wp.ProtocolDir);

			//driAcc.Enabledプロトコルドライバ使用可否の判断
			if (driAcc != null && driAcc.Enabled)
			{
				// 当該DLLからインスタンスを作成できるか（＝ロードできるかどうか）
				uint loadResName = driAcc.Create(dllName);

				// Only a zero result from Create counts as a successful load. Any other value
				// leaves prop null, which Update treats as an unreadable driver.
				if (loadResName == 0)
				{
					// インスタンス取得
					prop = driAcc.GetProperty(defaultCulture.Name);

					//PLC系列英語名
					seriesName = prop.Name;

					// PLC認証キー情報クラスの生成
					Certifier cert = new Certifier();
					// The check uses the key, PLC id, vendor and dll name reported by the driver
					// itself. On failure it logs the maker and type ids as four hex digits and
					// returns false with prop filled in.
					cert.SetCertification(prop.AttestationKey, prop.PLCID, prop.VenderName, prop.DllName);

					if (!cert.IsCertifiedByRaw)
					{
						// 認証に失敗したとき
						logger.Put(string.Format(Resources.ConstValue.ErrorCertification,
							prop.MakerID.ToString("X04"),
							prop.TypeID.ToString("X04"),
							prop.DllName));
					}
					else
					{
						exitCode = true;
					}
					// ドライバアクセスモジュールの解放
					driAcc.Release();
				}
				// ドライバアクセスモジュールの終了
				driAcc.Terminate();
			}
			else
			{
				// プロトコルドライバが使用できない場合
				Console.WriteLine(Resources.ConstValue.ErrorTextProtocolDriver);
				// When the access module is unavailable, nothing is loaded and false is returned
				// with prop unchanged.
				logger.Put(Resources.ConstValue.ErrorTextProtocolDriver);
			}
			return exitCode;
		}
		#endregion

		#region [ 起動引数系メソッド ]

		#region [ private メソッド "PutArgumentToLog" の定義 ]
		/// <summary>
		/// 起動時の引数情報をログファイルに記録する
		/// </summary>
		/// <param name="logger">ロガー</param>
		/// <param name="wp">起動引数管理者</param>
		private static void PutArgumentToLog(Logger logger, WakeupParam wp)
		{
			// プロトコルディレクトリ情報出力
			logger.Put(
				string.Format("{0}:{1}={2}",
				Resources.ConstValue.Argument,
				Resources.ConstValue.CaptionProtocolDirectory,
				wp.ProtocolDir));

			// ドライバ指定があったらログに出しておく
			if ((!wp.IsFileMode) && (!wp.IsRebuild))
			{
				// The driver argument is logged only when neither file mode nor rebuild is set.
				logger.Put(
					string.Format("{0}:{1}={2}",
					Resources.ConstValue.Argument,
					Resources.ConstValue.CaptionDriver,
					wp.DriverName));
			}

			// オプション情報記録
			string argOption = Resources.ConstValue.Argument + ":" +
				Resources.ConstValue.CaptionOption + "=";
			// Each enabled option is logged on its own line, with its switch and its resource
			// text.
			if (wp.IsLoadDriverList)
			{
				logger.Put(argOption + "-f:" + Resources.ConstValue.Option_F + "(" + wp.FileName + ")");
			}
			if (wp.IsSelectLang)
			{
				logger.Put(argOption + "-l:" + Resources.ConstValue.Option_L + "(" + wp.LanguageName + ")");
			}
			if (wp.IsConsoleMode)
			{
				logger.Put(argOption + "-c:" + Resources.ConstValue.Option_C);
			}
			if (wp.IsQuietMode)
			{
				logger.Put(argOption + "-q:" + Resources.ConstValue.Option_Q);
			}
			if (wp.IsGovernStatusFileMode)
			{
				logger.Put(argOption + "-ns:" + Resources.ConstValue.Option_NS);
			}
			if (wp.IsGovernLogFileMode)
			{
				logger.Put(argOption + "-nl:" + Resources.ConstValue.Option_NL);
			}
		}
		#endregion
		#endregion

		#region [ その他 ]
		/// <summary>
		/// プロトコルディレクトリのチェック
		/// </summary>
		/// <param name="protocolDir">プロトコルディレクトリ</param>
		/// <returns>存在：true 未存在：false</returns>
		private static bool CheckProtocolDir(string protocolDir)
		{
			if (!Directory.Exists(protocolDir))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 登録完了のダイアログを通知する
		/// </summary>
		/// <param name="wp">起動引数管理者</param>
		/// <param name="prop">プロパティ</param>
		/// <param name="result">処理結果</param>
		private static void MessageOut(WakeupParam wp, Property prop, RegistResult result)
		{
			// Quiet mode suppresses both the console notice and the dialog.
			if (wp.IsQuietMode) return;

			// The UI culture is reset to the one captured in Main so that resource messages use
			// the startup language.
			Thread.CurrentThread.CurrentUICulture = defaultCulture;

			string messageText = string.Empty;
			string vendorText = string.Empty;
			if (result == RegistResult.REGIST)
			{
				// 登録成功のメッセージ
				messageText = string.Format(Resources.ConstValue.RegistMessage, prop.MakerName, prop.Name, prop.Version);
				// A vendor line is added only when the driver's vendor name is not exactly the
				// own-vendor constant.
				if (!(prop.VenderName.Equals(OWN_VENDOR_NAME)))
				{
					// 自社以外のベンダの場合は、ベンダ情報のメッセージを付ける
					vendorText = string.Format(Resources.ConstValue.RegistMessageForVendor, prop.VenderName);
				}
			}
			else
			{
				// 登録失敗のメッセージ
				messageText = string.Format(Resources.ConstValue.RemoveMessage, prop.MakerName, prop.Name, prop.Version);
				if (!(prop.VenderName.Equals(OWN_VENDOR_NAME)))
				{
					// 自社以外のベンダの場合は、ベンダ情報のメッセージを付ける
					vendorText = string.Format(Resources.ConstValue.RegistMessageForVendor, prop.VenderName);
				}
			}

			// Console mode writes the notice into the captured output between separator lines,
			// which ShowConsoleOut later displays. Otherwise a dialog appears at once.
			if (wp.IsConsoleMode)
			{
				// 通知
				Console.WriteLine("--------------------------------------------------------------");
				Console.WriteLine(messageText);
				if (vendorText.Length > 0)
				{
					Console.WriteLine("");
					Console.WriteLine(vendorText);
				}
				Console.WriteLine("--------------------------------------------------------------");
			}
			else
			{
				// 通知画面の表示
				GuiMessage dMsg = new GuiMessage();
				dMsg.MessageOut(messageText, vendorText);
			}
		}

		/// <summary>
		/// コンソール出力の表示
		/// </summary>
		private static void ShowConsoleOut(StreamWriter sw, TextWriter tw,WakeupParam wp)
		{
			// Both writers are closed first so that the file is flushed and released before it is
			// read and deleted.
			sw.Close();
			tw.Close();
			
			//終わったらファイルを削除する
			if (File.Exists(SOUTFILE))
			{
				// 出力ファイルをｽﾄﾘｰﾑで開く
				StreamReader sr = new StreamReader(SOUTFILE);
				string consoleOutput = sr.ReadToEnd();
				sr.Close();
				File.Delete(SOUTFILE);

				// The text is shown in a modal window only when some was captured and quiet mode
				// is off. The file has been deleted in either case.
				if (consoleOutput.Length > 0 && !wp.IsQuietMode)
				{
					// ウィンドウ表示
					ConsoleWindow plcDriverCW = new ConsoleWindow();
					plcDriverCW.SetResource(Resources.ConstValue.ConsoleWindowCaption, consoleOutput);
					plcDriverCW.ShowDialog();
				}
			}
		}
		#endregion

		#region [ 内部変数 ]

		/// <summary>
		/// 起動時の国情報
		/// </summary>
		private static CultureInfo defaultCulture;
		#endregion
	}
}
