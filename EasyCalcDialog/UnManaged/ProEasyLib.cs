/*
 * Wraps ProEasy.dll exports for looking up nodes and machines, splitting, merging and normalising
 * device address strings, listing device types and structure members, and reading driver or tag
 * file images. Lookup runs in order: GetNodeInfo finds the node, GetNodeInfoAndDllName finds the
 * machine's driver DLL name, and GetHandle turns that name into a handle. The device string
 * helpers take a NodeMachineInfo, pass its DllHandle, DriverConnectPoint and DataType to the
 * native call, and receive text through fixed-capacity StringBuilder buffers. ConvertErrCode turns
 * native int error codes into uint, and file images are copied past their 32-byte header into
 * managed arrays.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using EasyCalcDialog.Control;
using EasyCalcDialog.DLw;
using EasyCalcDialog.Data;

using EasyCalcDialog.UnManaged;

namespace EasyCalcDialog.UnManaged
{
	/// <summary>
	/// ドライバ接続ポイント
	/// </summary>
	public struct PDrvConPoint
	{
		public int m_iExtFileID;
		public ushort m_wModel;
		public byte m_bCalledByXXX;
		public byte m_bDummy;
		public int m_iTagFileID;

		/// <summary>
		/// A struct constructor must assign every field, so the three fields not taken as arguments
		/// start at zero.
		/// </summary>
		public PDrvConPoint(int iExtFileID, ushort wModel)
		{
			m_iExtFileID = iExtFileID;
			m_wModel = wModel;
			m_bCalledByXXX = 0;
			m_bDummy = 0;
			m_iTagFileID = 0;
		}
	}

	/// <summary>
	/// ProEasyLib の概歳の説明です。
	/// </summary>
	public class ProEasyLib
	{
		#region 定数

		/// <summary>
		/// Returned by GetNodeInfo when there are no nodes or none has the given name;
		/// GetNodeInfoAndDllName passes it on.
		/// </summary>
		private const uint ERR_NODE_NOT_FOUND = 0xC0B00067;		// ノードが見つからない
		/// <summary>
		/// Returned when the node has no machine with the given name; DllName is then left as the
		/// caller passed it.
		/// </summary>
		private const uint ERR_MACHINE_NOT_FOUND = 0xC0B00253;	// マシンが見つからない
		/// <summary>
		/// Last resort of ConvertErrCode when neither conversion succeeds.
		/// </summary>
		private const uint ERR_CONVERT_ERRCODE = 0xC0B00001;	// エラーコード変換失敗

		/// <summary>
		/// Passed to EasySetAPICompatibilityVersion just before node information is read by index.
		/// </summary>
		public static int PROSERVER_VERSION_EX_1_30 = 5300;

		#endregion 定数

		private static Lw lw = new Lw("ProEasyLib");

		#region 構造体

		/// <summary>
		/// Only the header is read through this layout; the readers copy data from the bytes right
		/// after the header rather than following m_pData.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct ExtFileImage
		{
			public GAOS_CfgHeader m_CfgHeader;
			public IntPtr m_pData;
		}

		/// <summary>
		/// Four uints plus an inline four-element uint array make 32 bytes, which is the header
		/// size the image readers skip.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct GAOS_CfgHeader
		{
			public uint ul_SystemID;
			public uint ul_HeadCRCcode;
			public uint ul_DataCRCcode;
			public uint ul_FileSize;
			/// <summary>
			/// ByValArray embeds the four values inline in the struct instead of as a pointer.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public uint[] aul_Reserve;
		}

		#endregion 構造体

		#region DllImport

		/// <summary>
		/// CharSet Unicode marshals string and StringBuilder arguments as UTF-16, matching the
		/// W-suffixed exports; each StringBuilder's capacity bounds what the native side may write.
		/// </summary>
		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern int NPX_GetNPXInfo(ref NPX_NPXInformation oNPX_NPXInfo);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern int NPX_GetNodeInfoFromIndex(uint dwIndex, int iMaxCountOfNodeInfo, [In, Out] NPX_NodeInformation[] oNodeInfo, ref int oiGotCountOfNodeInfo);

		/// <summary>
		/// The node name is overridden to an ANSI string even though the rest of the import is
		/// Unicode.
		/// </summary>
		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern int NPX_GetMachineInfoFromIndex([MarshalAs(UnmanagedType.LPStr)] string sNodeName, uint dwIndex, int iMaxCountOfMachineInfo, [In, Out] NPX_MachineInformation[] oMachineInfo, ref int oiGotCountOfMachineInfo);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern int EasySetAPICompatibilityVersion(int dwProServerVersion);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern uint DllNameToPLCHandleExW(string wsDllName);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern uint PS4_SplitDevAddrW(uint hPLCTblforXXX, ref PDrvConPoint driver_connect_point, ushort wAppKind, string wsDevice, StringBuilder owsDevname, StringBuilder owsDevAddr, StringBuilder owsMchno, StringBuilder owsMember);

		/// <summary>
		/// The bool result marshals as a 4-byte Win32 BOOL by default.
		/// </summary>
		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern bool PS4_IsMachineMode(uint hPLCTblforXXX, ref PDrvConPoint driver_connect_driver, out int oiMinNo, out int oiMaxNo);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern uint GetDeviceTypesW(uint hPLCTblforXXX, ref PDrvConPoint driver_connect_point, ushort wAppKind, StringBuilder owsDeviceTypes);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern bool FairDeviceStringExW(uint hPLCTblforXXX, ref PDrvConPoint driver_connect_point, ushort wAppKind, string wsDevStr, StringBuilder owsFairDevStr);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern uint PS4_MergeDevAddrW(uint hPLCTblforXXX, ref PDrvConPoint driver_connect_point, ushort wAppKind, StringBuilder owsDevice, string wsDevname, string wsDevAddr, string wsMchno, string wsMember);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern uint GetStructMemberNamesW(uint hPLCTblforXXX, string sDeviceType, StringBuilder owsMemberNames, ushort DataType);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern int GetConnectDriverExtFileImage(byte btCalledByXXX, int lExtFileID, out IntPtr opExtFileImage);

		/// <summary>
		/// No CharSet is given, so the string argument marshals with the platform default rather
		/// than UTF-16.
		/// </summary>
		[DllImport("ProEasy.dll")]
		public static extern uint EasyGetPLCHandle(string sNodeAndMachineName, ref uint ohDLL, ref PDrvConPoint oDCP);

		[DllImport("ProEasy.dll", CharSet = CharSet.Unicode)]
		public static extern int TAG_GetTagFileImage(byte bCalledByXXX, int iExtFileID, out IntPtr opExtFileImage);

		#endregion DllImport

		#region コンストラクタ
		public ProEasyLib()
		{
		}
		#endregion コンストラクタ

		#region ノード・マシン情報

		/// <summary>
		/// ノード名からノード情報を取得する
		/// </summary>
		public static uint GetNodeInfo(string NodeName, out NPX_NodeInformation node_info)
		{
			// The first call only learns the node count, which sizes the array for the indexed
			// read.
			NPX_NPXInformation npx_info = default(NPX_NPXInformation);
			int ret = NPX_GetNPXInfo(ref npx_info);
			if (ret != 0)
			{
				node_info = default(NPX_NodeInformation);
				return ConvertErrCode(ret);
			}
			// Zero nodes ends the search without a second native call.
			if (npx_info.m_dwNodeCount == 0)
			{
				node_info = default(NPX_NodeInformation);
				return ERR_NODE_NOT_FOUND;
			}

			NPX_NodeInformation[] node_infos = new NPX_NodeInformation[(int)npx_info.m_dwNodeCount];
			int got_count = 0;
			// The compatibility version is set before the indexed read, and its return value is
			// not checked.
			EasySetAPICompatibilityVersion(PROSERVER_VERSION_EX_1_30);
			ret = NPX_GetNodeInfoFromIndex(0, (int)npx_info.m_dwNodeCount, node_infos, ref got_count);
			if (ret != 0)
			{
				node_info = default(NPX_NodeInformation);
				return ConvertErrCode(ret);
			}
			for (int i = 0; i < node_infos.Length; i++)
			{
				// Exact, case-sensitive string comparison; the first match wins.
				if (node_infos[i].m_staNodeName == NodeName)
				{
					node_info = node_infos[i];
					return 0;
				}
			}
			// The out parameter is assigned on every path, so callers get a default struct on each
			// failure.
			node_info = default(NPX_NodeInformation);
			return ERR_NODE_NOT_FOUND;
		}

		/// <summary>
		/// ノード情報とマシンのドライバDLL名を取得する
		/// </summary>
		public static uint GetNodeInfoAndDllName(string NodeName, string MachineName, ref NPX_NodeInformation target_node_info, ref string DllName)
		{
			// target_node_info is passed as out, so whatever the caller put in it is overwritten,
			// even on failure.
			uint ret = GetNodeInfo(NodeName, out target_node_info);
			if (ret != 0)
			{
				return ret;
			}

			// The array is sized by the node's machine count, but only the got_count entries
			// filled by the native call are searched.
			NPX_MachineInformation[] machine_infos = new NPX_MachineInformation[target_node_info.m_iMachineCount];
			int got_count = 0;
			int npx_ret = NPX_GetMachineInfoFromIndex(NodeName, 0, target_node_info.m_iMachineCount, machine_infos, ref got_count);
			if (npx_ret != 0)
			{
				return ConvertErrCode(npx_ret);
			}
			for (int i = 0; i < got_count; i++)
			{
				if (machine_infos[i].m_staMachineName == MachineName)
				{
					// DllName changes only on a match.
					DllName = machine_infos[i].m_staProtoclDriverDLLName;
					return 0;
				}
			}
			return ERR_MACHINE_NOT_FOUND;
		}

		/// <summary>
		/// DLL名からPLCハンドルを取得する
		/// </summary>
		public static uint GetHandle(string DLLName)
		{
			// Passes the name straight to the native call and returns its handle unchanged.
			return DllNameToPLCHandleExW(DLLName);
		}

		#endregion ノード・マシン情報

		#region デバイス文字列

		/// <summary>
		/// デバイス文字列を分解する
		/// </summary>
		public static uint SplitDevice(NodeMachineInfo node_machine_info, string Device, out string Devname, out string DevAddr, out string Mchno, out string Member)
		{
			// Outputs start empty, so a nonzero native result still leaves four defined strings.
			Devname = "";
			DevAddr = "";
			Mchno = "";
			Member = "";
			// Each part buffer holds 257 characters, and only a zero result copies them out.
			StringBuilder sbDevname = new StringBuilder(257);
			StringBuilder sbDevAddr = new StringBuilder(257);
			StringBuilder sbMchno = new StringBuilder(257);
			StringBuilder sbMember = new StringBuilder(257);
			uint ret = PS4_SplitDevAddrW(node_machine_info.DllHandle, ref node_machine_info.DriverConnectPoint, node_machine_info.DataType, Device, sbDevname, sbDevAddr, sbMchno, sbMember);
			if (ret == 0)
			{
				Devname = sbDevname.ToString();
				DevAddr = sbDevAddr.ToString();
				Mchno = sbMchno.ToString();
				Member = sbMember.ToString();
			}
			return ret;
		}

		/// <summary>
		/// マシン指定モードかどうかと、マシン番号の範囲を取得する
		/// </summary>
		public static bool IsMachineMode(NodeMachineInfo node_machine_info, out int MinNo, out int MaxNo)
		{
			MinNo = 0;
			MaxNo = 0;
			return PS4_IsMachineMode(node_machine_info.DllHandle, ref node_machine_info.DriverConnectPoint, out MinNo, out MaxNo);
		}

		/// <summary>
		/// デバイス種別一覧（タブ区切り）を取得する
		/// </summary>
		public static uint GetDeviceType(NodeMachineInfo node_machine_info, out string Device)
		{
			Device = "";
			// A larger 769-character buffer holds the tab-separated list.
			StringBuilder sbDevice = new StringBuilder(769);
			uint ret = GetDeviceTypesW(node_machine_info.DllHandle, ref node_machine_info.DriverConnectPoint, node_machine_info.DataType, sbDevice);
			if (ret == 0)
			{
				Device = sbDevice.ToString();
				// Every trailing tab is stripped, so "X\tY\t\t" becomes "X\tY"; an empty result
				// stays empty.
				while (Device.EndsWith("\t"))	// 末尾のタブを除く
				{
					Device = Device.Substring(0, Device.Length - 1);
				}
			}
			return ret;
		}

		/// <summary>
		/// デバイス文字列を正規化する
		/// </summary>
		public static bool FairDeviceStringExW(NodeMachineInfo node_machine_info, string DeviceString, out string FairDevice)
		{
			// This wrapper shares the extern's name; the call inside resolves to the extern
			// because it passes a uint handle and a ref PDrvConPoint rather than a
			// NodeMachineInfo.
			FairDevice = "";
			try
			{
				StringBuilder sbFairDevice = new StringBuilder(257);
				bool ret = FairDeviceStringExW(node_machine_info.DllHandle, ref node_machine_info.DriverConnectPoint, node_machine_info.DataType, DeviceString, sbFairDevice);
				// FairDevice stays empty when the native call returns false.
				if (ret)
				{
					FairDevice = sbFairDevice.ToString();
				}
				return ret;
			}
			finally
			{
			}
		}

		/// <summary>
		/// 分解されたデバイスを結合してデバイス文字列にする
		/// </summary>
		public static uint MargeDevice(NodeMachineInfo node_machine_info, out string Device, string Devname, string DevAddr, string Mchno, string Member)
		{
			// Inverse of SplitDevice: the driver joins the four parts into one string in a
			// 257-character buffer.
			Device = "";
			StringBuilder sbDevice = new StringBuilder(257);
			uint ret = PS4_MergeDevAddrW(node_machine_info.DllHandle, ref node_machine_info.DriverConnectPoint, node_machine_info.DataType, sbDevice, Devname, DevAddr, Mchno, Member);
			if (ret == 0)
			{
				Device = sbDevice.ToString();
			}
			return ret;
		}

		/// <summary>
		/// 構造体デバイスのメンバ名一覧（タブ区切り）を取得する
		/// </summary>
		public static uint GetStructMemberName(NodeMachineInfo node_machine_info, string sDeviceType, out string sMember)
		{
			sMember = "";
			StringBuilder sbMember = new StringBuilder(769);
			// Unlike the other calls, this export takes no connection point and receives the data
			// type last.
			uint ret = GetStructMemberNamesW(node_machine_info.DllHandle, sDeviceType, sbMember, node_machine_info.DataType);
			if (ret == 0)
			{
				sMember = sbMember.ToString();
				while (sMember.EndsWith("\t"))	// 末尾のタブを除く
				{
					sMember = sMember.Substring(0, sMember.Length - 1);
				}
			}
			return ret;
		}

		#endregion デバイス文字列

		#region エラーコード

		/// <summary>
		/// int のエラーコードを uint に変換する
		/// </summary>
		public static uint ConvertErrCode(int iErrCode)
		{
			// The first conversion that succeeds gives the result; in an unchecked context the
			// cast keeps the bit pattern, so -1 becomes 0xFFFFFFFF.
			try
			{
				return Convert.ToUInt32(BitConverter.GetBytes(iErrCode));
			}
			catch
			{
				try
				{
					return (uint)iErrCode;
				}
				catch
				{
					// Reached only if the plain cast throws, as it does for a negative value in a
					// checked context.
					return ERR_CONVERT_ERRCODE;
				}
			}
		}

		#endregion エラーコード

		#region ファイルイメージ

		/// <summary>
		/// 接続ドライバの拡張ファイルイメージ（ヘッダを除く）を取得する
		/// </summary>
		public static int GetConnectDriverExtFileImage(byte btCalledByXXX, int lExtFileID, out byte[] btExtFileImage)
		{
			// Overload of the extern with the same name, told apart by its out byte[] parameter.
			try
			{
				IntPtr pExtFileImage;
				int ret = GetConnectDriverExtFileImage(btCalledByXXX, lExtFileID, out pExtFileImage);
				if (ret != 0)
				{
					btExtFileImage = null;
					// On a nonzero native result the array is null and the native code is
					// returned.
					return ret;
				}
				// The header is marshalled only to learn the total size in ul_FileSize.
				ExtFileImage image = (ExtFileImage)Marshal.PtrToStructure(pExtFileImage, typeof(ExtFileImage));
				// Example: a ul_FileSize of 1056 leaves 1024 data bytes, copied from the address
				// 32 bytes past the start.
				uint size = image.m_CfgHeader.ul_FileSize - 32;		// ヘッダ分を除く
				btExtFileImage = new byte[(int)size];
				Marshal.Copy(IntPtr.Add(pExtFileImage, 32), btExtFileImage, 0, (int)size);
				return 0;
			}
			finally
			{
			}
		}

		/// <summary>
		/// ノードプロパティのタグファイルイメージ（ヘッダを除く）を取得する
		/// </summary>
		public static int GetNodePropertyTagFileImage(byte btCalledBy, int lExtFileID, out byte[] btExtFileImage)
		{
			try
			{
				IntPtr pExtFileImage;
				int ret = TAG_GetTagFileImage(btCalledBy, lExtFileID, out pExtFileImage);
				// A zero pointer with a zero result returns 0 with a null array, so callers must
				// check the array as well as the code.
				if (ret != 0 || pExtFileImage == IntPtr.Zero)
				{
					btExtFileImage = null;
					return ret;
				}
				ExtFileImage image = (ExtFileImage)Marshal.PtrToStructure(pExtFileImage, typeof(ExtFileImage));
				uint size = image.m_CfgHeader.ul_FileSize - 32;		// ヘッダ分を除く
				btExtFileImage = new byte[(int)size];
				Marshal.Copy(IntPtr.Add(pExtFileImage, 32), btExtFileImage, 0, (int)size);
				return 0;
			}
			finally
			{
			}
		}

		#endregion ファイルイメージ
	}
}
