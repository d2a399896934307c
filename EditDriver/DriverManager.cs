using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;

namespace BradeVel.BaseClasses.EditDriver
{
	//==============================================================================
	// ドライバ管理クラス
	//==============================================================================

	/// <summary>
	/// ドライバ管理クラス
	/// </summary>
	public class DriverManager
		: IDriverManager
	{
		//==============================================================================
		// メンバー変数宣言
		//==============================================================================

		/// <summary>ドライバのハッシュテーブル</summary>
		protected Hashtable		m_htDllName = null;
		
		/// <summary>DriverIDをインデックスとするハッシュテーブル</summary>
		protected Hashtable		m_htDriverID = null;

		/// <summary>自動認識DLLモジュールのハッシュテーブル</summary>
		protected Hashtable		m_htCommonDllModule = null;

		/// <summary>自動認識DLLのフォルダ</summary>
		string m_strCommonDir;

		//==============================================================================
		// 外部参照関数宣言
		//==============================================================================

		/// <summary>
		/// LibrayBinaryの作成
		/// </summary>
		/// <param name="c">LibrayBinaryの
		/// ディレクトリ</param>
		/// <param name="h"></param>
		/// <param name="f"></param>
		/// <returns></returns>
		[DllImport("kernel32.dll")]
		public static extern uint LoadLibraryExA(String c, uint h, uint f);

		/// <summary>
		/// モジュールハンドルの解放
		/// </summary>
		/// <param name="hModule">モジュールハンドル</param>
		/// <returns>TRUEは解放成功</returns>
		[DllImport("kernel32.dll")]
		public static extern int FreeLibrary(uint hModule);

		//==============================================================================
		// インスタンス初期化
		//==============================================================================

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DriverManager()
		{
			if (null == m_htDllName)
				m_htDllName = new Hashtable();
			if (null == m_htDriverID)
				m_htDriverID = new Hashtable();
			if (null == m_htCommonDllModule)
				m_htCommonDllModule = new Hashtable();
		}

		//==============================================================================
		// インスタンス解放
		//==============================================================================

		/// <summary>
		/// デストラクタ
		/// </summary>
		~DriverManager()
		{
			Terminate();
		}

		//==============================================================================
		// IDriverManagerの実装
		//==============================================================================

		#region IDriverManager メンバ

		#region アクセス

		/// <summary>
		/// ドライバをキーによりアクセス / get アクセサ
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="strKey">キー文字</param>
		public virtual object this[uint DriverID, string strKey]
		{
			get
			{
				// DriverIDの存在チェック
				if (false == m_htDriverID.Contains(DriverID))
					return null;

				//プロパティの[]アクセサを呼ぶ
				IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
				return iDrv[DriverID, strKey];
			}
			set
			{
				// DriverIDの存在チェック
				if (false == m_htDriverID.Contains(DriverID))
					return;

				//プロパティの[]アクセサを呼ぶ
				IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
				iDrv[DriverID, strKey] = value;
			}
		}

		#endregion

		//==============================================================================
		// ドライバ管理処理
		//==============================================================================

		#region 管理

		/// <summary>
		/// ドライバの初期化
		/// </summary>
		/// <param name="CommonDllFolder">共通DLLのあるフルパス名</param>
		/// <returns>0は成功</returns>
		public uint Initialize(string CommonDllFolder)
		{
			if(CommonDllFolder != "")
			{
				if(false == Directory.Exists(CommonDllFolder))
					return 0xffffffff;
				string sCurDir = Directory.GetCurrentDirectory();
				Directory.SetCurrentDirectory(CommonDllFolder);
				string sLibPath = CommonDllFolder;
				sLibPath += @"\LogicDriver.w32";
				m_htCommonDllModule[0] = LoadLibraryExA(sLibPath,0,8);
				Directory.SetCurrentDirectory(sCurDir);
			}
			m_strCommonDir = CommonDllFolder;
			return 0;
		}

		/// <summary>
		/// 管理の終了
		/// </summary>
		/// <returns></returns>
		public uint Terminate()
		{
			// ハッシュテーブルの要素（ドライバ）を削除する
			IDictionaryEnumerator ie = m_htDriverID.GetEnumerator();
			ie.Reset();
			while (ie.MoveNext())
			{
				if (null != ie.Value)
				{
					ReleaseDriver((uint)ie.Key);
					ie = m_htDriverID.GetEnumerator();
					ie.Reset();
				}
			}
			ie = m_htCommonDllModule.GetEnumerator();
			ie.Reset();
			while (ie.MoveNext())
			{
					FreeLibrary((uint)ie.Value);
			}
			m_htCommonDllModule.Clear();

			return 0;
		}

		#endregion

		//==============================================================================
		// ドライバ作成
		//==============================================================================

		#region 作成／解放

		/// <summary>
		/// ドライバの生成
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="DriverName">ドライバ名</param>
		/// <returns>0は成功</returns>
		public virtual uint CreateDriver(uint DriverID, string DriverName)
		{
			string sPathDrv = Path.Combine(m_strCommonDir, DriverName);
			if(false == Directory.Exists(sPathDrv))
				return 0xffffffff;
			string sPrevDir = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(sPathDrv);
			try
			{
				string sPath = Path.Combine(sPathDrv, DriverName + "GUI.dll");

				// パスを小文字に変換
				string sPathLower = sPath.ToLower(CultureInfo.InvariantCulture);

				// ドライバIDが既にハッシュテーブルにある場合は、処理終了
				if (true == m_htDriverID.Contains(DriverID))
				{
					return 0;
				}

				IDriverProperty iDrv;

				// ハッシュテーブルにドライバが含まれていないならば 
				if (false == m_htDllName.Contains(sPathLower))
				{
					Assembly asm = Assembly.LoadFrom(sPath);
					Type type = asm.GetType("BradeVel.Drivers." + DriverName + ".DriverProperty");

					// ドライバIDに対応するインターフェースをハッシュテーブルに登録
					m_htDllName[sPathLower] = Activator.CreateInstance(type);
				}

				// 指定のドライバを取り出す
				iDrv = (IDriverProperty)m_htDllName[sPathLower];
				uint uRet = iDrv.CreateDriver(DriverID, sPath);
				if (0 == uRet)
				{
					m_htDriverID[DriverID] = iDrv;
				}

				return uRet;
			}
			finally
			{
				// 読み込みに失敗しても、カレントディレクトリを元に戻す
				Directory.SetCurrentDirectory(sPrevDir);
			}
		}

		/// <summary>
		/// ドライバを解放する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <returns>0は成功</returns>
		public virtual uint ReleaseDriver(uint DriverID)
		{
			// DriverIDが見つからない場合は終了
			if (false == m_htDriverID.Contains(DriverID))
			{
				return 0xffffffff;
			}
			// デバイスの破棄
			IDriverProperty iDrv = 
				(IDriverProperty)m_htDriverID[DriverID];
			m_htDriverID[DriverID] = null;
			m_htDriverID.Remove(DriverID);

			return iDrv.ReleaseDriver(DriverID);
		}

		#endregion

		//==============================================================================
		// ドライバ情報
		//==============================================================================

		#region 情報

		// プロパティの列挙
		/// <summary>
		/// プロパティの列挙数を取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Group">どの様式で制御に関連があるか</param>
		/// <param name="EnumCount">列挙数</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			EnumPropertyCount(
			uint DriverID, 
			string Group, 
			out uint EnumCount
			)
		{
			EnumCount = 0;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).EnumPropertyCount(Group, out EnumCount);
		}

		/// <summary>
		///設定された制御パラメータ情報を取得する
		/// </summary>
		/// <param name="DriverID"></param>
		/// <param name="Group"></param>
		/// <param name="Index">取り出すデータのインデックス</param>
		/// <param name="Key">鍵</param>
		/// <returns>TRUEは取り出し成功</returns>
		public virtual uint
			EnumProperty(
			uint DriverID, 
			string Group, 
			uint Index, 
			out string Key
			)
		{
			Key = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).EnumProperty(Group, Index, out Key);
		}

		/// <summary>
		/// 既定値プロパティの取得
		/// </summary>
		/// <param name="Key">鍵</param>
		/// <param name="Val">プロパティのパラメータ</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			GetDefaultProperty(
			uint DriverID, 
			string Key, 
			out string Val
			)
		{
			Val = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).GetDefaultProperty(Key, out Val);
		}

		/// <summary>
		/// 既定値アドレスの取得
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機器の機種</param>
		/// <param name="Type">アドレスタイプ</param>
		/// <param name="DeviceItem">デバイスアイテム</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			GetDefaultAddress(
			uint DriverID, 
			ushort Model,  
			byte Type,
			out byte[] DeviceItem
			)
		{
			DeviceItem = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).GetDefaultAddress(Model, Type, out DeviceItem);
		}

		/// <summary>
		/// 接続タイプ名を取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="EnumCount">列挙数</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			EnumConnectTypeCount(
			uint DriverID, 
			out uint EnumCount)
		{
			EnumCount = 0;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).EnumConnectTypeCount(out EnumCount);
		}

		/// <summary>
		/// 指定した接続情報を取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Index">取り出すデータのインデックス</param>
		/// <param name="Key">鍵</param>
		/// <param name="ConnectMax">コネクト数</param>
		/// <returns>TRUEは取り出し成功</returns>
		public virtual uint
			EnumConnectType(
			uint DriverID, 
			uint Index, 
			out string Key, 
			out uint ConnectMax)
		{
			Key = null;
			ConnectMax = 0;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).EnumConnectType(Index, out Key, out ConnectMax);
		}

		//==============================================================================
		// アドレス変換
		//==============================================================================

		/// <summary>
		/// 文字列からデバイスアイテムを取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceAddr">デバイスアドレス</param>
		/// <param name="DeviceItem">デバイスアイテム</param>
		/// <param name="IsBit">ビットアドレスであることを示す</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			StringToDeviceItem(
			uint DriverID,
			ushort Model,
			string DeviceAddr,
			out byte[] DeviceItem,
			bool IsBit)
		{
			DeviceItem = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).StringToDeviceItem(Model, DeviceAddr, out DeviceItem, IsBit, false);
		}

		/// <summary>
		/// 文字列からデバイスアイテムを取得するオーバーロード関数
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceAddr">デバイスアドレス</param>
		/// <param name="DeviceItem">デバイスアイテム</param>
		/// <param name="IsBit">ビットアドレスであることを示す</param>
		/// <param name="IsFloatExtend">実数型式のアドレスであることを示す</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			StringToDeviceItem(
			uint DriverID,
			ushort Model,
			string DeviceAddr,
			out byte[] DeviceItem,
			bool IsBit,
			bool IsFloatExtend)
		{
			DeviceItem = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).StringToDeviceItem(Model, DeviceAddr, out DeviceItem, IsBit, IsFloatExtend);
		}

		/// <summary>
		/// デバイスアイテムが、システムデバイスかどうかを判定する
		/// <note>
		/// システムデバイスは、デバイスアドレスで指定できないデバイスアイテムです
		/// </note>
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="model">PLCの機種</param>
		/// <param name="DrviceItem">デバイスアイテム</param>
		/// <returns>システムデバイスならばtrue、システムデバイスでないならばfalse、返す</returns>
		public virtual bool
			IsSystemDeviceItem(
			uint DriverID,
			ushort model,
			byte[] DrviceItem)
		{
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return false;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).IsSystemDeviceItem(DrviceItem);
		}

		/// <summary>
		/// デバイスアイテムから文字列を取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceItem">デバイスアイテム</param>
		/// <param name="DeviceAddr">デバイスアドレス</param>
		/// <param name="IsBit">ビットアドレスであることを示す</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			DeviceItemToString(
			uint DriverID,
			ushort Model,
			byte[] DeviceItem,
			out string DeviceAddr,
			bool IsBit)
		{
			DeviceAddr = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).DeviceItemToString(Model, DeviceItem, out DeviceAddr, IsBit);
		}

		/// <summary>
		/// デバイスアイテムからオフセットアドレスで更新された
		/// デバイスアイテムを取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceItemSrc">デバイスアイテム</param>
		/// <param name="lOffset">オフセットアドレス</param>
		/// <param name="DeviceItemDst">更新後のデバイスアイテム</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			GetDeviceItemFromOffset(
			uint DriverID,
			ushort Model,
			byte[] DeviceItemSrc,
			int lOffset,
			out byte[] DeviceItemDst,
			byte AccessSize)
		{
			DeviceItemDst = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).GetDeviceItemFromOffset(Model, DeviceItemSrc, lOffset, out DeviceItemDst, AccessSize);
		}

		/// <summary>
		/// デバイスアイテムから最初のアドレスを取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceItem1">デバイスアイテム</param>
		/// <param name="DeviceItem2">最初の（最小値の）デバイスアイテム</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			GetFirstAddress(
			uint DriverID,
			ushort Model,
			byte[] DeviceItem1,
			out byte[] DeviceItem2,
			byte AccessSize)
		{
			DeviceItem2 = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).GetFirstAddress(Model, DeviceItem1, out DeviceItem2, AccessSize);
		}

		/// <summary>
		/// デバイスアイテムから最後尾のアドレスを取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceItem1">デバイスアイテム</param>
		/// <param name="DeviceItem2">最後尾の（最大値の）デバイスアイテム</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			GetLastAddress(
			uint DriverID,
			ushort Model,
			byte[] DeviceItem1,
			out byte[] DeviceItem2,
			byte AccessSize)
		{
			DeviceItem2 = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).GetLastAddress(Model, DeviceItem1, out DeviceItem2, AccessSize);
		}

		/// <summary>
		/// 二つのアドレスのデバイス種類を比較する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="DeviceItem1">デバイスアイテム</param>
		/// <param name="DeviceItem2">もう一つのデバイスアイテム</param>
		/// <returns>TRUEは同じデバイス</returns>
		public virtual bool
			IsSameDeviceType(
			uint DriverID,
			ushort model,
			byte[] DeviceItem1, 
			byte[] DeviceItem2)
		{
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return false;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).IsSameDeviceType(DeviceItem1, DeviceItem2);
		}

		/// <summary>
		/// デバイスアイテムの差分を得る
		/// <note>
		/// この関数は同じデバイスタイプでなければならない
		/// 例） ×　M100とD100　　　○　D50とD100
		/// </note>
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceItem1">デバイスアイテム</param>
		/// <param name="DeviceItem2">もう一つのデバイスアイテム</param>
		/// <param name="Offset">差分</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns></returns>
		public virtual uint
			CompareDeviceItem(
			uint DriverID,
			ushort Model,
			byte[] DeviceItem1, 
			byte[] DeviceItem2,
			out long Offset,
			byte AccessSize)
		{
			Offset = 0;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).CompareDeviceItem(Model, DeviceItem1, DeviceItem2, out Offset, AccessSize);
		}

		/// <summary>
		/// デバイスアイテムの配列を指定数分を取り出す
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceItem">取り出す基準のデバイスアイテム配列の先頭アドレス</param>
		/// <param name="ItemCount">取り出す数</param>
		/// <param name="DeviceItems">作成したデバイスアイテム配列</param>
		/// <param name="Interval">取り出す間隔</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns>TRUEは作成成功</returns>
		public virtual uint
			GetDeviceItemArray(
			uint DriverID,
			ushort Model,
			byte[] DeviceItem,
			uint ItemCount,
			out byte[] DeviceItems,
			ushort Interval,
			byte AccessSize)
		{
			DeviceItems = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).GetDeviceItemArray(Model, DeviceItem, ItemCount, out DeviceItems, Interval, AccessSize);
		}

		/// <summary>
		/// ドライバの持つデバイスマップを取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">PLCのモデル</param>
		/// <param name="DeviceItemType">デバイスアイテムのタイプ</param>
		/// <param name="DeviceAddress">デバイスアドレス（デバイス種類名）</param>
		/// <param name="Column">デバイスマップのカラム</param>
		/// <param name="Row">デバイスマップの行数</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns>TRUEは作成成功</returns>
		public virtual uint
			GetDeviceMapHeader(
			uint DriverID, 
			ushort Model,
			byte[] DeviceItemType,
			out string DeviceAddress,
			out string[] Column, 
			out uint Row, 
			byte AccessSize)
		{
			Row = 0;
			Column = null;
			DeviceAddress = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).GetDeviceMapHeader(Model, DeviceItemType, out DeviceAddress, out Column, out Row, AccessSize);
		}

		/// <summary>
		/// ドライバの持つデバイスBITマップを取得する
		/// <note>
		/// この関数では、アドレスマップ１行あたりの大きさが固定のようになっています。
		/// 変更することは可能ですが、ビットマップの検査もコンバートの検査も
		/// 同じデバイス種類のビットマップでは同じ値指定であることが条件となっています。
		/// </note>
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">PLCのモデル</param>
		/// <param name="DeviceItemType">デバイスアイテムのタイプ</param>
		/// <param name="StartLen">マップ先頭アドレスの"0"開始時のアドレス</param>
		/// <param name="LineLen">一行あたりの"0"開始時の長さ</param>
		/// <param name="LineBitMap">各行のビットマップ</param>
		/// <param name="Row">マップの行数</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns>TRUEは作成成功</returns>
		public virtual uint
			GetDeviceBitMap(
			uint DriverID, 
			ushort Model,
			byte[] DeviceItemType,
			uint StartLen,
			uint LineLen,
			out ulong[] LineBitMap,
			out string[] Row,
			byte AccessSize)
		{
			Row = null;
			LineBitMap = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).GetDeviceBitMap(Model, DeviceItemType, StartLen, LineLen, out LineBitMap, out Row, AccessSize);
		}

		/// <summary>
		/// デバイスマップの値からデバイスアイテムを作る
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">PLCのモデル</param>
		/// <param name="DeviceItemType">デバイスアイテムのタイプ</param>
		/// <param name="Column">デバイスマップのカラム</param>
		/// <param name="Row">デバイスマップの行数</param>
		/// <param name="DeviceItem">デバイスアイテム</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns>TRUEは取得成功</returns>
		public virtual uint
			DeviceMapToDeviceItem(
			uint DriverID, 
			ushort Model,
			byte[] DeviceItemType,
			uint Column,
			uint Row,
			out byte[] DeviceItem,
			byte AccessSize)
		{
			DeviceItem = null;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).DeviceMapToDeviceItem(Model, DeviceItemType, Column, Row, out DeviceItem, AccessSize);
		}

		/// <summary>
		/// デバイスアイテムからデバイスマップの値を作る
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">PLCのモデル</param>
		/// <param name="DeviceItem">デバイスアイテム</param>
		/// <param name="Column">デバイスマップのカラム</param>
		/// <param name="Row">デバイスマップの行数</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns></returns>
		public virtual uint
			DeviceItemToDeviceMap(
			uint DriverID, 
			ushort Model,
			byte[] DeviceItem,
			out uint Column,
			out uint Row,
			byte AccessSize)
		{
			Column = 0;
			Row = 0;
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.DriverAPIs(DriverID).DeviceItemToDeviceMap(Model, DeviceItem, out Column, out Row, AccessSize);
		}

		#endregion

		//==============================================================================
		// GUI制御
		//==============================================================================
		
		#region GUI制御

		/// <summary>
		/// 新規にプロパティのGUIを取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Group">グループ</param>
		/// <returns>プロパティ操作GUIのインターフェース</returns>
		public virtual IDriverControl
			NewGUI(
			uint DriverID,
			string Group)
		{
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return null;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.NewGUI(DriverID, Group);
		}

		#endregion
		//==============================================================================
		// ユーザー定義
		//==============================================================================

		#region ユーザー定義
		/// <summary>
		/// ユーザーからプロパティ文字列を得る
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Key">キー文字列</param>
		/// <returns>0は成功</returns>
		public virtual uint
			InQuiry(
			uint DriverID, 
			string Key)
		{
			// DriverIDの存在チェック
			if (false == m_htDriverID.Contains(DriverID))
				return 0xffffffff;

			IDriverProperty iDrv = (IDriverProperty)m_htDriverID[DriverID];
			return iDrv.InQuiry(DriverID, Key);
		}

		/// <summary>
		/// ノードが削除された時の動作
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="model">PLCの機種</param>
		/// <returns></returns>
		public virtual uint
			NodeDeleted( uint DriverID, ushort model )
		{
			return 0xffffffff;
		}

		/// <summary>
		/// シミュレーション専用のPLCからウォッチウィンドウの更新に補足情報を必要とするかどうか返す
		/// </summary>
		/// <returns>補足情報が必要ならばtrue</returns>
		public virtual bool 
			NeedExtraSoftPLCInfo( uint DriverID, ushort Model )
		{
			return false;
		}

		/// <summary>
		/// シミュレーション専用のPLCの補足情報を必要とする時にソフトウェアPLCから呼び出します
		/// </summary>
		/// <param name="AddressList">更新が必要なデバイスアドレス配列</param>
		/// <returns></returns>
		public virtual uint 
			ObtainExtraSoftPLCInfo( uint DriverID, ushort Model, string[] AddressList, out byte[] Data )
		{
			Data = null;
			return 0;
		}

		/// <summary>
		/// シミュレーション専用のPLCのウォッチ補足情報を受け渡しする時にソフトウェアPLCから呼び出します
		/// </summary>
		/// <param name="AddressList">更新が必要なデバイスアドレス配列</param>
		/// <param name="Data">アクセス結果バイト配列</param>
		/// <returns></returns>
		public virtual uint 
			MergeExtraSoftPLCInfo( uint DriverID, ushort Model, string[] AddressList, byte[] Data )
		{
			return 0;
		}

		/// <summary>
		///　ドライバの持つ通信先PLCがあるプロトコルで間接指定するかどうか
		/// </summary>
		/// <returns></returns>
		public virtual bool
			CanUseIndirect(
			uint DriverID, 
			ushort Model1,
			ushort Model2
			)
		{
			return false;
		}

		/// <summary>
		/// ノードが追加された時の動作
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">PLCの機種ID</param>
		/// <returns>0xffffffffは何もしないを表す</returns>
		public virtual uint
			NodeAdded(
			uint DriverID, 
			ushort Model
			)
		{
			return 0xffffffff;
		}

		/// <summary>
		/// ノードが変更された時の動作
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="ModelBefore">変更前のPLCの機種ID</param>
		/// <param name="ModelAfter">変更後のPLCの機種ID</param>
		/// <returns>0xffffffffは何もしないを表す</returns>
		public virtual uint
			NodeChanged(
			uint DriverID, 
			ushort ModelBefore, 
			ushort ModelAfter
			)
		{
			return 0xffffffff;
		}

		/// <summary>
		/// Tagデータの作成
		/// </summary>
		/// <returns>0は成功</returns>
		public virtual uint
			CreateTagData()
		{
			return 0;
		}

		/// <summary>
		///　ドライバごとにインスタンス化するタグデータを作成する
		/// </summary>
		/// <param name="DriverID"></param>
		/// <returns></returns>
		public virtual uint
			CreateDriverTagData(
			uint DriverID
			)
		{
			return 0;
		}

		/// <summary>
		/// タグデータを設定する
		/// </summary>
		/// <param name="TagData">データ</param>
		/// <returns>0は成功</returns>
		public virtual uint
			SetTagData(
			byte[] TagData
			)
		{
			return 0;
		}

		/// <summary>
		/// ドライバが作成したプロジェクトのデータを構造体化して引渡しする
		/// </summary>
		/// <param name="TagData">データ</param>
		/// <returns></returns>
		public virtual uint
			GetTagData(
			out byte[] TagData
			)
		{
			TagData = null;
			return 0xffffffff;
		}

		/// <summary>
		/// このプロジェクトで使用しているタグを持つドライバへ通知する
		/// </summary>
		/// <param name="DriverID"></param>
		/// <param name="TagSet"></param>
		/// <returns></returns>
		public virtual uint
			NotifyUsingTag(
			uint DriverID, 
			Def.UsingTagSet[] TagSet
			)
		{
			return 0;
		}

		/// <summary>
		/// ユニークＩＤを通知する
		/// </summary>
		/// <param name="IDSet"></param>
		/// <returns></returns>
		public virtual uint
			NotifyUniqueID(
			Def.UniqueIDSet[] IDSet
			)
		{
			return 0;
		}
		/// <summary>
		/// Tagデータの解放
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <returns>0は成功</returns>
		public virtual uint
			RemoveDriverTagData(
			uint DriverID
			)
		{
			return 0;
		}

		/// <summary>
		/// デバイスアドレスでタグのアドレスかどうかを判定する
		/// </summary>
		/// <param name="DriverID"></param>
		/// <param name="Model"></param>
		/// <param name="DeviceItem"></param>
		/// <returns>タグのアドレスの時はtrue、そうでなければfalse。</returns>
		public virtual bool
			IsTagAddress( 
			uint DriverID, 
			ushort Model, 
			byte[] DeviceItem )
		{
			return false;
		}

		/// <summary>
		/// デバイスアドレスからタグの情報を取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceItem">デバイスアドレス</param>
		/// <returns>TAGINFO</returns>
		public virtual Def.TAGINFO
			GetTagInfo(
			uint DriverID,
			ushort Model,
			byte[] DeviceItem )
		{
			return new Def.TAGINFO();
		}

		/// <summary>
		/// デバイスアドレスから複数のタグの情報を取得する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="DeviceItem">デバイスアドレス配列</param>
		/// <returns>TAGINFO</returns>
		public virtual Def.TAGINFO[]
			GetTagInfo(
			uint DriverID,
			ushort Model,
			byte[][] DeviceItem )
		{
			Def.TAGINFO[] info = new Def.TAGINFO[1];
			info[0] = new Def.TAGINFO();
			return info;
		}

		/// <summary>
		/// PLCタグがサポートされているかどうか
		/// </summary>
		/// <param name="DriverID"></param>
		/// <param name="Model"></param>
		/// <returns></returns>
		public virtual bool
			IsTagPLCType(
			uint DriverID,
			ushort Model )
		{
			return false;
		}

		/// <summary>
		/// タグリストが使用できるか
		/// </summary>
		/// <param name="DriverID"></param>
		/// <param name="Model"></param>
		/// <returns>可否</returns>
		public virtual bool
			IsTagListAvailable(
			uint DriverID,
			ushort Model )
		{
			return false;
		}

		/// <summary>
		/// デバイスアドレスリストを作成する
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <param name="Model">機種</param>
		/// <param name="Item">レーダー起点となるデバイスアドレス</param>
		/// <param name="NumOfLine">１方向の検索数</param>
		/// <param name="Overflow">端がオーバーフローしている時はtrue</param>
		/// <param name="DeviceList">DeviceItemSet配列</param>
		/// <returns>取得成功の可否</returns>
		public virtual bool 
			GetDeviceList( 
			uint DriverID, 
			ushort Model, 
			System.Object Item, 
			uint NumOfLine, 
			out bool Overflow, 
			out Def.DeviceItemSet[] DeviceList
			)
		{
			Overflow = true;
			DeviceList = null;
			return false;
		}

		/// <summary>
		/// キャッシュエリアの作成
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <returns></returns>
		public uint CreateCache( uint DriverID )
		{
			return 0xffffffff;
		}

		/// <summary>
		/// キャッシュエリアの破棄
		/// </summary>
		/// <param name="DriverID">ドライバID</param>
		/// <returns></returns>
		public uint DestroyCache( uint DriverID )
		{
			return 0xffffffff;
		}

		#endregion

		#endregion
	}
}
