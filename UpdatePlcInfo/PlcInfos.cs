/*
 * Loads, edits and saves a per-language XML catalogue of PLC makers and their drivers, kept under
 * the protocol directory's DB folder, in a language subfolder unless the language name starts with
 * "en". The constructor either loads the file or builds an empty PlcInfo root in memory. Callers
 * then find Maker and Driver nodes with XPath, add or update them from a Property, or remove
 * driver entries along with any maker left without drivers. The mutating methods set a shared
 * change flag, and Write saves only when that flag is set. If an existing file cannot be parsed
 * and rebuild is false, Document stays null, and the caller in this program checks that before any
 * other call.
 */
using System;
using System.IO;
using System.Xml;

namespace UpdatePlcInfo
{
	/// <summary>
	/// PlcInfos の概要の説明です。
	/// </summary>
	public class PlcInfos
	{
		/// <summary>ファイル置き場</summary>
		private const string XML_FILE_DIR = "DB";
		/// <summary>ファイル名</summary>
		private const string XML_FILE_NAME = "PlcInfo.xml";

		/// <summary>言語名</summary>
		private string _langName;
		/// <summary>XMLファイル名</summary>
		private string _xmlFileName;
		/// <summary>ロガー</summary>
		private Logger _logger;
		/// <summary>xmlドキュメント</summary>
		private XmlDocument _xmlDoc;
		/// <summary>更新フラグ</summary>
		private bool _isChanged;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="logger">ロガー</param>
		/// <param name="protocolDir">プロトコルディレクトリ</param>
		/// <param name="lang">言語名</param>
		/// <param name="rebuild">再構築フラグ</param>
		public PlcInfos(Logger logger, string protocolDir, string lang, bool rebuild)
		{
			// The flag starts false, so a loaded file that nobody edits is never rewritten by
			// Write.
			_isChanged = false;
			_logger = logger;
			_langName = lang;

			// English is the base language. For "en-US", or "EN" after ToLower, the path is
			// protocolDir\DB\PlcInfo.xml, while for "ja-JP" it is
			// protocolDir\DB\ja-JP\PlcInfo.xml.
			if (lang.ToLower().StartsWith("en"))
			{
				_xmlFileName = string.Format("{0}\\{1}\\{2}",
					protocolDir,
					XML_FILE_DIR,
					XML_FILE_NAME);
			}
			else
			{
				_xmlFileName = string.Format("{0}\\{1}\\{2}\\{3}",
					protocolDir,
					XML_FILE_DIR,
					lang,
					XML_FILE_NAME);
				// The language folder is created here, before any Write, so that saving into it
				// later has a directory to write to.
				string langDir = string.Format("{0}\\{1}\\{2}",
					protocolDir,
					XML_FILE_DIR,
					lang);
				if (!Directory.Exists(langDir))
				{
					Directory.CreateDirectory(langDir);
				}
			}

			// An existing file is loaded, while a missing one becomes an empty in-memory document
			// whatever the rebuild flag is.
			if (File.Exists(_xmlFileName))
			{
				// ファイルが存在する
				_xmlDoc = new XmlDocument();
				try
				{
					_xmlDoc.Load(_xmlFileName);
				}
				catch (Exception exp)
				{
					// A file that exists but fails to parse is replaced by a fresh document only
					// when rebuild is true. Otherwise the error goes to the console and the log,
					// and Document becomes null.
					if (!rebuild)
					{
						// 生成でないなら
						Console.WriteLine(string.Format(Resources.ConstValue.ErrorTextFileDontRead, _xmlFileName));
						_logger.Put(string.Format(Resources.ConstValue.ErrorTextFileDontRead, _xmlFileName));
						_logger.Put(exp.Message);
						_xmlDoc = null;
					}
					else
					{
						CreateNewDocument(lang);
					}
				}
			}
			else
			{
				CreateNewDocument(lang);
			}
		}

