/*
 * Keeps the driver entries of a per-language PLC info XML document in step with the driver DLLs.
 * DoUpdate loads a DLL through DriverAccessor and reads its Property. It then finds or creates the
 * maker node and adds, moves or updates the driver node. Finally it writes the XML back. DoRemove
 * opens the same document and deletes an entry for a given Property. Both return NORMAL_END when
 * nothing failed; DoUpdate returns UPDATE_END when any entry changed, and an error code when
 * loading, creating or writing fails.
 */
using System;
using System.Xml;

namespace UpdatePlcInfo
{
	public class Processor
	{
		private WakeupParam _wakeupParam;
		private Logger      _logger;
		private string      _englishName;

		public Processor(Logger logger, WakeupParam wp)
		{
			_logger = logger;
			_wakeupParam = wp;
			_englishName = string.Empty;

		}

		public Processor(Logger logger, WakeupParam wp, string englishName)
		{
			_logger      = logger;
			_wakeupParam = wp;
			_englishName = englishName;
		}

		/// <summary>
		/// Once the accessor is enabled, every later path ends with Terminate, including the early
		/// XML error return.
		/// </summary>
		public ProcessStatusCode DoUpdate( string lang, string dllName )
		{
			ProcessStatusCode stsCode = ProcessStatusCode.NORMAL_END;

			DriverAccessor driverAccessor = new DriverAccessor( lang, _logger, _wakeupParam.ProtocolDir );
			if ( driverAccessor == null || !driverAccessor.Enabled )
			{
				stsCode = ProcessStatusCode.PLC_DRIVER_ERROR;
				Console.WriteLine( Resources.ConstValue.ErrorTextProtocolDriver );
				_logger.Put( Resources.ConstValue.ErrorTextProtocolDriver );
			}
			else
			{
				// プロトコルドライバの情報エントリーを見るため
				// プロトコルドライバのインスタンスの生成
				PlcInfos plcInfo = new PlcInfos( _logger, _wakeupParam.ProtocolDir, lang, _wakeupParam.IsRebuild );

				// xmlのDocumentがないときはエラーなので、processをストップする
				if ( plcInfo.Document == null )
				{
					stsCode = ProcessStatusCode.XML_ERROR;
					driverAccessor.Terminate();
					return ProcessStatusCode.XML_ERROR;
				}

				// Only 0 is treated as success; any other value is passed unchanged into the error
				// message.
				uint kind = driverAccessor.Create( dllName );
				if ( kind == 0 )
				{
					Property prop = driverAccessor.GetProperty( lang );	//infoはdllのプロパティを持つ

					// ドライバはLoadしたが、PlcInfoが初期化されていないと
					// エラーになる
					System.Xml.XmlNode makerNode;
					// xml内の同会社エントリーを全部検索
					makerNode = plcInfo.FindMakerNode( prop.MakerID, prop.MakerName, prop.PLCID );

					// 同メーカーエントリーが見つからない場合は新規作成
					if ( makerNode == null )
					{
						plcInfo.NewMaker( prop );	//dllが持つプロパティ
						makerNode = plcInfo.FindMakerNode( prop.MakerID, prop.MakerName );
						// "X04" prints the ID as four upper-case hex digits, e.g. MakerID 26
						// becomes "001A".
						_logger.Put ( string.Format( Resources.ConstValue.AddMakerEntry, prop.MakerID.ToString("X04"), prop.MakerName, lang ) );

					}
					
					XmlNode driverNode;
					// When the maker name changed and the maker node holds more than one child,
					// this DLL's driver entry is removed and a separate maker node is created.
					// With a single child the name is updated in place instead.
					if (plcInfo.IsMakerChange(makerNode, prop.MakerName)) 
					{
						stsCode = ProcessStatusCode.UPDATE_END;
						if (makerNode.ChildNodes.Count > 1)
						{
							//昔に登録されたto-be-deletedを変更すべきエントリ
							driverNode = makerNode.SelectSingleNode(string.Format("Driver[@dllName='{0}']", prop.DllName));
							//To-be-deletedのmanufacturerエントリにあれば消去する
							if (driverNode != null)
							{
								makerNode.RemoveChild(driverNode);
								_logger.Put( string.Format( Resources.ConstValue.RemoveDriverEntry, prop.MakerID.ToString("X04"), prop.TypeID.ToString("X04"), prop.DllName, lang ) );
							}

							//プロトコルドライバの中にもうひとつ作る
							plcInfo.NewMaker(prop);
							makerNode = plcInfo.FindMakerNode(prop.MakerID, prop.MakerName);
							// メーカーエントリの追加
							_logger.Put( string.Format( Resources.ConstValue.AddMakerEntry, prop.MakerID.ToString("X04"), prop.MakerName, lang ) );

						}
						else
						{
							plcInfo.UpdateMaker(makerNode, prop.MakerName);
							_logger.Put( string.Format( Resources.ConstValue.UpdateMakerEntry, prop.MakerID.ToString("X04"), prop.MakerName, lang ) );
						}
					}
						
					// xml内のエントリーに同タイプ・同DLL名のを見つける
					driverNode = plcInfo.FindDriverNode(prop.MakerID, prop.DllName);

					// 同DLLのエントリーがなければ新規作成、あれば更新
					if (driverNode == null)	//見つからなければ新規登録
					{
						stsCode = ProcessStatusCode.UPDATE_END;
						plcInfo.NewDriver(prop);
						_logger.Put( string.Format( Resources.ConstValue.AddDriverEntry, prop.MakerID.ToString("X04"), prop.TypeID.ToString("X04"), prop.DllName, lang ) );

					}
					else //見つかったらエントリーを更新する
					{
						XmlNode maker; 
						string manufacturerNameInDLL;
						maker = driverNode.ParentNode;
						// The name attribute of the entry's parent maker is compared with the
						// DLL's own maker name to detect a driver filed under the wrong maker.
						manufacturerNameInDLL = maker.SelectSingleNode("@name").Value;
						if (!manufacturerNameInDLL.Equals(prop.MakerName)) 
						{
							// メーカアプリで指定されたメーカ名と
							// ドライバープロパティのメーカ名が異なるとき
							// DLL名が同じでもメーカが違うと、処理結果メッセージに何も表示されていないのが怖いゆえに(1/30)
							// 修正
							stsCode = ProcessStatusCode.UPDATE_END;
							plcInfo.NewDriver(prop);
							_logger.Put( string.Format( Resources.ConstValue.AddDriverEntry, prop.MakerID.ToString("X04"), prop.TypeID.ToString("X04"), prop.DllName, lang ) );

							//古いメーカーエントリーの消去
							maker.RemoveChild(driverNode);
							if (maker.ChildNodes.Count == 0) 
							{
								maker.ParentNode.RemoveChild(maker);
								_logger.Put( string.Format( Resources.ConstValue.RemoveMakerEntry, prop.MakerID.ToString("X04"), manufacturerNameInDLL, lang ) );

							}
						}
						else if ( plcInfo.UpdateDriver( prop ) )	// エントリーを更新する
						{
							stsCode = ProcessStatusCode.UPDATE_END;
							_logger.Put( string.Format( Resources.ConstValue.UpdateDriverEntry, prop.MakerID.ToString("X04"), prop.TypeID.ToString("X04"), prop.DllName, lang ) );

						}
						else
						{
							//バージョンが同じ
							_logger.Put( string.Format( Resources.ConstValue.DontUpdateDriverEntry, prop.MakerID.ToString("X04"), prop.TypeID.ToString("X04"), prop.DllName, lang ) );

						}
					}
					// The DLL is released before writing; a failed write overrides any UPDATE_END
					// with PROCESS_ERROR.
					driverAccessor.Release();
					
					if ( !plcInfo.Write() )
					{
						string msg = string.Format( Resources.ConstValue.ErrorTextFileDontWrite, plcInfo.XmlFileName );
						Console.WriteLine( msg );
						_logger.Put( msg );
						stsCode = ProcessStatusCode.PROCESS_ERROR;
					}
				}
				else
				{
					stsCode = ProcessStatusCode.PLC_DRIVER_ERROR;
					string msg = string.Format( Resources.ConstValue.ErrorTextCreateDriver, dllName, kind );
					Console.WriteLine( msg );
					_logger.Put( msg );
				}

				driverAccessor.Terminate();
			}

			return stsCode;

		}

		public ProcessStatusCode DoRemove( string lang, Property prop )
		{
			// The rebuild flag is always passed as false here, and no driver DLL is loaded.
			PlcInfos plcInfo = new PlcInfos( _logger, _wakeupParam.ProtocolDir, lang, false );
			if ( plcInfo.Document == null )
			{
				return ProcessStatusCode.XML_ERROR;
			}

			plcInfo.RemoveEntry( lang, prop );
			if ( !plcInfo.Write() )
			{
				return ProcessStatusCode.PROCESS_ERROR;
			}

			return ProcessStatusCode.NORMAL_END;

		}

	}

}
