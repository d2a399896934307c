using System;
using System.Runtime.InteropServices;

// Fix compiler warnings: "field is never used"
#pragma warning disable 169
namespace EasyCalcDialog.UnManaged
{
	/// <summary>
	/// NodeInformationを取得するのに使用
	/// </summary>
	public struct NPX_NodeInformation
	{
		public UInt32		m_dwIPAdr;			/**< IP Address													*/
		public UInt16		m_wLocalNumber;		/**< 唯一の番号													*/
		public Byte			m_bNodeTypeEx;		/**< Nodeの種類（拡張　NodeTypeEx.hを使用）						*/
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=66)]
		public string		m_staNodeName;		/**< Nodeの名前	Nodeの名前は全て aMachine~ だが、念のため 2			*/
		public Int32		m_iMachineCount;	/**< Node上に接続されているMachineの数							*/
	};


	/// <summary>
	/// MachineInformationを取得するのに使用
	/// </summary>
	public struct NPX_MachineInformation
	{
		// machine
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=66)]
		public string		m_staMachineName;					///< マシン名前	マシンの名前は全て aMachine~ だが、念のため 2	

		// machinedriver
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=66)]
		public string		m_staProtoclDriverDLLName;			/**< プロトコル名（DLL名）Protocol.dllを取得するのに使用						*/
	};

	/// <summary>
	/// NPJを取得するのに使用
	/// </summary>
	public struct NPX_NPXInformation
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=522)]
		public string	m_sNPXFilePath;			/**< NPJファイルのパス(__out)	NPJファイルのPathは全て DEFPATH_LEN だが、念のため 2	*/
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]
		public string 	m_sTitle;				/**< タイトル(__out)	タイトルは全て SCREENNAME_MAX だが、念のため 2		*/

		public Byte		m_bMajor;				/**< バージョン情報(__out)	Major		*/
		public Byte		m_bMinor;				/**< バージョン情報(__out)	Minor		*/
		public Byte		m_bProvisional;			/**< バージョン情報(__out)	Provisional	*/

		public UInt32	m_tCompileTime;			/**< NPJのビルド時間																		*/
		public UInt32	m_dwNPJBuildNumber;		/**< NPJのビルド番号																		*/
		public UInt32	m_dwNodeCount;			/**< NPJが覚えているNodeの数																*/
		public UInt32	m_dwGlobalConstCount;	/**< NPJに登録されているGlobalConstの数														*/
	};

}
#pragma warning restore 169