		/// <summary>
		/// プロパティ：XmlDocument
		/// </summary>
		public XmlDocument Document
		{
			get
			{
				return _xmlDoc;
			}
		}

		/// <summary>
		/// メーカー情報ノードの検索
		/// </summary>
		/// <param name="makerId">メーカーID</param>
		/// <param name="makerName">メーカー名</param>
		/// <returns>ノード</returns>
		public XmlNode FindMakerNode(uint makerId, string makerName)
		{
			// Both id and name must match. The id is written in decimal, so makerId 0x1234 matches
			// a node stored with id='4660', the same text NewMaker writes.
			string path = string.Format("/PlcInfo/Maker[@id='{0}' and @name='{1}']", makerId, makerName);

			return _xmlDoc.SelectSingleNode(path);
		}

		/// <summary>
		/// メーカー情報ノードの検索
		/// <remarks>
		/// PLC ID + MakerIDで探して見つからない場合、PLC IDのみで探し
		/// メーカー名がかわったかどうかを判断する
		/// </remarks>
		/// </summary>
		/// <param name="makerId">メーカーID</param>
		/// <param name="makerName">メーカー名</param>
		/// <param name="plcId">PLC ID</param>
		/// <returns>ノード</returns>
		public XmlNode FindMakerNode(uint makerId, string makerName, uint plcId)
		{
			// 通常の方法で探して・・・
			XmlNode n = FindMakerNode(makerId, makerName);
			// An exact id and name match is returned at once. Otherwise the search below looks for
			// a maker that kept its id but changed its name.
			if (n != null)
				return n; // 見つかったら終了

			// XML内のメーカーをすべて得て・・・
			string path = string.Format("/PlcInfo/Maker[@id='{0}']", makerId);
			// Every maker sharing the id is a candidate, since a rename changes only the name
			// attribute.
			XmlNodeList makerNodes = _xmlDoc.SelectNodes(path);
			if (makerNodes != null)
			{
				foreach (XmlNode maker in makerNodes)
				{
					// メーカー以下のPLC IDを調べ・・・・
					path = string.Format("Driver[@id='{0}']", plcId);
					// The relative path looks for a direct Driver child whose id equals plcId in
					// decimal, and the first maker holding one is returned.
					XmlNode plcNode = maker.SelectSingleNode(path);
					if (plcNode != null)
					{
						// 見つかったら
						//	このIDを持つノードがあるということはつまり
						//	メーカー名がかわったんだ！とわかる
						return maker;
					}
				}
			}

			// Null means there is neither an exact maker nor any same-id maker that contains this
			// PLC id.
			return null;
		}

