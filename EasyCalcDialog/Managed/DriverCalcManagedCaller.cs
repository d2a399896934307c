/*
 * Loads a driver manager assembly from the Protocol folder under the install path, creates one
 * driver instance per protocol DLL name on demand, and hands back an address-editor GUI chosen by
 * data type. m_aList records every created driver, and each entry's ID is the slot number given to
 * the manager and equals its list index, so GetDriverID and GetDriverList can resolve names or
 * numbers back to manager slots. GetDeviceControl creates or reuses the driver, pushes the model,
 * any extra file image and the tag settings into it, builds the GUI and then seeds the address.
 * GetDeviceString reads the edited address back, and DriverAllRelease frees every slot.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;

using EasyCalcDialog.Define;
using EasyCalcDialog.UnManaged;
using EasyCalcDialog.DLw;
using EasyCalcDialog.Data;

namespace EasyCalcDialog.Managed
{
	public class DriverCalcManagedCaller
	{
		/// <summary>
		/// One entry per driver created in the manager; TagDataID remembers which tag file image
		/// was last loaded for it.
		/// </summary>
		class DriverList
		{
			public int ID = 0;
			public string Name = "";
			public bool IsTagDriver;
			public int TagDataID = 0;

			public DriverList( int index,string name, bool isTagDriver )
			{
				ID = index;
				Name = name;
				IsTagDriver = isTagDriver; 
			}
		}

		/// <summary>
		/// Created by reflection in InitializeManager; every parameter read and write in this class
		/// goes through its indexer, keyed by slot number and parameter name.
		/// </summary>
		protected BradeVel.BaseClasses.EditDriver.IDriverManager m_dm = null;

		/// <summary>
		/// The first mask is tested against the "futureexpansion" parameter to mark a driver as tag
		/// capable; the second is switched on or off in "supportexpansion" for each node by
		/// InitTagDriver.
		/// </summary>
		const uint FUTURE_EXPANSION_IS_TAG_PLC = 0x100; //将来拡張欄のタグ対応ビットは０x100のはず。
		const uint SUPPORT_EXPANSION_TAG_SUPPORT = 0x2;	//サポート拡張欄のタグ対応ビットは０x2！

		Lw lw = new Lw("ManageDLLCaller");
		ArrayList	m_aList = new ArrayList();			// ドライバの連番管理配列
		protected string m_szDriverDir = "";					// ドライバ実体のディレクトリ (for DllHost OFF) ****

		public	DriverCalcManagedCaller()
		{
			// The manager is loaded at once, so the install path must already be readable from the
			// registry when an instance is made.
			InitializeManager();
		}
     
		public BradeVel.BaseClasses.EditDriver.IDriverManager Manager
		{ 
			get{ return m_dm; }	
		}
		
		public string GetDeviceAddress( int DriverNo )
		{
			return (string)m_dm[(uint)DriverNo, "dev,address"];
		}

		/// <summary>
		/// Reuses the slot of an already created driver with the same name. Otherwise the next slot
		/// is m_aList.Count: with two drivers present the manager is asked to create slot 2, and on
		/// success ArrayList.Add returns index 2, which is also the new entry's ID. A nonzero
		/// result or any exception from the manager gives -1 and adds nothing.
		/// </summary>
		protected int AddDriver( string dllname )
		{
			int id = GetDriverID( dllname );
			if( id < 0 )
			{
				
				try
				{
					if( m_dm.CreateDriver( ( uint )m_aList.Count, dllname ) != 0 )
					{

						return -1;
					}
				}
				catch( System.Exception )
				{
					return -1;
				}
				int new_id = m_aList.Count;
				// The tag flag is read right after creation and stays fixed for the life of the
				// entry.
				return m_aList.Add( new DriverList(new_id,dllname, IsTagDriver(( uint )new_id ) ));
			}
			return id;
		}

		/// <summary>
		/// get drivercontrol id
		/// </summary>
		/// <param name="dllname"></param>
		/// <returns></returns>
		private int GetDriverID( string dllname )
		{
			// Exact, case-sensitive name match; the returned index doubles as the slot number
			// because IDs match list positions.
			for( int i = 0 ; i < m_aList.Count ; i ++ )
			{
				if( ((DriverList)m_aList[i]).Name == dllname )
				{

					return i;
				}
			}
			return -1;
		}
        
		/// <summary>
		/// 各ドライバのレリース
		/// </summary>
		public void	DriverAllRelease()
		{
			// After every slot is released the list is emptied, so the next AddDriver starts again
			// at slot 0.
			foreach( DriverList drivelist in m_aList )
			{
				m_dm.ReleaseDriver( ( uint )drivelist.ID );
			}
			m_aList.Clear();
		}


		/// <summary>
		/// DRIVER MANAGERを生成する。
		/// </summary>
		protected void InitializeManager()
		{
			// The registry value is joined to "Protocol" with no separator, so it has to end with
			// a path separator for the folder to resolve.
			m_szDriverDir = APSTApplicationInfo.GetStartUpPath();

			string szDriverDir = m_szDriverDir + @"Protocol";  // プロトコル格納ディレクトリ
			string szDmFullName = Path.Combine(szDriverDir, "EditDriver.dll");
 
			string szDir = System.IO.Directory.GetCurrentDirectory();

			// The current directory is the Protocol folder only while the assembly loads and
			// Initialize runs; it is then set back.
			System.IO.Directory.SetCurrentDirectory(szDriverDir);
 
			Assembly asm = Assembly.LoadFrom(szDmFullName);
			// The type is found by its full name inside EditDriver.dll; Activator needs a public
			// parameterless constructor.
			Type t = asm.GetType("BradeVel.BaseClasses.EditDriver.DriverManager");
			m_dm = (BradeVel.BaseClasses.EditDriver.IDriverManager)Activator.CreateInstance(t);
			m_dm.Initialize(szDriverDir);
			
			System.IO.Directory.SetCurrentDirectory(szDir);
		}


		/// <summary>
		/// ドライバー選択時に呼ばれる。
		/// これだけ。
		/// </summary>
		/// <param name="dllname"></param>
		/// <returns></returns>
		protected int CreateDriver( string dllname )
		{
			// A driver is created only when its GUI assembly exists: for "Foo" the path is
			// <install>Protocol\Foo\FooGUI.dll. Otherwise -1 is returned and the manager is not
			// touched.
			string szWorkDir = APSTApplicationInfo.GetStartUpPath();
			FileInfo fi = new FileInfo( szWorkDir + @"Protocol\" + dllname + @"\" + dllname + @"GUI.dll" );

			if( fi.Exists )
			{
				return AddDriver( dllname );
			}
			return -1;
		}


		/// <summary>
		/// プロトコルの取得
		/// </summary>
		/// <param name="node_machine_info"></param>
		/// <param name="address"></param>
		/// <param name="DriverNo"></param>
		/// <returns></returns>
		public BradeVel.BaseClasses.EditDriver.IDriverControl GetDeviceControl(NodeMachineInfo node_machine_info,string address, out int DriverNo)
		{
			DriverNo = 0;
			BradeVel.BaseClasses.EditDriver.IDriverControl driver = GetDeviceGUIControl(node_machine_info.DllName, GetDeviceType(node_machine_info.DataType), out DriverNo,node_machine_info.DriverConnectPoint,node_machine_info.NodeInfoMation.m_bNodeTypeEx);

			if( driver != null )
			{
				// The address is written only after the GUI exists, and UpdateData(false) is
				// called on that GUI before it is returned.
				m_dm[(uint)DriverNo, "dev,address"] = address;
				driver.UpdateData(false);	
			}
			return driver;
		}
		
		/// <summary>
		/// GET DEVICE CONTROL 
		/// デバイスコントロールの生成・取得
		/// BIT,WORD,SYSTEM
		/// </summary>
		/// <param name="dllname"></param>
		/// <param name="type"></param>
		/// <param name="DriverNo"></param>
		/// <returns></returns>
		protected BradeVel.BaseClasses.EditDriver.IDriverControl GetDeviceGUIControl( string dllname, DeviceTypeNumber type, out int DriverNo,PDrvConPoint driver_connect_point,byte bNodeTypeEx)
		{
			// Fixed order on the slot: model, optional extra file image, tag setup, then GUI
			// creation, so the editor is built after its parameters are in place.
			DriverNo = CreateDriver( dllname );

			BradeVel.BaseClasses.EditDriver.IDriverControl driverGUI = null;
			if( DriverNo >= 0 )
			{
				//コネクト情報（エディターへ渡す用）を追加する
				string param_name = "dev,model";
				string param_value = driver_connect_point.m_wModel.ToString();
				m_dm[(uint)DriverNo, param_name] = param_value;

				//追加インデックスファイルがあればいれる
				if( driver_connect_point.m_iExtFileID !=0 ) //CH2035
				{
					// "extfileentry" holds the name of the parameter that receives the file image;
					// the image fetched for m_iExtFileID is stored under that name. Skipped when
					// the ID is 0.
					object ext_file_entry = m_dm[(uint)DriverNo, "extfileentry"];
					byte[] exist_file_image=null;
					ProEasyLib.GetConnectDriverExtFileImage(driver_connect_point.m_bCalledByXXX,driver_connect_point.m_iExtFileID,out exist_file_image);
					m_dm[(uint)DriverNo, ext_file_entry.ToString()] = exist_file_image;
				}

				//タグデータが与えられるは
				InitTagDriver(DriverNo,bNodeTypeEx,driver_connect_point.m_bCalledByXXX,driver_connect_point.m_iTagFileID);
				
				//選択したデバイスに応じたGUI（操作インターフェース）を生成し、コールする。
				switch( type )
				{
					// Any type not listed here leaves driverGUI null even though the driver slot
					// was created.
					case DeviceTypeNumber.BIT:
						driverGUI = m_dm.NewGUI( ( uint )DriverNo, "guibitdevice" );
						break;
						
					case DeviceTypeNumber.BIT_8:
					case DeviceTypeNumber.BIT_16:
					case DeviceTypeNumber.BIT_32:
					case DeviceTypeNumber.BIT_64:						
						driverGUI = m_dm.NewGUI( ( uint )DriverNo, "guiworddevice" );
						break;
						
					case DeviceTypeNumber.SYSTEM:
						driverGUI = m_dm.NewGUI( ( uint )DriverNo, "guidsystemdevice" );
						break;
				}
			}
			return driverGUI;
		}

		public string GetDeviceString(string dllname)
		{
			// Looks only among drivers already created; it never creates one.
			int driverNo = GetDriverID(dllname);
			string devadr="";
			if (m_dm[(uint)driverNo, "dev,address"] == null)
			{
				devadr="";
			}
			else
			{
				devadr=m_dm[(uint)driverNo, "dev,address"].ToString();
			}
			// A 300-character address comes back as its first 255 characters; a null value yields
			// an empty string.
			if (devadr.Length>DEF_MAXIMIZE_NUMBER.MAX_DEVADR_LENGTH)
			{
				devadr = devadr.Substring(0,DEF_MAXIMIZE_NUMBER.MAX_DEVADR_LENGTH);
			}
			return devadr;
		}

//		1, BOOL VT_BOOL 1 ビットデバイス
//		19 FLOAT VT_R4 4 バイトデバイス
//		12 UCHAR VT_UI1 1 バイトデバイス
//		13 CHAR VT_I1 1 バイトデバイス
//		14 USHORT VT_UI2 2 バイトデバイス
//		2 SHORT VT_I2 2 バイトデバイス
//		15 BCD2 VT_UI2 2 バイトデバイス
//		16 BCD4 VT_UI4 4 バイトデバイス
//		11 ULONGLONG VT_UI8 8 バイトデバイス
//		20 LONGLONG VT_I8 8 バイトデバイス
//		6 UINT VT_UINT 4 バイトデバイス
//		7 INT VT_INT 4 バイトデバイス
//		8 ULONG VT_UI4 4 バイトデバイス
//		9 LONG VT_I4 4 バイトデバイス
//		10 DOUBLE VT_R8 8 バイトデバイス
//		17 LREAL VT_R8 8 バイトデバイス
//		18 STRING VT_BSTR 1～16 バイトデバイス

		public static DeviceTypeNumber GetDeviceType(UInt16 DataType)
		{
			// Traced examples: 1 gives BIT, 12 gives BIT_8, 20 gives BIT_64 and 16 or 19 gives BIT_32;
			// codes in no list, such as 2 or 14, fall through to BIT_16.
			if( DataType == 1 )
			{
				return DeviceTypeNumber.BIT;
			}
			else if(  ( DataType == 12 ) || 
					  ( DataType == 13 ) )
			{
				return DeviceTypeNumber.BIT_8;
			}
			else if( ( DataType == 11 ) || 
					 ( DataType == 20 ) )
			{
				return DeviceTypeNumber.BIT_64;
			}
			else if( ( DataType == 6 ) || 
					 ( DataType == 7 ) || 
					 ( DataType == 8 ) || 
					 ( DataType == 9 ) || 
					 ( DataType == 10 ) || 
					 ( DataType == 16 ) || 
					 ( DataType == 17 ) || 
					 ( DataType == 18 ) || 
					 ( DataType == 19 ) )
			{
				return DeviceTypeNumber.BIT_32;
			}
			return DeviceTypeNumber.BIT_16;
		}
		#region タグ制御関係
		/// <summary> 
		/// タグプロフィルが利用可能かどうかの判定。
		/// InitializeDriverを呼び出す前にノード情報を与えておかねばならない。
		/// </summary>
		public void InitTagDriver(int driverNo,byte bNodeTypeEx,byte btCalledBy,int iTagDataID)
		{
			// Unknown or negative slot numbers, and drivers without the futureexpansion tag bit,
			// are left unchanged.
			DriverList driverList = GetDriverList( driverNo );
			if( driverList == null )
			{
				return;
			}
			if( driverList.IsTagDriver )
			{
				// Works on a copy so the manager is written only when the bit changes. Example:
				// 0x5 on a tag-capable node becomes 0x7 and is written; 0x7 on such a node stays
				// 0x7 and nothing is written; 0x7 on any other node becomes 0x5.
				uint dwSupport = Convert.ToUInt32( m_dm[ (uint)driverList.ID, "supportexpansion" ] );
				uint old_dwSupport = dwSupport;
				/*種類をきめる*/
				if(EasyCalcDialog.Data.NodeTypeExUtl.CanUseTag((NodeTypeNumberEx)bNodeTypeEx))
				{
					dwSupport |= SUPPORT_EXPANSION_TAG_SUPPORT;
					//読み込みファイル名を空にしないドライパーに取ってはこの処理が必要
					if(m_dm[(uint)driverList.ID, "@bool@editextfile"].ToString().ToUpper() != "FALSE")
					{
						m_dm[(uint)driverList.ID, "@bool@editextfile"] = "FALSE";
						m_dm[(uint)driverList.ID, "@string@appname"] = "Pro-Studio EX";
					}


					// The tag image is loaded only when the requested ID differs from the recorded
					// one. An ID of 0 loads nothing but is still recorded, so a later nonzero ID
					// loads again.
					if(driverList.TagDataID != iTagDataID)
					{
						if(iTagDataID!=0)
						{
							byte[] imagebuffer=null;
							ProEasyLib.GetNodePropertyTagFileImage(btCalledBy,iTagDataID,out imagebuffer);
							m_dm.SetTagData( imagebuffer );
						}
						driverList.TagDataID = iTagDataID;
					}
				}
				else
				{
					// Resetting the recorded ID means that switching back to a tag-capable node
					// reloads its image.
					dwSupport &= ~SUPPORT_EXPANSION_TAG_SUPPORT;
					if( driverList.TagDataID != 0 )
					{
						driverList.TagDataID = 0;
					}
				}
				if( old_dwSupport != dwSupport )
				{
					m_dm[ (uint)driverList.ID, "supportexpansion" ] = dwSupport;
				}
			}
		}

		private bool IsTagDriver( uint driverNo )
		{
			// Example: a futureexpansion value of 0x180 is tag capable, while 0x80 is not.
			return ( Convert.ToUInt32( m_dm[ driverNo, "futureexpansion" ] ) & FUTURE_EXPANSION_IS_TAG_PLC ) != 0;
		}		

		private DriverList GetDriverList( int driverNo )
		{
			// Matches on ID rather than index; the two agree while entries are only appended or
			// cleared together.
			if( driverNo >= 0 )
			{
                foreach( DriverList drv in m_aList )
				{
					if( drv != null )
					{
						if( drv.ID == driverNo )
						{
							return drv;
						}
					}
				}
			}
			return null;
		}
		#endregion
	}
}
