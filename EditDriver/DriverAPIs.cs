/*
 * Wraps a loaded driver module: every call looks up a static method by name on the module stored
 * by CreateDriver and invokes it with the driver handle first, so CreateDriver must run before any
 * other member. Binary device items are byte arrays sized from the driver's "deviceitemsize"
 * property. Buffers, out values and arrays are pinned with fixed and passed as pointer-wide IntPtr addresses.
 * Text comes back through StringBuilder buffers whose capacity grows with the sizes reported by
 * the enumeration calls. Most methods return the driver's code unchanged, and GetDeviceBitMap
 * stops on a non-zero code.
 */
using System;
using System.Text;
using System.Reflection;
using System.Reflection.Emit;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>
	/// DriverAPIs の概要の説明です。
	/// </summary>
	public partial class DriverAPIs : IDriverAPIs
	{
		private const uint	COM_ED_MAX_HEAD_LEN		= 14;
		/// <summary>
		/// Set by CreateDriver. Until then, calls through it throw, except the indexer getters,
		/// which catch the exception and yield null.
		/// </summary>
		private ModuleBuilder m_mod;				//	モジュール
		/// <summary>
		/// Filled in through its address during CreateDriver, then passed as the first argument of
		/// every later call.
		/// </summary>
		private uint m_h;		//	ドライバのハンドル
		/// <summary>
		/// Capacity in characters of the key buffers in EnumProperty and EnumConnectType; it starts
		/// at 4096 and only ever grows.
		/// </summary>
		private ushort m_usStringMaxSize;	//	stringに値を渡す際の最大サイズ

		#region driver apis

		public DriverAPIs()
		{
			m_h = 0;  //	初期化
			m_usStringMaxSize = 4096;
		}

		/// <summary>
		/// Keeps the larger of the current and the reported size, so a smaller report never shrinks
		/// the buffers.
		/// </summary>
		protected virtual void SetStringMaxSize( uint uiStringMaxSize )
		{
			if( m_usStringMaxSize < uiStringMaxSize )
				m_usStringMaxSize = (ushort)uiStringMaxSize;
		}


		/// <summary>
		/// Reads a property into a buffer of ulLen characters. An empty reply and any exception
		/// both give null, so callers can't tell a missing value from a failure. That includes an
		/// exception thrown before CreateDriver and one raised by the driver through Invoke.
		/// </summary>
		public virtual object this[ string strKey, uint ulLen ]
		{
			get
			{
				StringBuilder StrBld;
				object objRetVal;
				try
				{
					StrBld= new StringBuilder( (int)ulLen);
					MethodInfo mi = m_mod.GetMethod("GetProperty");
					object[] objs = { 
										m_h,
										strKey,
										StrBld,
										ulLen
									};
					mi.Invoke( null, objs );

					objRetVal = ( StrBld.ToString() == "" ? null : StrBld.ToString() );
				}
				catch( Exception  )
				{
					objRetVal = null;
				}

				return objRetVal;
			}
		}

		public virtual object this[ string strKey ]
		{
			get
			{
				// Reads with a fixed capacity of 8192 characters.
				return this[ strKey, 8192 ];
			}
			set
			{
				// A null value still reaches the driver, sent as an empty string rather than
				// skipped.
				if( value == null )
				{
					string tmpValue = "";

					MethodInfo mt = m_mod.GetMethod("SetProperty");
					object[]args = { 
										m_h,
										strKey,
										tmpValue,
									};
					mt.Invoke( null, args );
					return;
				}

				// Any other value is sent as its ToString text.
				MethodInfo mi = m_mod.GetMethod("SetProperty");
				object[] objs = { 
									m_h,
									strKey,
									value.ToString()
								};
				mi.Invoke( null, objs );
			}
		}

		/// <summary>
		/// CreateDriver 現在登録されているデバイスの情報の開示
		/// </summary>
		/// <returns>取得したドライバのハンドル</returns>
		public virtual uint CreateDriver( ModuleBuilder mod )
		{
			uint uiRetVal;
			unsafe
			{
				// m_h is a field of this object, which the garbage collector may move, so it is
				// pinned while its address is passed. The handle is read from m_h in every later
				// call.
				fixed ( uint* phDriver = &m_h ) 
				{
					MethodInfo mi = mod.GetMethod("CreateDriver");
					object[] objs = { 
										(IntPtr)phDriver
									};
					uiRetVal = (uint)mi.Invoke( null, objs );
				}
			}
			// m_mod is stored only after the call returns, so if Invoke throws, the previous
			// module and handle use stay as they were.
			m_mod = mod;
			return uiRetVal;
		}

		/// <summary>
		/// ReleaseDriver 解放
		/// </summary>
		/// <param name="">なし</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint ReleaseDriver()
		{
			// m_h and m_mod are left set after this call.
			MethodInfo mi = m_mod.GetMethod("ReleaseDriver");
			object[] objs = { 
								m_h
							};
			return (uint)mi.Invoke( null, objs );
		}

		/// <summary>
		/// EnumPropertyCount プロパティ情報の取得
		/// </summary>
		/// <param name="Group">情報を取得するプロパティのグループ名</param>
		/// <param name="EnumCount">情報の数</param>
		/// <returns>Group以下の情報の数を取得する</returns>
		public virtual uint EnumPropertyCount( string Group, out uint EnumCount )
		{
			uint uiRetVal, MaxSize;
			unsafe 
			{
				// An out parameter may refer to a movable field or array element, so it is pinned
				// before its address is passed.
				fixed( uint* pEnumCount = &EnumCount )
				{
					// A local can't move, so its address is taken without pinning; the value
					// written there then feeds SetStringMaxSize.
					uint* pMaxColSize = &MaxSize;
					MethodInfo mi = m_mod.GetMethod("EnumPropertyCount");
					object[] objs = { 
										m_h,
										Group,
										(IntPtr)pEnumCount,
										(IntPtr)pMaxColSize
									};
					uiRetVal = (uint)mi.Invoke( null, objs );
					SetStringMaxSize( MaxSize );
				}
			}
			return uiRetVal;
		}

		/// <summary>
		/// EnumProperty プロパティ情報の取得
		/// </summary>
		/// <param name="Group">情報を取得するプロパティのグループ名</param>
		/// <param name="Index">通し番号</param>
		/// <param name="Key">指定したグループ名内の通し番号目の項目文字列</param>
		/// <returns>指定したグループ名と通し番号からプロパティの項目文字列を取得する</returns>
		public virtual uint EnumProperty(string Group, uint Index, out string Key)
		{
			uint count;
			// Called only to refresh m_usStringMaxSize before the key buffer is sized; the count
			// itself is discarded.
			EnumPropertyCount( Group, out count );

			uint Err;
			StringBuilder StrKey = new StringBuilder( m_usStringMaxSize );
			MethodInfo mi = m_mod.GetMethod("EnumProperty");
			object[] objs = { 
								m_h,
								Group,
								Index,
								StrKey,
								m_usStringMaxSize
							};
			Err = (uint)mi.Invoke( null, objs );

			Key = StrKey.ToString();
			return Err;
		}

		/// <summary>
		/// GetDefaultProperty 初期値の確認
		/// </summary>
		/// <param name="Key">キー文字列</param>
		/// <param name="Val">Keyに対する設定・取得文字列</param>
		/// <remarks>Keyに対する初期値の取得を行う</remarks>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetDefaultProperty( string Key, out string Val )
		{
			ushort valsize;
			// The maximum value size is fetched first, but its return code is ignored. On failure
			// valsize keeps the 0 that GetPropertySize sets before its call, and the buffer is
			// created with capacity 0.
			GetPropertySize( Key, out valsize );

			uint Err;
			StringBuilder StrKey = new StringBuilder( valsize );
			MethodInfo mi = m_mod.GetMethod("GetDefaultProperty");
			object[] objs = { 
								m_h,
								Key,
								StrKey,
								valsize
							};
			Err = (uint)mi.Invoke( null, objs );

			Val = StrKey.ToString();
			return Err;
		}

		/// <summary>
		/// GetDefaultAddress デフォルトのアドレスを取得する
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="Type">デバイスタイプ</param>
		/// <param name="DeviceItem">デバイス情報</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetDefaultAddress(UInt16 Model, byte Type, out byte[] DeviceItem)
		{
			// The output array is always allocated here at DeviceItemSize bytes, and that size is
			// passed with its address.
			ushort size = DeviceItemSize();
			DeviceItem = new byte[size];
			uint Err;
			unsafe
			{
				fixed( byte* pDeviceItem = DeviceItem )
				{
					MethodInfo mi = m_mod.GetMethod("GetDefaultAddress");
					object[] objs = { 
										m_h,
										Model,
										Type,
										(IntPtr)pDeviceItem,
										size
									};
					Err = (uint)mi.Invoke( null, objs );
				}
			}
			return Err;
		}

		/// <summary>
		/// EnumConnectTypeCount コネクト情報の取得
		/// </summary>
		/// <param name="EnumCount">コネクト数</param>
		/// <returns>コネクトの数を取得する</returns>
		public virtual uint EnumConnectTypeCount( out uint EnumCount )
		{
			uint	Err;
			ushort	MaxSize;
			unsafe
			{
				fixed( uint* pEnumCount = &EnumCount )
				{
					// Unlike EnumPropertyCount, the reported maximum here is read as a 16-bit
					// value.
					ushort* pMaxSize = &MaxSize;
					MethodInfo mi = m_mod.GetMethod("EnumConnectTypeCount");
					object[] objs = { 
										m_h,
										(IntPtr)pEnumCount,
										(IntPtr)pMaxSize
									};
					Err = (uint)mi.Invoke( null, objs );
					SetStringMaxSize( MaxSize );
				}
			}
			return Err;
		}

		/// <summary>
		/// EnumConnectType コネクト情報の取得
		/// </summary>
		/// <param name="Index">通し番号</param>
		/// <param name="Key">指定した通し番号目のコネクト名</param>
		/// <param name="ConnectMax">指定した通し番号目のコネクトマキシマム</param>
		/// <returns>通し番号からコネクトの名前をを取得する</returns>
		public virtual uint EnumConnectType(uint Index,out string Key,out uint ConnectMax)
		{
			uint count,Err;
			// As in EnumProperty, this refreshes the buffer size before StrKey is created; the
			// count is discarded.
			EnumConnectTypeCount( out count );
			StringBuilder StrKey = new StringBuilder( m_usStringMaxSize);
			unsafe
			{
				fixed( uint* pConnectMax = &ConnectMax )
				{
					MethodInfo mi = m_mod.GetMethod("EnumConnectType");
					object[] objs = { 
										m_h,
										Index,
										StrKey,
										m_usStringMaxSize,
										(IntPtr)pConnectMax
									};
					Err = (uint)mi.Invoke( null, objs );

					Key = StrKey.ToString();
				}
			}
			return Err;
		}

		/// <summary>
		/// StringToDeviceItem ASCII文字列からデバイス情報に変更する
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceAddr">ASCII文字列(NULL時はデバイス情報をゼロクリア)</param>
		/// <param name="DeviceItem">デバイス情報を格納する領域(NULL不可)</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint StringToDeviceItem(UInt16 Model, string DeviceAddr, out byte[] DeviceItem, bool IsBit, bool IsFloatExtend)
		{
			// The caller never supplies the buffer: it is allocated here at DeviceItemSize bytes
			// and passed with that size.
			UInt16 size = DeviceItemSize();
			DeviceItem = new byte[size];
			uint Err;
			unsafe
			{
				fixed( byte * pDeviceItem = DeviceItem )
				{
					MethodInfo mi = m_mod.GetMethod("StringToDeviceItem");
					object[] objs = { 
										m_h,
										Model,
										DeviceAddr,
										(IntPtr)pDeviceItem,
										size,
										IsBit,
										IsFloatExtend
									};
					Err = (uint)mi.Invoke( null, objs );
				}
			}
			return Err;
		}

		/// <summary>
		/// Reads "deviceitemsize" with a 16-character buffer and parses it as a base-10 byte, so it
		/// must be from 0 to 255. A larger value throws OverflowException. An empty or failed read
		/// makes the indexer return null, so ToString throws.
		/// </summary>
		protected virtual ushort DeviceItemSize()
		{
			return Convert.ToByte(this["deviceitemsize",16].ToString(),10);
		}

		/// <summary>
		/// Address text is always read into a 32-character buffer.
		/// </summary>
		protected virtual ushort DeviceStringSize()
		{
			return (32);
		}

		/// <summary>
		/// IsSystemDeviceItem Dummy、ZRの判定
		/// </summary>
		/// <param name="DeviceItem">デバイス情報</param>
		public virtual bool IsSystemDeviceItem( byte[] DeviceItem)
		{
			unsafe
			{
				// A null or empty array is pinned as a null pointer, so the driver then receives
				// address 0.
				fixed( byte* pDeviceItem = DeviceItem )
				{
					MethodInfo mi = m_mod.GetMethod("IsSystemDeviceItem_UINT32");
					object[] objs = { 
										m_h,
										(IntPtr)pDeviceItem
									};
					// A driver result of 0 maps to true and anything else to false.
					return ( (uint)mi.Invoke( null, objs ) == 0 ? true : false );
				}
			}
		}

		/// <summary>
		/// DeviceItemToString デバイス情報からアドレス文字列を取得
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItem">デバイス情報</param>
		/// <param name="DeviceAddr">デバイスアドレスを格納するバッファ</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint DeviceItemToString(UInt16 Model, byte[] DeviceItem, out string DeviceAddr, bool IsBit)
		{
			ushort size = DeviceStringSize();
			uint Err;
			unsafe
			{
				fixed( byte* pDeviceItem = DeviceItem )
				{
					// The buffer capacity comes from DeviceStringSize, which is also passed as its
					// size.
					StringBuilder StrDeviceAddr = new StringBuilder( size );
					MethodInfo mi = m_mod.GetMethod("DeviceItemToString");
					object[] objs = { 
										m_h,
										Model,
										(IntPtr)pDeviceItem,
										StrDeviceAddr,
										size,
										IsBit
									};
					Err = (uint)mi.Invoke( null, objs );
					DeviceAddr = StrDeviceAddr.ToString();
				}
			}
			return Err;
		}

		/// <summary>
		/// GetDeviceItemFromOffset デバイスの補正
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItemSrc">デバイス情報</param>
		/// <param name="lOffset">オフセット</param>
		/// <param name="DeviceItemDst">リターンされる目的のデバイス情報</param>
		/// <param name="AccessSize">GetDeviceItemFromOffsetを発行したタイミングで指定する。</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetDeviceItemFromOffset(UInt16 Model, byte[] DeviceItemSrc,int lOffset, out byte[] DeviceItemDst, byte AccessSize)
		{
			ushort size = DeviceItemSize();
			DeviceItemDst = new byte[size];
			uint Err;
			unsafe
			{
				// Both arrays stay pinned for the whole call, and the signed offset is passed
				// unchanged.
				fixed( byte* pDeviceItemSrc = DeviceItemSrc )
				fixed( byte* pDeviceItemDst = DeviceItemDst )
				{
					MethodInfo mi = m_mod.GetMethod("GetDeviceItemFromOffset");
					object[] objs = { 
										m_h,
										Model,
										(IntPtr)pDeviceItemSrc,
										lOffset,
										(IntPtr)pDeviceItemDst,
										size,
										AccessSize
									};
					Err = (uint)mi.Invoke( null, objs );
				}
			}
			return Err;
		}

		/// <summary>
		/// GetFirstAddress デバイス番地のへの先頭と最終番地の判断
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItem1">デバイス情報</param>
		/// <param name="DeviceItem2">同じデバイス種別中の先頭番地</param>
		/// <param name="AccessSize">GetFirstAddressを発行したタイミングで指定する。</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetFirstAddress(UInt16 Model, byte[] DeviceItem1, out byte[] DeviceItem2, byte AccessSize)
		{
			ushort size = DeviceItemSize();
			DeviceItem2 = new byte[size];

			uint Err;
			unsafe
			{
				// Only DeviceItem2 is allocated here; DeviceItem1 must be supplied by the caller.
				fixed( byte* pDeviceItem1 = DeviceItem1 )
				fixed( byte* pDeviceItem2 = DeviceItem2 )
				{
					MethodInfo mi = m_mod.GetMethod("GetFirstAddress");
					object[] objs = { 
										m_h,
										Model,
										(IntPtr)pDeviceItem1,
										(IntPtr)pDeviceItem2,
										AccessSize
									};
					Err = (uint)mi.Invoke( null, objs );
				}
			}
			return Err;
		}

		/// <summary>
		/// GetLastAddress デバイス番地のへの先頭と最終番地の判断
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItem1">デバイス情報</param>
		/// <param name="DeviceItem2">同じデバイス種別中の最終番地</param>
		/// <param name="AccessSize">GetLastAddressを発行したタイミングで指定する。</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetLastAddress(UInt16 Model, byte[] DeviceItem1, out byte[] DeviceItem2, byte AccessSize)
		{
			ushort size = DeviceItemSize();
			DeviceItem2 = new byte[size];
			uint Err;
			unsafe
			{
				fixed( byte* pDeviceItem1 = DeviceItem1 )
				fixed( byte* pDeviceItem2 = DeviceItem2 )
				{
					MethodInfo mi = m_mod.GetMethod("GetLastAddress");
					object[] objs = { 
										m_h,
										Model,
										(IntPtr)pDeviceItem1,
										(IntPtr)pDeviceItem2,
										AccessSize
									};
					Err = (uint)mi.Invoke( null, objs );
				}
			}
			return Err;
		}

		/// <summary>
		/// IsSameDeviceType デバイスの同一の種別の判定
		/// </summary>
		/// <param name="DeviceItem1">デバイス情報</param>
		/// <param name="DeviceItem2">デバイス情報</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual bool IsSameDeviceType(byte[] DeviceItem1, byte[] DeviceItem2)
		{
			unsafe
			{
				fixed( byte* pDeviceItem1 = DeviceItem1 )
				fixed( byte* pDeviceItem2 = DeviceItem2 )
				{
					MethodInfo mi = m_mod.GetMethod("IsSameDeviceType_UINT32");
					object[] objs = { 
										m_h,
										(IntPtr)pDeviceItem1,
										(IntPtr)pDeviceItem2
									};
					// As in IsSystemDeviceItem, a driver result of 0 means true.
					return ( (uint)mi.Invoke( null, objs ) == 0 ? true : false );
				}
			}
		}

		/// <summary>
		/// CompareDeviceItem デバイス情報の番地の比較
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItem1">デバイス情報</param>
		/// <param name="DeviceItem2">デバイス情報</param>
		/// <param name="Offset">補正された値または差</param>
		/// <param name="AccessSize">CompareDeviceItemを発行したタイミングで指定する。</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint CompareDeviceItem(UInt16 Model, byte[] DeviceItem1, byte[] DeviceItem2, out long Offset, byte AccessSize)
		{
			uint ret;
			unsafe
			{
				// Offset is pinned because an out parameter may refer to a movable location.
				fixed( byte* pDeviceItem1 = DeviceItem1 )
				fixed( byte* pDeviceItem2 = DeviceItem2 )
				fixed( long* pOffset = &Offset )
				{
					MethodInfo mi = m_mod.GetMethod("CompareDeviceItem");
					object[] objs = { 
										m_h,
										Model,
										(IntPtr)pDeviceItem1,
										(IntPtr)pDeviceItem2,
										(IntPtr)pOffset,
										AccessSize
									};
					ret = (uint)mi.Invoke( null, objs );
				}
			}
			return ret;
		}

		/// <summary>
		/// GetDeviceItemArray 任意のデバイス分の配列を取得する
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItem">デバイス情報</param>
		/// <param name="ItemCount">デバイスの数</param>
		/// <param name="DeviceItems">取得したデバイス情報( ItemCount分の配列 )</param>
		/// <param name="Interval">取り出し間隔</param>
		/// <param name="AccessSize">GetDeviceItemArrayを発行したタイミングで指定する。</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetDeviceItemArray(UInt16 Model, byte[] DeviceItem, uint ItemCount , out byte[] DeviceItems, ushort Interval,byte AccessSize)
		{
			ushort size = DeviceItemSize();
			// There is one DeviceItemSize slot per item. With a size of 16 and ItemCount 10 the
			// array is 160 bytes, and that byte count is also passed to the driver as a uint.
			DeviceItems = new byte[size*ItemCount];
			uint ret;
			unsafe
			{
				fixed( byte* pDeviceItem = DeviceItem )
				fixed( byte* pDeviceItems = DeviceItems )
				{
					MethodInfo mi = m_mod.GetMethod("GetDeviceItemArray");
					object[] objs = { 
										m_h,
										Model,
										(IntPtr)pDeviceItem,
										ItemCount,
										(IntPtr)pDeviceItems,
										size*ItemCount,
										Interval,
										AccessSize
									};
					ret = (uint)mi.Invoke( null, objs );
				}
			}
			return ret;
		}

		/// <summary>
		/// GetDeviceMapHeader デバイス配置ビットマップの見出しを取得
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItemType">デバイス情報</param>
		/// <param name="DeviceAddress">先頭アドレス</param>
		/// <param name="Column">列の見出し</param>
		/// <param name="Row">行数</param>
		/// <param name="AccessSize">アクセスサイズ</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetDeviceMapHeader(UInt16 Model, byte[] DeviceItemType, out string DeviceAddress, out string[] Column, out uint Row, byte AccessSize)
		{
			uint AddressSize = 0;
			uint ColumnSize = 0;
			Row = 0;
			DeviceAddress = null;
			Column = null;
			unsafe
			{
				fixed( byte* pDeviceItemType = DeviceItemType )
				{
					MethodInfo mi = m_mod.GetMethod("GetDeviceMapHeaderSize");
					object[] objs = { m_h, Model, (IntPtr)pDeviceItemType, (IntPtr)(&AddressSize), (IntPtr)(&ColumnSize), AccessSize, (byte)0 };
					uint Err = (uint)mi.Invoke( null, objs );
					if( Err != 0 )
					{
						return Err;
					}
					StringBuilder AddressString = new StringBuilder( (int)AddressSize + 1 );
					StringBuilder ColumnString = new StringBuilder( (int)ColumnSize + 1 );
					uint uRow = 0;
					mi = m_mod.GetMethod("GetDeviceMapHeader");
					objs = new object[] { m_h, Model, (IntPtr)pDeviceItemType, AddressString, (ushort)(AddressSize + 1),
										 ColumnString, (ushort)(ColumnSize + 1), (IntPtr)(&uRow), AccessSize, (byte)0 };
					Err = (uint)mi.Invoke( null, objs );
					Row = uRow;
					if( Err == 0 )
					{
						DeviceAddress = AddressString.ToString();
						Column = new global::EditDriver.CsvRecord( ColumnString.ToString() ).Cols;
					}
					return Err;
				}
			}
		}

		/// <summary>
		/// GetDeviceBitMap デバイス配置ビットマップのデータを取得
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItemType">デバイス情報</param>
		/// <param name="StartLen">開始行</param>
		/// <param name="LineLen">行数</param>
		/// <param name="LineBitMap">取得したビットマップデータ</param>
		/// <param name="Row">行数</param>
		/// <param name="AccessSize">GetDeviceBitMapを発行したタイミングで指定する。</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetDeviceBitMap(UInt16 Model, byte[] DeviceItemType, uint StartLen, uint LineLen, out ulong[] LineBitMap, out string[] Row, byte AccessSize)
		{
			// Starts at 0, so a LineLen of 0 skips the loop and returns 0 with an empty Row.
			uint Err = 0;
			// Holds one 64-bit entry per requested line and is filled in place across all
			// requests.
			LineBitMap = new ulong[LineLen];
			unsafe
			{
				// Each request asks for at most MaxLen lines, and never more than LineLen.
				uint MaxLen = 0x1111;
				if( MaxLen > LineLen )
				{
					MaxLen = LineLen;
				}

				fixed( byte* pDeviceItemType = DeviceItemType )
				fixed( ulong* pLineBitMap = LineBitMap )
				{
					// Text capacity is 15 characters per line, matching the max passed in each
					// request.
					StringBuilder BitString = new StringBuilder( (int)MaxLen * 15 );
					// Parsed entries accumulate here, and its column count tracks how many lines
					// are done. AddRecord adds at least one column per reply, so every successful
					// pass advances and the loop ends. A reply with extra commas can leave Row
					// longer than LineLen.
					global::EditDriver.CsvRecord BitRecord = new global::EditDriver.CsvRecord();

					byte Coppy = 0;
					
					//	読めるだけ読み込ませて
					while( BitRecord.GetCols() < LineLen )
					{	
						// Progress counts parsed entries, not requested lines. With LineLen 5 and
						// MaxLen 5, the first request asks for 5 lines. If the reply holds 3
						// entries, the next request starts at StartLen + 3 for 2 lines.
						uint count = ( ( LineLen - BitRecord.GetCols() ) >= MaxLen ? 
											MaxLen : (uint)( LineLen - BitRecord.GetCols() ) );

						ushort max = (ushort)(count * 15);

						MethodInfo mi = m_mod.GetMethod("GetDeviceBitMap");
						// The bitmap address is advanced by the entries already parsed; pointer
						// arithmetic on ulong* steps 8 bytes per line.
						object[] objs = { 
											m_h,
											Model,
											(IntPtr)pDeviceItemType,
											(uint)( StartLen + BitRecord.GetCols() ),
											count,
											(IntPtr)(pLineBitMap + BitRecord.GetCols() ),
											BitString,
											max,
											AccessSize,
											Coppy
										};
						Err = (uint)mi.Invoke( null, objs );
						// On a non-zero code the loop stops, and Row keeps only the entries
						// gathered so far.
						if( Err != 0 )
						{
							break;
						}
						//	計算が終わったら
						BitRecord.AddRecord( BitString.ToString() );
					}
					//	最後に行番号をセット
					Row = BitRecord.Cols;
				}
			}
			return Err;
		}
		
		/// <summary>
		/// DeviceMapToDeviceItem デバイス配置ビットマップのデバイス情報に変更
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItemType">デバイス情報</param>
		/// <param name="Column">列</param>
		/// <param name="Row">行</param>
		/// <param name="DeviceItem">取得したデバイス情報</param>
		/// <param name="AccessSize">DeviceMapToDeviceItemを発行したタイミングで指定する。</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint DeviceMapToDeviceItem(UInt16 Model, byte[] DeviceItemType, uint Column, uint Row, out byte[] DeviceItem, byte AccessSize)
		{
			// DeviceItemSize is read again below for the size argument, so both reads must give
			// the same value as this array length.
			DeviceItem = new byte[DeviceItemSize()];
			uint ret;
			
			unsafe
			{
				fixed( byte* pDeviceItemType = DeviceItemType )
				fixed( byte* pDeviceItem = DeviceItem )
				{
					//	首を0に固定
					byte ucHead = 0;
					MethodInfo mi = m_mod.GetMethod("DeviceMapToDeviceItem");
					object[] objs = { 
										m_h,
										Model,
										(IntPtr)pDeviceItemType,
										Column,
										Row,
										(IntPtr)pDeviceItem,
										DeviceItemSize(),
										AccessSize,
										ucHead
									};
					ret = (uint)mi.Invoke( null, objs );
				}
			}
			return ret;
		}

		/// <summary>
		/// DeviceItemToDeviceMap デバイス情報をデバイス配置ビットマップのに行列情報を返す 
		/// </summary>
		/// <param name="Model">機種KEY</param>
		/// <param name="DeviceItem">デバイス情報</param>
		/// <param name="Column">列</param>
		/// <param name="Row">行</param>
		/// <param name="AccessSize">DeviceItemToDeviceMapを発行したタイミングで指定する。</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint DeviceItemToDeviceMap(UInt16 Model, byte[] DeviceItem, out uint Column, out uint Row, byte AccessSize)
		{
			uint ret;
			unsafe
			{
				// Column and Row are out parameters, pinned before their addresses go to the
				// driver.
				fixed( byte* pDeviceItem = DeviceItem )
				fixed( uint* pColumn = &Column )
				fixed( uint* pRow = &Row )
				{

					//	首を0に固定
					byte ucHead = 0;

					MethodInfo mi = m_mod.GetMethod("DeviceItemToDeviceMap");
					object[] objs = { 
										m_h,
										Model,
										(IntPtr)pDeviceItem,
										(IntPtr)pColumn,
										(IntPtr)pRow,
										AccessSize,
										ucHead
									};

					ret = (uint)mi.Invoke( null, objs );
				}
			}
			return ret;
		}

		/// <summary>
		/// GetPropertySize プロパティのサイズ数 取得
		///  属性値の最大文字数の取得
		/// </summary>
		/// <param name="Key">属性名</param>
		/// <param name="Valsize">属性値最大サイズ</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint GetPropertySize(string Key,out ushort Valsize)
		{
			// Zeroed first, so it stays 0 if the driver doesn't write it; GetDefaultProperty
			// relies on this.
			Valsize = 0;
			uint Err;
			
			unsafe
			{
				fixed( ushort* pValsize = &Valsize )
				{
					MethodInfo mi = m_mod.GetMethod("GetPropertySize");
					object[] objs = { 
										m_h,
										Key,
										(IntPtr)pValsize
									};
					Err = (uint)mi.Invoke( null, objs );
				}
			}
			return Err;
		}

		/// <summary>
		/// InQuiry デバイス設定が終わったかの問い合わせ
		/// </summary>
		/// <param name="Key">キー文字列</param>
		/// <returns>ドライバの戻り値</returns>
		public virtual uint InQuiry(string Key)
		{
			// The key and the driver's return code pass through unchanged.
			MethodInfo mi = m_mod.GetMethod("InQuiry");
			object[] objs = { 
								m_h,
								Key
							};
			return (uint)mi.Invoke( null, objs );
		}
		#endregion
	} 
}