		/// <summary>
		/// メーカー名の変更をチェック
		/// </summary>
		/// <param name="maker">メーカー情報ノード</param>
		/// <param name="makerName">メーカー名</param>
		/// <returns>true:変わっていた</returns>
		public bool IsMakerChange(XmlNode maker, string makerName)
		{
			if (maker != null)
			{
				// メーカー名照合
				string stGetName = maker.SelectSingleNode("@name").Value;
				if (!stGetName.Equals(makerName))
				{
					// メーカー名は変更していた
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// メーカー名を更新
		/// </summary>
		/// <param name="maker">メーカー情報ノード</param>
		/// <param name="makerName">メーカー名</param>
		public void UpdateMaker(XmlNode maker, string makerName)
		{
			if (maker != null)
			{
				// Renames in place through the name attribute node and marks the document dirty so
				// that Write saves it.
				maker.SelectSingleNode("@name").Value = makerName;
				_isChanged = true;
			}
		}

		/// <summary>
		/// ドライバー情報ノードの検索
		/// </summary>
		/// <param name="makerId">メーカーID</param>
		/// <param name="makerName">メーカー名</param>
		/// <returns>ノードリスト</returns>
		public XmlNodeList FindDriverNodesOnMaker(uint makerId, string makerName)
		{
			// Returns the Driver children of the maker matching both id and name, or an empty list
			// when nothing matches.
			string path = string.Format("/PlcInfo/Maker[@id='{0}' and @name='{1}']/Driver", makerId, makerName);

			return _xmlDoc.SelectNodes(path);
		}

		/// <summary>
		/// ドライバー情報ノードの検索
		/// </summary>
		/// <param name="makerId">メーカーID</param>
		/// <param name="makerName">メーカー名</param>
		/// <param name="driver">ドライバー情報ノード</param>
		/// <returns>ノード</returns>
		public XmlNode FindDriverNodeOnMaker(uint makerId, string makerName, XmlNode driver)
		{
			// Each driver under the maker is compared with the given node by GetHashCode. The
			// first equal one is returned, or null if none is equal.
			XmlNodeList driverList = FindDriverNodesOnMaker(makerId, makerName);
			foreach (XmlNode n in driverList)
			{
				if (n.GetHashCode() == driver.GetHashCode())
				{
					return n;
				}
			}
			return null;
		}

		/// <summary>
		/// ドライバー情報ノードの検索
		/// </summary>
		/// <param name="makerId">メーカーID</param>
		/// <param name="driverName">ドライバー名(dll名)</param>
		/// <returns>ノード</returns>
		public XmlNode FindDriverNode(uint makerId, string driverName)
		{
			// Looks up by maker id and dll name while ignoring the maker name, so a driver is
			// still found after its maker was renamed. UpdateDriver and RemoveEntry rely on this.
			string path = string.Format("/PlcInfo/Maker[@id='{0}']/Driver[@dllName='{1}']",
				makerId, driverName);

			return _xmlDoc.SelectSingleNode(path);
		}

		/// <summary>
		/// ドライバー情報ノードの検索
		/// </summary>
		/// <param name="driverName">ドライバー名</param>
		/// <returns>ノード</returns>
		public XmlNode FindDriverNode(string driverName)
		{
			// Searches every maker by dll name alone and returns the first match in document
			// order. It is used when only a file name is known.
			string path = string.Format("/PlcInfo/Maker/Driver[@dllName='{0}']", driverName);

			return _xmlDoc.SelectSingleNode(path);
		}

		/// <summary>
		/// プロパティ：XMLファイルのフルパスファイル名
		/// </summary>
		public string XmlFileName
		{
			get
			{
				return _xmlFileName;
			}
		}

		/// <summary>
		/// XMLファイルへの出力
		/// </summary>
		/// <returns>処理結果</returns>
		public bool Write()
		{
			try
			{
				// When no edit was made, nothing is written and the call still returns true.
				if (_isChanged)
				{
					// 変更ありの場合
					//XmlTextWriterは例外時もクローズする
					using (XmlTextWriter writer = new XmlTextWriter(_xmlFileName, System.Text.Encoding.GetEncoding("utf-8")))
					{
						//フォーマットを改行とインデント付きに設定する
						writer.Formatting = Formatting.Indented;
						//インデントは4つ分にする
						writer.Indentation = 4;
						//XMLドキュメントを書き込む
						_xmlDoc.Save(writer);
					}
				}
			}
			catch (Exception exp)
			{
				// Any failure while opening or saving is logged and turned into false rather than
				// thrown. The caller treats false as a system error.
				_logger.Put(exp.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// メーカー情報エントリーを追加
		/// </summary>
		/// <param name="prop">プロパティ</param>
		public void NewMaker(Property prop)
		{
			XmlElement maker;
			// The new Maker goes under the root, with its id stored as decimal text so that the
			// find methods can match it.
			maker = _xmlDoc.CreateElement("Maker");
			maker.SetAttribute("id", prop.MakerID.ToString());
			maker.SetAttribute("name", prop.MakerName);

			_xmlDoc.DocumentElement.AppendChild(maker);
			_isChanged = true;
		}

		/// <summary>
		/// ドライバ情報エントリーを追加
		/// </summary>
		/// <param name="prop">プロパティ</param>
		public void NewDriver(Property prop)
		{
			// The maker must already exist with this exact id and name, because the new driver is
			// appended to the node found here.
			XmlNode maker = FindMakerNode(prop.MakerID, prop.MakerName);

			XmlElement driver;
			driver = _xmlDoc.CreateElement("Driver");
			// Identity data goes into Driver attributes, and the other values go into Property
			// children keyed by a name attribute. UpdateDriver reads back that same layout.
			driver.SetAttribute("id", prop.PLCID.ToString());
			driver.SetAttribute("type", prop.TypeID.ToString());
			driver.SetAttribute("name", prop.Name);
			driver.SetAttribute("dllName", prop.DllName);
			driver.SetAttribute("vendorName", prop.VenderName);
			driver.SetAttribute("version", prop.Version);

			NewPropertyNode(driver, "RunTimeVersion", prop.RunTimeVersion);
			// The attestation key is stored in Certifier.Encode form, and UpdateDriver compares
			// against the same encoding.
			NewPropertyNode(driver, "AttestationKey", Certifier.Encode(prop.AttestationKey));
			NewPropertyNode(driver, "StringMode", prop.StringMode);
			NewPropertyNode(driver, "DeviceItemSize", prop.DeviceItemSize);
			NewPropertyNode(driver, "DeviceInfo", prop.SystemDeviceInfo);
			NewPropertyNode(driver, "PortSIO", prop.PortSIO);
			NewPropertyNode(driver, "PortUDP", prop.PortUDP);
			NewPropertyNode(driver, "PortTCP", prop.PortTCP);
			NewPropertyNode(driver, "PortGMU", prop.PortGMU);
			NewPropertyNode(driver, "PortUSB", prop.PortUSB);

			// These two values are stored as their ToString text and compared back
			// case-insensitively or numerically in UpdateDriver.
			NewPropertyNode(driver, "SoftwarePLC", prop.IsSoftPlcType.ToString());
			NewPropertyNode(driver, "Platform", prop.HmiPlatform.ToString());

			maker.AppendChild(driver);
			_isChanged = true;
		}

		/// <summary>
		/// ドライバ情報を更新
		/// </summary>
		/// <param name="prop">プロパティ</param>
		/// <returns>処理結果</returns>
		public bool UpdateDriver(Property prop)
		{
			string stPLCID;
			string stName;
			string stDllName;
			string stVendorName;
			string stVersion;
			string stRunTimeVersion;
			string stAttestationKey;
			string stStringMode;
			string stDeviceItemSize;
			string stDeviceInfo;
			string stPortSIO;
			string stPortUDP;
			string stPortTCP;
			string stPortGMU;
			string stPortUSB;
			string stIsSoftPlcType;

			bool isChange;

			// The driver is found by maker id and dll name, so an entry for this driver must
			// already exist.
			XmlNode driver = FindDriverNode(prop.MakerID, prop.DllName);

			// The attributes, and the properties up to PortGMU, are read without null checks, so
			// the entry must contain all of them.
			stPLCID = driver.SelectSingleNode("@id").Value;
			stName = driver.SelectSingleNode("@name").Value;
			stDllName = driver.SelectSingleNode("@dllName").Value;
			stVendorName = driver.SelectSingleNode("@vendorName").Value;
			stVersion = driver.SelectSingleNode("@version").Value;
			stRunTimeVersion = driver.SelectSingleNode("Property[@name='RunTimeVersion']").InnerText;
			stAttestationKey = driver.SelectSingleNode("Property[@name='AttestationKey']").InnerText;
			stStringMode = driver.SelectSingleNode("Property[@name='StringMode']").InnerText;
			stDeviceItemSize = driver.SelectSingleNode("Property[@name='DeviceItemSize']").InnerText;
			stDeviceInfo = driver.SelectSingleNode("Property[@name='DeviceInfo']").InnerText;
			stPortSIO = driver.SelectSingleNode("Property[@name='PortSIO']").InnerText;
			stPortUDP = driver.SelectSingleNode("Property[@name='PortUDP']").InnerText;
			stPortTCP = driver.SelectSingleNode("Property[@name='PortTCP']").InnerText;
			stPortGMU = driver.SelectSingleNode("Property[@name='PortGMU']").InnerText;
			// PortUSB, SoftwarePLC and Platform may be missing from older entries, and a missing
			// one reads as empty text. The comparison below then sees a difference, and
			// UpdatePropertyNode appends the property.
			XmlNode node = driver.SelectSingleNode("Property[@name='PortUSB']");
			stPortUSB = node != null ? node.InnerText : string.Empty;
			node = driver.SelectSingleNode("Property[@name='SoftwarePLC']");
			stIsSoftPlcType = node != null ? node.InnerText : string.Empty;
			node = driver.SelectSingleNode("Property[@name='Platform']");
			// Platform defaults to 1 when the node is missing or its text is not a valid ushort. A
			// driver reporting platform 1 is then not treated as changed.
			ushort tmpHmiPlatform = 1;
			if (node != null)
			{
				try
				{
					tmpHmiPlatform = ushort.Parse(node.ChildNodes.Item(0).Value);
				}
				catch
				{
					//エラーにはしない
				}
			}
			// Each field is compared in turn, and every mismatch is written back on its own. The
			// result reports whether any field differed.
			isChange = false;

			// プロパティとＸＭＬ記述情報を照合
			//		● 属性 PLC ID
			if (!stPLCID.Equals(prop.PLCID.ToString()))
			{
				UpdateAttribute(driver, "id", prop.PLCID.ToString());
				isChange = true;
			}
			//		● 属性 PLC 名
			if (!stName.Equals(prop.Name))
			{
				UpdateAttribute(driver, "name", prop.Name);
				isChange = true;
			}
			//		● 属性 dllファイル名
			if (!stDllName.Equals(prop.DllName))
			{
				UpdateAttribute(driver, "dllName", prop.DllName);
				isChange = true;
			}
			//		● 属性 ベンダ名
			if (!stVendorName.Equals(prop.VenderName))
			{
				UpdateAttribute(driver, "vendorName", prop.VenderName);
				isChange = true;
			}
			//		● 属性 バージョン
			if (!stVersion.Equals(prop.Version))
			{
				UpdateAttribute(driver, "version", prop.Version);
				isChange = true;
			}
			//		● プロパティ 動作可能環境
			if (!stRunTimeVersion.Equals(prop.RunTimeVersion))
			{
				UpdatePropertyNode(driver, "RunTimeVersion", prop.RunTimeVersion);
				isChange = true;
			}
			//		● プロパティ 暗号キー
			string stKey = Certifier.Encode(prop.AttestationKey);

			if (!stAttestationKey.Equals(stKey))
			{
				UpdatePropertyNode(driver, "AttestationKey", stKey);
				isChange = true;
			}
			//		● プロパティ 文字列モード
			if (!stStringMode.Equals(prop.StringMode))
			{
				UpdatePropertyNode(driver, "StringMode", prop.StringMode);
				isChange = true;
			}
			//		● プロパティ デバイスアイテムサイズ
			if (!stDeviceItemSize.Equals(prop.DeviceItemSize))
			{
				UpdatePropertyNode(driver, "DeviceItemSize", prop.DeviceItemSize);
				isChange = true;
			}
			//		● プロパティ デバイス情報
			if (!stDeviceInfo.Equals(prop.SystemDeviceInfo))
			{
				UpdatePropertyNode(driver, "DeviceInfo", prop.SystemDeviceInfo);
				isChange = true;
			}
			//		● プロパティ Serialポート対応情報
			if (!stPortSIO.Equals(prop.PortSIO))
			{
				UpdatePropertyNode(driver, "PortSIO", prop.PortSIO);
				isChange = true;
			}
			//		● プロパティ Ethernet(UDP)ポート対応情報
			if (!stPortUDP.Equals(prop.PortUDP))
			{
				UpdatePropertyNode(driver, "PortUDP", prop.PortUDP);
				isChange = true;
			}
			//		● プロパティ Ethernet(TCP)ポート対応情報
			if (!stPortTCP.Equals(prop.PortTCP))
			{
				UpdatePropertyNode(driver, "PortTCP", prop.PortTCP);
				isChange = true;
			}
			//		● プロパティ GMUポート対応情報
			if (!stPortGMU.Equals(prop.PortGMU))
			{
				UpdatePropertyNode(driver, "PortGMU", prop.PortGMU);
				isChange = true;
			}
			//		● プロパティ USBポート対応情報
			if (!stPortUSB.Equals(prop.PortUSB))
			{
				UpdatePropertyNode(driver, "PortUSB", prop.PortUSB);
				isChange = true;
			}

			//		● プロパティ ソフトウェアPLC
			if (string.Compare(stIsSoftPlcType, prop.IsSoftPlcType.ToString(), true) != 0)
			{
				UpdatePropertyNode(driver, "SoftwarePLC", prop.IsSoftPlcType.ToString());
				isChange = true;
			}

			//		● プロパティ HMI プラットフォーム情報
			if (prop.HmiPlatform != tmpHmiPlatform)
			{
				UpdatePropertyNode(driver, "Platform", prop.HmiPlatform.ToString());
				isChange = true;
			}

			// True tells the caller the entry was updated. The helpers have already set the change
			// flag that Write needs.
			return isChange;
		}

		/// <summary>
		/// 削除用(ドライバ情報、自分がそのメーカーで最後のドライバだった場合は、メーカー情報も)
		/// </summary>
		/// <param name="lang">言語名</param>
		/// <param name="prop">プロパティ</param>
		public void RemoveEntry(string lang, Property prop)
		{
			// Removal happens only when a maker with this exact id and name is present.
			XmlNode maker = FindMakerNode(prop.MakerID, prop.MakerName);
			if (maker != null)
			{
				XmlNode driver = FindDriverNode(prop.MakerID, prop.DllName);
				if (driver != null)
				{
					maker.RemoveChild(driver);
					_isChanged = true;
					// Ids are logged as four uppercase hex digits, so MakerID 18 appears as 0012.
					_logger.Put(string.Format(Resources.ConstValue.RemoveDriverEntry,
						prop.MakerID.ToString("X04"), prop.TypeID.ToString("X04"),
						prop.DllName, lang));
				}
				// The drivers left under the maker are counted after the removal, and a maker with
				// none left is removed as well, even when no driver was removed above.
				XmlNodeList list = FindDriverNodesOnMaker(prop.MakerID, prop.MakerName);
				if (list.Count == 0)
				{
					_xmlDoc.DocumentElement.RemoveChild(maker);
					_isChanged = true;
					_logger.Put(string.Format(Resources.ConstValue.RemoveMakerEntry,
						prop.MakerID.ToString("X04"), prop.DllName, lang));
				}
			}
		}

		/// <summary>
		/// 削除用
		/// </summary>
		/// <param name="lang">言語名</param>
		/// <param name="driverName">ドライバ名</param>
		public void RemoveEntry(string lang, string driverName)
		{
			// Works from the dll name alone and treats the found node's parent as its maker.
			XmlNode driver = FindDriverNode(driverName);
			if (driver != null)
			{
				XmlNode maker = driver.ParentNode;

				// **** [ ログ記述ここから ]
				try
				{
					// Logging sits inside its own try so that an unparsable id never stops the
					// removal that follows.
					string stPLCID = driver.SelectSingleNode("@id").Value;
					uint id = uint.Parse(stPLCID);
					// The stored id packs the maker id into the upper 16 bits and the PLC id into
					// the lower 16. For id 305419896 (0x12345678) the log shows maker 1234 and PLC
					// 5678.
					uint makerId = id >> 16;
					uint plcId = id & 0xffff;
					_logger.Put(string.Format(Resources.ConstValue.RemoveDriverEntry, makerId.ToString("X04"), plcId.ToString("X04"), driverName, lang));
				}
				catch
				{
				}
				// **** [ ログ記述ここまで ]

				maker.RemoveChild(driver);
				_isChanged = true;

				// No remaining Driver children means the maker element is removed too.
				XmlNodeList driverList = maker.SelectNodes("Driver");
				if (driverList.Count == 0)
				{
					// **** [ ログ記述ここから ]
					try
					{
						string stMakerId = maker.SelectSingleNode("@id").Value;
						uint makerId = uint.Parse(stMakerId);
						_logger.Put(string.Format(Resources.ConstValue.RemoveMakerEntry, makerId.ToString("X04"), driverName, lang));
					}
					catch
					{
					}
					// **** [ ログ記述ここまで ]


					_xmlDoc.DocumentElement.RemoveChild(maker);
					_isChanged = true;
				}
			}
		}

		/// <summary>
		/// 新規ドキュメントの作成
		/// </summary>
		/// <param name="lang">言語名</param>
		private void CreateNewDocument(string lang)
		{
			_xmlDoc = new XmlDocument();

			// The stylesheet link is relative. For English the XSL sits beside the file, and for
			// other languages it is one folder up, matching the DB and DB\lang layout the
			// constructor chooses.
			string xmlData =
				string.Format("<?xml version=\"1.0\"?>" +
				"<?xml-stylesheet type=\"text/xsl\" href=\"{0}PlcInfoViewer.xsl\"?>" +
				"<PlcInfo lang=\"{1}\"></PlcInfo>",
				lang.ToLower().StartsWith("en") ? "" : "../"
				, lang);
			// The new document exists only in memory and does not set the change flag, so it
			// reaches disk only after an edit followed by Write.
			_xmlDoc.LoadXml(xmlData);
			//**** [ ログ記述ここから ]
			_logger.Put(string.Format(Resources.ConstValue.CreatedXmlFile, lang));
			//**** [ ログ記述ここまで ]
		}

		/// <summary>
		/// プロパティノードの作成
		/// </summary>
		/// <param name="element">要素</param>
		/// <param name="propName">プロパティ名</param>
		/// <param name="propValue">プロパティ値</param>
		private void NewPropertyNode(XmlElement element, string propName, string propValue)
		{
			// Builds a Property element with a name attribute and the value as a text node. It
			// serves both new drivers and properties missing from older entries.
			XmlElement property = _xmlDoc.CreateElement("Property");
			XmlText valueString = _xmlDoc.CreateTextNode(propValue);

			property.SetAttribute("name", propName);
			property.AppendChild(valueString);
			element.AppendChild(property);
			_isChanged = true;
		}

		/// <summary>
		/// 属性値の更新
		/// </summary>
		/// <param name="driver">ドライバー情報ノード</param>
		/// <param name="propName">属性名</param>
		/// <param name="propValue">属性値</param>
		private void UpdateAttribute(XmlNode driver, string propName, string propValue)
		{
			// The attribute must already exist, because its node is assigned directly.
			XmlNode nd = driver.SelectSingleNode("@" + propName);
			nd.Value = propValue;
			_isChanged = true;
		}

		/// <summary>
		/// プロパティ値の更新
		/// </summary>
		/// <param name="driver">ドライバー情報ノード</param>
		/// <param name="propName">属性名</param>
		/// <param name="propValue">属性値</param>
		private void UpdatePropertyNode(XmlNode driver, string propName, string propValue)
		{
			XmlNode nd;
			// An existing Property is overwritten through InnerText. A missing one is appended to
			// the driver, which must then be an XmlElement.
			nd = driver.SelectSingleNode(string.Format("Property[@name='{0}']", propName));
			if (nd == null)
			{
				// 古いエントリーにないプロパティは追加する
				NewPropertyNode((XmlElement)driver, propName, propValue);
				return;
			}
			nd.InnerText = propValue;
			_isChanged = true;
		}
	}
}
